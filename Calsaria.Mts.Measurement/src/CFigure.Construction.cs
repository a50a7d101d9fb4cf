/*
 * Builds figure objects for a measurement and prepares their geometry. The constructors attach the
 * device list to its owning figure and bind a parent measurement, a database row with its
 * connection, or both, and the static Create factories map a figure type to its concrete subclass.
 * CreateFigure runs a fixed pipeline over the figure's lines: unit, rotation, bounds and sizes,
 * first and last markers, an optional transform, then bounds again. Sizes and bounds are derived
 * from the endpoints of visible steps, and the object size adds the margin to the figure size, so
 * that order matters. GetPoints flattens step endpoints with filters, and Save writes the figure
 * record before any of its dependent rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlServerCe;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Windows.Media.Media3D;
using Calsaria.Mts.Database;
using Calsaria.Support.Units;
using Calsaria.Mts.Devices;

namespace Calsaria.Mts.Measurement
{
    public abstract partial class CFigure : CDatabase
    {
        #region Fields

        private List<CStep> lstFreezedDisabledSteps = new List<CStep>();

        protected double dblTableJigWidthFactor = 1.5;
        #endregion

        #region Properties
        private short? shtFigureTemplateGroupID = 0;

        private string strFigureName = "";

        private string strFigureTemplateName = "";

        protected string strDescription = "";

        protected byte bytRepeatingFiguresCount = 1;

        protected double dblScaleFactorMultiplicator = 1;

        protected enmWayOfMeasurement wayOfMeasurement = enmWayOfMeasurement.WithReference;

        protected enmMovingToolOrPiece movingToolOrPiece = enmMovingToolOrPiece.MovingPiece;

        protected CPoint3D ptObjectLocation = new CPoint3D(3);

        protected CSize3D szFigureSize = new CSize3D();

        protected CRectangle3D rcFigureBounds = new CRectangle3D();
        
        protected List<CAssessment> lstAssessments = new List<CAssessment>();

        protected List<CFigure> lstChildFigures = new List<CFigure>();

        protected List<CConnectionMeasurement> lstConnectionMeasurements = new List<CConnectionMeasurement>();

        protected CFigureDeviceList lstFigureDevices = new CFigureDeviceList();

        private CMeasurementBases objMeasurementBases = new CMeasurementBases();

        /// <summary>
        /// DateTime.MinValue lies outside the range of the SQL Server datetime type, so both
        /// timestamps start at that type's lower bound instead.
        /// </summary>
        private DateTime dtDateTimeBegin = new DateTime(1753, 1, 1);

        private DateTime dtDateTimeEnd = new DateTime(1753, 1, 1);

        protected string strShowGridProposal = "";

        protected CSize3D szObjectSize = new CSize3D();

        protected List<CLine> lstLines = new List<CLine>();

        /// <summary>
        /// These step counts and the step distances below are the defaults used by
        /// CalculateStepDistanceDiagonal and CalculateStepCountDiagonal. The X and Y pairs span the
        /// rectangle whose diagonal is divided.
        /// </summary>
        private short shtStepCountX = 4;

        private short shtStepCountY = 2;

        private short shtStepCountZ = 4;

        private short shtStepCountDiagonal = 2;

        private short shtStepCountXREF = 4;

        private short shtStepCountYREF = 2;

        private short shtStepCountZREF = 2;

        private short shtNumberOfRotations = 1;

        protected double dblStepDistanceX = 0.051;

        protected double dblStepDistanceY = 0.061;

        protected double dblStepDistanceZ = 0.061;

        protected double dblStepDistanceDiagonal = 0.1;

        protected double dblStepDistanceXREF = 0.051;

        protected double dblStepDistanceYREF = 0.061;

        protected double dblStepDistanceZREF = 0.061;

        protected double dblObjectLength = 0.15;
        
        protected double dblObjectWidth = 0.15;
       
        protected double dblObjectHeight = 0.1;

        protected double dblDistanceCenteredBetweenSupportPoints = 0.1;

        private byte bytStepDensityX = 1;

        private byte bytStepDensityY = 1;

        private byte bytStepDensityZ = 1;

        private enmMeasurementDirection inclinationDirectionZ = enmMeasurementDirection.PosX;

        protected CMargin margin = new CMargin(0, 0, 0, 0);

        private LengthUnit lengthUnit = LengthUnit.Millimeter;

        private string strLastError = "";

        private double[,] arrStandardDeviationHeightDifference = new double[6, 6];

        private double[,] arrHeightDifference = new double[6, 6];

        private double[,] arrHeightDifferenceWithoutRef = new double[6, 6];

        private double[,] arrHeightDifferenceOnlyRef = new double[6, 6];

        private List<string> lstConnectionLineChains = new List<string>();

        protected byte bytStepCountIncrement = 1;

        protected List<CPoint3DEx> lstFirstPoints = new List<CPoint3DEx>();

        protected List<CPoint3DEx> lstSecondPoints = new List<CPoint3DEx>();

        protected enmTwistSymmetry twistSymmetry = enmTwistSymmetry.Center;

        protected enmTwistSymmetryRadial twistSymmetryRadial = enmTwistSymmetryRadial.Center;

        protected bool blnIsAbsolute = true;

        protected bool blnHasXProps = true;

        protected bool blnHasCircularProps = true;

        protected bool blnHasSingleLineAssessment = true;

        protected bool blnHasStepDensityLongitudinal = true;

        protected bool blnHasStepDensityTransversal = true;

        protected bool blnHasColoredHeights = true;

        protected bool blnMeasureLongitudinalLine = true;

        private bool blnDrawPointValues = true;

        /// <summary>
        /// Has the same 6 by 6 shape as arrStandardDeviationHeightDifference, so a flag and a value
        /// share the same index pair.
        /// </summary>
        protected bool[,] arrIsStandardDeviationHeightDifferenceCalculated = new bool[6, 6];

        protected enmAngleType angleType = enmAngleType.Angle;

        protected bool blnShowResultWithReference = true;

        protected bool blnIsVisible = true;

        protected List<Tuple<string, enmMeasurementDirection>> lstSweepLines = new List<Tuple<string, enmMeasurementDirection>>();

        protected List<CPoint3DEx> lstSinePoints = new List<CPoint3DEx>();

        protected List<CPoint3DEx> lstDeviationPoints = new List<CPoint3DEx>();

        protected List<CPoint3DEx> lstWobbleDifferences = new List<CPoint3DEx>();

        protected double dblTolerance = 1;

        protected bool blnShowMeasurement = true;

        protected bool blnShowSineFit = true;

        protected bool blnShowWobble = true;

        protected bool blnCanDrawSineFit = true;

        protected enmAssessmentMethod assessmentMethod = enmAssessmentMethod.Absolute;

        protected List<enmAssessmentMethod> lstAssessmentMethods = new List<enmAssessmentMethod>() { enmAssessmentMethod.Endpoint, enmAssessmentMethod.LinearRegression, enmAssessmentMethod.ISO1101 };

        protected List<enmAssessmentMode> lstAssessmentModes = new List<enmAssessmentMode>();

        protected List<enmViewMode3D> lstViewModes3D = new List<enmViewMode3D>();

        protected System.Media.SoundPlayer objSoundPlayer = new System.Media.SoundPlayer();

        protected Vector3D vctCameraDirection = new Vector3D(0.001, 1, 0);

        protected CFirstReferenceAngles ptFirstStepReferenceAngles = new CFirstReferenceAngles();

        protected enmScalaPosition scalaXPosition = enmScalaPosition.FrontLeftBottom;

        protected enmScalaPosition scalaYPosition = enmScalaPosition.FrontLeftBottom;

        protected enmScalaPosition scalaZPosition = enmScalaPosition.FrontLeftBottom;

        protected enmScalaPosition assessmentScalaXPosition = enmScalaPosition.FrontLeftBottom;

        protected enmScalaPosition assessmentScalaYPosition = enmScalaPosition.FrontLeftBottom;

        protected enmScalaPosition assessmentScalaZPosition = enmScalaPosition.FrontLeftBottom;

        protected short stepNumberForScan = 2;

        protected List<Tuple<CPoint3DEx, CPoint3DEx>> lstSegmentPoints = new List<Tuple<CPoint3DEx, CPoint3DEx>>();

        protected List<enmMeasurementDirection> lstInclinationDirectionSegmentPoints = new List<enmMeasurementDirection>();
        #endregion

        #region Constructors 
        /// <summary>
        /// Does nothing. Unlike every other constructor, it leaves the Figure back reference of
        /// lstFigureDevices unset.
        /// </summary>
        public CFigure()
        {
        }

        public CFigure(DataRow dr, SqlCeConnection cn)
        {
            // The device list gets its owner before the row is read, so it already points at this
            // figure while InitObjectData runs.
            lstFigureDevices.Figure = this;
            // The connection is assigned before InitObjectData, so it is in place while the row is
            // loaded.
            Connection = cn;
            InitObjectData(dr);
        }

        public CFigure(CMeasurement objMeasurement)
        {
            lstFigureDevices.Figure = this;
            objParentMeasurement = objMeasurement;
        }

        /// <summary>
        /// Starts the figure as a Line with the given inclination direction, for subclasses built
        /// from a direction rather than a stored row.
        /// </summary>
        public CFigure(CMeasurement objMeasurement, enmMeasurementDirection inclinationDirection)
        {
            lstFigureDevices.Figure = this;
            objParentMeasurement = objMeasurement;
            this.figureType = enmFigureType.Line; // Make sure that this is a line
            this.InclinationDirection = inclinationDirection;
        }

        public CFigure(CMeasurement objMeasurement, DataRow dr, SqlCeConnection cn)
        {
            lstFigureDevices.Figure = this;
            objParentMeasurement = objMeasurement;
            Connection = cn;
            InitObjectData(dr);
        }

        /// <summary>
        /// Shortcut for types that need neither a reference line position nor a guide way type;
        /// both are passed as Unknown.
        /// </summary>
        public static CFigure Create(enmFigureType figureType, enmMeasurementDirection inclinationDirection, CMeasurement objMeasurement)
        {
            return Create(figureType, inclinationDirection, enmReferenceLinePosition.Unknown, enmGuideWayType.Unknown, objMeasurement);
        }

        /// <summary>
        /// Maps the figure type to its subclass. Squareness and GuideWay go through their own
        /// Create factories, which take the extra reference line or guide way argument. Circle,
        /// complex and angle types ignore inclinationDirection. Any type not listed yields null, so
        /// callers must check the result.
        /// </summary>
        public static CFigure Create(enmFigureType figureType, enmMeasurementDirection inclinationDirection, enmReferenceLinePosition referenceLinePosition, enmGuideWayType guideWayType, CMeasurement objMeasurement)
        {
            switch (figureType)
            {
                case enmFigureType.Line: return new CFigLine(objMeasurement, inclinationDirection);
                case enmFigureType.LineWithTwist: return new CFigLineWithTwist(objMeasurement, inclinationDirection);
                case enmFigureType.LineWithTwist2d: return new CFigLineWithTwist2d(objMeasurement, inclinationDirection);
                case enmFigureType.Circle: return new CFigCircle(objMeasurement);
                case enmFigureType.CircleWithTwist: return new CFigCircleWithTwist(objMeasurement);
                case enmFigureType.CircleWithTwistWheel: return new CFigCircleWithTwistStar(objMeasurement);
                case enmFigureType.Grid: return new CFigGrid(objMeasurement, inclinationDirection);
                case enmFigureType.GridUnionJack: return new CFigGridUnionJack(objMeasurement, inclinationDirection);
                case enmFigureType.ComplexFigure: return new CFigComplexFigure(objMeasurement);
                case enmFigureType.Squareness: return CFigSquareness.Create(objMeasurement, referenceLinePosition);
                case enmFigureType.AngleCalsariaSCS: return new CFigCalsariaAngleSCS(objMeasurement);
                case enmFigureType.AngleCalsariaSCSWithTwist: return new CFigAngleSCSWithTwist(objMeasurement);
                case enmFigureType.AngleCalsariaSCSLines: return new CFigCalsariaAngleSCSLines(objMeasurement);
                case enmFigureType.GuideWay: return CFigGuideWay.Create(objMeasurement, guideWayType);
                case enmFigureType.PitchAndRoll: return new CFigPitchAndRoll(objMeasurement);
                case enmFigureType.Spindle: return new CFigSpindle(objMeasurement);
                case enmFigureType.WorkPlate: return new CFigWorkPlate(objMeasurement);
                case enmFigureType.RotaryPlate: return new CFigRotaryPlate(objMeasurement);
                case enmFigureType.MeasuringBeam: return new CFigMeasuringBeam(objMeasurement);
                case enmFigureType.MeasuringBeamWithFixedSupportPoints: return new CFigMeasuringBeamWithFixedSupportPoints(objMeasurement);
                case enmFigureType.Wobble: return new CFigWobble(objMeasurement);
                case enmFigureType.GenericFigure: return new CFigGeneric(objMeasurement);

                // Types without a case, including any added to enmFigureType later, produce null
                // rather than an exception.
                default: return null;
            }
        }

        /// <summary>
        /// Row based variant with the reference line position defaulted to Unknown; only the
        /// Squareness case uses it.
        /// </summary>
        public static CFigure Create(enmFigureType figureType, CMeasurement objMeasurement, DataRow dr, SqlCeConnection cn)
        {
            return Create(figureType, objMeasurement, dr, cn, enmReferenceLinePosition.Unknown);
        }

        /// <summary>
        /// Same mapping as the direction based factory, but each subclass loads itself from the row
        /// and connection. Here GuideWay receives no guide way type, only the row and connection.
        /// </summary>
        public static CFigure Create(enmFigureType figureType, CMeasurement objMeasurement, DataRow dr, SqlCeConnection cn, enmReferenceLinePosition referenceLinePosition)
        {
            switch (figureType)
            {
                case enmFigureType.Line: return new CFigLine(objMeasurement, dr, cn);
                case enmFigureType.LineWithTwist: return new CFigLineWithTwist(objMeasurement, dr, cn);
                case enmFigureType.LineWithTwist2d: return new CFigLineWithTwist2d(objMeasurement, dr, cn);
                case enmFigureType.Circle: return new CFigCircle(objMeasurement, dr, cn);
                case enmFigureType.CircleWithTwist: return new CFigCircleWithTwist(objMeasurement, dr, cn);
                case enmFigureType.CircleWithTwistWheel: return new CFigCircleWithTwistStar(objMeasurement, dr, cn);
                case enmFigureType.Grid: return new CFigGrid(objMeasurement, dr, cn);
                case enmFigureType.GridUnionJack: return new CFigGridUnionJack(objMeasurement, dr, cn);
                case enmFigureType.Squareness: return CFigSquareness.Create(objMeasurement, dr, cn, referenceLinePosition);
                case enmFigureType.AngleCalsariaSCS: return new CFigCalsariaAngleSCS(objMeasurement, dr, cn);
                case enmFigureType.AngleCalsariaSCSWithTwist: return new CFigAngleSCSWithTwist(objMeasurement, dr, cn);
                case enmFigureType.AngleCalsariaSCSLines: return new CFigCalsariaAngleSCSLines(objMeasurement, dr, cn);
                case enmFigureType.ComplexFigure: return new CFigComplexFigure(objMeasurement, dr, cn);
                case enmFigureType.GuideWay: return CFigGuideWay.Create(objMeasurement, dr, cn);
                case enmFigureType.PitchAndRoll: return new CFigPitchAndRoll(objMeasurement, dr, cn);
                case enmFigureType.Spindle: return new CFigSpindle(objMeasurement, dr, cn);
                case enmFigureType.WorkPlate: return new CFigWorkPlate(objMeasurement, dr, cn);
                case enmFigureType.RotaryPlate: return new CFigRotaryPlate(objMeasurement, dr, cn);
                case enmFigureType.MeasuringBeam: return new CFigMeasuringBeam(objMeasurement, dr, cn);
                case enmFigureType.MeasuringBeamWithFixedSupportPoints: return new CFigMeasuringBeamWithFixedSupportPoints(objMeasurement, dr, cn);
                case enmFigureType.Wobble: return new CFigWobble(objMeasurement, dr, cn);
                case enmFigureType.GenericFigure: return new CFigGeneric(objMeasurement, dr, cn);

                default: return null;
            }
        }

        /// <summary>
        /// Top-level XML variant: ReadXml gets the measurement and a null parent figure.
        /// </summary>
        public static CFigure Create(XmlNode xn, CMeasurement objMeasurement)
        {
            return ReadXml(xn, objMeasurement, null);
        }

        /// <summary>
        /// Child XML variant: ReadXml gets the parent figure and a null measurement.
        /// </summary>
        public static CFigure Create(XmlNode xn, CFigure objParentFigure)
        {
            return ReadXml(xn, null, objParentFigure);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Default entry point, always requesting child figure creation.
        /// </summary>
        public virtual void CreateFigure()
        {
            CreateFigure(true);
        }

        /// <summary>
        /// Erstellt die Formel
        /// </summary>
        public virtual void CreateFigure(bool blnCreateChildFigures)
        {
            // Any exception in the pipeline is traced and shown, then swallowed. The figure can
            // then be left with only some of the steps applied.
            try
            {
                // The length unit from the general settings is set first, before any geometry is
                // derived.
                SetLengthUnit(Config.GeneralSettings.LengthUnit);
                // Rotation runs before the first bounds and size pass, so those values describe
                // the rotated steps. CalculateObjectSize reads szFigureSize, so it must follow
                // CalculateFigureSize.
                RotateFigure();
                CalculateFigureBounds();
                CalculateFigureSize();
                CalculateObjectSize();

                // First and last markers are only managed when the figure has its own lines. A
                // figure with none leaves its child figures' markers untouched.
                if (lstLines.Count > 0)
                {
                    // The lambda clears the line flags as a side effect. ToList builds a new list
                    // holding the same line objects, so the reset is visible through any other
                    // reference to them.
                    lstLines = lstLines.Select(line => { line.IsFirstLine = false; line.IsLastLine = false; return line; }).ToList();

                    // Every step flag is cleared before the new ones are set, so markers from an
                    // earlier run or an earlier line order do not survive.
                    foreach (var line in lstLines)
                    {
                        foreach (var step in line.Steps)
                        {
                            step.IsFirstStep = false;
                            step.IsLastStep = false;
                        }
                    }

                    var firstLine = lstLines[0];
                    firstLine.IsFirstLine = true;

                    // Guards against an empty first line, whose Steps[0] would throw.
                    if (firstLine.StepCount > 0)
                        firstLine.Steps[0].IsFirstStep = true;

                    var lastLine = lstLines[lstLines.Count - 1];
                    lastLine.IsLastLine = true;

                    // Guards the last line the same way. With one line holding one step, that step
                    // becomes both the first and the last step.
                    if (lastLine.Steps.Count > 0)
                        lastLine.Steps[lastLine.StepCount - 1].IsLastStep = true;

                    // Each child figure's last line is flagged, but child flags are not cleared
                    // first, so an earlier last-line flag in a child stays set.
                    foreach (var cf in lstChildFigures)
                    {
                        if (cf.Lines.Count > 0)
                            cf.Lines[cf.Lines.Count - 1].IsLastLine = true;
                    }
                }

                // Both measuring beam types skip TransformFigure and keep their positions as
                // created.
                if (FigureType != enmFigureType.MeasuringBeam && FigureType != enmFigureType.MeasuringBeamWithFixedSupportPoints)
                    TransformFigure();

                // Bounds are recomputed after the transform so rcFigureBounds describes the final
                // positions. Figure size and object size are not recalculated at this point.
                CalculateFigureBounds();

                // RotationAngle is made browsable only for a child figure whose parent has
                // BaseFigure Unknown; in every other case it is hidden.
                CMts.SetAttributValue(this, "RotationAngle", "browsable", typeof(BrowsableAttribute), (IsChildFigure && this.ParentFigure.BaseFigure == enmBaseFigures.Unknown));
                
                // Only ever clears blnIsGeometryMeasurement, for the rolled-out wobble view or a
                // Wobble figure; nothing here sets it back to true.
                if (viewMode3D == enmViewMode3D.WobbleRolledOut || this.FigureType == enmFigureType.Wobble)
                    blnIsGeometryMeasurement = false;
            }
            catch (Exception ex)
            {
                ErrorEventArguments e = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, e);
                CException.ShowException(e);
            }
        }

        public virtual void UpdateObjectSizeAndMargin()
        {
            // Nothing is done if not overridden
        }

        /// <summary>
        /// Berechnet die Größe der Formel ohne Rand anhand aller gültiger Punkte (Erster Punkt der Linie, letzter Punkt der letzten Linie).
        /// </summary>
        public virtual CSize3D CalculateFigureSize()
        {
            // On an exception, an empty CSize3D is returned and szFigureSize keeps its previous
            // value.
            try
            {
                double x = 0;
                double y = 0;
                double z = 0;

                //Es gibt Kindformel
                IEnumerable<CStep> steps;
                // When children exist, only their visible lines that are not DirtyLine count, and
                // this figure's own lines are ignored. Without children, the figure's own visible
                // lines are used, and dirty lines are not excluded.
                if (lstChildFigures.Count != 0)
                {
                    steps = lstChildFigures.SelectMany(figures => figures.Lines.FindAll(ln => ln.LineType != enmLineType.DirtyLine && ln.IsVisible)).SelectMany(lines => lines.Steps);
                }
                else
                {
                    var lineSteps = Lines.FindAll(ln => ln.IsVisible).SelectMany(lines => lines.Steps).ToList();
                    var visibleLineSteps = lineSteps.FindAll(stp => stp.IsVisible);
                    steps = visibleLineSteps;
                }

                // Visibility is filtered again on the combined sequence, which also covers child
                // steps that were not filtered before.
                var lstSteps = steps.ToList().FindAll(stp => stp.IsVisible);

                // With no visible steps, a zero size is returned but szFigureSize is not
                // overwritten.
                if (lstSteps.Count == 0)
                    return new CSize3D(0, 0, 0);

                // X and Y are spans from minimum to maximum over both endpoints of every step. For
                // example, X values from -0.1 to 0.3 give 0.4.
                x = Math.Abs(lstSteps.Max(step => Math.Max(step.Point1.X, step.Point2.X)) - lstSteps.Min(step => Math.Min(step.Point1.X, step.Point2.X)));
                y = Math.Abs(lstSteps.Max(step => Math.Max(step.Point1.Y, step.Point2.Y)) - lstSteps.Min(step => Math.Min(step.Point1.Y, step.Point2.Y)));
                // Z is the largest Z value, not a span: points at Z 0.02 to 0.05 give a height of
                // 0.05 here, while CalculateFigureBounds gives 0.03.
                z = Math.Abs(lstSteps.Max(step => Math.Max(step.Point1.Z, step.Point2.Z)));

                szFigureSize = new CSize3D(x, y, z);
                return szFigureSize;
            }
            catch (Exception ex)
            {
                ErrorEventArguments e = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, e);
                CException.ShowErrorMessage(e);
                return new CSize3D();
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }

        /// <summary>
        /// Considers only this figure's own visible lines that are not 2D-suppressed, never child
        /// figures. There is no catch block, so any exception reaches the caller.
        /// </summary>
        public virtual CRectangle3D CalculateFigureBounds()
        {
            try
            {
                CTrace.TraceStartMethod();
                var lstSteps = Lines.FindAll(ln => ln.IsVisible && !ln.IsDrawing2DSuppressed).SelectMany(lines => lines.Steps).ToList().FindAll(stp => stp.IsVisible);
                // With no visible steps, a zero rectangle at the origin is returned and
                // rcFigureBounds keeps its previous value.
                if (lstSteps.Count == 0)
                    return new CRectangle3D(new CPoint3D(0, 0, 0), new CSize3D(0, 0, 0));

                // The minimum over both endpoints of every step forms the rectangle's corner. The
                // lengths below are measured from that corner to the matching maximum.
                double minX = lstSteps.Min(step => Math.Min(step.Point1.X, step.Point2.X));
                double minY = lstSteps.Min(step => Math.Min(step.Point1.Y, step.Point2.Y));
                double minZ = lstSteps.Min(step => Math.Min(step.Point1.Z, step.Point2.Z));
                CPoint3D min = new CPoint3D(minX, minY, minZ);

                // For X values from -0.1 to 0.3, the corner X is -0.1 and the length is 0.4; Z is
                // handled the same way, unlike CalculateFigureSize.
                double xLength = Math.Abs(lstSteps.Max(step => Math.Max(step.Point1.X, step.Point2.X)) - minX);
                double yLength = Math.Abs(lstSteps.Max(step => Math.Max(step.Point1.Y, step.Point2.Y)) - minY);
                double zLength = Math.Abs(lstSteps.Max(step => Math.Max(step.Point1.Z, step.Point2.Z)) - minZ);
                CSize3D size = new CSize3D(xLength, yLength, zLength);

                rcFigureBounds = new CRectangle3D(min, size);
                return rcFigureBounds;

            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }

        /// <summary>
        /// Berechnet die Gesamtgröße der Formel inkl. Figurenrand anhand der verfügbaren Beintsandung FrontBackRight und LeftBottomTop in Size3D
        /// </summary>
        public virtual CSize3D CalculateObjectSize()
        {
            // Length takes the left and right margins, Width the back and front, Height the top
            // and bottom. A figure 0.3 long with 0.05 on each side gives 0.4. The existing
            // szObjectSize instance is changed in place, so holders of the returned reference see
            // later updates.
            szObjectSize.Length = szFigureSize.Length + margin.Left + margin.Right;
            szObjectSize.Width = szFigureSize.Width + margin.Back + margin.Front;
            szObjectSize.Height = szFigureSize.Height + margin.Top + margin.Bottom;
            return szObjectSize;
        }

        /// <summary>
        /// Berechnet die Größe, die Grenzen und die Gesamtgröße der Formel.
        /// </summary>
        public void CalculateSizeAndBounds()
        {
            // Object size must come after figure size because it reads szFigureSize; bounds are
            // independent of both.
            CalculateFigureSize();
            CalculateFigureBounds();
            CalculateObjectSize();
        }

        /// <summary>
        /// berechnet dblStepDistanceDiagonal anhand von:
        /// shtStepCountX, dblStepDistanceX, shtStepCountY, dblStepDistanceY, shtStepCountDiagonal
        /// </summary>
        protected void CalculateStepDistanceDiagonal()
        {
            try
            {
                // The diagonal of the X by Y span is divided into shtStepCountDiagonal equal
                // steps. With the defaults, sqrt((4*0.051)^2 + (2*0.061)^2) = sqrt(0.0565), about
                // 0.2377, and 0.2377 / 2 gives about 0.1189. The root passes through float, so
                // only float precision is kept.
                double fltDistanceDiagonal = (float)Math.Sqrt(Math.Pow(this.shtStepCountX * this.dblStepDistanceX, 2) + Math.Pow(this.shtStepCountY * this.dblStepDistanceY, 2));
                this.dblStepDistanceDiagonal = fltDistanceDiagonal / this.shtStepCountDiagonal;
            }
            catch (Exception ex)
            {
                ErrorEventArguments e = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, e);
                CException.ShowException(e);
            }
        }

        /// <summary>
        /// berechnet shtStepCountDiagonal anhand von:
        /// shtStepCountX, dblStepDistanceX, shtStepCountY, dblStepDistanceY, dblStepDistanceDiagonal
        /// </summary>
        protected void CalculateStepCountDiagonal()
        {
            try
            {
                // Uses the same diagonal length as CalculateStepDistanceDiagonal, but keeps the
                // requested distance and derives the count from it.
                float fltDistanceDiagonal = (float)Math.Sqrt(Math.Pow(this.shtStepCountX * this.dblStepDistanceX, 2) + Math.Pow(this.shtStepCountY * this.dblStepDistanceY, 2));

                // The count is rounded half away from zero to a multiple of bytStepCountIncrement.
                // Then the distance is recomputed so the steps fill the diagonal exactly. With the
                // defaults (0.2377 / 0.1 = 2.377, increment 1), the count is 2 and the distance
                // becomes about 0.1189. With increment 2, 2.377 / 2 = 1.19 rounds to 1, which
                // gives 2 again.
                this.shtStepCountDiagonal = (short)(Math.Round(fltDistanceDiagonal / this.dblStepDistanceDiagonal / this.bytStepCountIncrement, 0, MidpointRounding.AwayFromZero) * this.bytStepCountIncrement);
                this.dblStepDistanceDiagonal = fltDistanceDiagonal / this.shtStepCountDiagonal;
            }
            catch (Exception ex)
            {
                ErrorEventArguments e = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, e);
                CException.ShowException(e);
            }
        }

        /// <summary>
        /// Resets the figure to absolute mode and hides FigureSize from browsing; subclasses
        /// override this to add their own defaults.
        /// </summary>
        public virtual void InitializeObject()
        {
            this.blnIsAbsolute = true;
            this.FigureSize.MakeBrowsable(false);
        }

        /// <summary>
        /// Base figures report no multiaxis device; subclasses override this together with
        /// SetMultiaxisFlags.
        /// </summary>
        public virtual bool IsMeasurementDeviceMultiaxis()
        {
            return false;
        }

        public virtual void SetMultiaxisFlags()
        {
            return;
        }

        /// <summary>
        /// Copies the figure's focus state to every line and to every child figure. Child figures
        /// in turn handle their own lines through their IsFocused setter.
        /// </summary>
        private void SetFocus()
        {
            foreach (CLine line in this.Lines)
                line.IsFocused = blnIsFocused;

            foreach (CFigure cf in this.lstChildFigures)
                cf.IsFocused = blnIsFocused;
        }


        /// <summary>
        /// Sub-focus and hover below only reach this figure's own lines, not its child figures.
        /// </summary>
        private void SetSubFocus()
        {
            foreach (CLine line in this.lstLines)
                line.IsSubFocused = blnIsSubFocused;
        }

        private void SetMouseHoovered()
        {
            foreach (CLine line in this.lstLines)
                line.IsMouseHovered = blnIsMouseHoovered;
        }

        /// <summary>
        /// Without a parent measurement, nothing happens. Otherwise the measurement performs the
        /// focusing, and afterwards every child figure loses its sub-focus.
        /// </summary>
        public void Focus()
        {
            if (this.objParentMeasurement == null)
                return;

            this.objParentMeasurement.FocusFigure(this);
            foreach (CFigure cf in this.ChildFigures)
                cf.IsSubFocused = false;
        }

        /// <summary>
        /// Default: all directions (0), duplicates kept, no extra ignored line types, invisible
        /// steps included.
        /// </summary>
        public List<CPoint3DEx> GetPoints()
        {
            return GetPoints(0, false, null, true);
        }

        public List<CPoint3DEx> GetPoints(enmDirection direction)
        {
            return GetPoints(direction, false, null, true);
        }

        public List<CPoint3DEx> GetPoints(bool blnDistinct)
        {
            return GetPoints(0, blnDistinct, null, true);
        }

        public List<CPoint3DEx> GetPoints(bool blnDistinct, List<enmLineType> lstLineTypeToIgnore)
        {
            return GetPoints(0, blnDistinct, lstLineTypeToIgnore, true);
        }

        public List<CPoint3DEx> GetPoints(bool blnDistinct, List<enmLineType> lstLineTypeToIgnore, bool blnGetInvisibleStepPoints)
        {
            return GetPoints(0, blnDistinct, lstLineTypeToIgnore, blnGetInvisibleStepPoints);
        }

        /// <summary>
        /// DirtyLine is always ignored, and the extra types are added to it. A direction of 0
        /// matches every line. Invisible steps are skipped only when blnGetInvisibleStepPoints is
        /// false.
        /// </summary>
        public List<CPoint3DEx> GetPoints(enmDirection direction, bool blnDistinct, List<enmLineType> lstLineTypesToIgnore, bool blnGetInvisibleStepPoints)
        {
            List<enmLineType> lstMasterLineTypes = new List<enmLineType>() { enmLineType.DirtyLine };
            if (lstLineTypesToIgnore != null)
                lstMasterLineTypes.AddRange(lstLineTypesToIgnore);

            List<CPoint3DEx> lstPoints = new List<CPoint3DEx>();
            foreach (CLine line in this.Lines)
            {
                if (!lstMasterLineTypes.Contains(line.LineType))
                {
                    if (line.Direction == direction || direction == 0) //Schritte in diese Richtung oder alle Schritte anzeigen
                    {
                        foreach (CStep step in line.Steps)
                        {
                            if (step.IsVisible || blnGetInvisibleStepPoints)
                            {
                                // Distinct mode adds each endpoint once, checked with
                                // List.Contains and so with the point type's Equals. Every check
                                // scans the whole list, so the cost grows with the square of the
                                // point count.
                                if (blnDistinct)
                                {
                                    //nur die Punkte eines Schrittes anzeigen
                                    if (!lstPoints.Contains(step.Point1))
                                        lstPoints.Add(step.Point1);

                                    if (!lstPoints.Contains(step.Point2))
                                        lstPoints.Add(step.Point2);
                                }
                                else
                                {
                                    //alle Punkte der Linien anzeigen (gedoppelt)
                                    lstPoints.Add(step.Point1);
                                    // Non-distinct mode adds each step's start point plus the end
                                    // point of the step flagged IsLastLineStep. A line of 3 steps
                                    // yields 4 points, and the shared points between steps are not
                                    // repeated.
                                    if (step.IsLastLineStep)
                                        lstPoints.Add(step.Point2);
                                }
                            }
                        }
                    }
                }
            }
            return lstPoints;
        }

        /// <summary>
        /// Unlike GetPoints, includes every line, dirty ones too, and every step regardless of
        /// visibility. Both endpoints are taken per step, so a line of 3 steps gives 6 points with
        /// shared ones repeated.
        /// </summary>
        public List<CPoint3DEx> GetAllPoints()
        {
            List<CPoint3DEx> lstPoints = new List<CPoint3DEx>();
            foreach (CLine line in this.lstLines)
            {
                foreach (CStep step in line.Steps)
                {
                    lstPoints.Add(step.Point1);
                    lstPoints.Add(step.Point2);
                }
            }
            return lstPoints;
        }
        #endregion

        #region DB Methods
         /// <summary>
         /// The figure record is written first because its ID is needed by everything saved after
         /// it. If no ID comes back, nothing else is written and false is returned.
         /// </summary>
         public virtual bool Save()
        {
            try
            {
                this.ID = FigureAddDB();
                if (!this.ID.HasValue)
                    return false;

                // Lines, child figures, devices, assessments and connection measurements follow in
                // this order. An exception in any of them is reported and turns the result into
                // false, but records written before it stay in the database.
                SaveFigureLines();
                SaveChildFigures();
                SaveMeasurementDevicesDB();
                SaveAssessments();
                SaveConnectionMeasurements();
                return true;
            }
            catch (Exception ex)
            {
                ErrorEventArguments e = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, e);
                CException.ShowException(e);
                return false;
            }
        }

        protected virtual void SaveFigureLines()
        {
            try
            {
                // Existing lines of this figure are deleted first, so the saved set matches
                // lstLines exactly. Each line then gets this figure's connection and ID before it
                // saves itself.
                DeleteLinesDB();
                foreach (CLine cl in this.lstLines)
                {
                    cl.Connection = this.Connection;
                    cl.FigureID = this.ID;
                    cl.Save();
                }
            }
            catch (Exception ex)
            {
                ErrorEventArguments e = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, e);
                // The exception is traced and rethrown rather than shown, so Save's catch reports
                // it and returns false.
                throw;
            }
        }
        #endregion
    }

}
