using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace Calsaria.Mts.Measurement
{
    /// <summary>
    /// Shows all figures of a measurement side by side at their locations in one plane, scaled to
    /// fit the control. A left click on a figure focuses it (FocusedFigureChanged). While a
    /// FigureLinkAction is set, dragging the mouse draws a rubber band; the figures inside it are
    /// merged, or merged and linked by a connection measurement, and the action ends.
    /// </summary>
    public class UMeasurementLayout2D : ULayout2D
    {
        private CMeasurement objMeasurement;
        private bool blnCanFocusFigure = true;

        /// <summary>
        /// Whether a click focuses the figure under the cursor
        /// </summary>
        public bool CanFocusFigure
        {
            get { return blnCanFocusFigure; }
            set { blnCanFocusFigure = value; }
        }

        public CMeasurement Measurement
        {
            get { return objMeasurement; }
        }

        public void SetMeasurement(CMeasurement objMeasurement)
        {
            this.objMeasurement = objMeasurement;
            Invalidate();
        }

        protected override void DrawLayout(PaintEventArgs e)
        {
            base.DrawLayout(e);
            DrawAxis(e);
            DrawClientRectangle(e);

            if (objMeasurement == null || objMeasurement.Figures.Count == 0)
                return;

            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            dblScaleFactor = CalculateScaleFactor();
            SetTransformation(e.Graphics);

            foreach (CFigure objFigure in objMeasurement.Figures.ToList())
            {
                using (GraphicsPath gp = objFigure.GetGraphicPath(dblScaleFactor, Margin, CoordinatePlain))
                {
                    if (gp == null)
                        continue;
                    using (Pen pen = new Pen(objFigure.IsFocused ? Color.Orange : Color.Gray, 1F))
                        e.Graphics.DrawPath(pen, gp);
                }
            }
            e.Graphics.ResetTransform();
            DrawRubberRectangle(e.Graphics);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (!blnCanFocusFigure || objMeasurement == null)
                return;
            CFigure objFigure = GetHitTestFigure(e, objMeasurement.Figures);
            if (objFigure != null)
            {
                FocusFigure(objFigure, new CPoint3D(0, 0, 0), e);
                Invalidate();
            }
        }

        /// <summary>
        /// A link action set by the caller (FigureLinkAction) starts the rubber band here
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (figureLinkAction == enmRubberBandAction.None || objMeasurement == null || e.Button != MouseButtons.Left)
                return;
            objRubberBand = new CRubberBand(new List<CFigure>(), new CPoint3D(e.X, e.Y, 0), new CPoint3D(e.X, e.Y, 0), figureLinkAction);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (objRubberBand == null || e.Button != MouseButtons.Left)
                return;
            objRubberBand.EndPoint = new CPoint3D(e.X, e.Y, 0);
            Invalidate();
        }

        /// <summary>
        /// Takes the figures inside the rubber band (FigureLinkChanged), merges them for
        /// MergeFigures and also links them by a connection measurement for MeasurementLink, and
        /// ends the action (FigureLinkingCompleted). AddAssessment lets the user choose the action
        /// (FFigureLinkAction). Merging and linking need two figures at least.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (objRubberBand == null || e.Button != MouseButtons.Left)
                return;
            objRubberBand.EndPoint = new CPoint3D(e.X, e.Y, 0);
            objRubberBand.Figures.AddRange(GetRubberBandFigures());
            OnFigureLinkChanged(this, objRubberBand);

            enmRubberBandAction action = figureLinkAction == enmRubberBandAction.AddAssessment ? FFigureLinkAction.SelectFigureLinkAction(this, objRubberBand) : figureLinkAction;
            if (objRubberBand.Figures.Count > 1 && (action == enmRubberBandAction.MergeFigures || action == enmRubberBandAction.MeasurementLink))
            {
                CFigureMerger objFigureMerger = new CFigureMerger(objMeasurement, objRubberBand.Figures);
                CFigure figComplex = objFigureMerger.MergeFigures();
                // The merge builds the figures anew, so the link ends are taken from the merged figure.
                if (figComplex != null && action == enmRubberBandAction.MeasurementLink)
                    objFigureMerger.AddConnectionMeasurement(GetNearestPoint(figComplex, objRubberBand.StartPoint), GetNearestPoint(figComplex, objRubberBand.EndPoint));
            }
            SetFigureLinkAction(enmRubberBandAction.None);
            Invalidate();
        }

        /// <summary>
        /// Figures whose path touches the rubber band, tested as GetHitTestFigure tests a click
        /// </summary>
        private List<CFigure> GetRubberBandFigures()
        {
            Rectangle rect = GetNormalizedRectangle(objRubberBand.StartPoint.ToPoint(), objRubberBand.EndPoint.ToPoint());
            RectangleF rectBand = new RectangleF(rect.X, fltControlHeight - rect.Bottom, rect.Width, rect.Height);
            return objMeasurement.Figures.FindAll(f =>
            {
                using (GraphicsPath gp = f.GetGraphicPath(dblScaleFactor, Margin, CoordinatePlain))
                using (Region rg = new Region(gp))
                    return rg.IsVisible(rectBand);
            });
        }

        /// <summary>
        /// The point of the figure nearest to a mouse position, the figure placed as drawn
        /// </summary>
        private CPoint3DEx GetNearestPoint(CFigure objFigure, CPoint3D ptMouse)
        {
            return objFigure.GetAllPoints().OrderBy(pt =>
            {
                PointF ptf = pt.ToPointF(CoordinatePlain);
                return Math.Pow(ptf.X * dblScaleFactor + Margin.Left - ptMouse.X, 2) + Math.Pow(fltControlHeight - ptf.Y * dblScaleFactor + Margin.Top - ptMouse.Y, 2);
            }).First();
        }

        /// <summary>
        /// Scale (pixels per metre) at which the farthest figure corner still fits
        /// </summary>
        private double CalculateScaleFactor()
        {
            double dblMaxH = 0, dblMaxV = 0;
            foreach (CFigure objFigure in objMeasurement.Figures)
            {
                double dblH, dblV;
                switch (CoordinatePlain)
                {
                    case enmCoordinatePlain.XZ:
                        dblH = objFigure.ObjectLocation.X + objFigure.ObjectSize.Length;
                        dblV = objFigure.ObjectLocation.Z + objFigure.ObjectSize.Height;
                        break;
                    case enmCoordinatePlain.YZ:
                        dblH = objFigure.ObjectLocation.Y + objFigure.ObjectSize.Width;
                        dblV = objFigure.ObjectLocation.Z + objFigure.ObjectSize.Height;
                        break;
                    default:
                        dblH = objFigure.ObjectLocation.X + objFigure.ObjectSize.Length;
                        dblV = objFigure.ObjectLocation.Y + objFigure.ObjectSize.Width;
                        break;
                }
                if (!double.IsInfinity(dblH)) dblMaxH = Math.Max(dblMaxH, dblH);
                if (!double.IsInfinity(dblV)) dblMaxV = Math.Max(dblMaxV, dblV);
            }
            double dblScaleH = dblMaxH > 0 ? fltControlWidth / dblMaxH : double.MaxValue;
            double dblScaleV = dblMaxV > 0 ? fltControlHeight / dblMaxV : double.MaxValue;
            double dblScale = Math.Min(dblScaleH, dblScaleV);
            return dblScale == double.MaxValue || dblScale <= 0 ? 1 : dblScale;
        }

        /// <summary>
        /// Flips the Y axis as the hit tests do (GetHitTestFigure looks for a click at e.Y on the
        /// figure path at fltControlHeight - e.Y), so a figure is drawn where a click finds it
        /// </summary>
        private void SetTransformation(Graphics g)
        {
            g.Transform = new Matrix(1, 0, 0, -1, 0, fltControlHeight);
            fltTransformOffsetX = g.Transform.OffsetX;
            fltTransformOffsetY = g.Transform.OffsetY;
        }
    }
}
