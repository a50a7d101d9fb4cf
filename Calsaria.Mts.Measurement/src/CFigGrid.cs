/*
 * Models a rectangular grid of measurement lines in the XY plane and turns the angles read along
 * them into surface heights and flatness results. Longitudinal lines run along X and are spaced in
 * Y; transversal lines run along Y and are spaced in X. Most property overrides pass straight
 * through to the base class and only change how the property grid shows them. CreateFigure builds
 * the lines, and SetDeviceDirection then reverses the last lines for a shared two-axis device or
 * the first transversal line for the Flex base types. ReadInclinations fills multi-axis readings,
 * and the ToAbsolute and To…Surface methods compute heights through objPhillips, which the
 * straightness and closing-error assessments read afterwards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlServerCe;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Media.Media3D;
using Calsaria.Support;
using Calsaria.Support.Maths;
using Calsaria.Support.Units;
using Calsaria.Mts.Devices;

namespace Calsaria.Mts.Measurement
{
    public class CFigGrid : CFigure
    {
        #region Properties

        #region Inclination

        /// <summary>
        /// Assigned by ToAbsolute, ToPhillips and ToPhilips, and read by the straightness,
        /// closing-error and correction-index assessments. It stays null until one of those
        /// conversions has run, and CalculateStraightnessX, CalculateStraightnessY and
        /// CalculateClosingError return early while it is null.
        /// </summary>
        public Phillips objPhillips;

        /// <summary>
        /// Shown in the property grid for grids. The getter and setter only forward to the base
        /// class, so any validation lives there.
        /// </summary>
        [Browsable(true)]
        public override bool IsAbsolute
        {
            get
            {
                return base.IsAbsolute;
            }
            set
            {
                base.IsAbsolute = value;
            }
        }

        /// <summary>
        /// Hidden in the property grid for grids. The value is still stored through the base class.
        /// </summary>
        [Browsable(false)]
        public override bool ConnectPoints
        {
            get
            {
                return base.ConnectPoints;
            }
            set
            {
                base.ConnectPoints = value;
            }
        }

        #endregion

        #region Proposal

        /// <summary>
        /// Listed first in the definition category and edited with CLocationTypeEditor. Warning 618
        /// (use of a member marked obsolete) is suppressed only around the Editor attribute.
        /// </summary>
        [PropertyOrderAttribute(1)]
        [Browsable(true)]
        [BrowsableEx(enmPropertyVisibility.Always)]
#pragma warning disable 618
        [Editor(typeof(CLocationTypeEditor), typeof(UITypeEditor))]
#pragma warning restore 618
        [LocalizedCategory("txt_definition_measurement_object", enmPropertyCtgOrder.Figure)]
        [LocalizedDisplayName("txt_location")]
        [Image("")]
        public override CPoint3D ObjectLocation
        {
            get
            {
                return base.ObjectLocation;
            }
            set
            {
                base.ObjectLocation = value;
            }
        }

        /// <summary>
        /// Read-only in the grid because UpdateObjectSizeAndMargin derives the margins from object
        /// size, step count and step distance. An edited margin would be overwritten on the next
        /// recalculation.
        /// </summary>
        [Browsable(true)]
        [ReadOnly(true)]
        public override CMargin Margin
        {
            get
            {
                return base.Margin;
            }
            set
            {
                base.Margin = value;
            }
        }

        [Browsable(true)]
        public override enmMeasurementBaseType MeasurementBaseType
        {
            get
            {
                return base.MeasurementBaseType;
            }

            set
            {
                base.MeasurementBaseType = value;
            }
        }

        [Browsable(true)]
        public override double ObjectLength
        {
            get
            {
                return base.ObjectLength;
            }
            set
            {
                base.ObjectLength = value;
            }
        }

        [Browsable(true)]
        public override double ObjectWidth
        {
            get
            {
                return base.ObjectWidth;
            }
            set
            {
                base.ObjectWidth = value;
            }
        }

        [Browsable(true)]
        public override double ObjectHeight
        {
            get
            {
                return base.ObjectHeight;
            }
            set
            {
                base.ObjectHeight = value;
            }
        }

        /// <summary>
        /// The proposal properties are shown for grids. FGridProposal, opened by ShowProposalForm,
        /// works on this figure.
        /// </summary>
        [Browsable(true)]
        public override string ShowGridProposal
        {
            get
            {
                return base.ShowGridProposal;
            }
            set
            {
                base.ShowGridProposal = value;
            }
        }

        /// <summary>
        /// Used in CreateFigure both as a divisor of StepCountX, to count the transversal lines,
        /// and as a multiplier of StepDistanceX, to space them. Zero makes that division throw.
        /// </summary>
        [Browsable(true)]
        public override byte StepDensityX
        {
            get
            {
                return base.StepDensityX;
            }
            set
            {
                base.StepDensityX = value;
            }
        }

        /// <summary>
        /// Used in CreateFigure both as a divisor of StepCountY, to count the longitudinal lines,
        /// and as a multiplier of StepDistanceY, to space them. Zero makes that division throw.
        /// </summary>
        [Browsable(true)]
        public override byte StepDensityY
        {
            get
            {
                return base.StepDensityY;
            }
            set
            {
                base.StepDensityY = value;
            }
        }

        #endregion

        #region Geometry

        /// <summary>
        /// X-axis geometry. StepCountX times StepDistanceX is the measured length that
        /// UpdateObjectSizeAndMargin subtracts from ObjectLength.
        /// </summary>
        [Browsable(true)]
        [LocalizedDisplayName("txt_step_count_x")]
        [LocalizedCategory("txt_x", enmPropertyCtgOrder.XProps)]
        [Image("img_step_count_x_20x16")]
        public override short StepCountX
        {
            get
            {
                return base.StepCountX;
            }
            set
            {
                base.StepCountX = value;
            }
        }

        /// <summary>
        /// Has no Browsable attribute of its own here, so its visibility comes from the base
        /// declaration.
        /// </summary>
        [LocalizedDisplayName("txt_step_distance_x")]
        [LocalizedCategory("txt_x", enmPropertyCtgOrder.XProps)]
        [Image("img_step_distance_x_40x32")]
        public override double StepDistanceX
        {
            get
            {
                return base.StepDistanceX;
            }
            set
            {
                base.StepDistanceX = value;
            }
        }

        /// <summary>
        /// Together with MeasurementDeviceY, this device decides in SetDeviceDirection and
        /// SetDeviceRotationFlags whether one two-axis device measures both directions. That check
        /// compares serial numbers.
        /// </summary>
        [LocalizedCategory("txt_x", enmPropertyCtgOrder.XProps)]
        public override CMeasurementDevice MeasurementDeviceX
        {
            get
            {
                return base.MeasurementDeviceX;
            }
            set
            {
                base.MeasurementDeviceX = value;
            }
        }

        [LocalizedCategory("txt_x", enmPropertyCtgOrder.XProps)]
        public override CMeasurementDevice ReferenceDeviceX
        {
            get
            {
                return base.ReferenceDeviceX;
            }
            set
            {
                base.ReferenceDeviceX = value;
            }
        }

        /// <summary>
        /// Y-axis geometry. StepCountY times StepDistanceY is the measured width that
        /// UpdateObjectSizeAndMargin subtracts from ObjectWidth.
        /// </summary>
        [LocalizedDisplayName("txt_step_count_y")]
        [LocalizedCategory("txt_y", enmPropertyCtgOrder.YProps)]
        [Image("img_step_count_y_20x16")]
        public override short StepCountY
        {
            get
            {
                return base.StepCountY;
            }
            set
            {
                base.StepCountY = value;
            }
        }

        [Browsable(true)]
        [LocalizedDisplayName("txt_step_distance_y")]
        [LocalizedCategory("txt_y", enmPropertyCtgOrder.YProps)]
        [Image("img_step_distance_y_40x32")]
        public override double StepDistanceY
        {
            get
            {
                return base.StepDistanceY;
            }
            set
            {
                base.StepDistanceY = value;
            }
        }

        [LocalizedCategory("txt_y", enmPropertyCtgOrder.YProps)]
        public override CMeasurementDevice MeasurementDeviceY
        {
            get
            {
                return base.MeasurementDeviceY;
            }
            set
            {
                base.MeasurementDeviceY = value;
            }
        }

        [LocalizedCategory("txt_y", enmPropertyCtgOrder.YProps)]
        public override CMeasurementDevice ReferenceDeviceY
        {
            get
            {
                return base.ReferenceDeviceY;
            }
            set
            {
                base.ReferenceDeviceY = value;
            }
        }

        /// <summary>
        /// The Z-axis members are hidden because every grid line is created at Z = 0 in the XY
        /// plane.
        /// </summary>
        [Browsable(false)]
        public override short StepCountZ
        {
            get
            {
                return base.StepCountZ;
            }
            set
            {
                base.StepCountZ = value;
            }
        }

        [Browsable(false)]
        public override double StepDistanceZ
        {
            get
            {
                return base.StepDistanceZ;
            }
            set
            {
                base.StepDistanceZ = value;
            }
        }

        [Browsable(false)]
        public override CMeasurementDevice MeasurementDeviceZ
        {
            get
            {
                return base.MeasurementDeviceZ;
            }
            set
            {
                base.MeasurementDeviceZ = value;
            }
        }

        [Browsable(false)]
        public override CMeasurementDevice ReferenceDeviceZ
        {
            get
            {
                return base.ReferenceDeviceZ;
            }
            set
            {
                base.ReferenceDeviceZ = value;
            }
        }

        /// <summary>
        /// Hidden from the grid. InitializeObject always sets SingleAxis.
        /// </summary>
        [Browsable(false)]
        public override enmAxisMeasurementMode AxisMeasurementMode
        {
            get
            {
                return base.AxisMeasurementMode;
            }

            set
            {
                base.AxisMeasurementMode = value;
            }
        }

        [Browsable(false)]
        [BrowsableEx(enmPropertyVisibility.Always)]
        public override double RotationAngle
        {
            get
            {
                return base.RotationAngle;
            }
            set
            {
                base.RotationAngle = value;
            }
        }

        #endregion

        #endregion

        #region Constructor

        /// <summary>
        /// Default constructor
        /// </summary>
        public CFigGrid(CMeasurement objMeasurement) : base(objMeasurement)
        {
            InitializeObject();
        }

        /// <summary>
        /// Passes the inclination direction to the base constructor. Like the other constructors,
        /// it then runs InitializeObject, so the grid defaults are applied last.
        /// </summary>
        public CFigGrid(CMeasurement objMeasurement, enmMeasurementDirection inclinationDirection) : base(objMeasurement, inclinationDirection)
        {
            InitializeObject();
        }

        /// <summary>
        /// Constructor from database
        /// </summary>
        public CFigGrid(CMeasurement objMeasurement, DataRow dr, SqlCeConnection cn) : base(objMeasurement, dr, cn)
        {
            // InitializeObject also runs after the database load in the base constructor. It
            // overwrites figure type, assessment lists and similar flags, and it may correct
            // ObjectLength and ObjectWidth against FigureSize.
            InitializeObject();
        }

        #endregion

        #region Functions

        /// <summary>
        /// Sets all variables to there initial values.
        /// </summary>
        public override void InitializeObject()
        {
            // The whole body runs between FreezDisabledSteps and UnfreezeDisabledSteps. Keep that
            // pair around any new steps.
            FreezDisabledSteps();
            CanDisableSteps = true;
            CanChangeReference = false;
            figureType = enmFigureType.Grid;
            blnHasCircularProps = false;
            blnHasFigureProposal = true;
            strDescription = Translation.txt_calsaria_grid;
            blnIsGeometryMeasurement = true;
            // Exactly these three methods are offered. GetCantMethodString maps each of them to
            // the string passed to objPhillips, and ISO1101 is the default.
            lstAssessmentMethods = new List<enmAssessmentMethod>() { enmAssessmentMethod.ISO1101, enmAssessmentMethod.Endpoint, enmAssessmentMethod.LinearRegression };
            lstAssessmentModes = new List<enmAssessmentMode>() { enmAssessmentMode.Surface };
            assessmentMethod = enmAssessmentMethod.ISO1101;
            assessmentMode = enmAssessmentMode.Surface;
            dblScaleFactorMultiplicator = 5;
            vctCameraDirection = new Vector3D(0.1, 0.25, -0.12);
            AxisMeasurementMode = enmAxisMeasurementMode.SingleAxis;
            HasClosingErrorCorrection = true;

            // A zero FigureSize.Length skips the check. Otherwise ObjectLength must equal figure
            // length plus left and right margin within ±0.1. Example: length 1000 with margins 20
            // and 20 accepts 1039.9 to 1040.1, and 1050 makes both length and width fall back to
            // ObjectSize.
            if (FigureSize.Length != 0)
            {
                if (dblObjectLength > FigureSize.Length + margin.Left + margin.Right + 0.1 || dblObjectLength < FigureSize.Length + margin.Left + margin.Right - 0.1)
                {
                    dblObjectLength = ObjectSize.Length;
                    dblObjectWidth = ObjectSize.Width;
                }
            }

            // Copies the possibly corrected object dimensions back so ObjectSize and the Object…
            // properties agree.
            ObjectSize.Length = ObjectLength;
            ObjectSize.Width = ObjectWidth;
            ObjectSize.Height = ObjectHeight;
            // Makes the next CreateFigure recalculate the margins, unless the figure is a child
            // figure.
            UpdateFigure = true;
            // Acts only on lines that already exist and does nothing for a measured figure, so a
            // new figure is adjusted again inside CreateFigure.
            SetDeviceDirection();
            UnfreezeDisabledSteps();
            FigureSize.MakeBrowsable(false);
        }

        /// <summary>
        /// Creates a Figure with the settings of the measurment
        /// </summary>
        public override void CreateFigure()
        {
            try
            {
                // Running step offset handed to each CreateLine, so step numbering continues
                // across lines. All longitudinal lines come first, then all transversal lines.
                short shStepCount = 0;
                // Both line families start at the corner given by the left and front margins.
                double dblX = Margin.Left;
                double dblY = Margin.Front;
                double dblZ = 0;
                FreezDisabledSteps();
                CoordinatePlain = enmCoordinatePlain.XY;
                // Lines is cleared first, so calling CreateFigure again rebuilds the grid rather
                // than adding to it.
                Lines.Clear();

                // Integer division with an inclusive bound gives StepCountY / StepDensityY + 1
                // longitudinal lines. Example: StepCountY 6 and density 2 give j = 0 to 3, which
                // is four lines at Front, Front+2d, Front+4d and Front+6d for step distance d.
                for (int j = 0; j <= StepCountY / StepDensityY; j++)
                {
                    CLine objLine = new CLine(this);
                    objLine.LineType = enmLineType.GridLine;
                    objLine.IsFocused = IsFocused;
                    objLine.LineLocation = new CPoint3DEx(dblX, dblY, dblZ);
                    // Longitudinal lines have device and measurement direction +X and inclination
                    // direction +Z. SetDeviceDirection may later reverse the device direction of
                    // the last one.
                    objLine.DeviceDirection = enmMeasurementDirection.PosX;
                    objLine.MeasurementDirection = enmMeasurementDirection.PosX;
                    objLine.InclinationDirection = enmMeasurementDirection.PosZ;
                    objLine.Direction = enmDirection.Longitudinal;
                    objLine.StepCount = StepCountX;
                    objLine.StepDistance = StepDistanceX;
                    objLine.StepDensity = StepDensityX;
                    // The line is built from the current offset before it is numbered. LineNumber
                    // is 1-based by position in Lines, and the straightness assessments look lines
                    // up by this number.
                    objLine.CreateLine(shStepCount);
                    objLine.LineNumber = (short)(Lines.Count + 1);
                    // Example with density 1, StepCountX 4 and StepCountY 6: seven longitudinal
                    // lines of four steps each bring the offset to 28 before the first transversal
                    // line, if CreateLine keeps StepCount.
                    shStepCount += objLine.StepCount;
                    Lines.Add(objLine);
                    // The spacing between lines is StepDistanceY * StepDensityY, so with density
                    // above 1 the lines skip intermediate step positions.
                    dblY += StepDistanceY * StepDensityY;
                }

                // Resets to the start corner so the transversal lines begin on the same origin as
                // the longitudinal ones.
                dblX = Margin.Left;
                dblY = Margin.Front;

                // Gives StepCountX / StepDensityX + 1 transversal lines, spaced StepDistanceX *
                // StepDensityX apart along X.
                for (int i = 0; i <= StepCountX / StepDensityX; i++)
                {
                    CLine objLine = new CLine(this);
                    objLine.LineType = enmLineType.GridLine;
                    // A 90-degree step angle, converted from degrees into the configured angle
                    // unit, marks these lines as perpendicular to the longitudinal ones.
                    objLine.StepAngle = AngleUnit.deg.ConvertFrom(90);
                    objLine.IsFocused = IsFocused;
                    objLine.LineLocation = new CPoint3DEx(dblX, dblY, dblZ);
                    objLine.DeviceDirection = enmMeasurementDirection.PosY;
                    objLine.MeasurementDirection = enmMeasurementDirection.PosY;
                    objLine.InclinationDirection = enmMeasurementDirection.PosZ;
                    objLine.Direction = enmDirection.Transversal;
                    objLine.StepCount = StepCountY;
                    objLine.StepDistance = StepDistanceY;
                    objLine.StepDensity = StepDensityY;
                    // Continues the offset after all longitudinal steps, so transversal step
                    // numbers follow on without overlap.
                    objLine.CreateLine(shStepCount);
                    objLine.LineNumber = (short)(Lines.Count + 1);
                    shStepCount += objLine.StepCount;
                    Lines.Add(objLine);
                    dblX += StepDistanceX * StepDensityX;
                }

                // Must run after both loops, because it picks the last longitudinal line and the
                // first and last transversal lines from the finished set.
                SetDeviceDirection();
                base.CreateFigure();
                // The margins are recomputed only when UpdateFigure is set and this is not a child
                // figure. Resetting the flag to true afterwards means a caller that clears it
                // suppresses recomputation for one call only.
                if (UpdateFigure && !IsChildFigure)
                {
                    UpdateObjectSizeAndMargin();
                }
                UpdateFigure = true;
                // Height is not derived from the steps. ObjectHeight is copied into both
                // FigureSize and ObjectSize.
                FigureSize.Height = ObjectSize.Height = ObjectHeight;
                UnfreezeDisabledSteps();
            }
            catch (Exception ex)
            {
                ErrorEventArguments ea = new ErrorEventArguments(MethodInfo.GetCurrentMethod(), ex);
                CTrace.TraceException(this, ea);
                CException.ShowErrorMessage(ea);
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }

        /// <summary>
        /// Derives symmetric margins from object size and grid extent and keeps ObjectSize equal to
        /// the Object… properties.
        /// </summary>
        public override void UpdateObjectSizeAndMargin()
        {
            try
            {
                ObjectSize.Length = ObjectLength;
                ObjectSize.Width = ObjectWidth;
                ObjectSize.Height = ObjectHeight;
                // Half of the last of the four decimals kept by the rounding below, used to split
                // a margin that cannot be halved exactly.
                double floatDelta = 0.0005;
                // The free length is rounded to four decimals before the sign test, so a tiny
                // negative float error still counts as zero. Grid extents larger than the object
                // set both margins to zero.
                if (Math.Round(ObjectLength - StepCountX * StepDistanceX, 4, MidpointRounding.AwayFromZero) >= 0)
                {
                    // Example: ObjectLength 1000 with 9 steps of 100 leaves 100, so each side gets
                    // 50.
                    margin.Left = (ObjectLength - StepCountX * StepDistanceX) / 2;

                    // Counts the characters after the last '.' of the margin's default string
                    // form. At exactly four characters, and when the length unit is not inch,
                    // 0.0005 moves from right to left. Example: 12.3455 becomes Left 12.346 and
                    // Right 12.345, and the sum is unchanged.
                    if (margin.Left.ToString().Split('.').Last().Count() == 4 && CMeasurement.LengthUnit != LengthUnit.inch)
                    {
                        margin.Right = margin.Left - floatDelta;
                        margin.Left += floatDelta;
                    }
                    else
                    {
                        margin.Right = margin.Left;
                    }
                }
                else
                {
                    margin.Left = margin.Right = 0;
                }

                // Same split for the width. Front and back use the identical rule, but without the
                // inch exception.
                if (Math.Round((ObjectWidth - StepCountY * StepDistanceY), 4, MidpointRounding.AwayFromZero) >= 0)
                {
                    margin.Front = (ObjectWidth - StepCountY * StepDistanceY) / 2;

                    if (margin.Front.ToString().Split('.').Last().Count() == 4)
                    {
                        margin.Back = margin.Front - floatDelta;
                        margin.Front += floatDelta;
                    }
                    else
                    {
                        margin.Back = margin.Front;
                    }
                }
                else
                {
                    margin.Front = margin.Back = 0;
                }
            }
            catch (Exception ex)
            {
                ErrorEventArguments ea = new ErrorEventArguments(MethodInfo.GetCurrentMethod(), ex);
                CTrace.TraceException(this, ea);
                CException.ShowException(ea);
            }
        }

        /// <summary>
        /// Checks if there are any multiaxis devices and if so sets the locations and
        /// measurement direction of the two lines.
        /// </summary>
        private void SetDeviceDirection()
        {
            // A figure that already holds measured data keeps its device directions and line
            // positions.
            if (IsMeasured)
            {
                return;
            }
            CMeasurementDevice objMeasurementDeviceX = MeasurementDeviceX;
            CMeasurementDevice objMeasurementDeviceY = MeasurementDeviceY;

            // These stay null when the figure has no lines of that kind. The first branch does not
            // check them because it requires lstLines to be non-empty.
            CLine objLongitudinalLine = LongitudinalLines.Count == 0 ? null : LongitudinalLines.Last();
            CLine objTransversalLine = TransversalLines.Count == 0 ? null : TransversalLines.Last();
            CLine objFirstTransversalLine = TransversalLines.Count == 0 ? null : TransversalLines.First();

            // The first branch applies when X and Y use the same serial number and the device type
            // qualifies as two-axis. The figure is then switched to the Calsaria2D base type, and
            // the last lines of each family are reversed.
            if (objMeasurementDeviceX != null
                && objMeasurementDeviceY != null
                && lstLines.Count > 0
                && objMeasurementDeviceX.SerialNumber == objMeasurementDeviceY.SerialNumber
                && (objMeasurementDeviceX.CalsariaDeviceType == enmCalsariaDeviceType.Calsaria_2d_unsupported
                    || objMeasurementDeviceX.MeasurementDeviceType == enmMeasurementDeviceType.Criterion && objMeasurementDeviceX.IsMultiAxisDevice)
                && (objMeasurementDeviceY.CalsariaDeviceType == enmCalsariaDeviceType.Calsaria_2d_unsupported
                    || objMeasurementDeviceX.MeasurementDeviceType == enmMeasurementDeviceType.Criterion && objMeasurementDeviceX.IsMultiAxisDevice))
            {
                MeasurementBaseType = enmMeasurementBaseType.Calsaria2D;
                objLongitudinalLine.DeviceDirection = enmMeasurementDirection.NegX;
                // Select with a side-effect lambda. ToList forces every step to be visited, and
                // the list it assigns holds the same step objects with their device direction set.
                objLongitudinalLine.Steps = objLongitudinalLine.Steps.Select(stp => { stp.DeviceDirection = enmMeasurementDirection.NegX; return stp; }).ToList();

                // Moves the last transversal line to the far Y edge. Example: 6 steps of 100 with
                // front margin 50 put it at Y = 650, measured in −Y.
                objTransversalLine.LineLocation.Y = StepCountY * StepDistanceY + margin.Front;
                objTransversalLine.MeasurementDirection = enmMeasurementDirection.NegY;
                objTransversalLine.DeviceDirection = enmMeasurementDirection.NegY;
                // Rebuilds the moved line starting at StepCountTotal − StepCountY, so its steps
                // keep the last range of step numbers.
                objTransversalLine.CreateLine((short)(StepCountTotal - StepCountY));
                // ReadInclinations uses IsLastStep on this line to start averaging the reversal
                // angles.
                objTransversalLine.Steps.Last().IsLastStep = true;
            }
            else if ((MeasurementBaseType == enmMeasurementBaseType.Flex_70_270
                || MeasurementBaseType == enmMeasurementBaseType.Flex_50_300)
                && objLongitudinalLine != null && objFirstTransversalLine != null)
            {
                objLongitudinalLine.DeviceDirection = enmMeasurementDirection.NegX;
                objLongitudinalLine.Steps = objLongitudinalLine.Steps.Select(stp => { stp.DeviceDirection = enmMeasurementDirection.NegX; return stp; }).ToList();
                // The first step of each reversed line asks for a device rotation against the
                // measurement direction.
                objLongitudinalLine.FirstStep.RotateDevice = enmRotateDevice.AgainstMeasurementDirection;

                objFirstTransversalLine.LineLocation.Y = margin.Front;
                objFirstTransversalLine.DeviceDirection = enmMeasurementDirection.NegY;
                objFirstTransversalLine.Steps = objFirstTransversalLine.Steps.Select(stp => { stp.DeviceDirection = enmMeasurementDirection.NegY; return stp; }).ToList();
                objFirstTransversalLine.FirstStep.RotateDevice = enmRotateDevice.AgainstMeasurementDirection;
            }
        }

        /// <summary>
        /// Sets the rotation flag at the fist steps of the two lines.
        /// </summary>
        public override void SetDeviceRotationFlags()
        {
            try
            {
                CMeasurementDevice objMeasurementDeviceX = MeasurementDeviceX;
                CMeasurementDevice objMeasurementDeviceY = MeasurementDeviceY;
                CMeasurementDevice objReferenceDeviceX = ReferenceDeviceX;
                CMeasurementDevice objReferenceDeviceY = ReferenceDeviceY;
                // Despite its name, this keeps the lines measuring along ±Y that still have at
                // least one enabled step. Lines with all steps disabled are ignored.
                List<CLine> lstLinesX = lstLines.FindAll(ln => ln.MeasurementDirection.Abs() == enmMeasurementDirection.PosY && ln.Steps.FindAll(stp => !stp.IsDisabled).Count > 0);

                // The null-conditional leaves the step null when there is no LastLineX, and the
                // first block is then skipped.
                CStep objFistStep1 = LastLineX?.FirstEnabledStep;
                CStep objFistStep2 = lstLinesX.Count == 0 ? null : lstLinesX.First().FirstEnabledStep;
                CStep objFistStep3 = lstLinesX.Count < 2 ? null : lstLinesX[1].FirstEnabledStep;
                // A device counts as two-axis here when it is of the unsupported 2D type, or when
                // it is a Criterion device flagged as multi-axis.
                bool blnIsMultiAxis = objMeasurementDeviceX != null
                    && (objMeasurementDeviceX.CalsariaDeviceType == enmCalsariaDeviceType.Calsaria_2d_unsupported
                    || objMeasurementDeviceX.MeasurementDeviceType == enmMeasurementDeviceType.Criterion && objMeasurementDeviceX.IsMultiAxisDevice);

                if (objFistStep1 != null)
                {
                    // Decision order: no X device gives None. A two-axis device gives
                    // AgainstMeasurementDirection. Otherwise the Flex base types give
                    // AgainstMeasurementDirection and all others None.
                    objFistStep1.RotateDevice = objMeasurementDeviceX == null ? enmRotateDevice.None : blnIsMultiAxis ? enmRotateDevice.AgainstMeasurementDirection : (MeasurementBaseType == enmMeasurementBaseType.Flex_70_270 || MeasurementBaseType == enmMeasurementBaseType.Flex_50_300) ? enmRotateDevice.AgainstMeasurementDirection : enmRotateDevice.None;
                    // Only a two-axis device asks the user to rotate. Child figures never prompt,
                    // whatever the device.
                    objFistStep1.UserAction = objMeasurementDeviceX == null ? enmUserAction.Nothing : blnIsMultiAxis ? enmUserAction.RotateDevice : enmUserAction.Nothing;
                    if (objFistStep1.ParentLine.ParentFigure.IsChildFigure)
                    {
                        objFistStep1.UserAction = enmUserAction.Nothing;
                    }
                }

                // At least two enabled Y-direction lines are needed before their first steps are
                // flagged.
                if (objFistStep2 != null && objFistStep3 != null)
                {
                    switch (MeasurementBaseType)
                    {
                        case enmMeasurementBaseType.Calsaria2D:
                            // For Calsaria2D, the first Y line rotates in measurement direction
                            // unless the Y device is itself multi-axis.
                            objFistStep2.RotateDevice = objMeasurementDeviceY.IsMultiAxisDevice ? enmRotateDevice.None : enmRotateDevice.MeasurementDirection;
                            break;

                        case enmMeasurementBaseType.Flex_70_270:
                        case enmMeasurementBaseType.Flex_50_300:
                            // The Flex base types rotate the first Y line against the measurement
                            // direction and the second with it.
                            objFistStep2.RotateDevice = enmRotateDevice.AgainstMeasurementDirection;
                            objFistStep3.RotateDevice = enmRotateDevice.MeasurementDirection;
                            break;

                        default:
                            // Otherwise a rotation is flagged only when both reference devices
                            // exist and are equal. Any missing device gives None.
                            objFistStep2.RotateDevice = objReferenceDeviceX != null && objReferenceDeviceY != null ? objReferenceDeviceX.Equals(objReferenceDeviceY) ? enmRotateDevice.MeasurementDirection : enmRotateDevice.None : enmRotateDevice.None;
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorEventArguments ea = new ErrorEventArguments(MethodInfo.GetCurrentMethod(), ex);
                CTrace.TraceException(this, ea);
                CException.ShowException(ea);
            }
        }

        /// <summary>
        /// The proposal dialog is modal. It is closed and disposed only after ShowDialog returns.
        /// </summary>
        public override void ShowProposalForm(Form frmParent)
        {
            FGridProposal frmGridProposal = new FGridProposal(this);
            frmGridProposal.ShowDialog(frmParent);
            frmGridProposal.Close();
            frmGridProposal.Dispose();
        }

        #region Meaurement

        /// <summary>
        /// Handles a single two-axis device on the last X and last Y line and leaves every other
        /// case to the base implementation.
        /// </summary>
        public override void ReadInclinations(CMeasurementProcessor mp, List<CFigureDevice> lstCurrentDevices, CStep stpMultiAxis)
        {
            CFigureDevice objDeviceX = mp.CurrentFigure.FigureDevices.GetFigureMeasurementDevice(enmMeasurementDirection.PosX, enmMeasurementDirection.PosZ);
            CFigureDevice objDeviceY = mp.CurrentFigure.FigureDevices.GetFigureMeasurementDevice(enmMeasurementDirection.PosY, enmMeasurementDirection.PosZ);
            // Falls back to the base reading when either axis has no device or when values are
            // typed in by terminal input.
            if (objDeviceX == null || objDeviceY == null || wayOfMeasurement == enmWayOfMeasurement.TerminalInput)
            {
                base.ReadInclinations(mp, lstCurrentDevices, stpMultiAxis);
                return;
            }
            // Also falls back unless both axes use the same serial number and both devices report
            // multi-axis.
            if (objDeviceX.Device.SerialNumber != objDeviceY.Device.SerialNumber || !objDeviceX.Device.IsMultiAxisDevice || !objDeviceY.Device.IsMultiAxisDevice)
            {
                base.ReadInclinations(mp, lstCurrentDevices, stpMultiAxis);
                return;
            }


            // Last() below throws when either list is empty. That exception is not caught in this
            // method.
            List<CLine> lstLinesX = lstLines.FindAll(ln => ln.MeasurementDirection.Abs() == enmMeasurementDirection.PosX);
            List<CLine> lstLinesY = lstLines.FindAll(ln => ln.MeasurementDirection.Abs() == enmMeasurementDirection.PosY);

            CLine objLine1 = lstLinesX.Last();
            CLine objLine2 = lstLinesY.Last();

            // On the last X line, the device's stable angle is stored with inverted sign. The
            // reference angle keeps its sign, and the X component of the processor deltas is used.
            if (mp.CurrentLine.Equals(objLine1))
            {
                CStep objReversalStep = mp.CurrentFigure.GetMultiaxisDeviceReversalStep(mp.CurrentStep);

                CMeasurementDevice objDeviceZ = FigureDevices.GetMeasurementDevice(mp.CurrentStep);
                CMeasurementDevice objReferenceDevice = FigureDevices.GetReferenceDevice(mp.CurrentStep);
                mp.CurrentStep.MeasuredAngle = objDeviceZ.StableAngle * -1;
                mp.CurrentStep.ReferenceAngle = objReferenceDevice == null ? 0 : objReferenceDevice.StableAngle;
                mp.CurrentStep.DeltaRefAngle = mp.DeltaRefAngle.X;

                // The step keeps a separate angle entry per device and inclination direction. The
                // matching entry gets the same values plus ReferenceAngleX, and a missing entry is
                // skipped.
                CStepAngle objStepAngle = CStepAngle.GetStepAngle(mp.CurrentStep.StepAngles, mp.CurrentStep.DeviceDirection, mp.CurrentStep.InclinationDirection);
                if (objStepAngle != null)
                {
                    objStepAngle.MeasuredAngle = objDeviceZ.StableAngle * -1;
                    objStepAngle.ReferenceAngle = objReferenceDevice == null ? 0 : objReferenceDevice.StableAngle;

                    objStepAngle.ReferenceAngleX = objStepAngle.ReferenceAngle;
                    objStepAngle.DeltaRefAngle = mp.DeltaRefAngle.X;
                    objStepAngle.DeltaMeasuredAngle = mp.DeltaMeasuredAngle.X;
                    objStepAngle.DeltaReferenceAngle = mp.DeltaReferenceAngle.X;
                }
                // The paired step, read at the same moment, uses the opposite convention: measured
                // angle as read, reference and Y deltas negated.
                if (stpMultiAxis != null)
                {
                    CMeasurementDevice objDeviceZ2 = FigureDevices.GetMeasurementDevice(stpMultiAxis);
                    CMeasurementDevice objReferenceDevice2 = FigureDevices.GetReferenceDevice(stpMultiAxis);
                    double referenceAngle = objReferenceDevice2 == null ? 0 : objReferenceDevice2.StableAngle;
                    stpMultiAxis.MeasuredAngle = objDeviceZ2.StableAngle;
                    stpMultiAxis.ReferenceAngle = referenceAngle * -1;
                    stpMultiAxis.DeltaRefAngle = mp.DeltaRefAngle.Y * -1;

                    CStepAngle objStepAngle2 = CStepAngle.GetStepAngle(stpMultiAxis.StepAngles, stpMultiAxis.DeviceDirection, stpMultiAxis.InclinationDirection);
                    if (objStepAngle2 != null)
                    {
                        objStepAngle2.MeasuredAngle = objDeviceZ2.StableAngle;
                        objStepAngle2.ReferenceAngle = referenceAngle * -1;
                        objStepAngle2.ReferenceAngleY = objStepAngle2.ReferenceAngle;
                        objStepAngle2.DeltaRefAngle = mp.DeltaRefAngle.Y * -1;
                        objStepAngle2.DeltaMeasuredAngle = mp.DeltaMeasuredAngle.Y * -1;
                        objStepAngle2.DeltaReferenceAngle = mp.DeltaReferenceAngle.Y * -1;
                    }
                }

                // Example of the reversal angle: step values measured 10, reference 2, delta 0.5,
                // with current DeltaRefAngle.Y 1, device 6 and reference 1. That gives (10 − 2 +
                // (1 − 0.5) + (6 + 1)) / 2 = 7.75.
                if (objReversalStep != null)
                {
                    CMeasurementDevice objDeviceRev = FigureDevices.GetMeasurementDevice(objReversalStep);
                    CMeasurementDevice objRefDeviceRev = FigureDevices.GetReferenceDevice(objReversalStep);
                    double dblRefAngleRev = objRefDeviceRev == null ? 0 : objRefDeviceRev.StableAngle;
                    double dblStepReversalAngle = (objReversalStep.MeasuredAngle - objReversalStep.ReferenceAngle
                        + (mp.DeltaRefAngle.Y - objReversalStep.DeltaRefAngle) + (objDeviceRev.StableAngle - (dblRefAngleRev * -1))) / 2;
                    objReversalStep.StepReversalAngle = dblStepReversalAngle;

                    CStepAngle objStepAngleRev = CStepAngle.GetStepAngle(objReversalStep.StepAngles, objReversalStep.DeviceDirection, objReversalStep.InclinationDirection);
                    if (objStepAngleRev != null)
                    {
                        objStepAngleRev.StepReversalAngle = dblStepReversalAngle;
                    }
                }
            }
            else if (mp.CurrentLine.Equals(objLine2))
            {
                CStep objReversalStep = mp.CurrentFigure.GetMultiaxisDeviceReversalStep(mp.CurrentStep);
                CMeasurementDevice objDeviceZ = FigureDevices.GetMeasurementDevice(mp.CurrentStep);
                CMeasurementDevice objReferenceDevice = FigureDevices.GetReferenceDevice(mp.CurrentStep);
                double referenceAngle = objReferenceDevice == null ? 0 : objReferenceDevice.StableAngle;
                mp.CurrentStep.MeasuredAngle = objDeviceZ.StableAngle;
                mp.CurrentStep.ReferenceAngle = referenceAngle * -1;
                mp.CurrentStep.DeltaRefAngle = mp.DeltaRefAngle.Y * -1;

                CStepAngle objStepAngle = CStepAngle.GetStepAngle(mp.CurrentStep.StepAngles, mp.CurrentStep.DeviceDirection, mp.CurrentStep.InclinationDirection);
                if (objStepAngle != null)
                {
                    objStepAngle.MeasuredAngle = objDeviceZ.StableAngle;
                    objStepAngle.ReferenceAngle = referenceAngle * -1;
                    objStepAngle.ReferenceAngleY = objStepAngle.ReferenceAngle;
                    objStepAngle.DeltaRefAngle = mp.DeltaRefAngle.Y * -1;
                    objStepAngle.DeltaMeasuredAngle = mp.DeltaMeasuredAngle.Y * -1;
                    objStepAngle.DeltaReferenceAngle = mp.DeltaReferenceAngle.Y * -1;
                }

                if (objReversalStep != null)
                {
                    CMeasurementDevice objDeviceRev = FigureDevices.GetMeasurementDevice(objReversalStep);
                    CMeasurementDevice objRefDeviceRev = FigureDevices.GetReferenceDevice(objReversalStep);
                    double dblRefAngleRev = objRefDeviceRev == null ? 0 : objRefDeviceRev.StableAngle;
                    // Same averaging as on the X line, but the delta difference uses the X
                    // component of DeltaRefAngle.
                    double dblStepReversalAngle = (objReversalStep.MeasuredAngle - objReversalStep.ReferenceAngle
                        + (mp.DeltaRefAngle.X - objReversalStep.DeltaRefAngle) + (objDeviceRev.StableAngle - (dblRefAngleRev * -1))) / 2;
                    objReversalStep.StepReversalAngle = dblStepReversalAngle;

                    CStepAngle objStepAngleRev = CStepAngle.GetStepAngle(objReversalStep.StepAngles, objReversalStep.DeviceDirection, objReversalStep.InclinationDirection);
                    if (objStepAngleRev != null)
                    {
                        objStepAngleRev.StepReversalAngle = dblStepReversalAngle;
                    }
                }

                // Runs once, on the step flagged in SetDeviceDirection, after both reversed lines
                // have their reversal angles.
                if (mp.CurrentStep.IsLastStep)
                {
                    // Steps with a reversal angle of exactly zero count as unset and are excluded.
                    // An empty set yields a mean of 0.
                    List<CStep> lstStepsX = mp.CurrentFigure.Lines.FindAll(ln => ln.MeasurementDirection.Abs() == enmMeasurementDirection.PosX).SelectMany(lnX => lnX.Steps).ToList().FindAll(stp => stp.StepReversalAngle != 0);
                    double dblMittlereUmkehrspaneX = lstStepsX.Count == 0 ? 0 : lstStepsX.Average(stp => stp.StepReversalAngle);

                    List<CStep> lstStepsY = mp.CurrentFigure.Lines.FindAll(ln => ln.MeasurementDirection.Abs() == enmMeasurementDirection.PosY).SelectMany(lnY => lnY.Steps).ToList().FindAll(stp => stp.StepReversalAngle != 0);
                    double dblMittlereUmkehrspaneY = lstStepsY.Count == 0 ? 0 : lstStepsY.Average(stp => stp.StepReversalAngle);

                    // Example: X reversal angles 3 and 5 give a mean of 4, so every step of the
                    // last X line gets 8. The height is recalculated afterwards so it reflects the
                    // new value.
                    foreach (CStep stepLn1 in objLine1.Steps)
                    {
                        stepLn1.LineReversalAngle = 2 * dblMittlereUmkehrspaneX;
                        stepLn1.Height = stepLn1.CalculateStepHeight(angleType);
                        CStepAngle objStepAngleLn1 = CStepAngle.GetStepAngle(stepLn1.StepAngles, stepLn1.DeviceDirection, stepLn1.InclinationDirection);
                        if (objStepAngleLn1 != null)
                        {
                            objStepAngleLn1.LineReversalAngle = 2 * dblMittlereUmkehrspaneX;
                        }
                    }

                    foreach (CStep stepLn2 in objLine2.Steps)
                    {
                        // The Y line gets minus twice its mean, matching the negated sign
                        // convention used for Y readings above.
                        stepLn2.LineReversalAngle = -2 * dblMittlereUmkehrspaneY;
                        stepLn2.Height = stepLn2.CalculateStepHeight(angleType);
                        CStepAngle objStepAngleLn2 = CStepAngle.GetStepAngle(stepLn2.StepAngles, stepLn2.DeviceDirection, stepLn2.InclinationDirection);
                        if (objStepAngleLn2 != null)
                        {
                            objStepAngleLn2.LineReversalAngle = -2 * dblMittlereUmkehrspaneY;
                        }
                    }
                }
            }
            else
            {
                // Lines other than the last X and last Y line are read by the base implementation.
                base.ReadInclinations(mp, lstCurrentDevices, stpMultiAxis);
            }
        }
        #endregion

        #region Conversion

        /// <summary>
        /// Intentionally empty for grids; end-point results come from ToEndPointSurface instead.
        /// </summary>
        public override void ToEndPoint()
        {
        }

        public override void ToLinearRegression()
        {
            base.ToLinearRegression();
        }

        /// <summary>
        /// First converts every line to heights, then passes the figure through a Phillips object
        /// with the chosen adjusting lines and writes the heights back. Closing-error correction
        /// selects GetPhillipsHeights over GetHeights. An empty method string is passed here,
        /// unlike ToPhillips.
        /// </summary>
        public override void ToAbsolute()
        {
            try
            {
                CTrace.TraceStartMethod();
                ToAbsoluteWithoutPhilips();
                CInterfaceFigure figInterface = ToInterfaceFigure();
                int adjustingLongitudinalLine = GetAdjustingLongitudinalLine(figInterface);
                int adjustingTransversalLine = GetAdjustingTransversalLine(figInterface);

                // Replacing objPhillips here also changes what the later straightness and
                // closing-error assessments read.
                objPhillips = new Phillips(figInterface, adjustingLongitudinalLine, adjustingTransversalLine);
                figInterface = IsClosingErrorCorrectionOn ? objPhillips.GetPhillipsHeights("") : objPhillips.GetHeights("");
                UpdateFigureHeights(figInterface);
            }
            catch (Exception ex)
            {
                ErrorEventArguments ea = new ErrorEventArguments(MethodInfo.GetCurrentMethod(), ex);
                CTrace.TraceException(this, ea);
                CException.ShowException(ea);
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }

        /// <summary>
        /// Converts each line to heights independently, before any Phillips step.
        /// </summary>
        private void ToAbsoluteWithoutPhilips()
        {
            CTrace.TraceStartMethod();
            // With one shared two-axis device, X lines are converted before Y lines. The last Y
            // line is then converted again and lifted by the height at the end of its own last
            // step.
            if (IsMeasurementDeviceMultiaxis())
            {
                List<CLine> lstLinesX = lstLines.FindAll(ln => ln.MeasurementDirection.Abs() == enmMeasurementDirection.PosX);
                List<CLine> lstLinesY = lstLines.FindAll(ln => ln.MeasurementDirection.Abs() == enmMeasurementDirection.PosY);
                foreach (CLine objLn in lstLinesX)
                {
                    objLn.ToAbsolute(null, angleType);
                }
                foreach (CLine objLn in lstLinesY)
                {
                    objLn.ToAbsolute(null, angleType);
                }
                CLine objRotationReferenceLn = lstLinesY.Last();
                objRotationReferenceLn.ToAbsolute(null, angleType);
                objRotationReferenceLn.LiftLine(objRotationReferenceLn.LastStep.Point2.Height.Z);
            }
            else
            {
                // Without a shared two-axis device, lines are converted in Lines order,
                // longitudinal first as built by CreateFigure.
                foreach (CLine objLine in Lines)
                {
                    objLine.ToAbsolute(null, angleType);
                }
            }
            CTrace.TraceEndMethod();
        }

        /// <summary>
        /// Converts the figure to a "Phillips" figure
        /// </summary>
        /// <returns>
        /// Returns the interface object of the Phillips figure
        /// </returns>
        private CInterfaceFigure ToPhillips()
        {
            try
            {
                CTrace.TraceStartMethod();
                CInterfaceFigure figInterface = ToInterfaceFigure();
                int adjustingLongitudinalLine = GetAdjustingLongitudinalLine(figInterface);
                int adjustingTransversalLine = GetAdjustingTransversalLine(figInterface);

                objPhillips = new Phillips(figInterface, adjustingLongitudinalLine, adjustingTransversalLine);
                // Unlike ToAbsolute, it passes the assessment method string from
                // GetCantMethodString. The returned interface figure carries the tilt plane
                // coefficients read by the surface methods.
                CInterfaceFigure figInt = IsClosingErrorCorrectionOn ? objPhillips.GetPhillipsHeights(GetCantMethodString()) : objPhillips.GetHeights(GetCantMethodString());
                UpdateFigureHeights(figInt);
                return figInt;
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }

        /// <summary>
        /// Same as ToAbsolute's Phillips step, but with the tilt plane A, B and C preset on the
        /// interface figure before the calculation.
        /// </summary>
        private CInterfaceFigure ToPhilips(double dblA, double dblB, double dblC)
        {
            CInterfaceFigure figInterface = ToInterfaceFigure();
            figInterface.TiltPlainA = dblA;
            figInterface.TiltPlainB = dblB;
            figInterface.TiltPlainC = dblC;

            int adjustingLongitudinalLine = GetAdjustingLongitudinalLine(figInterface);
            int adjustingTransversalLine = GetAdjustingTransversalLine(figInterface);

            objPhillips = new Phillips(figInterface, adjustingLongitudinalLine, adjustingTransversalLine);
            figInterface = IsClosingErrorCorrectionOn ? objPhillips.GetPhillipsHeights("") : objPhillips.GetHeights("");
            UpdateFigureHeights(figInterface);

            return figInterface;
        }

        /// <summary>
        /// Copies the heights from the interface figure back onto the figure's points. A point
        /// matches when both X and Y agree within 0.001, and every figure point at that position is
        /// updated, including repeated points.
        /// </summary>
        private void UpdateFigureHeights(CInterfaceFigure figInterface)
        {
            CTrace.TraceStartMethod(figInterface);
            System.Diagnostics.Stopwatch swTasks = new System.Diagnostics.Stopwatch();
            swTasks.Start();
            // Longitudinal and transversal lines are updated on two parallel tasks. Each task
            // reads only its own line family and its own interface list.
            Task t1 = Task.Run(() =>
            {
                List<CInterfaceLine> lstLongitudinalLines = figInterface.LongitudinalLines;
                List<CPoint3DEx> lstPoints1 = LongitudinalLines.SelectMany(l => l.GetAllPoints()).ToList();
                foreach (CInterfaceLine lnInterface in lstLongitudinalLines)
                {
                    foreach (CInterfacePoint pInterface in lnInterface.Points)
                    {
                        double dblX = pInterface.X;
                        double dblY = pInterface.Y;
                        foreach (CPoint3DEx p in lstPoints1.FindAll(delegate(CPoint3DEx p) { return CMts.Equals(p.X, dblX, 0.001) && CMts.Equals(p.Y, dblY, 0.001); }))
                        {
                            p.Height.Z = pInterface.Height;
                        }
                    }
                }
            });

            Task t2 = Task.Run(() =>
            {
                List<CInterfaceLine> lstTransversalLines = figInterface.TransversalLines;
                List<CPoint3DEx> lstPoints2 = TransversalLines.SelectMany(l => l.GetAllPoints()).ToList();
                foreach (CInterfaceLine lnInterface in lstTransversalLines)
                {
                    foreach (CInterfacePoint pInterface in lnInterface.Points)
                    {
                        double dblX = pInterface.X;
                        double dblY = pInterface.Y;
                        foreach (CPoint3DEx p in lstPoints2.FindAll(delegate(CPoint3DEx p) { return CMts.Equals(p.X, dblX, 0.001) && CMts.Equals(p.Y, dblY, 0.001); }))
                        {
                            p.Height.Z = pInterface.Height;
                        }
                    }
                }
            });

            // Blocks until both tasks finish. An exception inside a task is raised here, wrapped
            // in an AggregateException.
            t1.Wait();
            t2.Wait();

            CTrace.TraceEndMethod();
            swTasks.Stop();
        }

        /// <summary>
        /// Heights are computed first, then the Phillips step. The tilt plane from that step
        /// defines the ISO 1101 result. On failure the error is shown and a zero plane is returned.
        /// </summary>
        public override CISO1101 ToIso1101Surface()
        {
            try
            {
                ToAbsoluteWithoutPhilips();
                CInterfaceFigure figInterface = ToPhillips();
                return new CISO1101(figInterface.TiltPlainA, figInterface.TiltPlainB, figInterface.TiltPlainC);
            }
            catch (Exception ex)
            {
                ErrorEventArguments ea = new ErrorEventArguments(MethodInfo.GetCurrentMethod(), ex);
                CTrace.TraceException(this, ea);
                CException.ShowException(ea);
                return new CISO1101(0, 0, 0);
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }

        /// <summary>
        /// Same sequence as ToIso1101Surface, but the plane is wrapped as a linear regression
        /// result. Which plane is computed follows assessmentMethod through GetCantMethodString.
        /// </summary>
        public override CLinearRegression ToLinearRegressionSurface()
        {
            try
            {
                CTrace.TraceStartMethod();
                ToAbsoluteWithoutPhilips();
                CInterfaceFigure figInterface = ToPhillips();
                return new CLinearRegression(figInterface.TiltPlainA, figInterface.TiltPlainB, figInterface.TiltPlainC);
            }
            catch (Exception ex)
            {
                ErrorEventArguments ea = new ErrorEventArguments(MethodInfo.GetCurrentMethod(), ex);
                CTrace.TraceException(this, ea);
                CException.ShowException(ea);
                return new CLinearRegression(0, 0, 0);
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }

        /// <summary>
        /// Same sequence again, returning an end-point result. It returns a zero plane after
        /// showing any error.
        /// </summary>
        public override CEndPoint ToEndPointSurface()
        {
			try
            {
                ToAbsoluteWithoutPhilips();
                CInterfaceFigure figInterface = ToPhillips();
                return new CEndPoint(figInterface.TiltPlainA, figInterface.TiltPlainB, figInterface.TiltPlainC);
            }
            catch (Exception ex)
            {
                ErrorEventArguments ea = new ErrorEventArguments(MethodInfo.GetCurrentMethod(), ex);
                CTrace.TraceException(this, ea);
                CException.ShowException(ea);
                return new CEndPoint(0, 0, 0);
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }

        /// <summary>
        /// Recomputes the heights against the given plane coefficients through ToPhilips and
        /// replaces objPhillips.
        /// </summary>
        public override void PanFigure(double dblA, double dblB, double dblC)
        {
            ToPhilips(dblA, dblB, dblC);
        }
        #endregion

        #region Evaluation Methods

        /// <summary>
        /// Calculates the straightness in x-direction
        /// </summary>
        protected override void CalculateStraightnessX(CAssessment objAssessment)
        {
            CTrace.TraceStartMethod(objAssessment);
            // Depends on a Phillips object from an earlier conversion. Without one, it traces a
            // warning and adds no value.
            if (objPhillips == null)
            {
                CTrace.TraceWarning("Philips object was null. Straightness Y was not calculated");
                return;
            }
            try
            {
                CInterfaceFigure figInterface = ToInterfaceFigure();
                CInterfaceLine lnInterface = new CInterfaceLine();
                // lnInterface is passed by reference and replaced by the line with the largest
                // deviation. A null line means there is nothing to report.
                double value = objPhillips.GetMaxLongitudinalLineDeviation(GetCantMethodString(), figInterface, ref lnInterface);
                if (lnInterface == null)
                {
                    return;
                }

                // The label is the translated assessment name plus "X-" and the line's 1-based
                // number.
                objAssessment.AssessmentValues.Add(new CAssessmentValue(objAssessment.AssessmentType.ScriptedTranslation() + " X-" + lnInterface.LineNumber, value));

                // Works because the interface line numbers follow the LineNumber values assigned
                // in CreateFigure. No match leaves AssociatedLine null.
                CLine lnParent = lstLines.FirstOrDefault(l => l.LineNumber == lnInterface.LineNumber);
                objAssessment.AssociatedLine = lnParent;

                if (blnSweepDirectionX)
                {
                    CalculateSegmentStraightness(objAssessment);
                }
            }
            catch (Exception ex)
            {
                ErrorEventArguments ea = new ErrorEventArguments(MethodInfo.GetCurrentMethod(), ex);
                CTrace.TraceException(this, ea);
                CException.ShowException(ea);
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }

        /// <summary>
        /// Calculates the straightness in y-direction
        /// </summary>
        protected override void CalculateStraightnessY(CAssessment objAssessment)
        {
            CTrace.TraceStartMethod(objAssessment);
            if (objPhillips == null)
            {
                CTrace.TraceWarning("Philips object was null. Straightness Y was not calculated");
                return;
            }
            try
            {
                CInterfaceFigure figInterface = ToInterfaceFigure();
                CInterfaceLine lnInterface = new CInterfaceLine();
                double value = objPhillips.GetMaxTransversalLineDeviation(GetCantMethodString(), figInterface, ref lnInterface);
                if (lnInterface == null)
                {
                    return;
                }

                // Transversal lines are numbered after all longitudinal ones, so the longitudinal
                // count is subtracted. Example: seven longitudinal lines and line number 9 give
                // "Y-2".
                objAssessment.AssessmentValues.Add(new CAssessmentValue(objAssessment.AssessmentType.ScriptedTranslation() + " Y-" + ((lnInterface.LineNumber) - figInterface.LongitudinalLines.Count), value));

                CLine lnParent = lstLines.FirstOrDefault(l => l.LineNumber == lnInterface.LineNumber);
                objAssessment.AssociatedLine = lnParent;

                if (blnSweepDirectionY)
                {
                    CalculateSegmentStraightness(objAssessment);
                }
            }
            catch (Exception ex)
            {
                ErrorEventArguments ea = new ErrorEventArguments(MethodInfo.GetCurrentMethod(), ex);
                CTrace.TraceException(this, ea);
                CException.ShowException(ea);
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }

        /// <summary>
        /// Calculates the closing error.
        /// </summary>
        public override void CalculateClosingError(CAssessment objAssessment)
        {
            CTrace.TraceStartMethod(objAssessment);
            // Reports the maximum closing error only when correction is off. With correction on,
            // CalculateCorrectionIndex reports the mean instead, so at most one of the two adds a
            // value.
            if (IsClosingErrorCorrectionOn || objPhillips == null)
            {
                return;
            }
            objAssessment.AssessmentValues.Add(new CAssessmentValue(objAssessment.AssessmentName, objPhillips.MaxClosingError));
            CTrace.TraceEndMethod();
        }
        #endregion

        /// <summary>
        /// True only when both axis devices exist, share a serial number and both report
        /// multi-axis. ToAbsoluteWithoutPhilips and the adjusting-line choice depend on this.
        /// </summary>
        public override bool IsMeasurementDeviceMultiaxis()
        {
            CFigureDevice objDeviceX = FigureDevices.GetFigureMeasurementDevice(enmMeasurementDirection.PosX, enmMeasurementDirection.PosZ);
            CFigureDevice objDeviceY = FigureDevices.GetFigureMeasurementDevice(enmMeasurementDirection.PosY, enmMeasurementDirection.PosZ);
            if (objDeviceX == null || objDeviceY == null)
            {
                return false;
            }
            return objDeviceX.Device.SerialNumber == objDeviceY.Device.SerialNumber && (objDeviceX.Device.IsMultiAxisDevice && objDeviceY.Device.IsMultiAxisDevice);
        }

        /// <summary>
        /// The same test applied to the reference devices of X and Y.
        /// </summary>
        private bool IsReferenceDeviceMultiaxis()
        {
            CFigureDevice objDeviceX = FigureDevices.GetFigureReferenceDevice(enmMeasurementDirection.PosX, enmMeasurementDirection.PosZ);
            CFigureDevice objDeviceY = FigureDevices.GetFigureReferenceDevice(enmMeasurementDirection.PosY, enmMeasurementDirection.PosZ);
            if (objDeviceX == null || objDeviceY == null)
            {
                return false;
            }
            return objDeviceX.Device.SerialNumber == objDeviceY.Device.SerialNumber && (objDeviceX.Device.IsMultiAxisDevice && objDeviceY.Device.IsMultiAxisDevice);
        }

        /// <summary>
        /// Assessment methods outside the three offered in InitializeObject map to an empty string.
        /// </summary>
        private string GetCantMethodString()
        {
            switch (assessmentMethod)
            {
                case enmAssessmentMethod.Endpoint:
                    return "EndPoint";
                case enmAssessmentMethod.LinearRegression:
                    return "LinearRegression";
                case enmAssessmentMethod.ISO1101:
                    return "ISO1101";
            }

            return "";
        }

        #region Drawing

        /// <summary>
        /// Outlines the grid as a four-corner polygon. The corners are the start and end of the
        /// first longitudinal line, followed by the end and start of the last one.
        /// </summary>
        public override System.Drawing.Drawing2D.GraphicsPath GetGraphicPath(double dblScaleFactor, Padding margin, enmCoordinatePlain coordinatePlain)
        {
            System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath();

            List<CLine> lstLongitudinalLines = LongitudinalLines;

            // The offset is clamped to at most zero, so only negative coordinates shift the
            // drawing. A child figure uses the minimum over all its siblings, so every sibling
            // shares one origin.
            double minX = IsChildFigure ? Math.Min(ParentFigure.ChildFigures.Min(f => f.FigureBounds.Location.X), 0) : Math.Min(FigureBounds.Location.X, 0);
            double minY = IsChildFigure ? Math.Min(ParentFigure.ChildFigures.Min(f => f.FigureBounds.Location.Y), 0) : Math.Min(FigureBounds.Location.Y, 0);

            // Each corner is shifted, scaled, then offset by the left margin and reduced by the
            // top margin. Example: minX −20, X 10, scale 2 and left margin 5 give (10 + 20) · 2 +
            // 5 = 65. First() throws on a grid without longitudinal lines.
            PointF p = lstLongitudinalLines.First().FirstStep.Point1.ToPointF(CoordinatePlain);
            p.X -= (float)minX;
            p.X *= (float)dblScaleFactor;
            p.Y -= (float)minY;
            p.Y *= (float)dblScaleFactor;
            p.X += (float)margin.Left;
            p.Y -= (float)margin.Top;

            PointF p1 = lstLongitudinalLines.First().LastStep.Point2.ToPointF(CoordinatePlain);
            p1.X -= (float)minX;
            p1.X *= (float)dblScaleFactor;
            p1.Y -= (float)minY;
            p1.Y *= (float)dblScaleFactor;
            p1.X += (float)margin.Left;
            p1.Y -= (float)margin.Top;

            PointF p2 = lstLongitudinalLines.Last().LastStep.Point2.ToPointF(CoordinatePlain);
            p2.X -= (float)minX;
            p2.X *= (float)dblScaleFactor;
            p2.Y -= (float)minY;
            p2.Y *= (float)dblScaleFactor;
            p2.X += (float)margin.Left;
            p2.Y -= (float)margin.Top;

            PointF p3 = lstLongitudinalLines.Last().FirstStep.Point1.ToPointF(CoordinatePlain);
            p3.X -= (float)minX;
            p3.X *= (float)dblScaleFactor;
            p3.Y -= (float)minY;
            p3.Y *= (float)dblScaleFactor;
            p3.X += (float)margin.Left;
            p3.Y -= (float)margin.Top;

            gp.AddPolygon(new PointF[4] { p, p1, p2, p3 });

            return gp;
        }

        public override void DrawFigureName(Graphics g, System.Drawing.Color clrFigureName, UFigureLayout2D objFigureLayout)
        {
            // The name is anchored near horizontally and far vertically. Drawing itself is left to
            // the base overload that takes the format.
            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Near;
            sf.LineAlignment = StringAlignment.Far;

            base.DrawFigureName(g, clrFigureName, objFigureLayout, sf);
        }

        public override void DrawCoordinateSystemLines(Graphics g, double dblScaleFactor, Padding margin)
        {
            // The offset is 3% of the mean of length and width. Example: 1000 and 600 give 800 ·
            // 0.03 = 24.
            double lineOffset = (FigureSize.Length + FigureSize.Width) / 2 * (0.03);
            CPoint3D p1 = this.FirstLine.FirstStep.Point1;
            CPoint3D p2 = this.FirstLine.LastStep.Point2;

            // Red marks the first line and blue the first Y line. The opposite signs put the two
            // markers on opposite sides of their lines.
            DrawParallelLine(g, p1, p2, dblScaleFactor, margin, lineOffset, Color.Red);

            p1 = this.FirstLineY.FirstStep.Point1;
            p2 = this.FirstLineY.LastStep.Point2;

            DrawParallelLine(g, p1, p2, dblScaleFactor, margin, -lineOffset, Color.Blue);
        }

        #endregion

        #region Zusätzliche Funktionen

        /// <summary>
        /// Returns the index of the last interface longitudinal line when a shared two-axis device
        /// measured the last line, or when any measured line has a reversed device. Otherwise it
        /// returns −1.
        /// </summary>
        private int GetAdjustingLongitudinalLine(CInterfaceFigure figInterface)
        {
            if (IsMeasurementDeviceMultiaxis() && LongitudinalLines.Last().IsMeasured)
            {
                return figInterface.LongitudinalLines.Count - 1;
            }
            if (LongitudinalLines.FirstOrDefault(ln => ln.MeasurementDirection == ln.DeviceDirection.Inv() && ln.IsMeasured) != null)
            {
                return figInterface.LongitudinalLines.Count - 1;
            }

            return -1;
        }

        /// <summary>
        /// A shared two-axis device selects the last transversal line, matching its reversal in
        /// SetDeviceDirection. A reversed measured line selects index 0, which is the first line
        /// the Flex branch reverses. Otherwise it returns −1.
        /// </summary>
        private int GetAdjustingTransversalLine(CInterfaceFigure figInterface)
        {
            if (IsMeasurementDeviceMultiaxis() && TransversalLines.Last().IsMeasured)
            {
                return figInterface.TransversalLines.Count - 1;
            }
            if (TransversalLines.FirstOrDefault(ln => ln.MeasurementDirection == ln.DeviceDirection.Inv() && ln.IsMeasured) != null)
            {
                return 0;
            }

            return -1;
        }

        /// <summary>
        /// Calculates the correction index.
        /// </summary>
        protected override void CalculateCorrectionIndex(CAssessment objAssessment)
        {
            // Adds the mean closing error only while closing-error correction is on. This
            // complements CalculateClosingError.
            if (!IsClosingErrorCorrectionOn)
            {
                return;
            }
            objAssessment.AssessmentValues.Add(new CAssessmentValue(objAssessment.AssessmentType.ScriptedTranslation(), objPhillips.MeanClosingError));
        }
        #endregion

        #endregion
    }
}
