/*
 * Draws the outline of the jig for one measurement step onto a GDI+ Graphics, in the layout's
 * coordinate plane, scale and margin. DrawJig keeps only one step per figure: the next step while
 * measuring, the first step otherwise. It then dispatches on the figure's JigType to a triangle,
 * measuring-beam or table drawing. Each shape is outlined in dark grey and filled with a
 * translucent colour. Two private helpers match reference and parallel steps by exact X
 * coordinates, following the triangle jig type.
 */
using System.Linq;
using System.Drawing;

namespace Calsaria.Mts.Measurement
{
    /// <summary>
    /// Holds the layout and the Graphics target passed in at construction; every drawing call goes
    /// through both.
    /// </summary>
    public class CJigDrawer
    {
        #region GLOBAL VARIABLES
        private UFigureLayout2D objFigureLayout;
        private Graphics g;
        #endregion

        #region CONSTRUCTOR
        public CJigDrawer(UFigureLayout2D objFigureLayout,
            Graphics g)
        {
            this.objFigureLayout = objFigureLayout;
            this.g = g;
        }
        #endregion

        #region DRAW
        public void DrawJig(CStep stp)
        {

            // Non-guide-way figures without a jig are skipped. A guide way whose JigType is None
            // passes this test but matches no case below.
            if ((objFigureLayout.Figure.FigureType != enmFigureType.GuideWay && objFigureLayout.Figure.JigType == enmJigType.None) ||
                (objFigureLayout.Figure.IsMeasuring == true && stp.IsNextStep == false) ||
                (objFigureLayout.Figure.IsMeasuring == false && stp.IsFirstStep == false))
            {
                return;
            }

            switch (objFigureLayout.Figure.JigType)
            {
                case enmJigType.JigTriangleRefLeft:
                case enmJigType.JigTriangleRefRight:
                case enmJigType.JigTriangleRefCenter:
                    DrawTriangleJig(stp);
                    break;
                case enmJigType.MeasuringBeam:
                case enmJigType.JigAngularDevice:
                    DrawMeasuringBeam(stp);
                    break;
                case enmJigType.Table:
                    DrawTable(stp);
                    break;
                default:
                    break;
            }
        }

        private void DrawTriangleJig(CStep objStep)
        {
            // Die Steps, die die Orientierung der Dreiecksmarken festlegen, bekommen ein Parent, wird als clone erstellt, ohne Parent.
            // Funktioniert im Prinzip nur bei der Führung.
            CStep stpRef = objStep.ParentLine.LineType == enmLineType.ReferenceLine ? (CStep)objStep.Clone() :
                           (objStep.ParentLine.ParentFigure.GetReferenceStep(objStep) != null ? (CStep)objStep.ParentLine.ParentFigure.GetReferenceStep(objStep).Clone() : null);

            // Reference and multi-axis steps are cloned, either from the step itself or from the
            // figure's lookup; the triangle needs both.
            CStep stpPar = objStep.ParentLine.LineType == enmLineType.MultiAxisStepLine ? (CStep)objStep.Clone() :
                           (objStep.ParentLine.ParentFigure.GetMultiAxisStep(objStep) != null ? (CStep)objStep.ParentLine.ParentFigure.GetMultiAxisStep(objStep).Clone() : null);

            if (stpPar == null || stpRef == null)
            {
                return;
            }

            // nur der tiefer liegende Punkt ist relevant
            CPoint3DEx pt1 = new CPoint3DEx(0, 0, 0);
            // The third vertex is the parallel step's end that does not share the reference step's
            // Y.
            pt1 = (stpRef.StepLocation.Y == stpPar.Point1.Y) ? stpPar.Point2 : stpPar.Point1;

            // The triangle corners are scaled directly, without the object-location offset the
            // beam and table add.
            PointF absPt1 = stpRef.Point1.ToScaledPoint(objFigureLayout.CoordinatePlain, objFigureLayout.ScaleFactor, objFigureLayout.Margin);
            PointF absPt2 = stpRef.Point2.ToScaledPoint(objFigureLayout.CoordinatePlain, objFigureLayout.ScaleFactor, objFigureLayout.Margin);
            PointF absPt3 = pt1.ToScaledPoint(objFigureLayout.CoordinatePlain, objFigureLayout.ScaleFactor, objFigureLayout.Margin);

            Brush fillBrushOn = new SolidBrush(Color.FromArgb(50, Color.DarkGray));
            g.DrawPolygon(Pens.DarkGray, new PointF[] { absPt1, absPt2, absPt3 });
            g.FillPolygon(fillBrushOn, new PointF[] { absPt1, absPt2, absPt3 });
        }

        private void DrawMeasuringBeam(CStep stp)
        {
            if (stp.ParentLine.LineType != enmLineType.MultiAxisStepLine)
            {
                return;
            }

            // Die Steps, die die Messbalken für die Führung erzeugen, bekommen ein Parent, im Prinzip müsste das nicht sein, wichtig sind nur ein Referenz und ein paralleler Step.
            // Fallback hinzugefügt, wird als Clone erstellt, ohne Parent. 
            CStep stpRef = (stp.ParentLine.LineType == enmLineType.ReferenceLine || stp.ParentLine.LineType == enmLineType.SecondLine) ? stp : objFigureLayout.Figure.GetReferenceStep(stp);
            // The guard above lets only multi-axis steps through, so stpPar and stpDraw are both
            // stp here.
            CStep stpPar = stp.ParentLine.LineType == enmLineType.MultiAxisStepLine ? stp : objFigureLayout.Figure.GetMultiAxisStep(stp);
            CStep stpDraw = stp.ParentLine.LineType == enmLineType.MultiAxisStepLine ? stpPar : stpRef;

            // Figure location, plus the parent's location for a child figure, makes the end points
            // absolute before scaling.
            PointF absPt1 = ((CPoint3D)stpDraw.Point1).ToAbsolute(objFigureLayout.Figure.ObjectLocation.AddPoint(objFigureLayout.Figure.IsChildFigure ? objFigureLayout.Figure.ParentFigure.ObjectLocation : new CPoint3DEx(0, 0, 0)))
                .ToScaledPoint(objFigureLayout.CoordinatePlain, objFigureLayout.ScaleFactor, objFigureLayout.Margin);

            PointF absPt2 = ((CPoint3D)stpDraw.Point2).ToAbsolute(objFigureLayout.Figure.ObjectLocation.AddPoint(objFigureLayout.Figure.IsChildFigure ? objFigureLayout.Figure.ParentFigure.ObjectLocation : new CPoint3DEx(0, 0, 0)))
                .ToScaledPoint(objFigureLayout.CoordinatePlain, objFigureLayout.ScaleFactor, objFigureLayout.Margin);

            // The segment is widened 10 px to each side into a quad. Example: a vertical segment
            // (100,50)–(100,200) gives corners (90,50), (90,200), (110,200), (110,50).
            PointF absPt3 = absPt2;
            PointF absPt4 = absPt1;

            // Y and Z devices widen along X; all other directions widen along Y.
            if (stp.DeviceDirection.IsY() || stp.DeviceDirection.IsZ())
            {
                absPt1.X -= 10;
                absPt2.X -= 10;
                absPt3.X += 10;
                absPt4.X += 10;
            }
            else
            {
                absPt1.Y -= 10;
                absPt2.Y -= 10;
                absPt3.Y += 10;
                absPt4.Y += 10;
            }

            Brush fillBrushOn = new SolidBrush(Color.FromArgb(50, Color.DarkGray));
            g.DrawPolygon(Pens.DarkGray, new PointF[] { absPt1, absPt2, absPt3, absPt4 });
            g.FillPolygon(fillBrushOn, new PointF[] { absPt1, absPt2, absPt3, absPt4 });
        }

        private void DrawTable(CStep stp)
        {
            // Only pitch and multi-axis steps get a table.
            if (!((stp.ParentLine.LineType == enmLineType.PitchLine) || (stp.ParentLine.LineType == enmLineType.MultiAxisStepLine)))
            {
                return;
            }

            // Non-child figures offset by the figure bounds' X instead of a parent location.
            PointF absPtCenter = ((CPoint3D)stp.Point1).ToAbsolute(objFigureLayout.Figure.ObjectLocation.AddPoint(objFigureLayout.Figure.IsChildFigure ? objFigureLayout.Figure.ParentFigure.ObjectLocation : new CPoint3D(objFigureLayout.Figure.FigureBounds.Location.X, 0, 0)))
                .ToScaledPoint(objFigureLayout.CoordinatePlain, objFigureLayout.ScaleFactor, objFigureLayout.Margin);
            float rectX = absPtCenter.X;
            float rectY = absPtCenter.Y;
            // Example: StepDistanceX 100 and scale 0.5 give a 75 px wide table; the height is one
            // scaled StepDistanceY.
            float rectW = (float)(objFigureLayout.Figure.StepDistanceX * 1.5 * objFigureLayout.ScaleFactor);
            float rectH = (float)(objFigureLayout.Figure.StepDistanceY * objFigureLayout.ScaleFactor);
            
            rectX += 0;

            switch (stp.ParentLine.LineType)
            {
                case enmLineType.MultiAxisStepLine:
                    rectX += 0;
                    break;
                case enmLineType.PitchLine:
                    rectY -= 0;
                    // Unless the piece moves, the table shifts left by two scaled step distances;
                    // pitch-and-roll figures then shift right by their scaled Minimum.
                    rectX -= objFigureLayout.Figure.MovingToolOrPiece == enmMovingToolOrPiece.MovingPiece ? 0 : (float)(objFigureLayout.Figure.StepDistanceX * 2 * objFigureLayout.ScaleFactor);
                    rectX += objFigureLayout.Figure.FigureType == enmFigureType.PitchAndRoll ? (float)((objFigureLayout.Figure as CFigPitchAndRoll).Minimum * objFigureLayout.ScaleFactor) : 0;
                    break;
                case enmLineType.ReferenceLine:
                case enmLineType.RollLine:
                case enmLineType.SecondLine:
                case enmLineType.Shape:
                case enmLineType.Test:
                case enmLineType.ThirdLine:
                case enmLineType.ThreeAxisStepLine:
                default:
                    break;
            }

            Brush brush2 = new SolidBrush(Color.FromArgb(50, Color.LightGray));
            g.FillRectangle(brush2, rectX, rectY, rectW, rectH);
            g.DrawRectangle(new Pen(Brushes.DarkGray, 3f), rectX, rectY, rectW, rectH);

            Brush aX = new SolidBrush(Color.FromArgb(95, Color.Yellow));
            // A yellow circle of diameter 0.3 × width is centred on the rectangle's top-left
            // corner. Example: width 75 gives a 22.5 px circle starting 11.25 px left of and above
            // the corner.
            g.FillEllipse(aX, rectX - rectW * 0.15f, rectY - rectW * 0.15f, rectW * 0.3f, rectW * 0.3f);
            g.DrawEllipse(Pens.Black, rectX - rectW * 0.15f, rectY - rectW * 0.15f, rectW * 0.3f, rectW * 0.3f);
        }
        #endregion

        #region functions used to determine which jig should be drawn
        /// <summary>
        /// Returns null for jig types other than the three triangle types, or when no step matches.
        /// Left takes the last step whose end X equals either parallel end; centre takes the first
        /// step whose span (start, end] contains the parallel start; right takes the last step
        /// ending at the parallel start.
        /// </summary>
        private CStep GetReferenceStep(CStep stpParallel, CLine lnReference)
        {
            CStep stpRef = null;

            switch (objFigureLayout.Figure.JigType)
            {
                case enmJigType.JigTriangleRefLeft:
                    stpRef = lnReference.Steps.LastOrDefault(s => stpParallel.Point1.X == s.Point2.X || stpParallel.Point2.X == s.Point2.X);
                    break;
                case enmJigType.JigTriangleRefCenter:
                    stpRef = lnReference.Steps.FirstOrDefault(s => s.Point1.X < stpParallel.Point1.X && s.Point2.X >= stpParallel.Point1.X);
                    break;
                case enmJigType.JigTriangleRefRight:
                    stpRef = lnReference.Steps.LastOrDefault(s => s.Point2.X == stpParallel.Point1.X);
                    break;
            }

            return stpRef;
        }

        /// <summary>
        /// Centre takes the last step that starts in [ref start, ref end) or ends in (ref start,
        /// ref end]. Left and right match ends by exact X equality, and other jig types return
        /// null.
        /// </summary>
        private CStep GetParallelStep(CStep stpReference, CLine lnParallel)
        {
            CStep stpPar = null;

            switch (objFigureLayout.Figure.JigType)
            {
                case enmJigType.JigTriangleRefLeft:
                    stpPar = lnParallel.Steps.LastOrDefault(s => s.Point1.X == stpReference.Point1.X || s.Point2.X == stpReference.Point1.X);
                    break;
                case enmJigType.JigTriangleRefCenter:
                    stpPar = lnParallel.Steps.LastOrDefault(s => (s.Point1.X >= stpReference.Point1.X && s.Point1.X < stpReference.Point2.X) ||
                                                                 (s.Point2.X > stpReference.Point1.X && s.Point2.X <= stpReference.Point2.X));
                    break;
                case enmJigType.JigTriangleRefRight:
                    stpPar = lnParallel.Steps.LastOrDefault(s => s.Point1.X == stpReference.Point1.X || s.Point1.X == stpReference.Point2.X);
                    break;
            }

            return stpPar;
        }
        #endregion

        #region Functions

        #region paint
        /// <summary>
        /// Releases nothing, and does not dispose g.
        /// </summary>
        public void Dispose()
        {
        }
        #endregion

        #endregion
    }

}
