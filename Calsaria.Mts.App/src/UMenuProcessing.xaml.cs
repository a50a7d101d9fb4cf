/*
 * Backs a measurement-processing menu whose buttons and combo boxes mostly raise public events for
 * an outer controller, so the control itself holds little logic. When the control loads,
 * Initialize fills the angle-unit and format combos from GeneralSettings and shows the scatter
 * limit in the current unit. It also picks a style by screen resolution and builds one
 * step-information row for each step-distance result property of every figure in ObjMeasurement.
 * The blnIsInitializing flag keeps scatter-limit updates from running while the combos are being
 * filled. The Measure button first pushes typed simulator angles into the five device monitors'
 * devices, then raises its event.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Media.Imaging;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using WinForms_Label = System.Windows.Forms.Label;
using System.Windows.Forms.Integration;
using Calsaria.Mts.Measurement;
using Calsaria.Support.Units;
using Calsaria.Mts.Devices;
using Calsaria.Mts.Controls;
using static Calsaria.Mts.Devices.Config;
using System.Drawing;
using AngleUnit = Calsaria.Support.Units.AngleUnit;

namespace Calsaria.Mts.App
{
    public partial class UMenuProcessing
    {
        /// <summary>
        /// Translate must follow InitializeComponent, because the named controls it labels are
        /// created there.
        /// </summary>
        public UMenuProcessing()
        {
            InitializeComponent();

            Translate();
        }

        /// <summary>
        /// Each event is raised by the matching handler below with this control as sender; Continue
        /// and Back pass a new EventArgs, while the others pass on the WPF event args.
        /// </summary>
        public event EventHandler MeasureButtonClicked;
        public event EventHandler ContinueButtonClicked;
        public event EventHandler BackButtonClicked;
        public event EventHandler RepeatButtonClicked;
        public event EventHandler ConfirmButtonClicked;
        public event EventHandler CancelButtonClicked;
        public event EventHandler SwapReferenceDevicesClicked;
        public event EventHandler PreviewResultClicked;
        public event EventHandler AngleUnitChanged;
        public event EventHandler AngleUnitFormatChanged;
        public event EventHandler HelpButtonClicked;

        /// <summary>
        /// True only while Initialize fills the combos. Assigning ItemsSource and Text fires the
        /// selection-changed handlers. For example, setting cboAngleUnit.Text happens before the
        /// format combo has any items, so UpdateScatterLimit would read a null format selection if
        /// it were not skipped.
        /// </summary>
        private bool blnIsInitializing = false;
        private CFigure fig = null;
        public CFigure Figure
        {
            get
            {
                return fig;
            }
            set
            {
                fig = value;
            }
        }
        /// <summary>
        /// Source of the figures that Initialize turns into step rows; it has to be set before the
        /// control loads.
        /// </summary>
        public CMeasurement ObjMeasurement { get; set; }

        public void Initialize()
        {
            blnIsInitializing = true;

            // Each item pairs a unit's postfix, used as the display text, with the AngleUnit
            // value; UpdateScatterLimit reads that value back through ValueMember.
            List<CComboDisplayValueItem> objList = new List<CComboDisplayValueItem>();

            objList.Add(new CComboDisplayValueItem(AngleUnit.Degree.GetPostfix(), AngleUnit.Degree));
            objList.Add(new CComboDisplayValueItem(AngleUnit.Gon.GetPostfix(), AngleUnit.Gon));
            objList.Add(new CComboDisplayValueItem(AngleUnit.Mil.GetPostfix(), AngleUnit.Mil));
            objList.Add(new CComboDisplayValueItem(AngleUnit.Arcminute.GetPostfix(), AngleUnit.Arcminute));
            objList.Add(new CComboDisplayValueItem(AngleUnit.Arcsecond.GetPostfix(), AngleUnit.Arcsecond));
            objList.Add(new CComboDisplayValueItem(AngleUnit.MilNATO.GetPostfix(), AngleUnit.MilNATO));
            objList.Add(new CComboDisplayValueItem(AngleUnit.RadianSeconds.GetPostfix(), AngleUnit.RadianSeconds));
            objList.Add(new CComboDisplayValueItem(AngleUnit.Radian.GetPostfix(), AngleUnit.Radian));

            cboAngleUnit.DisplayMemberPath = "DisplayMember";
            cboAngleUnit.ItemsSource = objList;
            // The selection is made by matching display text, so the saved unit is only
            // preselected if its postfix is one of the eight listed above.
            cboAngleUnit.Text = GeneralSettings.AngleUnit.GetPostfix();

            List<UnitFormatSettings> objAngleUnitFormat = GeneralSettings.SelectableAngleUnitFormats;
            cboAngleUnitFormat.DisplayMemberPath = "FormatString";
            cboAngleUnitFormat.ItemsSource = objAngleUnitFormat;
            cboAngleUnitFormat.Text = GeneralSettings.AngleUnitFormat.FormatString;

            // The first display uses GeneralSettings rather than the combo selection, because
            // UpdateScatterLimit is suppressed at this point.
            txtScatterLimit.Content = GeneralSettings.AngleUnit.ConvertTo(Measuring.ScatterLimit).ToString(GeneralSettings.AngleUnitFormat.FormatString);

            UpdateScreenResolutionSettings();

            // The flag is cleared before the step rows are built, so later selection changes
            // recompute the scatter limit.
            blnIsInitializing = false;

            // Rows are collected first and then added in order: figures in ObjMeasurement.Figures
            // order, and within each figure in the order of its result properties.
            List<StepInformationControlItem> stepInformationControlItems = new List<StepInformationControlItem>();

            // This loop variable hides the fig field; the Figure property is neither read nor
            // changed here.
            foreach (CFigure fig in ObjMeasurement.Figures)
            {
                ShowFigureProperties(fig, stepInformationControlItems);
            }

            foreach (StepInformationControlItem stepInformationControlItem in stepInformationControlItems)
            {
                StepInformationControl.Items.Add(stepInformationControlItem);
            }
        }

        /// <summary>
        /// The label height is the measured text height, converted to an int, plus 10 pixels of
        /// padding; for example, a measured height of 14.6 gives 15 + 10 = 25.
        /// </summary>
        private void AddHeader(List<System.Windows.Forms.Control> objControls, string strHeader, Color clrBackColor, Color clrForeColor, ContentAlignment contentAlignment)
        {
            WinForms_Label objLabel;

            objLabel = new WinForms_Label();
            objLabel.Text = strHeader;
            objLabel.BackColor = clrBackColor;
            objLabel.ForeColor = clrForeColor;
            objLabel.Dock = DockStyle.Top;
            objLabel.TextAlign = contentAlignment;

            var graphics = objLabel.CreateGraphics();
            var size = graphics.MeasureString(objLabel.Text, objLabel.Font);
            objLabel.Height = (Convert.ToInt32(size.Height) + 10);

            objControls.Add(objLabel);
        }
        /// <summary>
        /// Only properties whose StepDistance flag is set become rows, and each property image is
        /// converted with GetImage.
        /// </summary>
        private void ShowFigureProperties(CFigure objFigure, List<StepInformationControlItem> stepInformationControlItem)
        {
            List<CFigureResultDisplayProps> objProps;

            objProps = objFigure.GetResultDisplayProps();
            foreach (var propFigureResultDisplayProps in objProps.Where(c => c.StepDistance))
            {
                AddAssessmentValue(stepInformationControlItem, objFigure.FigureName, GetImage(propFigureResultDisplayProps.PropertyImage), propFigureResultDisplayProps.PropertyName, propFigureResultDisplayProps.PropertyValue);
            }
        }

        /// <summary>
        /// Encodes the GDI+ image as PNG in memory and decodes it into a WPF BitmapImage. OnLoad
        /// caching reads the whole stream during EndInit, so the stream can be disposed when the
        /// using block ends. Freeze makes the bitmap read-only, so other threads can use it.
        /// </summary>
        private BitmapImage GetImage(Image propPropertyImage)
        {
            using (var memory = new MemoryStream())
            {
                propPropertyImage.Save(memory, System.Drawing.Imaging.ImageFormat.Png);
                memory.Position = 0;

                BitmapImage bitmapimage = new BitmapImage();
                bitmapimage.BeginInit();
                bitmapimage.StreamSource = memory;
                bitmapimage.CacheOption = BitmapCacheOption.OnLoad;
                bitmapimage.EndInit();

                bitmapimage.Freeze();
                return bitmapimage;
            }
        }

        /// <summary>
        /// The overloads chain together, filling in an empty additional-info string and then a null
        /// alignment image.
        /// </summary>
        private void AddAssessmentValue(List<StepInformationControlItem> objControls, string strFigureName, BitmapImage imgProperty, string strPropertyName, string strPropertyValue)
        {
            AddAssessmentValue(objControls, strFigureName, imgProperty, strPropertyName, "", strPropertyValue);
        }

        private void AddAssessmentValue(List<StepInformationControlItem> objControls, string strFigureName, BitmapImage imgProperty, string strPropertyName, string strPropertyAddInfo, string strPropertyValue)
        {
            AddAssessmentValue(objControls, strFigureName, imgProperty, null, strPropertyName, strPropertyAddInfo, strPropertyValue);
        }

        private void AddAssessmentValue(List<StepInformationControlItem> objControls, string strFigureName, BitmapImage imgProperty, Image imgAlignment, string strPropertyName, string strPropertyAddInfo, string strPropertyValue)
        {
            // The row text is the property name, a space and the value; for example, "Angle" and
            // "0.5" give "Angle 0.5".
            objControls.Add(new StepInformationControlItem
            { ImagePath = imgProperty, Text = strPropertyName + " " + strPropertyValue });
        }

        /// <summary>
        /// 1280×720 and 1366×768 share the "WXGA" style, and any resolution not matched, including
        /// unknown, gets "standard".
        /// </summary>
        private void UpdateScreenResolutionSettings()
        {
            switch (enmScreenResolutionsExtension.GetResolution(enmScreenResolutions.Screen_unknown))
            {
                case enmScreenResolutions.Screen_1024_768_XGA:
                    mnuProcessing.Style = (System.Windows.Style)Resources["XGA"];
                    break;

                case enmScreenResolutions.Screen_1280_720_WXGA:
                case enmScreenResolutions.Screen_1366_768_WXGA:
                    mnuProcessing.Style = (System.Windows.Style)Resources["WXGA"];
                    break;

                default:
                    mnuProcessing.Style = (System.Windows.Style)Resources["standard"];
                    break;
            }
        }

        public void HideSwapDevicesPanel()
        {
            // Dispatcher.Invoke runs the change on the UI thread and blocks the caller until it is
            // done, so this method can be called from worker threads.
            Dispatcher.Invoke(delegate
              {
                  pnlSwapDevices.Visibility = System.Windows.Visibility.Collapsed;
              });
        }

        public void ShowSwapDevicePanel()
        {
            Dispatcher.Invoke(delegate
              {
                  pnlSwapDevices.Visibility = System.Windows.Visibility.Visible;
              });
        }
        /// <summary>
        /// Sets the static captions from the Translation strings; it runs once, from the
        /// constructor.
        /// </summary>
        private void Translate()
        {
            tabMeasurement.Header = Translation.txt_measurement;
            cmdMeasure.Label = Translation.txt_measure;
            cmdContinue.Label = Translation.txt_continue;
            cmdBack.Label = Translation.txt_back;
            cmdRepeat.Label = Translation.txt_repeat;
            cmdConfirm.Label = Translation.txt_confirm;
            cmdCancel.Label = Translation.txt_cancel;
            cmdSwapReferenceDevices.Label = Translation.txt_move_reference;
            cmdPreviewResult.Label = Translation.txt_preview;
            cmdHelp.Label = Translation.txt_help;
            lblCurrentPosition.Content = Translation.txt_current_position;
            lblCurrentStep.Content = Translation.txt_current_step;
            lblAngleUnit.Content = Translation.txt_angle_unit;
            lblAngleUnitFormat.Content = Translation.txt_angle_unit_format;
            lblScatteringLimit.Content = Translation.txt_scatter_limit;
        }

        /// <summary>
        /// Recomputes the scatter limit from the current combo selections instead of
        /// GeneralSettings. It converts Measuring.ScatterLimit into the chosen unit and formats it
        /// with the chosen format string.
        /// </summary>
        private void UpdateScatterLimit()
        {
            if (blnIsInitializing == false)
            {
                AngleUnit objAngleUnit = (AngleUnit)((CComboDisplayValueItem)cboAngleUnit.SelectedItem).ValueMember;
                UnitFormatSettings objUnitFormat = (UnitFormatSettings)(cboAngleUnitFormat.SelectedItem);

                txtScatterLimit.Content = objAngleUnit.ConvertTo(Measuring.ScatterLimit).ToString(objUnitFormat.FormatString);
            }
        }
        private void OnMeasureButtonClicked()
        {
            // The five monitors are listed in a fixed order; a monitor without a MeasurementDevice
            // is skipped.
            List<UDeviceMonitorWPF> objDevices = new List<UDeviceMonitorWPF>(new UDeviceMonitorWPF[] { this.monDevice001, this.monDevice002, this.monDevice003, this.monDevice004, this.monDevice005 });

            foreach (UDeviceMonitorWPF objDevice in objDevices)
            {
                if (objDevice.MeasurementDevice != null)
                {
                    // Only a simulator with entered text receives the typed value, converted from
                    // the monitor's own unit. Every other device gets NaN as its stable angle.
                    if (objDevice.MeasurementDevice.MeasurementDeviceType == enmMeasurementDeviceType.Simulator && objDevice.IsTextEmpty == false)
                        objDevice.MeasurementDevice.SetStableAngle(objDevice.AngleUnit.ConvertFrom((double)objDevice.DecimalValue));
                    else
                        objDevice.MeasurementDevice.SetStableAngle(Double.NaN);
                }
            }

            // The angles are set before the event is raised, so subscribers see the updated
            // devices.
            if (MeasureButtonClicked != null)
                MeasureButtonClicked(this, new EventArgs());
        }

        #region [Event handlers]
        private void UserControl_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Any exception from Initialize is swallowed, which can leave the combos or step rows
            // partly filled.
            try
            {
                Initialize();

            }
            catch
            { }
        }

        private void WindowsFormsHost_ChildChanged(object sender, ChildChangedEventArgs e)
        {

        }

        private void cmdMeasure_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            OnMeasureButtonClicked();
        }

        private void cmdContinue_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (ContinueButtonClicked != null)
                ContinueButtonClicked(this, new EventArgs());
        }

        private void cmdBack_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (BackButtonClicked != null)
                BackButtonClicked(this, new EventArgs());
        }

        private void cmdRepeat_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (RepeatButtonClicked != null)
                RepeatButtonClicked(this, e);
        }

        private void cmdConfirm_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (ConfirmButtonClicked != null)
                ConfirmButtonClicked(this, e);
        }

        private void cmdCancel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (CancelButtonClicked != null)
                CancelButtonClicked(this, e);
        }

        private void cmdSwapReferenceDevices_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (SwapReferenceDevicesClicked != null)
                SwapReferenceDevicesClicked(this, e);
        }

        private void cboAngleUnit_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // AngleUnitChanged is raised even during Initialize; only the scatter-limit
            // recomputation is suppressed by the flag.
            if (AngleUnitChanged != null)
                AngleUnitChanged(this, e);

            UpdateScatterLimit();
        }

        private void cboUnitFormat_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (AngleUnitFormatChanged != null)
                AngleUnitFormatChanged(this, e);

            UpdateScatterLimit();
        }

        private void cmdHelp_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The IsLoaded check stops the help event from being raised before the control has
            // loaded.
            if (this.IsLoaded && HelpButtonClicked != null)
                HelpButtonClicked(this, e);
        }

        private void cmdPreviewResult_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (PreviewResultClicked != null)
                PreviewResultClicked(this, e);
        }

        #endregion

    }

    /// <summary>
    /// Row data for StepInformationControl: ImagePath holds the frozen bitmap built by GetImage
    /// rather than a file path, and Text is the name and value joined by a space.
    /// </summary>
    public class StepInformationControlItem
    {
        public BitmapImage ImagePath { get; set; }
        public string Text { get; set; }
    }
}
