/*
 * Shows a placeholder picture for a measurement graphic in the report designer: an example result
 * image is the zoomed background, turned to match the orientation. The Load handler and the
 * Orientation setter build that image the same way, from a fresh clone of the resource that is
 * rotated by 270 degrees when vertical. As a result the picture matches the orientation whether it
 * was set before or after loading. Text, colours, fonts and page-number properties are hidden from
 * the property grid; Orientation and CameraView stay visible.
 */
using System;
using System.ComponentModel;
using System.Drawing;

using System.Windows.Forms;

using Calsaria.Mts.Measurement;

namespace Calsaria.Mts.App
{
    public partial class UReportMeasurementGraphic : UReportControl
    {
        #region  Variablendeklaration

        #endregion

        #region  Grunddeklaration   

        public UReportMeasurementGraphic()
        {
            // InitializeComponent must run first, because it sets the size and hooks the Load
            // handler that sets the first background image.
            InitializeComponent();
            this.ElementType = enmReportElementType.MeasurementGraphics;
			// Zoom scales the image to fit while keeping its aspect ratio, so a rotated picture
			// still fits inside the control.
			this.BackgroundImageLayout = ImageLayout.Zoom;

			// Double buffering, repaint on resize and painting only in WM_PAINT together keep the
			// zoomed background from flickering while the element is resized.
			this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			this.SetStyle(ControlStyles.ResizeRedraw, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
		}


		#endregion


		#region  Eigenschaftendeklaration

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
		public override enmModuleType ModuleType
		{
			get { return re.ModuleType; }
			set { re.ModuleType = value; }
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
		public override Font Font
		{
			get { return base.Font; }
			set { base.Font = value; }
		}

		[System.ComponentModel.Browsable(false)]
		public override Color ForeColor
		{
			get { return base.ForeColor; }
			set { base.ForeColor = value; }
		}

		[System.ComponentModel.Browsable(false)]
		public override Color BackColor
		{
			get { return base.BackColor; }
			set { base.BackColor = value; }
		}

		[System.ComponentModel.Browsable(false)]
		public override Image Image
		{
			get	{ return base.Image; }
			set	{ base.Image = value; }
		}

		[System.ComponentModel.Browsable(false)]
		public override ContentAlignment Alignment
		{
			get { return base.Alignment; }
			set { base.Alignment = value; }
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
			set	{ base.IsImageVisible = value; }
		}

		[System.ComponentModel.Browsable(false)]
		public override bool CanGrow
		{
			get { return base.CanGrow; }
			set { base.CanGrow = value; }
		}

		[System.ComponentModel.Browsable(true)]
		public override Orientation Orientation
		{
			get { return base.Orientation; }
			set
			{
				base.Orientation = value;

				// The rotation acts on a clone, so each change starts from the unturned picture,
				// and switching back to horizontal gives an unrotated copy.
				Image i = (Image)Properties.Resources.img_measurement_result_example.Clone();

				if(this.Orientation == Orientation.Vertical)
					i.RotateFlip(RotateFlipType.Rotate270FlipNone);

				this.BackgroundImage = i;
			}
		}

		[System.ComponentModel.Browsable(true)]
		public override enmCameraView CameraView
		{
			get { return base.CameraView; }
			set { base.CameraView = value; }
		}

		/// <summary>
		/// Text is hidden from the grid but keeps its order, category and display-name attributes.
		/// </summary>
		[
			Browsable(false),
			PropertyOrderAttribute(4),
			LocalizedCategory("txt_content", enmPropertyCtgOrder.BEFORE_EQUIPMENT), 
			LocalizedDisplayName("txt_text")
		]
		public override string Text
		{
			get { return base.Text; }
			set { base.Text = value; }
		}
        #endregion

        #region  Member


        #endregion


        #region  Eventhandler

		private void UReportMeasurementGraphic_Load(object sender, EventArgs e)
		{
			// Uses the same steps as the Orientation setter; both must stay alike so the picture
			// shown after loading matches the one shown after a later change.
			Image img = (Image)Properties.Resources.img_measurement_result_example.Clone();

			if(this.Orientation == Orientation.Vertical)
				img.RotateFlip(RotateFlipType.Rotate270FlipNone);

			this.BackgroundImage = img;

		}

        #endregion

    }
}
