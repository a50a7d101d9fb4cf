/*
 * Builds the HelixToolkit WPF visuals for a measured figure: angle outlines with L1/L2 labels,
 * per-figure object models, the step framework, alignment help cones, falling lines, line colours
 * and step segments. The methods share state held on the partial class: mvFigure is the root
 * container, and mvFigureObject, mvAlignmentHelpElements, lvFigureFramework and lvFallingLines are
 * sub-visuals that get filled or cleared. lstFigurePoints collects drawn step points, and
 * dblAssessmentFactor scales them. CreateSCSAngle and CreateFigureObject3D walk ChildFigures
 * recursively. The DrawStep variants append segments to a LinesVisual3D supplied by the caller and
 * then hand each segment to DrawStepEndCap.
 */
using HelixToolkit.Wpf;
using Calsaria.Mts.Devices;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace Calsaria.Mts.Measurement
{
    public partial class CFigureDrawer3D
    {
        /// <summary>
        /// Recursive. A figure with children only recurses into those children whose ParentFigure
        /// has IsSecondFigure false. Only leaf figures are drawn, and only if they are SCS angle
        /// types or a LineWithTwist whose name lacks the support text.
        /// </summary>
        void CreateSCSAngle(CFigure fig)
        {
            // Any exception is traced and swallowed. Visuals already added to mvFigure before the
            // failure stay in place, so a half-drawn angle is possible.
            try
            {
                if (fig.ChildFigures.Count() > 0)
                {
                    // ToList takes a snapshot of the matching children before the recursion
                    // starts.
                    foreach (CFigure childFig in fig.ChildFigures.Where(p => p.ParentFigure.IsSecondFigure == false).ToList())
                    {
                        this.CreateSCSAngle(childFig);
                    }
                }
                else
                {
                    if (fig.FigureType == enmFigureType.AngleCalsariaSCSLines || fig.FigureType == enmFigureType.AngleCalsariaSCS)
                    {
                        // stp1 is the figure's first step and stp2 is the first step of its last
                        // line. The outline is placed relative to the start points of these two
                        // steps.
                        CStep stp1 = fig.FirstStep;
                        CStep stp2 = fig.LastLine.FirstStep;
                        double stpLength1 = stp1.StepLength;
                        double stpLength2 = stp2.StepLength;
                        LinesVisual3D lvAngle = new LinesVisual3D();
                        Point3D pnt1 = stp1.Point1.ToPoint3D();
                        // Worked example with stpLength1 = 8 and stpLength2 = 4: pnt1 =
                        // stp1.Point1 + (2, 0, 1). pnt2 is 1 above pnt1 in Z, using min(8,4)/4.
                        // pnt3 = stp2.Point1 + (-4, 0, -1). pnt4 is 1 right of pnt3. pnt5 takes
                        // pnt4.X and pnt1.Z.
                        pnt1.X += stpLength1 / 4;
                        pnt1.Z += stpLength2 / 4;
                        lvAngle.Points.Add(pnt1);
                        Point3D pnt2 = stp1.Point1.ToPoint3D();
                        pnt2.X = pnt1.X;
                        pnt2.Z = pnt1.Z + (Math.Min(stpLength1, stpLength2) / 4);
                        lvAngle.Points.Add(pnt2);
                        // LinesVisual3D treats each consecutive pair of points as its own segment.
                        // Each inner corner is therefore added twice, giving the closed
                        // five-segment loop pnt1-pnt2-pnt3-pnt4-pnt5-pnt1.
                        lvAngle.Points.Add(pnt2);
                        Point3D pnt3 = stp2.Point1.ToPoint3D();
                        pnt3.X -= stpLength1 / 2;
                        pnt3.Z -= stpLength2 / 4;
                        lvAngle.Points.Add(pnt3);
                        lvAngle.Points.Add(pnt3);
                        Point3D pnt4 = stp2.Point1.ToPoint3D();
                        pnt4.X = pnt3.X + (Math.Min(stpLength1, stpLength2) / 4);
                        pnt4.Z = pnt3.Z;
                        lvAngle.Points.Add(pnt4);
                        lvAngle.Points.Add(pnt4);
                        Point3D pnt5 = stp2.Point1.ToPoint3D();
                        pnt5.X = pnt4.X;
                        pnt5.Z = pnt1.Z;
                        lvAngle.Points.Add(pnt5);
                        lvAngle.Points.Add(pnt5);
                        lvAngle.Points.Add(pnt1);
                        lvAngle.Color = Colors.Black;
                        lvAngle.Thickness = 3;
                        this.mvFigure.Children.Add(lvAngle);
                        //angle point
                        EllipsoidVisual3D ellipsoidAnglePoint = new EllipsoidVisual3D();
                        // X scales the absolute pnt5.X by 0.75, so the result depends on where the
                        // origin sits. Y adds the parent's Y only for child figures. Z moves a
                        // quarter of the figure's Z extent (StepCountZ × StepDistanceZ) past pnt5.
                        ellipsoidAnglePoint.Center = new Point3D(pnt5.X * 0.75, fig.ObjectLocation.Y + (fig.IsChildFigure ? fig.ParentFigure.ObjectLocation.Y : 0), pnt5.Z + (fig.StepCountZ * fig.StepDistanceZ * 0.25));
                        // Example: with StepDistanceX = 10 and StepDistanceZ = 5 the radius is 1.
                        // RadiusY of 0 flattens the ellipsoid into a disc in the XZ plane.
                        ellipsoidAnglePoint.RadiusX = 0.2 * Math.Min(fig.StepDistanceX, fig.StepDistanceZ);
                        ellipsoidAnglePoint.RadiusY = 0;
                        ellipsoidAnglePoint.RadiusZ = ellipsoidAnglePoint.RadiusX;
                        ellipsoidAnglePoint.Material = new DiffuseMaterial(Brushes.Black);
                        // BackMaterial is set so the flat disc also renders when seen from below.
                        ellipsoidAnglePoint.BackMaterial = new DiffuseMaterial(Brushes.Black);
                        this.mvFigure.Children.Add(ellipsoidAnglePoint);

                        // The labels need the parent's sibling list. A figure without a parent
                        // keeps its outline and dot but gets no text.
                        if (fig.ParentFigure == null)
                            return;

                        //angle text
                        List<CFigure> lstEuroFigures = fig.ParentFigure.ChildFigures.Where(p => p.FigureType == enmFigureType.AngleCalsariaSCSLines && p.ParentFigure.IsSecondFigure == false).ToList();
                        // Holds the parent's SCS-lines children that are not under a second
                        // figure, in ChildFigures order. A label's position in this list decides
                        // whether it reads L1 or L2.
                        BillboardTextVisual3D lblText1 = new BillboardTextVisual3D();
                        // X is the midpoint of the pnt5-pnt1 edge. Z scales the absolute sum
                        // pnt1.Z + pnt2.Z by 0.55 rather than taking a true midpoint.
                        lblText1.Position = new Point3D((pnt1.X + pnt5.X) / 2, fig.ObjectLocation.Y + ((fig.ParentFigure == null ? 0 : fig.ParentFigure.ObjectLocation.Y)), (pnt1.Z + pnt2.Z) * 0.55);
                        lblText1.Text = "L2";
                        // The first branch that matches wins. The first sibling keeps L2 here and
                        // L1 on the second label. When the parent has exactly four children, the
                        // third sibling gets the same. The last sibling gets the swapped pair.
                        // Example with four SCS siblings A, B, C, D: A, B and C read L2/L1 (B by
                        // default) and D reads L1/L2. A single sibling counts as first.
                        if (fig.IsChildFigure)
                        {
                            if (fig == lstEuroFigures.FirstOrDefault())
                            {
                                lblText1.Text = "L2";
                            }
                            else if (fig.ParentFigure.ChildFigures.Count == 4 && lstEuroFigures.Count() > 2 && fig == lstEuroFigures[2])
                            {
                                lblText1.Text = "L2";
                            }
                            else if (fig == lstEuroFigures.LastOrDefault())
                            {
                                lblText1.Text = "L1";
                            }
                            else if (fig.ParentFigure.ChildFigures.Count == 4 && lstEuroFigures.Count() > 3 && fig == lstEuroFigures[3])
                            {
                                lblText1.Text = "L1";
                            }
                        }
                        lblText1.FontSize = 30;
                        // A tiny DepthOffset shifts the text in depth so it is not hidden by
                        // geometry in the same plane.
                        lblText1.DepthOffset = 0.0001;
                        lblText1.VerticalAlignment = VerticalAlignment.Center;
                        lblText1.Background = Brushes.Transparent;
                        BillboardTextVisual3D lblText2 = new BillboardTextVisual3D();
                        // X scales the sum pnt3.X + pnt4.X by 0.48, which lands it near the
                        // pnt3-pnt4 edge. Z is halfway between pnt4 and pnt1.
                        lblText2.Position = new Point3D((pnt3.X + pnt4.X) * 0.48, fig.ObjectLocation.Y + ((fig.ParentFigure == null ? 0 : fig.ParentFigure.ObjectLocation.Y)), (pnt4.Z + pnt1.Z) / 2);
                        lblText2.Text = "L1";
                        // Mirrors the choice made for lblText1, so the two labels of one figure
                        // always show different texts.
                        if (fig.IsChildFigure)
                        {
                            if (fig == lstEuroFigures.FirstOrDefault())
                            {
                                lblText2.Text = "L1";
                            }
                            else if (fig.ParentFigure.ChildFigures.Count == 4 && lstEuroFigures.Count() > 2 && fig == lstEuroFigures[2])
                            {
                                lblText2.Text = "L1";
                            }
                            else if (fig == lstEuroFigures.LastOrDefault())
                            {
                                lblText2.Text = "L2";
                            }
                            else if (fig.ParentFigure.ChildFigures.Count == 4 && lstEuroFigures.Count() > 3 && fig == lstEuroFigures[3])
                            {
                                lblText2.Text = "L2";
                            }
                        }
                        lblText2.FontSize = 30;
                        lblText2.DepthOffset = 0.0001;
                        lblText2.VerticalAlignment = VerticalAlignment.Center;
                        lblText2.Background = Brushes.Transparent;

                        // Both labels are added only after their texts are settled, and only when
                        // the figure has a parent.
                        this.mvFigure.Children.Add(lblText1);
                        this.mvFigure.Children.Add(lblText2);

                    }
                    else if (fig.FigureType == enmFigureType.LineWithTwist && fig.FigureName.Contains(Translation.txt_support) == false)
                    {
                        // stp2 is the last step of the first line whose type is Line. First throws
                        // when no such line exists. A missing ParentFigure makes the next lines
                        // throw too. Both exceptions end in the catch below with only the figure's
                        // earlier visuals drawn.
                        CStep stp1 = fig.FirstStep;
                        CStep stp2 = fig.Lines.Where(p => p.LineType == enmLineType.Line).First().LastStep;
                        double stpLength = stp1.StepLength;
                        double hParent = fig.ParentFigure.ObjectHeight;
                        double lParent = fig.ParentFigure.ObjectLength;
                        LinesVisual3D lvAngle = new LinesVisual3D();
                        Point3D pnt1 = stp1.Point1.ToPoint3D();
                        pnt1.X += stpLength / 4;
                        pnt1.Z -= stpLength / 4;
                        lvAngle.Points.Add(pnt1);

                        // For names other than F1 and F2, pnt2 and pnt3 stay at the world origin,
                        // so the triangle runs from pnt1 to (0,0,0).
                        Point3D pnt2 = new Point3D(0, 0, 0);
                        if (fig.FigureName == "F1")
                        {
                            // F1 places the second corner near stp2's end point, three quarters of
                            // the parent's length below pnt1. F2 places it straight below pnt1 by
                            // three quarters of the parent's height.
                            pnt2 = stp2.Point2.ToPoint3D();
                            pnt2.X -= stpLength / 4;
                            pnt2.Z = pnt1.Z - (lParent * 0.75);
                        }
                        else if (fig.FigureName == "F2")
                        {
                            pnt2 = stp1.Point1.ToPoint3D();
                            pnt2.X = pnt1.X;
                            pnt2.Z = pnt1.Z - (hParent * 0.75);
                        }
                        lvAngle.Points.Add(pnt2);
                        lvAngle.Points.Add(pnt2);

                        // The third corner is a quarter step length inside stp2's end point. F1
                        // keeps pnt2's X so that the pnt2-pnt3 edge is vertical in Z.
                        Point3D pnt3 = new Point3D(0, 0, 0);
                        if (fig.FigureName == "F1")
                        {
                            pnt3 = stp2.Point2.ToPoint3D();
                            pnt3.X = pnt2.X;
                            pnt3.Z -= stpLength / 4;
                        }
                        else if (fig.FigureName == "F2")
                        {
                            pnt3 = stp2.Point2.ToPoint3D();
                            pnt3.X -= stpLength / 4;
                            pnt3.Z -= stpLength / 4;
                        }

                        // Points are paired the same way as in the SCS outline: pnt1-pnt2,
                        // pnt2-pnt3 and pnt3-pnt1 form a closed triangle.
                        lvAngle.Points.Add(pnt3);
                        lvAngle.Points.Add(pnt3);

                        lvAngle.Points.Add(pnt1);
                        lvAngle.Color = Colors.Black;
                        lvAngle.Thickness = 3;
                        this.mvFigure.Children.Add(lvAngle);

                        //angle text
                        BillboardTextVisual3D lblText1 = new BillboardTextVisual3D();
                        // Y follows the first step's location. Z scales pnt1.Z by 1.3, which
                        // places the label away from pnt1 in proportion to its distance from the
                        // origin.
                        lblText1.Position = new Point3D((pnt1.X + pnt3.X) / 2, stp1.StepLocation.Y, pnt1.Z * 1.3);
                        // Figures named neither F1 nor F2 get labels with no text. lblText2 also
                        // keeps its default position for them.
                        if (fig.FigureName == "F1")
                        {
                            lblText1.Text = "L1";
                        }
                        else if (fig.FigureName == "F2")
                        {
                            lblText1.Text = "L2";
                        }
                        lblText1.FontSize = 25;
                        lblText1.DepthOffset = 0.0001;
                        lblText1.VerticalAlignment = VerticalAlignment.Center;
                        lblText1.Background = Brushes.Transparent;
                        BillboardTextVisual3D lblText2 = new BillboardTextVisual3D();
                        if (fig.FigureName == "F1")
                        {
                            // Both names use the same sum pnt1.X + pnt3.X with different factors.
                            // With pnt1.X = 2 and pnt3.X = 8, F1 puts L2 at X = 8 and F2 puts L1
                            // at X = 2. Z sits halfway between pnt1 and pnt2.
                            lblText2.Position = new Point3D((pnt1.X + pnt3.X) * 0.8, stp1.StepLocation.Y, (pnt1.Z + pnt2.Z) / 2);
                            lblText2.Text = "L2";
                        }
                        else if (fig.FigureName == "F2")
                        {
                            lblText2.Position = new Point3D((pnt1.X + pnt3.X) * 0.2, stp1.StepLocation.Y, (pnt1.Z + pnt2.Z) / 2);
                            lblText2.Text = "L1";
                        }
                        lblText2.FontSize = 25;
                        lblText2.DepthOffset = 0.0001;
                        lblText2.VerticalAlignment = VerticalAlignment.Center;
                        lblText2.Background = Brushes.Transparent;

                        this.mvFigure.Children.Add(lblText1);
                        this.mvFigure.Children.Add(lblText2);
                    }
                }
            }
            catch (Exception ex)
            {
                // The error report carries the current method and the exception to CTrace.
                ErrorEventArguments ea = new ErrorEventArguments(MethodInfo.GetCurrentMethod(), ex);
                CTrace.TraceException(this, ea);
            }
        }

        /// <summary>
        /// Rebuilds the object models from scratch. The container is removed before it is filled
        /// and added back afterwards, so it ends up exactly once in mvFigure, as its last child.
        /// Adding it without removing it first would give the visual a second parent, which WPF
        /// rejects.
        /// </summary>
        public void CreateFigureObjects3D()
        {
            this.mvFigureObject.Children.Clear();
            this.mvFigure.Children.Remove(this.mvFigureObject);
            CreateFigureObject3D(this.fig);
            this.mvFigure.Children.Add(this.mvFigureObject);
        }
        /// <summary>
        /// Pre-order walk: a figure's own models are added before those of its children.
        /// </summary>
        private void CreateFigureObject3D(CFigure fig)
        {
            // lstFigurePoints is passed by ref, so each figure may add to the shared list or
            // replace it, and later figures see the result.
            foreach(ModelVisual3D mv3D in fig.CreateFigureObject3D(ref this.lstFigurePoints))
            {
                this.mvFigureObject.Children.Add(mv3D);
            }
            foreach(CFigure f in fig.ChildFigures)
            {
                this.CreateFigureObject3D(f);
            }
        }
        /// <summary>
        /// Works from the root figure only and does not visit child figures.
        /// </summary>
        public ModelVisual3D CreateFigureFrameWork()
        {
            return this.CreateFigureFrameWork(this.fig);
        }
        /// <summary>
        /// Returns the shared lvFigureFramework. Points are appended without clearing, so the
        /// visual keeps whatever earlier calls added.
        /// </summary>
        private ModelVisual3D CreateFigureFrameWork(CFigure fig)
        {
            try
            {
                // TraceEndMethod sits in finally, so every exit path is traced, including the
                // early return.
                CTrace.TraceStartMethod(fig);

                // Non-geometry figures, or framework drawing switched off, return the visual
                // unchanged.
                if (fig.IsGeometryMeasurement == false || this.blnDrawFigureFramework == false)
                    return this.lvFigureFramework;

                if (fig.IsMeasured || this.blnDrawNotMeasuredFigure)
                {
                    foreach (CLine ln in fig.Lines)
                    {
                        foreach (CStep stp in ln.Steps)
                        {
                            // Each enabled, visible step adds one Point1-Point2 pair, which
                            // LinesVisual3D draws as one segment.
                            if (stp.IsDisabled == false && stp.IsVisible)
                            {
                                this.lvFigureFramework.Points.Add(stp.Point1.ToPoint3D());
                                this.lvFigureFramework.Points.Add(stp.Point2.ToPoint3D());
                            }
                        }
                    }
                }
                return this.lvFigureFramework;
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }

        /// <summary>
        /// Clears the markers first, so switching alignment help off removes old cones. Only Line
        /// figures get new ones.
        /// </summary>
        public void CreateAlignmentHelpElements()
        {
            this.mvAlignmentHelpElements.Children.Clear();

            if (this.fig.HasAlignmentHelp == false)
                return;

            if (this.fig.FigureType == enmFigureType.Line)
            {
                // First throws if the figure has no lines, and nothing here catches that.
                CLine? ln = this.fig.Lines.First();
                // A value of 0 means unset and is replaced by the first step (1) or the last step
                // of the line. The defaults are written back into the figure, so they persist for
                // later calls.
                if (fig.AlignmentHelpStep1 == 0)
                    fig.AlignmentHelpStep1 = 1;
                if (fig.AlignmentHelpStep2 == 0)
                    fig.AlignmentHelpStep2 = ln.LastStep.StepNumberInLine;

                CStep? stp1 = ln.Steps.FirstOrDefault(stp => stp.StepNumberInLine == fig.AlignmentHelpStep1);
                CStep? stp2 = ln.Steps.FirstOrDefault(stp => stp.StepNumberInLine == fig.AlignmentHelpStep2);

                // A step number that no step in the line has leaves the markers cleared and draws
                // none.
                if (stp1 == null || stp2 == null)
                    return;

                // For Station lines the sizes come from the line's Width, otherwise from its
                // Length. Example: Length 200 gives a cone height of 10 and a margin of 6, and the
                // cone is raised by half the margin, 3, in Y.
                double dblMarkerHeight = ln.Direction == enmDirection.Station ? ln.LineSize.Width * 0.05 : ln.LineSize.Length * 0.05;
                double dblMarkerMargin = ln.Direction == enmDirection.Station ? ln.LineSize.Width * 0.03 : ln.LineSize.Length * 0.03;
                TruncatedConeVisual3D markerTop = new TruncatedConeVisual3D();

                // The cone sits at the step's start, shifted half a step length in X, with a base
                // radius of half a step length, so its base spans one step.
                markerTop.Origin = new Point3D(stp1.Point1.X + (stp1.StepLength / 2), stp1.Point1.Y + (dblMarkerMargin / 2), stp1.Point1.Z);
                markerTop.BaseRadius = stp1.StepLength / 2;
                markerTop.Height = dblMarkerHeight;
                markerTop.Material = Materials.Green;


                this.mvAlignmentHelpElements.Children.Add(markerTop);

                // Second marker, built the same way at the step chosen by AlignmentHelpStep2.
                TruncatedConeVisual3D markerBottom = new TruncatedConeVisual3D();

                markerBottom.Origin = new Point3D(stp2.Point1.X + (stp2.StepLength / 2), stp2.Point1.Y + (dblMarkerMargin / 2), stp2.Point1.Z);
                markerBottom.BaseRadius = stp2.StepLength / 2;
                markerBottom.Height = dblMarkerHeight;
                markerBottom.Material = Materials.Green;


                this.mvAlignmentHelpElements.Children.Add(markerBottom);

            }
        }

        /// <summary>
        /// Zeichnet die Loeflotlinie
        /// </summary>
        public void DrawFallingLine(CPoint3DEx pt, Point3D pt3D, enmMeasurementDirection inclinationDirection)
        {
            // With falling lines switched off nothing is recorded. Otherwise the two points form
            // one segment in lvFallingLines.
            if (this.blnDrawFallingLines == false)
                return;

            this.lvFallingLines.Points.Add(pt.ToPoint3D());
            this.lvFallingLines.Points.Add(pt3D);
        }

        /// <summary>
        /// The first rule overrides the line type: a compared line of a horizontal guideway figure
        /// rotated to 90 or 270 is blue. After that, colour follows LineType. Every Second* type
        /// turns dark orange on merged figures. Unlisted types fall back to the absolute
        /// measurement direction: X red, Y blue, Z green, diagonal dark violet, and black for
        /// anything else.
        /// </summary>
        Color GetLineColor(CLine ln, bool blnIsFigureMerged)
        {
            if (ln.IsCompared)
            {
                // A compared line needs a non-null ParentFigure here, or this line throws.
                if (ln.ParentFigure.BaseFigure == enmBaseFigures.GuidewayHorizontal || ln.ParentFigure.BaseFigure == enmBaseFigures.GuidewayHorizontalSingle)
                {
                    if (ln.ParentFigure.RotationAngleFixed == enmRotationAngle.Angle90 || ln.ParentFigure.RotationAngleFixed == enmRotationAngle.Angle270)
                    {
                        return Colors.Blue;
                    }
                }
            }
            switch (ln.LineType)
            {
                case enmLineType.PitchLine:
                    return Colors.Blue;
                case enmLineType.RollLine:
                    return Colors.Red;
                case enmLineType.YawLine:
                    return Colors.DarkGreen;
                case enmLineType.SecondLongitudinalLine:
                    if (blnIsFigureMerged == false)
                    {
                        // For these Second* types, directions other than X and Y, including Z,
                        // fall to green.
                        switch (enmMeasurementDirectionExtensions.Abs(ln.MeasurementDirection))
                        {
                            case enmMeasurementDirection.PosX:
                                return Colors.Red;
                            case enmMeasurementDirection.PosY:
                                return Colors.Blue;
                            default:
                                return Colors.Green;
                        }
                    }
                    else
                    {
                        return Colors.DarkOrange;
                    }
                case enmLineType.SecondTwistLine:
                    if (blnIsFigureMerged == false)
                    {
                        return Colors.Blue;
                    }
                    else
                    {
                        return Colors.DarkOrange;
                    }
                case enmLineType.SecondReferenceLine:
                    if (blnIsFigureMerged == false)
                    {
                        switch (enmMeasurementDirectionExtensions.Abs(ln.MeasurementDirection))
                        {
                            case enmMeasurementDirection.PosX:
                                return Colors.Red;
                            case enmMeasurementDirection.PosY:
                                return Colors.Blue;
                            default:
                                return Colors.Green;
                        }
                    }
                    else
                    {
                        return Colors.DarkOrange;
                    }
                case enmLineType.SecondTransversalLine:
                    if (blnIsFigureMerged == false)
                    {
                        switch (enmMeasurementDirectionExtensions.Abs(ln.MeasurementDirection))
                        {
                            case enmMeasurementDirection.PosX:
                                return Colors.Red;
                            case enmMeasurementDirection.PosY:
                                return Colors.Blue;
                            default:
                                return Colors.Green;
                        }
                    }
                    else
                    {
                        return Colors.DarkOrange;
                    }
                case enmLineType.SecondGridLine:
                    if (blnIsFigureMerged == false)
                    {
                        switch (enmMeasurementDirectionExtensions.Abs(ln.MeasurementDirection))
                        {
                            case enmMeasurementDirection.PosX:
                                return Colors.Red;
                            case enmMeasurementDirection.PosY:
                                return Colors.Blue;
                            default:
                                return Colors.Green;
                        }
                    }
                    else
                    {
                        return Colors.DarkOrange;
                    }
                case enmLineType.SecondCircleLine:
                    if (blnIsFigureMerged == false)
                    {
                        return Colors.Red;
                    }
                    else
                    {
                        return Colors.DarkOrange;
                    }
                case enmLineType.SecondPitchLine:
                    if (blnIsFigureMerged == false)
                    {
                        return Colors.Blue;
                    }
                    else
                    {
                        return Colors.DarkOrange;
                    }
                case enmLineType.SecondRollLine:
                    if (blnIsFigureMerged == false)
                    {
                        return Colors.Red;
                    }
                    else
                    {
                        return Colors.DarkOrange;
                    }
                case enmLineType.SecondYawLine:
                    if (blnIsFigureMerged == false)
                    {
                        return Colors.Green;
                    }
                    else
                    {
                        return Colors.DarkOrange;
                    }
                // Temporary absolute lines are dark red regardless of direction and merge state.
                case enmLineType.TmpAbsoluteLine:
                    return Colors.DarkRed;
                default:
                    switch (enmMeasurementDirectionExtensions.Abs(ln.MeasurementDirection))
                    {
                        case enmMeasurementDirection.PosX:
                            return Colors.Red;
                        case enmMeasurementDirection.PosY:
                            return Colors.Blue;
                        case enmMeasurementDirection.PosZ:
                            return Colors.Green;
                        case enmMeasurementDirection.PosDiagonal:
                            return Colors.DarkViolet ;
                    }
                    return Colors.Black;
            }
        }
        /// <summary>
        /// Draws one segment per distinct inclination direction of the step, with the endpoints
        /// converted using dblAssessmentFactor and that direction. lv must not be null. Callers get
        /// back a new list that this method never adds to.
        /// </summary>
        List<LinesVisual3D> DrawStep(CStep stp, List<Point3D> lstDrawenPoints, LinesVisual3D? lv, int nStepCount)
        {
            List<LinesVisual3D> lstLinesVisual3D = new List<LinesVisual3D>();
            foreach (enmMeasurementDirection dir in stp.StepAngles.Select(sa => sa.InclinationDirection).Distinct().ToList())
            {
                Point3D pnt1 = stp.Point1.ToPoint3D(this.dblAssessmentFactor, dir);
                Point3D pnt2 = stp.Point2.ToPoint3D(this.dblAssessmentFactor, dir);
                // On merged or compared figures the skip test reads the drawer's own figure's
                // AssessmentMethod. Otherwise it reads the method of the figure that owns the
                // step. Either way, the yaw direction is skipped under absolute assessment.
                if (this.fig.IsFigureMerged || this.fig.IsFigureCompared)
                {
                    if (stp.ParentLine.ParentFigure.MeasureYaw && dir == stp.ParentLine.InclinationDirectionYaw)
                    {
                        if (this.fig.AssessmentMethod == enmAssessmentMethod.Absolute)
                            continue;

                        // With no rotation, yaw segments are lowered by the line's Y location. The
                        // yaw trace then starts from the line's base height rather than its placed
                        // position.
                        if (stp.ParentLine.ParentFigure.RotationAngle == 0)
                        {
                            pnt1.Y -= stp.ParentLine.LineLocation.Y;
                            pnt2.Y -= stp.ParentLine.LineLocation.Y;
                        }
                    }
                }
                else
                {
                    if (stp.ParentLine.ParentFigure.MeasureYaw && dir == stp.ParentLine.InclinationDirectionYaw)
                    {
                        if (stp.ParentLine.ParentFigure.AssessmentMethod == enmAssessmentMethod.Absolute)
                            continue;
                        if (stp.ParentLine.ParentFigure.RotationAngle == 0)
                        {
                            pnt1.Y -= stp.ParentLine.LineLocation.Y;
                            pnt2.Y -= stp.ParentLine.LineLocation.Y;
                        }
                    }
                }

                lv.Points.Add(pnt1);
                lv.Points.Add(pnt2);
                // Points are recorded only when neither the figure nor any of its children is a
                // work plate, spindle or rotary plate.
                if (this.fig.FigureType != enmFigureType.WorkPlate && this.fig.FigureType != enmFigureType.Spindle && fig.FigureType != enmFigureType.RotaryPlate)
                {
                    if (this.fig.ChildFigures.Where(p => p.FigureType == enmFigureType.Spindle || p.FigureType == enmFigureType.WorkPlate || p.FigureType == enmFigureType.RotaryPlate).Count() == 0)
                    {
                        this.lstFigurePoints.Add(new KeyValuePair<string, Point3D>(this.fig.AssessmentMethod.ToString() + "," + this.fig.ViewMode3D.ToString() + "," + this.fig.IsClosingErrorCorrectionOn.ToString() + "," + this.fig.ConnectPoints.ToString() + "," + stp.ParentLine.LineNumber.ToString(), pnt1));
                        this.lstFigurePoints.Add(new KeyValuePair<string, Point3D>(this.fig.AssessmentMethod.ToString() + "," + this.fig.ViewMode3D.ToString() + "," + this.fig.IsClosingErrorCorrectionOn.ToString() + "," + this.fig.ConnectPoints.ToString() + "," + stp.ParentLine.LineNumber.ToString(), pnt2));
                    }
                }

                DrawStepEndCap(lv, stp, pnt1, pnt2, lstDrawenPoints, dir, nStepCount);
            }
            return lstLinesVisual3D;
        }
        /// <summary>
        /// Same segment logic as DrawStep, but always uses the owning figure's assessment method
        /// and records nothing in lstFigurePoints.
        /// </summary>
        List<LinesVisual3D> DrawStepWithoutRef(CStep stp, List<Point3D> lstDrawenPoints, LinesVisual3D? lv, int nStepCount)
        {
            List<LinesVisual3D> lstLinesVisual3D = new List<LinesVisual3D>();
            foreach (enmMeasurementDirection dir in stp.StepAngles.Select(sa => sa.InclinationDirection).Distinct().ToList())
            {
                Point3D pnt1 = stp.Point1.ToPoint3D(this.dblAssessmentFactor, dir);
                Point3D pnt2 = stp.Point2.ToPoint3D(this.dblAssessmentFactor, dir);

                if (stp.ParentLine.ParentFigure.MeasureYaw && dir == stp.ParentLine.InclinationDirectionYaw)
                {
                    if (stp.ParentLine.ParentFigure.AssessmentMethod == enmAssessmentMethod.Absolute)
                        continue;
                    if (stp.ParentLine.ParentFigure.RotationAngle == 0)
                    {
                        pnt1.Y -= stp.ParentLine.LineLocation.Y;
                        pnt2.Y -= stp.ParentLine.LineLocation.Y;
                    }
                }
                lv.Points.Add(pnt1);
                lv.Points.Add(pnt2);
                DrawStepEndCap(lv, stp, pnt1, pnt2, lstDrawenPoints, dir, nStepCount);
            }

            return lstLinesVisual3D;
        }
        /// <summary>
        /// Draws every direction except NegY when the figure measures yaw. It applies no Y shift
        /// and records no points.
        /// </summary>
        List<LinesVisual3D> DrawStepOnlyRef(CStep stp, List<Point3D> lstDrawenPoints, LinesVisual3D? lv, int nStepCount)
        {
            List<LinesVisual3D> lstLinesVisual3D = new List<LinesVisual3D>();
            foreach (enmMeasurementDirection dir in stp.StepAngles.Select(sa => sa.InclinationDirection).Distinct().ToList())
            {
                if (dir != enmMeasurementDirection.NegY || stp.ParentLine.ParentFigure.MeasureYaw == false)
                {
                    Point3D pnt1 = stp.Point1.ToPoint3D(this.dblAssessmentFactor, dir);
                    Point3D pnt2 = stp.Point2.ToPoint3D(this.dblAssessmentFactor, dir);
                    lv.Points.Add(pnt1);
                    lv.Points.Add(pnt2);

                    DrawStepEndCap(lv, stp, pnt1, pnt2, lstDrawenPoints, dir, nStepCount);
                }
            }
            return lstLinesVisual3D;
        }
        /// <summary>
        /// Height of a step tilted by its reference angle, in radians: tan(angle) × StepLength.
        /// Example: 0.001 rad over a length of 100 gives about 0.1. The step must have a StepAngle
        /// for the given direction.
        /// </summary>
        double CalculateReferenceHeight(CStep stpClone, enmMeasurementDirection inclinationDirection)
        {
            double dblH = Math.Tan(stpClone.StepAngles.Find(p => p.InclinationDirection == inclinationDirection).ReferenceAngle) * stpClone.StepLength;
            return dblH;
        }
    }
}
