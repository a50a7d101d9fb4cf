/*
 * Draws 3D annotations for the measured figure held in this.fig and adds them to this.mvFigure. It
 * draws arrows at segment points, draws a pair of arrows for a manual-fit maximum deviation, and
 * shows or hides a temporary absolute copy of a line figure. The shared state is this.fig,
 * this.mvFigure, this.dblAssessmentFactor and the blnDraw… flags, which other members of the class
 * read. Arrow colours and GetPointValueBrush both map the X axis to red, Y to blue and Z to green.
 * Changes to the figure's lines are followed by CalculateSizeAndBounds and then by a rebuild
 * through UpdateFigure and CreateFigure, or through CreateFigure alone.
 */
namespace Calsaria.Mts.Measurement
{
    using HelixToolkit.Wpf;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Media.Media3D;
    using Calsaria.Mts;
    using Calsaria.Mts.Measurement;
    using Calsaria.Support.Units;

    public partial class CFigureDrawer3D
    {
        #region DrawSegements

        /// <summary>
        /// Each entry of fig.SegmentPoints is a start/end pair. The start is matched to the step
        /// whose Point1 equals it and the end to the step whose Point2 equals it. Candidate steps
        /// must not belong to a multi-axis step line and must lie on the segment's axis. The method
        /// then gathers the Point2 of every step of the same line lying strictly between the two
        /// ends, adds both ends, and draws one arrow per gathered point.
        /// </summary>
        public void DrawSegments()
        {
            // With no segment pairs nothing is drawn and mvFigure is left unchanged.
            if (this.fig.SegmentPoints.Count == 0)
                return;

            //Draw lines
            int currentIndex = 0;
            foreach (Tuple<CPoint3DEx, CPoint3DEx> segmentPoint in this.fig.SegmentPoints)
            {
                // InclinationDirectionSegmentPoints is read in step with SegmentPoints through
                // currentIndex, so it needs at least as many entries as there are segment pairs.
                // This direction picks the arrow's axis and colour, independently of the axis
                // derived below.
                enmMeasurementDirection measurementDir = this.fig.InclinationDirectionSegmentPoints[currentIndex];

                List<CPoint3DEx> segPointsLine = new List<CPoint3DEx>();
                // Rebuilt on every pass: every step of every line, flattened in line order.
                List<CStep> steps = this.fig.Lines.SelectMany(p => p.Steps).ToList();

                // The axis comes from the endpoints. If the X values are equal the segment runs
                // along Y; if the Y values are equal it runs along X; otherwise it stays
                // PosDiagonal. For example, (0,0,0) to (0,2,0) gives PosY. If both X and Y match,
                // the X test wins.
                enmMeasurementDirection currentMeasurementDirection = enmMeasurementDirection.PosDiagonal;

                if (segmentPoint.Item1.X == segmentPoint.Item2.X)
                    currentMeasurementDirection = enmMeasurementDirection.PosY;
                else if (segmentPoint.Item1.Y == segmentPoint.Item2.Y)
                    currentMeasurementDirection = enmMeasurementDirection.PosX;

                // Find returns the first match. Coordinates are compared with exact floating-point
                // equality, so segment endpoints must carry exactly the same values as the step
                // points.
                CStep stp1 = steps
                   .Where(p => p.ParentLine.LineType != enmLineType.MultiAxisStepLine && p.MeasurementDirection.Abs() == currentMeasurementDirection)
                   .ToList().Find(p => p.Point1.X == segmentPoint.Item1.X && p.Point1.Y == segmentPoint.Item1.Y && p.Point1.Z == segmentPoint.Item1.Z);

                CStep stp2 = steps
                   .Where(p => p.ParentLine.LineType != enmLineType.MultiAxisStepLine && p.MeasurementDirection.Abs() == currentMeasurementDirection)
                   .ToList().Find(p => p.Point2.X == segmentPoint.Item2.X && p.Point2.Y == segmentPoint.Item2.Y && p.Point2.Z == segmentPoint.Item2.Z);

                // This returns from the whole method, not just from this pass, so segments after
                // an unmatched pair get no arrows.
                if (stp1 == null || stp2 == null)
                    return;
                CPoint3DEx ptStart = stp1.Point1;
                CPoint3DEx ptEnd = stp2.Point2;

                // The bounds are strict, so the two ends are not picked up here; they are appended
                // just below. Each range assumes the start coordinate is below the end coordinate.
                // If the ends are reversed, no intermediate points are found.
                if (stp1.MeasurementDirection.Abs() == enmMeasurementDirection.PosX)
                {
                    // For X-direction segments, a rotated figure (RotationAngle not 0) is filtered
                    // by Y instead of X.
                    if (this.fig.RotationAngle == 0)
                        segPointsLine = steps.FindAll(p => p.Point2.X > ptStart.X && p.Point2.X < ptEnd.X && p.ParentLine == stp1.ParentLine).Select(p => p.Point2).ToList();
                    else
                        segPointsLine = steps.FindAll(p => p.Point2.Y > ptStart.Y && p.Point2.Y < ptEnd.Y && p.ParentLine == stp1.ParentLine).Select(p => p.Point2).ToList();
                }
                else if (stp1.MeasurementDirection.Abs() == enmMeasurementDirection.PosY)
                    segPointsLine = steps.FindAll(p => p.Point2.Y > ptStart.Y && p.Point2.Y < ptEnd.Y && p.ParentLine == stp1.ParentLine).Select(p => p.Point2).ToList();
                else
                    segPointsLine = steps.FindAll(p => p.Point2.X > ptStart.X && p.Point2.X < ptEnd.X && p.ParentLine == stp1.ParentLine).Select(p => p.Point2).ToList();

                segPointsLine.Add(ptStart);
                segPointsLine.Add(ptEnd);

                // StepDistanceX is used as the arrow length on all three axes.
                double dblOffset = this.fig.StepDistanceX;

                foreach (CPoint3DEx point in segPointsLine)
                {
                    ArrowVisual3D arrowHeadLine = new ArrowVisual3D();
                    // The diameter is 2% of the mean of the object's three dimensions. For
                    // example, sizes 1000, 500 and 300 give a mean of 600 and a diameter of 12.
                    double dblRadiusArrow = (this.fig.ObjectSize.Length + this.fig.ObjectSize.Width + this.fig.ObjectSize.Height) / 3 * 0.02;
                    DiffuseMaterial dMaterial = new DiffuseMaterial(Brushes.Green);

                    // Point2 sits on the scaled deviation (Height times dblAssessmentFactor) and
                    // Point1 lies dblOffset away from it. HeadLength is 25 times the arrow length,
                    // so an offset of 0.01 gives 0.25. On Z the tail is above the value, so the
                    // arrow points down; its Z is the scaled height alone, without point.Z.
                    if (measurementDir == enmMeasurementDirection.PosZ)
                    {
                        arrowHeadLine.BackMaterial = arrowHeadLine.Material = dMaterial;

                        arrowHeadLine.Point1 = new Point3D(point.X, point.Y, point.Height.Z * this.dblAssessmentFactor + dblOffset);
                        arrowHeadLine.Point2 = new Point3D(point.X, point.Y, point.Height.Z * this.dblAssessmentFactor);
                        arrowHeadLine.HeadLength = Math.Abs(arrowHeadLine.Point2.Z - arrowHeadLine.Point1.Z) * 25;
                    }
                    else if (measurementDir == enmMeasurementDirection.PosY)
                    {
                        dMaterial = new DiffuseMaterial(Brushes.Blue);
                        arrowHeadLine.BackMaterial = arrowHeadLine.Material = dMaterial;

                        // The Y arrow starts dblOffset below the scaled value and points in +Y.
                        arrowHeadLine.Point1 = new Point3D(point.X, point.Height.Y * this.dblAssessmentFactor - dblOffset, point.Z);
                        arrowHeadLine.Point2 = new Point3D(point.X, point.Height.Y * this.dblAssessmentFactor, point.Z);
                        arrowHeadLine.HeadLength = Math.Abs(arrowHeadLine.Point2.Y - arrowHeadLine.Point1.Y) * 25;
                    }
                    else
                    {
                        dMaterial = new DiffuseMaterial(Brushes.Red);
                        arrowHeadLine.BackMaterial = arrowHeadLine.Material = dMaterial;

                        // The X arrow starts dblOffset beyond the value and points in −X. Both
                        // ends are shifted by the parent line's LineLocation.X, so
                        // point.ParentStep and its ParentLine must be set.
                        arrowHeadLine.Point1 = new Point3D(point.Height.X * this.dblAssessmentFactor + dblOffset + point.ParentStep.ParentLine.LineLocation.X, point.Y, point.Z);
                        arrowHeadLine.Point2 = new Point3D(point.Height.X * this.dblAssessmentFactor + point.ParentStep.ParentLine.LineLocation.X, point.Y, point.Z);
                        arrowHeadLine.HeadLength = Math.Abs(arrowHeadLine.Point2.X - arrowHeadLine.Point1.X) * 25;
                    }

                    arrowHeadLine.Diameter = dblRadiusArrow;
                    // Arrows go straight into mvFigure without a grouping visual, so a second call
                    // adds a second set.
                    this.mvFigure.Children.Add(arrowHeadLine);
                }
                currentIndex++;
            }
        }
        #endregion

        #region DrawMaxDeviationManualAssessment

        /// <summary>
        /// Draws one arrow at ptF1 and one at ptF2 along fig.ManualFitMaxDeviationDirection. Each
        /// head sits on the point's scaled deviation. The point with the larger height gets its
        /// tail dblOffset beyond it, and the other point's tail is placed on the opposite side, so
        /// the two arrows point inward toward each other. When the heights are equal, both tails
        /// take −dblOffset and both arrows point the same way.
        /// </summary>
        public void DrawMaxDevationManualAssessment(CPoint3DEx ptF1, CPoint3DEx ptF2)
        {
            ArrowVisual3D arrowUpper = new ArrowVisual3D();

            double dblOffset = 0;

            // The arrow length comes from the first child figure when there are children,
            // otherwise from this figure. A first line in X uses StepDistanceX, in Y uses
            // StepDistanceY, and any other direction uses StepDistanceZ.
            if (this.fig.ChildFigures.Count > 0)
            {
                dblOffset = this.fig.ChildFigures.First().FirstLine.MeasurementDirection.Abs() == enmMeasurementDirection.PosX ? this.fig.ChildFigures.First().StepDistanceX :
                            this.fig.ChildFigures.First().FirstLine.MeasurementDirection.Abs() == enmMeasurementDirection.PosY ? this.fig.ChildFigures.First().StepDistanceY : this.fig.ChildFigures.First().StepDistanceZ;
            }
            else
            {
                dblOffset = this.fig.FirstLine.MeasurementDirection.Abs() == enmMeasurementDirection.PosX ? this.fig.StepDistanceX :
                            this.fig.FirstLine.MeasurementDirection.Abs() == enmMeasurementDirection.PosY ? this.fig.StepDistanceY : this.fig.StepDistanceZ;
            }

            double dblRadiusArrow = (this.fig.ObjectSize.Length + this.fig.ObjectSize.Width + this.fig.ObjectSize.Height) / 3 * 0.02;

            DiffuseMaterial dMaterial = new DiffuseMaterial(Brushes.Green);

            // X gives red, Y gives blue, and any other direction keeps green. The same material is
            // reused for the lower arrow.
            if(this.fig.ManualFitMaxDeviationDirection == enmMaxDeviationDirection.X)
                dMaterial = new DiffuseMaterial(Brushes.Red);
            else if (this.fig.ManualFitMaxDeviationDirection == enmMaxDeviationDirection.Y)
                dMaterial = new DiffuseMaterial(Brushes.Blue);

            arrowUpper.BackMaterial = arrowUpper.Material = dMaterial;

            CPoint3DEx pt1Upper = new CPoint3DEx(ptF1.X, ptF1.Y, ptF1.Z);
            pt1Upper.Height = new CPoint3DEx(ptF1.Height.X, ptF1.Height.Y, ptF1.Height.Z);
            double yDir = 0;

            if (this.fig.ManualFitMaxDeviationDirection == enmMaxDeviationDirection.X)
            {
                if (ptF1.Height.X > ptF2.Height.X)
                    yDir = dblOffset;
                else
                    yDir = -dblOffset;

                arrowUpper.Point1 = new Point3D(pt1Upper.X + ptF1.Height.X * this.dblAssessmentFactor + yDir, pt1Upper.Y, pt1Upper.Z);
                arrowUpper.Point2 = new Point3D(ptF1.X + ptF1.Height.X * this.dblAssessmentFactor, ptF1.Y, ptF1.Z);
                arrowUpper.HeadLength = Math.Abs(arrowUpper.Point2.X - arrowUpper.Point1.X) * 25;
            }
            else if (this.fig.ManualFitMaxDeviationDirection == enmMaxDeviationDirection.Y)
            {
                if (ptF1.Height.Y > ptF2.Height.Y)
                    yDir = dblOffset;
                else
                    yDir = -dblOffset;

                // Both ends are moved back by the same amount, so the arrow length stays
                // dblOffset. The amount is half of StepDistanceY for PitchAndRoll figures,
                // otherwise the line's LineLocation.Y when IsYawLineSelected, otherwise 0. For
                // example, a StepDistanceY of 0.2 moves both ends by −0.1.
                arrowUpper.Point1 = new Point3D(pt1Upper.X, pt1Upper.Y + ptF1.Height.Y * this.dblAssessmentFactor + yDir - (this.fig.FigureType == enmFigureType.PitchAndRoll ? this.fig.StepDistanceY / 2 :
                                                                                                (this.fig.IsYawLineSelected ? ptF1.ParentStep.ParentLine.LineLocation.Y : 0)), pt1Upper.Z);
                arrowUpper.Point2 = new Point3D(ptF1.X, ptF1.Y + ptF1.Height.Y * this.dblAssessmentFactor - (this.fig.FigureType == enmFigureType.PitchAndRoll ? this.fig.StepDistanceY / 2 : 
                                                                                                (this.fig.IsYawLineSelected ? ptF1.ParentStep.ParentLine.LineLocation.Y : 0)), ptF1.Z);
                arrowUpper.HeadLength = Math.Abs(arrowUpper.Point2.Y - arrowUpper.Point1.Y) * 25;
            }
            else
            {
                if (ptF1.Height.Z > ptF2.Height.Z)
                    yDir = dblOffset;
                else
                    yDir = -dblOffset;

                arrowUpper.Point1 = new Point3D(pt1Upper.X, pt1Upper.Y, pt1Upper.Z + ptF1.Height.Z * this.dblAssessmentFactor + yDir);
                arrowUpper.Point2 = new Point3D(ptF1.X, ptF1.Y, ptF1.Z + ptF1.Height.Z * this.dblAssessmentFactor);
                arrowUpper.HeadLength = Math.Abs(arrowUpper.Point2.Z - arrowUpper.Point1.Z) * 25;
            }
            arrowUpper.Diameter = dblRadiusArrow;

            ArrowVisual3D arrowLower = new ArrowVisual3D();

            arrowLower.BackMaterial = arrowLower.Material = dMaterial;

            CPoint3DEx pt2Lower = new CPoint3DEx(ptF2.X, ptF2.Y, ptF2.Z);
            pt2Lower.Height = new CPoint3D(ptF2.Height.X, ptF2.Height.Y, ptF2.Height.Z);
            yDir = 0;

            if (this.fig.ManualFitMaxDeviationDirection == enmMaxDeviationDirection.X)
            {
                // This mirrors the upper arrow with the comparison reversed, so only the point
                // with the larger height gets the positive offset.
                if (ptF2.Height.X > ptF1.Height.X)
                    yDir = dblOffset;
                else
                    yDir = -dblOffset;

                arrowLower.Point1 = new Point3D(pt2Lower.X + ptF2.Height.X * this.dblAssessmentFactor + yDir, pt2Lower.Y, pt2Lower.Z);
                arrowLower.Point2 = new Point3D(ptF2.X + ptF2.Height.X * this.dblAssessmentFactor, ptF2.Y, ptF2.Z);
                arrowLower.HeadLength = Math.Abs(arrowLower.Point2.X - arrowLower.Point1.X) * 25;
            }
            else if (this.fig.ManualFitMaxDeviationDirection == enmMaxDeviationDirection.Y)
            {
                if (ptF2.Height.Y > ptF1.Height.Y)
                    yDir = dblOffset;
                else
                    yDir = -dblOffset;

                // The yaw shift is taken from ptF1's parent line here as well, so both arrows move
                // by the same amount.
                arrowLower.Point1 = new Point3D(pt2Lower.X, pt2Lower.Y + ptF2.Height.Y * this.dblAssessmentFactor + yDir - (this.fig.FigureType == enmFigureType.PitchAndRoll ? this.fig.StepDistanceY / 2 :
                                                                                                (this.fig.IsYawLineSelected ? ptF1.ParentStep.ParentLine.LineLocation.Y : 0)), pt2Lower.Z);
                arrowLower.Point2 = new Point3D(ptF2.X, ptF2.Y + ptF2.Height.Y * this.dblAssessmentFactor - (this.fig.FigureType == enmFigureType.PitchAndRoll ? this.fig.StepDistanceY / 2 :
                                                                                                (this.fig.IsYawLineSelected ? ptF1.ParentStep.ParentLine.LineLocation.Y : 0)), ptF2.Z);
                arrowLower.HeadLength = Math.Abs(arrowLower.Point2.Y - arrowLower.Point1.Y) * 25;
            }
            else
            {
                if (ptF2.Height.Z > ptF1.Height.Z)
                    yDir = dblOffset;
                else
                    yDir = -dblOffset;

                arrowLower.Point1 = new Point3D(pt2Lower.X, pt2Lower.Y, pt2Lower.Z + ptF2.Height.Z * this.dblAssessmentFactor + yDir);
                arrowLower.Point2 = new Point3D(ptF2.X, ptF2.Y, ptF2.Z + ptF2.Height.Z * this.dblAssessmentFactor);
                arrowLower.HeadLength = Math.Abs(arrowLower.Point2.Z - arrowLower.Point1.Z) * 25;
            }
            arrowLower.Diameter = dblRadiusArrow;
            
            // Both arrows are added together at the end. A dblOffset of 0 yields zero-length
            // arrows with a HeadLength of 0.
            this.mvFigure.Children.Add(arrowUpper);
            this.mvFigure.Children.Add(arrowLower);
        }

        #endregion

        /// <summary>
        /// Shows the figure name.
        /// </summary>
        /// <param name="fig">The figure.</param>
        private void DrawFigureName(CFigure fig, ModelVisual3D mvFigure)
        {
            // The name is drawn depth first: the figure itself, then each child that is not a
            // connection figure. Connection figures are skipped together with all their
            // descendants.
            fig.DrawFigureName3D(mvFigure);
            foreach (CFigure chFig in fig.ChildFigures.Where(p => !p.IsConnectionFigure))
                DrawFigureName(chFig, mvFigure);
        }

        /// <summary>
        /// Gets the point value brush.
        /// </summary>
        /// <param name="inclinationDirection">The inclination direction.</param>
        /// <returns></returns>
        private Brush GetPointValueBrush(enmMeasurementDirection inclinationDirection)
        {
            // Every direction other than the six axis values, such as diagonal, radial or
            // circular, falls through to black.
            switch (inclinationDirection)
            {
                case enmMeasurementDirection.PosX:
                case enmMeasurementDirection.NegX:
                    return Brushes.Red;
                case enmMeasurementDirection.PosY:
                case enmMeasurementDirection.NegY:
                    return Brushes.Blue;
                case enmMeasurementDirection.PosZ:
                case enmMeasurementDirection.NegZ:
                    return Brushes.Green;
                default:
                    return Brushes.Black;
            }
        }

        /// <summary>
        /// Gets the point value.
        /// </summary>
        /// <param name="pt">The pt.</param>
        /// <param name="inclinationDirection">The inclination direction.</param>
        /// <param name="dblRelativeHeight">Height of the BBL.</param>
        /// <returns></returns>
        private double GetPointValue(CPoint3DEx pt, enmMeasurementDirection inclinationDirection, double dblRelativeHeight)
        {
            // The height component on the given axis is reduced by dblRelativeHeight and then
            // converted. Geometry measurements treat the difference as meters and pass it to
            // AssessmentUnit.FromMeters; all other measurements pass it to AngleUnit.ConvertTo.
            // For example, a Height.Y of 0.00012 with a reference of 0.00002 converts 0.0001.
            // Other directions return an unconverted 0.
            switch (inclinationDirection)
            {
                case enmMeasurementDirection.PosX:
                case enmMeasurementDirection.NegX:
                    if (this.fig.IsGeometryMeasurement)
                        return CMeasurement.AssessmentUnit.FromMeters(pt.Height.X - dblRelativeHeight);
                    else
                        return CMeasurement.AngleUnit.ConvertTo(pt.Height.X - dblRelativeHeight);
                case enmMeasurementDirection.PosY:
                case enmMeasurementDirection.NegY:
                    if (this.fig.IsGeometryMeasurement)
                        return CMeasurement.AssessmentUnit.FromMeters(pt.Height.Y - dblRelativeHeight);
                    else
                        return CMeasurement.AngleUnit.ConvertTo(pt.Height.Y - dblRelativeHeight);
                case enmMeasurementDirection.PosZ:
                case enmMeasurementDirection.NegZ:
                    if (this.fig.IsGeometryMeasurement)
                        return CMeasurement.AssessmentUnit.FromMeters(pt.Height.Z - dblRelativeHeight);
                    else
                        return CMeasurement.AngleUnit.ConvertTo(pt.Height.Z - dblRelativeHeight);
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Gets the relative bbl height.
        /// </summary>
        /// <param name="stp">The STP.</param>
        /// <returns></returns>
        private double GetRelativeBaseLineHeight(CStep stp)
        {
            // The result is non-zero only for a radial device direction in Line assessment mode.
            // It then uses the first Circular line, lifted against the step's line through
            // LiftTwistLine, and takes its CenterGeightLongitudinalLine. Without a Circular line
            // it stays 0.
            double dblRelativeBaseLineHeight = 0;
            if (stp.DeviceDirection == enmMeasurementDirection.Radial && this.fig.AssessmentMode == enmAssessmentMode.Line)
            {
                CLine lineTwist = this.fig.Lines.FirstOrDefault(f => f.MeasurementDirection == enmMeasurementDirection.Circular);
                dblRelativeBaseLineHeight = lineTwist == null ? 0 : this.fig.LiftTwistLine(lineTwist, stp.ParentLine).CenterGeightLongitudinalLine;
            }
            return dblRelativeBaseLineHeight;
        }

        /// <summary>
        /// Sets the drawing parameters.
        /// </summary>
        /// <param name="fig">The figure.</param>
        private void SetDrawingParameters(CFigure fig)
        {
            // This only ever clears the three flags and never sets them back to true, so values
            // from the defaults or from earlier calls stay in place for other figure types.
            switch (fig.FigureType)
            {
                // The condition compares counts of matching children with the total. A complex
                // figure with no children gives 0 == 0, which also clears the flags.
                case enmFigureType.ComplexFigure:
                    //Do not draw falling lines and fig framework for figures consisting only of spindles, work plates or rotary plates
                    if (fig.ChildFigures.FindAll(f => f.FigureType == enmFigureType.Spindle || f.FigureType == enmFigureType.WorkPlate || f.FigureType == enmFigureType.RotaryPlate).Count == fig.ChildFigures.Count)
                    {
                        this.blnDrawFallingLines = false;
                        this.blnDrawFigureFramework = false;
                        this.blnIsAmbientLightNeeded = false;
                    }
                    break;
                case enmFigureType.Spindle:
                case enmFigureType.WorkPlate:
                case enmFigureType.RotaryPlate:
                    this.blnDrawFallingLines = false;
                    this.blnDrawFigureFramework = false;
                    this.blnIsAmbientLightNeeded = false;
                    break;
            }
        }

        public void ShowAbsoluteAssessment()
        {
            // Only absolute line figures get the extra line. The lookup for an existing
            // TmpAbsoluteLine keeps repeated calls from adding a second copy.
            if (this.fig.FigureType == enmFigureType.Line && this.fig.IsAbsolute)
            {
                if (fig.Lines.FirstOrDefault(ln => ln.LineType == enmLineType.TmpAbsoluteLine) == null)
                {
                    // The first line is cloned, converted with ToAbsolute and lifted with
                    // LiftLine, then tagged as TmpAbsoluteLine so that HideAbsoluteAssessment can
                    // find it. Its LineNumber of 0 also ends up in the visual's name.
                    CLine lnNew = (CLine)fig.Lines.First().Clone();

                    lnNew.ToAbsolute();
                    lnNew.LiftLine();
                    lnNew.LineType = enmLineType.TmpAbsoluteLine;
                    lnNew.LineNumber = 0;

                    // The line is added before CalculateSizeAndBounds so the recomputed bounds
                    // include it.
                    this.fig.Lines.Add(lnNew);

                    //Recalculate the max/min values of the figure
                    this.fig.CalculateSizeAndBounds();

                    List<Point3D> pointList = new List<Point3D>();

                    LinesVisual3D lnLineQuadraticVisual = new LinesVisual3D();
                    AttachedProperties.SetName(lnLineQuadraticVisual, "line_tmp_" + this.fig.FigureName + "_" + lnNew.LineNumber.ToString());

                    int stepCounter = 0;
                    foreach (CStep stp in lnNew.Steps)
                    {
                        // Each step's UIElement is reset before DrawStep receives it, together
                        // with the shared pointList, the line visual and the step's index within
                        // the line.
                        stp.UIElement = null;

                        List<LinesVisual3D> lnSegment = this.DrawStep(stp, pointList, lnLineQuadraticVisual, stepCounter);
                        stepCounter++;
                        foreach (LinesVisual3D lnVisual in lnSegment)
                            lnLineQuadraticVisual.Children.Add(lnVisual);
                    }

                    // The visual is kept on the line so HideAbsoluteAssessment can remove exactly
                    // this object from mvFigure.
                    lnNew.UIElement = lnLineQuadraticVisual;

                    this.mvFigure.Children.Add(lnLineQuadraticVisual);

                    this.UpdateFigure();
                    this.CreateFigure();
                }
            }
        }

        public void HideAbsoluteAssessment()
        {
            if (this.fig.FigureType == enmFigureType.Line && this.fig.IsAbsolute)
            {
                // The matches are copied into a separate list first, so removing them from
                // fig.Lines inside the loop does not change the collection being iterated.
                List<CLine> lstAbsoluteLines = this.fig.Lines.FindAll(ln => ln.LineType == enmLineType.TmpAbsoluteLine);

                foreach (CLine ln in lstAbsoluteLines)
                {
                    // Each temporary line loses its visual, its place in fig.Lines and then its
                    // resources, in that order.
                    this.mvFigure.Children.Remove(ln.UIElement);
                    this.fig.Lines.Remove(ln);
                    ln.Dispose();
                }
            }
            // The rebuild runs on every call, even when the figure is not an absolute line figure
            // and nothing was removed.
            this.UpdateFigure();
            this.CreateFigure();
        }

        #region Pitch And Roll : Geometry assessment

        /// <summary>
        /// Creates the pitch and roll geometry approx. Pitch and roll geometry assessment.
        /// </summary>
        /// <returns></returns>
        public ModelVisual3D CreatePitchAndRollGeoApprox()
        {
            // this.fig is replaced by a clone before any change, so the lines moved below belong
            // to the clone and every later member of this drawer works on it.
            this.fig = this.fig.Clone();
            this.fig.IsMeasured = true;

            // The loop runs at most twice. Pass 0 works on the PitchLine. Pass 1 runs only if some
            // line is marked IsSecondFigureLine, and then works on the SecondPitchLine. The figure
            // returned by CreateYawLine replaces this.fig on each pass.
            for (int i = 0; i <= 1; i++)
            {
                if (i == 1)
                {
                    if (this.fig.Lines.Find(p => p.IsSecondFigureLine) == null)
                        break;
                }

                CLine lnSpindle = null;

                if (i == 0)
                    lnSpindle = this.fig.Lines.FirstOrDefault(ln => ln.LineType == enmLineType.PitchLine);
                else
                    lnSpindle = this.fig.Lines.FirstOrDefault(ln => ln.LineType == enmLineType.SecondPitchLine);

                this.MovePitchLineToCenter(lnSpindle);
                this.fig = this.CreateYawLine(this.fig, i);
            }

            // Bounds are recomputed only after all pitch lines are moved and yaw lines created.
            // After that come InitMinMax, both coordinate systems, and finally the model build.
            this.fig.CalculateSizeAndBounds();

            this.InitMinMax();

            this.objCoordinateSystem.CreateCoordinateSystem();
            this.objCoordinateSystem.CreateAssessmentCoordinateSystem();

            // Falling lines are turned off just before CreateFigure, whatever SetDrawingParameters
            // decided earlier.
            this.blnDrawFallingLines = false;

            return this.CreateFigure();
        }

        #endregion
    }
}
