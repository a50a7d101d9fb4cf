/*
 * A label that draws a thin border around its edge after its normal background, using a border
 * color and dash style that can be set and default to gray dots.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Calsaria.Mts.App
{
	class LabelRep:Label
	{
	    DashStyle dashStyle=DashStyle.Dot;
		Color clrBorderColor=Color.Gray;
		public DashStyle DashStyle
		{
			get
			{
			  return dashStyle;
			}
			set
			{
				dashStyle=value;
			}
		}

		public Color BorderColor
		{
			get
			{ return clrBorderColor; }
			set
			{ clrBorderColor=value; }
		}
		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			 base.OnPaintBackground(pevent);

            Pen p = new Pen(clrBorderColor, 0.25f);
			p.DashStyle=dashStyle;      
			// Width and Height minus one keep the right and bottom lines visible, so a 100×20
			// label draws from 0,0 to 99,19.
			RectangleF r=new Rectangle(0, 0, Width - 1, Height - 1);
            pevent.Graphics.DrawRectangle(p,r.X,r.Y,r.Width,r.Height);
		}
	}
}
