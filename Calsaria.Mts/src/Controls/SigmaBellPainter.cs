using System.Drawing;
using System.Drawing.Drawing2D;

namespace Calsaria.Mts.Controls
{
	/// <summary>
	/// Paints the gradient background of the Mts controls: from the lighter colour at the edges to
	/// the given colour, shaped as a bell curve with focus (0..1, where the peak lies) and scale
	/// (0..1, how strong the peak is).
	/// </summary>
	internal static class SigmaBellPainter
	{
		public static void Paint(Graphics g, Rectangle rect, Color colEdge, Color colCenter, float sngFocus, float sngScale)
		{
			if (rect.Width <= 0 || rect.Height <= 0)
				return;
			using (LinearGradientBrush brush = new LinearGradientBrush(rect, colEdge, colCenter, LinearGradientMode.Vertical))
			{
				brush.SetSigmaBellShape(Clamp(sngFocus), Clamp(sngScale));
				g.FillRectangle(brush, rect);
			}
		}

		private static float Clamp(float f)
		{
			return f < 0 ? 0 : (f > 1 ? 1 : f);
		}
	}
}
