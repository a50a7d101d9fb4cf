/*
 * Builds and refreshes the WPF/HelixToolkit 3D scene for a measured CFigure: it computes the
 * object, figure, assessment and view extents, a scale factor that stretches measured heights to
 * the figure's size, and font heights for labels. The constructor runs these calculations in a
 * fixed order, because each step reads the points the previous one filled, and then creates the
 * coordinate system from the finished extents. CreateFigure clears every output visual and picks a
 * drawing routine by the figure's 3D view mode. UpdateFigure reruns the same calculations and
 * moves the existing line points, ellipsoid markers, value labels and falling lines in place,
 * without rebuilding the scene.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Media.Media3D;
using HelixToolkit.Wpf;
using Calsaria.Mts.Devices;

namespace Calsaria.Mts.Measurement
{
    public partial class CFigureDrawer3D
    {
        #region Fields and properties

        #region Fields

        // descendant models
        private LinesVisual3D lvFigureFramework = new LinesVisual3D();

        // Models to create
        private ModelVisual3D mvFigure = new ModelVisual3D();
        /// <summary>
        /// Falling lines from points to their base; the constructor sets the thickness and colour,
        /// and UpdateFigure moves the second point of each point's own falling line.
        /// </summary>
        private LinesVisual3D lvFallingLines = new LinesVisual3D();
        private ModelVisual3D mvAlignmentHelpElements = new ModelVisual3D();
        private ModelVisual3D mvFigureObject = new ModelVisual3D();

        /// <summary>
        /// Billboard labels collected during drawing; CreateFigure empties the list at the start of
        /// each call, so callers must read it after drawing.
        /// </summary>
        private List<BillboardTextVisual3D> lstBillboardTextVisuals = new List<BillboardTextVisual3D>();

        // Local variables
        private CFigure fig;

        /// <summary>
        /// Multiplier from measured height units to scene units, recomputed by InitMinMaxPositions;
        /// every ToPoint3D call in this class is scaled by it.
        /// </summary>
        private double dblAssessmentFactor = 1.0;
        /// <summary>
        /// Font height for point-value labels, derived in the constructor from the view's maximum X
        /// and Z.
        /// </summary>
        private double dblFontHeightValues = 0.01;
        /// <summary>
        /// Font height for general text; stays at this default when SetFontHeight finds all three
        /// view extents zero.
        /// </summary>
        private double dblFontHeight = 0.01;
        /// <summary>
        /// Replaces the maximum assessment height on every axis with a non-zero spread, but only
        /// when automatic scaling is off.
        /// </summary>
        private double dblMaxAssessmentValue = 0.00001;
        /// <summary>
        /// Divisor in the assessment factor, used only when automatic scaling is off; otherwise the
        /// figure's own multiplier is used.
        /// </summary>
        private double dblScaleFactorMultiplicator = 1;

        /// <summary>
        /// Chooses between the measured maximum height and dblMaxAssessmentValue, and between the
        /// figure's and this class's scale multiplier.
        /// </summary>
        private bool blnIsAutomaticAssessmentScaling = true;
        private bool blnDrawFallingLines = true;
        private bool blnDrawPointValues = true;
        private bool blnDrawFigureFramework = true;
        private bool blnIsRotationEnabled = true;
        private bool blnIsAmbientLightNeeded = true;

        // Lokal Points
        private CPoint3D ptMaxPosition = new CPoint3D();

        /// <summary>
        /// Lower view corner: the object corner minus margins, moved by the scaled minimum height
        /// on each axis.
        /// </summary>
        private CPoint3D ptMinPosition = new CPoint3D();
        private CPoint3D ptMaxFigurePosition = new CPoint3D();
        private CPoint3D ptMinFigurePosition = new CPoint3D();
        private CPoint3D ptMaxObjectPosition = new CPoint3D();
        private CPoint3D ptMinObjectPosition = new CPoint3D();
        private CPoint3D ptMaxHeight = new CPoint3D();
        private CPoint3D ptMinHeight = new CPoint3D();

        private CCoordinateSystem objCoordinateSystem;
        private Vector3D? vctCameraDirection;

        private Vector3D? vctUpDirection;

        /// <summary>
        /// Scene points of the highest measured Z heights (and, below, the chosen lowest ones),
        /// filled by InitMinMaxPositions for marking peaks and valleys on straight-line figures.
        /// </summary>
        private List<Point3D> lstMaxHeightPoints = new List<Point3D>();
        private List<Point3D> lstMinHeightPoints = new List<Point3D>();

        private CFigure figPitchAndRollLineTwist;
        private List<KeyValuePair<string, Point3D>> lstFigurePoints = new List<KeyValuePair<string, Point3D>>();

        private string strRotateTransform = "";
        private bool blnDrawNotMeasuredFigure;

        /// <summary>
        /// Figures whose measured points were gathered for peak and valley search, in the order
        /// main, without-reference, only-reference.
        /// </summary>
        private List<CFigure> lstAllFigures = new List<CFigure>();

        private bool blnSetCameraPosition;
        private bool blnZoom;
        private bool blnCanDrawSineFit = true;

        /// <summary>
        /// Summed in the constructor: fig.StepCountTotal once for a reference result, plus once
        /// more for each sub-figure that is present.
        /// </summary>
        private int intTotalSteps; // working around a strange error. fig.AllSteps.Count returns two times the stepcount. fig.StepCountTotal returns the original value!

        //Penalisation v2
        private bool blnSweep = false;

        private bool blnShowMeasurement = true;
        private bool blnShowSineFit = true;
        private bool blnShowWobble = true;

        //drawing DeviationVisuals2
        private List<CPoint3DEx> lstDeviationPoints = new List<CPoint3DEx>();

        /// <summary>
        /// Reset to false at the start of each CreateFigure call.
        /// </summary>
        private bool blnDrawDashedLine;

        #endregion Fields and properties

        #region Properties

        /// <summary>
        /// Assigning a new figure does not recompute extents by itself; UpdateFigure does this
        /// through InitMinMax.
        /// </summary>
        public CFigure Figure
        {
            get => fig;

            set => fig = value;
        }

        public CFigure FigurePitchAndRollLineTwist => figPitchAndRollLineTwist;

        public CCoordinateSystem CoordinateSystem
        {
            get => objCoordinateSystem;

            set => objCoordinateSystem = value;
        }

        public ModelVisual3D FigureModel3D => mvFigure;

        public LinesVisual3D FallingLines => lvFallingLines;

        public ModelVisual3D AlignmentHelpElements => mvAlignmentHelpElements;

        public ModelVisual3D FigureObject => mvFigureObject;

        public Vector3D? CameraDirection => vctCameraDirection;

        public Vector3D? UpDirection => vctUpDirection;

        /// <summary>
        /// InitMinMaxPositions writes the X, Y and Z of whatever object is stored here, so a point
        /// set through this property is overwritten on the next recalculation.
        /// </summary>
        public CPoint3D MaxPosition
        {
            get => ptMaxPosition;

            set => ptMaxPosition = value;
        }

        public CPoint3D MinPosition
        {
            get => ptMinPosition;

            set => ptMinPosition = value;
        }

        public CPoint3D MaxFigurePosition
        {
            get => ptMaxFigurePosition;

            set => ptMaxFigurePosition = value;
        }

        public CPoint3D MinFigurePosition
        {
            get => ptMinFigurePosition;

            set => ptMinFigurePosition = value;
        }

        public CPoint3D MaxObjectPosition
        {
            get => ptMaxObjectPosition;

            set => ptMaxObjectPosition = value;
        }

        public CPoint3D MinObjectPosition
        {
            get => ptMinObjectPosition;

            set => ptMinObjectPosition = value;
        }

        /// <summary>
        /// InitMinMaxHeights replaces this reference with the helper's result on every
        /// recalculation, so a value set here lasts only until then.
        /// </summary>
        public CPoint3D MaxHeight
        {
            get => ptMaxHeight;

            set => ptMaxHeight = value;
        }

        public CPoint3D MinHeight
        {
            get => ptMinHeight;

            set => ptMinHeight = value;
        }

        public List<BillboardTextVisual3D> BillBoardVisuals => lstBillboardTextVisuals;

        /// <summary>
        /// Font height computed by SetFontHeight.
        /// </summary>
        public double FontHight => dblFontHeight;

        public double AssessmentFactor => dblAssessmentFactor;

        // Die Property gibt an, dass alle nicht gemessenen Datenpunkte auch noch gezeichnet werden sollen

        public bool DrawNotMeasuredFigure { get => blnDrawNotMeasuredFigure; set => blnDrawNotMeasuredFigure = value; }

        public bool IsAutomaticAssessmentScaling { get => blnIsAutomaticAssessmentScaling; set => blnIsAutomaticAssessmentScaling = value; }

        public bool SetCameraPosition { get => blnSetCameraPosition; set => blnSetCameraPosition = value; }

        public bool Zoom { get => blnZoom; set => blnZoom = value; }

        public bool IsRotationEnabled => blnIsRotationEnabled;

        public bool IsAmbientLightNeeded => blnIsAmbientLightNeeded;

        /// <summary>
        /// Read only when automatic scaling is off; a change takes effect at the next InitMinMax,
        /// which UpdateFigure runs.
        /// </summary>
        public double MaxAssessmentValue { get => dblMaxAssessmentValue; set => dblMaxAssessmentValue = value; }

        /// <summary>
        /// Write-only; used as the divisor of the assessment factor when automatic scaling is off,
        /// from the next recalculation on.
        /// </summary>
        public double ScaleFactorMultiplicator { set => dblScaleFactorMultiplicator = value; }

        public List<KeyValuePair<string, Point3D>> FigurePoints => lstFigurePoints;

        //Penalisation v2
        public bool Sweep { get => blnSweep; set => blnSweep = value; }

        public bool ShowMeasurement { get => blnShowMeasurement; set => blnShowMeasurement = value; }

        public bool ShowSineFit { get => blnShowSineFit; set => blnShowSineFit = value; }

        public bool ShowWobble { get => blnShowWobble; set => blnShowWobble = value; }

        public double MaxWobble { get => dblMaxWobble; set => dblMaxWobble = value; }
        public double SineOffset { get => dblSineOffset; set => dblSineOffset = value; }

        //drawing DeviationVisuals2
        public List<CPoint3DEx> DeviationPoints { get => lstDeviationPoints; set => lstDeviationPoints = value; }

        /// <summary>
        /// Flag that callers can read and set; nothing in the code shown here reads it.
        /// </summary>
        public bool CanDrawSineFit { get => blnCanDrawSineFit; set => blnCanDrawSineFit = value; }
        private double dblMaxWobble;
        private double dblSineOffset;
        CMeasurementDevice mdX;
        CMeasurementDevice mdY;
        #endregion Properties
        #endregion Fields and properties

        #region Constructors
        /**************************************************************************************/

        /// <summary>
        /// Initializes a new instance of the <see cref="CFigureDrawer3D"/> class.
        /// </summary>
        /// <param name="fig">The fig.</param>
        /// <param name="blnIsAutomaticAssessmentScaling">if set to <c>true</c> [BLN is automatic assessment scaling].</param>
        /// <param name="dblMaxAssessmentValue">The DBL maximum assessment value.</param>
        /// <param name="dblScaleFactorMultiplicator">The DBL scale factor multiplicator.</param>

        /**************************************************************************************/

        public CFigureDrawer3D(CFigure fig, bool blnIsAutomaticAssessmentScaling, double dblMaxAssessmentValue, double dblScaleFactorMultiplicator)
        {
            // Store the arguments before the Init calls, because InitMinMaxHeights and
            // InitMinMaxPositions read the scaling flag, the maximum value and the multiplier.
            this.fig = fig;
            this.blnIsAutomaticAssessmentScaling = blnIsAutomaticAssessmentScaling;
            this.dblMaxAssessmentValue = dblMaxAssessmentValue;
            this.dblScaleFactorMultiplicator = dblScaleFactorMultiplicator;

            // The step total counts fig.StepCountTotal once for each part being drawn: e.g. a
            // reference result with both sub-figures gives 3 × StepCountTotal, and without a
            // reference result it starts from 0.
            if (fig.ShowResultWithReference)
            {
                intTotalSteps = fig.StepCountTotal;
            }
            if (fig.WithoutRefFigure != null)
            {
                intTotalSteps += fig.StepCountTotal;
            }
            if (fig.OnlyRefFigure != null)
            {
                intTotalSteps += fig.StepCountTotal;
            }

            // Order matters: object and figure extents first, then heights, then view extents,
            // which read both, then the font height, which reads the view extents.
            InitializeUnits();
            InitMinMaxObjectPositions();        // Min and Max Position of the measurement object
            InitMinMaxFigurePositions();        // Min and max figure positions (measured points)
            InitMinMaxHeights();                // the maximium and minimum assessment height
            InitMinMaxPositions();              // Min and Max View Position
            SetFontHeight();                    // Calculate the biggest value, to define the text's font size
            // Example: a maximum view X of 1200 and Z of 400 give a label font height of (1200 +
            // 400) / 100 = 16.
            dblFontHeightValues = (ptMaxPosition.X + ptMaxPosition.Z) / 100;            	// Calculate the biggest value, to define the point values' text's font size

            // Erzeuge die Koordinatensysteme
            objCoordinateSystem = new CCoordinateSystem(fig, this);     // Measure object

            lvFallingLines.Thickness = 0.5;
            lvFallingLines.Color = System.Windows.Media.Colors.DarkGray;

            lvFigureFramework.Thickness = 0.75;
            lvFigureFramework.Color = System.Windows.Media.Colors.SlateGray;
        }

        private void InitializeUnits()
        {
        }

        /**************************************************************************************/

        /// <summary>
        /// Converts an Image to a BitmapImage.
        /// </summary>
        /// <param name="img">the image to convert.</param>
        /// <returns>the image as a BitmapImage</returns>

        /**************************************************************************************/

        public static System.Windows.Media.Imaging.BitmapImage ImageToBitmapImage(Image img)
        {
            // A null image gives a null bitmap instead of an exception.
            if (img == null)
            {
                return null;
            }
            var bi = new System.Windows.Media.Imaging.BitmapImage();
            var ms = new MemoryStream();
            // The image is encoded as PNG into memory and read from the start by the BitmapImage.
            img.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
            ms.Position = 0;
            bi.BeginInit();
            // OnLoad makes the bitmap decode the whole stream during EndInit, which is why the
            // stream can be closed and disposed right after.
            bi.CacheOption = System.Windows.Media.Imaging.BitmapCacheOption.OnLoad;
            bi.UriSource = null;
            bi.StreamSource = ms;
            bi.EndInit();
            ms.Close();
            ms.Dispose();
            ms = null;
            return bi;
        }

        #endregion Constructors

        #region Methods
        #region Calculation methods

        /// <summary>
        /// Object extents are the figure bounds widened by the per-side margins: Length goes with X
        /// and left/right, Width with Y and front/back, Height with Z and top/bottom.
        /// </summary>
        private void InitMinMaxObjectPositions()
        {
            // Max werden mit Size plus Margin erweitert
            ptMaxObjectPosition.X = fig.FigureBounds.Location.X + fig.FigureBounds.Size.Length + fig.Margin.Right;
            ptMaxObjectPosition.Y = fig.FigureBounds.Location.Y + fig.FigureBounds.Size.Width + fig.Margin.Back;
            ptMaxObjectPosition.Z = fig.FigureBounds.Location.Z + fig.FigureBounds.Size.Height + fig.Margin.Top;
            // Min werden entsprechend um Margin reduziert
            ptMinObjectPosition.X = fig.FigureBounds.Location.X - fig.Margin.Left;
            ptMinObjectPosition.Y = fig.FigureBounds.Location.Y - fig.Margin.Front;
            ptMinObjectPosition.Z = fig.FigureBounds.Location.Z - fig.Margin.Bottom;
        }

        /// <summary>
        /// Figure extents are the plain bounds with no margins, i.e. the area covered by measured
        /// points.
        /// </summary>
        private void InitMinMaxFigurePositions()
        {
            ptMaxFigurePosition.X = fig.FigureBounds.Location.X + fig.FigureBounds.Size.Length;
            ptMaxFigurePosition.Y = fig.FigureBounds.Location.Y + fig.FigureBounds.Size.Width;
            ptMaxFigurePosition.Z = fig.FigureBounds.Location.Z + fig.FigureBounds.Size.Height;

            ptMinFigurePosition.X = fig.FigureBounds.Location.X;
            ptMinFigurePosition.Y = fig.FigureBounds.Location.Y;
            ptMinFigurePosition.Z = fig.FigureBounds.Location.Z;
        }

        /// <summary>
        /// Heights are the largest and smallest assessment values per axis, taken from the figure's
        /// helper.
        /// </summary>
        private void InitMinMaxHeights()
        {
            // Calculate the biggest and smalles assessment height
            ptMaxHeight = fig.FigureHelper.GetMaxHeight();
            ptMinHeight = fig.FigureHelper.GetMinHeight();
            // Assessment points
            if (!blnIsAutomaticAssessmentScaling)
            {
                // Example with manual scaling: max (0, 0, 5) and min (0, 0, −2) give spreads 0, 0
                // and 7, so only ptMaxHeight.Z becomes dblMaxAssessmentValue; axes without spread
                // keep their values.
                double dblX = ptMaxHeight.X - ptMinHeight.X;
                double dblY = ptMaxHeight.Y - ptMinHeight.Y;
                double dblZ = ptMaxHeight.Z - ptMinHeight.Z;
                if (dblX != 0)
                {
                    ptMaxHeight.X = dblMaxAssessmentValue;
                }
                if (dblY != 0)
                {
                    ptMaxHeight.Y = dblMaxAssessmentValue;
                }
                if (dblZ != 0)
                {
                    ptMaxHeight.Z = dblMaxAssessmentValue;
                }
            }
        }

        private void InitMinMaxPositions()
        {
            // calculate the needed variables
            double dblSumOfAssessmentHeights = ptMaxHeight.X - ptMinHeight.X + ptMaxHeight.Y - ptMinHeight.Y + ptMaxHeight.Z - ptMinHeight.Z;
            if (dblSumOfAssessmentHeights <= 0)
            {
                dblSumOfAssessmentHeights = 1;
            }
            // Example: Length 1000, Width 500, FigureSize.Height 300, summed spread 0.05,
            // multiplier 1 give (1800 / 0.05) / 3 / 1 = 12000, so a height of 0.05 is drawn 600
            // units long.
            dblAssessmentFactor = ((fig.FigureBounds.Size.Length + fig.FigureBounds.Size.Width + fig.FigureSize.Height) / dblSumOfAssessmentHeights) / 3 / (blnIsAutomaticAssessmentScaling ? fig.ScaleFactorMultiplicator : dblScaleFactorMultiplicator);

            // Max border
            ptMaxPosition.X = ptMaxObjectPosition.X + (enmAssessmentScalaPositionExtension.IsLeft(fig.AssessmentScalaXPosition) ? 0 : ptMaxHeight.X * dblAssessmentFactor);
            ptMaxPosition.Y = ptMaxObjectPosition.Y + (enmAssessmentScalaPositionExtension.IsFront(fig.AssessmentScalaYPosition) ? 0 : ptMaxHeight.Y * dblAssessmentFactor);
            ptMaxPosition.Z = ptMaxObjectPosition.Z + (enmAssessmentScalaPositionExtension.IsBottom(fig.AssessmentScalaZPosition) ? 0 : ptMaxHeight.Z * dblAssessmentFactor);

            // Min border
            ptMinPosition.X = ptMinObjectPosition.X + (ptMinHeight.X * dblAssessmentFactor);
            ptMinPosition.Y = ptMinObjectPosition.Y + (ptMinHeight.Y * dblAssessmentFactor);
            ptMinPosition.Z = ptMinObjectPosition.Z + (ptMinHeight.Z * dblAssessmentFactor);

            // Any exception in this block is caught and ignored; the peak and valley point lists
            // then keep their earlier contents.
            try
            {
                // Calculate the max/min height point for drawing the peaks/valleys on straight lines in the 3D view.
                if (fig.FigureType != enmFigureType.Spindle && fig.FigureType != enmFigureType.RotaryPlate && fig.FigureType != enmFigureType.WorkPlate && fig.BaseFigure != enmBaseFigures.SpindleToRotaryPlate && fig.BaseFigure != enmBaseFigures.SpindleToWorkPlate)
                {
                    lstAllFigures.Clear();
                    List<CPoint3DEx> lstAllMeasuredPoints = new List<CPoint3DEx>();

                    if (fig.ShowResultWithReference)
                    {
                        // Only points whose parent step is measured count; this list is replaced
                        // here and extended by the sub-figures below.
                        lstAllMeasuredPoints = fig.GetAllPoints().Where(p => p.ParentStep.IsMeasured).ToList();
                        lstAllFigures.Add(fig);
                    }

                    if (fig.WithoutRefFigure != null)
                    {
                        lstAllMeasuredPoints.AddRange(fig.WithoutRefFigure.GetAllPoints().Where(p => p.ParentStep.IsMeasured).ToList());
                        lstAllFigures.Add(fig.WithoutRefFigure);
                    }

                    if (fig.OnlyRefFigure != null)
                    {
                        lstAllMeasuredPoints.AddRange(fig.OnlyRefFigure.GetAllPoints().Where(p => p.ParentStep.IsMeasured).ToList());
                        lstAllFigures.Add(fig.OnlyRefFigure);
                    }

                    if (lstAllMeasuredPoints.Count > 0)
                    {
                        // All points sharing the highest Z height are kept, so ties give several
                        // peak markers.
                        List<CPoint3DEx> lstMaxHeightPoints = lstAllMeasuredPoints.FindAll(p => p.Height.Z == lstAllMeasuredPoints.Max(q => q.Height.Z));
                        // Example: heights 3, −2 and 1 give peak 3 and valley 1, the smallest
                        // non-negative value; heights −4 and −1 are all negative, so the valley is
                        // −4.
                        List<CPoint3DEx> lstMinHeightPoints = (lstAllMeasuredPoints.Where(r => r.Height.Z >= 0).Count() == 0) ? //take the smallest value, because all values are negative
                            lstAllMeasuredPoints.FindAll(p => p.Height.Z == lstAllMeasuredPoints.Min(q => q.Height.Z)) : //take the smallest value that is not below zero
                            lstAllMeasuredPoints.FindAll(p => p.Height.Z == lstAllMeasuredPoints.Where(r => r.Height.Z >= 0).Min(q => q.Height.Z));

                        // Converted to scene points along +Z with the factor just computed, so
                        // this must run after dblAssessmentFactor is set.
                        this.lstMaxHeightPoints = lstMaxHeightPoints.Select(p => p.ToPoint3D(this.dblAssessmentFactor, enmMeasurementDirection.PosZ)).ToList();
                        this.lstMinHeightPoints = lstMinHeightPoints.Select(p => p.ToPoint3D(this.dblAssessmentFactor, enmMeasurementDirection.PosZ)).ToList();
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Reruns the constructor's extent calculations in the same order; the font heights are not
        /// recomputed here.
        /// </summary>
        private void InitMinMax()
        {
            InitMinMaxObjectPositions();        // Min and Max Position of the measurement object
            InitMinMaxFigurePositions();        // Min and max figure positions (measured points)
            InitMinMaxHeights();                // the maximium and minimum assessment height
            InitMinMaxPositions();              // Min and Max View Position
        }

        /// <summary>
        /// Counts the view axes with a non-zero extent so flat axes do not shrink the average.
        /// </summary>
        private void SetFontHeight()
        {
            // calculate min view size
            byte bytDivider = 0;
            double dblX = ptMaxPosition.X - ptMinPosition.X;
            double dblY = ptMaxPosition.Y - ptMinPosition.Y;
            double dblZ = ptMaxPosition.Z - ptMinPosition.Z;
            if (dblX != 0)
            {
                bytDivider++;
            }
            if (dblY != 0)
            {
                bytDivider++;
            }
            if (dblZ != 0)
            {
                bytDivider++;
            }

            if (bytDivider > 0)	// every measurement photo occupies one third of the area, no matter the paper size.  Font height should take the size of the third measurement photo
            {
                // Example: extents 1000, 500 and 0 give divider 2 and font height (1500 / 2) ×
                // 0.018 = 13.5; with all extents zero the earlier value stays.
                dblFontHeight = (dblX + dblY + dblZ) / bytDivider * 0.018;
            }
        }

        #endregion Calculation methods

        #region 3D methods

        /**************************************************************************************/

        /// <summary>
        /// Creates a 3DModel.
        /// </summary>

        /**************************************************************************************/

        public ModelVisual3D CreateFigure()
        {
            // Draws with pitch, roll and yaw all turned off.
            return CreateFigure(false, false, false);
        }

        public ModelVisual3D CreateFigure(bool blnDrawPitch, bool blnDrawRoll, bool blnDrawYaw)
        {
            // Sets the layout limit for point-value labels to 200 and saves the configuration on
            // every call.
            Config.MeasurementLayout.MaxPointCountForDrawingPointValues = 200;
            Config.Save();

            // Empties every output container before drawing, so the visuals of a previous call are
            // gone even if the chosen routine fails.
            lstBillboardTextVisuals.Clear();
            lvFallingLines.Points.Clear();
            mvAlignmentHelpElements.Children.Clear();
            mvFigure.Children.Clear();
            mvFigureObject.Children.Clear();
            lvFigureFramework.Points.Clear();
            // Forces a full collection and waits for finalizers after the old visuals are
            // released, before new ones are built.
            System.GC.Collect(2, GCCollectionMode.Forced);
            System.GC.WaitForPendingFinalizers();
            blnDrawDashedLine = false;
            try
            {
                CTrace.TraceStartMethod(blnDrawPitch, blnDrawRoll, blnDrawYaw);

                // The view mode picks the routine; CircleRolledOut and every unlisted mode both
                // use CreateFigure(fig). The finally block ends the trace on every return and on
                // exceptions.
                switch (fig.ViewMode3D)
                {
                    case enmViewMode3D.PitchAndRollBlocks:
                        {
                            return CreatePitchAndRollBlocks(blnDrawPitch, blnDrawRoll, blnDrawYaw);
                        }
                    case enmViewMode3D.PitchAndRollLollipops:
                        {
                            return CreatePitchAndRollLollipop(blnDrawPitch, blnDrawRoll, blnDrawYaw);
                        }
                    case enmViewMode3D.PitchAndRollLineWithTwist:
                        {
                            return CreatePitchAndRollLineTwist();
                        }
                    case enmViewMode3D.CircleRolledOut:
                        {
                            return CreateFigure(fig);
                        }
                    case enmViewMode3D.WobbleRolledOut:
                        {
                            // The figure field is passed by reference, so this routine can replace
                            // the figure the drawer uses.
                            return CreateWobbleRolledOut(ref fig);
                        }
                    default:
                        {
                            return CreateFigure(fig);
                        }
                }
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }

        /**************************************************************************************/

        /// <summary>
        /// Updates the points in the 3dModel when the geometric deviation-value was changed.
        /// </summary>

        /**************************************************************************************/

        public void UpdateFigure()
        {
            // Exceptions are traced and not rethrown, so a failed update can leave the scene
            // partly refreshed.
            try
            {
                CTrace.TraceStartMethod();

                // refresh the main points				    						
                InitializeUnits();
                // Extents and the assessment factor must be current before points are rescaled and
                // the coordinate systems are rebuilt from them.
                InitMinMax();

                objCoordinateSystem.CreateCoordinateSystem();
                objCoordinateSystem.CreateAssessmentCoordinateSystem();

                // Positions that already have a value label during this update; shared by all
                // lines and directions so a point shared by steps is labelled once.
                List<Point3D> lstProcessedTextPoints = new List<Point3D>();

                // Refresh figure and falling line points
                List<CLine> lstLines = fig.Lines.FindAll(l => l.IsVisible);
                // Only visible lines are refreshed; each line's own polyline is emptied and
                // rebuilt from its steps.
                foreach (CLine objLine in lstLines)
                {
                    // We need two inclination directions
                    List<enmMeasurementDirection> lstInclinationDirections = objLine.FirstStep.StepAngles.Select(sa => sa.InclinationDirection).Distinct().ToList();
                    ((ScreenSpaceVisual3D)objLine.UIElement).Points.Clear();

                    foreach (CStep step in objLine.Steps)
                    {
                        // Für jede Bewegungsrichtung kommt ein Teilstück (Linie wird je nach Bewegungsrichtung Pitch oder poll eingefärbt hinzugefügt

                        foreach (enmMeasurementDirection enmInclinationDirection in lstInclinationDirections)
                        {
                            // Each step is drawn once per distinct inclination direction of the
                            // line's first step, with the same factor used to build the scene.
                            Point3D ptPoint1 = step.Point1.ToPoint3D(AssessmentFactor, enmInclinationDirection);
                            Point3D ptPoint2 = step.Point2.ToPoint3D(AssessmentFactor, enmInclinationDirection);
                            // Steps
                            LinesVisual3D lv = (LinesVisual3D)(objLine.InclinationDirectionYaw == enmInclinationDirection ? step.UIElement2 : step.UIElement);
                            ((ScreenSpaceVisual3D)objLine.UIElement).Points.Add(ptPoint1);
                            ((ScreenSpaceVisual3D)objLine.UIElement).Points.Add(ptPoint2);
                            if (lv != null)
                            {
                                string strName = AttachedProperties.GetName(objLine.UIElement);
                                foreach (Visual3D v in lv.Children)
                                {
                                    // Ellipsoid markers are placed on the step's start point, or
                                    // on its end point for the line's last step, so the final
                                    // point of a line also gets one.
                                    if (v.GetType() == typeof(EllipsoidVisual3D))
                                    {
                                        ((EllipsoidVisual3D)v).Center = (step.IsLastLineStep ? ptPoint2 : ptPoint1);
                                    }
                                }
                            }

                            // Value texts use the assessment unit format; the last argument is 0
                            // for both points.
                            string strPoint1 = GetPointValue(step.Point1, enmInclinationDirection, 0).ToString(CMeasurement.AssessmentUnitFormat.FormatString); // Point value
                            string strPoint2 = GetPointValue(step.Point2, enmInclinationDirection, 0).ToString(CMeasurement.AssessmentUnitFormat.FormatString); // Point value
                            // The absolute direction selects which per-axis label and falling line
                            // belong to the point.
                            switch (enmInclinationDirection.Abs())
                            {
                                case enmMeasurementDirection.PosX:
                                    {
                                        UpdatePointValue(strPoint1, step.Point1.PointValue3DX, ptPoint1, lstProcessedTextPoints);
                                        UpdatePointValue(strPoint2, step.Point2.PointValue3DX, ptPoint2, lstProcessedTextPoints);

                                        // Refresh falling lines
                                        if (step.Point1.FallingLine3DX != null)
                                        {
                                            ((LinesVisual3D)step.Point1.FallingLine3DX).Points[1] = ptPoint1;
                                        }
                                        if (step.Point2.FallingLine3DX != null)
                                        {
                                            ((LinesVisual3D)step.Point2.FallingLine3DX).Points[1] = ptPoint2;
                                        }

                                        break;
                                    }
                                case enmMeasurementDirection.PosY:
                                    {
                                        UpdatePointValue(strPoint1, step.Point1.PointValue3DY, ptPoint1, lstProcessedTextPoints);
                                        UpdatePointValue(strPoint2, step.Point2.PointValue3DY, ptPoint2, lstProcessedTextPoints);

                                        // Refresh falling lines
                                        if (step.Point1.FallingLine3DY != null)
                                        {
                                            ((LinesVisual3D)step.Point1.FallingLine3DY).Points[1] = ptPoint1;
                                        }
                                        if (step.Point2.FallingLine3DY != null)
                                        {
                                            ((LinesVisual3D)step.Point2.FallingLine3DY).Points[1] = ptPoint2;
                                        }

                                        break;
                                    }
                                case enmMeasurementDirection.PosZ:
                                    {
                                        // Run before the Z labels and falling lines are updated,
                                        // for steps with relative units.
                                        GetRelativeBaseLineHeight(step); //If an angle has the unit menu item set to relative, it calculates relevantXYBaseLineHeight

                                        UpdatePointValue(strPoint1, step.Point1.PointValue3DZ, ptPoint1, lstProcessedTextPoints);
                                        UpdatePointValue(strPoint2, step.Point2.PointValue3DZ, ptPoint2, lstProcessedTextPoints);

                                        //update falling lines
                                        if (step.Point1.FallingLine3DZ != null)
                                        {
                                            ((LinesVisual3D)step.Point1.FallingLine3DZ).Points[1] = ptPoint1;
                                        }
                                        if (step.Point2.FallingLine3DZ != null)
                                        {
                                            ((LinesVisual3D)step.Point2.FallingLine3DZ).Points[1] = ptPoint2;
                                        }

                                        break;
                                    }
                            }
                        }
                    }
                }
                // Update assessment coordinate system
                DrawAssessmentObjects();

                CreateFigureObjects3D();
            }
            catch (Exception exc)
            {
                ErrorEventArguments eea = new ErrorEventArguments(System.Reflection.MethodInfo.GetCurrentMethod(), exc);
                CTrace.TraceException(this, eea);
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }

        /// <summary>
        /// A label whose position is already in the list is removed from its container so labels do
        /// not stack; otherwise it is moved, retexted and put back if its container is empty, and
        /// its position is recorded.
        /// </summary>
        private void UpdatePointValue(string strPointValue, BillboardTextVisual3DEx bbtv, Point3D pt, List<Point3D> lstProcessedPoints)
        {
            if (bbtv != null)
            {
                if (lstProcessedPoints.Contains(pt))
                {
                    bbtv.ParentContainer.Children.Remove(bbtv);
                }
                else
                {
                    bbtv.Position = pt;
                    bbtv.Text = strPointValue;
                    if (bbtv.ParentContainer.Children.Count == 0)
                    {
                        bbtv.ParentContainer.Children.Add(bbtv);
                    }

                    lstProcessedPoints.Add(pt);
                }
            }
        }
        #endregion 3D methodss
        #endregion Methods
    }
}
