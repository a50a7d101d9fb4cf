/*
 * Renders a measurement-settings table for a report: a header label, a figure-group label and a
 * three-column grid of icon, setting name and value. SetChildControlStyle sizes the labels,
 * columns and rows from the measured height of the header text and then refills the grid with
 * example rows. It runs on Load and whenever Font is set. Mouse and key events from the inner
 * labels and grid are passed on to the control's own handlers, so they reach whatever listens to
 * the report element.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using System.Windows.Forms;

namespace Calsaria.Mts.App
{

    public partial class UReportMeasurementSettings : UReportControl
    {
        #region  Variablendeklaration

        #endregion

        #region  Grunddeklaration

        public UReportMeasurementSettings()
        {
			InitializeComponent();

			// The element may only be placed in the page body section, and the header text comes
			// from Translation rather than the designer default.
			this.ElementType = enmReportElementType.MeasurementSettings;
			this.lblHeader.Text = Translation.txt_measurement_settings;
			lstAllowedReportSections = new List<enmReportSection>() { enmReportSection.PageBody };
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
			get { return base.Image; }
			set { base.Image = value; }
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
			set { base.IsImageVisible = value; }
		}

		[System.ComponentModel.Browsable(false)]
		public override string Text
		{
			get { return base.Text; }
			set { base.Text = value; }
		}

		[System.ComponentModel.Browsable(true)]
		public override bool CanGrow
		{
			get { return base.CanGrow; }
			set { base.CanGrow = value; }
		}
       
        /// <summary>
        /// Font stays visible in the grid because setting it recomputes every child size and font
        /// through SetChildControlStyle.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        public override Font Font
        {
            get { return base.Font; }
            set
            {
                base.Font = value;
				SetChildControlStyle();
            }
        }


		#endregion


		#region  Member

		/// <summary>
		/// Rows.Clear comes first, so repeated calls never stack duplicate sample rows; each row
		/// gets an icon, a translated name and the fixed value 125 mm.
		/// </summary>
		private void ShowTestData()
		{
			this.grdMeasurementSettings.Rows.Clear();

			int rowMeasurementCountX = this.grdMeasurementSettings.Rows.Add();
			this.grdMeasurementSettings.Rows[rowMeasurementCountX].Cells[this.colSettingImage.Index].Value = Calsaria.Mts.App.Properties.Resources.img_step_count_x_40x32;
			this.grdMeasurementSettings.Rows[rowMeasurementCountX].Cells[this.colSettingName.Index].Value = Translation.txt_step_count_x;
			this.grdMeasurementSettings.Rows[rowMeasurementCountX].Cells[this.colSettingValue.Index].Value = "125 mm";

			int rowMeasurementCountY = this.grdMeasurementSettings.Rows.Add();
			this.grdMeasurementSettings.Rows[rowMeasurementCountY].Cells[this.colSettingImage.Index].Value = Calsaria.Mts.App.Properties.Resources.img_step_count_y_40x32;
			this.grdMeasurementSettings.Rows[rowMeasurementCountY].Cells[this.colSettingName.Index].Value = Translation.txt_step_count_y;
			this.grdMeasurementSettings.Rows[rowMeasurementCountY].Cells[this.colSettingValue.Index].Value = "125 mm";
		}

		private void SetChildControlStyle()
		{
			/*The grdMeasurementSettings contail three colmns : img, caption, value*/

			/*The hight of lblHeader and lblFigureGroupHeader calculated to
			 * suit 3 line text and use: Grapics.MessureString()
			 * */

			Graphics gr = this.lblHeader.CreateGraphics();
			// The text is measured in the parameterless GetScaledFont, while the header then gets
			// GetScaledFont(true); this measured height drives every size set below.
			SizeF sizeStringInPixels = gr.MeasureString(this.lblHeader.Text, this.GetScaledFont());

			this.lblHeader.Font = this.GetScaledFont(true);
			this.lblFigureGroupHeader.Font = this.GetScaledFont();
			// Both labels get three times the measured line height: a text 16 pixels high gives
			// labels 48 pixels tall, with Convert.ToInt32 rounding the float to the nearest
			// integer.
			this.lblHeader.Height = Convert.ToInt32(sizeStringInPixels.Height * 3);
			this.lblFigureGroupHeader.Height = Convert.ToInt32(sizeStringInPixels.Height * 3);

			// Both column widths use RowTemplate.Height before it is changed below, so they follow
			// the row height from the previous call (or the designer default the first time): a
			// 24-pixel row gives an image column 36 and a value column 72 wide.
			this.colSettingImage.Width = Convert.ToInt32(this.grdMeasurementSettings.RowTemplate.Height * 1.5);

			this.colSettingName.DefaultCellStyle.Font = GetScaledFont();

			this.colSettingValue.Width = Convert.ToInt32(this.grdMeasurementSettings.RowTemplate.Height * 3);
			this.colSettingValue.DefaultCellStyle.Font = GetScaledFont(true);
			// A 16-pixel text height gives 24-pixel rows. RowTemplate only shapes rows added
			// later, which is why ShowTestData clears and re-adds the rows after this.
			this.grdMeasurementSettings.RowTemplate.Height = Convert.ToInt32(sizeStringInPixels.Height * 1.5);

			this.grdMeasurementSettings.Refresh();

			ShowTestData();
		}

		#endregion


		#region  Eventhandler


		private void UReportMeasurementGraphic_Load(object sender, EventArgs e)
		{
			SetChildControlStyle();
		}

		private void UReportMeasurementSettings_Resize(object sender, EventArgs e)
		{
		}

		private void lblHeader_Paint(object sender, PaintEventArgs e)
		{
			// Draws a one-pixel black rule on the last pixel row as a bottom border under the
			// label.
			e.Graphics.DrawLine(Pens.Black, new Point(0, lblHeader.Height - 1), new Point(lblHeader.Width - 1, lblHeader.Height - 1));
		}

		private void lblHeader_MouseDown(object sender, MouseEventArgs e)
		{
			// Passes the child's MouseDown on as the element's own MouseDown; the coordinates in e
			// stay relative to the child, not to this control.
			this.OnMouseDown(e);
		}

		private void lblFigureGroupHeader_Paint(object sender, PaintEventArgs e)
		{
			e.Graphics.DrawLine(Pens.Black, new Point(0, lblFigureGroupHeader.Height - 1), new Point(lblFigureGroupHeader.Width - 1, lblFigureGroupHeader.Height - 1));
		}

		private void lblFigureGroupHeader_MouseDown(object sender, MouseEventArgs e)
		{
			this.OnMouseDown(e);
		}

		private void grdMeasurementSettings_MouseDown(object sender, MouseEventArgs e)
		{
			this.OnMouseDown(e);
		}

		private void grdMeasurementSettings_CellContentClick(object sender, DataGridViewCellEventArgs e)
		{

		}

		private void grdMeasurementSettings_KeyDown(object sender, KeyEventArgs e)
		{
			// Keys pressed in the grid are raised as KeyDown of the element itself.
			this.OnKeyDown(e);
		}
        #endregion

    }
}
