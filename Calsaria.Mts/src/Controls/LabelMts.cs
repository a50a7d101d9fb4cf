/*
 * Label whose background is a vertical bell-shaped gradient from white to BackColor, painted by
 * SigmaBellPainter; each shape setter invalidates the label, so a change shows at once.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Calsaria.Mts.Controls
{
	/// <summary>A label with a bell-shaped gradient background from white to BackColor.</summary>
	public class LabelMts : Label
	{
		private float sngSigmaBellShapeFocus = 0.5F;
		private float sngSigmaBellShapeScale = 0.5F;

		[DefaultValue(0.5F)]
		public float SigmaBellShapeFocus
		{
			get { return sngSigmaBellShapeFocus; }
			set { sngSigmaBellShapeFocus = value; Invalidate(); }
		}

		[DefaultValue(0.5F)]
		public float SigmaBellShapeScale
		{
			get { return sngSigmaBellShapeScale; }
			set { sngSigmaBellShapeScale = value; Invalidate(); }
		}

		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			// Replaces the plain background fill; out-of-range focus or scale values are clamped
			// to 0..1 by the painter.
			SigmaBellPainter.Paint(pevent.Graphics, ClientRectangle, System.Drawing.Color.White, BackColor, sngSigmaBellShapeFocus, sngSigmaBellShapeScale);
		}
	}
}
