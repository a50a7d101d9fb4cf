/*
 * Builds the result window for one finished measurement. The constructors create the controls,
 * then InitializeForm connects form handlers to the ribbon menu, the 3D figure view and the
 * measurement, and sets which ribbon panels and buttons show for the measurement's first figure.
 * OnLoad runs later: it titles the window, passes the first figure to the menu, shows only the
 * assessment-method and 3D view buttons that figure supports, and listens for licence changes. A
 * second constructor opens the window as a sub-result, which swaps Close for Back, disables
 * remeasuring and the description button, and hands a parent image to the figure view.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Controls.Ribbon;
using System.Windows.Forms;
using System.Windows.Input;
using Microsoft.Reporting.WinForms;
using Calsaria.Support.Units;
using System.Windows.Media;
using Calsaria.Mts.Controls;
using Calsaria.Mts.Measurement;
using ContentAlignment = System.Drawing.ContentAlignment;
using HelpEventArgs = System.Windows.Forms.HelpEventArgs;
using HelpNavigator = System.Windows.Forms.HelpNavigator;

namespace Calsaria.Mts.App
{
    public partial class FMeasurementResult : FormMtsApp 
    {
        private bool blnIsF11On = false;
        /// <summary>
        /// True only when the window was built through the sub-result constructor. InitializeForm
        /// reads it to choose between Close and Back and to disable Remeasure and the description
        /// button.
        /// </summary>
        private bool blnIsSubresult = false;
        /// <summary>
        /// MergeFigures, CompareFigures and SecondMeasurement only read and write the backing
        /// fields declared below, with no checks or side effects. A caller can set them only after
        /// the constructor has returned, so InitializeForm, which runs inside the constructor,
        /// never sees their values.
        /// </summary>
        public bool MergeFigures { get => blnMergeFigures; set => blnMergeFigures = value; }
        public bool CompareFigures { get => blnCompareFigures; set => blnCompareFigures = value; }
        public CMeasurement SecondMeasurement { get => objSecondMeasurement; set => objSecondMeasurement = value; }
        private bool blnShowAbsoluteAssessment = false;
        private bool blnShowAlignmentHelp = false;
        private bool blnMergeFigures = false;
        private bool blnCompareFigures = false;
        CFigure objFirstFigure = null;
        private CMeasurement objSecondMeasurement = null;
        private bool blnIsRemeasuring = false;
        /// <summary>
        /// The selected assessment method starts as Iso1101, which is one of the method buttons
        /// OnLoad may show.
        /// </summary>
        private enmAssessmentMethod enmSelectedAssessmentMethod = enmAssessmentMethod.Iso1101;
        bool _setComplexFigure = false;
        bool _pointWasSelected = false;

        private LengthUnit selectedLengthUnit;

        private AngleUnit selectedMeasurementDirectionUnit;
        private AngleUnit selectedAngleUnit;
        private LengthUnit selectedLengthUnitSpecialCSVExport;

        private AngleUnit selectedAngleUnitSpecialCSVExport;
        FontDialog fontDialog1;

        /// <summary>
        /// Declared with new, so inside this class sptMain means this split container and hides any
        /// inherited member of the same name; code in FormMtsApp that uses its own sptMain does not
        /// see this one.
        /// </summary>
        new private SplitContainer sptMain;
        SplitContainer sptResult;
        /// <summary>
        /// An ElementHost lets this WinForms form show WPF content. The figure view and the menu
        /// take WPF key and routed events, which is why System.Windows.Input and RoutedEventHandler
        /// types appear in the wiring below.
        /// </summary>
        System.Windows.Forms.Integration.ElementHost hstFigureView;
        UFigureLayout3D objFigureView;
        UMeasurementAssessment objAssessments;
        UFigureLayout2D figureLayout2D;
        System.Windows.Forms.Integration.ElementHost hstMenu;
        UMenuResult mnuResult;
        System.Windows.Forms.PictureBox picBranding;
        private Calsaria.Mts.Controls.LabelMts lblLicenceInfo;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Opens the result window for a measurement as a top-level result. InitializeComponent
        /// must run before InitializeForm, because InitializeForm dereferences mnuResult and
        /// objFigureView, which would still be null.
        /// </summary>
        public FMeasurementResult(CMeasurement objMeasurement)
            : base(objMeasurement)
        {
            InitializeComponent();
            InitializeForm();
        }
        public FMeasurementResult(CMeasurement objMeasurement, bool blnIsSubResult, System.Drawing.Image imgParent)
            : base(objMeasurement)
        {
            // Set before InitializeForm because InitializeForm reads the flag when it lays out
            // Close, Back, Remeasure and the description button. Setting it afterwards would leave
            // the top-level layout in place.
            blnIsSubresult = blnIsSubResult;
            InitializeComponent();
            InitializeForm();

            // Runs after both initialisation steps, so objFigureView exists and already has its
            // handlers when it receives the parent image.
            objFigureView.SetParentImage(imgParent);
        }

        /// <summary>
        /// Connects the form to its controls and sets the first ribbon layout from
        /// objMeasurement.FirstFigure. FirstFigure, SelectedFigure and FirstFigure.AssessmentModes
        /// must therefore be non-null when the constructor runs. Each call adds the handlers again,
        /// so a second call would make every event run its handler twice.
        /// </summary>
        void InitializeForm()
        {
            // Moves the window to the top-left corner of the working area of the screen the mouse
            // pointer is on. On several monitors it opens where the pointer is, and the working
            // area leaves out the taskbar.
            Screen screen = Screen.FromPoint(System.Windows.Forms.Cursor.Position);
            this.Location = screen.WorkingArea.Location;

            // Key presses in the 3D view go to obj3DView_KeyDown. A request from the view to show
            // a measurement result goes to objFigureView_ShowMeasurementResult.
            objFigureView.KeyDown += new System.Windows.Input.KeyEventHandler(obj3DView_KeyDown);
            objFigureView.ShowMeasurementResult += new UFigureLayout3D.ShowMeasurementResultHandler(objFigureView_ShowMeasurementResult);
      
            // One handler takes assessment changes from both the figure view and the measurement,
            // so either source updates the form through the same path.
            this.objFigureView.AssessmentChanged += new FigureAssessmentChangedHandler(this.object_AssessmentChanged);          
            this.objMeasurement.AssessmentChanged += new FigureAssessmentChangedHandler(this.object_AssessmentChanged);
            this.mnuResult.LayoutVisibilityChanged += new LayoutVisibilityChangedHandler(this.mnuResult_LayoutVisibilityChanged);

            // Assessment method buttons. Each method raises its own menu event and has its own
            // handler, and OnLoad later shows only the methods FirstFigure lists.
            this.mnuResult.AbsoluteButtonChecked += new EventHandler(this.mnuResult_AbsoluteButtonChecked);
            this.mnuResult.Iso1101ButtonChecked += new EventHandler(this.mnuResult_Iso1101ButtonChecked);
            this.mnuResult.EndpointButtonChecked += new EventHandler(this.mnuResult_EndpointButtonChecked);
            this.mnuResult.LinearRegressionButtonChecked += new EventHandler(this.mnuResult_LinearRegressionButtonChecked);
            this.mnuResult.AveragedButtonClicked += new EventHandler(this.mnuResult_AveragedButtonClicked);
            // Pitch-and-roll 3D view choices. OnLoad shows only those whose view mode is in
            // FirstFigure.ViewModes3D.
            this.mnuResult.PitchAndRollGeoApproxButtonChecked += new EventHandler(this.mnuResult_PitchAndRollGeoApproxButtonChecked);
            this.mnuResult.PitchAndRollLollipopButtonChecked += new EventHandler(this.mnuResult_PitchAndRollLollipopButtonChecked);
            this.mnuResult.PitchAndRollLineTwistButtonChecked += new EventHandler(this.mnuResult_PitchAndRollLineTwistButtonChecked);
            this.mnuResult.PitchAndRollBlocksButtonChecked += new EventHandler(this.mnuResult_PitchAndRollBlocksButtonChecked);

            // Rotating-axis alignment choices. OnLoad shows these three buttons only when some
            // figure in the measurement has a fixed-centre base figure.
            this.mnuResult.RotatingAxisAlignAbsolute += new EventHandler(this.mnuResult_RotatingAxisAlignAbsolute);
            this.mnuResult.RotatingAxisAlignSpindleChecked += new EventHandler(this.mnuResult_RotatingAxisAlignSpindleChecked);
            this.mnuResult.RotatingAxisAlignTableChecked += new EventHandler(this.mnuResult_RotatingAxisAlignTableChecked);

            this.mnuResult.ManualFitButtonClicked += new EventHandler(this.mnuResult_ManualFitButtonClicked);
            this.mnuResult.ClosingErrorCorrectionButtonClicked += new EventHandler(this.mnuResult_ClosingErrorCorrectionButtonClicked);
            this.mnuResult.ConnectPointsButtonClicked += new EventHandler(this.mnuResult_ConnectPointsButtonClicked);
            this.mnuResult.ShowAbsoluteLinesChecked += new EventHandler(this.mnuResult_ShowAbsoluteLinesChecked);
            this.mnuResult.ShowAbsoluteLinesUnChecked += new EventHandler(this.mnuResult_ShowAbsoluteLinesUnChecked);
            this.mnuResult.ShowGridLinesChecked += new EventHandler(this.mnuResult_ShowGridLinesChecked);
            this.mnuResult.ShowGridLinesUnchecked += new EventHandler(this.mnuResult_ShowGridLinesUnchecked);
            // Coordinate-system toggles come in triples, a button click plus a Checked and an
            // Unchecked event, each with its own handler. The triple exists for the whole system
            // and again for each of X, Y and Z.
            this.mnuResult.ShowCoordinateSystemButtonClicked += new EventHandler(this.mnuResult_ShowCoordinateSystemButtonClicked);
            this.mnuResult.ShowCoordinateSystemChecked += new EventHandler(this.mnuResult_ShowCoordinateSystemChecked);
            this.mnuResult.ShowCoordinateSystemUnchecked += new EventHandler(this.mnuResult_ShowCoordinateSystemUnchecked);
            this.mnuResult.ShowCoordinateSystemAxisXButtonClicked += new EventHandler(this.mnuResult_ShowCoordinateSystemAxisXButtonClicked);
            this.mnuResult.ShowCoordinateSystemAxisXChecked += new EventHandler(this.mnuResult_ShowCoordinateSystemAxisXChecked);
            this.mnuResult.ShowCoordinateSystemAxisXUnchecked += new EventHandler(this.mnuResult_ShowCoordinateSystemAxisXUnchecked);
            this.mnuResult.ShowCoordinateSystemAxisYButtonClicked += new EventHandler(this.mnuResult_ShowCoordinateSystemAxisYButtonClicked);
            this.mnuResult.ShowCoordinateSystemAxisYChecked += new EventHandler(this.mnuResult_ShowCoordinateSystemAxisYChecked);
            this.mnuResult.ShowCoordinateSystemAxisYUnchecked += new EventHandler(this.mnuResult_ShowCoordinateSystemAxisYUnchecked);
            this.mnuResult.ShowCoordinateSystemAxisZButtonClicked += new EventHandler(this.mnuResult_ShowCoordinateSystemAxisZButtonClicked);
            this.mnuResult.ShowCoordinateSystemAxisZChecked += new EventHandler(this.mnuResult_ShowCoordinateSystemAxisZChecked);
            this.mnuResult.ShowCoordinateSystemAxisZUnchecked += new EventHandler(this.mnuResult_ShowCoordinateSystemAxisZUnchecked);

            // The assessment coordinate system and the axis labels repeat the same triple pattern,
            // separate from the display coordinate system.
            this.mnuResult.ShowAssessmentCoordinateSystemButtonClicked += new EventHandler(this.mnuResult_ShowAssessmentCoordinateSystemButtonClicked);
            this.mnuResult.ShowAssessmentCoordinateSystemChecked += new EventHandler(this.mnuResult_ShowAssessmentCoordinateSystemChecked);
            this.mnuResult.ShowAssessmentCoordinateSystemUnchecked += new EventHandler(this.mnuResult_ShowAssessmentCoordinateSystemUnchecked);
            this.mnuResult.ShowAssessmentCoordinateSystemAxisXButtonClicked += new EventHandler(this.mMnuResult_ShowAssessmentCoordinateSystemAxisXButtonClicked);
            this.mnuResult.ShowAssessmentCoordinateSystemAxisXChecked += new EventHandler(this.mnuResult_ShowAssessmentCoordinateSystemAxisXChecked);
            this.mnuResult.ShowAssessmentCoordinateSystemAxisXUnchecked += new EventHandler(this.mnuResult_ShowAssessmentCoordinateSystemAxisXUnchecked);
            this.mnuResult.ShowAssessmentCoordinateSystemAxisYButtonClicked += new EventHandler(this.mnuResult_ShowAssessmentCoordinateSystemAxisYButtonClicked);
            this.mnuResult.ShowAssessmentCoordinateSystemAxisYChecked += new EventHandler(this.mnuResult_ShowAssessmentCoordinateSystemAxisYChecked);
            this.mnuResult.ShowAssessmentCoordinateSystemAxisYUnchecked += new EventHandler(this.mnuResult_ShowAssessmentCoordinateSystemAxisYUnchecked);
            this.mnuResult.ShowAssessmentCoordinateSystemAxisZButtonClicked += new EventHandler(this.mnuResult_ShowAssessmentCoordinateSystemAxisZButtonClicked);
            this.mnuResult.ShowAssessmentCoordinateSystemAxisZChecked += new EventHandler(this.mnuResult_ShowAssessmentCoordinateSystemAxisZChecked);
            this.mnuResult.ShowAssessmentCoordinateSystemAxisZUnchecked += new EventHandler(this.mnuResult_ShowAssessmentCoordinateSystemAxisZUnchecked);

            this.mnuResult.ShowAxisLabelsButtonClicked += new EventHandler(this.mnuResult_ShowAxisLabelsButtonClicked);
            this.mnuResult.ShowAxisLabelsChecked += new EventHandler(this.mnuResult_ShowAxisLabelsChecked);
            this.mnuResult.ShowAxisLabelsUnchecked += new EventHandler(this.mnuResult_ShowAxisLabelsUnchecked);
            this.mnuResult.ShowAxisXLabelsButtonClicked += new EventHandler(this.mnuResult_ShowAxisXLabelsButtonClicked);
            this.mnuResult.ShowAxisXLabelsChecked += new EventHandler(this.mnuResult_ShowAxisXLabelsChecked);
            this.mnuResult.ShowAxisXLabelsUnchecked += new EventHandler(this.mnuResult_ShowAxisXLabelsUnchecked);
            this.mnuResult.ShowAxisYLabelsButtonClicked += new EventHandler(this.mnuResult_ShowAxisYLabelsButtonClicked);
            this.mnuResult.ShowAxisYLabelsChecked += new EventHandler(this.mnuResult_ShowAxisYLabelsChecked);
            this.mnuResult.ShowAxisYLabelsUnchecked += new EventHandler(this.mnuResult_ShowAxisYLabelsUnchecked);
            this.mnuResult.ShowAxisZLabelsButtonClicked += new EventHandler(this.mnuResult_ShowAxisZLabelsButtonClicked);
            this.mnuResult.ShowAxisZLabelsChecked += new EventHandler(this.mnuResult_ShowAxisZLabelsChecked);
            this.mnuResult.ShowAxisZLabelsUnchecked += new EventHandler(this.mnuResult_ShowAxisZLabelsUnchecked);

            this.mnuResult.ShowAssessmentAxisLabelsButtonClicked += new EventHandler(this.mnuResult_ShowAssessmentAxisLabelsButtonClicked);
            this.mnuResult.ShowAssessmentAxisLabelsChecked += new EventHandler(this.mnuResult_ShowAssessmentAxisLabelsChecked);
            this.mnuResult.ShowAssessmentAxisLabelsUnchecked += new EventHandler(this.mnuResult_ShowAssessmentAxisLabelsUnchecked);
            this.mnuResult.ShowAssessmentAxisXLabelsButtonClicked += new EventHandler(this.mnuResult_ShowAssessmentAxisXLabelsButtonClicked);
            this.mnuResult.ShowAssessmentAxisXLabelsChecked += new EventHandler(this.mnuResult_ShowAssessmentAxisXLabelsChecked);
            this.mnuResult.ShowAssessmentAxisXLabelsUnchecked += new EventHandler(this.mnuResult_ShowAssessmentAxisXLabelsUnchecked);
            this.mnuResult.ShowAssessmentAxisYLabelsButtonClicked += new EventHandler(this.mnuResult_ShowAssessmentAxisYLabelsButtonClicked);
            this.mnuResult.ShowAssessmentAxisYLabelsChecked += new EventHandler(this.mnuResult_ShowAssessmentAxisYLabelsChecked);
            this.mnuResult.ShowAssessmentAxisYLabelsUnchecked += new EventHandler(this.mnuResult_ShowAssessmentAxisYLabelsUnchecked);
            this.mnuResult.ShowAssessmentAxisZLabelsButtonClicked += new EventHandler(this.mnuResult_ShowAssessmentAxisZLabelsButtonClicked);
            this.mnuResult.ShowAssessmentAxisZLabelsChecked += new EventHandler(this.mnuResult_ShowAssessmentAxisZLabelsChecked);
            this.mnuResult.ShowAssessmentAxisZLabelsUnchecked += new EventHandler(this.mnuResult_ShowAssessmentAxisZLabelsUnchecked);

            // Pitch, roll and yaw are simple on/off pairs, with no click event.
            this.mnuResult.ShowPitchChecked += new EventHandler(this.mnuResult_ShowPitchChecked);
            this.mnuResult.ShowPitchUnchecked += new EventHandler(this.mnuResult_ShowPitchUnchecked);
            this.mnuResult.ShowRollChecked += new EventHandler(this.mnuResult_ShowRollChecked);
            this.mnuResult.ShowRollUnchecked += new EventHandler(this.mnuResult_ShowRollUnchecked);
            this.mnuResult.ShowYawChecked += new EventHandler(this.mnuResult_ShowYawChecked);
            this.mnuResult.ShowYawUnchecked += new EventHandler(this.mnuResult_ShowYawUnchecked);
            this.mnuResult.ShowHideFigures += new EventHandler(this.mnuResult_ShowHideFigures);
            this.mnuResult.ShowHideConnectionFigures += new EventHandler(this.mnuResult_ShowHideConnectionFigures);

            this.mnuResult.SelectPoints += new EventHandler(this.mnuResult_SelectPoints);

            this.mnuResult.LoadNewMeasurements += new EventHandler(this.mnuResult_LoadNewMeasurements);
            this.mnuResult.ShowResultWithoutReference += new EventHandler(this.mnuResult_ShowResultWithoutReference);
            this.mnuResult.ShowResultOnlyReference += new EventHandler(this.mnuResult_ShowResultOnlyReference);
            this.mnuResult.ShowResultWithReference += new EventHandler(this.mnuResult_ShowResultWithReference);
            this.mnuResult.ShowMeasurement += new EventHandler(this.mnuResult_ShowMeasurement);
            this.mnuResult.ShowSineFit += new EventHandler(this.mnuResult_ShowSineFit);
            this.mnuResult.ShowWobble += new EventHandler(this.mnuResult_ShowWobble);
            this.mnuResult.ToleranceChanged += new EventHandler(this.mnuResult_ToleranceChanged);
            this.mnuResult.ViewWobble3DChecked += new EventHandler(this.mnuResult_ViewWobble3DChecked);
            this.mnuResult.ViewWobble2DChecked += new EventHandler(this.mnuResult_ViewWobble2DChecked);
            this.mnuResult.ViewWobbleRolledOutChecked += new EventHandler(this.mnuResult_ViewWobbleRolledOutChecked);
            this.mnuResult.ColoredHeightsButtonClicked += new EventHandler(this.mnuResult_ColoredHeightsButtonClicked);
            this.mnuResult.SetPointValueVisibilityButtonClicked += new EventHandler(this.mnuResult_SetPointValueVisibilityButtonClicked);

            this.mnuResult.CameraPerspectiveButtonClicked += new EventHandler(this.mnuResult_CameraPerspectiveButtonClicked);
            this.mnuResult.HomeButtonClicked += new EventHandler(this.mnuResult_HomeButtonClicked);

            // Unlike the other subscriptions, these attach straight to WPF option buttons exposed
            // by the menu, so they use RoutedEventHandler and fire on each button's own Checked
            // event.
            this.mnuResult.optAssessmentModeSurface.Checked += new RoutedEventHandler(this.optAssessmentModeSurface_Checked);
            this.mnuResult.optAssessmentModeLine.Checked += new RoutedEventHandler(this.optAssessmentModeLine_Checked);
            this.mnuResult.optAssessmentModeTwist.Checked += new RoutedEventHandler(this.optAssessmentModeTwist_Checked);
            this.mnuResult.optMeasurementDirectionX.Checked += new RoutedEventHandler(this.optMeasurementDirectionX_Checked);
            this.mnuResult.optMeasurementDirectionY.Checked += new RoutedEventHandler(this.optMeasurementDirectionY_Checked);
            this.mnuResult.optMeasurementDirectionD.Checked += new RoutedEventHandler(this.optMeasurementDirectionD_Checked);
            this.mnuResult.MeasurementDescriptionButtonClicked += new EventHandler(this.mnuResult_MeasurementDescriptionButtonClicked);
            this.mnuResult.RemeasureButtonClicked += new EventHandler(this.mnuResult_RemeasureButtonClicked);
            this.mnuResult.PrintButtonClicked += new EventHandler(this.mnuResult_PrintButtonClicked);
            this.mnuResult.CloseButtonClicked += new EventHandler(this.mnuResult_CloseButtonClicked);
            this.mnuResult.DeleteAndCloseButtonClicked += new EventHandler(this.mnuResult_DeleteAndCloseButtonClicked);
            this.mnuResult.HelpButtonClicked += new EventHandler(this.mnuResult_HelpButtonClicked);
            // Scaling and unit events. Length, angle and assessment units each report the unit and
            // its format separately.
            this.mnuResult.IsAutomaticScalingChecked += new EventHandler(this.mnuResult_IsAutomaticScalingChecked);
            this.mnuResult.IsAutomaticScalingUnchecked += new EventHandler(this.mnuResult_IsAutomaticScalingUnchecked);
            this.mnuResult.ScalingFactorChanged += new EventHandler(this.mnuResult_ScalingFactorChanged);
            this.mnuResult.ScaleFactorMultiplicatorChanged += new EventHandler(this.mnuResult_ScaleFactorMultiplicatorChanged);
            this.mnuResult.LengthUnitChanged += new EventHandler(this.mnuResult_LengthUnitChanged);
            this.mnuResult.LengthUnitFormatChanged += new EventHandler(this.mnuResult_LengthUnitFormatChanged);
            this.mnuResult.AngleUnitChanged += new EventHandler(this.mnuResult_AngleUnitChanged);
            this.mnuResult.AngleUnitFormatChanged += new EventHandler(this.mnuResult_AngleUnitFormatChanged);
            this.mnuResult.AssessmentUnitChanged += new EventHandler(this.mnuResult_AssessmentUnitChanged);
            this.mnuResult.AssessmentUnitFormatChanged += new EventHandler(this.mnuResult_AssessmentUnitFormatChanged);

            this.mnuResult.QualityNormChanged += new EventHandler(this.mnuResult_QualityNormChanged);
            this.mnuResult.AlignmentHelpChecked += new EventHandler(this.mnuResult_AlignmentHelpChecked);
            this.mnuResult.AlignmentHelpUnchecked += new EventHandler(this.mnuResult_AlignmentHelpUnchecked);
            this.mnuResult.AlignmentHelpStep1Changed += new EventHandler(this.mnuResult_AlignmentHelpStep1Changed);
            this.mnuResult.AlignmentHelpStep2Changed += new EventHandler(this.mnuResult_AlignmentHelpStep2Changed);
       
            // Export events, test data handling and scan settings.
            this.mnuResult.ExportMeasurementButtonClicked += new EventHandler(this.mnuResult_ExportMeasurementButtonClicked);
            this.mnuResult.ExportMeasurementToCsvButtonClicked += new EventHandler(this.mnuResult_ExportMeasurementToCsvButtonClicked);
            this.mnuResult.SpecialExportMeasurementToCsvButtonClicked += new EventHandler(mnuResult_SpecialExportMeasurementToCsvButtonClicked);
            this.mnuResult.TestExportButtonClicked += new EventHandler(this.mnuResult_TestExportButtonClicked);
            this.mnuResult.TestImportButtonClicked += new EventHandler(this.mnuResult_TestImportButtonClicked);
            this.mnuResult.RemoveTestDataClicked += new EventHandler(this.mnuResult_RemoveTestDataClicked);
            this.mnuResult.StepNumberForScanChanged += new EventHandler(mnuResult_StepNumberForScanChanged);
            this.mnuResult.SweepChecked += new EventHandler(mnuResult_SweepChecked);
            this.mnuResult.SweepUnchecked += new EventHandler(mnuResult_SweepUnchecked);
            this.mnuResult.SelectLines += new EventHandler(mnuResult_SelectLines);

            // Initialize the Form Layout
            this.mnuResult.cmdAbsolut.Visibility = objMeasurement.FirstFigure.IsAbsolute && objMeasurement.FirstFigure.FigureType != enmFigureType.Gerade ? Visibility.Visible : Visibility.Collapsed;

            // Each assessment mode button shows only when FirstFigure supports that mode. The
            // panel shows only with more than one mode: with only Line, the count is 1 and the
            // panel collapses, since there is nothing to choose.
            this.mnuResult.optAssessmentModeSurface.Visibility = objMeasurement.FirstFigure.AssessmentModes.Contains(enmAssessmentMode.Surface) ? Visibility.Visible : Visibility.Collapsed;
            this.mnuResult.optAssessmentModeLine.Visibility = objMeasurement.FirstFigure.AssessmentModes.Contains(enmAssessmentMode.Line) ? Visibility.Visible : Visibility.Collapsed;
            this.mnuResult.optAssessmentModeTwist.Visibility = objMeasurement.FirstFigure.AssessmentModes.Contains(enmAssessmentMode.Twist) ? Visibility.Visible : Visibility.Collapsed;
            this.mnuResult.pnlAssessmentMode.Visibility = objMeasurement.FirstFigure.AssessmentModes.Count > 1 ? Visibility.Visible : Visibility.Collapsed;
                        
            // Besides collapsing the panel, this removes Surface from the figure's own
            // AssessmentModes list. Everything that reads the list later sees the change, not just
            // the menu.
            if (objMeasurement.FirstFigure.BaseFigure == enmBaseFigures.Profile && !objMeasurement.FirstFigure.MeasureLongitudinalLine)  // Hide Surface Button for BaseFigure=Profile and not MeasureLongitudinalLine (bevel)
            {
                this.mnuResult.pnlAssessmentMode.Visibility = Visibility.Collapsed;
                objMeasurement.FirstFigure.AssessmentModes.Remove(enmAssessmentMode.Surface);
            }
            // Runs after the checks above and overrides them. For a partial polygon or a Gerade
            // figure, the panel is shown while all three mode buttons are collapsed, whatever
            // AssessmentModes holds.
            if ((objMeasurement.FirstFigure.FigureType == enmFigureType.Polygon && objMeasurement.FirstFigure.IsPartial)
              || objMeasurement.FirstFigure.FigureType == enmFigureType.Gerade)
            {
                this.mnuResult.pnlAssessmentMode.Visibility = Visibility.Visible;
                this.mnuResult.optAssessmentModeLine.Visibility = Visibility.Collapsed;
                this.mnuResult.optAssessmentModeSurface.Visibility = Visibility.Collapsed;
                this.mnuResult.optAssessmentModeTwist.Visibility = Visibility.Collapsed;
            }


            // The 3D view-mode panel needs at least two modes to offer a choice.
            this.mnuResult.pnlviewMode3D.Visibility = objMeasurement.FirstFigure.ViewModes3D.Count > 1 ? Visibility.Visible : Visibility.Collapsed;

            // The closing-error and pitch-and-roll panels follow SelectedFigure, while the rest of
            // this layout follows FirstFigure.
            this.mnuResult.pnlClosingError.Visibility = objMeasurement.SelectedFigure.HasClosingErrorCorrection ? Visibility.Visible : Visibility.Collapsed;
            this.mnuResult.pnlConnectPoints.Visibility = objMeasurement.FirstFigure.ConnectPoints ? Visibility.Visible : Visibility.Collapsed;
            // When point connection is available, its button starts checked.
            if (this.mnuResult.pnlConnectPoints.Visibility == Visibility.Visible)
                this.mnuResult.cmdConnectPoints.IsChecked = true;

            this.mnuResult.pnlPitchAndRoll.Visibility = objMeasurement.SelectedFigure.FigureType == enmFigureType.PitchAndRoll ? Visibility.Visible : Visibility.Collapsed;

            // Remeasure needs all four conditions: a valid licence, a licensed measurement, a
            // top-level window and a first figure that is not merged. If any one fails, the button
            // is disabled.
            this.mnuResult.cmdRemeasure.IsEnabled = Program.lic.IsValid && IsMeasurementLicensed() && !blnIsSubresult && !objMeasurement.FirstFigure.IsFigureMerged;
            this.mnuResult.cmdMeasurementDescription.IsEnabled = !blnIsSubresult;
            this.mnuResult.pnlAlignmentHelp.Visibility = objMeasurement.FirstFigure.HasAlignmentHelp ? Visibility.Visible : Visibility.Collapsed;
            // Close and Back exclude each other: a sub-result window shows Back, and a top-level
            // window shows Close.
            this.mnuResult.cmdClose.Visibility = blnIsSubresult ? Visibility.Collapsed : Visibility.Visible;
            this.mnuResult.cmdBack.Visibility = blnIsSubresult ? Visibility.Visible : Visibility.Collapsed;

            // Manual fit starts hidden and Load New Measurements starts visible, whatever the
            // figure.
            mnuResult.pnlManualFit.Visibility = Visibility.Collapsed;

            this.mnuResult.cmdLoadNewMeasurements.Visibility = Visibility.Visible;
        }

        private CFigure figCurrentFigure = null;

        private string strFirstFigureName = string.Empty;

        /// <summary>
        /// Runs when the form loads, after the constructor's wiring. It titles the window, sets the
        /// remaining button visibility from FirstFigure, then registers for licence changes.
        /// </summary>
        protected override void OnLoad()
        {
            // The title holds the product name, " V" and version, the measurement name, and the
            // begin date in brackets. The custom format gives day, month and four-digit year with
            // literal dots, so the order does not follow the current culture.
            this.Text = System.Windows.Forms.Application.ProductName + " V" + System.Windows.Forms.Application.ProductVersion + " - " + objMeasurement.Name + " (" + objMeasurement.DateTimeBegin.ToString("dd.MM.yyyy") + ")";

            // The menu receives the first figure before the settings below, so those settings are
            // applied after whatever SetFigure does to the menu.
            this.mnuResult.SetFigure(objMeasurement.FirstFigure);
            // Uses the same rule as InitializeForm: the absolute button shows only for an absolute
            // figure whose type is not Gerade.
            this.mnuResult.cmdAbsolut.Visibility = objMeasurement.FirstFigure.IsAbsolute && objMeasurement.FirstFigure.FigureType != enmFigureType.Gerade ? Visibility.Visible : Visibility.Collapsed;
            // Each method button shows only if FirstFigure lists that method. Endpoint is also
            // hidden when points are connected: a figure listing Endpoint with ConnectPoints true
            // gets no Endpoint button.
            this.mnuResult.cmdEndPoints.Visibility = (objMeasurement.FirstFigure.AssessmentMethods.Contains(enmAssessmentMethod.Endpoint)) && (!objMeasurement.FirstFigure.ConnectPoints) ? Visibility.Visible : Visibility.Collapsed;
            this.mnuResult.cmdLinearRegression.Visibility = objMeasurement.FirstFigure.AssessmentMethods.Contains(enmAssessmentMethod.Regression) ? Visibility.Visible : Visibility.Collapsed;
            this.mnuResult.cmdIso1101.Visibility = objMeasurement.FirstFigure.AssessmentMethods.Contains(enmAssessmentMethod.Iso1101) ? Visibility.Visible : Visibility.Collapsed;
            this.mnuResult.cmdAveraged.Visibility = objMeasurement.FirstFigure.AssessmentMethods.Contains(enmAssessmentMethod.Averaged) ? Visibility.Visible : Visibility.Collapsed;

            // Each pitch-and-roll view button is tied to one entry of ViewModes3D.
            this.mnuResult.cmdViewPitchAndRollGeometrical.Visibility = objMeasurement.FirstFigure.ViewModes3D.Contains(enmViewMode3D.GeometricalApproximation) ? Visibility.Visible : Visibility.Collapsed;
            this.mnuResult.cmdViewPitchAndRollLollipop.Visibility = objMeasurement.FirstFigure.ViewModes3D.Contains(enmViewMode3D.Lollipop) ? Visibility.Visible : Visibility.Collapsed;
            this.mnuResult.cmdViewPitchAndRollLineTwist.Visibility = objMeasurement.FirstFigure.ViewModes3D.Contains(enmViewMode3D.Graphic_LineTwist) ? Visibility.Visible : Visibility.Collapsed;
            this.mnuResult.cmdViewPitchAndRollBlocks.Visibility = objMeasurement.FirstFigure.ViewModes3D.Contains(enmViewMode3D.Schematic) ? Visibility.Visible : Visibility.Collapsed;

            // Show/Hide Figures needs at least one child figure. It is hidden for connected
            // points, Adapter figures and compared figures.
            this.mnuResult.cmdShowHideFigures.Visibility = objMeasurement.FirstFigure.ChildFigures.Count() > 0 && !objMeasurement.FirstFigure.ConnectPoints && objMeasurement.FirstFigure.FigureType != enmFigureType.Adapter && !objMeasurement.FirstFigure.IsFigureCompared ? Visibility.Visible : Visibility.Collapsed;

            // A chained assignment gives the three rotating-axis buttons one shared value. They
            // are Visible when any figure from GetAllFigures has base CircleFixedCenter or
            // FixedCenter, and FirstOrDefault stops at the first match.
            this.mnuResult.cmdRaAbsolut.Visibility = this.mnuResult.cmdRaAlignSpindle.Visibility = this.mnuResult.cmdRaAlignWorkingPlate.Visibility= objMeasurement.GetAllFigures().FirstOrDefault(f => f.BaseFigure == enmBaseFigures.CircleFixedCenter || f.BaseFigure == enmBaseFigures.FixedCenter) != null ? Visibility.Visible : Visibility.Collapsed;

            // The quality-norm group shows only for figure types where IsGrid returns true.
            this.mnuResult.grpQualityNorms.Visibility = objMeasurement.FirstFigure.FigureType.IsGrid() ? Visibility.Visible : Visibility.Collapsed;

            // Must come after the method-button settings above, since it counts their visibility.
            // The cast requires every item in pnlAssessmentMethods to be a RibbonRadioButton; any
            // other item throws InvalidCastException.
            var assessmentradiobuttons = this.mnuResult.pnlAssessmentMethods.Items.Cast<RibbonRadioButton>().ToList<RibbonRadioButton>();
            // With zero or one visible method, for example only Iso1101, there is nothing to pick
            // and the panel collapses. Two or more visible methods keep it visible.
            this.mnuResult.pnlAssessmentMethods.Visibility = (assessmentradiobuttons.FindAll(b => b.Visibility == Visibility.Visible).Count <= 1) ? Visibility.Collapsed : Visibility.Visible;

            // Subscribes on the shared Program.lic object at the end of OnLoad, so every result
            // window that loads adds its own handler.
            Program.lic.LicenceChanged += new EventHandler(this.lic_LicenceChanged);
        }
    }
}
