/*
 * Shows a report element with a shaded header label above a borderless grid of device rows, each
 * holding an image, a direction text, a colAbsRel text and a bold serial number. After
 * construction, the Load event and every Font change run SetChildControlStyle. It measures the
 * header text in the scaled font and derives the header height, row height and all column widths
 * from that measurement. It then refills the grid with two fixed sample rows. Mouse and key
 * presses on the child label and grid are passed on as the control's own events.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Calsaria.Mts.Measurement;
using Calsaria.Mts.Devices;


namespace Calsaria.Mts.App
{
    public partial class UReportMeasurementDevices : UReportControl
    {
        #region All ################################################################

        public UReportMeasurementDevices()
        {
            InitializeComponent();

            ElementType = enmReportElementType.MeasurementDevices;
            // lblHeader exists only after InitializeComponent has run, so the translated text here
            // replaces the designer's text.
            lblHeader.Text = Translation.txt_measurement_device;
           
            // The list names only the page body as a section for this element.
            lstAllowedReportSections = new List<enmReportSection>() {
                 enmReportSection.PageBody, 
            };
        }

        #region Report > Control Properties > Localized Item (controls) > Parameter (base)
        /// <summary>
        /// Each override in this region only passes through to base or re and sets Browsable, which
        /// decides whether a PropertyGrid lists the property; of these, only CanGrow and Font are
        /// listed.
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
        public override enmModuleType ModuleType
        {
            // Reads and writes re.ModuleType instead of the base property.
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

        [System.ComponentModel.Browsable(true)]
        public override bool CanGrow
        {
            get { return base.CanGrow; }
            set { base.CanGrow = value; }
        }

        [System.ComponentModel.Browsable(false)]
        [PropertyOrder(4)]
        [LocalizedCategory("txt_content", enmPropertyCtgOrder.Content)]
        [LocalizedDisplayName("txt_text")]
        public override string Text
        {
            get
            {
                return base.Text;
            }

            set
            {
                base.Text = value;
            }
        }

        [System.ComponentModel.Browsable(true)]
        public override Font Font
        {
            get { return base.Font; }
            // Changing the font re-runs the layout, so the header, rows and columns follow the new
            // size and the grid is refilled.
            set { base.Font = value; SetChildControlStyle(); }
        }

        private void ShowTestData()
        {
            // Clearing first keeps repeated calls from stacking rows; both rows use the same
            // image, and the second has an empty colAbsRel cell.
            grdMeasurementAssessments.Rows.Clear();
            // 0
            int iRow = grdMeasurementAssessments.Rows.Add();
            grdMeasurementAssessments.Rows[iRow].Cells[colDeviceImage.Index].Value = Properties.Resources.img_blue_level_front_32;
            grdMeasurementAssessments.Rows[iRow].Cells[colDirectionRef.Index].Value = "X";
            grdMeasurementAssessments.Rows[iRow].Cells[colAbsRel.Index].Value = "ABS";
            grdMeasurementAssessments.Rows[iRow].Cells[colSerialNumber.Index].Value = "A1256";
            // 1
            iRow = grdMeasurementAssessments.Rows.Add();
            grdMeasurementAssessments.Rows[iRow].Cells[colDeviceImage.Index].Value = Properties.Resources.img_blue_level_front_32;
            grdMeasurementAssessments.Rows[iRow].Cells[colDirectionRef.Index].Value = "X REF";
            grdMeasurementAssessments.Rows[iRow].Cells[colAbsRel.Index].Value = "";
            grdMeasurementAssessments.Rows[iRow].Cells[colSerialNumber.Index].Value = "A1257";
         }
        #endregion

        private void SetChildControlStyle()
        {
            // The text is measured with GetScaledFont() but the label is then given
            // GetScaledFont(true), so every size follows the first font; for a measured height of
            // 14 the header becomes 42 pixels tall.
            Graphics graph = lblHeader.CreateGraphics();
            SizeF hdrSize = graph.MeasureString(lblHeader.Text, base.GetScaledFont());
            lblHeader.Font = base.GetScaledFont(true);
            lblHeader.Height = Convert.ToInt32(hdrSize.Height * 3f);

            // With a 14-pixel text height the rows are 21 high, giving widths of 32, 55, 34 and
            // 63; Convert.ToInt32 rounds halves to even, so 31.5 becomes 32.
            grdMeasurementAssessments.RowTemplate.Height = Convert.ToInt32(hdrSize.Height * 1.5);

            // The column widths are 1.5x, 2.6x, 1.6x and 3x that row height.
            colDeviceImage.Width = Convert.ToInt32(grdMeasurementAssessments.RowTemplate.Height * 1.5);

            colDirectionRef.DefaultCellStyle.Font = base.GetScaledFont();
            colDirectionRef.Width = Convert.ToInt32(grdMeasurementAssessments.RowTemplate.Height * 2.6);
            
            colAbsRel.DefaultCellStyle.Font = base.GetScaledFont();
            colAbsRel.Width = Convert.ToInt32(grdMeasurementAssessments.RowTemplate.Height * 1.6);

            colSerialNumber.DefaultCellStyle.Font = base.GetScaledFont(true);
            colSerialNumber.Width = Convert.ToInt32(grdMeasurementAssessments.RowTemplate.Height * 3);


            // RowTemplate only shapes rows added after it changes, so refilling the grid here
            // gives the rows the new height and fonts.
            ShowTestData();
        }

        private void UReportMeasurementGraphic_Load(object sender, EventArgs e)
        {
            // Applies the scaled layout and sample rows when the control first loads.
            SetChildControlStyle();
        }

        private void UReportMeasurementSettings_Resize(object sender, EventArgs e)
        {
        }

        private void lblHeader_Paint(object sender, PaintEventArgs e)
        {
            // Draws a one-pixel black rule along the label's last pixel row, from its left edge to
            // its last column, as a divider above the grid.
            e.Graphics.DrawLine(Pens.Black, new Point(0, lblHeader.Height - 1), new Point(lblHeader.Width - 1, lblHeader.Height - 1));
        }

        private void lblHeader_MouseDown(object sender, MouseEventArgs e)
        {
            // OnMouseDown raises this control's own MouseDown, so a press on the header reaches
            // the same listeners as a press on the control itself.
            OnMouseDown(e);
        }

        private void lblFigureGroupHeader_MouseDown(object sender, MouseEventArgs e)
        {
            OnMouseDown(e);
        }

        private void grdMeasurementSettings_MouseDown(object sender, MouseEventArgs e)
        {
            // Raises this control's MouseDown for a press on the grid.
            OnMouseDown(e);
        }

        private void grdMeasurementSettings_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        private void grdMeasurementSettings_KeyDown(object sender, KeyEventArgs e)
        {
            // Passes keys pressed in the grid on as this control's KeyDown.
            OnKeyDown(e);
        }
        #endregion
    }
}
