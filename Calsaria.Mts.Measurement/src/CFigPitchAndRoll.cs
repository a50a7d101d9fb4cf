/*
 * Defines a pitch-and-roll figure on a table jig. CreateFigure builds one pitch line along X, one
 * single-step line along Y at each X position, and a roll line running parallel to the pitch line
 * at the Y offset where those step lines end. ToAbsolute and ToAveraged turn angles into heights
 * and then copy the end heights of the Y step lines onto the matching roll line points.
 * CalculateStraightnessX and CalculateStraightnessY report the peak-to-valley height of the pitch
 * and roll lines. They expect the lines that CreateFigure adds to lstLines.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Calsaria.Support.Units;
using Calsaria.Mts.Database;
using Calsaria.Mts.Devices;

namespace Calsaria.Mts.Measurement
{
    public class CFigPitchAndRoll : CFigure
    {
        #region declarations

        /// <summary>
        /// Start position along X in length units; CreateFigure places the pitch line, the first Y
        /// step line for a moving piece, and the roll line at this X.
        /// </summary>
        double dblMinimum = 0.0;
        /// <summary>
        /// Number of measurement positions, shown read-only in the grid. InitializeObject sets it
        /// to StepCountX + 1, since n movements visit n + 1 positions, and nothing else in this
        /// class updates it.
        /// </summary>
        short shtStepCountWorkPiece = 0;
        /// <summary>
        /// End position along X. InitializeObject derives it as dblMinimum + StepCountX *
        /// StepDistanceX, and the Minimum and StepDistanceX setters in this class leave it
        /// unchanged.
        /// </summary>
        double dblMaximum = 1.0;

        #endregion

        #region properties

        /// <summary>
        /// Most overrides in this region only forward to the base member and differ from it in
        /// their attributes, which decide whether and where the property grid shows the property
        /// for this figure.
        /// </summary>
        [Browsable(true)]
        public override bool IsAbsolute
        {
            get { return base.IsAbsolute; }
            set { base.IsAbsolute = value; }
        }

        [Browsable(false)]
        public override bool ConnectPoints
        {
            get { return base.ConnectPoints; }
            set { base.ConnectPoints = value; }
        }

        [PropertyOrder(11), Browsable(false), Editor(typeof(CComboboxTypeEditor), typeof(UITypeEditor)), LocalizedCategory("txt_definition_measurement_task", enmPropertyCtgOrder.DefMeasurementFigure), LocalizedDisplayName("txt_tool_workpiece")]
        public override enmMovingToolOrPiece MovingToolOrPiece
        {
            get { return base.MovingToolOrPiece; }
            set { base.MovingToolOrPiece = value; }
        }

        [Browsable(true)]
        public override enmAxisMeasurementMode AxisMeasurementMode
        {
            get { return base.AxisMeasurementMode; }
            set { base.AxisMeasurementMode = value; }
        }

        [Browsable(true), LocalizedDisplayName("txt_measure_yaw")]
        public override bool MeasureYaw { get => base.MeasureYaw; set => base.MeasureYaw = value; }

        public override byte StepDensityX
        {
            get { return base.StepDensityX; }
            set { base.StepDensityX = value; }
        }

        [PropertyOrder(1), LocalizedCategory("txt_x", enmPropertyCtgOrder.XProps), TypeConverter(typeof(CLengthUnitTypeConverter)), LocalizedDisplayName("txt_start_position")]
        public double Minimum
        {
            get { return dblMinimum; }
            set { dblMinimum = value; }
        }

        [PropertyOrder(2), Browsable(true), BrowsableEx(enmPropertyVisibility.Always), Editor(typeof(CFigureTypeEditor), typeof(UITypeEditor)), TypeConverter(typeof(CLengthUnitTypeConverter)), LocalizedCategory("txt_x", enmPropertyCtgOrder.XProps), LocalizedDisplayName("txt_step_distance_longitudinal"), Image("img_step_distance_x_40x32")]
        public override double StepDistanceX
        {
            get { return dblStepDistanceX; }
            // Writes the base field directly, then recalculates the diagonal step distance so that
            // derived value follows every change of the X step.
            set
            {
                dblStepDistanceX = value;
                CalculateStepDistanceDiagonal();
            }
        }

        [PropertyOrder(3), LocalizedCategory("txt_x", enmPropertyCtgOrder.XProps), TypeConverter(typeof(CLengthUnitTypeConverter)), LocalizedDisplayName("txt_end_position")]
        public double Maximum
        {
            get { return dblMaximum; }
            set { dblMaximum = value; }
        }

        [PropertyOrder(4), ReadOnly(true), LocalizedCategory("txt_x", enmPropertyCtgOrder.XProps), LocalizedDisplayName("txt_number_of_measurements"), Image("txt_step_count_x_40x32")]
        public short StepCountWorkPiece
        {
            get { return shtStepCountWorkPiece; }
            set { shtStepCountWorkPiece = value; }
        }

        [PropertyOrder(5), ReadOnly(true), Browsable(false), LocalizedCategory("txt_x", enmPropertyCtgOrder.XProps), LocalizedDisplayName("txt_number_of_machine_element_movements")]
        public override short StepCountX
        {
            get { return base.StepCountX; }
            set { base.StepCountX = value; }
        }

        [PropertyOrder(6)]
        public override CMeasurementDevice MeasurementDeviceX
        {
            get { return base.MeasurementDeviceX; }
            set { base.MeasurementDeviceX = value; }
        }

        [PropertyOrder(7)]
        public override CMeasurementDevice ReferenceDeviceX
        {
            get { return base.ReferenceDeviceX; }
            set { base.ReferenceDeviceX = value; }
        }

        [Browsable(false)]
        public override short StepCountY
        {
            get { return base.StepCountY; }
            set { base.StepCountY = value; }
        }

        [Browsable(false), BrowsableEx(enmPropertyVisibility.Never), LocalizedCategory("txt_y", enmPropertyCtgOrder.YProps), LocalizedDisplayName("txt_step_distance_y"), Image("img_step_distance_y_40x32")]
        public override double StepDistanceY
        {
            get { return base.StepDistanceY; }
            set { base.StepDistanceY = value; }
        }

        [Browsable(false)]
        public override byte StepDensityY
        {
            get { return base.StepDensityY; }
            set { base.StepDensityY = value; }
        }

        [Browsable(true)]
        public override CMeasurementDevice MeasurementDeviceY
        {
            get { return base.MeasurementDeviceY; }
            set { base.MeasurementDeviceY = value; }
        }

        [Browsable(true)]
        public override CMeasurementDevice ReferenceDeviceY
        {
            get { return base.ReferenceDeviceY; }
            set { base.ReferenceDeviceY = value; }
        }

        [Browsable(false)]
        public override short StepCountZ
        {
            get { return base.StepCountZ; }
            set { base.StepCountZ = value; }
        }

        [Browsable(false)]
        public override double StepDistanceZ
        {
            get { return base.StepDistanceZ; }
            set { base.StepDistanceZ = value; }
        }

        [Browsable(false)]
        public override CMeasurementDevice MeasurementDeviceZ
        {
            get { return base.MeasurementDeviceZ; }
            set { base.MeasurementDeviceZ = value; }
        }

        [Browsable(false)]
        public override CMeasurementDevice ReferenceDeviceZ
        {
            get { return base.ReferenceDeviceZ; }
            set { base.ReferenceDeviceZ = value; }
        }

        [LocalizedCategory("txt_yaw", enmPropertyCtgOrder.YawProps), LocalizedDisplayName("txt_optical_measurement_device")]
        public override CMeasurementDevice MeasurementDeviceYaw
        {
            // The yaw device is the one registered in lstFigureDevices for the PosX/PosY direction
            // pair; the setter adds the given device under the same pair the getter queries.
            get { return lstFigureDevices.GetMeasurementDevice(enmMeasurementDirection.PosX, enmMeasurementDirection.PosY); }
            set { lstFigureDevices.Add(value, true, enmMeasurementDirection.PosX, enmMeasurementDirection.PosY, true, false, false); }
        }

        [Browsable(false)]
        public override CMargin Margin
        {
            get { return base.Margin; }
            set { base.Margin = value; }
        }

        [Browsable(false)]
        public override CSize3D FigureSize
        {
            get { return base.FigureSize; }
            set { base.FigureSize = value; }
        }

        [Browsable(false)]
        public override CSize3D ObjectSize
        {
            get { return base.ObjectSize; }
            set { base.ObjectSize = value; }
        }

        [Browsable(false)]
        public override CPoint3D ObjectLocation
        {
            get { return base.ObjectLocation; }
            set { base.ObjectLocation = value; }
        }

        #endregion

        #region constructor

        /// <summary>
        /// Both constructors end with InitializeObject, so its settings apply after whatever the
        /// base constructor has set.
        /// </summary>
        public CFigPitchAndRoll(CMeasurement objMeasurement) : base(objMeasurement)
        {
            InitializeObject();
        }

        public CFigPitchAndRoll(CMeasurement objMeasurement, DataRow dr, System.Data.SqlServerCe.SqlCeConnection cn)
           : base(objMeasurement, dr, cn)
        {
            InitializeObject();
        }

        #endregion

        #region methods

        public override void InitializeObject()
        {
            strDescription = Translation.txt_pitch_and_roll;
            figureType = enmFigureType.PitchAndRoll;
            JigType = enmJigType.Table;
            lstAssessmentMethods = new List<enmAssessmentMethod>() { enmAssessmentMethod.Averaged, enmAssessmentMethod.Absolute };
            lstAssessmentModes = new List<enmAssessmentMode>() { enmAssessmentMode.Line };
            lstViewModes3D = new List<enmViewMode3D>() { enmViewMode3D.PitchAndRollBlocks, enmViewMode3D.PitchAndRollLollipops, enmViewMode3D.PitchAndRollLineWithTwist };
            blnIsGeometryMeasurement = false;
            blnRedrawOnAssessmentChange = true;
            // One more position than movements: StepCountX 10 gives 11.
            shtStepCountWorkPiece = (short)(StepCountX + 1);
            dblScaleFactorMultiplicator = 3.0;
            vctCameraDirection = new System.Windows.Media.Media3D.Vector3D(0.4, 0.45, -0.3);
            assessmentScalaYPosition = enmScalaPosition.None;
            MovingToolOrPiece = enmMovingToolOrPiece.MovingPiece;
            blnHasColoredHeights = false;
            FigureSize.MakeBrowsable(false);

            // Example: Minimum 0, StepCountX 10 and StepDistanceX 50 give Maximum 500.
            dblMaximum = dblMinimum + (StepCountX * StepDistanceX);

        }

        public override CRectangle3D CalculateFigureBounds()
        {
            // Bounds start at the smallest step X over all lines, or at 0 when no steps exist.
            // They span StepCountX * StepDistanceX by StepCountY * StepDistanceY with no depth,
            // and the result is also cached in rcFigureBounds.
            var stps = lstLines.Select(l => l.Steps).ToList().SelectMany(s => s);
            CPoint3D location = new CPoint3D(stps.Count() > 0 ? stps.Min(stp => stp.StepLocation.X) : 0, 0, 0);
            CSize3D size = new CSize3D(StepCountX * StepDistanceX, StepCountY * StepDistanceY, 0);
            rcFigureBounds = new CRectangle3D(location, size);
            return rcFigureBounds;
        }

        public override CSize3D CalculateFigureSize()
        {
            CSize3D objSize = base.CalculateFigureSize();
            // Before a measurement exists, the length is extended by dblTableJigWidthFactor X
            // steps; once IsMeasured is true, the base size is used unchanged.
            objSize.Length += IsMeasured ? 0 : dblTableJigWidthFactor * StepDistanceX;
            return objSize;
        }

        /// <summary>
        /// Rebuilds lstLines from scratch in a fixed order (pitch line, StepCountX + 1 Y step
        /// lines, roll line) and only then calls base.CreateFigure. Example with StepCountX 10:
        /// line numbers 1, 2 to 12 and 13, and CreateLine offsets 0, 11 to 21 and 22.
        /// </summary>
        public override void CreateFigure()
        {
            short shtLineNumber = 1;
            short shtOffset = 0;
            lstLines.Clear();

            // A Calsaria2D base type is switched to multi-axis here, before the pitch line reads
            // AxisMeasurementMode below.
            if (MeasurementBaseType == enmMeasurementBaseType.Calsaria2D)
                AxisMeasurementMode = enmAxisMeasurementMode.MultiAxis;

            CLine objPitchLine = new CLine(this);
            // The Y step length is a quarter of the X travel, e.g. 10 steps of 50 give 125. It is
            // also the Y position of the roll line and sizes the pitch bar in DrawObject.
            StepDistanceY = StepDistanceX * StepCountX / 4.0;

            #region create pitch line

            objPitchLine.LineNumber = shtLineNumber;
            objPitchLine.LineLocation = new CPoint3D(dblMinimum, 0, 0, 4);
            objPitchLine.Direction = enmDirection.X;
            // With a moving piece the pitch line is measured in +X, otherwise in -X.
            objPitchLine.MeasurementDirection = movingToolOrPiece == enmMovingToolOrPiece.MovingPiece ? enmMeasurementDirection.PosX : enmMeasurementDirection.NegX;
            objPitchLine.InclinationDirection = enmMeasurementDirection.PosZ;
            // A yaw inclination direction is only assigned when MeasureYaw is set;
            // LiftLinesToAverageAngle averages each inclination direction found in the step angles
            // separately.
            objPitchLine.InclinationDirectionYaw = blnMeasureYaw ? enmMeasurementDirection.PosY : enmMeasurementDirection.Unknown;
            objPitchLine.DeviceDirection = enmMeasurementDirection.PosX;
            objPitchLine.LineType = enmLineType.PitchLine;
            // The pitch line gets StepCountX + 1 steps. The last one, index StepCountX, is marked
            // dirty and hidden below, so CalculateStraightnessX leaves it out.
            objPitchLine.StepCount = (short)(StepCountX + 1);
            objPitchLine.StepDistance = StepDistanceX;
            objPitchLine.IsFocused = true;
            objPitchLine.IsMultiaxisMeasurementLine = AxisMeasurementMode == enmAxisMeasurementMode.MultiAxis;
            objPitchLine.CreateLine(shtOffset);
            objPitchLine.Steps[StepCountX].IsDirty = true;
            objPitchLine.Steps[StepCountX].IsVisible = false;
            objPitchLine.IsDrawing2DSuppressed = true;
            lstLines.Add(objPitchLine);
            // Advance the offset by the number of steps just created, so the next line's offset
            // follows on.
            shtOffset += (short)(StepCountX + 1);
            shtLineNumber++;

            #endregion

            #region create one or more roll lines

            CLine objMultiaxlineStepLine;

            // Runs StepCountX + 1 times, one single-step line per X position including both ends;
            // the decimal counter is cast to double for the position.
            for (decimal i = 0; i <= StepCountX; i++)
            {
                objMultiaxlineStepLine = new CLine(this);
                objMultiaxlineStepLine.LineNumber = shtLineNumber;
                objMultiaxlineStepLine.LineType = enmLineType.MultiAxisStepLine;
                objMultiaxlineStepLine.StepCount = 1;
                objMultiaxlineStepLine.StepDistance = StepDistanceY;
                objMultiaxlineStepLine.Direction = enmDirection.Y;
                objMultiaxlineStepLine.MeasurementDirection = enmMeasurementDirection.PosY;
                objMultiaxlineStepLine.InclinationDirection = enmMeasurementDirection.PosZ;
                objMultiaxlineStepLine.DeviceDirection = enmMeasurementDirection.PosY;
                // For a moving piece the line stands at dblMinimum + i * StepDistanceX, otherwise
                // at StepCountX * StepDistanceX - dblMinimum + i * StepDistanceX. Example: Minimum
                // 0, 10 steps of 50 and a moving tool give X from 500 to 1000.
                objMultiaxlineStepLine.LineLocation = new CPoint3DEx(movingToolOrPiece == enmMovingToolOrPiece.MovingPiece ? dblMinimum + (double)i * StepDistanceX :(StepCountX * StepDistanceX) - dblMinimum + (double)i * StepDistanceX, 0, 0);
                // The step angle is given in degrees and converted into the angle unit the line
                // works in.
                objMultiaxlineStepLine.StepAngle = 90.0.ConvertFrom(AngleUnit.degree);
                objMultiaxlineStepLine.IsReferenceLine = false;
                objMultiaxlineStepLine.IsFocused = true;
                // The step lines stay hidden; their heights reach the roll line through
                // SetRollLineHights.
                objMultiaxlineStepLine.IsVisible = false;
                objMultiaxlineStepLine.CreateLine(shtOffset);
                lstLines.Add(objMultiaxlineStepLine);
                shtOffset++;
                shtLineNumber++;
            }

            // The roll line lies at Y = StepDistanceY, where the step lines end, with StepCountX
            // steps of StepDistanceX. It has no device direction of its own.
            CLine objRollLine = new CLine(this);
            objRollLine.LineNumber = shtLineNumber;
            objRollLine.LineLocation = new CPoint3D(dblMinimum, StepDistanceY, 0);
            objRollLine.Direction = enmDirection.X;
            objRollLine.MeasurementDirection = enmMeasurementDirection.PosX;
            objRollLine.InclinationDirection = enmMeasurementDirection.PosZ;
            objRollLine.DeviceDirection = enmMeasurementDirection.Unknown;
            objRollLine.LineType = enmLineType.RollLine;
            objRollLine.IsCrossMeasuringLine = true;
            objRollLine.IsVisible = true;
            objRollLine.StepCount = StepCountX;
            objRollLine.StepDistance = StepDistanceX;
            objRollLine.IsFocused = true;
            objRollLine.IsDrawing2DSuppressed = true;
            objRollLine.CreateLine(shtOffset);
            lstLines.Add(objRollLine);

            #endregion

            base.CreateFigure();
        }

        /// <summary>
        /// Converts every line with the current angle type, then copies step line heights onto the
        /// roll line, and only then runs the base conversion.
        /// </summary>
        public override void ToAbsolute()
        {
            foreach (CLine objLine in lstLines)
                objLine.ToAbsolute(null, angleType);

            SetRollLineHights();

            base.ToAbsolute();
        }

        /// <summary>
        /// Averaged mode is the absolute conversion followed by lifting the lines by their average
        /// angles.
        /// </summary>
        public override void ToAveraged()
        {
            ToAbsolute();
            LiftLinesToAverageAngle();
        }

        public override void ToPitchAndRollGeoApprox()
        {

        }

        public override void ToPitchAndRollLollipop()
        {

        }

        public override void ToPitchAndRollLineTwist()
        {

        }

        public override void ToPitchAndRollBlocks()
        {

        }

        /// <summary>
        /// Averages the pitch line's step angles per inclination direction and lifts the pitch line
        /// by each average. It then averages the PosZ angles of all Y step lines and lifts every
        /// step line by that one value. AngleType picks Angle, MeasuredAngle or, for any other
        /// type, ReferenceAngle.
        /// </summary>
        void LiftLinesToAverageAngle()
        {

            try
            {
                CLine lnPitchStepLine = lstLines.FirstOrDefault(ln => ln.LineType == enmLineType.PitchLine || ln.LineType == enmLineType.SecondPitchLine);
                // Without a pitch line the list stays empty, so the loop below never runs and
                // lnPitchStepLine is never dereferenced.
                List<CStepAngle> lstPitchStepAngles = lnPitchStepLine == null ? new List<CStepAngle>() : lnPitchStepLine.Steps.SelectMany(stp => stp.StepAngles).ToList();

                foreach (enmMeasurementDirection inclinationDirection in lstPitchStepAngles.Select(sa => sa.InclinationDirection).Distinct().ToList())
                {
                    double dblPitchPitch = 0;

                    if (AngleType == enmAngleType.Angle)
                        dblPitchPitch = lstPitchStepAngles.FindAll(sa => sa.InclinationDirection == inclinationDirection).Average(sa => sa.Angle);
                    else if (AngleType == enmAngleType.MeasuredAngle)
                        dblPitchPitch = lstPitchStepAngles.FindAll(sa => sa.InclinationDirection == inclinationDirection).Average(sa => sa.MeasuredAngle);
                    else
                        dblPitchPitch = lstPitchStepAngles.FindAll(sa => sa.InclinationDirection == inclinationDirection).Average(sa => sa.ReferenceAngle);

                    lnPitchStepLine.LiftLine(dblPitchPitch, inclinationDirection);
                }

                var rollLines = lstLines.FindAll(ln => ln.LineType == enmLineType.MultiAxisStepLine || ln.LineType == enmLineType.SecondMultiAxisLine);
                List<CStep> rollStepLineSteps = rollLines.Select(mal => mal.Steps).ToList().SelectMany(stp => stp).ToList();

                double dblRollPitch = 0;

                // With no step line steps the roll value is 0. If steps exist but none carries a
                // PosZ angle, Average throws InvalidOperationException, which the catch below
                // reports.
                if (AngleType == enmAngleType.Angle)
                    dblRollPitch = rollStepLineSteps.Count == 0 ? 0 : rollStepLineSteps.SelectMany(stp => stp.StepAngles).ToList().FindAll(sa => sa.InclinationDirection == enmMeasurementDirection.PosZ).Average(stp => stp.Angle);
                else if (AngleType == enmAngleType.MeasuredAngle)
                    dblRollPitch = rollStepLineSteps.Count == 0 ? 0 : rollStepLineSteps.SelectMany(stp => stp.StepAngles).ToList().FindAll(sa => sa.InclinationDirection == enmMeasurementDirection.PosZ).Average(stp => stp.MeasuredAngle);
                else
                    dblRollPitch = rollStepLineSteps.Count == 0 ? 0 : rollStepLineSteps.SelectMany(stp => stp.StepAngles).ToList().FindAll(sa => sa.InclinationDirection == enmMeasurementDirection.PosZ).Average(stp => stp.ReferenceAngle);

                // All Y step lines share one lift value, e.g. PosZ angles 2, 4 and 6 lift each by
                // 4. SetRollLineHights then passes the lifted heights to the roll line.
                foreach (var line in rollLines)
                    line.LiftLine(dblRollPitch, enmMeasurementDirection.PosZ);
                SetRollLineHights();
            }
            catch (Exception ex)
            {
                // The exception is traced and shown but not rethrown, so ToAveraged returns
                // normally with whatever lifting was done before the failure.
                ErrorEventArguments args = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, args);
                CException.ShowException(args);
            }
        }

        /// <summary>
        /// Copies the height at the far end (Point2) of each Y step line's first step onto the roll
        /// line points at the same position, matched within 0.001, then zeroes that step's start
        /// height. Example: a step line ending at (100, 125) with Z 0.8 sets the roll point at
        /// (100, 125) to Z 0.8.
        /// </summary>
        void SetRollLineHights()
        {
            List<CLine> lstMulLine = lstLines.FindAll(ln => ln.LineType == enmLineType.MultiAxisStepLine || ln.LineType == enmLineType.SecondMultiAxisLine);
            CLine lnRollLine = lstLines.FirstOrDefault(ln => ln.LineType == enmLineType.RollLine || ln.LineType == enmLineType.SecondRollLine);
            // The roll line is made visible each time its heights are set.
            if (lnRollLine != null)
                lnRollLine.IsVisible = true;
            foreach (CLine lnRollStepLine in lstMulLine)
            {
                foreach (CPoint3DEx pt in lnRollLine.GetAllPoints().FindAll(pt => pt.Equals(lnRollStepLine.FirstStep.Point2, 0.001)))
                {
                    pt.Height.Z = lnRollStepLine.Steps.First().Point2.Height.Z;
                }
                lnRollStepLine.Steps.First().Point1.Height.Z = 0;
            }
        }

        /// <summary>
        /// Peak-to-valley of the pitch line: highest minus lowest Z over both points of every
        /// non-dirty step, so the hidden last step is excluded. Example: heights from -0.3 to 1.2
        /// give 1.5.
        /// </summary>
        protected override void CalculateStraightnessX(CAssessment objAssessment)
        {

            var linePitchX = lstLines.FirstOrDefault(ln => ln.LineType == enmLineType.PitchLine || ln.LineType == enmLineType.SecondPitchLine);
            var stepsX = linePitchX.Steps.FindAll(stp => stp.IsDirty == false);

            var first = stepsX.Max(stp => Math.Max(stp.Point1.Height.Z, stp.Point2.Height.Z));
            var second = stepsX.Min(stp => Math.Min(stp.Point1.Height.Z, stp.Point2.Height.Z));
            double dblTwist = first - second;

            objAssessment.AssessmentValues.Add(new CAssessmentValue(Translation.txt_max_deviation + "-" + Translation.txt_pitch, dblTwist));
        }

        /// <summary>
        /// Same peak-to-valley over all steps of every roll line, dirty or not; those heights come
        /// from SetRollLineHights.
        /// </summary>
        protected override void CalculateStraightnessY(CAssessment objAssessment)
        {
            var lineSteps = lstLines.FindAll(ln => ln.LineType == enmLineType.RollLine || ln.LineType == enmLineType.SecondRollLine);
            List<CStep> stepsY = new List<CStep>();
            foreach (var ln in lineSteps)
                stepsY.AddRange(ln.Steps);

            double dblTwist = stepsY.Max(stp => Math.Max(stp.Point1.Height.Z, stp.Point2.Height.Z))- stepsY.Min(stp => Math.Min(stp.Point1.Height.Z, stp.Point2.Height.Z));
                
            objAssessment.AssessmentValues.Add(new CAssessmentValue(Translation.txt_max_deviation + "-" + Translation.txt_roll, dblTwist));
        }

        /// <summary>
        /// Draws a filled bar each for pitch and roll in control pixels. Model positions are offset
        /// by the control margin and multiplied by dblScaleFactor, and both bars start a third of
        /// an X step before Minimum.
        /// </summary>
        public override void DrawObject(PaintEventArgs e, double dblScaleFactor, Padding controlMargin)
        {
            float pitchLeft = (float)(controlMargin.Left + (dblMinimum + this.ObjectLocation.X - this.StepDistanceX / 3.0) * dblScaleFactor);
            // The pitch bar sits a fifth of StepDistanceY down and is a tenth of it high. E.g.
            // StepDistanceY 125 at scale 2 gives a top of margin + (Y + 25) * 2 and a height of
            // 25.
            float pitchTop = (float)(controlMargin.Top + (this.ObjectLocation.Y + this.StepDistanceY / 5.0) * dblScaleFactor);
            float pitchWidth = (float)(this.ObjectSize.Length * dblScaleFactor);
            float pitchHeight = (float)(this.StepDistanceY / 10 * dblScaleFactor);

            e.Graphics.FillRectangle(Brushes.Gainsboro, pitchLeft, pitchTop, pitchWidth, pitchHeight);
            e.Graphics.DrawRectangle(Pens.Gray, pitchLeft, pitchTop, pitchWidth, pitchHeight);

            float rollLeft = (float)(controlMargin.Left + (dblMinimum + this.ObjectLocation.X - this.StepDistanceX / 3.0) * dblScaleFactor);
            // The roll bar is placed at three fifths of ObjectSize.Width and is a tenth of that
            // width high, so it follows the object size rather than the step distance.
            float rollTop = (float)(controlMargin.Top + (this.ObjectLocation.Y + this.ObjectSize.Width / 5.0 * 3.0) * dblScaleFactor);
            float rollWidth = (float)(this.ObjectSize.Length * dblScaleFactor);
            float rollHeight = (float)(this.ObjectSize.Width / 10 * dblScaleFactor);

            e.Graphics.FillRectangle(Brushes.Gainsboro, rollLeft, rollTop, rollWidth, rollHeight);
            e.Graphics.DrawRectangle(Pens.Gray, rollLeft, rollTop, rollWidth, rollHeight);
        }

        #endregion
    }
}
