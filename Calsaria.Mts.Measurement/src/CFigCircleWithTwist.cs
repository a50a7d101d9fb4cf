/*
 * Builds and evaluates a circular measuring figure: one closed circle line of StepCountX chord
 * steps, plus one radial twist line crossing the circle at each step position. CreateFigure
 * derives the chord length and the twist radii, then lays out the circle first and the twist lines
 * after it with continuous step numbers. The evaluation methods convert measured heights
 * (absolute, endpoint, linear regression, ISO 1101) and may apply the closing correction to the
 * circle. They re-lift every twist line so its height at the crossing matches the circle. Line and
 * twist modes then hide the twist lines or the circle, and CalculateFlatness reports the resulting
 * maximum deviation.
 */
namespace Calsaria.Mts.Measurement
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Data;
    using System.Data.SqlServerCe;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Forms;
    using Calsaria.Mts.Devices;
    using Calsaria.Support.Maths;
    using Calsaria.Support.Units;

    /// <summary>
    /// This class describes a circular figure with an inspection line in the axial and the radial direction.
    /// </summary>
    public class CFigCircleWithTwist : CFigure
    {
        #region Fields

        /// <summary>
        /// Backing store for ShowOnlyTwist; this class reads and writes it only through that
        /// property.
        /// </summary>
        private bool blnShowOnlyTwist;

        #endregion //Fields

        #region Properties

        /// <summary>
        /// These overrides change only how the property grid shows base members; each getter and
        /// setter forwards to the base, so hiding a property does not change its stored value.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public override bool IsAbsolute
        {
            get { return base.IsAbsolute; }
            set { base.IsAbsolute = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public override bool ConnectPoints
        {
            get { return base.ConnectPoints; }
            set { base.ConnectPoints = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public override enmMeasurementBaseType MeasurementBaseType
        {
            get { return base.MeasurementBaseType; }
            set { base.MeasurementBaseType = value; }
        }

        /// <summary>
        /// CreateFigure derives StepDistanceX and both twist radii from the radius, so a new value
        /// reaches the lines only when the figure is created again.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        public override double Radius
        {
            get { return base.Radius; }
            set { base.Radius = value; }
        }

        /// <summary>
        /// Gets or sets the step count of the circular line.
        /// </summary>
        [PropertyOrder(2)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Editor(typeof(CCircleStepsTypeEditor), typeof(UITypeEditor))]
        [LocalizedDisplayNameAttribute("txt_step_count")]
        [LocalizedCategoryAttribute("txt_circle_properties", enmPropertyCtgOrder.XProps)]
        [IntegerValidator(MinValue = 4, MaxValue = 100)]
        [ImageAttribute("img_step_count_x_40x32")]
        public override short StepCountX
        {
            // The validator allows 4 to 100 steps; the value fixes both the circle's step count
            // and the number of twist lines, one per circle step.
            get { return base.StepCountX; }
            set { base.StepCountX = value; }
        }

        /// <summary>
        /// Gets or sets the distance of the steps in the scan path.
        /// </summary>
        [PropertyOrder(3)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.ReadOnly(true)]
        [LocalizedDisplayNameAttribute("txt_step_distance_circle")]
        [LocalizedCategoryAttribute("txt_circle_properties", enmPropertyCtgOrder.XProps)]
        [ImageAttribute("img_step_distance_x_40x32")]
        public override double StepDistanceX
        {
            // Read-only in the grid because CreateFigure overwrites it with the chord length
            // 2·Radius·sin(π/StepCountX); Radius 100 with 8 steps gives about 76.54.
            get { return base.StepDistanceX; }
            set { base.StepDistanceX = value; }
        }

        /// <summary>
        /// Gets or sets the measurement device in x-direction.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [LocalizedDisplayNameAttribute("txt_measurement_device")]
        [LocalizedCategoryAttribute("txt_circle_properties", enmPropertyCtgOrder.XProps)]
        public override CMeasurementDevice MeasurementDeviceX
        {
            // The X devices belong to the circle line, so the grid groups them under the circle
            // properties.
            get { return base.MeasurementDeviceX; }
            set { base.MeasurementDeviceX = value; }
        }

        /// <summary>
        /// Gets or sets the reference device in x-direction.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [LocalizedDisplayNameAttribute("txt_reference_device")]
        [LocalizedCategoryAttribute("txt_circle_properties", enmPropertyCtgOrder.XProps)]
        public override CMeasurementDevice ReferenceDeviceX
        {
            get { return base.ReferenceDeviceX; }
            set { base.ReferenceDeviceX = value; }
        }

        /// <summary>
        /// Gets or sets the inspection line for the axial twist.
        /// </summary>
        [PropertyOrder(1)]
        [System.ComponentModel.Browsable(true)]
        [LocalizedCategoryAttribute("txt_twist", enmPropertyCtgOrder.YProps)]
        [System.ComponentModel.TypeConverter(typeof(CEnumTwistSymmetrieTypeConverter))]
        public override enmTwistSymmetry TwistSymmetry
        {
            // Chooses where each twist line crosses its circle step: Left at the step's start
            // point, Right at its end point, Center at the chord midpoint. CreateFigure,
            // GetTwistRadius and LiftTwistLine all branch on it.
            get { return base.TwistSymmetry; }
            set { base.TwistSymmetry = value; }
        }

        /// <summary>
        /// Gets/sets the inspection line for the radial twist
        /// </summary>
        [PropertyOrder(2)]
        [System.ComponentModel.Browsable(true)]  
        [LocalizedCategoryAttribute("txt_twist", enmPropertyCtgOrder.YProps)]
        public override enmTwistSymmetryRadial TwistSymmetryRadial
        {
            // Center puts the crossing in the middle of each twist line; Asymmetric puts it
            // StepCountInward steps from the inner end, which also shifts the inner and outer
            // twist radii.
            get { return base.TwistSymmetryRadial; }
            set { base.TwistSymmetryRadial = value; }
        }

        /// <summary>
        /// Gets/sets the twist step count
        /// </summary>
        [PropertyOrder(3)]
        [System.ComponentModel.Browsable(true)]
        [LocalizedDisplayNameAttribute("txt_step_count")]
        [IntegerValidator(MinValue = 1, MaxValue = 10)]
        [LocalizedCategoryAttribute("txt_twist", enmPropertyCtgOrder.YProps)]
        [ImageAttribute("img_step_count_y_20x16")]
        public override short StepCountY
        {
            get
            {
                // The validator allows 1 to 10 steps per twist line; CreateFigure reserves this
                // many step numbers for each twist line.
                return base.StepCountY;
            }

            set
            {
                base.StepCountY = value;
            }
        }
                      
        /// <summary>
        /// Gets or sets the distance of the steps in the scan path.
        /// </summary>
        [PropertyOrder(4)]
        [System.ComponentModel.Browsable(true)]
        [LocalizedDisplayNameAttribute("txt_step_distance_twist")]
        [LocalizedCategoryAttribute("txt_twist", enmPropertyCtgOrder.YProps)]
        [ImageAttribute("img_step_distance_y_40x32")]
        public override double StepDistanceY
        {
            get
            {
                // Length of one twist step; with StepCountY it gives the radial span of each twist
                // line, so 4 steps of 10 span 40.
                return base.StepDistanceY;
            }

            set
            {
                base.StepDistanceY = value;
            }
        }

        /// <summary>
        /// Gets/sets the axial step count from outside to inside
        /// </summary>
        [PropertyOrder(5)]
        [System.ComponentModel.Browsable(false)]
        [LocalizedDisplayNameAttribute("txt_step_count_inward")]
        [IntegerValidator(MinValue = 0, MaxValue = 10)]
        [LocalizedCategoryAttribute("txt_twist", enmPropertyCtgOrder.YProps)]
        [ImageAttribute("txt_step_count_transversal")]
        public override short StepCountDiagonal
        {
            get
            {
                // Hidden from the grid but still used: StepCountInward reads it as the number of
                // twist steps inside the crossing in the Asymmetric radial mode. The validator
                // allows 0 to 10.
                return base.StepCountDiagonal;
            }

            set
            {
                base.StepCountDiagonal = value;
            }
        }

        /// <summary>
        /// Gets or sets the measurement device of the longitudinal line
        /// </summary>
        [PropertyOrder(6)]
        [System.ComponentModel.Browsable(true)]
        [LocalizedDisplayNameAttribute("txt_measurement_device")]
        [LocalizedCategoryAttribute("txt_twist", enmPropertyCtgOrder.YProps)]
        [System.ComponentModel.TypeConverter(typeof(CMeasurementDeviceTypeConverter))]
        [ImageAttribute("")]
        public override CMeasurementDevice MeasurementDeviceY
        {
            get { return base.MeasurementDeviceY; }
            set { base.MeasurementDeviceY = value; }
        }

        /// <summary>
        /// Gets or sets the reference device of a transversal line.
        /// </summary>
        [PropertyOrder(7)]
        [System.ComponentModel.Browsable(true)]
        [LocalizedDisplayNameAttribute("txt_reference_device")]
        [LocalizedCategoryAttribute("txt_twist", enmPropertyCtgOrder.YProps)]
        public override CMeasurementDevice ReferenceDeviceY
        {
            get { return base.ReferenceDeviceY; }
            set { base.ReferenceDeviceY = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public override bool HasRotation
        {
            // This figure always reports rotation, whatever the base would return.
            get { return true; }
        }

        [System.ComponentModel.Browsable(false)]
        public override enmAxisMeasurementMode AxisMeasurementMode
        {
            get { return base.AxisMeasurementMode; }
            set { base.AxisMeasurementMode = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public override short StepCountZ
        {
            get { return base.StepCountZ; }
            set { base.StepCountZ = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public override CMargin Margin
        {
            get { return base.Margin; }
            set { base.Margin = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public override CSize3D ObjectSize
        {
            get { return base.ObjectSize; }
            set { base.ObjectSize = value; }
        }

        /// <summary>
        /// ObjectLocation stays visible while Margin and ObjectSize are hidden, yet CreateFigure
        /// still places the circle at Margin.Left and Margin.Front.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        public override CPoint3D ObjectLocation
        {
            get { return base.ObjectLocation; }
            set { base.ObjectLocation = value; }
        }

        /// <summary>
        /// Gets/sets the axial step count from outside to inside
        /// </summary>
        private short StepCountInward
        {
            get
            {
                // Same value as StepCountDiagonal; the radius formulas and LiftTwistLine use
                // either name for the inward step count.
                return this.StepCountDiagonal;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public bool ShowOnlyTwist
        {
            get
            {
                return this.blnShowOnlyTwist;
            }

            set
            {
                this.blnShowOnlyTwist = value;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the CFigCircleWithTwist class.
        /// </summary>
        public CFigCircleWithTwist(CMeasurement objMeasurement) : base(objMeasurement)
        {
            // InitializeObject runs once the base constructor has finished, so the figure type,
            // flags and assessment choices set there are in place after construction.
            this.InitializeObject();
        }

        /// <summary>
        /// Initializes a new instance of the CFigCircleWithTwist class.
        /// </summary>
        /// <param name="objMeasurement">Measurement for assigning figure.</param>
        /// <param name="dr">Data row containing data from the data base.</param>
        /// <param name="cn">Connection to the data base.</param>
        public CFigCircleWithTwist(CMeasurement objMeasurement, DataRow dr, SqlCeConnection cn) : base(objMeasurement, dr, cn)
        {
            // InitializeObject runs after the base constructor has read the data row, so its fixed
            // settings, IsAbsolute among them, take precedence over stored values.
            this.InitializeObject();
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Initializes the variables of the class.
        /// </summary>
        public override void InitializeObject()
        {
            // Fixes the figure's kind and capabilities: steps cannot be disabled, the reference
            // cannot be changed, closing-error correction is offered and heights start absolute.
            this.figureType = enmFigureType.CircleWithTwist;
            this.CanDisableSteps = false;
            this.CanChangeReference = false;
            // The X, Y and Z property groups appear according to whether the assigned devices have
            // steps in each direction.
            this.blnHasXProps = this.HasDeviceStepsX;
            this.blnHasYProps = this.HasDeviceStepsY;
            this.blnHasZProps = this.HasDeviceStepsZ;
            this.blnHasCircularProps = true;
            this.blnIsGeometryMeasurement = true;
            this.blnHasColoredHeights = false;
            this.HasClosingErrorCorrection = true;
            this.blnHasLineOnOff = true;
            this.IsAbsolute = true;

            this.dblScaleFactorMultiplicator = 4;
            // The offered choices are limited to these three methods and three modes, and
            // CalculateFlatness handles every pair of them.
            this.lstAssessmentMethods = new List<enmAssessmentMethod>() { enmAssessmentMethod.Absolute, enmAssessmentMethod.ISO1101, enmAssessmentMethod.LinearRegression };
            this.lstAssessmentModes = new List<enmAssessmentMode>() { enmAssessmentMode.Surface, enmAssessmentMode.Line, enmAssessmentMode.Twist };

            this.vctCameraDirection = new System.Windows.Media.Media3D.Vector3D(0, 0.25, -0.08);
        }

        /// <summary>
        /// Creates the circular figure and the measurement lines.
        /// The lines are created accordingly to their direction, step distance, step count and start position.
        /// The index of the first StepNr is added to the last StepNr of the previous line.
        /// </summary>
        public override void CreateFigure()
        {
            // Chord length of one circle step: 2·Radius·sin of half the step angle. Math.Sin works
            // in radians, so the converted 180° acts as π; Radius 100 and 4 steps give
            // 2·100·sin(π/4) ≈ 141.42. It must be set before GetTwistRadius, which reads it in
            // Center symmetry.
            this.StepDistanceX = 2 * dblRadius * Math.Sin(AngleUnit.Degrees.ConvertFrom(180.0) / this.StepCountX);
            double dblXStart = this.Margin.Left;
            double dblYStart = this.Margin.Front;
            double dblZStart = 0;

            short intStepNr = 0;

            // The twist radius is where the twist lines cross the circle; the minimum and maximum
            // are where each twist line begins and ends radially. A twist radius of 100 with four
            // centered steps of 10 gives 80 and 120.
            double dblRadiusTwist = this.GetTwistRadius();
            double dblRadiusMin = this.GetTwistInnerRadius(dblRadiusTwist);
            double dblRadiusMax = this.GetTwistOuterRadius(dblRadiusTwist);

            this.CoordinatePlain = enmCoordinatePlain.XY;

            // Clearing first keeps a repeated CreateFigure from stacking a second set of lines on
            // the first.
            this.Lines.Clear();

            // The circle line is added first and takes step numbers from 0, so the twist lines'
            // numbers follow after it.
            CLine lnRingRadial = new CLine(this);
            lnRingRadial.LineNumber = 1;
            lnRingRadial.Direction = enmDirection.Clockwise;
            lnRingRadial.LineType = enmLineType.CircleLine;
            lnRingRadial.LineLocation = new CPoint3DEx(dblXStart, dblYStart, dblZStart);
            lnRingRadial.IsFocused = this.IsFocused;
            lnRingRadial.MeasurementDirection = enmMeasurementDirection.Circular;
            lnRingRadial.InclinationDirection = enmMeasurementDirection.PosZ;
            lnRingRadial.DeviceDirection = enmMeasurementDirection.Circular;
            // The circle line gets the radius as its step distance and the full angle per step as
            // its step angle, so 8 steps give 2π/8 ≈ 0.785 rad.
            lnRingRadial.StepDistance = dblRadius;
            lnRingRadial.StepCount = this.StepCountX;
            lnRingRadial.StepAngle = (float)(2 * Math.PI / this.StepCountX);

            lnRingRadial.CreateLine(intStepNr);
            this.Lines.Add(lnRingRadial);

            // Step numbers run on across lines: with 8 circle steps and 4 twist steps, the twist
            // lines start at 8, 12, 16 and so on.
            intStepNr += this.StepCountX;

            //Create the twist lines.
            double dblStepAngle = 2 * Math.PI / this.StepCountX;

            // Start angle of the first twist line. Left uses 0, the first step's start point;
            // Right uses one full step later; any other symmetry uses half a step, so Center lines
            // hit chord midpoints. Each later line adds one step angle.
            double dblLineAngle = this.twistSymmetry == enmTwistSymmetry.Left ? 0 :
                                  this.twistSymmetry == enmTwistSymmetry.Right ? AngleUnit.Degrees.ConvertFrom(360.0) / this.StepCountX :
                                  AngleUnit.Degrees.ConvertFrom(360.0) / 2 / this.StepCountX;

            for (int i = 0; i < this.StepCountX; i++)
            {
                // Each twist line is placed on the inner radius at its angle; with Left symmetry,
                // inner radius 80 and angle 0, the start is (Margin.Left + 80, Margin.Front).
                double dblX = dblXStart + dblRadiusMin * Math.Cos(dblLineAngle);
                double dblY = dblYStart + dblRadiusMin * Math.Sin(dblLineAngle);

                CLine lnDiagonalLine = new CLine(this);
                lnDiagonalLine.LineNumber = (short)(this.lstLines.Count + 1);
                lnDiagonalLine.Direction = enmDirection.Right;
                lnDiagonalLine.LineType = enmLineType.TwistLine;
                lnDiagonalLine.LineLocation = new CPoint3D(dblX, dblY, 0);
                lnDiagonalLine.IsFocused = this.IsFocused;
                lnDiagonalLine.MeasurementDirection = enmMeasurementDirection.PosY;
                lnDiagonalLine.InclinationDirection = enmMeasurementDirection.PosZ;
                lnDiagonalLine.DeviceDirection = enmMeasurementDirection.Radial;
                lnDiagonalLine.StepDistance = this.StepDistanceY;
                lnDiagonalLine.StepCount = this.StepCountY;
                // Here StepAngle carries the line's radial direction angle, not a rotation per
                // step as on the circle line.
                lnDiagonalLine.StepAngle = dblLineAngle;

                lnDiagonalLine.CreateLine(intStepNr);
                this.Lines.Add(lnDiagonalLine);

                // Both counters advance per line, so the next twist line gets the following step
                // numbers and the next angle.
                intStepNr += this.StepCountY;
                dblLineAngle += dblStepAngle;
            }

            // The base finishes the figure only after all lines exist, so it sees the circle and
            // every twist line.
            base.CreateFigure();
        }

        /// <summary>
        /// Calculates the size of the object including the margins.
        /// </summary>
        /// <returns>CSize3D object.</returns>
        public override CSize3D CalculateObjectSize()
        {
            return base.CalculateObjectSize();
        }

        /// <summary>
        /// Returns the radius at which the twist lines cross the circle. In Center symmetry they
        /// cross chord midpoints, which lie sqrt(R² − (chord/2)²) from the center, so R 100 with
        /// chord 141.42 gives 70.71. The other symmetries cross at step points on the circle
        /// itself, giving R. The result depends on StepDistanceX already matching the current
        /// Radius and StepCountX.
        /// </summary>
        private double GetTwistRadius()
        {
            double dblRadiusTwist = this.Radius;

            //Calculate the twist radius
            if (this.twistSymmetry == enmTwistSymmetry.Center)
            {
                dblRadiusTwist = Math.Sqrt(Math.Pow(this.Radius, 2) - Math.Pow(this.StepDistanceX / 2, 2));
            }
            else
            {
                dblRadiusTwist = this.Radius;
            }

            return dblRadiusTwist;
        }

        public double GetTwistOuterRadius()
        {
            // Passing NaN makes the overload work out the twist radius itself.
            return this.GetTwistOuterRadius(double.NaN);
        }

        public double GetTwistOuterRadius(double dblTwistRadius)
        {
            if (double.IsNaN(dblTwistRadius))
            {
                dblTwistRadius = this.GetTwistRadius();
            }

            // The default span places half of the twist steps on each side of the crossing; only
            // the Asymmetric mode changes it.
            double dblRadiusOuter = dblTwistRadius + this.StepCountY * this.StepDistanceY / 2;

            switch (this.twistSymmetryRadial)
            {
                case enmTwistSymmetryRadial.Center:
                    {
                        dblRadiusOuter = dblTwistRadius + this.StepCountY * this.StepDistanceY / 2;
                        break;
                    }

                case enmTwistSymmetryRadial.Asymmetric:
                    {
                        // Asymmetric: the steps that are not inward lie outside the crossing, so
                        // twist radius 100, 4 steps of 10 and 1 inward give 100 + 3·10 = 130.
                        dblRadiusOuter = dblTwistRadius + (this.StepCountY - this.StepCountInward) * this.StepDistanceY;
                        break;
                    }
            }

            // The outer radius is never reported below Radius. For example, Center symmetry with
            // twist radius 70.71 and one centered step of 10 gives 75.71, which is raised to 100.
            dblRadiusOuter = dblRadiusOuter < this.Radius ? this.Radius : dblRadiusOuter;

            return dblRadiusOuter;
        }

        public double GetTwistInnerRadius(double dblTwistRadius)
        {
            // Mirrors the outer radius on the inner side: 4 centered steps of 10 around 100 give
            // 80, and the Asymmetric mode with 1 inward step gives 90.
            double dblRadiusInner = dblTwistRadius - this.StepDistanceY * this.StepCountY / 2;

            switch (this.twistSymmetryRadial)
            {
                case enmTwistSymmetryRadial.Center:
                    {
                        dblRadiusInner = dblTwistRadius - this.StepDistanceY * this.StepCountY / 2;
                        break;
                    }

                case enmTwistSymmetryRadial.Asymmetric:
                    {
                        dblRadiusInner = dblTwistRadius - this.StepCountInward * this.StepDistanceY;
                        break;
                    }
            }

            return dblRadiusInner;
        }

        /// <summary>
        /// Recalculates the surface according to the assessment method and mode
        /// and adds the maximum deviation to the assessment.
        /// </summary>
        /// <param name="objAssessment">Assessment receiving the calculated value.</param>
        protected override void CalculateFlatness(CAssessment objAssessment)
        {
            // Absolute ignores the mode; the other two methods pick a surface, line or twist
            // calculation. Any other method or mode leaves the heights as they are, and the
            // maximum deviation below is still added.
            switch (this.assessmentMethod)
            {
                case enmAssessmentMethod.Absolute:
                    {
                        this.ToAbsolute();
                        break;
                    }

                case enmAssessmentMethod.LinearRegression:
                    {
                        switch (this.assessmentMode)
                        {
                            case enmAssessmentMode.Surface:
                                {
                                    this.ToLinearRegressionSurface();
                                    break;
                                }

                            case enmAssessmentMode.Line:
                                {
                                    this.ToLinearRegressionLine();
                                    break;
                                }

                            case enmAssessmentMode.Twist:
                                {
                                    this.ToLinearRegressionTwist();
                                    break;
                                }
                        }

                        break;
                    }

                case enmAssessmentMethod.ISO1101:
                    {
                        switch (this.assessmentMode)
                        {
                            case enmAssessmentMode.Surface:
                                {
                                    this.ToIso1101Surface();
                                    break;
                                }

                            case enmAssessmentMode.Line:
                                {
                                    this.ToIso1101Line();
                                    break;
                                }

                            case enmAssessmentMode.Twist:
                                {
                                    this.ToIso1101Twist();
                                    break;
                                }
                        }

                        break;
                    }
            }

            // The maximum error is read after the recalculation above, so it reflects the chosen
            // method and mode.
            objAssessment.AssessmentValues.Add(new CAssessmentValue(Translation.txt_max_deviation, FigureHelper.GetMaxError()));
        }

        /// <summary>
        /// Set all step heights of a circle line to zero
        /// </summary>
        private void DropCircleToZero(CLine lnCircle)
        {
            // Zeroes both end heights of every step so the circle becomes a flat reference; the
            // twist modes call this before lifting the twist lines onto it.
            foreach (CStep objStep in lnCircle.Steps)
            {
                objStep.Point1.Height.Z = 0;
                objStep.Point2.Height.Z = 0;
            }
        }

        /// <summary>
        /// Sets the visiblity of the twist lines.
        /// </summary>
        /// <param name="blnVisible">true = twist lines are visible.</param>
        private void SetTwistLineVisibility(bool blnVisible)
        {
            // Both first and second twist line types are switched, and each step's visibility
            // follows its line.
            foreach (CLine lnTwist in this.lstLines.FindAll(ln => ln.LineType == enmLineType.TwistLine || ln.LineType == enmLineType.SecondTwistLine))
            {
                lnTwist.IsVisible = blnVisible;

                foreach (CStep stp in lnTwist.Steps)
                {
                    stp.IsVisible = blnVisible;
                }
            }
        }

        /// <summary>
        /// Sets the height values of the scan surface to absolute height values.
        /// </summary>
        public override void ToAbsolute()
        {
            // Every line is made visible again, which undoes the hiding done by the line and twist
            // modes, and is then converted with the figure's angle type.
            foreach (CLine objLine in this.lstLines)
            {
                objLine.IsVisible = true;
                objLine.ToAbsolute(angleType: this.angleType);
            }

            // The closing correction acts on the circle and runs before the twist lines are
            // lifted, so they attach to the corrected circle.
            if (this.IsClosingErrorCorrectionOn)
            {
                this.CloseFigure();
            }

            this.LiftTwistLines();
            this.LiftFigure();

            return;
        }

        /// <summary>
        /// Calculate scan surface with linear regression on line mode
        /// </summary>
        private void ToLinearRegressionLine()
        {
            CLine lnCircle = this.lstLines.FirstOrDefault(ln => ln.DeviceDirection == enmMeasurementDirection.Circular);

            // The circle is corrected before the regression so that the regression uses the
            // corrected heights. The twist lines are then hidden, and the figure is lifted by the
            // lowest height in the circular direction.
            if (this.IsClosingErrorCorrectionOn)
            {
                this.CloseFigure();
            }

            this.ToLinearRegressionSurface(false, true);
            this.SetTwistLineVisibility(false);
            this.LiftFigure(FigureHelper.GetMinHeight(enmMeasurementDirection.Circular));
        }

        /// <summary>
        /// Calculate scan surface with ISO1101 on line mode
        /// </summary>
        private void ToIso1101Line()
        {
            CLine lnCircle = this.lstLines.FirstOrDefault(ln => ln.DeviceDirection == enmMeasurementDirection.Circular);

            // ToIso1101Surface below runs its own closing step and twist lift as well. This method
            // then hides the twist lines and lifts the figure by the lowest circular height.
            if (this.IsClosingErrorCorrectionOn)
            {
                this.CloseFigure();
            }

            this.ToIso1101Surface();
            this.SetTwistLineVisibility(false);
            this.LiftFigure(FigureHelper.GetMinHeight(enmMeasurementDirection.Circular));
        }

        /// <summary>
        /// Sets the height values of the scan surface to endpoint values.
        /// </summary>
        /// <returns>CEndPoint object.</returns>
        public override CEndPoint ToEndPointSurface()
        {
            // The twist lines are lifted before the base calculation, so it works on lines already
            // joined to the circle.
            this.LiftTwistLines();

            CEndPoint objEndPoint = base.ToEndPointSurface();

            // CloseFigure changes the circle heights, so the twist lines are lifted again to
            // follow the corrected circle.
            if (this.IsClosingErrorCorrectionOn)
            {
                this.CloseFigure();
                this.LiftTwistLines();
            }

            this.LiftFigure();

            return objEndPoint;
        }

        /// <summary>
        /// Sets the height values of the scan surface to linear regression values.
        /// </summary>
        /// <returns>CLinearRegression object.</returns>
        public override CLinearRegression ToLinearRegressionSurface()
        {
            // Same order as the endpoint surface: lift, base regression, optional closing with a
            // second lift, then LiftFigure.
            this.LiftTwistLines();
            
            CLinearRegression objLR = base.ToLinearRegressionSurface(false, true);

            if (this.IsClosingErrorCorrectionOn)
            {
                this.CloseFigure();
                this.LiftTwistLines();
            }

            this.LiftFigure();

            return objLR;
        }

        /// <summary>
        /// Sets the height values of the scan surface to ISO 1101 values.
        /// </summary>
        /// <returns>CISO1101 object.</returns>
        public override CISO1101 ToIso1101Surface()
        {
            // Here the closing correction and the re-lift come before the ISO 1101 calculation, so
            // the base works on the corrected circle.
            this.LiftTwistLines();

            if (this.IsClosingErrorCorrectionOn)
            {
                this.CloseFigure();
                this.LiftTwistLines();
            }

            CISO1101 objIso1101 = base.ToIso1101Surface();
            this.LiftFigure();

            return objIso1101;
        }

        /// <summary>
        /// Sets the height values of the scan surface to endpoint values for the twist.
        /// </summary>
        private void ToEndPointTwist()
        {
            CLine lnCircle = this.lstLines.FirstOrDefault(ln => ln.DeviceDirection == enmMeasurementDirection.Circular);

            base.ToEndPointSurface();

            DropCircleToZero(lnCircle);
            this.LiftTwistLines();
            lnCircle.IsVisible = false;

            return;
        }

        /// <summary>
        /// Calculate surface with linear regession in twist mode
        /// </summary>
        private void ToLinearRegressionTwist()
        {
            CLine lnCircle = this.lstLines.FirstOrDefault(ln => ln.DeviceDirection == enmMeasurementDirection.Circular);

            // The base regression is called directly, which skips this class's surface steps. The
            // circle is then flattened, so the lifted twist heights become relative to the circle.
            base.ToLinearRegressionSurface(false, true);

            // Order matters: lifting reads the circle heights, so zeroing comes first, otherwise
            // the twist lines would be joined to the measured circle.
            DropCircleToZero(lnCircle);
            this.LiftTwistLines();
            lnCircle.IsVisible = false;

            // The figure is lifted by the circle line's lowest height as GetMinHeight reports it
            // after flattening.
            double dblZMin = lnCircle.GetMinHeight();
            base.LiftFigure(new CPoint3D(0, 0, dblZMin));
        }

        /// <summary>
        /// Calculate surface with ISO 1101 in twist mode
        /// </summary>
        private void ToIso1101Twist()
        {
            CLine lnCircle = this.lstLines.FirstOrDefault(ln => ln.DeviceDirection == enmMeasurementDirection.Circular);

            // Same flow as the regression twist mode, without the final lift of the figure.
            base.ToIso1101Surface();

            DropCircleToZero(lnCircle);
            this.LiftTwistLines();
            lnCircle.IsVisible = false;
        }

        /// <summary>
        /// Lifts a twist line according to the circular line.
        /// </summary>
        /// <param name="lnLongitudinalLine">Circular reference line.</param>
        /// <param name="lnTwistLine">Twist line which will be recalculated.</param>
        /// <param name="blnCalculateOnlyHeights">When true the twist line is not lifted.</param>
        /// <returns>STwistLiftValues object.</returns>
        public override STwistLiftValues LiftTwistLine(CLine lnLongitudinalLine, CLine lnTwistLine, bool blnCalculateOnlyHeights)
        {
            try
            {
                // Finds the circle height where this twist line crosses the circle (start Z) and
                // the twist line's own height at that crossing (end Z). Unless only heights are
                // wanted, it lifts the twist line by end − start. Both heights are returned.
                CTrace.TraceStartMethod(lnLongitudinalLine, lnTwistLine, blnCalculateOnlyHeights);

                CStep stpLongitudinal = null;
                double dblTwistStartZ = 0;
                double dblTwistEndZ = 0;         

                CPoint3D ptTwistStart = lnTwistLine.FirstStep.Point1;
                CPoint3D ptTwistEnd = lnTwistLine.LastStep.Point2;

                // The twist line's midpoint is the crossing in the Center radial mode; circle step
                // points are rounded to 3 places and compared with it within 0.001.
                CPoint3D pt3DTwistCenter = new CPoint3D((ptTwistEnd.X + ptTwistStart.X) / 2, (ptTwistEnd.Y + ptTwistStart.Y) / 2, (ptTwistEnd.Z + ptTwistStart.Z) / 2, 3);

                //Find Step where twist starts
                switch (this.twistSymmetry)
                {
                    // Left crosses at a circle step's start point, so that step's Point1 height is
                    // the start Z.
                    case enmTwistSymmetry.Left:
                        {
                            switch (this.twistSymmetryRadial)
                            {
                                case enmTwistSymmetryRadial.Center:
                                    {
                                        stpLongitudinal = lnLongitudinalLine.Steps.FirstOrDefault(s => s.Point1.Round(3).Equals(pt3DTwistCenter, 0.001));
                                        dblTwistStartZ = stpLongitudinal.Point1.Height.Z;
                                        break;
                                    }

                                case enmTwistSymmetryRadial.Asymmetric:
                                    {
                                        // In the Asymmetric mode the crossing is the start of the
                                        // twist step at index StepCountInward, or the line's last
                                        // point when every step lies inward; 4 steps with 1 inward
                                        // use Steps[1].Point1.
                                        ptTwistStart = ((this.StepCountInward) == this.StepCountY) ? lnTwistLine.LastStep.Point2 : lnTwistLine.Steps[this.StepCountDiagonal].Point1;
                                        stpLongitudinal = lnLongitudinalLine.Steps.FirstOrDefault(s => s.Point1.Round(3).Equals(ptTwistStart.Round(3), 0.001));
                                        dblTwistStartZ = stpLongitudinal.Point1.Height.Z;
                                        break;
                                    }
                            }

                            break;
                        }

                    // Center matches the circle step whose chord midpoint equals the crossing and
                    // takes the mean of its two end heights as the start Z.
                    case enmTwistSymmetry.Center:
                        {
                            switch (this.twistSymmetryRadial)
                            {
                                case enmTwistSymmetryRadial.Center:
                                    {
                                        stpLongitudinal = lnLongitudinalLine.Steps.First(s => new CPoint3D((s.Point2.X + s.Point1.X) / 2, (s.Point2.Y + s.Point1.Y) / 2, s.Point2.Z - s.Point1.Z, 3).Equals(pt3DTwistCenter, 0.001));
                                        dblTwistStartZ = (stpLongitudinal.Point2.Height.Z + stpLongitudinal.Point1.Height.Z) / 2;
                                        break;
                                    }

                                case enmTwistSymmetryRadial.Asymmetric:
                                    {
                                        ptTwistStart = (this.StepCountDiagonal == this.StepCountY) ? lnTwistLine.LastStep.Point2 : lnTwistLine.Steps[this.StepCountDiagonal].Point1;
                                        stpLongitudinal = lnLongitudinalLine.Steps.First(s => new CPoint3D((s.Point2.X + s.Point1.X) / 2, (s.Point2.Y + s.Point1.Y) / 2, s.Point2.Z - s.Point1.Z, 3).Equals(ptTwistStart.Round(3), 0.001));
                                        dblTwistStartZ = (stpLongitudinal.Point2.Height.Z + stpLongitudinal.Point1.Height.Z) / 2;
                                        break;
                                    }
                            }

                            break;
                        }

                    // Right crosses at a circle step's end point, so that step's Point2 height is
                    // the start Z.
                    case enmTwistSymmetry.Right:
                        {
                            switch (this.twistSymmetryRadial)
                            {
                                case enmTwistSymmetryRadial.Center:
                                    {
                                        stpLongitudinal = lnLongitudinalLine.Steps.FirstOrDefault(s => s.Point2.Round(3).Equals(pt3DTwistCenter, 0.001));
                                        dblTwistStartZ = stpLongitudinal.Point2.Height.Z;
                                        break;
                                    }

                                case enmTwistSymmetryRadial.Asymmetric:
                                    {
                                        ptTwistStart = (this.StepCountInward == this.StepCountY) ? lnTwistLine.LastStep.Point2 : lnTwistLine.Steps[this.StepCountDiagonal].Point1;
                                        stpLongitudinal = lnLongitudinalLine.Steps.FirstOrDefault(s => s.Point2.Round(3).Equals(ptTwistStart.Round(3), 0.001));
                                        dblTwistStartZ = stpLongitudinal.Point2.Height.Z; 
                                        break;
                                    }
                            }

                            break;
                        }
                }

                //Find Step where twist ends
                switch (this.twistSymmetryRadial)
                {
                    case enmTwistSymmetryRadial.Center:                        
                        {
                            // Picks the middle of the twist line. An even count such as 4 gives
                            // offset 0.5 and step numbers round(1.5)=2 and round(2.5)=3. An odd
                            // count such as 5 gives offset 0 and step 3 twice, so the end Z
                            // averages both ends of that step.
                            float fltTwistCenterOffset = (lnTwistLine.Steps.Count / 2f) % 1 == 0.5 ? 0 : 0.5f;

                            var stp1 = lnTwistLine.Steps.First(s => s.StepNumberInLine == (short)Math.Round((lnTwistLine.Steps.Count / 2f) - fltTwistCenterOffset, 0, MidpointRounding.AwayFromZero));
                            var stp2 = lnTwistLine.Steps.First(s => s.StepNumberInLine == (short)Math.Round((lnTwistLine.Steps.Count / 2f) + fltTwistCenterOffset, 0, MidpointRounding.AwayFromZero));

                            dblTwistEndZ = (stp1.Point2.Height.Z + stp2.Point1.Height.Z) / 2;
                            break;
                        }
                    case enmTwistSymmetryRadial.Asymmetric:
                        {
                            // The end Z is the twist line's own height at the crossing index used
                            // above, such as Steps[1].Point1 for one inward step.
                            ptTwistEnd = (this.StepCountDiagonal == this.StepCountY) ? lnTwistLine.LastStep.Point2 : lnTwistLine.Steps[this.StepCountDiagonal].Point1;
                            dblTwistEndZ = (this.StepCountInward == this.StepCountY) ? lnTwistLine.LastStep.Point2.Height.Z : lnTwistLine.Steps[this.StepCountInward].Point1.Height.Z;
                            break;
                        }
                }              

                //Calculate lift distance
                double dblLiftDistance = dblTwistEndZ - dblTwistStartZ;

                //Lift twist line
                if (!blnCalculateOnlyHeights)
                {
                    // The difference end − start, for example 0.02 − 0.05 = −0.03, is passed to
                    // LiftLine. With blnCalculateOnlyHeights the line keeps its heights and only
                    // the values are returned.
                    lnTwistLine.LiftLine(dblLiftDistance);
                }

                return new STwistLiftValues(dblTwistStartZ, dblTwistEndZ);
            }
            catch (Exception eX)
            {
                // Any failure, such as no circle step matching the crossing, is traced and shown,
                // and the caller gets zero heights instead of an exception.
                ErrorEventArguments e = new ErrorEventArguments(MethodBase.GetCurrentMethod(), eX);
                CTrace.TraceException(this, e);
                CException.ShowException(e);
                return new STwistLiftValues(0, 0);
            }
            finally
            {
                // The end trace runs on success and failure alike, pairing with the start trace.
                CTrace.TraceEndMethod();
            }
        }

        /// <summary>
        /// Lifts the twist lines according to the deviation of the last step of the circular scan line
        /// </summary>
        private void LiftTwistLines()
        {
            //Find reference lines
            CLine lnCircle = this.lstLines.FirstOrDefault(ln => ln.LineType == enmLineType.CircleLine || ln.LineType == enmLineType.SecondCircleLine);

            //Lift twist lines
            foreach (CLine lnTwist in this.lstLines.FindAll(ln => ln.LineType == enmLineType.TwistLine || ln.LineType == enmLineType.SecondTwistLine))
            {
                // Every first or second twist line is lifted against the first circle-type line
                // found, which is the single reference for all of them.
                this.LiftTwistLine(lnCircle, lnTwist);
            }

            return;
        }

        /// <summary>
        /// Calculates the closing error when the scan is finished.
        /// This is necessary in order to get the difference between start and end position of the scan.
        /// </summary>
        public override void CloseFigure()
        {
            // Only the circle line gets the endpoint correction; twist lines are not touched here,
            // so callers lift them again afterwards. Without a circle line nothing happens.
            CLine lnCircle = this.lstLines.FirstOrDefault(ln => ln.LineType == enmLineType.CircleLine || ln.LineType == enmLineType.SecondCircleLine);

            if (lnCircle != null)
            {
                lnCircle.ToEndPoint();
            }
            return;
        }

        /// <summary>
        /// Calculates the closing error of a radial circle.
        /// </summary>
        /// <param name="objAssessment">Assessment receiving the calculated value.</param>
        public override void CalculateClosingError(CAssessment objAssessment)
        {
            try
            {
                if (this.blnIsClosingErrorOn)
                {
                    return;
                }
                CLine lnCircle = this.lstLines.FirstOrDefault(ln => ln.LineType == enmLineType.CircleLine || ln.LineType == enmLineType.SecondCircleLine);

                if (lnCircle != null)
                {
                    // The circle is cloned so the figure's own line keeps its current evaluation.
                    // The clone is made absolute, and its last-to-first height difference along
                    // the circle is the closing error.
                    CLine lnFullCircle = (CLine)lnCircle.Clone();
                    lnFullCircle.ToAbsolute(angleType: this.angleType);
                    double dblClosingError = lnFullCircle.GetLastFirstPointHeightDifference(enmMeasurementDirection.Circular);
                    // The value is recorded under the assessment's own name.
                    objAssessment.AssessmentValues.Add(new CAssessmentValue(objAssessment.AssessmentName, dblClosingError));
                }
            }
            catch (Exception eX)
            {
                // On failure the error is traced and shown, and no value is added.
                ErrorEventArguments e = new ErrorEventArguments(MethodBase.GetCurrentMethod(), eX);
                CTrace.TraceException(this, e);
                CException.ShowException(e);
            }

            return;
        }

        /// <summary>
        /// Calculates height of highest point of cirular and twist line
        /// </summary>
        public override void CalculateHighestPoint(CAssessment objAssessment)
        {
            // The base highest-point calculation runs only in twist mode with a method other than
            // Absolute, which leaves linear regression or ISO 1101 among the offered methods.
            if (this.assessmentMode != enmAssessmentMode.Twist || this.assessmentMethod == enmAssessmentMethod.Absolute)
            {
                return;
            }

            base.CalculateHighestPoint(objAssessment);
        }

        /// <summary>
        /// Calculates the lowest point of circular and transversal line
        /// </summary>
        public override void CalculateLowestPoint(CAssessment objAssessment)
        {
            // Same filter as CalculateHighestPoint, so lowest points also appear only for twist
            // mode with regression or ISO 1101.
            if (this.assessmentMode != enmAssessmentMode.Twist || this.assessmentMethod == enmAssessmentMethod.Absolute)
            {
                return;
            }

            base.CalculateLowestPoint(objAssessment);
        }

        /// <summary>
        /// Gets the properties which are to display in the measurement tab.
        /// </summary>
        /// <returns>List with CFigureResultDisplays objects.</returns>
        public override List<CFigureResultDisplayProps> GetResultDisplayProps()
        {
            // Lengths are stored in meters and converted to the measurement's length unit and
            // format for display, with the unit postfix appended.
            LengthUnit unit = CMeasurement.LengthUnit;
            UnitFormatSettings format = CMeasurement.LengthUnitFormat;

            // Five entries: the circle diameter, the inner and outer twist diameters (twice the
            // radii from the twist helpers) and the two step distances. Only the step distances
            // pass true as the last argument.
            return new List<CFigureResultDisplayProps>()
            {
                //CFigureResultDisplays with diameter of circular line
                new CFigureResultDisplayProps(Calsaria.Mts.Measurement.Properties.Resources.img_diameter_32, Translation.txt_diameter
                    , unit.FromMeters(dblRadius * 2).ToString(format.FormatString) + " " + unit.GetPostfix(), false),

                //CFigureResultDisplays with diameter of inner twist line
                new CFigureResultDisplayProps(Calsaria.Mts.Measurement.Properties.Resources.img_diameter_inner_32, Translation.txt_inner_diameter
                    , unit.FromMeters(this.GetTwistInnerRadius(GetTwistRadius()) * 2).ToString(format.FormatString) + " " + unit.GetPostfix(), false),

                //CFigureResultDisplays with diameter of outer twist line
                new CFigureResultDisplayProps(Calsaria.Mts.Measurement.Properties.Resources.img_diameter_outer_32, Translation.txt_outer_diameter
                    , unit.FromMeters(this.GetTwistOuterRadius(GetTwistRadius()) * 2).ToString(format.FormatString) + " " + unit.GetPostfix(), false),

                //CFigureResultDisplays with step distance of circular line
                new CFigureResultDisplayProps(Calsaria.Mts.Measurement.Properties.Resources.img_step_distance_x_40x32, Translation.txt_step_distance_circle
                    , unit.FromMeters(this.StepDistanceX).ToString(format.FormatString) + " " + unit.GetPostfix(), true),

                //CFigureResultDisplays with step distance of twist line
                new CFigureResultDisplayProps(Calsaria.Mts.Measurement.Properties.Resources.img_step_distance_y_40x32, Translation.txt_step_distance_twist
                    , unit.FromMeters(this.StepDistanceY).ToString(format.FormatString) + " " + unit.GetPostfix(), true),
            };
        }

        /// <summary>
        /// Draws the coordinate system lines on graphic g
        /// </summary>
        public override void DrawCoordinateSystemLines(Graphics g, double dblScaleFactor, Padding margin)
        {
            // Size of the marker line: 3% of the mean of figure length and width, so 200 and 100
            // give 4.5.
            double dblProportion = (FigureSize.Length + FigureSize.Width) / 2 * 0.03;

            // The marker is drawn in red, parallel to the first step of the first line.
            CPoint3D pt1 = this.FirstLine.FirstStep.Point1;
            CPoint3D pt2 = this.FirstLine.FirstStep.Point2;

            this.DrawParallelLine(g, pt1, pt2, dblScaleFactor, margin, dblProportion, Color.Red);
        }

        #endregion
    }
}
