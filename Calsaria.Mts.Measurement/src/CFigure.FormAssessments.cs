/*
 * Computes result values for the assessments of a measured figure: vertical deflection,
 * straightness along X, Y, Z, diagonal, circular and radial, flatness, parallelism and squareness.
 * Most methods pick lines from the figure's line list by direction and by the assessment's line
 * type. Unless ApplyToFigure is set, they clone those lines so the figure keeps its data. They
 * then align the lines by the chosen assessment method (absolute, endpoint, linear regression or
 * ISO 1101) and append labelled CAssessmentValue entries to the assessment. Parallelism and
 * squareness pan and lift the figure's own lines in place. Flatness swaps ChildFigures for a
 * filtered list and puts the saved list back before it returns.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Linq;
using Calsaria.Mts.Database;
using Calsaria.Mts.Devices;
using Calsaria.Support.Maths;
using Calsaria.Mts.Controls;

namespace Calsaria.Mts.Measurement {
    /// <summary>
    /// CFigure
    /// </summary>
    abstract public partial class CFigure : CDatabase     
    {
        /// <summary>
        /// Calculates the vertical deflection.
        /// </summary>
        /// <param name="objAssessment">The assessment.</param>
        protected virtual void CalculateVerticalDeflection(CAssessment objAssessment) {
            // Deflection is only produced for the absolute assessment method; for any other method
            // the assessment gets no value.
            if (this.assessmentMethod != enmAssessmentMethod.Absolute)
                return;
            // Tracing starts only after the method check, so calls that return early for a
            // non-absolute method are not traced.
            CTrace.TraceStartMethod(objAssessment);
            if (this.lstLines.Count == 0) return;
            // Only the first circle line or second circle line is used; any further circle lines
            // are ignored.
            CLine objLine = this.lstLines.FirstOrDefault(ln => ln.LineType == enmLineType.CircleLine || ln.LineType == enmLineType.SecondCircleLine);
            if (objLine == null) return;
            // Working on a clone keeps ToAbsolute and ToEndPoint from changing the figure's own
            // line.
            objLine = (CLine)objLine.Clone();
            objLine.ToAbsolute(angleType: angleType);
            // With closing error correction on, the line is also tied to its end point before the
            // regression is fitted.
            if (this.IsClosingErrorCorrectionOn)
                objLine.ToEndPoint();
            CLinearRegression objLinReg = objLine.ToLinearRegressionSurface();
            // The label is the translated assessment type followed by " X" or " Y", depending on
            // the assessment's measurement direction.
            string strValue = objAssessment.AssessmentType.ScriptedTranslation() + " " + (objAssessment.MeasurementDirection.IsX() ? "X" : "Y");
            // X takes the negated coefficient c and Y takes coefficient b, so c = 0.004 gives an X
            // deflection of -0.004.
            double dblValue = objAssessment.MeasurementDirection.IsX() ? (-1) * objLinReg.Get_Coeff_c() : objLinReg.Get_Coeff_b();
            objAssessment.AssessmentValues.Add(new CAssessmentValue(strValue, dblValue));
        }

        /// <summary>
        /// Calculates the X straightness.
        /// </summary>
        /// <param name="objAssessment">The assessment.</param>
        protected virtual void CalculateStraightnessX(CAssessment objAssessment) {
            // Abs() compares directions without their sign. An assessment line type of Unknown
            // accepts every X line; any other type keeps only lines of that type.
            List<CLine> lstLines = this.lstLines.FindAll(l => l.MeasurementDirection.Abs() == enmMeasurementDirection.PosX && (l.LineType == objAssessment.LineType || objAssessment.LineType == enmLineType.Unknown));
            if (lstLines.Count == 0) return;
            // A compared figure rotated by 90 or 270 degrees shows the Y straightness image on the
            // assessment. The value added below still carries the X image.
            if (lstLines.First().IsCompared && (lstLines.First().ParentFigure.RotationAngleFixed == enmRotationAngle.Angle90 || lstLines.First().ParentFigure.RotationAngleFixed == enmRotationAngle.Angle270))
                objAssessment.Image = global::Calsaria.Mts.Measurement.Properties.Resources.img_result_straightness_y;
            // OnlyDeviationCalculation skips both cloning and alignment, so the lines are measured
            // exactly as they are.
            if (!objAssessment.OnlyDeviationCalculation) {
                // Alignment moves line heights, so without ApplyToFigure it runs on clones and the
                // figure's lines stay unchanged.
                if (!objAssessment.ApplyToFigure)
                    lstLines = lstLines.Select(l => (CLine)l.Clone()).ToList();    // avoid double results
                AlignLines(lstLines, this.assessmentMethod);
            }
            // This second empty check comes after alignment and guards Max, which throws on an
            // empty sequence.
            if (lstLines.Count == 0) return;
            // Result is the largest peak-to-valley height over the selected lines in each line's
            // inclination direction; lines spanning -2..3 and 0..4 give max(5, 4) = 5.
            double dblValue = lstLines.Max(l => l.GetMaxHeight(l.InclinationDirection) - l.GetMinHeight(l.InclinationDirection));
            objAssessment.AssessmentValues.Add(new CAssessmentValue(objAssessment.GetAssessmentDisplayName(), dblValue, global::Calsaria.Mts.Measurement.Properties.Resources.img_result_straightness_x));
            // The yaw straightness is added only when yaw is measured and the method is not
            // absolute.
            if (this.MeasureYaw && this.AssessmentMethod != enmAssessmentMethod.Absolute) { // do not substract yaw line in absolute config
                // At least one selected line must have a yaw inclination direction before a yaw
                // value is computed.
                if (lstLines.FirstOrDefault(ln => ln.InclinationDirectionYaw != enmMeasurementDirection.None) != null) { // straightness yaw only for y/z values (not for x values)
                    dblValue = lstLines.Max(l => l.GetMaxHeight(l.InclinationDirectionYaw) - l.GetMinHeight(l.InclinationDirectionYaw));
                    // The label suffix comes from the first line's yaw direction without sign: Y,
                    // X, or Z for anything else.
                    objAssessment.AssessmentValues.Add(new CAssessmentValue(objAssessment.AssessmentType.ScriptedTranslation() + " L1 (" + (lstLines.First().InclinationDirectionYaw.Abs() == enmMeasurementDirection.PosY ? "Y" : (lstLines.First().InclinationDirectionYaw.Abs() == enmMeasurementDirection.PosX ? "X" : "Z")) + ")", dblValue));
                }
            }
            // In sweep mode, segment straightness runs only when this is the last straightness
            // assessment in lstAssessments, so earlier straightness assessments do not each
            // trigger it.
            if (this.blnSweep)
                if (objAssessment == lstAssessments.Last(p => p.AssessmentType == enmAssessmentType.Straightness)) { 
                    this.CalculateSegmentStraightness(objAssessment);
                }
        }

        /// <summary>
        /// Calculates the Y straightness.
        /// </summary>
        /// <param name="objAssessment">The assessment.</param>
        protected virtual void CalculateStraightnessY(CAssessment objAssessment) {
            // Same selection as for X, on lines whose unsigned direction is Y; there is no image
            // swap for rotated figures here.
            List<CLine> lstAssessmentLines = lstLines.FindAll(l => l.MeasurementDirection.Abs() == enmMeasurementDirection.PosY && (l.LineType == objAssessment.LineType || objAssessment.LineType == enmLineType.Unknown));
            if (lstAssessmentLines.Count == 0) return;
            if (!objAssessment.OnlyDeviationCalculation) {
                if (!objAssessment.ApplyToFigure)
                    lstAssessmentLines = lstAssessmentLines.Select(l => (CLine)l.Clone()).ToList();
                AlignLines(lstAssessmentLines, this.assessmentMethod);
            }
            if (lstAssessmentLines.Count == 0) return;
            // Heights are taken with GetMaxHeight and GetMinHeight without a direction argument,
            // unlike the X straightness.
            double dblValue = lstAssessmentLines.Max(l => l.GetMaxHeight() - l.GetMinHeight());
            // For this base figure, the label uses the 1-based position of the first assessment
            // line's type among the lines that are not multi-axis lines. For lines [A, multi-axis
            // step, B] and type B, the filtered list is [A, B] and the label is "L2".
            if (this.BaseFigure == enmBaseFigures.GuidewayVerticalOneAboveOther)
                objAssessment.AssessmentValues.Add(new CAssessmentValue(objAssessment.AssessmentType.ScriptedTranslation() + " L" + ((this.Lines.Where(p => p.LineType != enmLineType.MultiAxisStepLine && p.LineType != enmLineType.SecondMultiAxisLine).ToList().FindIndex(p => p.LineType == lstAssessmentLines.First().LineType)) + 1).ToString(), dblValue, global::Calsaria.Mts.Measurement.Properties.Resources.img_result_straightness_y));
            else
                objAssessment.AssessmentValues.Add(new CAssessmentValue(objAssessment.AssessmentType.ScriptedTranslation() + " Y", dblValue, global::Calsaria.Mts.Measurement.Properties.Resources.img_result_straightness_y));
            // Segment straightness is again run only for the last straightness assessment of the
            // figure.
            if (this.blnSweep)
                if (objAssessment == lstAssessments.Last(p => p.AssessmentType == enmAssessmentType.Straightness)) {
                    this.CalculateSegmentStraightness(objAssessment);
                }
        }

        /// <summary>
        /// Calculates the Z straightness.
        /// </summary>
        /// <param name="objAssessment">The assessment.</param>
        protected virtual void CalculateStraightnessZ(CAssessment objAssessment) {
            // Selects lines whose unsigned direction is Z, filtered by line type as in the X and Y
            // cases.
            List<CLine> lstAssessmentLines = lstLines.FindAll(l => l.MeasurementDirection.Abs() == enmMeasurementDirection.PosZ && (l.LineType == objAssessment.LineType || objAssessment.LineType == enmLineType.Unknown));
            if (lstAssessmentLines.Count == 0) return;
            if (!objAssessment.OnlyDeviationCalculation) {
                if (!objAssessment.ApplyToFigure)
                    lstAssessmentLines = lstAssessmentLines.Select(l => (CLine)l.Clone()).ToList();
                AlignLines(lstAssessmentLines, this.assessmentMethod);
            }
            // Peak-to-valley height of each selected line; the largest one is the result.
            double dblValue = lstAssessmentLines.Max(l => l.GetMaxHeight() - l.GetMinHeight());
            // The Z image is set on the assessment itself as well as on the value below.
            objAssessment.Image = global::Calsaria.Mts.Measurement.Properties.Resources.img_result_straightness_z;
            // For the two inclined vertical guideway figures the label is L-numbered by line
            // position, counted as in the Y case; otherwise it ends in " Z".
            if (this.BaseFigure == enmBaseFigures.GuidewayVerticalInclX || this.BaseFigure == enmBaseFigures.GuidewayVerticalInclOppInner)
                objAssessment.AssessmentValues.Add(new CAssessmentValue(objAssessment.AssessmentType.ScriptedTranslation() + " L" + ((this.Lines.Where(p => p.LineType != enmLineType.MultiAxisStepLine && p.LineType != enmLineType.SecondMultiAxisLine).ToList().FindIndex(p => p.LineType == lstAssessmentLines.First().LineType)) + 1).ToString(), dblValue, global::Calsaria.Mts.Measurement.Properties.Resources.img_result_straightness_z));
            else
                objAssessment.AssessmentValues.Add(new CAssessmentValue(objAssessment.AssessmentType.ScriptedTranslation() + " Z", dblValue, global::Calsaria.Mts.Measurement.Properties.Resources.img_result_straightness_z));
        }

        /// <summary>
        /// Calculates the diagonal straightness.
        /// </summary>
        /// <param name="objAssessment">The assessment.</param>
        public virtual void CalculateStraightnessDiagonal(CAssessment objAssessment) {
            // Diagonal straightness does no line selection or alignment here; the whole value
            // comes from FigureHelper.GetMaxErrorDiagonal.
            objAssessment.AssessmentValues.Add(new CAssessmentValue(objAssessment.AssessmentType.ScriptedTranslation(), FigureHelper.GetMaxErrorDiagonal(), global::Calsaria.Mts.Measurement.Properties.Resources.img_result_straightness_d));
        }

        /// <summary>
        /// Calculates the circular straightness.
        /// </summary>
        /// <param name="objAssessment">The assessment.</param>
        protected virtual void CalculateStraightnessCircular(CAssessment objAssessment) {
            // The direction must equal Circular exactly, not by unsigned direction as for X, Y and
            // Z.
            List<CLine> lstLines = this.lstLines.FindAll(l => l.MeasurementDirection == enmMeasurementDirection.Circular && (l.LineType == objAssessment.LineType || objAssessment.LineType == enmLineType.Unknown));
            if (!objAssessment.OnlyDeviationCalculation) {
                if (!objAssessment.ApplyToFigure)
                    lstLines = lstLines.Select(l => (CLine)l.Clone()).ToList();
                AlignLines(lstLines, this.assessmentMethod);
            }
            // Unlike X, Y and Z, an empty selection still adds a value, which is then 0.
            double dblValue = (lstLines.Count == 0) ? 0 : lstLines.Max(l => l.GetMaxHeight() - l.GetMinHeight());
            objAssessment.AssessmentValues.Add(new CAssessmentValue(objAssessment.AssessmentType.ScriptedTranslation(), dblValue));
        }

        /// <summary>
        /// Calculates the radial straightness.
        /// </summary>
        /// <param name="objAssessment">The assessment.</param>
        protected virtual void CalculateStraightnessRadial(CAssessment objAssessment) {
            // Radial lines are selected by DeviceDirection rather than by MeasurementDirection.
            List<CLine> lstLines = this.lstLines.FindAll(l => l.DeviceDirection == enmMeasurementDirection.Radial && (l.LineType == objAssessment.LineType || objAssessment.LineType == enmLineType.Unknown));
            if (!objAssessment.OnlyDeviationCalculation) {
                if (!objAssessment.ApplyToFigure)  // avoid double results
                    lstLines = lstLines.Select(l => (CLine)l.Clone()).ToList();
                AlignLines(lstLines, this.assessmentMethod);
            }
            // An empty selection yields 0 rather than no value.
            double dblValue = (lstLines.Count == 0) ? 0 : lstLines.Max(l => l.GetMaxHeight() - l.GetMinHeight());
            objAssessment.AssessmentValues.Add(new CAssessmentValue(objAssessment.AssessmentType.ScriptedTranslation(), dblValue));
        }

        /// <summary>
        /// Calculates the flatness.
        /// </summary>
        /// <param name="objAssessment">The assessment.</param>
        protected virtual void CalculateFlatness(CAssessment objAssessment) {
            CTrace.TraceStartMethod(objAssessment);
            // Flatness moves every surface point, so without ApplyToFigure a clone is assessed.
            CFigure figure = (objAssessment.ApplyToFigure) ? this : this.Clone();   // avoid double results
            // The current child list is copied so it can be put back once the assessment is done.
            List<CFigure> tmpChildFigures = new List<CFigure>();
            tmpChildFigures.AddRange(this.ChildFigures);
            // For a merged figure, only the children whose parent belongs to the first or to the
            // second figure are kept, as set by the assessment.
            if (this.IsFigureMerged) {
                if (!objAssessment.IsSecondFigureAssessment)
                    this.ChildFigures = this.ChildFigures.Where(p => !p.ParentFigure.IsSecondFigure).ToList();
                else
                    this.ChildFigures = this.ChildFigures.Where(p => p.ParentFigure.IsSecondFigure).ToList();
            }
            // The coplanarity path is taken when points are connected but the measured connection
            // figures are not one fewer than the other children. For example, 3 surfaces with only
            // 1 measured connection take this path; with 2 connections the plain flatness path
            // below is used.
            if (figure.ConnectPoints && figure.ChildFigures.Where(p => p.IsConnectionFigure && p.IsMeasured).Count() != figure.ChildFigures.Where(p => !p.IsConnectionFigure).Count() - 1) { // measure planarity
                figure.ToAbsolute();
                // Values already held by the assessments of the same group, first or second
                // figure, are cleared before coplanarity refills them.
                foreach (CAssessment itmFigAssessment in figure.Assessments.Where(p => objAssessment.IsSecondFigureAssessment ? p.IsSecondFigureAssessment : !p.IsSecondFigureAssessment))
                    itmFigAssessment.AssessmentValues.Clear();
                ((CFigComplexFigure)figure).CalculateCoplanarity(objAssessment, figure.assessmentMethod); // calculate coplanarity
                // The reference is the first non-connection child that is marked as reference and
                // has a surface type.
                CFigure figReferenceFigure = ChildFigures.Where(p => !p.IsConnectionFigure).FirstOrDefault(f => f.IsReferenceFigure && f.FigureType.IsSurface());
                // The label suffix is the first connection chain containing the reference's name,
                // or the reference's own name if no chain contains it.
                string strReference = figure.ConnectionLineChains.Find(p => p.Contains(figReferenceFigure.FigureName)) != null ? figure.ConnectionLineChains.Find(p => p.Contains(figReferenceFigure.FigureName)) : figReferenceFigure.FigureName;
                // Inserting at index 0 puts the flatness value ahead of the values that
                // coplanarity added.
                objAssessment.AssessmentValues.Insert(0, new CAssessmentValue(objAssessment.AssessmentType.ScriptedTranslation() + strReference, figReferenceFigure.FigureHelper.GetMaxError()));
            }
            else {
                // With OnlyDeviationCalculation the figure is taken as it is; otherwise it is made
                // absolute and fitted to the method's reference surface.
                if (!objAssessment.OnlyDeviationCalculation) {
                    figure.ToAbsolute();
                    // The Absolute method has no case here, so its surface stays in absolute form
                    // after ToAbsolute.
                    switch (this.assessmentMethod) {
                        case enmAssessmentMethod.Endpoint:
                            figure.ToEndPointSurface();
                            break;
                        case enmAssessmentMethod.LinearRegression:
                            figure.ToLinearRegressionSurface(false, true);
                            break;
                        case enmAssessmentMethod.ISO1101:
                            figure.ToIso1101Surface();
                            break;
                    }
                }
                // Flatness is the figure helper's maximum error of the fitted surface.
                objAssessment.AssessmentValues.Add(new CAssessmentValue(objAssessment.AssessmentType.ScriptedTranslation(), figure.FigureHelper.GetMaxError()));
            }
            // Puts back the child list saved at the start, undoing the merged-figure filter.
            this.ChildFigures = tmpChildFigures;
            CTrace.TraceEndMethod();
        }

        /// <summary>
        /// Calculates the parallelism.
        /// </summary>
        /// <param name="objAssessment">The assessment.</param>
        /// <param name="assessmentMethod">The assessment method.</param>
        protected virtual void CalculateParallelism(CAssessment objAssessment, enmAssessmentMethod assessmentMethod) {
            // Parallelism is only assessed for guideways that are not in surface mode.
            if (this.FigureType != enmFigureType.GuideWay || this.AssessmentMode == enmAssessmentMode.Surface)
                return;
            CTrace.TraceStartMethod(objAssessment, assessmentMethod);
            double dblSlope = 0;
            double dblOffset = 0;
            // The reference is the first line flagged as reference; if none is flagged, the first
            // non-multi-axis line is used instead.
            CLine lnReference = objAssessment.ParentFigure.Lines.FirstOrDefault(l => l.IsReferenceLine);
            // The yaw line is the first line with a yaw inclination direction; it is only used
            // when yaw is measured.
            CLine lnReferenceYaw = objAssessment.ParentFigure.Lines.FirstOrDefault(l => l.InclinationDirectionYaw != enmMeasurementDirection.None);    // do not substract yaw line in absolute config
            List<CLine> lstLines = objAssessment.ParentFigure.Lines.FindAll(l => l.LineType != enmLineType.MultiAxisStepLine && l.LineType != enmLineType.SecondMultiAxisLine);
            if (lnReference == null) lnReference = lstLines.First();
            // The image follows the reference line's direction: X, Y or Z, with a generic
            // parallelism image for any other direction.
            objAssessment.Image = (lnReference.MeasurementDirection.IsX()) ? global::Calsaria.Mts.Measurement.Properties.Resources.img_parallelism_x : (lnReference.MeasurementDirection.IsY()) ? global::Calsaria.Mts.Measurement.Properties.Resources.img_parallelism_y : (lnReference.MeasurementDirection.IsZ()) ? global::Calsaria.Mts.Measurement.Properties.Resources.img_parallelism_z : global::Calsaria.Mts.Measurement.Properties.Resources.img_result_parallelism;

            #region process
            // The switch uses the method passed in, not the figure's field, so callers can assess
            // by a method other than the figure's own.
            switch (assessmentMethod) {
                case enmAssessmentMethod.Absolute:
                    // Absolute only lifts the lines and adds no assessment values.
                    if (this.figureType == enmFigureType.GuideWay)
                        this.LiftFigure(enmMeasurementDirection.PosZ);
                    else
                        foreach (CLine ln in lstLines)
                            ln.LiftLine();
                    if (this.blnMeasureYaw)
                        lnReferenceYaw.LiftLine(lnReferenceYaw.InclinationDirectionYaw);
                    break;
                case enmAssessmentMethod.Endpoint:
                    if (this.MeasureYaw) {
                        lnReferenceYaw.ToAbsolute(angleType: this.angleType);
                        // The yaw line is made absolute, panned by its own end-to-start difference
                        // and lifted, so its end points level out.
                        double dblLastPoint = lnReferenceYaw.GetLastFirstPointHeightDifference(lnReferenceYaw.InclinationDirectionYaw);
                        lnReferenceYaw.PanLine(dblLastPoint, lnReferenceYaw.InclinationDirectionYaw);
                        lnReferenceYaw.LiftLine(lnReferenceYaw.InclinationDirectionYaw);
                    }
                    // Slope per unit length from the reference's end-to-start difference. A
                    // difference of 0.02 over 10 steps of 0.1 gives 0.02 / 10 / 0.1 = 0.02.
                    dblSlope = lnReference.GetLastFirstPointHeightDifference(lnReference.InclinationDirection) / lnReference.Steps.Count / lnReference.StepDistance;
                    foreach (CLine ln in lstLines) {
                        // The label reads "[%txt_deviation%] Lm-> Ln", using 1-based positions
                        // that skip multi-axis lines; m is the current line and n is the
                        // reference.
                        string strAssessmentElement = "[%txt_deviation%] L" + (ln.ParentFigure.Lines.Where(p => p.LineType != enmLineType.MultiAxisStepLine && p.LineType != enmLineType.SecondMultiAxisLine).ToList().FindIndex(p => p == ln) + 1).ToString() + "-> L" + (lnReference.ParentFigure.Lines.Where(p => p.LineType != enmLineType.MultiAxisStepLine && p.LineType != enmLineType.SecondMultiAxisLine).ToList().FindIndex(p => p == lnReference) + 1).ToString();
                        // The reference slope is scaled to this line's length, so a line of 20
                        // steps of 0.1 with slope 0.02 is panned by 0.04.
                        double dblValue = dblSlope * ln.StepCount * ln.StepDistance;
                        ln.PanLine(dblValue, ln.InclinationDirection);
                        ln.LiftLine(ln.InclinationDirection);
                        // The reference line is panned like the others but adds no value; each
                        // other line reports the absolute end-to-start difference in the figure's
                        // inclination direction.
                        if (!ln.Equals(lnReference))
                            objAssessment.AssessmentValues.Add(new CAssessmentValue(strAssessmentElement, Math.Abs(ln.GetLastFirstPointHeightDifference(this.InclinationDirection))));
                    }
                    break;
                case enmAssessmentMethod.LinearRegression:
                    if (this.MeasureYaw) {
                        lnReferenceYaw.ToLinearRegression(lnReferenceYaw.InclinationDirectionYaw);
                        lnReferenceYaw.LiftLine(lnReferenceYaw.InclinationDirectionYaw);
                    }
                    // The reference line's regression gives slope a and offset b, and every other
                    // line is panned by them.
                    CLinearRegression linearRegression = lnReference.ToLinearRegression(lnReference.InclinationDirection);
                    dblSlope = linearRegression.Get_Coeff_a();
                    dblOffset = linearRegression.Get_Coeff_b();
                    // Yaw lines are excluded from the panning and from the results of the
                    // regression and ISO methods.
                    foreach (CLine ln in lstLines.FindAll(ln => ln.LineType != enmLineType.YawLine)) {
                        string strAssessmentElement = "[%txt_deviation%] L" + (ln.ParentFigure.Lines.Where(p => p.LineType != enmLineType.MultiAxisStepLine && p.LineType != enmLineType.SecondMultiAxisLine).ToList().FindIndex(p => p == ln) + 1) + "-> L" + (lnReference.ParentFigure.Lines.Where(p => p.LineType != enmLineType.MultiAxisStepLine && p.LineType != enmLineType.SecondMultiAxisLine).ToList().FindIndex(p => p == lnReference) + 1);
                        ln.PanLine(dblSlope, dblOffset);
                        ln.LiftLine(ln.InclinationDirection);
                        if (!ln.Equals(lnReference))
                            objAssessment.AssessmentValues.Add(new CAssessmentValue(strAssessmentElement, Math.Abs(ln.GetLinearRegressionValue())));
                    }
                    break;
                case enmAssessmentMethod.ISO1101:
                    if (this.MeasureYaw) {
                        lnReferenceYaw.ToIso1101(lnReferenceYaw.InclinationDirectionYaw);
                        lnReferenceYaw.LiftLine(lnReferenceYaw.InclinationDirectionYaw);
                    }
                    // The ISO 1101 fit of the reference gives the slope and offset; each
                    // non-reference line then reports the absolute value of its maximum error.
                    CISO1101 objISO1101 = lnReference.ToIso1101(lnReference.InclinationDirection);
                    dblSlope = objISO1101.Get_Coeff_a();
                    dblOffset = objISO1101.Get_Coeff_b();
                    foreach (CLine ln in lstLines.FindAll(ln => ln.LineType != enmLineType.YawLine)) {
                        string strAssessmentElement = "[%txt_deviation%] L" + (ln.ParentFigure.Lines.Where(p => p.LineType != enmLineType.MultiAxisStepLine && p.LineType != enmLineType.SecondMultiAxisLine).ToList().FindIndex(p => p == ln) + 1) + "-> L" + (lnReference.ParentFigure.Lines.Where(p => p.LineType != enmLineType.MultiAxisStepLine && p.LineType != enmLineType.SecondMultiAxisLine).ToList().FindIndex(p => p == lnReference) + 1);
                        ln.PanLine(dblSlope, dblOffset);
                        ln.LiftLine(ln.InclinationDirection);
                        if (!ln.Equals(lnReference))
                            objAssessment.AssessmentValues.Add(new CAssessmentValue(strAssessmentElement, Math.Abs(ln.GetMaxError())));
                    }
                    break;
            }

            #endregion
            CTrace.TraceEndMethod();
        }

        /// <summary>
        /// No closing error is computed at this level; the assessment receives no values.
        /// </summary>
        virtual public void CalculateClosingError(CAssessment objAssessment) { }
        /// <summary>
        /// Calculates the correction index.
        /// </summary>
        /// <param name="objAssessment">The assessment.</param>
        protected virtual void CalculateCorrectionIndex(CAssessment objAssessment) { }

        /// <summary>
        /// Calculates the squareness.
        /// </summary>
        public virtual void CalculateSquareness(CAssessment objAssessment) {
            // The whole figure is made absolute first, and the steps below change its lines in
            // place.
            this.ToAbsolute();
            // The second line is the first line not flagged as reference; without both lines a
            // warning is traced and nothing is added.
            CLine lnReference = Lines.FirstOrDefault(l => l.IsReferenceLine);
            CLine lnSecond = Lines.FirstOrDefault(l => !l.IsReferenceLine);
            if (lnReference == null || lnSecond == null) {
                CTrace.TraceWarning("Either reference or second line is null. Squareness not calculated!");
                return;
            }
            double dblSlope = 0;
            double dblOffset = 0;
            // For regression and ISO 1101 the second line is panned by the negated slope and
            // offset of the reference fit.
            double dblSign = -1;
            #region process 
            switch (this.assessmentMethod) {
                case enmAssessmentMethod.Absolute:
                    lnReference.ToAbsolute(angleType: this.angleType);
                    lnSecond.ToAbsolute(angleType: this.angleType);
                    break;
                case enmAssessmentMethod.Endpoint:
                    // Endpoint: the reference's 3D end-to-start difference is scaled by the ratio
                    // of line lengths. For a Z difference of 0.01 over 10 × 0.05 = 0.5, a second
                    // line of 20 × 0.05 = 1.0 is panned by 0.02.
                    CPoint3D objLastPoint = lnReference.GetLastFirstPointHeightDifference();
                    lnReference.PanLine(objLastPoint);
                    objLastPoint /= (lnReference.StepCount * lnReference.StepDistance);
                    objLastPoint *= (lnSecond.StepCount * lnSecond.StepDistance);
                    // Only the component that matches the reference's inclination direction is
                    // applied to the second line.
                    lnSecond.PanLine(lnReference.InclinationDirection.IsX() ? objLastPoint.X : lnReference.InclinationDirection.IsY() ? objLastPoint.Y : objLastPoint.Z, lnSecond.InclinationDirection);
                    break;
                case enmAssessmentMethod.LinearRegression:
                    CLinearRegression linearRegression = lnReference.ToLinearRegression(lnReference.InclinationDirection);
                    dblSlope = linearRegression.Get_Coeff_a();
                    dblOffset = linearRegression.Get_Coeff_b();
                    lnReference.PanLine(dblSlope, dblOffset);
                    lnSecond.PanLine(dblSlope * dblSign, dblOffset * dblSign);
                    break;
                case enmAssessmentMethod.ISO1101:
                    CISO1101 objISO1101 = lnReference.ToIso1101(lnReference.InclinationDirection);
                    dblSlope = objISO1101.Get_Coeff_a();
                    dblOffset = objISO1101.Get_Coeff_b();
                    lnReference.PanLine(dblSlope, dblOffset);
                    lnSecond.PanLine(dblSlope * dblSign, dblOffset * dblSign);
                    break;
            }
            // Both lines are lifted after every method's panning, including Absolute.
            lnReference.LiftLine();
            lnSecond.LiftLine();
            string strAssessmentElement = string.Empty;
            // For SCS-lines figures, the first such child of the parent labels reference before
            // second, and any later one reverses the order.
            if (this.figureType == enmFigureType.AngleCalsariaSCSLines) {
                if (this == this.ParentFigure.ChildFigures.Where(p => p.FigureType == enmFigureType.AngleCalsariaSCSLines).First())
                    strAssessmentElement = ("L" + (Lines.IndexOf(lnReference) + 1).ToString() + " -> L" + (Lines.IndexOf(lnSecond) + 1).ToString());
                else
                    strAssessmentElement = ("L" + (Lines.IndexOf(lnSecond) + 1).ToString() + " -> L" + (Lines.IndexOf(lnReference) + 1).ToString());
            } else if (this.figureType == enmFigureType.AngleCalsariaSCS && !this.IsChildFigure)
                strAssessmentElement = ("L" + (Lines.IndexOf(lnReference) + 1).ToString() + " -> L" + (Lines.IndexOf(lnSecond) + 1).ToString());
            else
                strAssessmentElement = ("L" + (Lines.IndexOf(lnSecond) % 2 + 1).ToString() + " -> L" + (Lines.IndexOf(lnReference) % 2 + 1).ToString());
            // All three evaluations are reported whatever the method, each taken from a new clone
            // of the panned and lifted second line so they all start from the same data.
            CLine objTmpSecondLine = (CLine)lnSecond.Clone();
            objAssessment.AssessmentValues.Add(new CAssessmentValue(strAssessmentElement + " " + Translation.txt_iso_1101, Math.Abs(objTmpSecondLine.GetMaxError())));
            objTmpSecondLine = (CLine)lnSecond.Clone();
            objAssessment.AssessmentValues.Add(new CAssessmentValue(strAssessmentElement + " " + Translation.txt_end_points, Math.Abs(objTmpSecondLine.GetLastFirstPointHeightDifference(objTmpSecondLine.InclinationDirection))));
            objTmpSecondLine = (CLine)lnSecond.Clone();
            objAssessment.AssessmentValues.Add(new CAssessmentValue(strAssessmentElement + " " + Translation.txt_linear_regression, Math.Abs(objTmpSecondLine.GetLinearRegressionValue())));
            // The image shows Z squareness when the second line's unsigned direction is Z, and X
            // squareness for any other direction.
            if (lnSecond.MeasurementDirection.Abs() == enmMeasurementDirection.PosZ)
                objAssessment.Image = global::Calsaria.Mts.Measurement.Properties.Resources.img_result_squareness_z;
            else
                objAssessment.Image = global::Calsaria.Mts.Measurement.Properties.Resources.img_result_squareness_x;
            #endregion
        }

        /// <summary>
        /// Calculates the coplanarity.
        /// </summary>
        public virtual void CalculateCoplanarity(CAssessment objAssessment, enmAssessmentMethod assessmentMethod) {
        }
    }
}
