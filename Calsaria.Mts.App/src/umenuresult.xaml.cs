/*
 * Code-behind for a ribbon menu on the measurement-result screen. It fills the unit, format and
 * quality-norm pickers from the shared CMeasurement settings and the configuration, keeps
 * dependent toggle buttons consistent with each other, and turns almost every user action into a
 * public EventHandler event for the host to handle. When the ribbon loads, Translate sets the
 * captions and Initialize selects the current settings, muting most events through
 * blnIsInitialized while it works. The host pushes state back in through SetFigure,
 * CheckMeasurementMethodButton and CheckViewModeButton, and the last two mute events the same way.
 * Handlers forward with this as sender and raise nothing when no one is subscribed.
 */
using Microsoft.VisualBasic;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Ribbon;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Calsaria.Support.Units;
using Calsaria.Mts.Controls;
using Calsaria.Mts.Measurement;

namespace Calsaria.Mts.App
{
    /// <summary>
    /// Interaction logic for UMenuResult.xaml
    /// </summary>
    public partial class UMenuResult : UserControl
    {

        #region Variables

        /// <summary>
        /// Mute switch shared by many handlers: those that test it raise their event only while it
        /// is true. It starts true, is false only inside Initialize and the two Check…Button
        /// methods, and is set back to true at their end. Handlers that do not test it, such as the
        /// grid, axis, pitch-and-roll and alignment ones, raise events even while it is false.
        /// </summary>
        private bool blnIsInitialized = true;
        /// <summary>
        /// Set by the host through SetFigure and read only by Translate, where it chooses the
        /// caption of the load-measurements button. It stays null until SetFigure is called.
        /// </summary>
        private CFigure figure = null;

        #endregion

        #region Constructors

        /// <summary>
        /// Only builds the XAML tree. Captions, combo contents and current selections are filled
        /// later, when the ribbon's Loaded event runs Translate and then Initialize.
        /// </summary>
        public UMenuResult()
        {
            this.InitializeComponent();
        }

        #endregion

        #region Events

        public delegate void ViewMode3DChangedHandler(enmViewMode3D viewMode3D, enmPitchRoll pitchRoll);

        public event LayoutVisibilityChangedHandler LayoutVisibilityChanged;

        /// <summary>
        /// These are raised from the Checked handlers of the assessment-method buttons, but only
        /// when the control is loaded and blnIsInitialized is true. A selection made by
        /// CheckMeasurementMethodButton therefore stays silent. AveragedButtonClicked comes from a
        /// Click handler instead, so setting that button's IsChecked from code never raises it.
        /// </summary>
        public event EventHandler AbsoluteButtonChecked;
        public event EventHandler Iso1101ButtonChecked;
        public event EventHandler EndpointButtonChecked;
        public event EventHandler LinearRegressionButtonChecked;
        public event EventHandler AveragedButtonClicked;

        /// <summary>
        /// Raised whenever the control is loaded, without testing blnIsInitialized. A view selected
        /// from code through CheckViewModeButton therefore still notifies subscribers, unless the
        /// button was already checked and no Checked event occurs.
        /// </summary>
        public event EventHandler PitchAndRollGeoApproxButtonChecked;
        public event EventHandler PitchAndRollLollipopButtonChecked;
        public event EventHandler PitchAndRollLineTwistButtonChecked;
        public event EventHandler PitchAndRollBlocksButtonChecked;

        /// <summary>
        /// Raised from Click handlers of the rotating-axis alignment buttons once the control is
        /// loaded. Despite the Checked suffix on two of the names, these follow clicks, not the
        /// toggle state.
        /// </summary>
        public event EventHandler RotatingAxisAlignAbsolute;
        public event EventHandler RotatingAxisAlignSpindleChecked;
        public event EventHandler RotatingAxisAlignTableChecked;

        /// <summary>
        /// ManualFitButtonClicked is muted by blnIsInitialized. ClosingErrorCorrection and
        /// ConnectPoints are raised while the whole control is disabled, and it is re-enabled once
        /// their subscribers return.
        /// </summary>
        public event EventHandler ManualFitButtonClicked;
        public event EventHandler ClosingErrorCorrectionButtonClicked;
        public event EventHandler ConnectPointsButtonClicked;
        public event EventHandler ShowAbsoluteLinesChecked;
        public event EventHandler ShowAbsoluteLinesUnChecked;

        /// <summary>
        /// Each group of three pairs a Click event with Checked and Unchecked events. In WPF, Click
        /// follows only a user activation, while Checked and Unchecked follow any change of
        /// IsChecked, including changes made by this class. A user click on a toggle therefore
        /// raises both its state event and its ButtonClicked event.
        /// </summary>
        public event EventHandler ShowGridLinesButtonClicked;
        public event EventHandler ShowGridLinesChecked;
        public event EventHandler ShowGridLinesUnchecked;

        /// <summary>
        /// The whole-system toggle and the three per-axis toggles depend on each other. Checking
        /// the whole system disables and unchecks the axes in its handler, so subscribers then also
        /// receive the per-axis Unchecked events for any axis that was on.
        /// </summary>
        public event EventHandler ShowCoordinateSystemButtonClicked;
        public event EventHandler ShowCoordinateSystemChecked;
        public event EventHandler ShowCoordinateSystemUnchecked;

        public event EventHandler ShowCoordinateSystemAxisXButtonClicked;
        public event EventHandler ShowCoordinateSystemAxisXChecked;
        public event EventHandler ShowCoordinateSystemAxisXUnchecked;

        public event EventHandler ShowCoordinateSystemAxisYButtonClicked;
        public event EventHandler ShowCoordinateSystemAxisYChecked;
        public event EventHandler ShowCoordinateSystemAxisYUnchecked;

        public event EventHandler ShowCoordinateSystemAxisZButtonClicked;
        public event EventHandler ShowCoordinateSystemAxisZChecked;
        public event EventHandler ShowCoordinateSystemAxisZUnchecked;

        /// <summary>
        /// Same whole-versus-axis scheme as the coordinate system above, applied to the assessment
        /// coordinate system.
        /// </summary>
        public event EventHandler ShowAssessmentCoordinateSystemButtonClicked;
        public event EventHandler ShowAssessmentCoordinateSystemChecked;
        public event EventHandler ShowAssessmentCoordinateSystemUnchecked;

        public event EventHandler ShowAssessmentCoordinateSystemAxisXButtonClicked;
        public event EventHandler ShowAssessmentCoordinateSystemAxisXChecked;
        public event EventHandler ShowAssessmentCoordinateSystemAxisXUnchecked;

        public event EventHandler ShowAssessmentCoordinateSystemAxisYButtonClicked;
        public event EventHandler ShowAssessmentCoordinateSystemAxisYChecked;
        public event EventHandler ShowAssessmentCoordinateSystemAxisYUnchecked;

        public event EventHandler ShowAssessmentCoordinateSystemAxisZButtonClicked;
        public event EventHandler ShowAssessmentCoordinateSystemAxisZChecked;
        public event EventHandler ShowAssessmentCoordinateSystemAxisZUnchecked;

        /// <summary>
        /// Same whole-versus-axis scheme for axis labels, and again below for assessment axis
        /// labels.
        /// </summary>
        public event EventHandler ShowAxisLabelsButtonClicked;
        public event EventHandler ShowAxisLabelsChecked;
        public event EventHandler ShowAxisLabelsUnchecked;

        public event EventHandler ShowAxisXLabelsButtonClicked;
        public event EventHandler ShowAxisXLabelsChecked;
        public event EventHandler ShowAxisXLabelsUnchecked;

        public event EventHandler ShowAxisYLabelsButtonClicked;
        public event EventHandler ShowAxisYLabelsChecked;
        public event EventHandler ShowAxisYLabelsUnchecked;

        public event EventHandler ShowAxisZLabelsButtonClicked;
        public event EventHandler ShowAxisZLabelsChecked;
        public event EventHandler ShowAxisZLabelsUnchecked;

        public event EventHandler ShowAssessmentAxisLabelsButtonClicked;
        public event EventHandler ShowAssessmentAxisLabelsChecked;
        public event EventHandler ShowAssessmentAxisLabelsUnchecked;

        public event EventHandler ShowAssessmentAxisXLabelsButtonClicked;
        public event EventHandler ShowAssessmentAxisXLabelsChecked;
        public event EventHandler ShowAssessmentAxisXLabelsUnchecked;

        public event EventHandler ShowAssessmentAxisYLabelsButtonClicked;
        public event EventHandler ShowAssessmentAxisYLabelsChecked;
        public event EventHandler ShowAssessmentAxisYLabelsUnchecked;

        public event EventHandler ShowAssessmentAxisZLabelsButtonClicked;
        public event EventHandler ShowAssessmentAxisZLabelsChecked;
        public event EventHandler ShowAssessmentAxisZLabelsUnchecked;

        /// <summary>
        /// The Show…Checked and Show…Unchecked events come from the pitch, roll and yaw toggle
        /// buttons, whose handlers also keep at least one of the three checked. The …OptChecked
        /// events come from separate check handlers and have no Unchecked counterparts.
        /// </summary>
        public event EventHandler ShowPitchChecked;
        public event EventHandler ShowPitchUnchecked;

        public event EventHandler ShowRollChecked;
        public event EventHandler ShowPitchOptChecked;
        public event EventHandler ShowRollOptChecked;
        public event EventHandler ShowYawOptChecked;
        public event EventHandler ShowRollUnchecked;

        public event EventHandler ShowYawChecked;
        public event EventHandler ShowYawUnchecked;

        /// <summary>
        /// Geometry commands forwarded from Click handlers without any mute or load test.
        /// </summary>
        public event EventHandler ShowHideFigures;
        public event EventHandler ShowHideConnectionFigures;
        public event EventHandler SelectPoints;
        public event EventHandler LoadNewMeasurements;
        public event EventHandler ShowResultWithoutReference;
        public event EventHandler ShowResultOnlyReference;
        public event EventHandler ShowResultWithReference;

        /// <summary>
        /// StepNumberForScanChanged is raised only when Tab or Return is pressed in the step-number
        /// input, and only while blnIsInitialized is true, not on every value change.
        /// </summary>
        public event EventHandler StepNumberForScanChanged;
        public event EventHandler SweepChecked;
        public event EventHandler SweepUnchecked;
        public event EventHandler SelectLines;

        public event EventHandler ShowMeasurement;
        public event EventHandler ShowSineFit;
        public event EventHandler ShowWobble;

        /// <summary>
        /// Raised only after the control is loaded, so check states set in the markup during
        /// loading are not reported.
        /// </summary>
        public event EventHandler ViewWobble3DChecked;
        public event EventHandler ViewWobble2DChecked;
        public event EventHandler ViewWobbleRolledOutChecked;
        /// <summary>
        /// Raised on Tab or Return in the tolerance input while blnIsInitialized is true.
        /// </summary>
        public event EventHandler ToleranceChanged;

        public event EventHandler ColoredHeightsButtonClicked;
        public event EventHandler SetPointValueVisibilityButtonClicked;
        public event EventHandler CameraPerspectiveButtonClicked;
        public event EventHandler HomeButtonClicked;
        public event EventHandler MeasurementDescriptionButtonClicked;
        public event EventHandler RemeasureButtonClicked;
        public event EventHandler PrintButtonClicked;
        public event EventHandler CloseButtonClicked;
        public event EventHandler DeleteAndCloseButtonClicked;

        /// <summary>
        /// All of these are muted by blnIsInitialized, so filling and preselecting the combos in
        /// Initialize does not report a change. ScalingFactorChanged is raised both on Tab or
        /// Return in the max-scale input and when automatic scaling is switched off.
        /// </summary>
        public event EventHandler IsAutomaticScalingChecked;
        public event EventHandler IsAutomaticScalingUnchecked;
        public event EventHandler ScalingFactorChanged;
        public event EventHandler ScaleFactorMultiplicatorChanged;
        /// <summary>
        /// LengthUnitFormatChanged and AssessmentUnitFormatChanged are raised with null event args.
        /// The other unit events pass the SelectionChangedEventArgs through.
        /// </summary>
        public event EventHandler LengthUnitChanged;
        public event EventHandler LengthUnitFormatChanged;
        public event EventHandler AngleUnitChanged;
        public event EventHandler AngleUnitFormatChanged;
        public event EventHandler AssessmentUnitChanged;
        public event EventHandler AssessmentUnitFormatChanged;
        /// <summary>
        /// Raised by OnQualityNormChanged after CMeasurement.FlatnessStandard has been written, so
        /// subscribers can read the new standard from there. It is not muted by blnIsInitialized.
        /// </summary>
        public event EventHandler QualityNormChanged;
        public event EventHandler HelpButtonClicked;
        public event EventHandler CameraPositionChanged;
        /// <summary>
        /// The step events follow value changes of the two alignment-limit inputs, after each input
        /// has narrowed the other's allowed range.
        /// </summary>
        public event EventHandler AlignmentHelpChecked;
        public event EventHandler AlignmentHelpUnchecked;
        public event EventHandler AlignmentHelpStep1Changed;
        public event EventHandler AlignmentHelpStep2Changed;

        /// <summary>
        /// Export and test-data commands, forwarded from Click handlers without any mute or load
        /// test.
        /// </summary>
        public event EventHandler ExportMeasurementButtonClicked;
        public event EventHandler ExportMeasurementToCsvButtonClicked;
        public event EventHandler SpecialExportMeasurementToCsvButtonClicked;

        public event EventHandler TestExportButtonClicked;
        public event EventHandler TestImportButtonClicked;
        public event EventHandler RemoveTestDataClicked;

        #endregion

        #region Methods

        /// <summary>
        /// Only stores the figure. The load-measurements caption depends on it, but Translate reads
        /// it only when the ribbon loads, so the figure must be set before that for the caption to
        /// match.
        /// </summary>
        public void SetFigure(CFigure fig)
        {
            this.figure = fig;
        }

        #region Initialize

        /// <summary>
        /// Fills the unit and format combos, selects the values currently held in CMeasurement,
        /// applies the configured layout toggles and the quality norm, and finally picks a style
        /// for the screen size. It runs from Ribbon_Loaded after Translate. If any step throws, the
        /// caller swallows the exception and blnIsInitialized stays false, which keeps all guarded
        /// events silent afterwards.
        /// </summary>
        private void Initialize()
        {
            // Muted so that assigning ItemsSource and Text, and checking the auto-scaling box, do
            // not raise the unit, format or scaling events to subscribers.
            blnIsInitialized = false;

            // The length-unit combo offers only Mm and USInch. Each item shows the unit's postfix
            // text and carries the unit value.
            List<CComboDisplayValueItem> lengthUnitList = new List<CComboDisplayValueItem>();
            lengthUnitList.Add(new CComboDisplayValueItem(LengthUnit.Mm.GetPostfix(), LengthUnit.Mm));
            lengthUnitList.Add(new CComboDisplayValueItem(LengthUnit.USInch.GetPostfix(), LengthUnit.USInch));
            this.cboLengthUnit.DisplayMemberPath = "DisplayMember";
            this.cboLengthUnit.ItemsSource = lengthUnitList;
            // Preselects by matching the displayed postfix. If CMeasurement.LengthUnit is not one
            // of the two listed units, no item matches.
            this.cboLengthUnit.Text = CMeasurement.LengthUnit.GetPostfix();
            // Format items display their FormatString, and the current format is preselected by
            // that same text.
            List<UnitFormatSettings> unitFormatList = Measurement.Config.GeneralSettings.SelectableLengthUnitFormats;
            this.cboLengthUnitFormat.DisplayMemberPath = "FormatString";
            this.cboLengthUnitFormat.ItemsSource = unitFormatList;
            this.cboLengthUnitFormat.Text = CMeasurement.LengthUnitFormat.FormatString;

            // The assessment unit offers four choices, Micrometer, Mm, USInch and
            // USThousandthInch, and is preselected from CMeasurement.AssessmentUnit in the same
            // way.
            List<CComboDisplayValueItem> assessmentUnitList = new List<CComboDisplayValueItem>();
            assessmentUnitList.Add(new CComboDisplayValueItem(LengthUnit.Micrometer.GetPostfix(), LengthUnit.Micrometer));
            assessmentUnitList.Add(new CComboDisplayValueItem(LengthUnit.Mm.GetPostfix(), LengthUnit.Mm));
            assessmentUnitList.Add(new CComboDisplayValueItem(LengthUnit.USInch.GetPostfix(), LengthUnit.USInch));
            assessmentUnitList.Add(new CComboDisplayValueItem(LengthUnit.USThousandthInch.GetPostfix(), LengthUnit.USThousandthInch));
            this.cboAssessmentUnit.DisplayMemberPath = "DisplayMember";
            this.cboAssessmentUnit.ItemsSource = assessmentUnitList;
            this.cboAssessmentUnit.Text = CMeasurement.AssessmentUnit.GetPostfix();
            List<UnitFormatSettings> assessmentUnitFormatList = Measurement.Config.GeneralSettings.SelectableAssessmenthUnitFormats;
            this.cboAssessmentUnitFormat.DisplayMemberPath = "FormatString";
            this.cboAssessmentUnitFormat.ItemsSource = assessmentUnitFormatList;
            this.cboAssessmentUnitFormat.Text = CMeasurement.AssessmentUnitFormat.FormatString;

            // Automatic scaling is always switched on at load, whatever it was before. Its Checked
            // handler disables the manual scaling inputs, and the flag keeps
            // IsAutomaticScalingChecked from firing.
            this.chkIsAutomaticScaling.IsChecked = true;
            // Unlike the combos, these toggle handlers ignore blnIsInitialized. Changing their
            // state here raises the grid and coordinate-system events to any subscriber already
            // attached.
            this.cmdShowGridLines.IsChecked = Measurement.Config.MeasurementLayout.ShowGridLines;
            this.cmdShowCoordinateSystem.IsChecked = Measurement.Config.MeasurementLayout.ShowCoordinateSystem;

            // When the whole coordinate system is shown, the per-axis toggles are cleared,
            // matching what the whole-system Checked handler does. Only when it is off are the
            // per-axis settings from the configuration applied.
            if (Measurement.Config.MeasurementLayout.ShowCoordinateSystem)
            {
                this.cmdShowCoordinateSystemAxisX.IsChecked = false;
                this.cmdShowCoordinateSystemAxisY.IsChecked = false;
                this.cmdShowCoordinateSystemAxisZ.IsChecked = false;
            }
            else
            {
                this.cmdShowCoordinateSystemAxisX.IsChecked = Measurement.Config.MeasurementLayout.ShowCoordinateSystemAxisX;
                this.cmdShowCoordinateSystemAxisY.IsChecked = Measurement.Config.MeasurementLayout.ShowCoordinateSystemAxisY;
                this.cmdShowCoordinateSystemAxisZ.IsChecked = Measurement.Config.MeasurementLayout.ShowCoordinateSystemAxisZ;
            }

            this.cmdShowAssessmentCoordinateSystem.IsChecked = Measurement.Config.MeasurementLayout.ShowAssessmentCoordinateSystem;

            // Same rule for the assessment coordinate system: whole on clears the axes, whole off
            // restores each axis from the configuration.
            if (Measurement.Config.MeasurementLayout.ShowAssessmentCoordinateSystem)
            {
                this.cmdShowAssessmentCoordinateSystemAxisX.IsChecked = false;
                this.cmdShowAssessmentCoordinateSystemAxisY.IsChecked = false;
                this.cmdShowAssessmentCoordinateSystemAxisZ.IsChecked = false;
            }
            else
            {
                this.cmdShowAssessmentCoordinateSystemAxisX.IsChecked = Measurement.Config.MeasurementLayout.ShowAssessmentCoordinateSystemAxisX;
                this.cmdShowAssessmentCoordinateSystemAxisY.IsChecked = Measurement.Config.MeasurementLayout.ShowAssessmentCoordinateSystemAxisY;
                this.cmdShowAssessmentCoordinateSystemAxisZ.IsChecked = Measurement.Config.MeasurementLayout.ShowAssessmentCoordinateSystemAxisZ;
            }

            this.cmdShowAxisLabels.IsChecked = Measurement.Config.MeasurementLayout.ShowAxisLabels;

            // Same rule for axis labels.
            if (Measurement.Config.MeasurementLayout.ShowAxisLabels)
            {
                this.cmdShowAxisXLabels.IsChecked = false;
                this.cmdShowAxisYLabels.IsChecked = false;
                this.cmdShowAxisZLabels.IsChecked = false;
            }
            else
            {
                this.cmdShowAxisXLabels.IsChecked = Measurement.Config.MeasurementLayout.ShowAxisXLabels;
                this.cmdShowAxisYLabels.IsChecked = Measurement.Config.MeasurementLayout.ShowAxisYLabels;
                this.cmdShowAxisZLabels.IsChecked = Measurement.Config.MeasurementLayout.ShowAxisZLabels;
            }

            this.cmdShowAssessmentAxisLabels.IsChecked = Measurement.Config.MeasurementLayout.ShowAssessmentAxisLabels;

            // Same rule for assessment axis labels.
            if (Measurement.Config.MeasurementLayout.ShowAssessmentAxisLabels)
            {
                this.cmdShowAssessmentAxisXLabels.IsChecked = false;
                this.cmdShowAssessmentAxisYLabels.IsChecked = false;
                this.cmdShowAssessmentAxisZLabels.IsChecked = false;
            }
            else
            {
                this.cmdShowAssessmentAxisXLabels.IsChecked = Measurement.Config.MeasurementLayout.ShowAssessmentAxisXLabels;
                this.cmdShowAssessmentAxisYLabels.IsChecked = Measurement.Config.MeasurementLayout.ShowAssessmentAxisYLabels;
                this.cmdShowAssessmentAxisZLabels.IsChecked = Measurement.Config.MeasurementLayout.ShowAssessmentAxisZLabels;
            }

            // Nine angle units are offered, each shown by its postfix, and the current
            // CMeasurement.AngleUnit is preselected by that text.
            List<CComboDisplayValueItem> angleUnitList = new List<CComboDisplayValueItem>();
            angleUnitList.Add(new CComboDisplayValueItem(AngleUnit.ArcSeconds.GetPostfix(), AngleUnit.ArcSeconds));
            angleUnitList.Add(new CComboDisplayValueItem(AngleUnit.Urad.GetPostfix(), AngleUnit.Urad));
            angleUnitList.Add(new CComboDisplayValueItem(AngleUnit.Degree.GetPostfix(), AngleUnit.Degree));
            angleUnitList.Add(new CComboDisplayValueItem(AngleUnit.Gon.GetPostfix(), AngleUnit.Gon));
            angleUnitList.Add(new CComboDisplayValueItem(AngleUnit.MradFs.GetPostfix(), AngleUnit.MradFs));
            angleUnitList.Add(new CComboDisplayValueItem(AngleUnit.MrFs.GetPostfix(), AngleUnit.MrFs));
            angleUnitList.Add(new CComboDisplayValueItem(AngleUnit.Rad.GetPostfix(), AngleUnit.Rad));
            angleUnitList.Add(new CComboDisplayValueItem(AngleUnit.Mrad.GetPostfix(), AngleUnit.Mrad));
            angleUnitList.Add(new CComboDisplayValueItem(AngleUnit.Mil.GetPostfix(), AngleUnit.Mil));
            this.cboAngleUnit.DisplayMemberPath = "DisplayMember";
            this.cboAngleUnit.ItemsSource = angleUnitList;
            this.cboAngleUnit.Text = CMeasurement.AngleUnit.GetPostfix();
            // The selectable angle formats are read from the devices configuration, while the
            // length and assessment formats above come from the measurement configuration.
            List<UnitFormatSettings> angleUnitFormatList = Calsaria.Mts.Devices.Config.GeneralSettings.SelectableAngleUnitFormats;
            this.cboAngleUnitFormat.DisplayMemberPath = "FormatString";
            this.cboAngleUnitFormat.ItemsSource = angleUnitFormatList;
            this.cboAngleUnitFormat.Text = CMeasurement.AngleUnitFormat.FormatString;

            // Each quality-norm panel, together with its image and label, carries the flatness
            // standard it stands for. StackPanel_MouseUp reads the panel's Tag, so a panel must be
            // tagged here before it can be clicked without error.
            this.stpQualityNormDE.Tag = this.imgQualityNormDE.Tag = this.lblQualityNormDE.Tag = enmFlatnessStandard.DIN876;
            this.stpQualityNormGB.Tag = this.imgQualityNormGB.Tag = this.lblQualityNormGB.Tag = enmFlatnessStandard.BS817;
            this.stpQualityNormJP.Tag = this.imgQualityNormJP.Tag = this.lblQualityNormJP.Tag = enmFlatnessStandard.JISB7513;
            this.stpQualityNormISO.Tag = this.imgQualityNormISO.Tag = this.lblQualityNormISO.Tag = enmFlatnessStandard.ISO8512;
            this.stpQualityNormASME.Tag = this.imgQualityNormASME.Tag = this.lblQualityNormASME.Tag = enmFlatnessStandard.ASMEB89;
            this.stpQualityNormNone.Tag = this.imgQualityNormNone.Tag = this.lblQualityNormNone.Tag = enmFlatnessStandard.NotSet;
            // Shows the configured standard on the quality-norm button, stores it in CMeasurement
            // and raises QualityNormChanged, since that path ignores the flag. It does nothing if
            // the control is not yet loaded.
            this.OnQualityNormChanged(Measurement.Config.GeneralSettings.FlatnessStandard);

            // The flag is restored before the style switch, so events caused by restyling are not
            // muted.
            blnIsInitialized = true;
            this.UpdateScreenResolutionSettings();
        }

        /// <summary>
        /// Picks one of three styles from the control's resources by screen resolution. XGA gets
        /// "XGA", both SXGA and WXGA share "WXGA", and every other result, including an unknown
        /// one, gets "standard".
        /// </summary>
        private void UpdateScreenResolutionSettings()
        {
            switch (enmScreenResolutionsExtension.GetResolution(enmScreenResolutions.Screen_unknown))
            {
                case enmScreenResolutions.Screen_1024_768_XGA:
                    this.mnuResult.Style = (Style)this.Resources["XGA"];
                    break;
                case enmScreenResolutions.Screen_1280_1024_SXGA:
                case enmScreenResolutions.Screen_1280_800_WXGA:
                    this.mnuResult.Style = (Style)this.Resources["WXGA"];
                    break;
                default:
                    this.mnuResult.Style = (Style)this.Resources["standard"];
                    break;
            }
        }

        #endregion

        #region Translate

        /// <summary>
        /// Sets every caption from the Translation strings. Some captions are fixed literals, such
        /// as "ISO1101", "3D", "X" and "Y", and the commands panel header is left empty. It runs
        /// only from Ribbon_Loaded, so captions reflect the language and figure at the time of
        /// loading.
        /// </summary>
        private void Translate()
        {
            this.tabMeasurementResult.Header = Translation.txt_measurement_results;

            this.pnlAssessmentMethods.Header = Translation.txt_assessment_method;
            this.pnlCommands.Header = "";
            this.cmdAbsolut.Label = Translation.txt_absolut;
            this.cmdLinearRegression.Label = Translation.txt_linear_regression;
            this.cmdIso1101.Label = "ISO1101";
            this.cmdEndPoints.Label = Translation.txt_end_points;
            this.cmdAveraged.Label = Translation.txt_averaged;

            this.pnlManualFit.Header = Translation.txt_second_measurement;
            this.cmdManualFit.Label = Translation.txt_manual_correlation;
            this.cmdSelectPoints.Label = Translation.txt_select_points;

            this.pnlAssessmentMode.Header = Translation.txt_assessment_mode;
            this.cmdViewPitchAndRollBlocks.Label = Translation.txt_surfaces;
            this.cmdViewPitchAndRollLineTwist.Label = "3D";
            this.cmdRaAbsolut.Label = Translation.txt_absolut;
            this.cmdRaAlignSpindle.Label = Translation.txt_spindle;
            this.cmdRaAlignWorkingPlate.Label = Translation.txt_work_plate;

            this.pnlShowAbsoluteLines.Header = Translation.txt_assessment_mode;
            this.cmdShowAbsoluteLines.Label = Translation.txt_show_absolute_line;

            this.pnlClosingError.Header = Translation.txt_correction;
            this.cmdClosingErrorCorrection.Label = Translation.txt_closing_error_correction;

            this.cmdConnectPoints.Label = Translation.txt_connect_points;
            this.cmdShowHideConnectionFigures.Label = Translation.txt_select_connection_lines;

            this.pnlShowResult.Header = Translation.txt_show_result;
            // The with-reference button combines two translated words around " - ", while the
            // other two result buttons each use one of them.
            this.cmdShowResultWithReference.Label = Translation.txt_measurement_device + " - " + Translation.txt_reference;
            this.cmdShowResultWithoutReference.Label = Translation.txt_measurement_device;
            this.cmdShowResultOnlyReference.Label = Translation.txt_reference;

            this.cmdSelectLines.Label = Translation.txt_select_lines;

            this.pnlPitchAndRoll.Header = Translation.txt_pitch_and_roll;
            this.cmdShowPitch.Label = Translation.txt_show_pitch;
            this.cmdShowRoll.Label = Translation.txt_show_roll;
            this.cmdShowYaw.Label = Translation.txt_show_yaw;

            this.optAssessmentModeLine.Label = Translation.txt_line;
            this.optAssessmentModeSurface.Label = Translation.txt_surface;
            this.optMeasurementDirectionX.Label = "X";
            this.optMeasurementDirectionY.Label = "Y";
            this.optMeasurementDirectionD.Label = Translation.txt_diagonal;

            this.tabUnits.Header = Translation.txt_units;
            this.lblLengthUnit.Content = Translation.txt_length_unit;
            this.lblAssessmenthUnit.Content = Translation.txt_assessment_unit;
            this.lblAnglehUnit.Content = Translation.txt_angle_unit;
            this.lblLengthUnitFormat.Content = Translation.txt_format;
            this.lblAngleUnitFormat.Content = Translation.txt_format;
            this.lblAssessmentUnitFormat.Content = Translation.txt_format;

            this.pnlSweepRange.Header = Translation.txt_sweep_window;
            this.cmdSweep.Label = Translation.txt_sweep;
            this.lblStepNumberForScan.Content = Translation.txt_number_of_steps;
            this.lblSweepOver.Content = Translation.txt_sweep_over;

            this.pnlView.Header = Translation.txt_view;
            this.cmdShowAxisLabels.Label = Translation.txt_show_axis_labels;
            this.cmdShowAxisXLabels.Content = Translation.txt_show_axis_x_labels;
            this.cmdShowAxisYLabels.Content = Translation.txt_show_axis_y_labels;
            this.cmdShowAxisZLabels.Content = Translation.txt_show_axis_z_labels;
            this.cmdShowAssessmentAxisLabels.Label = Translation.txt_show_assessment_axis_labels;
            this.cmdShowAssessmentAxisXLabels.Content = Translation.txt_show_assessment_axis_x_labels;
            this.cmdShowAssessmentAxisYLabels.Content = Translation.txt_show_assessment_axis_y_labels;
            this.cmdShowAssessmentAxisZLabels.Content = Translation.txt_show_assessment_axis_z_labels;
            this.cmdShowCoordinateSystem.Label = Translation.txt_show_coordinate_system;
            this.cmdShowCoordinateSystemAxisX.Content = Translation.txt_show_coordinate_system_axis_x;
            this.cmdShowCoordinateSystemAxisY.Content = Translation.txt_show_coordinate_system_axis_y;
            this.cmdShowCoordinateSystemAxisZ.Content = Translation.txt_show_coordinate_system_axis_z;
            this.cmdShowAssessmentCoordinateSystem.Label = Translation.txt_show_assessment_axes;
            this.cmdShowAssessmentCoordinateSystemAxisX.Content = Translation.txt_show_assessment_axis_x;
            this.cmdShowAssessmentCoordinateSystemAxisY.Content = Translation.txt_show_assessment_axis_y;
            this.cmdShowAssessmentCoordinateSystemAxisZ.Content = Translation.txt_show_assessment_axis_z;
            this.cmdShowGridLines.Label = Translation.txt_show_grid_lines;
            this.cmdAlignmentHelp.Label = Translation.txt_alignment_help;

            this.cmdShowGridLines.Label = Translation.txt_show_grid_lines;

            this.grpQualityNorms.Header = Translation.txt_quality_norm;

            this.pnlScaling.Header = Translation.txt_scaling;
            this.chkIsAutomaticScaling.Content = Translation.txt_auto_scale;

            // A figure that is set and neither compared nor merged gets the "load measurement
            // data" caption. With no figure, or a compared or merged one, the button reads "load
            // new measurements".
            if ((figure != null) && (!(figure.IsFigureCompared) && !(figure.IsFigureMerged)))
            {
                cmdLoadNewMeasurements.Label = Translation.txt_load_measurement_data;
            }
            else
            {
                cmdLoadNewMeasurements.Label = Translation.txt_load_new_measurements;
            }

            this.cmdMeasurementDescription.Label = Translation.txt_measurement_description;
            this.cmdRemeasure.Label = Translation.txt_measure_again;
            this.cmdPrint.Label = Translation.txt_print;
            this.cmdClose.Label = Translation.txt_close;
            this.cmdDeleteAndClose.Label = Translation.txt_close_and_delete;
            this.cmdBack.Label = Translation.txt_back;
            this.cmdHelp.Label = Translation.txt_help;

            this.lblQualityNormNone.Content = Translation.txt_not_set;

            this.pnlAlignmentHelp.Header = Translation.txt_alignment_help;

            this.cmdShowMeasurement.Content = Translation.txt_measurement;
            this.tabUnits.Header = Translation.txt_units;
            this.pnlLengthUnit.Header = Translation.txt_length;
            this.pnlAngleUnit.Header = Translation.txt_angle;
            this.pnlAssessmentUnit.Header = Translation.txt_assessment;

            // Captions of the export tab, including its two check boxes. No code here reads those
            // check boxes.
            this.tabExport.Header = Translation.txt_export;
            this.cmdExportMeasurement.Label = Translation.txt_export_measurement;
            this.chkShiftFirstMeasuredAngleToZero.Content = Translation.txt_shift_first_measured_angle_to_zero;
            this.chkDifferenceToPreviousMeasuredAngle.Content = Translation.txt_difference_to_previous_measured_angle;
            this.cmdExportMeasurementToCsv.Label = Translation.txt_export_raw_data;
            this.cmdSpecialExportMeasurementToCsv.Label = Translation.txt_export_processed_data;

            this.cmdTestExport.Label = Translation.txt_export_test_data;
            this.cmdTestImport.Label = Translation.txt_import_test_data;
            this.cmdRemoveTestData.Label = Translation.txt_remove_test_data;
        }

        #endregion

        #region Check control buttons

        /// <summary>
        /// Lets the host select an assessment-method button from code without echoing the choice
        /// back as an event. Only the button matching the method is checked. An unlisted method
        /// checks nothing but still restores the flag.
        /// </summary>
        public void CheckMeasurementMethodButton(enmAssessmentMethod assessmentMethod)
        {
            blnIsInitialized = false;
            switch (assessmentMethod)
            {
                case enmAssessmentMethod.Absolut:
                    // cmdAbsolut_Checked still runs here. Its event is muted, but it still updates
                    // the point-value button's visibility from the current 3D view.
                    this.cmdAbsolut.IsChecked = true;
                    break;
                case enmAssessmentMethod.EndPoints:
                    this.cmdEndPoints.IsChecked = true;
                    break;
                case enmAssessmentMethod.Iso1101:
                    this.cmdIso1101.IsChecked = true;
                    break;
                case enmAssessmentMethod.LinearRegression:
                    this.cmdLinearRegression.IsChecked = true;
                    break;
                case enmAssessmentMethod.Averaged:
                    this.cmdAveraged.IsChecked = true;
                    break;
            } 
            blnIsInitialized = true;
        }

        /// <summary>
        /// Selects the 3D view button for the given mode. The pitch-and-roll Checked handlers do
        /// not test blnIsInitialized, so their events still fire when the control is loaded and the
        /// button was not already checked. They also set the point-value button's visibility.
        /// </summary>
        public void CheckViewModeButton(enmViewMode3D viewMode3D)
        {
            blnIsInitialized = false;
            switch (viewMode3D)
            {
                case enmViewMode3D.LineTwist:
                    this.cmdViewPitchAndRollLineTwist.IsChecked = true;
                    break;
                case enmViewMode3D.GeometricalApproximation:
                    this.cmdViewPitchAndRollGeometrical.IsChecked = true;
                    break;
                case enmViewMode3D.Lollipops:
                    this.cmdViewPitchAndRollLollipop.IsChecked = true;
                    break;
                case enmViewMode3D.Blocks:
                    this.cmdViewPitchAndRollBlocks.IsChecked = true;
                    break;
            }
            blnIsInitialized = true;
        }

        /// <summary>
        /// Applies a flatness standard chosen by a click or by Initialize. It swaps the
        /// quality-norm button's image for the one shown on the matching panel and sets a fixed
        /// label, stores the standard in the shared CMeasurement.FlatnessStandard, and raises
        /// QualityNormChanged.
        /// </summary>
        public void OnQualityNormChanged(enmFlatnessStandard flatnessStandard)
        {
            // Before loading, nothing at all happens: neither the button, nor CMeasurement, nor
            // the event is touched.
            if (!this.IsLoaded) return;

            switch (flatnessStandard)
            {
                // Every case except NotSet uses a fixed, untranslated standard name as its label.
                // A value not listed leaves the image and label unchanged but is still stored and
                // reported.
                case enmFlatnessStandard.DIN876: this.cmdQualityNorm.LargeImageSource = this.imgQualityNormDE.Source; this.cmdQualityNorm.Label = "DIN-876"; break;
                case enmFlatnessStandard.JISB7513: this.cmdQualityNorm.LargeImageSource = this.imgQualityNormJP.Source; this.cmdQualityNorm.Label = "JIS B7513"; break;
                case enmFlatnessStandard.BS817: this.cmdQualityNorm.LargeImageSource = this.imgQualityNormGB.Source; this.cmdQualityNorm.Label = "BS-817"; break;
                case enmFlatnessStandard.ISO8512: this.cmdQualityNorm.LargeImageSource = this.imgQualityNormISO.Source; this.cmdQualityNorm.Label = "ISO-8512"; break;
                case enmFlatnessStandard.ASMEB89: this.cmdQualityNorm.LargeImageSource = this.imgQualityNormASME.Source; this.cmdQualityNorm.Label = "ASME-B89.3.7"; break;
                case enmFlatnessStandard.NotSet: this.cmdQualityNorm.LargeImageSource = this.imgQualityNormNone.Source; this.cmdQualityNorm.Label = Translation.txt_not_set; break;
            }
            CMeasurement.FlatnessStandard = flatnessStandard;
            if (QualityNormChanged != null) QualityNormChanged(this, new EventArgs());
        }


        #endregion

        #region Helper

        /// <summary>
        /// Queues an empty delegate at Render priority and waits for it. Work already queued at
        /// Render or higher priority, such as pending layout and drawing, runs first, so changes
        /// like disabling the control become visible before a long synchronous call.
        /// </summary>
        private void Refresh()
        {
            this.Dispatcher.Invoke(DispatcherPriority.Render, EmptyDelegate);
        }
        /// <summary>
        /// Shared no-op target for Refresh. Only the wait on the dispatcher matters, not the
        /// delegate's body.
        /// </summary>
        private static Action EmptyDelegate = delegate { };

        #endregion

        #endregion

        #region Eventhandlers

        #region Ribbon

        /// <summary>
        /// Captions come first, then settings. WPF can raise Loaded again when the control
        /// re-enters the visual tree, and each time both run again, rebuilding the combo lists and
        /// reselecting values from CMeasurement.
        /// </summary>
        private void Ribbon_Loaded(object sender, RoutedEventArgs e)
        {
            Translate();
            try
            {
                Initialize();
            }
            catch { }
        }

        #endregion

        #region measurement section

        #region AssessmentMethods
        /// <summary>
        /// When automatic scaling is switched on, the max-scale and multiplicator inputs and their
        /// labels are disabled, and the subscriber is told unless muted. The inputs are disabled
        /// even while muted.
        /// </summary>
        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            this.nudMaxScale.IsEnabled = this.lblMaxScalingValue.IsEnabled = this.lblMaxScalingValueUnit.IsEnabled = this.nudScaleFactorMultiplicator.IsEnabled = false;
            if ((this.IsAutomaticScalingChecked != null) && (this.blnIsInitialized)) this.IsAutomaticScalingChecked(this, e);
        }

        /// <summary>
        /// Switching automatic scaling off re-enables the manual inputs. It also raises
        /// ScalingFactorChanged, so the subscriber can apply the manual value right away without
        /// waiting for Tab or Return in the max-scale input.
        /// </summary>
        private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            this.nudMaxScale.IsEnabled = this.lblMaxScalingValue.IsEnabled = this.lblMaxScalingValueUnit.IsEnabled = this.nudScaleFactorMultiplicator.IsEnabled = true;
            if ((this.IsAutomaticScalingUnchecked != null) && (this.blnIsInitialized)) this.IsAutomaticScalingUnchecked(this, e);
            if ((this.ScalingFactorChanged != null) && (this.blnIsInitialized)) this.ScalingFactorChanged(this, e);
        }

        /// <summary>
        /// Besides reporting the Absolut method, it decides whether the point-value button is
        /// shown, because for this method that depends on the 3D view. The Blocks and LineTwist
        /// views hide it, and the other views show it.
        /// </summary>
        private void cmdAbsolut_Checked(object sender, RoutedEventArgs e)
        {
            // Check states applied while the markup loads arrive before IsLoaded is true and are
            // ignored here, for both the event and the visibility.
            if (!this.IsLoaded) return;

            if ((this.AbsoluteButtonChecked != null) && (this.blnIsInitialized)) this.AbsoluteButtonChecked(this, e);
            // IsChecked.Value requires both view buttons to hold true or false. A three-state null
            // would throw here.
            if ((this.cmdViewPitchAndRollBlocks.IsChecked.Value) ||
                (this.cmdViewPitchAndRollLineTwist.IsChecked.Value)) this.cmdSetPointValueVisibility.Visibility = System.Windows.Visibility.Collapsed;
            else this.cmdSetPointValueVisibility.Visibility = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// ISO1101, EndPoints and LinearRegression always show the point-value button, whatever the
        /// current view.
        /// </summary>
        private void cmdIso1101_Checked(object sender, RoutedEventArgs e)
        {
            if (!this.IsLoaded) return;

            if ((this.Iso1101ButtonChecked != null) && (this.blnIsInitialized)) this.Iso1101ButtonChecked(this, e);
            this.cmdSetPointValueVisibility.Visibility = System.Windows.Visibility.Visible;
        }

        private void cmdEndPoints_Checked(object sender, RoutedEventArgs e)
        {
            if (!this.IsLoaded) return;

            if ((this.EndpointButtonChecked != null) && (this.blnIsInitialized)) this.EndpointButtonChecked(this, e);
            this.cmdSetPointValueVisibility.Visibility = System.Windows.Visibility.Visible;
        }

        private void cmdLinearRegression_Checked(object sender, RoutedEventArgs e)
        {
            if (!this.IsLoaded) return;

            if ((this.LinearRegressionButtonChecked != null) && (this.blnIsInitialized)) this.LinearRegressionButtonChecked(this, e);
            this.cmdSetPointValueVisibility.Visibility = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// Averaged reacts to Click, not Checked, so only a user click reports it, and the
        /// point-value visibility is left unchanged.
        /// </summary>
        private void cmdAveraged_Click(object sender, RoutedEventArgs e)
        {
            if (!this.IsLoaded) return;

            if ((this.AveragedButtonClicked != null) && (this.blnIsInitialized)) this.AveragedButtonClicked(this, e);
        }
        #endregion AssessmentMethods

        #region 3D-View

        #region PitchAndRoll

        /// <summary>
        /// The four pitch-and-roll view handlers raise their events without testing
        /// blnIsInitialized. GeometricalApproximation and Lollipops show the point-value button.
        /// </summary>
        private void cmdPitchAndRollGeometrical_Checked(object sender, RoutedEventArgs e)
        {
            if (!this.IsLoaded) return;

            if (this.PitchAndRollGeoApproxButtonChecked != null) this.PitchAndRollGeoApproxButtonChecked(this, e);
            this.cmdSetPointValueVisibility.Visibility = System.Windows.Visibility.Visible;
        }

        private void cmdPitchAndRollLollipop_Checked(object sender, RoutedEventArgs e)
        {
            if (!this.IsLoaded) return;

            if (this.PitchAndRollLollipopButtonChecked != null) this.PitchAndRollLollipopButtonChecked(this, e);
            this.cmdSetPointValueVisibility.Visibility = System.Windows.Visibility.Visible;
        }

        private void cmdPitchAndRollLineTwist_Checked(object sender, RoutedEventArgs e)
        {
            if (!this.IsLoaded) return;

            if (this.PitchAndRollLineTwistButtonChecked != null) this.PitchAndRollLineTwistButtonChecked(this, e);
            // LineTwist and Blocks hide the point-value button. cmdAbsolut_Checked applies the
            // same rule by reading these two buttons.
            this.cmdSetPointValueVisibility.Visibility = System.Windows.Visibility.Collapsed;
        }

        private void cmdPitchAndRollBlocks_Checked(object sender, RoutedEventArgs e)
        {
            if (!this.IsLoaded) return;

            if (this.PitchAndRollBlocksButtonChecked != null) this.PitchAndRollBlocksButtonChecked(this, e);
            this.cmdSetPointValueVisibility.Visibility = System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// The three rotating-axis alignment buttons forward their clicks once loaded, with no mute
        /// test.
        /// </summary>
        private void cmdRaAbsolut_Click(object sender, RoutedEventArgs e)
        {
            if (!this.IsLoaded) return;

            if (this.RotatingAxisAlignAbsolute != null) this.RotatingAxisAlignAbsolute(this, e);
        }

        private void cmdRaAlignSpindle_Click(object sender, RoutedEventArgs e)
        {
            if (!this.IsLoaded) return;

            if (this.RotatingAxisAlignSpindleChecked != null) this.RotatingAxisAlignSpindleChecked(this, e);
        }

        private void cmdRaAlignWorkingPlate_Click(object sender, RoutedEventArgs e)
        {
            if (!this.IsLoaded) return;

            if (this.RotatingAxisAlignTableChecked != null) this.RotatingAxisAlignTableChecked(this, e);
        }

        #endregion PitchAndRoll

        #region PitchAndRollToggleButtons

        /// <summary>
        /// Checking any of pitch, roll or yaw makes all three toggles enabled again, because at
        /// least one is now on and none needs locking.
        /// </summary>
        private void cmdShowPitch_Checked(object sender, RoutedEventArgs e)
        {
            if (this.ShowPitchChecked != null) this.ShowPitchChecked(this, e);
            if (this.IsLoaded)
            {
                this.cmdShowRoll.IsEnabled = this.cmdShowPitch.IsEnabled = this.cmdShowYaw.IsEnabled = true;
            }
        }

        /// <summary>
        /// Keeps at least one of the three checked. After pitch goes off, each of the other two
        /// stays enabled only if its partner is still on. Example: pitch and roll on, yaw off.
        /// Unchecking pitch gives roll.IsEnabled = false because yaw is off, and yaw.IsEnabled =
        /// true because roll is on. Roll, the last one checked, is now locked on.
        /// </summary>
        private void cmdShowPitch_Unchecked(object sender, RoutedEventArgs e)
        {
            if (this.ShowPitchUnchecked != null) this.ShowPitchUnchecked(this, e);
            this.cmdShowRoll.IsEnabled = this.cmdShowYaw.IsChecked.Value;
            this.cmdShowYaw.IsEnabled = this.cmdShowRoll.IsChecked.Value;
        }

        /// <summary>
        /// Same re-enabling as for pitch, applied only once the control is loaded.
        /// </summary>
        private void cmdShowRoll_Checked(object sender, RoutedEventArgs e)
        {
            if (this.ShowRollChecked != null) this.ShowRollChecked(this, e);
            if (this.IsLoaded)
            {
                this.cmdShowPitch.IsEnabled = this.cmdShowRoll.IsEnabled = this.cmdShowYaw.IsEnabled = true;
            }
        }

        /// <summary>
        /// Same locking rule with roll removed: pitch is enabled only if yaw is on, and yaw only if
        /// pitch is on.
        /// </summary>
        private void cmdShowRoll_Unchecked(object sender, RoutedEventArgs e)
        {
            if (this.ShowRollUnchecked != null) this.ShowRollUnchecked(this, e);
            this.cmdShowPitch.IsEnabled = this.cmdShowYaw.IsChecked.Value;
            this.cmdShowYaw.IsEnabled = this.cmdShowPitch.IsChecked.Value;
        }

        /// <summary>
        /// Unlike pitch and roll, this re-enables all three toggles without testing IsLoaded.
        /// </summary>
        private void cmdShowYaw_Checked(object sender, RoutedEventArgs e)
        {
            if (this.ShowYawChecked != null) this.ShowYawChecked(this, e);
            this.cmdShowPitch.IsEnabled = this.cmdShowRoll.IsEnabled = this.cmdShowYaw.IsEnabled = true;
        }

        /// <summary>
        /// Same locking rule with yaw removed, applied only once the control is loaded. Pitch is
        /// enabled only if roll is on, and roll only if pitch is on.
        /// </summary>
        private void cmdShowYaw_Unchecked(object sender, RoutedEventArgs e)
        {
            if (this.ShowYawUnchecked != null) this.ShowYawUnchecked(this, e);
            if (this.IsLoaded)
            {
                this.cmdShowPitch.IsEnabled = this.cmdShowRoll.IsChecked.Value;
                this.cmdShowRoll.IsEnabled = this.cmdShowPitch.IsChecked.Value;
            }
        }

        /// <summary>
        /// These three forward only the checked state of the separate pitch, roll and yaw options.
        /// They take no part in the locking rule above.
        /// </summary>
        private void chkShowPitch_Checked(object sender, RoutedEventArgs e)
        {
            if (this.ShowPitchOptChecked != null) this.ShowPitchOptChecked(this, e);
        }

        private void chkShowRoll_Checked(object sender, RoutedEventArgs e)
        {
            if (this.ShowRollOptChecked != null) this.ShowRollOptChecked(this, e);
        }

        private void chkShowYaw_Checked(object sender, RoutedEventArgs e)
        {
            if (this.ShowYawOptChecked != null) this.ShowYawOptChecked(this, e);
        }

        #endregion

        #endregion 3D-View


        #region AssessmentMode

        #region ManualFitButtons

        /// <summary>
        /// Manual correlation is reported only once loaded and while not muted.
        /// </summary>
        private void cmdManualFit_Click(object sender, RoutedEventArgs e)
        {
            if (!this.IsLoaded) return;

            if ((this.ManualFitButtonClicked != null) && (this.blnIsInitialized)) this.ManualFitButtonClicked(this, e);
        }

        /// <summary>
        /// The whole control is disabled and redrawn before the subscriber runs, so no second
        /// command can be started during the correction. If the subscriber throws, the exception
        /// leaves this method before IsEnabled is set back to true.
        /// </summary>
        private void cmdClosingErrorCorrection_Click(object sender, RoutedEventArgs e)
        {
            this.IsEnabled = false;
            Refresh();
            if (ClosingErrorCorrectionButtonClicked != null) ClosingErrorCorrectionButtonClicked(this, e);
            this.IsEnabled = true;
        }

        /// <summary>
        /// Same disable, redraw, raise and re-enable sequence as the closing-error correction.
        /// </summary>
        private void cmdConnectPoints_Click(object sender, RoutedEventArgs e)
        {
            this.IsEnabled = false;
            Refresh();
            if (this.ConnectPointsButtonClicked != null) this.ConnectPointsButtonClicked(this, e);
            this.IsEnabled = true;
        }

        /// <summary>
        /// The absolute-lines toggle reports both states only while blnIsInitialized is true.
        /// </summary>
        private void cmdShowAbsoluteLines_Checked(object sender, RoutedEventArgs e)
        {
            if ((this.ShowAbsoluteLinesChecked != null) && (this.blnIsInitialized)) this.ShowAbsoluteLinesChecked(this, e);
        }

        private void cmdShowAbsoluteLines_Unchecked(object sender, RoutedEventArgs e)
        {
            if ((this.ShowAbsoluteLinesUnChecked != null) && (this.blnIsInitialized)) this.ShowAbsoluteLinesUnChecked(this, e);
        }

        #endregion ManualFitButtons

        #region Grid


        #region Grid visibility

        /// <summary>
        /// Grid click, Checked and Unchecked are forwarded independently of one another and of the
        /// mute flag.
        /// </summary>
        private void cmdShowGridLines_Click(object sender, RoutedEventArgs e)
        {
            if (this.ShowGridLinesButtonClicked != null) this.ShowGridLinesButtonClicked(this, e);
        }

        /// <summary>
        /// The grid button is disabled only while the Checked subscriber runs, and only when one is
        /// attached. If that subscriber throws, the button stays disabled.
        /// </summary>
        private void cmdShowGridLines_Checked(object sender, RoutedEventArgs e)
        {
            if (this.ShowGridLinesChecked != null)
            {
                this.cmdShowGridLines.IsEnabled = false;
                this.ShowGridLinesChecked(this, e);
                this.cmdShowGridLines.IsEnabled = true;
            }
        }

        private void cmdShowGridLines_Unchecked(object sender, RoutedEventArgs e)
        {
            if (this.ShowGridLinesUnchecked != null) this.ShowGridLinesUnchecked(this, e);
        }

        #endregion Grid visibility

        #region Axes visibility
        #region CoordinateSystem

        /// <summary>
        /// From here on, the axis and label handlers forward directly. The whole-toggle Checked and
        /// Unchecked handlers also manage the per-axis toggles.
        /// </summary>
        private void cmdShowCoordinateSystem_Click(object sender, RoutedEventArgs e)
        {
            if (this.ShowCoordinateSystemButtonClicked != null) this.ShowCoordinateSystemButtonClicked(this, e);
        }

        /// <summary>
        /// The event is raised first. Then the axis toggles are disabled and unchecked, which runs
        /// their Unchecked handlers, so subscribers see per-axis Unchecked events after the whole
        /// Checked event.
        /// </summary>
        private void cmdShowCoordinateSystem_Checked(object sender, RoutedEventArgs e)
        {
            if (this.ShowCoordinateSystemChecked != null) this.ShowCoordinateSystemChecked(this, e);
            this.cmdShowCoordinateSystemAxisX.IsEnabled = this.cmdShowCoordinateSystemAxisY.IsEnabled = this.cmdShowCoordinateSystemAxisZ.IsEnabled = false;
            this.cmdShowCoordinateSystemAxisX.IsChecked = this.cmdShowCoordinateSystemAxisY.IsChecked = this.cmdShowCoordinateSystemAxisZ.IsChecked = false;
        }

        /// <summary>
        /// Re-enables the axis toggles but leaves them unchecked. Checking the whole system earlier
        /// cleared them, so individual axes must be chosen again.
        /// </summary>
        private void cmdShowCoordinateSystem_Unchecked(object sender, RoutedEventArgs e)
        {
            if (this.ShowCoordinateSystemUnchecked != null) this.ShowCoordinateSystemUnchecked(this, e);
            this.cmdShowCoordinateSystemAxisX.IsEnabled = this.cmdShowCoordinateSystemAxisY.IsEnabled = this.cmdShowCoordinateSystemAxisZ.IsEnabled = true;
        }

        /// <summary>
        /// The per-axis Click, Checked and Unchecked handlers below simply forward to their
        /// matching events.
        /// </summary>
        private void cmdShowCoordinateSystemAxisX_Click(object sender, RoutedEventArgs e)
        {
            if (this.ShowCoordinateSystemAxisXButtonClicked != null) this.ShowCoordinateSystemAxisXButtonClicked(this, e);
        }

        private void cmdShowCoordinateSystemAxisX_Checked(object sender, RoutedEventArgs e)
        {
            if (this.ShowCoordinateSystemAxisXChecked != null) this.ShowCoordinateSystemAxisXChecked(this, e);
        }

        private void cmdShowCoordinateSystemAxisX_Unchecked(object sender, RoutedEventArgs e)
        {
            if (this.ShowCoordinateSystemAxisXUnchecked != null) this.ShowCoordinateSystemAxisXUnchecked(this, e);
        }

        private void cmdShowCoordinateSystemAxisY_Click(object sender, RoutedEventArgs e)
        {
            if (this.ShowCoordinateSystemAxisYButtonClicked != null) this.ShowCoordinateSystemAxisYButtonClicked(this, e);
        }

        private void cmdShowCoordinateSystemAxisY_Checked(object sender, RoutedEventArgs e)
        {
            if (this.ShowCoordinateSystemAxisYChecked != null) this.ShowCoordinateSystemAxisYChecked(this, e);
        }

        private void cmdShowCoordinateSystemAxisY_Unchecked(object sender, RoutedEventArgs e)
        {
            if (this.ShowCoordinateSystemAxisYUnchecked != null) this.ShowCoordinateSystemAxisYUnchecked(this, e);
        }

        private void cmdShowCoordinateSystemAxisZ_Click(object sender, RoutedEventArgs e)
        {
            if (this.ShowCoordinateSystemAxisZButtonClicked != null) this.ShowCoordinateSystemAxisZButtonClicked(this, e);
        }

        private void cmdShowCoordinateSystemAxisZ_Checked(object sender, RoutedEventArgs e)
        {
            if (this.ShowCoordinateSystemAxisZChecked != null) this.ShowCoordinateSystemAxisZChecked(this, e);
        }

        private void cmdShowCoordinateSystemAxisZ_Unchecked(object sender, RoutedEventArgs e)
        {
            if (this.ShowCoordinateSystemAxisZUnchecked != null) this.ShowCoordinateSystemAxisZUnchecked(this, e);
        }

        #endregion CoordinateSystem
        #region axis labels

        /// <summary>
        /// Axis labels follow the same whole-versus-axis scheme as the coordinate system.
        /// </summary>
        private void cmdShowAxisLabels_Click(object sender, RoutedEventArgs e)
        {
            if (this.ShowAxisLabelsButtonClicked != null) this.ShowAxisLabelsButtonClicked(this, e);
        }

        /// <summary>
        /// The event is raised, then the X, Y and Z label toggles are disabled and cleared, which
        /// raises their Unchecked events.
        /// </summary>
        private void cmdShowAxisLabels_Checked(object sender, RoutedEventArgs e)
        {
            if (this.ShowAxisLabelsChecked != null) this.ShowAxisLabelsChecked(this, e);
            this.cmdShowAxisXLabels.IsEnabled = this.cmdShowAxisYLabels.IsEnabled = this.cmdShowAxisZLabels.IsEnabled = false;
            this.cmdShowAxisXLabels.IsChecked = this.cmdShowAxisYLabels.IsChecked = this.cmdShowAxisZLabels.IsChecked = false;
        }

        /// <summary>
        /// The X, Y and Z label toggles become usable again but keep their cleared state.
        /// </summary>
        private void cmdShowAxisLabels_Unchecked(object sender, RoutedEventArgs e)
        {
            if (this.ShowAxisLabelsUnchecked != null) this.ShowAxisLabelsUnchecked(this, e);
            this.cmdShowAxisXLabels.IsEnabled = this.cmdShowAxisYLabels.IsEnabled = this.cmdShowAxisZLabels.IsEnabled = true;
        }

        private void cmdShowAxisXLabels_Click(object sender, RoutedEventArgs e)
        {
            if (this.ShowAxisXLabelsButtonClicked != null) this.ShowAxisXLabelsButtonClicked(this, e);
        }

        private void cmdShowAxisXLabels_Checked(object sender, RoutedEventArgs e)
        {
            if (this.ShowAxisXLabelsChecked != null) this.ShowAxisXLabelsChecked(this, e);
        }

        private void cmdShowAxisXLabels_Unchecked(object sender, RoutedEventArgs e)
        {
            if (this.ShowAxisXLabelsUnchecked != null) this.ShowAxisXLabelsUnchecked(this, e);
        }

        private void cmdShowAxisYLabels_Click(object sender, RoutedEventArgs e)
        {
            if (this.ShowAxisYLabelsButtonClicked != null) this.ShowAxisYLabelsButtonClicked(this, e);
        }

        private void cmdShowAxisYLabels_Checked(object sender, RoutedEventArgs e)
        {
            if (this.ShowAxisYLabelsChecked != null) this.ShowAxisYLabelsChecked(this, e);
        }

        private void cmdShowAxisYLabels_Unchecked(object sender, RoutedEventArgs e)
        {
            if (this.ShowAxisYLabelsUnchecked != null) this.ShowAxisYLabelsUnchecked(this, e);
        }

        private void cmdShowAxisZLabels_Click(object sender, RoutedEventArgs e)
        {
            if (this.ShowAxisZLabelsButtonClicked != null) this.ShowAxisZLabelsButtonClicked(this, e);
        }

        private void cmdShowAxisZLabels_Checked(object sender, RoutedEventArgs e)
        {
            if (this.ShowAxisZLabelsChecked != null) this.ShowAxisZLabelsChecked(this, e);
        }

        private void cmdShowAxisZLabels_Unchecked(object sender, RoutedEventArgs e)
        {
            if (this.ShowAxisZLabelsUnchecked != null) this.ShowAxisZLabelsUnchecked(this, e);
        }

        /// <summary>
        /// The view commands here forward their clicks with no mute or load test.
        /// </summary>
        private void cmdColoredHights_Click(object sender, RoutedEventArgs e)
        {
            if (this.ColoredHeightsButtonClicked != null) this.ColoredHeightsButtonClicked(this, e);
        }

        private void cmdSetPointValueVisibility_Click(object sender, RoutedEventArgs e)
        {
            if (this.SetPointValueVisibilityButtonClicked != null) this.SetPointValueVisibilityButtonClicked(this, e);
        }

        private void cmdCameraType_Click(object sender, RoutedEventArgs e)
        {
            if (this.CameraPerspectiveButtonClicked != null) this.CameraPerspectiveButtonClicked(this, e);
        }

        private void cmdHome_Click(object sender, RoutedEventArgs e)
        {
            if (this.HomeButtonClicked != null) this.HomeButtonClicked(this, e);
        }

        /// <summary>
        /// Flips each of the four visibility panels on its own between Collapsed and Visible. If
        /// one panel was ever in a different state from the others, it stays out of step after each
        /// click.
        /// </summary>
        private void cmdCoordinateSystemVisibility_Click(object sender, RoutedEventArgs e)
        {
            if (this.pnlShowCoordinateSystem.Visibility == Visibility.Collapsed) this.pnlShowCoordinateSystem.Visibility = Visibility.Visible;
            else this.pnlShowCoordinateSystem.Visibility = Visibility.Collapsed;

            if (this.pnlShowAssessmentCoordinateSystem.Visibility == Visibility.Collapsed) this.pnlShowAssessmentCoordinateSystem.Visibility = Visibility.Visible;
            else this.pnlShowAssessmentCoordinateSystem.Visibility = Visibility.Collapsed;

            if (this.pnlShowAxisLabels.Visibility == Visibility.Collapsed) this.pnlShowAxisLabels.Visibility = Visibility.Visible;
            else this.pnlShowAxisLabels.Visibility = Visibility.Collapsed;

            if (this.pnlShowAssessmentAxisLabels.Visibility == Visibility.Collapsed) this.pnlShowAssessmentAxisLabels.Visibility = Visibility.Visible;
            else this.pnlShowAssessmentAxisLabels.Visibility = Visibility.Collapsed;
        }

        #endregion axis labels
        #region assessment axes

        /// <summary>
        /// Assessment-axes clicks are forwarded directly. The whole toggle's Checked and Unchecked
        /// handlers below manage the axis toggles.
        /// </summary>
        private void cmdShowAssessmentCoordinateSystem_Click(object sender, RoutedEventArgs e)
        {
            if (this.ShowAssessmentCoordinateSystemButtonClicked != null) this.ShowAssessmentCoordinateSystemButtonClicked(this, e);
        }

        private void cmdShowAssessmentCoordinateSystemAxisX_Click(object sender, RoutedEventArgs e)
        {
            if (this.ShowAssessmentCoordinateSystemAxisXButtonClicked != null) this.ShowAssessmentCoordinateSystemAxisXButtonClicked(this, e);
        }

        private void cmdShowAssessmentCoordinateSystemAxisY_Click(object sender, RoutedEventArgs e)
        {
            if (this.ShowAssessmentCoordinateSystemAxisYButtonClicked != null) this.ShowAssessmentCoordinateSystemAxisYButtonClicked(this, e);
        }

        private void cmdShowAssessmentCoordinateSystemAxisZ_Click(object sender, RoutedEventArgs e)
        {
            if (this.ShowAssessmentCoordinateSystemAxisZButtonClicked != null) this.ShowAssessmentCoordinateSystemAxisZButtonClicked(this, e);
        }

        /// <summary>
        /// Same as the coordinate-system master: raise, then disable and clear the three assessment
        /// axes, which raises their Unchecked events.
        /// </summary>
        private void cmdShowAssessmentCoordinateSystem_Checked(object sender, RoutedEventArgs e)
        {
            if (this.ShowAssessmentCoordinateSystemChecked != null) this.ShowAssessmentCoordinateSystemChecked(this, e);
            this.cmdShowAssessmentCoordinateSystemAxisX.IsEnabled = this.cmdShowAssessmentCoordinateSystemAxisY.IsEnabled = this.cmdShowAssessmentCoordinateSystemAxisZ.IsEnabled = false;
            this.cmdShowAssessmentCoordinateSystemAxisX.IsChecked = this.cmdShowAssessmentCoordinateSystemAxisY.IsChecked = this.cmdShowAssessmentCoordinateSystemAxisZ.IsChecked = false;
        }

        private void cmdShowAssessmentCoordinateSystemAxisX_Checked(object sender, RoutedEventArgs e)
        {
            if (this.ShowAssessmentCoordinateSystemAxisXChecked != null) this.ShowAssessmentCoordinateSystemAxisXChecked(this, e);
        }

        private void cmdShowAssessmentCoordinateSystemAxisY_Checked(object sender, RoutedEventArgs e)
        {
            if (this.ShowAssessmentCoordinateSystemAxisYChecked != null) this.ShowAssessmentCoordinateSystemAxisYChecked(this, e);
        }

        private void cmdShowAssessmentCoordinateSystemAxisZ_Checked(object sender, RoutedEventArgs e)
        {
            if (this.ShowAssessmentCoordinateSystemAxisZChecked != null) this.ShowAssessmentCoordinateSystemAxisZChecked(this, e);
        }

        /// <summary>
        /// Re-enables the assessment axis toggles without restoring their earlier checked state.
        /// </summary>
        private void cmdShowAssessmentCoordinateSystem_Unchecked(object sender, RoutedEventArgs e)
        {
            if (this.ShowAssessmentCoordinateSystemUnchecked != null) this.ShowAssessmentCoordinateSystemUnchecked(this, e);
            this.cmdShowAssessmentCoordinateSystemAxisX.IsEnabled = this.cmdShowAssessmentCoordinateSystemAxisY.IsEnabled = this.cmdShowAssessmentCoordinateSystemAxisZ.IsEnabled = true;
        }

        private void cmdShowAssessmentCoordinateSystemAxisX_Unchecked(object sender, RoutedEventArgs e)
        {
            if (this.ShowAssessmentCoordinateSystemAxisXUnchecked != null) this.ShowAssessmentCoordinateSystemAxisXUnchecked(this, e);
        }

        private void cmdShowAssessmentCoordinateSystemAxisY_Unchecked(object sender, RoutedEventArgs e)
        {
            if (this.ShowAssessmentCoordinateSystemAxisYUnchecked != null) this.ShowAssessmentCoordinateSystemAxisYUnchecked(this, e);
        }

        private void cmdShowAssessmentCoordinateSystemAxisZ_Unchecked(object sender, RoutedEventArgs e)
        {
            if (this.ShowAssessmentCoordinateSystemAxisZUnchecked != null) this.ShowAssessmentCoordinateSystemAxisZUnchecked(this, e);
        }

        #endregion assessment axes
        #region assessment axes labels

        /// <summary>
        /// The assessment axis labels use the same scheme: Unchecked re-enables the three
        /// axis-label toggles, and Checked disables and clears them.
        /// </summary>
        private void cmdShowAssessmentAxisLabels_Unchecked(object sender, RoutedEventArgs e)
        {
            if (this.ShowAssessmentAxisLabelsUnchecked != null) this.ShowAssessmentAxisLabelsUnchecked(this, e);
            this.cmdShowAssessmentAxisXLabels.IsEnabled = this.cmdShowAssessmentAxisYLabels.IsEnabled = this.cmdShowAssessmentAxisZLabels.IsEnabled = true;
        }

        /// <summary>
        /// Raised before the three label toggles are cleared, so their Unchecked events follow this
        /// one.
        /// </summary>
        private void cmdShowAssessmentAxisLabels_Checked(object sender, RoutedEventArgs e)
        {
            if (this.ShowAssessmentAxisLabelsChecked != null) this.ShowAssessmentAxisLabelsChecked(this, e);
            this.cmdShowAssessmentAxisXLabels.IsEnabled = this.cmdShowAssessmentAxisYLabels.IsEnabled = this.cmdShowAssessmentAxisZLabels.IsEnabled = false;
            this.cmdShowAssessmentAxisXLabels.IsChecked = this.cmdShowAssessmentAxisYLabels.IsChecked = this.cmdShowAssessmentAxisZLabels.IsChecked = false;
        }

        private void cmdShowAssessmentAxisXLabels_Unchecked(object sender, RoutedEventArgs e)
        {
            if (this.ShowAssessmentAxisXLabelsUnchecked != null) this.ShowAssessmentAxisXLabelsUnchecked(this, e);
        }

        private void cmdShowAssessmentAxisXLabels_Checked(object sender, RoutedEventArgs e)
        {
            if (this.ShowAssessmentAxisXLabelsChecked != null) this.ShowAssessmentAxisXLabelsChecked(this, e);
        }

        private void cmdShowAssessmentAxisYLabels_Unchecked(object sender, RoutedEventArgs e)
        {
            if (this.ShowAssessmentAxisYLabelsUnchecked != null) this.ShowAssessmentAxisYLabelsUnchecked(this, e);
        }

        private void cmdShowAssessmentAxisYLabels_Checked(object sender, RoutedEventArgs e)
        {
            if (this.ShowAssessmentAxisYLabelsChecked != null) this.ShowAssessmentAxisYLabelsChecked(this, e);
        }

        private void cmdShowAssessmentAxisZLabels_Unchecked(object sender, RoutedEventArgs e)
        {
            if (this.ShowAssessmentAxisZLabelsUnchecked != null) this.ShowAssessmentAxisZLabelsUnchecked(this, e);
        }

        private void cmdShowAssessmentAxisZLabels_Checked(object sender, RoutedEventArgs e)
        {
            if (this.ShowAssessmentAxisZLabelsChecked != null) this.ShowAssessmentAxisZLabelsChecked(this, e);
        }

        /// <summary>
        /// The click events of the whole toggle and the per-axis assessment-label toggles forward
        /// with no side effects.
        /// </summary>
        private void cmdShowAssessmentAxisLabels_Click(object sender, RoutedEventArgs e)
        {
            if (this.ShowAssessmentAxisLabelsButtonClicked != null) this.ShowAssessmentAxisLabelsButtonClicked(this, e);
        }
        private void cmdShowAssessmentAxisXLabels_Click(object sender, RoutedEventArgs e)
        {
            if (this.ShowAssessmentAxisXLabelsButtonClicked != null) this.ShowAssessmentAxisXLabelsButtonClicked(this, e);
        }
        private void cmdShowAssessmentAxisYLabels_Click(object sender, RoutedEventArgs e)
        {
            if (this.ShowAssessmentAxisYLabelsButtonClicked != null) this.ShowAssessmentAxisYLabelsButtonClicked(this, e);
        }
        private void cmdShowAssessmentAxisZLabels_Click(object sender, RoutedEventArgs e)
        {
            if (this.ShowAssessmentAxisZLabelsButtonClicked != null) this.ShowAssessmentAxisZLabelsButtonClicked(this, e);
        }

        #endregion assessment axes labels

        #endregion Axes visibility

        #endregion Grid

        #endregion

        #endregion measurement section

        #region commands section
        /// <summary>
        /// Command buttons of the result screen forward their clicks with no mute or load test.
        /// </summary>
        private void cmdMeasurementDescription_Click(object sender, RoutedEventArgs e)
        {
            if (this.MeasurementDescriptionButtonClicked != null) this.MeasurementDescriptionButtonClicked(this, e);
        }

        private void cmdRemeasure_Click(object sender, RoutedEventArgs e)
        {
            if (this.RemeasureButtonClicked != null) this.RemeasureButtonClicked(this, e);
        }

        private void cmdPrint_Click(object sender, RoutedEventArgs e)
        {
            if (this.PrintButtonClicked != null) this.PrintButtonClicked(this, e);
        }

        private void cmdClose_Click(object sender, RoutedEventArgs e)
        {
            if (this.CloseButtonClicked != null) this.CloseButtonClicked(this, e);
        }

        private void cmdDeleteAndClose_Click(object sender, RoutedEventArgs e)
        {
            if (this.DeleteAndCloseButtonClicked != null) this.DeleteAndCloseButtonClicked(this, e);
        }

        /// <summary>
        /// Help is reported only once the control is loaded.
        /// </summary>
        private void cmdHelp_Click(object sender, RoutedEventArgs e)
        {
            if ((this.IsLoaded) && (this.HelpButtonClicked != null))this.HelpButtonClicked(this, e);
        }
        #endregion commands section

        #region Units

        private void nudMaxScale_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
        }
        /// <summary>
        /// The max-scale value is reported only when the user confirms with Return or Tab, and only
        /// while not muted. The key event args are passed as the EventArgs.
        /// </summary>
        private void nudMaxScale_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if ((e.Key == System.Windows.Input.Key.Return) ||
                (e.Key == System.Windows.Input.Key.Tab))
                if ((this.ScalingFactorChanged != null) && (this.blnIsInitialized))this.ScalingFactorChanged(this, e);
        }
        /// <summary>
        /// Unlike the max scale, the multiplicator is reported on every value change while not
        /// muted.
        /// </summary>
        private void nudScaleFactorMultiplicator_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if ((this.ScaleFactorMultiplicatorChanged != null) && (this.blnIsInitialized)) this.ScaleFactorMultiplicatorChanged(this, e);
        }
        /// <summary>
        /// The combo handlers below report selection changes only while blnIsInitialized is true,
        /// so filling the combos in Initialize stays silent.
        /// </summary>
        private void cboLengthUnit_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if ((this.LengthUnitChanged != null) && (this.blnIsInitialized)) this.LengthUnitChanged(this, e);
        }

        private void cboLengthUnitFormat_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Passes null instead of the selection args. A subscriber cannot take the new format
            // from the args and has to read it elsewhere.
            if ((this.LengthUnitFormatChanged != null) && (this.blnIsInitialized)) this.LengthUnitFormatChanged(this, null);
        }

        private void cboAssessmentUnit_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if ((this.AssessmentUnitChanged != null) && (this.blnIsInitialized)) this.AssessmentUnitChanged(this, e);
        }

        private void cboAssessmentUnitFormat_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if ((this.AssessmentUnitFormatChanged != null) && (this.blnIsInitialized)) this.AssessmentUnitFormatChanged(this, null);
        }

        private void cboAngleUnit_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if ((this.AngleUnitChanged != null) && (this.blnIsInitialized)) this.AngleUnitChanged(this, e);
        }

        private void cboAngleUnitFormat_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if ((this.AngleUnitFormatChanged != null) && (this.blnIsInitialized)) this.AngleUnitFormatChanged(this, e);
        }

        #endregion Units

        #region Alignment Help
        /// <summary>
        /// Keeps limit 2 at least one above limit 1. For example, setting limit 1 to 5 raises the
        /// minimum of limit 2 to 6. The range is adjusted before the step event is raised.
        /// </summary>
        private void nudAlignmentLimit1_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            this.nudAlignmentLimit2.Minimum = this.nudAlignmentLimit1.Value + 1;
            if (this.AlignmentHelpStep1Changed != null) this.AlignmentHelpStep1Changed(this, e);
        }

        /// <summary>
        /// Mirror rule: limit 1 must stay at least one below limit 2. For example, setting limit 2
        /// to 10 caps limit 1 at 9.
        /// </summary>
        private void nudAlignmentLimit2_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            this.nudAlignmentLimit1.Maximum = this.nudAlignmentLimit2.Value - 1;
            if (this.AlignmentHelpStep2Changed != null) this.AlignmentHelpStep2Changed(this, e);
        }

        /// <summary>
        /// Checking the alignment-help toggle shows both limit groups before reporting. Unchecking
        /// hides them again.
        /// </summary>
        private void RibbonToggleButton_Checked(object sender, RoutedEventArgs e)
        {
            this.grpAlignmentLimits1.Visibility = this.grpAlignmentLimits2.Visibility = Visibility.Visible;
            if (this.AlignmentHelpChecked != null) this.AlignmentHelpChecked(this, e);
        }

        private void RibbonToggleButton_Unchecked(object sender, RoutedEventArgs e)
        {
            this.grpAlignmentLimits1.Visibility = this.grpAlignmentLimits2.Visibility = Visibility.Collapsed;
            if (this.AlignmentHelpUnchecked != null) this.AlignmentHelpUnchecked(this, e);
        }

        #endregion Alignment Help

        #region Camera
        /// <summary>
        /// Reports every value change of the camera position input with no mute test.
        /// </summary>
        private void nudCameraPositionX_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (this.CameraPositionChanged != null) this.CameraPositionChanged(this, e);
        }

        /// <summary>
        /// A click on a quality-norm panel applies the standard stored in its Tag by Initialize.
        /// The cast requires the sender to be a StackPanel whose Tag holds an enmFlatnessStandard.
        /// A null Tag would throw when unboxed.
        /// </summary>
        private void StackPanel_MouseUp(object sender, MouseButtonEventArgs e)
        {
            enmFlatnessStandard flatnessStandard = (enmFlatnessStandard)((StackPanel)sender).Tag;
            this.OnQualityNormChanged(flatnessStandard);
        }

        #endregion Camera

        #region test

        /// <summary>
        /// Export and test-data buttons forward their clicks directly.
        /// </summary>
        private void cmdExportMeasurement_Click(object sender, RoutedEventArgs e)
        {
            if (this.ExportMeasurementButtonClicked != null) this.ExportMeasurementButtonClicked(this, e);
        }

        private void cmdExportMeasurementToCsv_Click(object sender, RoutedEventArgs e)
        {
            if (this.ExportMeasurementToCsvButtonClicked != null) this.ExportMeasurementToCsvButtonClicked(this, e);
        }

        private void cmdSpecialExportMeasurementToCsv_Click(object sender, RoutedEventArgs e)
        {
            if (this.SpecialExportMeasurementToCsvButtonClicked != null) this.SpecialExportMeasurementToCsvButtonClicked(this, e);
        }

        private void cmdTestExport_Click(object sender, RoutedEventArgs e)
        {
            if (this.TestExportButtonClicked != null) this.TestExportButtonClicked(this, e);
        }

        private void cmdTestImport_Click(object sender, RoutedEventArgs e)
        {
            if (this.TestImportButtonClicked != null) this.TestImportButtonClicked(this, e);
        }

        private void cmdRemoveTestData_Click(object sender, RoutedEventArgs e)
        {
            if (this.RemoveTestDataClicked != null) this.RemoveTestDataClicked(this, e);
        }

        private void cmdShowAlternateAssessment_Click(object sender, RoutedEventArgs e)
        {
        }

        private void cmdSplit_Checked(object sender, RoutedEventArgs e)
        {
        }

        private void cmdSplit_Unchecked(object sender, RoutedEventArgs e)
        {
        }

        #endregion test

        #region Geometry

        /// <summary>
        /// The geometry selection and display commands below forward their clicks with no mute or
        /// load test.
        /// </summary>
        private void cmdShowHideFigures_Click(object sender, RoutedEventArgs e)
        {
            if (this.ShowHideFigures != null) this.ShowHideFigures(this, e);
        }

        private void cmdShowHideConnectionFigures_Click(object sender, RoutedEventArgs e)
        {
            if (this.ShowHideConnectionFigures != null) this.ShowHideConnectionFigures(this, e);
        }

        private void cmdSelectPoints_Click(object sender, RoutedEventArgs e)
        {
            if (this.SelectPoints != null) this.SelectPoints(this, e);
        }

        /// <summary>
        /// The caption set by Translate varies with the figure, but the click raises the same event
        /// in both cases.
        /// </summary>
        private void cmdLoadNewMeasurements_Click(object sender, RoutedEventArgs e)
        {
            if (this.LoadNewMeasurements != null) this.LoadNewMeasurements(this, e);
        }

        /// <summary>
        /// The three result buttons choose between measurement-device data alone, reference alone,
        /// or device minus reference, each through its own event.
        /// </summary>
        private void cmdShowResultWithoutReference_Click(object sender, RoutedEventArgs e)
        {
            if (this.ShowResultWithoutReference != null) this.ShowResultWithoutReference(this, e);
        }

        private void cmdShowResultOnlyReference_Click(object sender, RoutedEventArgs e)
        {
            if (this.ShowResultOnlyReference != null) this.ShowResultOnlyReference(this, e);
        }

        private void cmdShowResultWithReference_Click(object sender, RoutedEventArgs e)
        {
            if (this.ShowResultWithReference != null) this.ShowResultWithReference(this, e);
        }
        /// <summary>
        /// The step count is reported on Tab or Return, and only while not muted, so typing alone
        /// does not trigger a new scan calculation.
        /// </summary>
        private void nudStepNumberForScan_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Tab || e.Key == System.Windows.Input.Key.Return)
            {
                if ((this.StepNumberForScanChanged != null) && (this.blnIsInitialized))this.StepNumberForScanChanged(this, e);
            }
        }

        /// <summary>
        /// Both sweep states are forwarded without a mute test.
        /// </summary>
        private void cmdSweep_Checked(object sender, RoutedEventArgs e)
        {
            if (this.SweepChecked != null) this.SweepChecked(this, e);
        }

        private void cmdSweep_Unchecked(object sender, RoutedEventArgs e)
        {
            if (this.SweepUnchecked != null) this.SweepUnchecked(this, e);
        }
        private void cmdSelectLines_Click(object sender, RoutedEventArgs e)
        {
            if (this.SelectLines != null) this.SelectLines(this, e);
        }

        private void cmdShowMeasurement_Click(object sender, RoutedEventArgs e)
        {
            if (this.ShowMeasurement != null) this.ShowMeasurement(this, e);
        }

        private void cmdShowSineFit_Click(object sender, RoutedEventArgs e)
        {
            if (this.ShowSineFit != null) this.ShowSineFit(this, e);
        }

        private void cmdShowWobble_Click(object sender, RoutedEventArgs e)
        {
            if (this.ShowWobble != null) this.ShowWobble(this, e);
        }

        /// <summary>
        /// The three wobble view modes are reported only after loading, so states set in the markup
        /// do not raise them.
        /// </summary>
        private void cmdViewWobble3D_Checked(object sender, RoutedEventArgs e)
        {
            if (!this.IsLoaded) return;
            if (this.ViewWobble3DChecked != null) this.ViewWobble3DChecked(this, e);
        }

        private void cmdViewWobble2D_Checked(object sender, RoutedEventArgs e)
        {
            if (!this.IsLoaded) return;
            if (this.ViewWobble2DChecked != null) this.ViewWobble2DChecked(this, e);
        }

        private void cmdViewWobbleRolledOut_Checked(object sender, RoutedEventArgs e)
        {
            if (!this.IsLoaded) return;
            if (this.ViewWobbleRolledOutChecked != null) this.ViewWobbleRolledOutChecked(this, e);
        }

        /// <summary>
        /// The tolerance is reported on Tab or Return while not muted, the same way as the step
        /// count.
        /// </summary>
        private void nudTolerance_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Tab || e.Key == System.Windows.Input.Key.Return)
            {
                if ((this.ToleranceChanged != null) && (this.blnIsInitialized)) this.ToleranceChanged(this, e);
            }
        }


        #endregion Geometry

        #endregion Eventhandlers
    }
}
