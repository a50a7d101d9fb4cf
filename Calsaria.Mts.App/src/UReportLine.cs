/*
 * Draws a straight line as a report element. Every inherited property that has no meaning for a
 * line is hidden from the property grid, leaving Thickness, Orientation and ForeColor visible.
 * Setting Thickness or Orientation invalidates the control, and the next paint draws the line
 * through the centre of the client area in the fore colour.
 */
using System.ComponentModel;
using Calsaria.Mts;
using System.Drawing;
using System.Windows.Forms;

namespace Calsaria.Mts.App
{
	class UReportLine : UReportControl
	{
		#region public Properties
		/// <summary>
		/// Unlike the other overrides here, ModuleType goes through re rather than the base
		/// property.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public override enmModuleType ModuleType
		{
			get { return re.ModuleType; }
			set { re.ModuleType = value; }
		}

		/// <summary>
		/// Browsable(false) only takes these members out of the designer property grid; code can
		/// still set them, and each passes straight through to the base class.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public override bool IsPageNumberAutomatic
		{
			get { return base.IsPageNumberAutomatic; }
			set { base.IsPageNumberAutomatic = value; }
		}

		[System.ComponentModel.Browsable(false)]
		public override int CurrentPage
		{
			get { return base.CurrentPage; }
			set { base.CurrentPage = value; }
		}

		[System.ComponentModel.Browsable(false)]
		public override int LastPage
		{
			get { return base.LastPage; }
			set { base.LastPage = value; }
		}

		[System.ComponentModel.Browsable(false)]
		public override bool IsTextVisible
		{
			get { return base.IsTextVisible; }
			set { base.IsTextVisible = value; }
		}

		[System.ComponentModel.Browsable(false)]
		public override bool IsImageVisible
		{
			get { return base.IsImageVisible; }
			set { base.IsImageVisible = value; }
		}

		[System.ComponentModel.Browsable(false)]
		public override enmReportTextContentType TextContentType
		{
			get { return base.TextContentType; }
			set { base.TextContentType = value; }
		}

		[System.ComponentModel.Browsable(false)]
		public override enmReportPredefinedValue TextPredefinedValue
		{
			get { return base.TextPredefinedValue; }
			set { base.TextPredefinedValue = value; }
		}

		[System.ComponentModel.Browsable(false)]
		public override Image Image
		{
			get { return base.Image; }
			set { base.Image = value; }
		}

		[System.ComponentModel.Browsable(false)]
		public override string Text
		{
			get { return base.Text; }
			set { base.Text = value; }
		}

		[System.ComponentModel.Browsable(false)]
		public override bool CanGrow
		{
			get { return base.CanGrow; }
			set { base.CanGrow = value; }
		}

		[System.ComponentModel.Browsable(false)]
		public override Color BackColor
		{
			get { return base.BackColor; }
			set { base.BackColor = value; }
		}

		[System.ComponentModel.Browsable(false)]
		public override Font Font
		{
			get { return base.Font; }
			set { base.Font = value; }
		}

		[System.ComponentModel.Browsable(false)]
		public override ContentAlignment Alignment
		{
			get { return base.Alignment; }
			set { base.Alignment = value; }
		}

		/// <summary>
		/// Thickness is a byte, so pen widths run from 0 to 255 pixels; Invalidate repaints so the
		/// new width shows at once.
		/// </summary>
		[System.ComponentModel.Browsable(true)]
		public override byte Thickness
		{
			get { return base.Thickness; }
			set
			{
				base.Thickness = value;
				Invalidate();
			}
		}

		/// <summary>
		/// A new orientation moves the line between the horizontal and vertical centre, so the
		/// control must repaint.
		/// </summary>
		[System.ComponentModel.Browsable(true)]
		public override Orientation Orientation
		{
			get { return base.Orientation; }
			set
			{
				base.Orientation = value;
				Invalidate();
			}
		}

		[System.ComponentModel.Browsable(true)]
		public override Color ForeColor
		{
			get { return base.ForeColor; }
			set { base.ForeColor = value; }
		}
		#endregion

		#region constructor
		public UReportLine()
		{
			this.ElementType = enmReportElementType.Line;
		}
		#endregion

		#region public Methods
		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			// The base background is painted first so the line is drawn on top of it.
			base.OnPaintBackground(pevent);

			Pen p = new Pen(this.ForeColor, (float)this.Thickness);

			// Integer division centres the line: with Height 9 a horizontal line runs at y 4 from
			// x 0 to Width, and with Width 10 a vertical line runs at x 5 from top to bottom.
			if (this.Orientation == Orientation.Horizontal)
			{
				pevent.Graphics.DrawLine(p, new Point(0, this.Height / 2), new Point(this.Width, this.Height / 2));
			}
			else
			{
				pevent.Graphics.DrawLine(p, new Point(this.Width / 2, 0), new Point(this.Width / 2, this.Height));
			}
		}
		#endregion
	}
}
