/*
 * A WPF control with a ribbon of measurement command buttons and two combo boxes for angle unit
 * and display format. Each button click is passed on to the host as a public event. The
 * constructor builds the XAML tree and sets button labels from Translation. When the ribbon loads,
 * Initialize fills both combo boxes from Config.GeneralSettings. A selection change pushes the
 * chosen unit and format to the three monitors and the settings, then raises the matching unit
 * event.
 */
#region ' Using Directives '
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Calsaria.Mts.Database;
using Calsaria.Support;
using Calsaria.Mts.Controls;
using Calsaria.Support.Units;
using System.Windows.Controls.Ribbon;
#endregion
namespace Calsaria.Mts.Devices
{
    /// <summary>
    /// Interaktionslogik für UMenuReversalMeasurement.xaml
    /// </summary>
    public partial class UMenuReversalMeasurement : UserControl
    {
        #region ' Fields '

        /// <summary>
        /// False while Initialize fills the combo boxes and before the ribbon has loaded, so
        /// selection changes caused by setting ItemsSource and Text do not raise AngleUnitChanged
        /// or AngleUnitFormatChanged.
        /// </summary>
        private bool blnIsInitialized;
        #endregion
        #region ' Constructors '
        /// <summary>
        /// Each click event is raised only when a handler is attached, with this control as sender
        /// and the button's RoutedEventArgs passed through.
        /// </summary>
        public event EventHandler MeasureButtonClicked;
        public event EventHandler NextButtonClicked;
        public event EventHandler RepeatButtonClicked;
        public event EventHandler PreviousButtonClicked;
        public event EventHandler MoreButtonClicked;
        public event EventHandler LastOffsetButtonClicked;
        public event EventHandler CommitButtonClicked;
        public event EventHandler CancelButtonClicked;

        public event EventHandler AngleUnitChanged;
        public event EventHandler AngleUnitFormatChanged;

        public UMenuReversalMeasurement()
            : base()
        {
            // Must run before Translate, which sets labels on the cmd buttons that
            // InitializeComponent creates.
            InitializeComponent();
            Translate();
        }

        private void Translate()
        {
            cmdMeasure.Label = Translation.txt_measure;
            cmdNext.Label = Translation.txt_continue;
            cmdPrevious.Label = Translation.txt_back;
            cmdRepeat.Label = Translation.txt_repeat;
            cmdMore.Label = Translation.txt_more;
            cmdLastOffset.Label = Translation.txt_use_current_value;
            cmdCommit.Label = Translation.txt_confirm;
            cmdCancel.Label = Translation.txt_cancel;
        }

        private void Initialize()
        {
            blnIsInitialized = false;
            // Nine angle units are offered, each shown by its postfix text and carrying the
            // AngleUnit itself as its value.
            List<CComboDisplayValueItem> anglUnits = new List<CComboDisplayValueItem>();
            anglUnits.Add(new CComboDisplayValueItem(AngleUnit.Arcsecond.GetPostfix(), AngleUnit.Arcsecond));
            anglUnits.Add(new CComboDisplayValueItem(AngleUnit.MicroRadian.GetPostfix(), AngleUnit.MicroRadian));
            anglUnits.Add(new CComboDisplayValueItem(AngleUnit.MilliRadian.GetPostfix(), AngleUnit.MilliRadian));
            anglUnits.Add(new CComboDisplayValueItem(AngleUnit.Degree.GetPostfix(), AngleUnit.Degree));
            anglUnits.Add(new CComboDisplayValueItem(AngleUnit.ArcMinute.GetPostfix(), AngleUnit.ArcMinute));
            anglUnits.Add(new CComboDisplayValueItem(AngleUnit.Radian.GetPostfix(), AngleUnit.Radian));
            anglUnits.Add(new CComboDisplayValueItem(AngleUnit.MilliDegree.GetPostfix(), AngleUnit.MilliDegree));
            anglUnits.Add(new CComboDisplayValueItem(AngleUnit.UMeterPerM.GetPostfix(), AngleUnit.UMeterPerM));
            anglUnits.Add(new CComboDisplayValueItem(AngleUnit.MmPerM.GetPostfix(), AngleUnit.MmPerM));

            cboAngleUnit.DisplayMemberPath = "DisplayMember";
            cboAngleUnit.ItemsSource = anglUnits;
            // Setting Text selects the item whose display text equals the postfix of the
            // configured unit.
            cboAngleUnit.Text = Config.GeneralSettings.AngleUnit.GetPostfix();

            var units = Config.GeneralSettings.SelectableAngleUnitFormats;
            cboAngleUnitFormat.DisplayMemberPath = "FormatString";
            cboAngleUnitFormat.ItemsSource = units;
            // Formats come from the settings list and are shown by FormatString; the current
            // format is selected by matching that string.
            cboAngleUnitFormat.Text = Config.GeneralSettings.AngleUnitFormat.FormatString;
            blnIsInitialized = true;
        }

        /// <summary>
        /// Reads both combo boxes whatever triggered the call, so either selection handler applies
        /// both current choices. Because no SelectedValuePath is set, SelectedValue is the item
        /// itself: a CComboDisplayValueItem for units and a UnitFormatSettings for formats.
        /// </summary>
        private void OnAngleUnitChanged()
        {
            if (cboAngleUnit.SelectedValue != null)
            {
                var unit = (AngleUnit)((CComboDisplayValueItem)cboAngleUnit.SelectedValue).ValueMember;
                Config.GeneralSettings.AngleUnit = unit;
                monDevice.AngleUnit = unit;
                monReferenceX.AngleUnit = unit;
                monReferenceY.AngleUnit = unit;
            }

            if (cboAngleUnitFormat.SelectedValue != null)
            {
                var unitFormat = (UnitFormatSettings)cboAngleUnitFormat.SelectedValue;
                monDevice.AngleUnitFormat = unitFormat;
                monReferenceX.AngleUnitFormat = unitFormat;
                monReferenceY.AngleUnitFormat = unitFormat;
                Config.GeneralSettings.AngleUnitFormat = unitFormat;
                // The save sits in the format branch, so it also writes the unit set above; with
                // no format selected, the unit change stays in memory only.
                Config.Save();
            }
        }
        #endregion
        #region ' Events '

        /// <summary>
        /// Loaded can fire again when the control re-enters the visual tree, and each time the unit
        /// list is rebuilt and both selections are reset from the settings.
        /// </summary>
        private void Ribbon_Loaded(object sender, RoutedEventArgs e)
        {
            Initialize();
        }

        private void cmdMeasure_Click(object sender, RoutedEventArgs e)
        {
            // Handlers run before the three terminal inputs are cleared below, so they can still
            // read the entered text.
            if (MeasureButtonClicked != null)
            {
                MeasureButtonClicked(this, e);
            }

            // Reset
            monDevice.txtTerminalInput.Text = "";
            monReferenceX.txtTerminalInput.Text = "";
            monReferenceY.txtTerminalInput.Text = "";
        }

        private void cmdNext_Click(object sender, RoutedEventArgs e)
        {
            if (NextButtonClicked != null)
            {
                NextButtonClicked(this, e);
            }
        }

        private void cmdRepeat_Click(object sender, RoutedEventArgs e)
        {
            if (RepeatButtonClicked != null)
            {
                RepeatButtonClicked(this, e);
            }
        }

        private void cmdPrevious_Click(object sender, RoutedEventArgs e)
        {
            if (PreviousButtonClicked != null)
            {
                PreviousButtonClicked(this, e);
            }
        }

        private void cmdMore_Click(object sender, RoutedEventArgs e)
        {
            if (MoreButtonClicked != null)
            {
                MoreButtonClicked(this, e);
            }
        }

        private void cmdLastOffset_Click(object sender, RoutedEventArgs e)
        {
            if (LastOffsetButtonClicked != null)
            {
                LastOffsetButtonClicked(this, e);
            }
        }

        private void cmdCommit_Click(object sender, RoutedEventArgs e)
        {
            if (CommitButtonClicked != null)
            {
                CommitButtonClicked(this, e);
            }
        }

        private void cmdCancel_Click(object sender, RoutedEventArgs e)
        {
            if (CancelButtonClicked != null)
            {
                CancelButtonClicked(this, e);
            }
        }

        private void cboAngleUnit_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The IsLoaded check keeps selection changes made before loading from touching the
            // settings or monitors. The blnIsInitialized check separately holds back the public
            // event until Initialize has finished.
            if (this.IsLoaded)
            {
                OnAngleUnitChanged();
            }

            if (AngleUnitChanged != null && blnIsInitialized)
            {
                AngleUnitChanged(this, e);
            }
        }

        private void cboAngleUnitFormat_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Same two guards as for the unit combo box, applied to the format selection.
            if (this.IsLoaded)
            {
                OnAngleUnitChanged();
            }

            if (AngleUnitFormatChanged != null && blnIsInitialized)
            {
                AngleUnitFormatChanged(this, e);
            }
        }
        #endregion


    }
}
