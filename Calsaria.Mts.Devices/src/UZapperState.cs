/*
 * Displays the zapper state as a labelled bar with a gradient background and a round indicator at
 * its right end, green while the zapper is pressed and red otherwise. All drawing happens in
 * OnPaintBackground, and OnPaint is left empty so the Label base draws nothing over it. The
 * gradient brush keeps the size and colour it was created with, so resizing or changing BackColor
 * rebuilds it.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Calsaria.Mts.Devices
{
    public class UZapperState : Label
    {
        private LinearGradientBrush objBackgroundBrush;
        private bool blnIsZapperPressed;
        private StringFormat objStringFormat = new StringFormat();

        public UZapperState()
        {
            CreateBackgroundBrush();
            objStringFormat.Alignment = StringAlignment.Near;
            objStringFormat.LineAlignment = StringAlignment.Center;
            Height = 30;
        }

        public void SetZapperState(bool blnZapperState)
        {
            // Only the flag changes here; Invalidate makes the next paint show the new colour.
            blnIsZapperPressed = blnZapperState;
            Invalidate();
        }

        private void CreateBackgroundBrush()
        {
            objBackgroundBrush = new LinearGradientBrush(
                ClientRectangle, BackColor, ControlPaint.LightLight(BackColor),
                LinearGradientMode.Vertical);
            // Bell-shaped blend that peaks at 30% of the height with 80% of the light colour,
            // giving a highlight near the top.
            objBackgroundBrush.SetSigmaBellShape(0.3f, 0.8f);
        }

        protected override void OnPaint( PaintEventArgs e)
        {
        }
        protected override void OnPaintBackground( PaintEventArgs pevent)
        {
            pevent.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            pevent.Graphics.FillRectangle(objBackgroundBrush, ClientRectangle);
            pevent.Graphics.DrawString(Text, Font, new SolidBrush(ForeColor), ClientRectangle, objStringFormat);
            GraphicsPath objPath = new GraphicsPath();
            // With Height 30 and Width 209 the circle starts at x = 189, is 20 across and sits 5
            // below the top, so it ends at the right edge.
            objPath.AddEllipse(new RectangleF(new PointF(ClientRectangle.Width - ClientRectangle.Height + 10, 5),
                new SizeF(ClientRectangle.Height - 10, ClientRectangle.Height - 10)));
            PathGradientBrush objEllipseBrush = new PathGradientBrush(objPath);
            objEllipseBrush.CenterColor = ControlPaint.LightLight(blnIsZapperPressed ? Color.Green : Color.Red);
            objEllipseBrush.SurroundColors = new Color[] { blnIsZapperPressed ? Color.Green : Color.Red };
            pevent.Graphics.FillPath(objEllipseBrush, objPath);
            objPath.Dispose();
            objPath = null;
            objEllipseBrush.Dispose();
            objEllipseBrush = null;
        }

        protected override void OnBackColorChanged(System.EventArgs e)
        {
            CreateBackgroundBrush();
            base.OnBackColorChanged(e); // Refresh display
        }

        protected override void OnResize(System.EventArgs e)
        {
            CreateBackgroundBrush();
            base.OnResize(e);
        }
    }
}
