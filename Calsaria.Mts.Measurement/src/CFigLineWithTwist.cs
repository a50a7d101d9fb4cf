/*
 * Builds and evaluates a "line with twist" figure in the XY plane. The figure has an optional
 * longitudinal line along X and a row of transversal twist lines along Y, placed at steps along X.
 * CreateFigure first lays out these lines, their point numbering and, when there is no
 * longitudinal line, one straightness child figure per twist line. It then sets up the parallelism
 * assessment and the assessment modes before handing over to the base layout. The flatness,
 * parallelism and straightness methods later read the same Lines/lstLines, ChildFigures and
 * twistSymmetry state. Each adjustment step moves twist lines through LiftTwistLines before the
 * base figure's own step runs. Most property overrides only forward to the base member so that
 * their attributes can set property-grid visibility and grouping for this figure type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlServerCe;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Windows.Threading;
using HelixToolkit.Wpf;
using Calsaria.Support;
using Calsaria.Support.Maths;
using Calsaria.Support.Units;
using Calsaria.Mts.Devices;
using Calsaria.Mts.Measurement.Properties;

namespace Calsaria.Mts.Measurement
{
    /// <summary>
    /// Figure made of one longitudinal X line (optional) plus transversal twist lines along Y. It
    /// owns the layout and the assessment logic that ties the twist lines to the longitudinal line.
    /// </summary>
    public class CFigLineWithTwist : CFigure
    {
        /// <summary>
        ///     Gets or sets the indicator whether the Z value is absolute or relative to the previous value.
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
        /// Whether the longitudinal line is measured or not.
        /// </summary>
        [Browsable(true)]
        public override bool MeasureLongitudinalLine
        {
            get
            {
                return base.MeasureLongitudinalLine;
            }

            set
            {
                base.MeasureLongitudinalLine = value;
            }
        }

        /// <summary>
        ///     Connects points on a planarity figure.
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

        /// <summary>
        /// This and the following overrides only pass the value through to the base member. Their
        /// attributes alone decide the display name, category, image and visibility shown in the
        /// property grid for this figure.
        /// </summary>
        [Browsable(true)]
        [LocalizedDisplayName("txt_step_count_x"), LocalizedCategory("txt_x", enmPropertyCtgOrder.XProps), Image("img_step_count_x_20x16")]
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

        [Browsable(true)]
        [LocalizedDisplayName("txt_step_distance_x"), LocalizedCategory("txt_x", enmPropertyCtgOrder.XProps), Image("img_step_distance_x_40x32")]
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
        /// The step density also sets the X spacing of the twist lines: CreateFigure moves each
        /// next twist line by StepDistanceX * StepDensityX.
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

        [Browsable(true)]
        [LocalizedDisplayName("txt_step_count_y"), LocalizedCategory("txt_y", enmPropertyCtgOrder.YProps), Image("img_step_count_y_20x16")]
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
        [LocalizedDisplayName("txt_step_distance_y"), LocalizedCategory("txt_y", enmPropertyCtgOrder.YProps), Image("img_step_distance_y_40x32")]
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
        /// The Z step settings, the Z devices and the yaw device are hidden. CreateFigure places
        /// every line at Z = 0 and sets the coordinate plane to XY.
        /// </summary>
        [Browsable(false)]
        public override Int16 StepCountZ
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

        [Browsable(false)]
        public override CMeasurementDevice MeasurementDeviceYaw
        {
            get
            {
                return base.MeasurementDeviceYaw;
            }
            set
            {
                base.MeasurementDeviceYaw = value;
            }
        }

        /// <summary>
        /// TwistSymmetry sets the X offset of the first twist line in CreateFigure (Left 0, Center
        /// half a step, Right a full step). It also chooses which longitudinal points
        /// CalculateFlatness uses as calibration height and where DrawCoordinateSystemLines draws
        /// the Y axis line.
        /// </summary>
        [Browsable(true)]
        public override enmTwistSymmetry TwistSymmetry
        {
            get
            {
                return base.TwistSymmetry;
            }
            set
            {
                base.TwistSymmetry = value;
            }
        }

        /// <summary>
        /// Hidden in the property grid; the value is passed straight to the base.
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

        /// <summary>
        /// Hidden from the standard grid but kept visible through BrowsableEx. CalculateFlatness
        /// applies its centre calibration only when this angle is 0, and DrawFigureName3D rotates
        /// the label about Z by it.
        /// </summary>
        [Browsable(false), BrowsableEx(enmPropertyVisibility.Always)]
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

        #region " Constructors "

        /// <summary>
        /// Creates a new figure. InitializeObject runs after the base constructor, so the type
        /// flags it assigns are the ones in effect.
        /// </summary>
        public CFigLineWithTwist( CMeasurement objMeasurement, enmMeasurementDirection inclinationDirection ) : base( objMeasurement, inclinationDirection )
        {
            // ---------------------------------------------------------
            // Create the figure
            // ---------------------------------------------------------
            this.InitializeObject();
        }

        /// <summary>
        /// Loads a stored figure from a data row over the given connection, then applies the same
        /// type-specific initialisation as a new figure.
        /// </summary>
        public CFigLineWithTwist( CMeasurement objMeasurement, DataRow dr, SqlCeConnection cn ) : base( objMeasurement, dr, cn )
        {
            // ---------------------------------------------------------
            this.InitializeObject();
        }
        #endregion

        #region " Methods "

        /// <summary>
        ///     Initialize field content.
        /// </summary>
        public override void InitializeObject()
        {
            // Lines figure
            figureType = enmFigureType.LineWithTwist;
            // Figure type and base figure both mark this object as a line with twist; child line
            // figures created in CreateFigure set their own base figure to Line.
            BaseFigure = enmBaseFigures.LineWithTwist;

            // Has X, Y and Z properties
            blnHasYProps = true;

            // Measuremendevice yaw
            blnHasCircularProps = false;

            // StepDensity transversal  
            blnHasStepDensityTransversal = false;

            // has twist parameter
            blnHasTwist = true;

            // Marks the figure as a geometry measurement and sets the multiplicator applied to its
            // scale factor.
            blnIsGeometryMeasurement = true;
            dblScaleFactorMultiplicator = 5;

            // Description
            strDescription = Translation.txt_line_with_twist;

            // Default viewing direction for the 3D camera of this figure.
            vctCameraDirection = new Vector3D(0.1, 0.25, -0.12);

            // Starts with both surface and line assessment modes. CreateFigure later removes
            // Surface when there is no longitudinal line, and adds it when there is one.
            lstAssessmentModes = new List<enmAssessmentMode> { enmAssessmentMode.Surface, enmAssessmentMode.Line };

            // Lets the user change the reference line; CalculateParallelism honours a line flagged
            // IsReferenceLine.
            CanChangeReference = true;

            // Hides the figure size from the property grid, because the size follows from step
            // counts and distances.
            FigureSize.MakeBrowsable(false);
        }

        /// <summary>
        /// Create line.
        /// </summary>
        public override void CreateFigure()
        {
            try
            {
                // Every exit, including the catch path, is paired with TraceEndMethod in the
                // finally block.
                CTrace.TraceStartMethod();

                // Position on the X-Axe
                double dblX = Margin.Left;

                // Position on the Y-Axe
                double dblY = Margin.Front;

                // Position on the Z-Axe
                double dblZ = 0;

                // Position where the counter has to start
                Int16 iZeroPoint = 0;

                // Plain
                CoordinatePlain = enmCoordinatePlain.XY;
                
                // Clear lines
                Lines.Clear();
                // Both collections are rebuilt from scratch, so calling CreateFigure again after a
                // property change does not keep lines or child figures from the previous layout.
                ChildFigures.Clear();

                // The longitudinal line is built first, so when present it gets LineNumber 1 and
                // the twist lines start at 2.
                if (blnMeasureLongitudinalLine)
                {
                    // Longitudinal line
                    CLine objLine = new CLine(this);
                    objLine.LineType = enmLineType.Line;
                    objLine.Direction = enmDirection.LeftRight;
                    objLine.IsFocused = IsFocused;
                    // The line runs along the middle of the transversal span. For example,
                    // Margin.Front 0, StepCountY 4 and StepDistanceY 0.2 put it at Y = 0.4.
                    objLine.LineLocation = new CPoint3DEx(dblX, dblY + StepCountY * StepDistanceY / 2, dblZ);
                    objLine.MeasurementDirection = enmMeasurementDirection.PosX;
                    objLine.InclinationDirection = InclinationDirection;
                    objLine.DeviceDirection = enmMeasurementDirection.PosX;
                    objLine.StepCount = StepCountX;
                    objLine.StepDistance = StepDistanceX;
                    objLine.StepDensity = StepDensityX;
                    // Line numbers are 1-based and follow the order in which lines are added to
                    // Lines.
                    objLine.LineNumber = Convert.ToInt16(Lines.Count + 1);

                    // iZeroPoint is the first point index of the line being created. Advancing it
                    // by each kept line's step count keeps point numbering continuous. For
                    // example, a 10-step longitudinal line makes the first twist line start at 10.
                    objLine.CreateLine(iZeroPoint);
                    iZeroPoint += objLine.StepCount;

                    Lines.Add(objLine);
                }

                // Position on the X-Axe
                dblX = Margin.Left;

                // calculate line start location, skip transversal line for SymmetryLeft
                double dblLoc;
                // Start offset of the first twist line along X. With StepDistanceX 0.5, Center
                // gives 0.25, Right gives 0.5 and Left gives 0.
                if (twistSymmetry == enmTwistSymmetry.Center)
                {
                    dblLoc = StepDistanceX / 2;
                }
                else if (twistSymmetry == enmTwistSymmetry.Right)
                {
                    dblLoc = StepDistanceX;
                }
                else
                {
                    dblLoc = 0;
                }
                double numDistToNextLine = dblLoc;

                // The loop ends only through one of the two break conditions below. Each pass
                // builds one candidate twist line.
                while (true)
                {
                    // Line
                    CLine objLine = new CLine(this);
                    objLine.LineType = enmLineType.TwistLine;
                    objLine.Direction = enmDirection.UpDown;
                    // Twist lines are stepped at a 90 degree angle, converted into the internal
                    // angle unit.
                    objLine.StepAngle = AngleUnit.Degree.ConvertFrom(90);
                    objLine.IsFocused = IsFocused;
                    // The Y expression adds and subtracts the same half span, so every twist line
                    // starts at dblY (Margin.Front) and runs up across the full Y span.
                    objLine.LineLocation = new CPoint3DEx(dblX + numDistToNextLine, dblY + StepCountY * StepDistanceY / 2 * -1 + StepCountY * StepDistanceY / 2, dblZ);
                    objLine.MeasurementDirection = enmMeasurementDirection.PosY;
                    objLine.InclinationDirection = InclinationDirection;
                    objLine.DeviceDirection = enmMeasurementDirection.PosY;
                    objLine.StepCount = StepCountY;
                    objLine.StepDistance = StepDistanceY;
                    objLine.LineNumber = Convert.ToInt16(Lines.Count + 1);

                    // The line is built before the checks, so a candidate that triggers a break is
                    // created but never added and does not advance iZeroPoint.
                    objLine.CreateLine(iZeroPoint);
                    // Count limit, used only without a longitudinal line (numbering then starts at
                    // 1). With StepCountX 4, Left keeps line numbers 1 to 5, while Center and
                    // Right stop once a line would be number 5, keeping 1 to 4.
                    if (blnMeasureLongitudinalLine == false && 
                        ((twistSymmetry == enmTwistSymmetry.Left && objLine.LineNumber > StepCountX + 1) ||
                         (twistSymmetry == enmTwistSymmetry.Center || twistSymmetry == enmTwistSymmetry.Right) && objLine.LineNumber >= (StepCountX + 1))
                    )
                    {
                        break;
                    }
                    
                    // Position limit: stops once the line's X passes StepCountX * StepDistanceX,
                    // rounded to three decimals, or (StepCountX - 1) * StepDistanceX for Right.
                    // With Margin.Left 0, step 0.5, density 1 and StepCountX 4, Left keeps X = 0
                    // to 2.0 (5 lines) and Right keeps 0.5, 1.0 and 1.5.
                    if ((objLine.LineLocation.X > Math.Round((twistSymmetry == enmTwistSymmetry.Right ? StepCountX - 1 : StepCountX) * StepDistanceX, 3)))
                    {
                        break;
                    }
                    // Point numbering advances only for lines that are actually kept.
                    iZeroPoint += objLine.StepCount;

                    Lines.Add(objLine);

                    // Change position for the next twist line
                    dblX += StepDistanceX * StepDensityX;

                    // Straightness
                    if (blnMeasureLongitudinalLine == false)
                    {
                        // Without a longitudinal line, each twist line also becomes the only line
                        // of a child line figure. That child carries its own straightness
                        // assessment, and the parent owns it via ParentFigure.
                        CFigLine objFigure = new CFigLine(ParentMeasurement);
                        objFigure.Lines.Add(objLine);
                        // The child name and number follow the count of lines added so far.
                        // Without a longitudinal line this equals the twist line's LineNumber,
                        // e.g. "L3".
                        objFigure.FigureName = "L" + Lines.Count().ToString();
                        objFigure.FigureNumber = Convert.ToInt16(Lines.Count());
                        objFigure.ParentFigure = this;
                        objFigure.BaseFigure = enmBaseFigures.Line;
                        objFigure.VersionKey = 1;
                        objFigure.WayOfMeasurement = WayOfMeasurement;
                        objFigure.MeasurementDeviceY = MeasurementDeviceY;
                        objFigure.ReferenceDeviceY = ReferenceDeviceY;
                        // Child figures are viewed along negative X, i.e. looking across the
                        // single Y line.
                        objFigure.CameraDirection = new Vector3D(-1, 0, 0);

                        objFigure.Assessments.Clear();
                        // The default assessments are cleared so that the child evaluates only
                        // straightness in the Y direction.
                        CAssessment asm = new CAssessment("[%straightness%]", enmAssessmentType.Straightness, enmMeasurementDirection.PosY, Resources.img_result_straightness);
                                asm.ParentFigure = objFigure;
                        objFigure.Assessments.Add(asm);

                        ChildFigures.Add(objFigure);
                    }
                }

                // Create transition step between step axes
                var fdX = FigureDevices.FirstOrDefault(fd => !fd.IsMeasurementDevice && fd.DeviceDirection.Abs() == enmMeasurementDirection.PosX);
                // Looks up the non-measurement (reference) devices for X and Y, comparing
                // directions by absolute value so that negative directions match too.
                var fdY = FigureDevices.FirstOrDefault(fd => !fd.IsMeasurementDevice && fd.DeviceDirection.Abs() == enmMeasurementDirection.PosY);

                // step in both directions ? no bother - step in two seperate directions ? transition step
                var bothRotateDevice = fdX != null 
                                  && fdY != null 
                                  && fdX.Device.SerialNumber == fdY.Device.SerialNumber
                                  && !(fdX.Device.IsMultiAxisDevice && fdY.Device.IsMultiAxisDevice);

                // is first line of transversal line
                var firstTransversalLine = TransversalLines.Count > 0 ? TransversalLines.First() : null;
                // When the X and Y reference devices share a serial number and are not both
                // multi-axis, the first step of the first transversal line is marked to change the
                // device direction. Otherwise that flag is reset to None.
                if (firstTransversalLine != null) firstTransversalLine.FirstStep.RotateDevice = bothRotateDevice ? enmRotateDevice.ChangeDeviceDirection : enmRotateDevice.None;

                // create single assessment for parallel figure if figure is not a lontitudinal figure
                if (blnMeasureLongitudinalLine == false)
                {
                    // The parallelism direction is taken from the first line. In this branch that
                    // is always a twist line, so the direction is PosY.
                    var objAssessment = new CAssessment("[%parallelism%]", enmAssessmentType.Parallelism, Lines.Select( p => p.MeasurementDirection).First(), Resources.img_result_parallelism)
                            {
                                ParentFigure = this
                            };

                    // The assessment is added only if no parallelism assessment exists yet, so
                    // repeated layouts keep a single one.
                    if (Assessments.Find(p => p.AssessmentType == enmAssessmentType.Parallelism) == null)
                    {
                        Assessments.Add(objAssessment);
                    }
                    
                    // only line mode
                    AssessmentModes.Remove( enmAssessmentMode.Surface);

                }
                else 
                {
                    // remove single assessment 
                    Assessments.RemoveAll(p => p.AssessmentType == enmAssessmentType.Parallelism);

                    // only surface mode
                    AssessmentModes.Add(enmAssessmentMode.Surface);
                }
                
                // Create base figure
                base.CreateFigure();
            }
            catch (Exception ex)
            {
                // Any failure is traced and shown to the user but not rethrown. Lines and
                // ChildFigures then keep whatever was built before the exception.
                ErrorEventArguments objErrorEventArguments = new ErrorEventArguments(
                            System.Reflection.MethodBase.GetCurrentMethod(), ex);

                CTrace.TraceException(this, objErrorEventArguments);
                CException.ShowErrorMessage(objErrorEventArguments);
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }

        /// <summary>
        ///     Calculates Flatness with BestFitAlgorithm. 
        /// </summary>
        protected override void CalculateFlatness(CAssessment objAssessment)
        {
            // in case of a child assessment 
            if (IsChildFigure)
            {
                // depended on the parent figure
                if (ParentFigure.FigureType == enmFigureType.AngleCalsariaSCSWithTwist  
                    || ParentFigure.FigureType == enmFigureType.MeasuringBeam  
                    || ParentFigure.FigureType == enmFigureType.MeasuringBeamWithFixedSupportPoints  
                    )
                {
                    // use only surface mode
                    assessmentMode = enmAssessmentMode.Surface;
                }
            }
            // Child figures under an angle-with-twist or measuring-beam parent have been forced to
            // Surface mode above. The method and mode then select one adjustment, and any other
            // mode leaves the points unchanged here.
            switch (assessmentMethod)
            {
                // Absolute: every line is made absolute with the figure's angle type, and twist
                // lines are lifted onto the longitudinal line before the base conversion and the
                // final figure lift.
                case enmAssessmentMethod.Absolute:
                    {
                        foreach (CLine line in lstLines)
                        {
                            line.ToAbsolute(angleType: angleType);
                        }

                        LiftTwistLines();
                        base.ToAbsolute();
                        LiftFigure();
                        break;
                    }

                // Endpoint: Line mode aligns the longitudinal line and then the twist lines;
                // Surface mode aligns the whole surface through three corner points.
                case enmAssessmentMethod.Endpoint:
                    {
                        switch (assessmentMode)
                        {
                            case enmAssessmentMode.Line:
                                {
                                    ToEndPointLine();
                                    break;
                                }

                            case enmAssessmentMode.Surface:
                                {
                                    ToEndPointSurface();
                                    break;
                                }
                        }

                        break;
                    }
                // Regression: Line mode fits the longitudinal line and applies one transversal fit
                // to every twist line; Surface mode fits a plane after lifting twist lines.
                case enmAssessmentMethod.LinearRegression:
                    {
                        switch (assessmentMode)
                        {
                            case enmAssessmentMode.Line:
                                {
                                    ToLinearRegressionLine();
                                    break;
                                }

                            case enmAssessmentMode.Surface:
                                {
                                    ToLinearRegressionSurface();
                                    break;
                                }
                        }

                        break;
                    }
                // ISO 1101 follows the same Line/Surface split as the regression case.
                case enmAssessmentMethod.ISO1101:
                    {
                        switch (assessmentMode)
                        {
                            case enmAssessmentMode.Line:
                                {
                                    ToIso1101Line();
                                    break;
                                }

                            case enmAssessmentMode.Surface:
                                {
                                    ToIso1101Surface();
                                    break;
                                }
                        }

                        break;
                    }
            }


            // non-equal step distance is not index-compatible
            // create centeralized polynom of longitudinal line
            if (StepDistanceY % 2 != 0 || StepDistanceX % 2 != 0)
            {
                // The centre calibration below runs only for an unrotated figure and only when
                // either step distance has a remainder modulo 2 (e.g. 0.1 % 2 = 0.1).
                if (RotationAngle == 0)
                {
                    // lineX is the first line measured along X (the longitudinal line) and lineY
                    // the first measured along Y (the first twist line). Directions are compared
                    // by absolute value.
                    var lineX = Lines
                        .Where(p => p.MeasurementDirection.Abs() == enmMeasurementDirection.PosX)
                        .FirstOrDefault();

                    var lineY = Lines
                       .Where(p => p.MeasurementDirection.Abs() == enmMeasurementDirection.PosY)
                       .FirstOrDefault();

                    // Without a longitudinal line, lineX is null and no calibration takes place.
                    if (lineX != null && lineY != null)
                    {
                        var dblCenterAvgY = 0d;

                        // Centre height of the first twist line. When StepCountY is odd, the two
                        // middle points are averaged: 6 points gives elements 2 and 3. Otherwise
                        // the single middle point is used: 5 points gives element 2.
                        if (StepCountY % 2 != 0)
                        {
                            dblCenterAvgY = (lineY.GetAllPoints().ElementAt(lineY.GetAllPoints().Count() / 2 - 1).Height.Z + lineY.GetAllPoints().ElementAt(lineY.GetAllPoints().Count() / 2).Height.Z) / 2;
                        }
                        else
                        {
                            dblCenterAvgY = lineY.GetAllPoints().ElementAt(lineY.GetAllPoints().Count() / 2).Height.Z;
                        }

                        // The calibration height is read from the longitudinal point(s) at the X
                        // where the first twist line starts. Left uses point 0 (offset 0), Center
                        // averages points 0 and 1 (half-step offset), and Right uses point 1
                        // (full-step offset).
                        var dblHeightCalibratingFactor = 0d;

                        if (TwistSymmetry == enmTwistSymmetry.Left)
                        {
                            dblHeightCalibratingFactor = lineX.GetAllPoints().First().Height.Z;
                        }
                        else if (TwistSymmetry == enmTwistSymmetry.Center)
                        {
                            dblHeightCalibratingFactor = ( lineX.GetAllPoints().ElementAt(1).Height.Z + lineX.GetAllPoints().First().Height.Z) / 2;
                        }
                        else
                        {
                            dblHeightCalibratingFactor =  lineX.GetAllPoints().ElementAt(1).Height.Z;
                        }

                        // The longitudinal line is lifted by the difference between the two
                        // heights before the whole figure is lifted again. For example, a
                        // calibration of 0.004 and a centre of 0.010 give -0.006.
                        lineX.LiftLine(dblHeightCalibratingFactor - dblCenterAvgY);

                        LiftFigure();
                    }
                }
            }

            // create assessment value
            if (objAssessment != null)
            {
                // Flatness is the figure's maximum error after all the adjustments above have
                // moved the points.
                objAssessment.AssessmentValues.Add(new CAssessmentValue(enmAssessmentType.Flatness.ScriptedTranslation(), FigureHelper.GetMaxError()));
            }
        }


        /// <summary>
        ///     Calculates parallelism for each line relative ot a given reference line
        /// </summary>
        protected override void CalculateParallelism(CAssessment objAssessment, enmAssessmentMethod assessmentMethod)
        {
            // iso 1101 valid only for the lines
            if (MeasureLongitudinalLine)
            {
                // Parallelism applies only to the twist-line layout; CreateFigure removes this
                // assessment when a longitudinal line is measured.
                return;
            }

            CPoint3D vHeightdifference = new CPoint3D();
            CLine refLine = null;

            // convert child figures to absolute
            foreach (CFigure v in objAssessment.ChainedFigures)
            {
                // Chained figures are made absolute before any lines are read from them.
                v.ToAbsolute();

            }
             // Second-figure assessments compare the second set of twist lines instead of the
             // first.
             var lineType = enmLineType.TwistLine ;

            if (objAssessment.IsSecondFigureAssessment)
            {
                lineType = enmLineType.SecondTwistLine;
            }
            // Select the lines
            List<CLine> lstLinesInt = lstChildFigures
                                                .FindAll(f => f.FigureType == enmFigureType.Line)
                                                .SelectMany(f => f.Lines)
                                                .ToList()
                                                .FindAll(l => l.LineType == lineType);

            // no lines - nothing to do
            if (lstLinesInt.Count == 0) return;

            // clear previously selected child figures
            foreach (CFigure f in lstChildFigures.FindAll(f => f.IsReferenceFigure))
            {
                // Earlier reference selections on child figures are cleared so that only the line
                // chosen below acts as reference.
                f.Deselect();
                f.IsReferenceFigure = false;
            }

            // looking for selected reference line
            refLine = lstLinesInt.FirstOrDefault(ln => ln.IsReferenceLine == true);

            // none selected ? 
            if (refLine == null)
            {
                // In this direction ?
                if (assessmentMode == enmAssessmentMode.Line || assessmentMode == enmAssessmentMode.OnlyLines)
                {
                    // In line modes, the first line whose absolute direction matches the
                    // assessment becomes the reference and is flagged so that later runs pick it
                    // directly.
                    refLine = lstLinesInt.FirstOrDefault(l => l.MeasurementDirection.Abs() == objAssessment.MeasurementDirection.Abs());
                    refLine.IsReferenceLine = true;
                }
            }

            // still none ? use the first line as reference
            if (refLine == null) refLine = lstLinesInt[0];

            // The result image follows the reference line's axis and falls back to the generic
            // parallelism image.
            objAssessment.Image = refLine.MeasurementDirection.IsX() ? Resources.img_parallelism_x :
                                refLine.MeasurementDirection.IsY() ? Resources.img_parallelism_y :
                                refLine.MeasurementDirection.IsZ() ? Resources.img_parallelism_z : Resources.img_result_parallelism;

            double a = 0;
            double b = 0;

            switch (assessmentMethod)
            {
                case enmAssessmentMethod.Absolute:
                    {
                        foreach (CFigure f in objAssessment.ChainedFigures)
                        {
                            f.ToAbsolute();
                            f.LiftFigure();
                        }
                        break;
                    }

                case enmAssessmentMethod.Endpoint:
                    {
                        // Slope per unit length of the reference line, from its last-minus-first
                        // height difference. For example, 0.02 over 10 steps of 0.1 gives 0.02 per
                        // unit.
                        vHeightdifference = refLine.GetLastFirstPointHeightDifference() / refLine.StepCount / refLine.StepDistance;
                        foreach (CLine l in lstLinesInt)
                        {
                            var line = "[%txt_deviation%] L" + l.LineNumber.ToString() + "->L" + refLine.LineNumber.ToString();
                            // The slope is cloned for each line so that scaling it by that line's
                            // length (StepCount * StepDistance) does not change the shared value.
                            CPoint3D pan = (CPoint3D)vHeightdifference.Clone();
                            pan *= (l.StepCount * l.StepDistance);
                            l.PanLine(pan);
                            l.LiftLine();
                            // Each line other than the reference reports the absolute end-to-end
                            // height difference left after removing the reference slope.
                            if (!l.Equals(refLine))
                                objAssessment.AssessmentValues.Add(new CAssessmentValue(line, Math.Abs(l.GetLastFirstPointHeightDifference(l.InclinationDirection))));
                        }

                        break;
                    }

                case enmAssessmentMethod.LinearRegression:
                    {
                        // The reference line's regression coefficients a and b are applied to
                        // every twist line, so that each one is judged against the reference fit.
                        CLinearRegression LinReg = refLine.ToLinearRegression(refLine.InclinationDirection, true);
                        a = LinReg.Get_Coeff_a();
                        b = LinReg.Get_Coeff_b();
                        foreach (CLine l in lstLinesInt)
                        {
                            var line = "[%txt_deviation%] L" + l.LineNumber.ToString() + "->L" + refLine.LineNumber.ToString();
                            l.PanLine(a, b);
                            l.LiftLine();
                            if (!l.Equals(refLine) && !l.Equals(refLine))
                                objAssessment.AssessmentValues.Add(new CAssessmentValue(line, l.GetLinearRegressionValue()));
                        }

                        break;
                    }

                case enmAssessmentMethod.ISO1101:
                    {
                        // Same as the regression case, but with ISO 1101 coefficients and each
                        // line's maximum error as the deviation value.
                        CISO1101 LinReg = refLine.ToIso1101(refLine.InclinationDirection, true);
                        a = LinReg.Get_Coeff_a();
                        b = LinReg.Get_Coeff_b();
                        foreach (CLine l in lstLinesInt)
                        {
                            var line = "[%txt_deviation%] L" + l.LineNumber.ToString() + "->L" + refLine.LineNumber.ToString();
                            l.PanLine(a, b);
                            l.LiftLine();
                            if (!l.Equals(refLine) && !l.Equals(refLine))
                                objAssessment.AssessmentValues.Add(new CAssessmentValue(line, (double)l.GetMaxError()));
                        }

                        break;
                    }
            }

            // Afterwards every line of the figure is lifted by its own centre height. The two
            // middle points are averaged when StepCount is odd, otherwise the middle point is
            // used.
            foreach (CLine l in lstLines)
            {
                double dblCenterAvgHeight = 0;

                if (l.StepCount % 2 != 0)
                {
                    dblCenterAvgHeight =  ( l.GetAllPoints().ElementAt(l.GetAllPoints().Count() / 2 - 1).Height.Z + l.GetAllPoints().ElementAt(l.GetAllPoints().Count() / 2).Height.Z ) / 2;
                }
                else
                {
                    dblCenterAvgHeight = l.GetAllPoints().ElementAt(l.GetAllPoints().Count() / 2).Height.Z;
                }
                l.LiftLine(dblCenterAvgHeight);
            }

            // If any point lies below zero, all points are raised by that amount. For example, a
            // minimum of -0.003 adds 0.003 to every height.
            double dblMinHeight = GetAllPoints().Min( p => p.Height.Z);
            if ( dblMinHeight < 0d)
            {
                foreach (var point in GetAllPoints())
                {
                    point.Height.Z -= dblMinHeight;
                }

            }

        }

        /// <summary>
        /// Lines are converted first, then twist lines are attached to the longitudinal line, and
        /// the figure lift runs before the base conversion.
        /// </summary>
        public override void ToAbsolute()
        {
            foreach (CLine l in Lines)
            {
                l.ToAbsolute(angleType: angleType);
            }

            LiftTwistLines();
            LiftFigure();
            base.ToAbsolute();
        }

        /// <summary>
        /// Requires a LeftRight (longitudinal) line, since First fails without one. That line is
        /// aligned by its endpoints before the twist lines are attached to it.
        /// </summary>
        private void ToEndPointLine()
        {
            var LongLine = lstLines.First(l => l.Direction == enmDirection.LeftRight);
            LongLine.ToEndPoint();
            var TransLines = lstLines.FindAll(line => line.Direction == enmDirection.UpDown && (line.LineType == enmLineType.TwistLine || line.LineType == enmLineType.SecondTwistLine));

            // A user-selected transversal line is preferred; otherwise the first twist line found
            // is used.
            var TransLine = SelectedTransversalLine == null ? TransLines[0] : SelectedTransversalLine;
            // The Z rise of the chosen line from its first to its last point is applied as the
            // same pan to every twist line, and each is then lifted onto the longitudinal line.
            var pan = new CPoint3D(0, 0, TransLine.LastStep.Point2.Height.Z - TransLine.FirstStep.Point1.Height.Z);
            foreach (CLine line in TransLines)
            {
                line.PanLine(pan);
                LiftTwistLine(LongLine, line);
            }

            base.ToEndPoint();
        }


        /// <summary>
        /// The longitudinal line is fitted on its own. One regression of the chosen transversal
        /// line is applied to every twist line before they are lifted and the base regression runs.
        /// </summary>
        private void ToLinearRegressionLine()
        {
            var LongLine = lstLines.First(l => l.Direction == enmDirection.LeftRight);
            LongLine.ToLinearRegression(LongLine.InclinationDirection);
            var TransLines = lstLines.FindAll(line => line.MeasurementDirection.ToDirection() == enmDirection.UpDown && (line.LineType == enmLineType.TwistLine || line.LineType == enmLineType.SecondTwistLine));

            var TransLine = SelectedTransversalLine == null ? TransLines[0] : SelectedTransversalLine;
            var LinReg = TransLine.ToLinearRegression(TransLine.InclinationDirection, true);

            var a = LinReg.Get_Coeff_a();
            var b = LinReg.Get_Coeff_b();

            foreach (CLine line in TransLines)
                line.PanLine(a, b);
            LiftTwistLines();
            base.ToLinearRegression();

        }

        /// <summary>
        /// Same pattern as the regression variant, using ISO 1101 fits for both the longitudinal
        /// line and the chosen transversal line.
        /// </summary>
        private void ToIso1101Line()
        {
            var LongLine = lstLines.First(l => l.Direction == enmDirection.LeftRight);
            LongLine.ToIso1101();
            var TransLines = lstLines.FindAll(line => line.Direction == enmDirection.UpDown && (line.LineType == enmLineType.TwistLine || line.LineType == enmLineType.SecondTwistLine));

            var TransLine = SelectedTransversalLine == null ? TransLines[0] : SelectedTransversalLine;
            var LinReg = TransLine.ToIso1101(TransLine.InclinationDirection, true);

            var a = LinReg.Get_Coeff_a();
            var b = LinReg.Get_Coeff_b();

            foreach (CLine line in TransLines)
                line.PanLine(a, b);
            LiftTwistLines();
            base.ToIso1101();

        }


        /// <summary>
        /// Twist lines are lifted onto the longitudinal line before the base surface fit.
        /// </summary>
        public override CLinearRegression ToLinearRegressionSurface()
        {
            LiftTwistLines();
            return base.ToLinearRegressionSurface(false, true);
        }

        /// <summary>
        /// Twist lines are lifted onto the longitudinal line before the base ISO 1101 surface
        /// evaluation.
        /// </summary>
        public override CISO1101 ToIso1101Surface()
        {

            LiftTwistLines();
            return base.ToIso1101Surface();
        }

        /// <summary>Adjusts all points on the figure to the X-Axe</summary>
        public override CEndPoint ToEndPointSurface()
        {
            // Requires at least one twist line, since the three reference points below come from
            // the first and last of them.
            var TransLines = lstLines.FindAll(l => l.LineType == enmLineType.TwistLine || l.LineType == enmLineType.SecondTwistLine);
            LiftTwistLines();

            // The three points given to the base are the end and start of the first twist line and
            // the start of the last twist line, spanning the surface in Y and in X.
            CPoint3DEx LastToPoint = TransLines.First().LastStep.Point2;
            CPoint3DEx FromPoint = TransLines.First().FirstStep.Point1;
            CPoint3DEx EndPoint = TransLines.Last().FirstStep.Point1;

            return base.ToEndPointSurface(LastToPoint, FromPoint, EndPoint);   
        }

        /// <summary>
        /// Attaches every twist line to the longitudinal line. Without a longitudinal line it
        /// returns and changes nothing, so in that layout the callers skip this step.
        /// </summary>
        private void LiftTwistLines()
        {
            CLine LongLine = lstLines.FirstOrDefault(l => l.Direction == enmDirection.LeftRight && (l.LineType == enmLineType.Line || l.LineType == enmLineType.SecondLongitudinalLine));

            if (LongLine == null)
                return;

            var TransLines = lstLines.FindAll(line => line.Direction == enmDirection.UpDown && (line.LineType == enmLineType.TwistLine || line.LineType == enmLineType.SecondTwistLine));

            foreach (CLine line in TransLines)
                LiftTwistLine(LongLine, line);
        }


        /// <summary>
        /// Calculate straightness with endpoint.
        /// </summary>
        protected override void CalculateStraightnessY(CAssessment objAssessment)
        {
            // dont calculate y straightness
            if (assessmentMode == enmAssessmentMode.Surface || IsChildFigure)
            {
                // Y straightness is not computed in Surface mode or for child figures.
                return;
            }

            // Works on clones, so that the conversions below do not alter the stored transversal
            // lines.
            var lstTransversalLines = TransversalLines.Select(line => (CLine)line.Clone()).ToList();
            foreach (var line in lstTransversalLines)
            {
                // Each clone is made absolute first. Regression and ISO 1101 are both applied
                // after an endpoint alignment, and the Absolute method leaves the clone only
                // absolute.
                line.ToAbsolute(null, angleType);

                // Assessment
                switch (AssessmentMethod)
                {
                    case enmAssessmentMethod.Endpoint:
                        {
                            line.ToEndPoint();
                            break;
                        }
                    case enmAssessmentMethod.LinearRegression:
                        {
                            line.ToEndPoint();
                            line.ToLinearRegression();
                            break;
                        }
                    case enmAssessmentMethod.ISO1101:
                        {
                            line.ToEndPoint();
                            line.ToIso1101();
                            break;
                        }
                }
            }

            // Calculate Error
            double dblError = Math.Abs(lstTransversalLines.Max(line => line.GetMaxError()));
            // The line whose maximum error equals the reported value is located so that the
            // original line with the same LineNumber can be attached to the result.
            var lnMaxError = lstTransversalLines.FirstOrDefault(ln => ln.GetMaxError() == dblError);

            objAssessment.Image = Resources.img_result_straightness_y;
            objAssessment.AssociatedLine = TransversalLines.FirstOrDefault(ln => ln.LineNumber == lnMaxError.LineNumber);
            // The value label is the translated assessment type with " Y" appended.
            objAssessment.AssessmentValues.Add(new CAssessmentValue(objAssessment.AssessmentType.ScriptedTranslation() + " Y", dblError, Resources.img_result_straightness_y));
        }

        /// <summary>
        /// Calculate straightness with endpoint.
        /// </summary>
        protected override void CalculateStraightnessX(CAssessment objAssessment)
        {
            // dont calculate x straightness
            if (assessmentMode == enmAssessmentMode.Surface)
            {
                // X straightness is not computed in Surface mode.
                return;
            }

            // standard straightnes from CFigure
            if (IsChildFigure) 
            {
                // if the straightness belongs to a measured beam
                if (ParentFigure.FigureType == enmFigureType.MeasuringBeam ||
                    ParentFigure.FigureType == enmFigureType.MeasuringBeamWithFixedSupportPoints)
                {
                    // Children of a measuring beam use the base straightness calculation instead
                    // of the clone-based one below.
                    base.CalculateStraightnessX(objAssessment);
                    return;
                }
            }

            // Clones of the longitudinal lines are evaluated, so that stored points stay
            // unchanged. With no longitudinal line there is nothing to report.
            var lstLines = LongitudinalLines.Select(line => (CLine)line.Clone()).ToList();

            // not in the mode endpoint - straightness not necessary
            if (lstLines.Count() == 0) return;

            // calculated lines have to be absolute
            foreach (var line in lstLines)
            {
                line.ToAbsolute(null, angleType);

                // Assessment
                switch (AssessmentMethod)
                {
                    case enmAssessmentMethod.Endpoint:
                        {
                            line.ToEndPoint();
                            break;
                        }
                    case enmAssessmentMethod.LinearRegression:
                        {
                            line.ToEndPoint();
                            line.ToLinearRegression();
                            break;
                        }
                    case enmAssessmentMethod.ISO1101:
                        {
                            line.ToEndPoint();
                            line.ToIso1101();
                            break;
                        }
                }
            }

            // Calculate Error
            double dblError = Math.Abs(lstLines.Max(line => line.GetMaxError()));

            // Reports the largest absolute maximum error over the longitudinal clones under the
            // label type + " X".
            objAssessment.AssessmentValues.Add(new CAssessmentValue(objAssessment.AssessmentType.ScriptedTranslation() + " X", dblError));
        }


        /// <summary>
        /// Returns the assessment for result display.  
        /// </summary>
        public override List<CAssessment> GetResultDisplayAssessments()
        {
            // Every assessment is passed through except Y straightness when StepCountY is 1 or
            // less.
            var lstDisplayValues = new List<CAssessment>();

            foreach (var objAssessment in lstAssessments)
            {

                if (objAssessment.AssessmentType == enmAssessmentType.Straightness)
                {
                    if (objAssessment.MeasurementDirection.Abs() == enmMeasurementDirection.PosY &&
                        StepCountY <= 1 )
                    {
                        continue;
                    }
                }
                {
                    lstDisplayValues.Add(objAssessment);
                }
            }

            return lstDisplayValues;
        }

        /// <summary>
        ///     Draws the Figure name
        /// </summary>
        /// <param name="g">Graphics pointer to the raster object</param>
        /// <param name="clrFigureName">Color of the figure name</param>
        /// <param name="objFigureLayout">Layout of the objects figure</param>
        public override void DrawFigureName(Graphics g, System.Drawing.Color clrFigureName, UFigureLayout2D objFigureLayout)
        {
            // Near/Far alignment anchors the name at the left and bottom of the layout rectangle
            // handed to the base drawing.
            StringFormat objFormat = new StringFormat();
            objFormat.Alignment = StringAlignment.Near;
            objFormat.LineAlignment = StringAlignment.Far;
            base.DrawFigureName(g, clrFigureName, objFigureLayout, objFormat);
        }

        /// <summary>
        ///     Draws the Figure name
        /// </summary>
        /// <param name="mvFigure">Graphics pointer to the raster object</param>
        public override void DrawFigureName3D(ModelVisual3D mvFigure)
        {
            // The number of "\r"-separated lines scales the label height below.
            short iLines = (short) FigureName.Split(new string[] { "\r" }, StringSplitOptions.RemoveEmptyEntries).Count();
            TextVisual3D txtFigureName = new TextVisual3D();

            // Clamp with parent
            if (IsChildFigure && ParentFigure.FigureType == enmFigureType.MeasuringBeam ||
                IsChildFigure && ParentFigure.FigureType == enmFigureType.MeasuringBeamWithFixedSupportPoints)
            {
                // Under a measuring beam, the label sits just past the X end, at half the Y span,
                // offset by 0.01 and translated by the parent's location.
                txtFigureName.Position = new Point3D(ObjectLocation.X + ParentFigure.ObjectLocation.X + StepDistanceX * StepCountX + 0.01,
                                                ObjectLocation.Y + ParentFigure.ObjectLocation.Y + 0.01 + StepDistanceY * StepCountY / 2,
                                                ObjectLocation.Z + ParentFigure.ObjectLocation.Z + 0.01);
            }
            else if (IsChildFigure && ParentFigure.FigureType == enmFigureType.AngleCalsariaSCSWithTwist)
            {
                // Under an angle-with-twist parent, the label sits one Radius before the combined
                // X location.
                txtFigureName.Position = new Point3D(ObjectLocation.X + ParentFigure.ObjectLocation.X - Radius,
                                                ObjectLocation.Y + ParentFigure.ObjectLocation.Y,
                                                ObjectLocation.Z + ParentFigure.ObjectLocation.Z);
            }
            else
            {
                // Default
                txtFigureName.Position = new Point3D(ObjectLocation.X - Radius,
                                                ObjectLocation.Y,
                                                ObjectLocation.Z);
            }
            txtFigureName.Text = FigureName;
            txtFigureName.TextDirection = new Vector3D(1, 0, 0);

            if (IsChildFigure && ParentFigure.FigureType == enmFigureType.MeasuringBeam ||
                IsChildFigure && ParentFigure.FigureType == enmFigureType.MeasuringBeamWithFixedSupportPoints)
            {
                // Measuring-beam labels stand upright with Z as up; otherwise the text lies in the
                // XY plane with Y as up.
                txtFigureName.UpDirection = new Vector3D(0, 0, 1);
            }
            else
            {
                // Default
                txtFigureName.UpDirection = new Vector3D(0, 1, 0);
            }

            txtFigureName.Foreground = System.Windows.Media.Brushes.LightGray;
            txtFigureName.Background = null;
            txtFigureName.FontFamily = new System.Windows.Media.FontFamily("Arial");
            txtFigureName.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            txtFigureName.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            // Height = line count × mean of length, width and height × 0.15. For example, 2 lines
            // with size 1, 0.5 and 0.3 give 0.18.
            txtFigureName.Height = iLines * (FigureSize.Length + FigureSize.Width + FigureSize.Height) / 3 * 0.15;

            if (IsChildFigure)
            {
                // For children, the largest sizes among all siblings are used, so every child
                // label of one parent gets the same height.
                var maxLength = ParentFigure.ChildFigures.Max(p => p.FigureSize.Length);
                var maxWidth = ParentFigure.ChildFigures.Max(p => p.FigureSize.Width);
                var maxHeight = ParentFigure.ChildFigures.Max(p => p.FigureSize.Height);

                txtFigureName.Height = iLines * (maxLength + maxWidth + maxHeight) / 3 * 0.15;

            }

            // The label is rotated about the Z axis through ObjectLocation by RotationAngle, in
            // degrees as AxisAngleRotation3D expects.
            RotateTransform3D objTransform = new RotateTransform3D(new AxisAngleRotation3D(new Vector3D(0, 0, 1), RotationAngle), ObjectLocation.ToPoint3D());
            txtFigureName.Transform = objTransform;
            mvFigure.Children.Add(txtFigureName);
        }

        /// <summary>
        /// The offset margin is 3% of the mean of the figure's length and width.
        /// </summary>
        public override void DrawCoordinateSystemLines(Graphics g, double dblScaleFactor, System.Windows.Forms.Padding margin)
        {
            var dblMargin = (FigureSize.Length + FigureSize.Width) / 2 * 0.03;

            CPoint3D vFrom = FirstLine.FirstStep.Point1;
            CPoint3D vTo = FirstLine.LastStep.Point2;
            // The red X axis line is drawn parallel to the first line, shifted by the margin plus
            // half the Y span, matching the Y at which CreateFigure places the longitudinal line.
            DrawParallelLine(g, vFrom, vTo, dblScaleFactor, margin, dblMargin + StepCountY * StepDistanceY / 2, System.Drawing.Color.Red);

            vFrom = FirstLineY.FirstStep.Point1;
            vTo = FirstLineY.LastStep.Point2;
            // The blue Y axis line runs parallel to the first Y line, shifted back by the margin
            // plus the same symmetry offset CreateFigure used for the first twist line.
            DrawParallelLine(g, vFrom, vTo, dblScaleFactor, margin, -dblMargin - (twistSymmetry == enmTwistSymmetry.Center ? StepDistanceX / 2 : twistSymmetry == enmTwistSymmetry.Right ? StepDistanceX  : 0), System.Drawing.Color.Blue);
        }

        /// <summary>
        /// Runs only the base layout, without rebuilding this figure's longitudinal and twist
        /// lines.
        /// </summary>
        public void CreateFigureBase()
        {
            base.CreateFigure();
        }
        #endregion
    }
}
