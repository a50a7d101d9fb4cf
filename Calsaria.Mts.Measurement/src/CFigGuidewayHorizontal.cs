/*
 * Models a horizontal flat guideway measurement: it lays out the figure's lines, labels them in 3D
 * and works out parallelism and flatness from them. InitializeObject sets the figure's fixed
 * traits. CreateFigure then builds a longitudinal reference line L1, a row of hidden one-step
 * transversal lines placed according to the jig type, and a cross line L2, and only then hands
 * over to the base class. The assessment overrides work on the lines in lstLines: parallelism
 * aligns every measured line to a fit of the reference line, flatness fits the whole surface, and
 * both handle the yaw line separately. The property overrides only change how the inherited
 * settings appear in a property grid.
 */
namespace Calsaria.Mts.Measurement
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data.SqlServerCe;
    using System.Data;
    using System.Drawing.Design;
    using System.Linq;

    using HelixToolkit.Wpf;

    using System.Windows.Media;
    using System.Windows.Media.Media3D;

    using Calsaria.Mts.Controls;
    using Calsaria.Mts.Measurement.Properties;
    using Calsaria.Mts.Devices;
    using Calsaria.Support.Maths;
    using Calsaria.Support.Units;

    [Serializable]
    internal class CFigGuidewayHorizontal : CFigGuideWay
    {
        #region Public Properties

        /// <summary>
        /// The property overrides below pass straight through to the base class; they exist to
        /// attach attributes that decide whether a property grid shows each setting for this
        /// figure, and under which localized category, caption, editor or image.
        /// </summary>
        [Browsable(true)]
        [BrowsableEx(enmPropertyVisibility.Always)]
        [Editor(typeof(CComboboxTypeEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(CEnumRotationAngleConverter))]
        [LocalizedCategory("txt_definition_measurement_task", enmPropertyCtgOrder.DefMeasurementFigure)]
        [LocalizedDisplayName("txt_rotation_angle")]
        public override enmRotationAngle RotationAngleFixed
        {
            get => base.RotationAngleFixed;
            set => base.RotationAngleFixed = value;
        }

        [Browsable(true)]
        [LocalizedDisplayName("txt_measure_alignment")]
        public override bool MeasureYaw
        {
            get => base.MeasureYaw;
            set => base.MeasureYaw = value;
        }

        #region X Properties

        [Browsable(true)]
        [LocalizedCategory("txt_x", enmPropertyCtgOrder.XProps)]
        [LocalizedDisplayName("txt_step_count")]
        [Image("img_step_count_x_40x32")]
        public override short StepCountX
        {
            get => base.StepCountX;
            set => base.StepCountX = value;
        }

        [Browsable(true)]
        [LocalizedCategory("txt_x", enmPropertyCtgOrder.XProps)]
        [LocalizedDisplayName("txt_step_distance")]
        [Image("img_step_distance_x_40x32")]
        public override double StepDistanceX
        {
            get => base.StepDistanceX;
            set => base.StepDistanceX = value;
        }

        [Browsable(true)]
        [LocalizedCategory("txt_x", enmPropertyCtgOrder.XProps)]
        public override CMeasurementDevice MeasurementDeviceX
        {
            get => base.MeasurementDeviceX;
            set => base.MeasurementDeviceX = value;
        }

        [Browsable(true)]
        [LocalizedCategory("txt_x", enmPropertyCtgOrder.XProps)]
        public override CMeasurementDevice ReferenceDeviceX
        {
            get => base.ReferenceDeviceX;
            set => base.ReferenceDeviceX = value;
        }

        #endregion X Properties

        #region Y Properties

        /// <summary>
        /// Browsable(false) hides the Y step count because CreateFigure always gives each
        /// transversal line exactly one step, so only the Y step distance matters for this figure.
        /// </summary>
        [Browsable(false)]
        [LocalizedCategory("txt_y", enmPropertyCtgOrder.YProps)]
        public override short StepCountY
        {
            get => base.StepCountY;
            set => base.StepCountY = value;
        }

        [Browsable(true)]
        [LocalizedCategory("txt_y", enmPropertyCtgOrder.YProps)]
        [LocalizedDisplayName("txt_step_distance")]
        [Image("img_step_distance_y_40x32")]
        public override double StepDistanceY
        {
            get => base.StepDistanceY;
            set => base.StepDistanceY = value;
        }

        [Browsable(true)]
        [LocalizedCategory("txt_y", enmPropertyCtgOrder.YProps)]
        public override CMeasurementDevice MeasurementDeviceY
        {
            get => base.MeasurementDeviceY;
            set => base.MeasurementDeviceY = value;
        }

        [Browsable(true)]
        [LocalizedCategory("txt_y", enmPropertyCtgOrder.YProps)]
        public override CMeasurementDevice ReferenceDeviceY
        {
            get => base.ReferenceDeviceY;
            set => base.ReferenceDeviceY = value;
        }
        #endregion Y Properties

        #region Z Properties

        /// <summary>
        /// Every Z setting is hidden, since the figure is built in the XY plane and creates no line
        /// that steps along Z.
        /// </summary>
        [Browsable(false)]
        public override short StepCountZ
        {
            get => base.StepCountZ;
            set => base.StepCountZ = value;
        }

        [Browsable(false)]
        public override double StepDistanceZ
        {
            get => base.StepDistanceZ;
            set => base.StepDistanceZ = value;
        }

        [Browsable(false)]
        public override CMeasurementDevice MeasurementDeviceZ
        {
            get => base.MeasurementDeviceZ;
            set => base.MeasurementDeviceZ = value;
        }

        [Browsable(false)]
        public override CMeasurementDevice ReferenceDeviceZ
        {
            get => base.ReferenceDeviceZ;
            set => base.ReferenceDeviceZ = value;
        }
        #endregion Z Properties

        #region Yaw Properties

        /// <summary>
        /// The yaw device is listed under the alignment category and captioned as the optical
        /// measurement device.
        /// </summary>
        [LocalizedCategory("txt_alignment", enmPropertyCtgOrder.YawProps)]
        [LocalizedDisplayName("txt_optical_measurement_device")]
        public override CMeasurementDevice MeasurementDeviceYaw
        {
            get => base.MeasurementDeviceYaw;
            set => base.MeasurementDeviceYaw = value;
        }

        #endregion Yaw Properties

        #endregion Public Properties

        /// <summary>
        ///  Constructor for a new figure
        /// </summary>
        /// <param name="objMeasurement"></param>
        public CFigGuidewayHorizontal(CMeasurement objMeasurement)
            : base(objMeasurement)
        {
        }

        /// <summary>
        ///  Constructor for loading a figure from database
        /// </summary>
        /// <param name="objMeasurement"></param>
        /// <param name="dr"></param>
        /// <param name="cn"></param>
        public CFigGuidewayHorizontal(CMeasurement objMeasurement, DataRow dr, SqlCeConnection cn)
            : base(objMeasurement, dr, cn)
        {
        }

        #region Public Methods

        #region Initiation

        /// <summary>
        /// The base initialization runs first so that the values assigned below replace any
        /// defaults it sets for the same members.
        /// </summary>
        public override void InitializeObject()
        {
            base.InitializeObject();

            // Steps cannot be disabled on this figure, but the reference may be changed; the three
            // has-props flags simply mirror whether each axis has device steps.
            this.CanDisableSteps = false;
            this.CanChangeReference = true;
            this.blnHasXProps = this.HasDeviceStepsX;
            this.blnHasYProps = this.HasDeviceStepsY;
            this.blnHasZProps = this.HasDeviceStepsZ;

            // BaseFigure is read back in CalculateParallelism to pick the result image when the
            // figure is compared and rotated.
            this.guideWayType = enmGuideWayType.FlatFlatH;
            this.BaseFigure = enmBaseFigures.GuidewayHorizontal;

            // Both modes are offered, and the chosen one decides which calculation does any work:
            // CalculateFlatness returns at once unless the mode is Surface, and
            // CalculateParallelism returns at once when it is Surface.
            this.lstAssessmentModes = new List<enmAssessmentMode>() { enmAssessmentMode.Surface, enmAssessmentMode.Line };

            // Default viewing direction for the 3D scene of this figure.
            this.vctCameraDirection = new Vector3D(0.1, 0.25, -0.12);
        }

        /// <summary>
        /// Creates Lines and Steps
        /// </summary>
        public override void CreateFigure()
        {
            // A Front reference position puts L1 at y = 0 and L2 at y = StepDistanceY; any other
            // position swaps them, so with StepDistanceY = 300 L1 lies at y = 300 and L2 at y = 0.
            bool isNegative = this.referenceLinePosition == enmReferenceLinePosition.Front;

            // Line numbers start at 1 and rise by one per created line; the step counter starts at
            // 0 and rises by the number of steps each line adds, so step numbering runs on across
            // all lines of the figure.
            short shtCurrentLine = 1;
            short intCurrentStep = 0;

            // Modus for figure
            this.CoordinatePlain = enmCoordinatePlain.XY;
            // CalculateParallelism reads this figure-level direction when it takes end-to-end
            // height differences in the endpoint method.
            this.InclinationDirection = enmMeasurementDirection.PosZ;

            // clear line array
            this.Lines.Clear();

            // Create longitudinal reference line (L1)
            CLine objLongLineRef = new CLine(this);
            // L1 runs left to right along +X with StepCountX steps of StepDistanceX. It is flagged
            // multi-axis only in MultiAxis mode, the same rule SetMultiaxisFlags applies later. It
            // gets the NegY yaw direction only when yaw is measured, and that non-Unknown yaw
            // direction is how the assessment code finds the yaw line.
            objLongLineRef.LineType = enmLineType.ReferenceLine;
            objLongLineRef.LineNumber = shtCurrentLine;
            objLongLineRef.StepCount = StepCountX;
            objLongLineRef.StepDistance = StepDistanceX;
            objLongLineRef.LineLocation = new CPoint3DEx(0, isNegative ? 0 : StepDistanceY, 0);
            objLongLineRef.MeasurementDirection = enmMeasurementDirection.PosX;
            objLongLineRef.InclinationDirection = enmMeasurementDirection.PosZ;
            objLongLineRef.DeviceDirection = enmMeasurementDirection.PosX;
            objLongLineRef.Direction = enmDirection.LeftToRight;
            objLongLineRef.IsFocused = this.IsFocused;
            objLongLineRef.IsMultiaxisMeasurementLine = AxisMeasurementMode == enmAxisMeasurementMode.MultiAxis;
            objLongLineRef.InclinationDirectionYaw = this.blnMeasureYaw ? enmMeasurementDirection.NegY : enmMeasurementDirection.Unknown;
            objLongLineRef.IsReferenceLine = true;
            // CreateLine receives the running step counter, which then advances by StepCountX for
            // the lines that follow.
            objLongLineRef.CreateLine(intCurrentStep);

            lstLines.Add(objLongLineRef);

            intCurrentStep += StepCountX;

            ++shtCurrentLine;

            decimal decStepCount = 0;
            short shtStepOffset = 0;
            // The jig type sets where the first transversal line starts, as a fraction of
            // StepDistanceX, and how many fewer lines there are than StepCountX + 1. With
            // StepCountX = 4: RefLeft gives i = 0..3, RefCenter gives 0.5..3.5, RefRight gives
            // 1..4, each four lines. MeasuringBeam gives i = 0..4, five lines. An unlisted jig
            // type keeps 0 and 0 and behaves like the beam.
            switch (JigType)
            {
                case enmJigType.JigTriangleRefLeft:
                    decStepCount = 0;
                    shtStepOffset = 1;
                    break;
                case enmJigType.JigTriangleRefCenter:
                    decStepCount = 0.5M;
                    shtStepOffset = 1;
                    break;
                case enmJigType.JigTriangleRefRight:
                    decStepCount = 1;
                    shtStepOffset = 1;
                    break;
                case enmJigType.MeasuringBeam:
                    decStepCount = 0;
                    shtStepOffset = 0;
                    break;
            }

            // Create transversal lines (Ln)
            for (decimal i = decStepCount; i <= StepCountX - shtStepOffset + decStepCount; i++)
            {
                // Each transversal line is hidden, has one step of StepDistanceY along +Y and sits
                // at x = i × StepDistanceX; with the center jig and StepDistanceX = 200 the first
                // one lies at x = 100. The 90 degree step angle is converted from degrees into the
                // angle unit the line expects.
                CLine objTransversalLine = new CLine(this);
                objTransversalLine.LineType = enmLineType.MultiAxisStepLine;
                objTransversalLine.LineNumber = shtCurrentLine;
                objTransversalLine.IsVisible = false;
                objTransversalLine.StepCount = 1;
                objTransversalLine.StepDistance = StepDistanceY;
                objTransversalLine.MeasurementDirection = enmMeasurementDirection.PosY;
                objTransversalLine.InclinationDirection = enmMeasurementDirection.PosZ;
                objTransversalLine.Direction = enmDirection.BackToFront;
                objTransversalLine.DeviceDirection = enmMeasurementDirection.PosY;
                objTransversalLine.LineLocation = new CPoint3DEx((double)i * this.StepDistanceX, 0, 0);
                objTransversalLine.StepAngle = AngleUnit.Degree.ConvertFrom(90);
                objTransversalLine.IsReferenceLine = false;
                objTransversalLine.CreateLine(intCurrentStep);

                lstLines.Add(objTransversalLine);

                intCurrentStep += 1;
                ++shtCurrentLine;
            }
            // With a measuring beam, only the first step of the first transversal line asks the
            // user for a reversal measurement; the Count check stops First() from throwing when no
            // such line exists.
            if (JigType == enmJigType.MeasuringBeam)
            {
                var lstLinesX = lstLines.FindAll(ln => ln.LineType == enmLineType.MultiAxisStepLine);
                if (lstLinesX.Count > 0)
                {
                    lstLinesX.First().Steps.First().UserAction = enmUserAction.PerformReversalMeasurement;
                }
            }

            // Create cross reference line (L2)
            CLine objTransversalLineRef = new CLine(this);
            // L2 runs right to left along +X, is marked as the cross measuring line and is never
            // multi-axis. Its step count is StepCountX minus the jig offset, so StepCountX = 4
            // gives three steps on a triangle jig and four on the measuring beam.
            objTransversalLineRef.LineType = enmLineType.SecondLine;
            objTransversalLineRef.LineNumber = shtCurrentLine;
            objTransversalLineRef.IsCrossMeasuringLine = true;
            objTransversalLineRef.StepCount = (short)(StepCountX - shtStepOffset);
            objTransversalLineRef.StepDistance = this.StepDistanceX;
            objTransversalLineRef.MeasurementDirection = enmMeasurementDirection.PosX;
            objTransversalLineRef.InclinationDirection = enmMeasurementDirection.PosZ;
            objTransversalLineRef.DeviceDirection = enmMeasurementDirection.PosX;
            objTransversalLineRef.Direction = enmDirection.RightToLeft;
            objTransversalLineRef.IsFocused = this.IsFocused;
            objTransversalLineRef.IsMultiaxisMeasurementLine = false;
            objTransversalLineRef.IsReferenceLine = false;
            // The X start of L2 matches the x position of the first transversal line for that jig:
            // 0 for the left jig and the beam, StepDistanceX for the right jig and half of it for
            // the center jig. Its Y side is the opposite of L1.
            switch (JigType)
            {
                case enmJigType.JigTriangleRefLeft:
                    objTransversalLineRef.LineLocation = new CPoint3DEx(0, isNegative ? this.StepDistanceY : 0, 0);
                    break;
                case enmJigType.JigTriangleRefRight:
                    objTransversalLineRef.LineLocation = new CPoint3DEx(this.StepDistanceX, isNegative ? this.StepDistanceY : 0, 0);
                    break;
                case enmJigType.JigTriangleRefCenter:
                    objTransversalLineRef.LineLocation = new CPoint3DEx(this.StepDistanceX / 2, isNegative ? this.StepDistanceY : 0, 0);
                    break;
                case enmJigType.MeasuringBeam:
                default:
                    objTransversalLineRef.LineLocation = new CPoint3DEx(0, isNegative ? this.StepDistanceY : 0, 0);
                    break;
            }
            objTransversalLineRef.CreateLine(intCurrentStep);

            lstLines.Add(objTransversalLineRef);

            // The base step runs only after every line has been added to lstLines.
            base.CreateFigure();
        }

        /// <summary>
        /// Only the first reference line is changed. Single and Dual clear its multi-axis flag and
        /// MultiAxis sets it; any other mode, or a figure with no reference line, leaves the flags
        /// as they are.
        /// </summary>
        public override void SetMultiaxisFlags()
        {
            CLine objLine = lstLines.FirstOrDefault(l => l.LineType == enmLineType.ReferenceLine);
            if (objLine != null)
            {
                switch (this.AxisMeasurementMode)
                {
                    case enmAxisMeasurementMode.Single:
                    case enmAxisMeasurementMode.Dual:
                        objLine.IsMultiaxisMeasurementLine = false;
                        break;
                    case enmAxisMeasurementMode.MultiAxis:
                        objLine.IsMultiaxisMeasurementLine = true;
                        break;
                }
            }
            return;
        }

        #endregion Initiation

        #region 3D Shape and Labels

        /// <summary>
        /// The surface plane is fixed by three points: the start and end of the first longitudinal
        /// line and the start of the last one. First and Last throw when there are no longitudinal
        /// lines.
        /// </summary>
        public override CEndPoint ToEndPointSurface()
        {
            var objLineFirst = LongitudinalLines.First();
            var objLineLast = LongitudinalLines.Last();

            var obj1 = objLineFirst.FirstStep.Point1;
            var obj2 = objLineFirst.LastStep.Point2;
            var obj3 = objLineLast.FirstStep.Point1;
            return ToEndPointSurface(obj1, obj2, obj3);
        }

        /// <summary>
        /// Delegates to the general overload with a fixed pair of flag values for this figure.
        /// </summary>
        public override CLinearRegression ToLinearRegressionSurface()
        {
            return this.ToLinearRegressionSurface(false, true);
        }

        /// <summary>
        /// Draw labels for each lines
        /// </summary>
        /// <param name="mvFigure"></param>
        public override void DrawFigureName3D(ModelVisual3D mvFigure)
        {
            // draw reference line first
            CLine refLine = lstLines.FirstOrDefault(ln => ln.LineType == enmLineType.ReferenceLine || ln.LineType == enmLineType.SecondReferenceLine);
            // The L1 label sits at the reference line's location. A suffix appears only when the
            // line is compared and RenameLine is set: " (2)" for a line of the second figure and "
            // (1)" otherwise; in every other case the text is plain "L1".
            if (refLine != null)
            {
                TextVisual3D text = new TextVisual3D();
                text.Position = new Point3D(refLine.LineLocation.X, refLine.LineLocation.Y, refLine.LineLocation.Z);

                Point3D textPosition = text.Position;
                text.Text = "L1" + (refLine.IsCompared && refLine.RenameLine ? refLine.IsSecondFigureLine ? " (2)" : " (1)" : "");
                text.TextDirection = new Vector3D(1, 0, 0);
                text.UpDirection = new Vector3D(0, 1, 0);
                text.Foreground = Brushes.LightGray;
                text.Background = null;
                text.FontFamily = new FontFamily("Arial");
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                text.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;

                // The text height is 15% of the mean figure dimension; sizes of 1000, 500 and 100
                // give 1600 / 3 × 0.15 = 80.
                text.Height = (this.FigureSize.Length + this.FigureSize.Width + this.FigureSize.Height) / 3 * .15;

                RotateTransform3D myRotateTransform = new RotateTransform3D(new AxisAngleRotation3D(new Vector3D(0, 0, 1), this.RotationAngle), ObjectLocation.ToPoint3D());
                text.Transform = myRotateTransform;

                TranslateTransform3D myTranslateTransform = new TranslateTransform3D(new Vector3D(textPosition.X - text.Position.X,
                                                                                                  textPosition.Y - text.Position.Y,
                                                                                                  textPosition.Z - text.Position.Z));
                text.Transform = myTranslateTransform;

                mvFigure.Children.Add(text);
            }

            // draw cross line second
            CLine crossLine = lstLines.FirstOrDefault(ln => ln.LineType == enmLineType.SecondLine || ln.LineType == enmLineType.SecondTransversalLine);
            // The L2 label uses the first SecondLine or SecondTransversalLine and follows the same
            // position, suffix and height rules as L1.
            if (crossLine != null)
            {
                TextVisual3D text = new TextVisual3D();
                text.Position = new Point3D(crossLine.LineLocation.X, crossLine.LineLocation.Y, crossLine.LineLocation.Z);

                Point3D textPosition = text.Position;
                text.Text = "L2" + (crossLine.IsCompared && crossLine.RenameLine ? crossLine.IsSecondFigureLine ? " (2)" : " (1)" : "");
                text.TextDirection = new Vector3D(1, 0, 0);
                text.UpDirection = new Vector3D(0, 1, 0);
                text.Foreground = Brushes.LightGray;
                text.Background = null;
                text.FontFamily = new FontFamily("Arial");
                text.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                text.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;

                text.Height = (this.FigureSize.Length + this.FigureSize.Width + this.FigureSize.Height) / 3 * .15;

                RotateTransform3D myRotateTransform = new RotateTransform3D(new AxisAngleRotation3D(new Vector3D(0, 0, 1), this.RotationAngle), ObjectLocation.ToPoint3D());

                text.Transform = myRotateTransform;

                TranslateTransform3D myTranslateTransform = new TranslateTransform3D(new Vector3D(textPosition.X - text.Position.X,
                                                                                                  textPosition.Y - text.Position.Y,
                                                                                                  textPosition.Z - text.Position.Z));
                text.Transform = myTranslateTransform;

                mvFigure.Children.Add(text);
            }
        }
        #endregion 3D Shape and Labels

        #region Calculation

        /// <summary>
        /// Parallelism only applies in line assessment. The lines are first aligned according to
        /// the assessment method, the yaw line separately by its own yaw direction. Then, except in
        /// the absolute method, one value is recorded for each measured line other than the
        /// reference.
        /// </summary>
        protected override void CalculateParallelism(CAssessment objAssessment, enmAssessmentMethod assessmentMethod)
        {
            CTrace.TraceStartMethod(objAssessment, assessmentMethod);

            // In Surface mode the figure is judged by CalculateFlatness instead, so nothing is
            // added here.
            if (AssessmentMode == enmAssessmentMode.Surface)
                return;

            double a = 0;
            double b = 0;

            // The measured lines leave out the hidden multi-axis step lines, so here they are L1,
            // L2 and any other line types present. If no line is flagged as reference, the first
            // of these measured lines serves as the reference.
            CLine objLineRef = objAssessment.ParentFigure.Lines.FirstOrDefault(l => l.IsReferenceLine);
            CLine objLineYaw = objAssessment.ParentFigure.Lines.FirstOrDefault(l => l.InclinationDirectionYaw != enmMeasurementDirection.Unknown);

            var objColMeasurementLines = objAssessment.ParentFigure.Lines.FindAll(l => l.LineType != enmLineType.MultiAxisStepLine && l.LineType != enmLineType.SecondMultiAxisLine);
            if (objLineRef == null)
            {
                objLineRef = objColMeasurementLines.First();
            }

            // A compared horizontal guideway rotated by 90 or 270 degrees always shows the Y
            // parallelism image; otherwise the image follows the reference line's measurement
            // axis, with a generic image when the axis is none of X, Y or Z.
            if (objLineRef.IsCompared &&
                (objLineRef.ParentFigure.BaseFigure == enmBaseFigures.GuidewayHorizontal ||
                objLineRef.ParentFigure.BaseFigure == enmBaseFigures.GuidewayHorizontalSingle) &&
                (objLineRef.ParentFigure.RotationAngleFixed == enmRotationAngle.Angle90 ||
                objLineRef.ParentFigure.RotationAngleFixed == enmRotationAngle.Angle270))
            {
                objAssessment.Image = Resources.img_parallelism_y;
            }
            else
            {
                objAssessment.Image = objLineRef.MeasurementDirection.IsX() ? Resources.img_parallelism_x :
                                      objLineRef.MeasurementDirection.IsY() ? Resources.img_parallelism_y :
                                      objLineRef.MeasurementDirection.IsZ() ? Resources.img_parallelism_z : Resources.img_result_parallelism;
            }

            // Each value is labelled with the translated assessment type and a pair of line names:
            // "L2->L1" when the reference is an L1-type line, and "L1->L2" otherwise.
            string strPosition = objAssessment.AssessmentType.ScriptedTranslation() + " " +
                                (objLineRef.LineType == enmLineType.ReferenceLine || objLineRef.LineType == enmLineType.SecondReferenceLine ? "L2->" : "L1->") +
                                (objLineRef.LineType == enmLineType.ReferenceLine || objLineRef.LineType == enmLineType.SecondReferenceLine ? "L1" : "L2");

            switch (assessmentMethod)
            {
                // The absolute method fits nothing and records no value; it only lifts, moving the
                // whole guideway figure along +Z, or each measured line along its own inclination
                // direction for other figure types.
                case enmAssessmentMethod.Absolute:
                    // Lift Karo
                    if (figureType == enmFigureType.GuideWay)
                    {
                        LiftFigure(enmMeasurementDirection.PosZ);
                    }
                    else
                    {
                        foreach (var objLine in objColMeasurementLines)
                        {
                            objLine.LiftLine(objLine.InclinationDirection);
                        }
                    }

                    // Lift Yaw
                    if (this.blnMeasureYaw)
                    {
                        // The yaw line is lifted along its yaw direction, apart from the height
                        // lifting above.
                        objLineYaw.LiftLine(objLineYaw.InclinationDirectionYaw);
                    }
                    break;

                case enmAssessmentMethod.Endpoint:
                    // The yaw line is made absolute, then panned by its own end-to-end difference
                    // and lifted, all along its yaw direction and before any height line is
                    // touched.
                    if (MeasureYaw)
                    {
                        // Calculate Yaw first (fixing the sphere centre ist measured before)
                        objLineYaw.ToAbsolute(angleType: this.angleType);

                        double dblRefDifferenceToFirst = objLineYaw.GetLastFirstPointHeightDifference(objLineYaw.InclinationDirectionYaw);
                        objLineYaw.PanLine(dblRefDifferenceToFirst, objLineYaw.InclinationDirectionYaw);

                        // Lift Yaw 
                        objLineYaw.LiftLine(objLineYaw.InclinationDirectionYaw);
                    }

                    // Calcualate coefficients
                    double dblFactor = objLineRef.GetLastFirstPointHeightDifference(objLineRef.InclinationDirection) / objLineRef.Steps.Count / objLineRef.StepDistance;

                    // The factor is the reference line's end-to-end height difference per unit
                    // length. A difference of 0.02 over 4 steps of 100 gives 0.00005, so a line
                    // with 3 steps of 100 is panned by 0.015 before being lifted.
                    foreach (var objLine in objColMeasurementLines)
                    {
                        double dblPanValue = dblFactor * objLine.StepCount * objLine.StepDistance;
                        objLine.PanLine(dblPanValue, objLine.InclinationDirection);
                        objLine.LiftLine(objLine.InclinationDirection.Abs());
                        objLine.GetMinHeight(enmMeasurementDirection.PosZ);

                        // The reference line is aligned with the others but does not report a
                        // value; every other measured line reports the absolute end-to-end
                        // difference along the figure's inclination direction.
                        if (!objLine.Equals(objLineRef))
                        {
                            objAssessment.AssessmentValues.Add(new CAssessmentValue(strPosition, Math.Abs(objLine.GetLastFirstPointHeightDifference(this.InclinationDirection))));
                        }

                        objLine.GetMinHeight(enmMeasurementDirection.PosZ);
                    }
                    break;

                case enmAssessmentMethod.LinearRegression:
                    if (MeasureYaw)
                    {
                        // The yaw line gets its own regression fit along the yaw direction and is
                        // then lifted, before the height lines are aligned.
                        objLineYaw.ToLinearRegression(objLineYaw.InclinationDirectionYaw);
                        // Lift Yaw 
                        objLineYaw.LiftLine(objLineYaw.InclinationDirectionYaw);
                    }

                    // The regression of the reference line gives coefficients a and b, and every
                    // other measured line is panned with that same a and b, so all lines are
                    // judged against the reference fit.
                    var objRegressionParallelism = objLineRef.ToLinearRegression(objLineRef.InclinationDirection, true);
                    a = objRegressionParallelism.Get_Coeff_a();
                    b = objRegressionParallelism.Get_Coeff_b();

                    // The yaw line is left out here because it has already been fitted and lifted
                    // separately above.
                    foreach (var objLine in objColMeasurementLines.FindAll(ln => ln.LineType != enmLineType.YawLine))
                    {
                        objLine.PanLine(a, b);
                        objLine.LiftLine(objLine.InclinationDirection.Abs());
                        if (!objLine.Equals(objLineRef))
                        {
                            objAssessment.AssessmentValues.Add(new CAssessmentValue(strPosition, Math.Abs(objLine.GetLinearRegressionValue())));
                        }
                    }
                    break;

                case enmAssessmentMethod.ISO1101:
                    if (MeasureYaw)
                    {
                        // The yaw line gets its own ISO 1101 fit along the yaw direction and is
                        // then lifted.
                        objLineYaw.ToIso1101(objLineYaw.InclinationDirectionYaw);
                        // Lift Yaw 
                        objLineYaw.LiftLine(objLineYaw.InclinationDirectionYaw);
                    }

                    // As in the regression case, but the coefficients come from the reference
                    // line's ISO 1101 fit, and each other line reports the absolute value of its
                    // maximum error.
                    var objIsoParallelism = objLineRef.ToIso1101(objLineRef.InclinationDirection, true);
                    a = objIsoParallelism.Get_Coeff_a();
                    b = objIsoParallelism.Get_Coeff_b();

                    foreach (var objLine in objColMeasurementLines.FindAll(ln => ln.LineType != enmLineType.YawLine))
                    {
                        objLine.PanLine(a, b);
                        objLine.LiftLine(objLine.InclinationDirection.Abs());
                        if (!objLine.Equals(objLineRef))
                        {
                            objAssessment.AssessmentValues.Add(new CAssessmentValue(strPosition, (double)Math.Abs(objLine.GetMaxError())));
                        }
                    }
                    break;
                default:
                    break;
            }
            CTrace.TraceEndMethod();
        }

        /// <summary>
        /// Flatness applies only in Surface mode. The assessment method is read from the figure's
        /// own field; the whole surface is fitted, then the yaw line is aligned on its own.
        /// </summary>
        protected override void CalculateFlatness(CAssessment objAssessment)
        {
            if (AssessmentMode == enmAssessmentMode.Line || AssessmentMode == enmAssessmentMode.Undefined)
                return;
            switch (assessmentMethod)
            {
                case enmAssessmentMethod.Endpoint:
                    this.ToEndPointSurface();
                    LiftYawLine();
                    break;
                case enmAssessmentMethod.LinearRegression:
                    this.ToLinearRegressionSurface();
                    LiftYawLine();
                    break;
                case enmAssessmentMethod.ISO1101:
                    this.ToIso1101Surface();
                    LiftYawLine();
                    break;

                default:
                    break;
            }
            // A flatness value is added even when the method matches no case and no surface fit
            // has been made.
            objAssessment.AssessmentValues.Add(new CAssessmentValue(enmAssessmentType.Flatness.ScriptedTranslation(), this.FigureHelper.GetMaxError()));
        }

        #endregion Calculation

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Does nothing when yaw is not measured or when no line has a yaw direction. Otherwise it
        /// aligns the yaw line by the figure's assessment method: an endpoint pan by its end-to-end
        /// difference, an ISO 1101 fit or a linear regression.
        /// </summary>
        private void LiftYawLine()
        {
            if (!blnMeasureYaw)
                return;
            CLine objLineYaw = lstLines.FirstOrDefault(ln => ln.InclinationDirectionYaw != enmMeasurementDirection.Unknown);
            if (objLineYaw != null)
            {
                if (assessmentMethod == enmAssessmentMethod.Endpoint)
                {
                    double dblRefDifferenceToFirst = objLineYaw.GetLastFirstPointHeightDifference(objLineYaw.InclinationDirectionYaw);
                    objLineYaw.PanLine(dblRefDifferenceToFirst, objLineYaw.InclinationDirectionYaw);
                }
                else if (assessmentMethod == enmAssessmentMethod.ISO1101)
                {
                    objLineYaw.ToIso1101(objLineYaw.InclinationDirectionYaw);
                }
                else if (assessmentMethod == enmAssessmentMethod.LinearRegression)
                {
                    objLineYaw.ToLinearRegression(objLineYaw.InclinationDirectionYaw);
                }

                // The lift happens for any method once a yaw line is found, including methods none
                // of the branches above handles.
                objLineYaw.LiftLine(objLineYaw.InclinationDirectionYaw);
            }
        }
        #endregion Private Methods
    }
}
