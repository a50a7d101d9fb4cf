/*
 * Code-behind for a WPF user control that shows a measured figure in a HelixToolkit 3D viewport,
 * hvpFigure, with its coordinate systems, scales and labels. SetFigure stores the figure, then
 * either pushes the current scaling settings into the existing drawer and calls UpdateFigure, or
 * hands over to SetFigureThread with the camera and zoom flags. Display options live in private
 * fields, many seeded from Config.MeasurementLayout. Most coordinate-system and label setters
 * first store their flag, then copy it and its sibling flags into objFigureDrawer when one exists,
 * and then call a visibility method. Other properties only hold selection lists, figure points and
 * sine-fit values that callers can read or replace.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Media3D;
using System.Windows.Threading;
using HelixToolkit.Wpf;
using Calsaria.Mts;
using Calsaria.Support.Units;


namespace Calsaria.Mts.Measurement
{
    public partial class UFigureLayout3D : UserControl
    {        
        public event ShowMeasurementResultHandler ShowMeasurementResult;
        private bool blnIsLayoutSuspended = false;               
        private CFigure objFigure = null;
        /// <summary>
        /// Stays null until a drawer is assigned; every member here that uses it checks for null
        /// first, apart from the update branch in SetFigure.
        /// </summary>
        private CFigureDrawer3D objFigureDrawer = null;
        private CRectangle3D rcMeasurementBounds = new CRectangle3D();

        /// <summary>
        /// Nullable, so null means that no direction has been recorded yet.
        /// </summary>
        private Vector3D? vctCameraDirection = null;
        private Vector3D? vctCameraUpDirection = null;
        private bool blnIsOrtographic = false;

		/// <summary>
		/// These eight visuals start out empty; each current visual is paired with a field of the
		/// same role prefixed Previous.
		/// </summary>
		ModelVisual3D CoordinateSystem = new ModelVisual3D();
        ModelVisual3D PreviousCoordinateSystem = new ModelVisual3D();
        ModelVisual3D AssessmentCoordinateSystem = new ModelVisual3D();
        ModelVisual3D PreviousAssessmentCoordinateSystem = new ModelVisual3D();
        ModelVisual3D MainScala = new ModelVisual3D();
        ModelVisual3D AssessmentScala = new ModelVisual3D();
        ModelVisual3D PreviousMainScala = new ModelVisual3D();
        ModelVisual3D PreviousAssessmentScala = new ModelVisual3D();

        private CFigure figLastParent = null;
        private CLine lnLastSelectedLine = null;
        public event FigureAssessmentChangedHandler AssessmentChanged;
        private List<DependencyObject> lstHitTestResult = new List<DependencyObject>();
        private List<CPoint3DEx> lstSelectedPoints = new List<CPoint3DEx>();
        private List<CLine> lstSelectedLines = new List<CLine>();
        private List<EllipsoidVisual3D> lstLastSelectedPoints = new List<EllipsoidVisual3D>();
        private List<EllipsoidVisual3D> lstTempLastSelectedPoints = new List<EllipsoidVisual3D>();
        /// <summary>
        /// The flags seeded from Config.MeasurementLayout are read once per instance, when the
        /// control is constructed; after that, the property setters below change them.
        /// </summary>
        private bool blnShowCoordinateSystem = Config.MeasurementLayout.ShowCoordinateSystem;
        private bool blnShowCoordinateSystemAxisX = Config.MeasurementLayout.ShowCoordinateSystemAxisX;
        private bool blnShowCoordinateSystemAxisY = Config.MeasurementLayout.ShowCoordinateSystemAxisY;
        private bool blnShowCoordinateSystemAxisZ = Config.MeasurementLayout.ShowCoordinateSystemAxisZ;
        private bool blnShowAssessmentCoordinateSystem = Config.MeasurementLayout.ShowAssessmentCoordinateSystem;
        private bool blnShowAssessmentCoordinateSystemAxisX = Config.MeasurementLayout.ShowAssessmentCoordinateSystemAxisX;
        private bool blnShowAssessmentCoordinateSystemAxisY = Config.MeasurementLayout.ShowAssessmentCoordinateSystemAxisY;
        private bool blnShowAssessmentCoordinateSystemAxisZ = Config.MeasurementLayout.ShowAssessmentCoordinateSystemAxisZ;
        private bool blnDrawAxisXOnBottom = false;
        private bool blnIsAlignmentHelpOn = false;
        private bool blnShowGridLines = true;
        private bool blnShowGridLineLabels = true;
        private bool blnShowAxisLabels = Config.MeasurementLayout.ShowAxisLabels;
        private bool blnShowAxisXLabels = Config.MeasurementLayout.ShowAxisXLabels;
        private bool blnShowAxisYLabels = Config.MeasurementLayout.ShowAxisYLabels;
        private bool blnShowAxisZLabels = Config.MeasurementLayout.ShowAxisZLabels;
        private bool blnShowAssessmentAxisLabels = Config.MeasurementLayout.ShowAssessmentAxisLabels;
        private bool blnShowAssessmentAxisXLabels = Config.MeasurementLayout.ShowAssessmentAxisXLabels;
        private bool blnShowAssessmentAxisYLabels = Config.MeasurementLayout.ShowAssessmentAxisYLabels;
        private bool blnShowAssessmentAxisZLabels = Config.MeasurementLayout.ShowAssessmentAxisZLabels;
        /// <summary>
        /// Stored by DrawNotMeasuredFigur; setting it triggers no redraw here.
        /// </summary>
        private bool blnDrawNotMeasuredFigure = false;
        private bool blnShowAbsoluteAssessment = false;
        /// <summary>
        /// Copied into the drawer's IsAutomaticAssessmentScaling in SetFigure's update branch,
        /// together with the next two fields.
        /// </summary>
        private bool blnIsAutomaticAssessmentScaling = true;
        /// <summary>
        /// Default value for the drawer's MaxAssessmentValue, built from ten micrometres through
        /// the unit helper's ToMeters.
        /// </summary>
        private double dblMaxDefaultAssessmentValue = LengthUnit.Micrometer.ToMeters(10d);
        /// <summary>
        /// Starts at 1 and is passed to the drawer as ScaleFactorMultiplicator.
        /// </summary>
        private double dblScaleFactorMultiplicator = 1;
        /// <summary>
        /// Length and assessment formats both use millimetres; they differ only in the second
        /// argument, 0 here against 2 for the assessment format.
        /// </summary>
        private UnitFormatSettings lengthUnitFormat = new UnitFormatSettings(LengthUnit.Millimeter, 0);
        private UnitFormatSettings assessmentUnitFormat = new UnitFormatSettings(LengthUnit.Millimeter, 2);
        /// <summary>
        /// Holds the type's default-constructed value until the MeasurementValuesVisibility setter
        /// replaces it.
        /// </summary>
        private enmMeasurementValueVisibility measurementValuesVisibility = new enmMeasurementValueVisibility();
        private bool blnDrawPitch = true;
        private bool blnDrawRoll = true;
        private bool blnDrawYaw = true;
        private enmViewMode3D viewMode = new enmViewMode3D();
        private bool blnAlternateView = false;
        /// <summary>
        /// Name and point pairs. The FigurePoints and ImportedFigurePoints properties hand out and
        /// replace these lists as they are.
        /// </summary>
        private List<KeyValuePair<string, Point3D>> lstFigurePoints = new List<KeyValuePair<string, Point3D>>();
        private List<KeyValuePair<string, Point3D>> lstImportedFigurePoints = new List<KeyValuePair<string, Point3D>>();
        private bool blnIsManualFitSelected = false;
        private bool blnSelectPoints = false;
        private List<BillboardTextVisual3DEx> lstSelectedTextVisuals = new List<BillboardTextVisual3DEx>();
        private List<BillboardTextVisual3DEx> lstHiddenTextVisuals = new List<BillboardTextVisual3DEx>();
        private bool blnSweep = false;
        private bool blnShowMeasurement = true;
        private bool blnShowSineFit = true;
        private bool blnShowWobble = true;
        private double dblSineOffset = 0.0;
        private double dblMaxWobble = 0.0;
        private List<CPoint3DEx> lstDeviationPoints = new List<CPoint3DEx>();
        private bool blnCanDrawSineFit= true;

        /// <summary>
        /// InitializeComponent has to run first, because Translate and the row-height change below
        /// use hvpFigure and grdFigureLayout3D, which come from the XAML.
        /// </summary>
        public UFigureLayout3D()
        {
            InitializeComponent();
            Translate();

            // For the alternate view, the second viewport is shown and grid row 2 gets a star
            // height, so it shares the remaining space. This needs at least three row definitions
            // in the XAML grid.
            if (blnAlternateView)
            {
                hvpFigureSpecial.Visibility = Visibility.Visible;
                grdFigureLayout3D.RowDefinitions[2].Height = new System.Windows.GridLength(1, GridUnitType.Star);
            }
        }

        /// <summary>
        /// Copies the localized strings from Translation onto the six faces of the viewport's view
        /// cube. It uses hvpFigure, so it works only after InitializeComponent.
        /// </summary>
        public void Translate()
        {
            hvpFigure.ViewCubeFrontText = Translation.txt_diagram_cube_front_text;
            hvpFigure.ViewCubeRightText = Translation.txt_diagram_cube_right_text;
            hvpFigure.ViewCubeBackText = Translation.txt_diagram_cube_back_text;
            hvpFigure.ViewCubeLeftText = Translation.txt_diagram_cube_left_text;
            hvpFigure.ViewCubeTopText = Translation.txt_diagram_cube_top_text;
            hvpFigure.ViewCubeBottomText = Translation.txt_diagram_cube_bottom_text;
        }
        
        /// <summary>
        /// Simplest overload: it positions the camera, zooms, and does not force a redraw.
        /// </summary>
        public void SetFigure(CFigure objFigure)
        {
            SetFigure(objFigure, true, true, false);
        }

        /// <summary>
        /// Forwards to the full overload with blnForceRedrawing set to false.
        /// </summary>
        public void SetFigure(CFigure objFigure, bool blnSetCameraPosition, bool blnZoom)
        {
            SetFigure(objFigure, blnSetCameraPosition, blnZoom, false);
        }

        /// <summary>
        /// Entry point for drawing. The try/finally pairs TraceEndMethod with TraceStartMethod even
        /// when drawing throws.
        /// </summary>
        public void SetFigure(CFigure objFigure, bool blnSetCameraPosition, bool blnZoom, bool blnForceRedrawing)
        {
            try
            {
                CTrace.TraceStartMethod(objFigure, blnSetCameraPosition, blnZoom);
                // Stored before any drawing, because SetFigureThread takes no figure argument and
                // so has to read it from this field.
                this.objFigure = objFigure;

                blnForceRedrawing = true;

                // The figure is dereferenced here whenever the viewport already has children, so
                // callers must then pass a non-null figure.
                if (this.hvpFigure.Children.Count > 0 && !objFigure.RedrawOnAssessmentChange && !blnForceRedrawing)
                {
                    // Update branch: the existing drawer is reused. The three scaling values set
                    // through IsAutomaticAssessmentScaling, MaxDefaultAssessmentScaling and
                    // ScaleFactorMultiplicator are copied in before UpdateFigure, so the update
                    // uses the current values.
                    objFigureDrawer.IsAutomaticAssessmentScaling = blnIsAutomaticAssessmentScaling;
                    objFigureDrawer.MaxAssessmentValue = dblMaxDefaultAssessmentValue;
                    objFigureDrawer.ScaleFactorMultiplicator = dblScaleFactorMultiplicator;
                    objFigureDrawer.UpdateFigure();
                }
                else
                {
                    // Full drawing path, with the caller's camera and zoom choices passed through.
                    SetFigureThread(blnSetCameraPosition, blnZoom);
                }                
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }                    

        /// <summary>
        /// Replaces the stored figure without drawing anything; SetFigure is the member that also
        /// draws.
        /// </summary>
        public CFigure Figure
        {
            get
            {
                return objFigure;
            }
            set
            {
                objFigure = value;
            }
        }

        public string Header
        {
            get
            {
                return "";
            }
            set
            {
            }
        }

        /// <summary>
        /// Master switch for the main coordinate system. The drawer gets the new value plus the
        /// three stored axis flags, so its state matches this control's fields.
        /// </summary>
        public bool ShowCoordinateSystem
        {
            get
            {
                return this.blnShowCoordinateSystem;
            }
            set
            {
                // The field is written before the null check, so the value is kept and is there
                // for a drawer assigned later.
                this.blnShowCoordinateSystem = value;

                if (this.objFigureDrawer != null)
                {
                    this.objFigureDrawer.CoordinateSystem.ShowCoordinateSystem = value;                
                    this.objFigureDrawer.CoordinateSystem.ShowCoordinateSystemAxisX = this.blnShowCoordinateSystemAxisX;
                    this.objFigureDrawer.CoordinateSystem.ShowCoordinateSystemAxisY = this.blnShowCoordinateSystemAxisY;
                    this.objFigureDrawer.CoordinateSystem.ShowCoordinateSystemAxisZ = this.blnShowCoordinateSystemAxisZ;
                }

                SetCoordinateSystemVisibility(value, false, false, false);
            }
        }

        /// <summary>
        /// Like the other three axis setters, this stores its own flag and then rewrites all four
        /// of the drawer's coordinate-system flags. The drawer never keeps a stale sibling value,
        /// even if it was set up with different ones.
        /// </summary>
        public bool ShowCoordinateSystemAxisX
        {
            get
            {
                return this.blnShowCoordinateSystemAxisX;
            }
            set
            {
                this.blnShowCoordinateSystemAxisX = value;

                if (this.objFigureDrawer != null)
                {
                    this.objFigureDrawer.CoordinateSystem.ShowCoordinateSystemAxisX = value;
                    this.objFigureDrawer.CoordinateSystem.ShowCoordinateSystem = this.blnShowCoordinateSystem;                    
                    this.objFigureDrawer.CoordinateSystem.ShowCoordinateSystemAxisY = this.blnShowCoordinateSystemAxisY;
                    this.objFigureDrawer.CoordinateSystem.ShowCoordinateSystemAxisZ = this.blnShowCoordinateSystemAxisZ;
                }

                // Receives the stored master flag with the new X value, so an axis can be enabled
                // while the whole system stays hidden.
                SetCoordinateSystemVisibility(this.blnShowCoordinateSystem, value, this.blnShowCoordinateSystemAxisY, this.blnShowCoordinateSystemAxisZ);
            }
        }

        /// <summary>
        /// Same pattern for the Y axis: the new value goes first, then the master flag and the X
        /// and Z flags are rewritten from their fields.
        /// </summary>
        public bool ShowCoordinateSystemAxisY
        {
            get
            {
                return this.blnShowCoordinateSystemAxisY;
            }
            set
            {
                this.blnShowCoordinateSystemAxisY = value;

                if (this.objFigureDrawer != null)
                {
                    this.objFigureDrawer.CoordinateSystem.ShowCoordinateSystemAxisY = value;
                    this.objFigureDrawer.CoordinateSystem.ShowCoordinateSystem = this.blnShowCoordinateSystem;                    
                    this.objFigureDrawer.CoordinateSystem.ShowCoordinateSystemAxisX = this.blnShowCoordinateSystemAxisX;
                    this.objFigureDrawer.CoordinateSystem.ShowCoordinateSystemAxisZ = this.blnShowCoordinateSystemAxisZ;
                }

                SetCoordinateSystemVisibility(this.blnShowCoordinateSystem, this.blnShowCoordinateSystemAxisX, value, this.blnShowCoordinateSystemAxisZ);                
            }
        }

        /// <summary>
        /// Same pattern for the Z axis; the visibility call receives the stored master, X and Y
        /// flags together with the new Z value.
        /// </summary>
        public bool ShowCoordinateSystemAxisZ
        {
            get
            {
                return this.blnShowCoordinateSystemAxisZ;
            }
            set
            {
                this.blnShowCoordinateSystemAxisZ = value;

                if (this.objFigureDrawer != null)
                {
                    this.objFigureDrawer.CoordinateSystem.ShowCoordinateSystemAxisZ = value;
                    this.objFigureDrawer.CoordinateSystem.ShowCoordinateSystem = this.blnShowCoordinateSystem;                    
                    this.objFigureDrawer.CoordinateSystem.ShowCoordinateSystemAxisX = this.blnShowCoordinateSystemAxisX;
                    this.objFigureDrawer.CoordinateSystem.ShowCoordinateSystemAxisY = this.blnShowCoordinateSystemAxisY;
                }

                SetCoordinateSystemVisibility(this.blnShowCoordinateSystem, this.blnShowCoordinateSystemAxisX, this.blnShowCoordinateSystemAxisY, value);                
            }
        }

        /// <summary>
        /// Assessment coordinate system counterpart of ShowCoordinateSystem. The drawer gets the
        /// new master value and the three stored assessment axis flags.
        /// </summary>
        public bool ShowAssessmentCoordinateSystem
        {
            get
            {
                return this.blnShowAssessmentCoordinateSystem;
            }
            set
            {
                this.blnShowAssessmentCoordinateSystem = value;

                if (this.objFigureDrawer != null)
                {
                    this.objFigureDrawer.CoordinateSystem.ShowAssessmentCoordinateSystem = value;
                    this.objFigureDrawer.CoordinateSystem.ShowAssessmentCoordinateSystemAxisX = this.blnShowAssessmentCoordinateSystemAxisX;
                    this.objFigureDrawer.CoordinateSystem.ShowAssessmentCoordinateSystemAxisY = this.blnShowAssessmentCoordinateSystemAxisY;
                    this.objFigureDrawer.CoordinateSystem.ShowAssessmentCoordinateSystemAxisZ = this.blnShowAssessmentCoordinateSystemAxisZ;
                }

                SetAssessmentCoordinateSystemVisibility(value, false, false, false);
            }
        }

        /// <summary>
        /// Stores the assessment X flag, then resynchronises the drawer's master and Y and Z
        /// assessment flags from their fields.
        /// </summary>
        public bool ShowAssessmentCoordinateSystemAxisX
        {
            get
            {
                return this.blnShowAssessmentCoordinateSystemAxisX;
            }
            set
            {
                this.blnShowAssessmentCoordinateSystemAxisX = value;

                if (this.objFigureDrawer != null)
                {
                    this.objFigureDrawer.CoordinateSystem.ShowAssessmentCoordinateSystemAxisX = value;
                    this.objFigureDrawer.CoordinateSystem.ShowAssessmentCoordinateSystem = this.blnShowAssessmentCoordinateSystem;
                    this.objFigureDrawer.CoordinateSystem.ShowAssessmentCoordinateSystemAxisY = this.blnShowAssessmentCoordinateSystemAxisY;
                    this.objFigureDrawer.CoordinateSystem.ShowAssessmentCoordinateSystemAxisZ = this.blnShowAssessmentCoordinateSystemAxisZ;
                }

                // The assessment visibility method gets all four current flags, with the new X
                // value in place.
                SetAssessmentCoordinateSystemVisibility(this.blnShowAssessmentCoordinateSystem, value, this.blnShowAssessmentCoordinateSystemAxisY, this.blnShowAssessmentCoordinateSystemAxisZ);
            }
        }

        /// <summary>
        /// Same resynchronisation for the assessment Y axis.
        /// </summary>
        public bool ShowAssessmentCoordinateSystemAxisY
        {
            get
            {
                return this.blnShowAssessmentCoordinateSystemAxisY;
            }
            set
            {
                this.blnShowAssessmentCoordinateSystemAxisY = value;

                if (this.objFigureDrawer != null)
                {
                    this.objFigureDrawer.CoordinateSystem.ShowAssessmentCoordinateSystemAxisY = value;
                    this.objFigureDrawer.CoordinateSystem.ShowAssessmentCoordinateSystem = this.blnShowAssessmentCoordinateSystem;
                    this.objFigureDrawer.CoordinateSystem.ShowAssessmentCoordinateSystemAxisX = this.blnShowAssessmentCoordinateSystemAxisX;
                    this.objFigureDrawer.CoordinateSystem.ShowAssessmentCoordinateSystemAxisZ = this.blnShowAssessmentCoordinateSystemAxisZ;                    
                }

                SetAssessmentCoordinateSystemVisibility(this.blnShowAssessmentCoordinateSystem, this.blnShowAssessmentCoordinateSystemAxisX, value, this.blnShowAssessmentCoordinateSystemAxisZ);
            }
        }

        /// <summary>
        /// Same resynchronisation for the assessment Z axis.
        /// </summary>
        public bool ShowAssessmentCoordinateSystemAxisZ
        {
            get
            {
                return this.blnShowAssessmentCoordinateSystemAxisZ;
            }
            set
            {
                this.blnShowAssessmentCoordinateSystemAxisZ = value;

                if (this.objFigureDrawer != null)
                {
                    this.objFigureDrawer.CoordinateSystem.ShowAssessmentCoordinateSystemAxisZ = value;
                    this.objFigureDrawer.CoordinateSystem.ShowAssessmentCoordinateSystem = this.blnShowAssessmentCoordinateSystem;
                    this.objFigureDrawer.CoordinateSystem.ShowAssessmentCoordinateSystemAxisX = this.blnShowAssessmentCoordinateSystemAxisX;
                    this.objFigureDrawer.CoordinateSystem.ShowAssessmentCoordinateSystemAxisY = this.blnShowAssessmentCoordinateSystemAxisY;
                }

                SetAssessmentCoordinateSystemVisibility(this.blnShowAssessmentCoordinateSystem, this.blnShowAssessmentCoordinateSystemAxisX, this.blnShowAssessmentCoordinateSystemAxisY, value);
            }
        }

        public bool ShowGridLines
        {
            get
            {
                return this.blnShowGridLines;
            }
            set
            {
                //Wp2254, ShowGridLines nicht aktiv implementiert
                this.blnShowGridLines = false;
                SetGridLineVisibility(value);
            }
        }

        /// <summary>
        /// Stores the flag and applies it to the grid-line labels straight away, whether or not a
        /// drawer exists.
        /// </summary>
        public bool ShowGridLineLabels
        {
            get
            {
                return this.blnShowGridLineLabels;
            }
            set
            {
                this.blnShowGridLineLabels = value;
                SetGridLineLabelsVisibility(value);
            }
        }

        /// <summary>
        /// Any change calls the parameterless Refresh, so the axis placement takes effect at once.
        /// </summary>
        public bool DrawAxisXOnBottom
        {
          get
          {
            return this.blnDrawAxisXOnBottom;
          }
          set
          {
            this.blnDrawAxisXOnBottom = value;
            Refresh();  
          }
        }

        /// <summary>
        /// Setting true calls ShowAlignmentHelpElements and false calls HideAlignmentHelpElements.
        /// Assigning the same value again still runs the matching call.
        /// </summary>
        public bool IsAlignmentHelpOn
        {
            get { return blnIsAlignmentHelpOn; }
            set 
            {
                blnIsAlignmentHelpOn = value;
                if (value) 
                {
                    ShowAlignmentHelpElements();
                } else 
                {
                    HideAlignmentHelpElements();
                }
            }
        }

        /// <summary>
        /// Master label switch. These four label setters write to CoordinateSystem.Scala rather
        /// than to CoordinateSystem itself, again copying every sibling flag.
        /// </summary>
        public bool ShowAxisLabels
        {
            get
            {
                return this.blnShowAxisLabels;
            }
            set
            {
                this.blnShowAxisLabels = value;

                if (this.objFigureDrawer != null)
                {
                    this.objFigureDrawer.CoordinateSystem.Scala.ShowScalaLabel = value;
                    this.objFigureDrawer.CoordinateSystem.Scala.ShowScalaXLabel = this.blnShowAxisXLabels;
                    this.objFigureDrawer.CoordinateSystem.Scala.ShowScalaYLabel = this.blnShowAxisYLabels;
                    this.objFigureDrawer.CoordinateSystem.Scala.ShowScalaZLabel = this.blnShowAxisZLabels;
                }

                // Visibility is applied from the stored per-axis flags together with the new
                // master value.
                SetAxisLabelVisibility(value, this.blnShowAxisXLabels, this.blnShowAxisYLabels, this.blnShowAxisZLabels);
            }
        }

        /// <summary>
        /// The X label flag is written first; the master, Y and Z label flags are then copied from
        /// their fields so the scale matches this control.
        /// </summary>
        public bool ShowAxisXLabels
        {
            get
            {
                return this.blnShowAxisXLabels;
            }
            set
            {
                this.blnShowAxisXLabels = value;

                if (this.objFigureDrawer != null)
                {                    
                    this.objFigureDrawer.CoordinateSystem.Scala.ShowScalaXLabel = value;
                    this.objFigureDrawer.CoordinateSystem.Scala.ShowScalaLabel = this.blnShowAxisLabels;
                    this.objFigureDrawer.CoordinateSystem.Scala.ShowScalaYLabel = this.blnShowAxisYLabels;
                    this.objFigureDrawer.CoordinateSystem.Scala.ShowScalaZLabel = this.blnShowAxisZLabels;
                }

                SetAxisLabelVisibility(this.blnShowAxisLabels, value, this.blnShowAxisYLabels, this.blnShowAxisZLabels);
            }
        }

        /// <summary>
        /// Same pattern for the Y axis labels.
        /// </summary>
        public bool ShowAxisYLabels
        {
            get
            {
                return this.blnShowAxisYLabels;
            }
            set
            {
                this.blnShowAxisYLabels = value;

                if (this.objFigureDrawer != null)
                {                
                    this.objFigureDrawer.CoordinateSystem.Scala.ShowScalaYLabel = value;
                    this.objFigureDrawer.CoordinateSystem.Scala.ShowScalaLabel = this.blnShowAxisLabels;
                    this.objFigureDrawer.CoordinateSystem.Scala.ShowScalaXLabel = this.blnShowAxisXLabels;
                    this.objFigureDrawer.CoordinateSystem.Scala.ShowScalaZLabel = this.blnShowAxisZLabels;
                }

                SetAxisLabelVisibility(this.blnShowAxisLabels, this.blnShowAxisXLabels, value, this.blnShowAxisZLabels);
            }
        }

        /// <summary>
        /// Same pattern for the Z axis labels.
        /// </summary>
        public bool ShowAxisZLabels
        {
            get
            {
                return this.blnShowAxisZLabels;
            }
            set
            {
                this.blnShowAxisZLabels = value;

                if (this.objFigureDrawer != null)
                {
                    this.objFigureDrawer.CoordinateSystem.Scala.ShowScalaZLabel = value;
                    this.objFigureDrawer.CoordinateSystem.Scala.ShowScalaLabel = this.blnShowAxisLabels;
                    this.objFigureDrawer.CoordinateSystem.Scala.ShowScalaXLabel = this.blnShowAxisXLabels;
                    this.objFigureDrawer.CoordinateSystem.Scala.ShowScalaYLabel = this.blnShowAxisYLabels;                    
                }

                SetAxisLabelVisibility(this.blnShowAxisLabels, this.blnShowAxisXLabels, this.blnShowAxisYLabels, value);
            }
        }

        /// <summary>
        /// Assessment label master switch. It fills the Scala's assessment label flags from the
        /// stored per-axis values.
        /// </summary>
        public bool ShowAssessmentAxisLabels
        {
            get
            {
                return this.blnShowAssessmentAxisLabels;
            }
            set
            {
                this.blnShowAssessmentAxisLabels = value;

                if (this.objFigureDrawer != null)
                {
                    this.objFigureDrawer.CoordinateSystem.Scala.ShowAssessmentScalaLabel = value;
                    this.objFigureDrawer.CoordinateSystem.Scala.ShowAssessmentScalaXLabel = this.blnShowAssessmentAxisXLabels;
                    this.objFigureDrawer.CoordinateSystem.Scala.ShowAssessmentScalaYLabel = this.blnShowAssessmentAxisYLabels;
                    this.objFigureDrawer.CoordinateSystem.Scala.ShowAssessmentScalaZLabel = this.blnShowAssessmentAxisZLabels;
                }

                SetAssessmentAxisLabelVisibility(value, this.blnShowAssessmentAxisXLabels, this.blnShowAssessmentAxisYLabels, this.blnShowAssessmentAxisZLabels);
            }
        }

        /// <summary>
        /// Stores the assessment X label flag and rewrites the other three assessment label flags
        /// on the Scala from their fields.
        /// </summary>
        public bool ShowAssessmentAxisXLabels
        {
            get
            {
                return this.blnShowAssessmentAxisXLabels;
            }
            set
            {
                this.blnShowAssessmentAxisXLabels = value;

                if (this.objFigureDrawer != null)
                {
                    this.objFigureDrawer.CoordinateSystem.Scala.ShowAssessmentScalaXLabel = value;
                    this.objFigureDrawer.CoordinateSystem.Scala.ShowAssessmentScalaLabel = this.blnShowAssessmentAxisLabels;
                    this.objFigureDrawer.CoordinateSystem.Scala.ShowAssessmentScalaYLabel = this.blnShowAssessmentAxisYLabels;
                    this.objFigureDrawer.CoordinateSystem.Scala.ShowAssessmentScalaZLabel = this.blnShowAssessmentAxisZLabels;
                }

                SetAssessmentAxisLabelVisibility(this.blnShowAssessmentAxisLabels, value, this.blnShowAssessmentAxisYLabels, this.blnShowAssessmentAxisZLabels);
            }
        }

        /// <summary>
        /// Same pattern for the assessment Y axis labels.
        /// </summary>
        public bool ShowAssessmentAxisYLabels
        {
            get
            {
                return this.blnShowAssessmentAxisYLabels;
            }
            set
            {
                this.blnShowAssessmentAxisYLabels = value;

                if (this.objFigureDrawer != null)
                {
                    this.objFigureDrawer.CoordinateSystem.Scala.ShowAssessmentScalaYLabel = value;
                    this.objFigureDrawer.CoordinateSystem.Scala.ShowAssessmentScalaLabel = this.blnShowAssessmentAxisLabels;
                    this.objFigureDrawer.CoordinateSystem.Scala.ShowAssessmentScalaXLabel = this.blnShowAssessmentAxisXLabels;
                    this.objFigureDrawer.CoordinateSystem.Scala.ShowAssessmentScalaZLabel = this.blnShowAssessmentAxisZLabels;
                }

                SetAssessmentAxisLabelVisibility(this.blnShowAssessmentAxisLabels, this.blnShowAssessmentAxisXLabels, value, this.blnShowAssessmentAxisZLabels);
            }
        }

        /// <summary>
        /// Same pattern for the assessment Z axis labels.
        /// </summary>
        public bool ShowAssessmentAxisZLabels
        {
            get
            {
                return this.blnShowAssessmentAxisZLabels;
            }
            set
            {
                this.blnShowAssessmentAxisZLabels = value;

                if (this.objFigureDrawer != null)
                {
                    this.objFigureDrawer.CoordinateSystem.Scala.ShowAssessmentScalaZLabel = value;
                    this.objFigureDrawer.CoordinateSystem.Scala.ShowAssessmentScalaLabel = this.blnShowAssessmentAxisLabels;
                    this.objFigureDrawer.CoordinateSystem.Scala.ShowAssessmentScalaXLabel = this.blnShowAssessmentAxisXLabels;
                    this.objFigureDrawer.CoordinateSystem.Scala.ShowAssessmentScalaYLabel = this.blnShowAssessmentAxisYLabels;                    
                }

                SetAssessmentAxisLabelVisibility(this.blnShowAssessmentAxisLabels, this.blnShowAssessmentAxisXLabels, this.blnShowAssessmentAxisYLabels, value);
            }
        }

        /// <summary>
        /// Reads and writes the viewport's own Orthographic flag, not blnIsOrtographic. After each
        /// change SetDepthOffset is called so the depth offset fits the new projection.
        /// </summary>
        public bool IsOrtographicCamera
        {
            get
            {
                return hvpFigure.Orthographic;
            }
            set
            {
                hvpFigure.Orthographic = value;
                SetDepthOffset();
            }
        }

        /// <summary>
        /// Each assignment triggers Refresh with both flags false, even when the value has not
        /// changed.
        /// </summary>
        public bool IsAutomaticAssessmentScaling
        {
            get
            {
                return blnIsAutomaticAssessmentScaling;
            }
            set
            {
                blnIsAutomaticAssessmentScaling = value;                
                Refresh(false, false);
            }
        }

        /// <summary>
        /// Stores the flag only; no redraw is triggered here.
        /// </summary>
        public bool DrawNotMeasuredFigur
        {
            get
            {
                return blnDrawNotMeasuredFigure;
            }
            set
            {
                blnDrawNotMeasuredFigure = value;
            }
        }
        /// <summary>
        /// Write-only. The flag is stored and, if a drawer exists, it switches the absolute
        /// assessment display at once.
        /// </summary>
        public bool ShowAbsoluteAssessment
        {
            set
            {
                this.blnShowAbsoluteAssessment = value;
                if (this.objFigureDrawer == null)
                {
                    return;
                }
                if (value)
                {
                    this.objFigureDrawer.ShowAbsoluteAssessment();
                }
                else
                {
                    this.objFigureDrawer.HideAbsoluteAssessment();
                }
            }
        }

        /// <summary>
        /// Feeds the drawer's MaxAssessmentValue in SetFigure's update branch. Assigning it
        /// refreshes with both flags false.
        /// </summary>
        public double MaxDefaultAssessmentScaling
        {
            get
            {
                return dblMaxDefaultAssessmentValue;
            }
            set
            {
                dblMaxDefaultAssessmentValue = value;                
                Refresh(false, false);
            }
        }

        /// <summary>
        /// Write-only. Every assignment stores the value and calls Refresh(false, false).
        /// </summary>
        public double ScaleFactorMultiplicator
        {
            set
            {
                dblScaleFactorMultiplicator = value;
                Refresh(false, false);
            }
        }

        /// <summary>
        /// The new value is stored and then applied at once through SetMeasurementValuesVisibility.
        /// </summary>
        public enmMeasurementValueVisibility MeasurementValuesVisibility
        {
            get
            {
                return measurementValuesVisibility;
            }
            set
            {
                measurementValuesVisibility = value;
                SetMeasurementValuesVisibility(measurementValuesVisibility);
            }
        }

        /// <summary>
        /// Works directly on the viewport's current camera. Setting Position does not change its
        /// LookDirection, so the camera keeps facing the same way from the new point.
        /// </summary>
        public Point3D CameraPosition
        {
            get
            {
                return hvpFigure.Camera.Position;
            }
            set
            {
                hvpFigure.Camera.Position = value;
            }
        }

        /// <summary>
        /// ViewMode and the pitch, roll and yaw flags below are stored only; setting them triggers
        /// no redraw here.
        /// </summary>
        public enmViewMode3D ViewMode
        {
            get { return viewMode; }
            set { viewMode = value; }
        }

        public bool DrawPitch
        {
            get { return blnDrawPitch; }
            set { blnDrawPitch = value; }
        }

        public bool DrawRoll
        {
            get { return blnDrawRoll; }
            set { blnDrawRoll = value; }
        }

        public bool DrawYaw
        {
            get { return blnDrawYaw; }
            set { blnDrawYaw = value; }
        }

        /// <summary>
        /// Title and SubTitle pass straight through to the viewport, with no copy held by this
        /// control.
        /// </summary>
        public string Title
        {
            get { return hvpFigure.Title; }
            set { hvpFigure.Title = value; }
        }

        public string SubTitle
        {
            get { return hvpFigure.SubTitle; }
            set { hvpFigure.SubTitle = value; }
        }

        /// <summary>
        /// A star height lets grid row 2 share the free space, and a height of 0 collapses it. Only
        /// the row height changes here; the Visibility of hvpFigureSpecial is left as it is.
        /// </summary>
        public bool AlternateView 
        {
            get { return blnAlternateView; }
            set 
            { 
                blnAlternateView = value;

                if (blnAlternateView)
                {                    
                    grdFigureLayout3D.RowDefinitions[2].Height = new System.Windows.GridLength(1, GridUnitType.Star);
                }
                else
                {                    
                    grdFigureLayout3D.RowDefinitions[2].Height = new System.Windows.GridLength(0);
                }
            }
        }

        /// <summary>
        /// The getter returns the live list rather than a copy, so callers that add to or clear it
        /// change this control's selection directly. The setter replaces the reference as given,
        /// and that includes null.
        /// </summary>
        public List<CPoint3DEx> SelectedPoints
        {
            get { return lstSelectedPoints; }
            set { lstSelectedPoints = value; }
        }

        /// <summary>
        /// Live list of selected ellipsoid visuals; the same reference rules as SelectedPoints
        /// apply.
        /// </summary>
        public List<EllipsoidVisual3D> LastSelectedPoints
        {
            get { return lstLastSelectedPoints; }
            set { lstLastSelectedPoints = value; }
        }

        public bool IsManualFitSelected
        {
            get { return blnIsManualFitSelected; }
            set { blnIsManualFitSelected = value; }
        }

        public bool SelectPoints
        {
            get { return blnSelectPoints; }
            set { blnSelectPoints = value; }
        }

        /// <summary>
        /// Second live list of ellipsoid visuals, exposed and replaced in the same way.
        /// </summary>
        public List<EllipsoidVisual3D> TempLastSelectedPoints
        {
            get { return lstTempLastSelectedPoints; }
            set { lstTempLastSelectedPoints = value; }
        }

        /// <summary>
        /// Live list of selected lines; the setter swaps in the caller's list.
        /// </summary>
        public List<CLine> SelectedLines
        {
            get { return lstSelectedLines; }
            set { lstSelectedLines = value; }
        }
        /// <summary>
        /// Both point-list properties hand out and replace the underlying lists of name and point
        /// pairs as they are.
        /// </summary>
        public List<KeyValuePair<string,Point3D>> FigurePoints
        {
            get { return lstFigurePoints; }
            set { lstFigurePoints = value; }
        }
        public List<KeyValuePair<string, Point3D>> ImportedFigurePoints
        {
            get { return lstImportedFigurePoints; }
            set { lstImportedFigurePoints = value; }
        }

        /// <summary>
        /// Lists of billboard text visuals, exposed by reference like the selection lists above.
        /// </summary>
        public List<BillboardTextVisual3DEx> SelectedTextVisuals
        {
            get { return lstSelectedTextVisuals; }
            set { lstSelectedTextVisuals = value; }
        }

        public List<BillboardTextVisual3DEx> HiddenTextVisuals
        {
            get { return lstHiddenTextVisuals; }
            set { lstHiddenTextVisuals = value; }
        }

        /// <summary>
        /// Sweep, ShowMeasurement, ShowSineFit and ShowWobble are plain holders; none of their
        /// setters redraws or touches the drawer.
        /// </summary>
        public bool Sweep
        {
            get{ return blnSweep;}
            set{ blnSweep = value;}
        }

        public bool ShowMeasurement
        {
            get { return blnShowMeasurement; }
            set { blnShowMeasurement = value; }
        }

        public bool ShowSineFit
        {
            get{ return blnShowSineFit;}
            set{ blnShowSineFit = value;}
        }

        public bool ShowWobble
        {
            get { return blnShowWobble; }
            set { blnShowWobble = value; }
        }


        /// <summary>
        /// Starts at 0.0 and is stored as given; nothing here checks its range.
        /// </summary>
        public double MaxWobble
        {
            get{ return dblMaxWobble;}
            set{ dblMaxWobble = value;}
        }

        /// <summary>
        /// Starts at 0.0 and, like MaxWobble, is stored without checks or a redraw.
        /// </summary>
        public double SineOffset
        {
            get { return dblSineOffset; }
            set { dblSineOffset = value; }
        }

        /// <summary>
        /// Live list of deviation points; the setter replaces the reference.
        /// </summary>
        public List<CPoint3DEx> DeviationPoints
        {
            get { return lstDeviationPoints; }
            set { lstDeviationPoints = value; }
        }

        /// <summary>
        /// Starts true and is stored as given; setting it triggers no drawing here.
        /// </summary>
        public bool CanDrawSineFit
        {
            get { return blnCanDrawSineFit; }
            set { blnCanDrawSineFit = value; }
        }
    }
}
