using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Calsaria.Mts.App
{
    /// <summary>
    /// Designer element for the table of measured values: a header over a grid of point and
    /// value. The preview shows two sample rows; the printed report fills the rows from the
    /// measurement_values data set, four lines side by side.
    /// </summary>
    public class UReportMeasurementValues : UReportControl
    {
        private Label lblHeader;
        private DataGridView grdValues;
        private DataGridViewTextBoxColumn colPoint;
        private DataGridViewTextBoxColumn colValue;

        public UReportMeasurementValues()
        {
            lblHeader = new Label { Dock = DockStyle.Top, TextAlign = ContentAlignment.BottomLeft, Text = Translation.txt_value };
            colPoint = new DataGridViewTextBoxColumn { AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill };
            colValue = new DataGridViewTextBoxColumn();
            grdValues = new DataGridView
            {
                Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false,
                ColumnHeadersVisible = true, BorderStyle = BorderStyle.None, BackgroundColor = Color.White,
                CellBorderStyle = DataGridViewCellBorderStyle.None
            };
            grdValues.Columns.AddRange(new DataGridViewColumn[] { colPoint, colValue });
            Controls.Add(grdValues);
            Controls.Add(lblHeader);
            // Clicks and keys on the children act on the element, so it can be selected and moved.
            lblHeader.MouseDown += (s, e) => OnMouseDown(e);
            grdValues.MouseDown += (s, e) => OnMouseDown(e);
            grdValues.KeyDown += (s, e) => OnKeyDown(e);
            Load += (s, e) => SetChildControlStyle();

            this.ElementType = enmReportElementType.MeasurementValues;
            lstAllowedReportSections = new List<enmReportSection>() { enmReportSection.PageBody };
        }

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

        private void ShowTestData()
        {
            grdValues.Rows.Clear();
            colPoint.HeaderText = Translation.txt_step;
            colValue.HeaderText = Translation.txt_value;
            grdValues.Rows.Add("1", "0.000 mm");
            grdValues.Rows.Add("2", "0.004 mm");
        }

        /// <summary>Sizes header and rows from the scaled font, as the other grid elements do.</summary>
        private void SetChildControlStyle()
        {
            if (lblHeader == null)
                return;
            using (Graphics gr = lblHeader.CreateGraphics())
            {
                SizeF sizeText = gr.MeasureString(lblHeader.Text, GetScaledFont());
                lblHeader.Font = GetScaledFont(true);
                lblHeader.Height = Convert.ToInt32(sizeText.Height * 2);
                grdValues.RowTemplate.Height = Convert.ToInt32(sizeText.Height * 1.5);
                colPoint.DefaultCellStyle.Font = GetScaledFont();
                colValue.Width = Convert.ToInt32(grdValues.RowTemplate.Height * 3);
                colValue.DefaultCellStyle.Font = GetScaledFont(true);
            }
            ShowTestData();
        }
    }
}
