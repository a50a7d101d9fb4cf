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
    /// fit the control. A left click on a figure focuses it (FocusedFigureChanged).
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
        /// Flips the Y axis so that larger values are drawn higher, inside the margins
        /// </summary>
        private void SetTransformation(Graphics g)
        {
            RectangleF rtDest = new RectangleF(Margin.Left, Margin.Top, ClientRectangle.Width - Margin.Left - Margin.Right, ClientRectangle.Height - Margin.Top - Margin.Bottom);
            if (rtDest.Width <= 0 || rtDest.Height <= 0)
                return;
            PointF[] ptsSrc = new PointF[] {
                new PointF(Margin.Left, ClientRectangle.Height - Margin.Bottom),
                new PointF(ClientRectangle.Width - Margin.Right, ClientRectangle.Height - Margin.Bottom),
                new PointF(Margin.Left, Margin.Top) };
            g.Transform = new Matrix(rtDest, ptsSrc);
            fltTransformOffsetX = g.Transform.OffsetX;
            fltTransformOffsetY = g.Transform.OffsetY;
        }
    }
}
