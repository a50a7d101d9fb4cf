/*
 * Builds and evaluates a squareness figure for an angle measured in the XZ plane. The figure is
 * made of one child line figure, or two when the angle is measured in two positions.
 * InitializeObject runs from both constructors and fixes the figure's capabilities and grid
 * defaults. CreateFigure then creates or reuses the children by FigureNumber, copies this figure's
 * sizes and step settings into them, attaches their assessments and gathers their lines into
 * Lines. The three Calculate overrides choose the children that match this figure's
 * first/second-figure state and add one or more assessment values per child. When nothing matches,
 * they fall back to the base squareness logic.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Media3D;
using System.ComponentModel;
using Calsaria.Mts.Devices;
using Calsaria.Mts.Measurement.Properties;
using Calsaria.Support.Maths;
using System.Windows.Media.TextFormatting;

namespace Calsaria.Mts.Measurement
{
    /// <summary>
    /// The overrides below only re-expose the base values. Each getter and setter delegates
    /// unchanged, and the attributes control which members the property grid shows: X and Z
    /// settings are visible, while ConnectPoints, AxisMeasurementMode and ObjectSize are hidden.
    /// </summary>
    public class CFigCalsariaAngleSCS : CFigSquareness
    {
        #region overrides
        [Browsable(true)]
        public override enmMeasurementBaseType MeasurementBaseType { get => base.MeasurementBaseType; set => base.MeasurementBaseType = value; }
        [Browsable(true)]
        [LocalizedDisplayName("txt_l2_length")]
        [Image("img_step_x")]
        public override double ObjectLength { get => base.ObjectLength; set => base.ObjectLength = value; }
        [Browsable(true)]
        [LocalizedDisplayName("txt_b_width")]
        [Image("img_step_y")]
        public override double ObjectWidth { get => base.ObjectWidth; set => base.ObjectWidth = value; }
        [Browsable(true)]
        [LocalizedDisplayName("txt_l1_height")]
        [Image("img_step_z")]
        public override double ObjectHeight { get => base.ObjectHeight; set => base.ObjectHeight = value; }
        /// <summary>
        /// This value decides in CreateFigure whether the second child figure is built or removed.
        /// </summary>
        [Browsable(true)]
        public override enmAngleCalsariaSCSChangeOfLocation ChangeOfLocation { get => base.ChangeOfLocation; set => base.ChangeOfLocation = value; }
        [Browsable(true)]
        public override bool IsAbsolute { get => base.IsAbsolute; set => base.IsAbsolute = value; }
        [Browsable(false)]
        public override bool ConnectPoints { get => base.ConnectPoints; set => base.ConnectPoints = value; }
        [Browsable(true)]
        [LocalizedCategory("txt_l2_length", enmPropertyCtgOrder.XProps)]
        [LocalizedDisplayName("txt_step_count")]
        [Image("img_step_count_x_20x16")]
        public override short StepCountX { get => base.StepCountX; set => base.StepCountX = value; }
        [Browsable(true)]
        [LocalizedCategory("txt_l2_length", enmPropertyCtgOrder.XProps)]
        [LocalizedDisplayName("txt_step_distance")]
        [Image("img_step_distance_x_40x32")]
        public override double StepDistanceX { get => base.StepDistanceX; set => base.StepDistanceX = value; }
        [Browsable(true)]
        [LocalizedCategory("txt_l2_length", enmPropertyCtgOrder.XProps)]
        [LocalizedDisplayName("txt_measurement_device_angle")]
        public override CMeasurementDevice MeasurementDeviceX { get => base.MeasurementDeviceX; set => base.MeasurementDeviceX = value; }
        [Browsable(true)]
        [LocalizedCategory("txt_l2_length", enmPropertyCtgOrder.XProps)]
        [LocalizedDisplayName("txt_reference_device")]
        public override CMeasurementDevice ReferenceDeviceX { get => base.ReferenceDeviceX; set => base.ReferenceDeviceX = value; }
        [Browsable(true)]
        [LocalizedCategory("txt_l1_height", enmPropertyCtgOrder.ZProps)]
        [LocalizedDisplayName("txt_step_count")]
        [Image("img_step_count_z_20x16")]
        public override short StepCountZ { get => base.StepCountZ; set => base.StepCountZ = value; }
        [Browsable(true)]
        [LocalizedCategory("txt_l1_height", enmPropertyCtgOrder.ZProps)]
        [LocalizedDisplayName("txt_step_distance")]
        [Image("img_step_distance_z_20x16")]
        public override double StepDistanceZ { get => base.StepDistanceZ; set => base.StepDistanceZ = value; }
        [Browsable(true)]
        [LocalizedCategory("txt_l1_height", enmPropertyCtgOrder.ZProps)]
        [LocalizedDisplayName("txt_measurement_device")]
        public override CMeasurementDevice MeasurementDeviceZ { get => base.MeasurementDeviceZ; set => base.MeasurementDeviceZ = value; }
        [Browsable(true)]
        [LocalizedCategory("txt_l1_height", enmPropertyCtgOrder.ZProps)]
        [LocalizedDisplayName("txt_reference_device")]
        public override CMeasurementDevice ReferenceDeviceZ { get => base.ReferenceDeviceZ; set => base.ReferenceDeviceZ = value; }
        [Browsable(false)]
        public override enmAxisMeasurementMode AxisMeasurementMode { get => base.AxisMeasurementMode; set => base.AxisMeasurementMode = value; }
        /// <summary>
        /// ObjectSize is hidden because CreateFigure overwrites it from ObjectLength, ObjectWidth
        /// and ObjectHeight after the base figure is built.
        /// </summary>
        [Browsable(false)]
        public override CSize3D ObjectSize { get => base.ObjectSize; set => base.ObjectSize = value; }
        #endregion
        /// <summary>
        /// InitializeObject runs after the base constructor returns, so its values win over
        /// anything the base assigned to the same members.
        /// </summary>
        public CFigCalsariaAngleSCS(CMeasurement objMeasurement) : base(objMeasurement)
        {
            InitializeObject();
        }

        /// <summary>
        /// This constructor loads from a data row and connection in the base, then still reapplies
        /// the fixed figure settings through InitializeObject.
        /// </summary>
        public CFigCalsariaAngleSCS(CMeasurement objMeasurement, System.Data.DataRow dr, System.Data.SqlServerCe.SqlCeConnection cn) : base(objMeasurement, dr, cn)
        {
            InitializeObject();
        }

        /// <summary>
        /// Sets the fixed capabilities of this figure type, and it holds no geometry. Only X and Z
        /// property groups are enabled, matching the XZ coordinate plane that CreateFigure sets.
        /// </summary>
        public override void InitializeObject()
        {
            //figure properties
            figureType = enmFigureType.AngleCalsariaSCS;
            CanDisableSteps = false;
            blnHasXProps = true;
            blnHasYProps = false;
            blnHasZProps = true;
            blnHasCircularProps = false;
            blnHasStepDensityLongitudinal = false;
            blnHasStepDensityTransversal = false;
            blnIsGeometryMeasurement = true;
            blnHasInstrumentAngularError = true;
            blnHasAssessmentScalaPerFigure = false;
            blnDrawOnlyMeasuringSubfigure = true;
            dblScaleFactorMultiplicator = 5;
            vctCameraDirection = new Vector3D(-0.25, 0.25, -0.12);
            
            // Only these three assessment methods are offered for this figure, although the
            // calculation switches below also handle Absolute.
            lstAssessmentMethods = new List<enmAssessmentMethod>() {enmAssessmentMethod.ISO1101 ,enmAssessmentMethod.Endpoint, enmAssessmentMethod.LinearRegression};

            // A plain Calsaria base type is moved to BlueLEVEL for this figure; any other chosen
            // base type is kept.
            if (MeasurementBaseType == enmMeasurementBaseType.Calsaria)
                MeasurementBaseType = enmMeasurementBaseType.BlueLEVEL;

            // The measuring scales and the assessment scales use opposite corners for X and Z.
            scalaXPosition = enmScalaPosition.FrontLeftBottom;
            scalaZPosition = enmScalaPosition.FrontRightBottom;

            assessmentScalaXPosition = enmScalaPosition.FrontRightBottom;
            assessmentScalaZPosition = enmScalaPosition.FrontLeftBottom;

            CanChangeReference = true;

            // Line is the only assessment mode offered.
            lstAssessmentModes = new List<enmAssessmentMode>() { enmAssessmentMode.Line };

            FigureSize.MakeBrowsable(false);
        }

        /// <summary>
        /// Rebuilds the line set on every call. Child figures are looked up by FigureNumber and
        /// reused, so repeated calls do not add duplicate children.
        /// </summary>
        public override void CreateFigure()
        {
            //Fill figure and lines
            CoordinatePlain = enmCoordinatePlain.XZ;

            // Clearing first keeps the AddRange calls below from stacking lines left over from an
            // earlier call.
            Lines.Clear();
            CFigure lineFig = lstChildFigures.FirstOrDefault(f => f.FigureNumber == 1);

            if (lineFig == null)
            {
                // A child is created only when no child with number 1 exists yet, and it is stored
                // in lstChildFigures for later calls and calculations.
                lineFig = new CFigCalsariaAngleSCSLines(this.ParentMeasurement);
                lstChildFigures.Add(lineFig);
            }
           
            lineFig.FigureName = "L1 -> L2";
            lineFig.FigureNumber = 1;
            // All settings are copied into the child before its CreateFigure, because the child
            // builds its lines from them.
            lineFig.IsAbsolute = IsAbsolute;
            lineFig.ParentFigure = this;
            lineFig.BaseFigure = enmBaseFigures.SquarenessCalsariaScsAngle;
            lineFig.VersionKey = 3;
            lineFig.ObjectLength = ObjectLength;
            lineFig.ObjectWidth = ObjectWidth;
            lineFig.ObjectHeight = ObjectHeight;

            lineFig.StepCountX = StepCountX;
            lineFig.StepCountZ = StepCountZ;

            lineFig.StepDistanceX = StepDistanceX;
            lineFig.StepDistanceZ = StepDistanceZ;

            lineFig.CreateFigure();
            // The child's CreateFigure has to run first: First() throws on an empty Lines or Steps
            // sequence. The first step of the first line carries the prompt for the L1 to L2
            // measurement.
            lineFig.Lines.First().Steps.First().UserAction = enmUserAction.MeasureL1ToL2;

            // Assessments are cleared before the three below are added, so rebuilding does not
            // duplicate them.
            lineFig.Assessments.Clear();

            var assStraightnessX = new CAssessment("[%straightness%]", enmAssessmentType.Straightness, enmMeasurementDirection.PosX, Resources.img_result_straightness_x) { ParentFigure = lineFig };
            var assStraightnessZ = new CAssessment("[%straightness%]", enmAssessmentType.Straightness, enmMeasurementDirection.PosZ, Resources.img_result_straightness_z) { ParentFigure = lineFig };
            var assSquareness = new CAssessment("[%squareness%]", enmAssessmentType.Squareness, enmMeasurementDirection.Unknown ,Resources.img_result_squareness) { ParentFigure = lineFig };
            lineFig.Assessments.Add(assStraightnessX);
            lineFig.Assessments.Add(assStraightnessZ);
            lineFig.Assessments.Add(assSquareness);

            // The child's lines become part of this figure's Lines, and the child figure keeps
            // them as well.
            Lines.AddRange(lineFig.Lines);

            // The two-position mode adds a second child that measures the angle the other way
            // round.
            if (ChangeOfLocation == enmAngleCalsariaSCSChangeOfLocation.AngleSCS_2_MeasuringPositions)
            {
                lineFig = lstChildFigures.FirstOrDefault(f => f.FigureNumber == 2);
                if (lineFig == null)
                {
                    lineFig = new CFigCalsariaAngleSCSLines(this.ParentMeasurement);
                    lstChildFigures.Add(lineFig);
                }
                lineFig.FigureName = "L2 -> L1";
                lineFig.FigureNumber = 2;
                lineFig.IsAbsolute = IsAbsolute;
                lineFig.ParentFigure = this;
                lineFig.BaseFigure = enmBaseFigures.SquarenessCalsariaScsAngle;
                lineFig.VersionKey = 3;
                // Offsets the second child along Y by the longer leg. For example, X with 10 steps
                // of 50 gives 500 and Z with 8 steps of 100 gives 800, so Y becomes 800.
                lineFig.ObjectLocation.Y = Math.Max((double)StepCountX * StepDistanceX, StepCountZ * StepDistanceZ);
                lineFig.ObjectLength = ObjectLength;
                lineFig.ObjectWidth = ObjectWidth;
                lineFig.ObjectHeight = ObjectHeight;

                // The step counts and distances of X and Z are swapped for the second position.
                // With the example above, child 2 gets X = 8 steps of 100 and Z = 10 steps of 50.
                lineFig.StepCountX = StepCountZ;
                lineFig.StepCountZ = StepCountX;

                lineFig.StepDistanceX = StepDistanceZ;
                lineFig.StepDistanceZ = StepDistanceX;

                lineFig.CreateFigure();
                // The first step of the second child prompts for placing the angle on its height
                // side before measuring L2 to L1.
                lineFig.Lines.First().Steps.First().UserAction = enmUserAction.PlaceAngleOnItsHeightSideAndMeasureL2ToL1;

                lineFig.Assessments.Clear();

                assStraightnessX = new CAssessment("[%straightness%]", enmAssessmentType.Straightness, enmMeasurementDirection.PosX, Resources.img_result_straightness_x) { ParentFigure = lineFig };
                assStraightnessZ = new CAssessment("[%straightness%]", enmAssessmentType.Straightness, enmMeasurementDirection.PosZ, Resources.img_result_straightness_z) { ParentFigure = lineFig };
                assSquareness = new CAssessment("[%squareness%]", enmAssessmentType.Squareness, enmMeasurementDirection.Unknown, Resources.img_result_squareness) { ParentFigure = lineFig };
                lineFig.Assessments.Add(assStraightnessX);
                lineFig.Assessments.Add(assStraightnessZ);
                lineFig.Assessments.Add(assSquareness);

                Lines.AddRange(lineFig.Lines);
            }
            else
            {
                // In single-position mode, a leftover child number 2 from an earlier two-position
                // build is dropped, so later calculations no longer iterate over it.
                var aux = lstChildFigures.FirstOrDefault(f => f.FigureNumber == 2);
                if (aux!=null)
                {
                    lstChildFigures.Remove(aux);
                    foreach (var item in aux.Lines)
                    {
                        Lines.Remove(item);
                    }
                }
            }
            
            // The base figure is built only after the children's lines are in Lines. ObjectSize is
            // set afterwards, so whatever the base put there is replaced.
            base.CreateFigure();
            ObjectSize.Length = ObjectLength;
            ObjectSize.Width = ObjectWidth;
            ObjectSize.Height = ObjectHeight;
        }

        /// <summary>
        /// calculates squareness of new figure for the SCS Angle
        /// </summary>
        /// <param name="objAssessment"></param>
        public override void CalculateSquareness(CAssessment objAssessment)
        {
            // Without any child of the SCS-lines figure type, the inherited squareness calculation
            // is used instead.
            List<CFigure> lstFigs = new List<CFigure>();
            lstFigs.AddRange(lstChildFigures);

            if (lstFigs.Where(p => p.FigureType == enmFigureType.AngleCalsariaSCSLines).Count() == 0)
            {
                base.CalculateSquareness(objAssessment);
                return;
            }

            // Children are filtered on whether any line of this figure is a second-figure line.
            // For children attached in CreateFigure, ParentFigure is this figure, so those
            // children are either all kept or all dropped.
            lstFigs.Clear();
            if (lstLines.Find(l => l.IsSecondFigureLine) == null)
                lstFigs.AddRange(lstChildFigures.Where(p => p.ParentFigure.IsSecondFigure == false).ToList());
            else
                lstFigs.AddRange(lstChildFigures.Where(p => p.ParentFigure.IsSecondFigure == true).ToList());

            foreach (CFigure childFig in lstFigs)
            {
                // Each child's first reference line is the reference, and its first non-reference
                // line is the line whose squareness is reported.
                CLine lineRef = childFig.Lines.FirstOrDefault(l => l.IsReferenceLine);
                CLine lineSec = childFig.Lines.FirstOrDefault(l => !l.IsReferenceLine);
                if (lineRef == null || lineSec == null)
                {
                    CTrace.TraceWarning("Either reference or second line is null. Squareness not calculated!");
                    // Returning here stops the whole calculation, so later children are skipped
                    // and values already added for earlier children stay in the assessment.
                    return;
                }

                double dblCoeffA = 0;
                double dblCoeffB = 0;
                // The second line is panned with the reference fit's coefficients multiplied by
                // -1, that is, with the negated slope and offset.
                double dblSignCoeffA = -1;


                //transform lines according to the assessment method
                switch (assessmentMethod)
                {
                    case enmAssessmentMethod.Absolute:
                        lineRef.ToAbsolute(null, angleType);
                        lineSec.ToAbsolute(null, angleType);
                        break;
                    // Endpoint levels the reference by its end-to-end difference, then scales that
                    // difference to the second line's length. Example: a difference of 0.02 over
                    // 10 x 50 = 500 on the reference, applied to 8 x 100 = 800 on the second line,
                    // gives 0.02 / 500 x 800 = 0.032.
                    case enmAssessmentMethod.Endpoint:
                        CPoint3D diff = lineRef.GetLastFirstPointHeightDifference();
                        lineRef.PanLine(diff);
                        diff /= (lineRef.StepCount * lineRef.StepDistance);
                        diff *= (lineSec.StepCount * lineSec.StepDistance);
                        // Only the component along the reference's inclination axis is used, and
                        // it is applied along the second line's own inclination direction.
                        lineSec.PanLine((lineRef.InclinationDirection.IsX() ? diff.X : (lineRef.InclinationDirection.IsY() ? diff.Y : diff.Z)), lineSec.InclinationDirection);
                        break;
                    case enmAssessmentMethod.LinearRegression:
                        // Fits a regression to the reference line, levels the reference with
                        // coefficients a and b, and pans the second line with both negated.
                        CLinearRegression objLinReg = lineRef.ToLinearRegression(lineRef.InclinationDirection, true);
                        dblCoeffA = objLinReg.Get_Coeff_a();
                        dblCoeffB = objLinReg.Get_Coeff_b();
                        lineRef.PanLine(dblCoeffA, dblCoeffB);
                        lineSec.PanLine(dblCoeffA * dblSignCoeffA, dblCoeffB * dblSignCoeffA);
                        break;
                    case enmAssessmentMethod.ISO1101:
                        CISO1101 objLim = lineRef.ToIso1101(lineRef.InclinationDirection, true);
                        dblCoeffA = objLim.Get_Coeff_a();
                        dblCoeffB = objLim.Get_Coeff_b();
                        lineRef.PanLine(dblCoeffA, dblCoeffB);
                        lineSec.PanLine(dblCoeffA * dblSignCoeffA, dblCoeffB * dblSignCoeffA);
                        break;
                }
                lineRef.LiftLine(); lineSec.LiftLine();
                string lineName = string.Empty;
                // Labels follow the child's position among the SCS-lines children. An even index
                // gives "L<ref> -> L<sec>" using 1-based positions in the child's Lines, and an
                // odd index reverses the order. A child missing from that list gets index -1,
                // which is odd in C#, so its label is also reversed.
                if (lstChildFigures.Where(p => p.FigureType == enmFigureType.AngleCalsariaSCSLines).ToList().FindIndex(p => p == childFig) % 2 == 0)
                    lineName = "L" + (childFig.Lines.IndexOf(lineRef) + 1) + " -> L" + (childFig.Lines.IndexOf(lineSec) + 1);
                else
                    lineName = "L" + (childFig.Lines.IndexOf(lineSec) + 1) + " -> L" + (childFig.Lines.IndexOf(lineRef) + 1);
                // Each of the three values is read from its own clone of the transformed second
                // line, so every reading starts from the same line state. Each child adds three
                // absolute values, so two children give six.
                var tmpLine = (CLine)lineSec.Clone();
                objAssessment.AssessmentValues.Add(new CAssessmentValue(lineName + " " + Translation.txt_iso_1101 + "(" + childFig.FigureName + ")", Math.Abs(tmpLine.GetMaxError())));
                tmpLine = (CLine)lineSec.Clone();
                objAssessment.AssessmentValues.Add(new CAssessmentValue(lineName + " " + Translation.txt_end_points + "(" + childFig.FigureName + ")", Math.Abs(tmpLine.GetLastFirstPointHeightDifference(tmpLine.InclinationDirection))));
                tmpLine = (CLine)lineSec.Clone();
                objAssessment.AssessmentValues.Add(new CAssessmentValue(lineName + " " + Translation.txt_linear_regression + "(" + childFig.FigureName + ")", Math.Abs(tmpLine.GetLinearRegressionValue())));
                // The image follows the second line's direction. With several children, the last
                // child processed decides the final image.
                if (lineSec.MeasurementDirection.Abs() == enmMeasurementDirection.PosZ)
                {
                    objAssessment.Image = Resources.img_result_squareness_z;
                }
                else
                {
                    objAssessment.Image = Resources.img_result_squareness_x;
                }
            }
        }

        protected override void CalculateStraightnessX(CAssessment objAssessment)
        {
            // Children are selected the same way as in CalculateSquareness, using the
            // second-figure state of this figure's lines.
            List<CFigure> lstFigs = new List<CFigure>();
            //depending on angle_reference and direction reference we know which line to use as the reference line
            if (lstLines.Find(l => l.IsSecondFigureLine) == null)
                lstFigs.AddRange(lstChildFigures.Where(p => p.ParentFigure.IsSecondFigure == false).ToList());
            else
                lstFigs.AddRange(lstChildFigures.Where(p => p.ParentFigure.IsSecondFigure == true).ToList());

            // The inherited calculation is used only when no child matches the filter.
            if (lstFigs.Count() == 0)
            {
                base.CalculateStraightnessX(objAssessment);
                return;
            }

            foreach (var item in lstFigs)
            {
                // The first line running in +X is evaluated. If a child has none, the method
                // returns and skips any remaining children.
                CLine objLine = item.Lines.FirstOrDefault(l => l.MeasurementDirection.ToDirection() == enmDirection.PosX);
                if (objLine == null)
                    return;

                // When the assessment must not change the figure, the transformation runs on a
                // clone and the figure's line keeps its measured values.
                if (!objAssessment.ApplyToFigure)
                    objLine = (CLine)objLine.Clone(); //work on Copy

                switch (assessmentMethod)
                {
                    case enmAssessmentMethod.Absolute:
                        objLine.ToAbsolute(angleType: angleType);
                        break;
                    case enmAssessmentMethod.Endpoint:
                        objLine.ToEndPoint();
                        break;
                    case enmAssessmentMethod.LinearRegression:
                        objLine.ToLinearRegression();
                        break;
                    case enmAssessmentMethod.ISO1101:
                        objLine.ToIso1101();
                        break;
                    default:
                        break;
                }

                // One "X" value is added per child, and unlike the squareness values it is not
                // converted to an absolute value.
                objAssessment.AssessmentValues.Add(new CAssessmentValue("X", objLine.GetMaxError()));
            }
        }

        /// <summary>
        /// Uses the same child selection and fallback as CalculateStraightnessX, but evaluates
        /// every matching Z line of each child instead of just one.
        /// </summary>
        protected override void CalculateStraightnessZ(CAssessment objAssessment)
        {
            List<CFigure> lstFigs = new List<CFigure>();
            //depending on angle_reference and direction reference we know which line to use as the reference line
            if (lstLines.Find(l => l.IsSecondFigureLine) == null)
                lstFigs.AddRange(lstChildFigures.Where(p => p.ParentFigure.IsSecondFigure == false).ToList());
            else
                lstFigs.AddRange(lstChildFigures.Where(p => p.ParentFigure.IsSecondFigure == true).ToList());

            if (lstFigs.Count() == 0)
            {
                base.CalculateStraightnessZ(objAssessment);
                return;
            }

            foreach (var item in lstFigs)
            {
                // This local list shadows the lstLines field. It keeps lines along Z in either
                // direction whose line type matches the assessment, and an Unknown assessment line
                // type accepts all of them.
                List<CLine> lstLines = item.Lines.FindAll(l => l.MeasurementDirection.Abs() == enmMeasurementDirection.PosZ 
                                                              && (l.LineType == objAssessment.LineType || objAssessment.LineType == enmLineType.Unknown));

                // With deviation-only calculation, the lines are used as measured, without cloning
                // or alignment.
                if (!objAssessment.OnlyDeviationCalculation)
                {
                    if (!objAssessment.ApplyToFigure)
                        lstLines = lstLines.Select(l => (CLine)l.Clone()).ToList(); //work on Copy

                    //Align lines first

                    AlignLines(lstLines, assessmentMethod);
                }

                // The value is the largest height span among the selected lines; for example,
                // spans of 0.012 and 0.018 give 0.018. Max throws on an empty list, so a child
                // without matching Z lines ends the calculation with an exception.
                double dblMaxHeight = lstLines.Max(l => l.GetMaxHeight() - l.GetMinHeight());
                objAssessment.Image = Resources.img_result_straightness_z;
                // One "Z" value is added per child, carrying the Z straightness image.
                objAssessment.AssessmentValues.Add(new CAssessmentValue("Z", dblMaxHeight, Resources.img_result_straightness_z));
            }
        }
    }
}
