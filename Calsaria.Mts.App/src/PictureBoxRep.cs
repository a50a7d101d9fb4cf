/*
 * A picture box that draws a thin border, gray dotted by default, before its base painting, so the
 * image is drawn over the border where they overlap.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Calsaria.Mts.App
{
	class PictureBoxRep:PictureBox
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
		protected override void OnPaint(PaintEventArgs pe)
		{
			Pen p = new Pen(clrBorderColor, 0.25f);
			p.DashStyle=dashStyle; 
     
			// The minus one keeps the right and bottom border lines inside the control.
			Rectangle r=new Rectangle(0, 0, Width - 1, Height- 1);

			pe.Graphics.DrawRectangle(p,r);
			base.OnPaint(pe);
		}
	}
}
