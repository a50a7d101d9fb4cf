/*
 * Panel painted with a vertical bell-shaped gradient from HeaderBackColor to BackColor, with its
 * Text written at the top left in HeaderForeColor. Each colour and shape setter invalidates the
 * panel, so changes appear without a further call.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Calsaria.Mts.Controls
{
	/// <summary>
	/// A panel with a bell-shaped gradient background from HeaderBackColor to BackColor; its Text,
	/// if any, is written at the top in HeaderForeColor.
	/// </summary>
	public class PanelMts : Panel
	{
		private float sngSigmaBellShapeFocus = 0.5F;
		private float sngSigmaBellShapeScale = 0.5F;
		private Color colHeaderBackColor = Color.White;
		private Color colHeaderForeColor = Color.Black;

		public PanelMts()
		{
			DoubleBuffered = true;
			// Repaints the whole panel on resize, because the gradient spans the full client area.
			ResizeRedraw = true;
		}

		public Color HeaderBackColor
		{
			get { return colHeaderBackColor; }
			set { colHeaderBackColor = value; Invalidate(); }
		}

		public Color HeaderForeColor
		{
			get { return colHeaderForeColor; }
			set { colHeaderForeColor = value; Invalidate(); }
		}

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

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			SigmaBellPainter.Paint(e.Graphics, ClientRectangle, colHeaderBackColor, BackColor, sngSigmaBellShapeFocus, sngSigmaBellShapeScale);
			// The header text is drawn over the gradient at point 2,2, and only when Text is not
			// empty.
			if (!string.IsNullOrEmpty(Text))
				TextRenderer.DrawText(e.Graphics, Text, Font, new Point(2, 2), colHeaderForeColor);
		}
	}
}
