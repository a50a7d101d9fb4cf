/*
 * Builds a report element: a header label docked at the top over a read-only, borderless grid with
 * an image column, a name column and a value column. Mouse and key events on the children are
 * passed to the element itself. On load and on every font change, the header height, row height
 * and column widths are worked out from the measured header text, and the grid is refilled with
 * two sample rows. The element may only be placed in the page body.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Calsaria.Mts.App
{
    /// <summary>
    /// Designer element for the assessment results block: a header over a three-column grid
    /// (image, result, value). The preview shows two sample rows; the printed report fills the
    /// rows from the measurement_results data set.
    /// </summary>
    public class UReportMeasurementAssessments : UReportControl
    {
        private Label lblHeader;
        private DataGridView grdAssessments;
        private DataGridViewImageColumn colResultImage;
        private DataGridViewTextBoxColumn colResultName;
        private DataGridViewTextBoxColumn colResultValue;

        public UReportMeasurementAssessments()
        {
            lblHeader = new Label { Dock = DockStyle.Top, TextAlign = ContentAlignment.BottomLeft, Text = Translation.txt_assessment };
            colResultImage = new DataGridViewImageColumn { ImageLayout = DataGridViewImageCellLayout.Zoom };
            colResultName = new DataGridViewTextBoxColumn { AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill };
            colResultValue = new DataGridViewTextBoxColumn();
            grdAssessments = new DataGridView
            {
                Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false,
                ColumnHeadersVisible = false, BorderStyle = BorderStyle.None, BackgroundColor = Color.White,
                CellBorderStyle = DataGridViewCellBorderStyle.None
            };
            grdAssessments.Columns.AddRange(new DataGridViewColumn[] { colResultImage, colResultName, colResultValue });
            // The grid goes into Controls before the header, and docking lays out from the end of
            // the collection, so the header takes the top strip and the Fill grid gets only the
            // space left below it.
            Controls.Add(grdAssessments);
            Controls.Add(lblHeader);
            // Clicks and keys on the children act on the element, so it can be selected and moved.
            lblHeader.MouseDown += (s, e) => OnMouseDown(e);
            grdAssessments.MouseDown += (s, e) => OnMouseDown(e);
            grdAssessments.KeyDown += (s, e) => OnKeyDown(e);
            // Layout waits for Load rather than running in the constructor, since it measures text
            // on the header's Graphics.
            Load += (s, e) => SetChildControlStyle();

            this.ElementType = enmReportElementType.MeasurementAssessments;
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
            grdAssessments.Rows.Clear();
            grdAssessments.Rows.Add(Properties.Resources.img_result_straightness_x, Translation.txt_straightness + " X", "0.012 mm");
            grdAssessments.Rows.Add(Properties.Resources.img_result_flatness, Translation.txt_flatness, "0.018 mm");
        }

        /// <summary>Sizes header and rows from the scaled font, as the other grid elements do.</summary>
        private void SetChildControlStyle()
        {
            // If Font is set before the constructor has created the children, this returns without
            // doing any layout.
            if (lblHeader == null)
                return;
            using (Graphics gr = lblHeader.CreateGraphics())
            {
                // The height is measured with the regular scaled font before the header switches
                // to the bold one.
                SizeF sizeText = gr.MeasureString(lblHeader.Text, GetScaledFont());
                lblHeader.Font = GetScaledFont(true);
                lblHeader.Height = Convert.ToInt32(sizeText.Height * 2);
                // For text 13 px high, the header is 26 px and the rows are 20 px (19.5 is rounded
                // to even). That makes the image column 30 px and the value column 60 px.
                grdAssessments.RowTemplate.Height = Convert.ToInt32(sizeText.Height * 1.5);
                colResultImage.Width = Convert.ToInt32(grdAssessments.RowTemplate.Height * 1.5);
                colResultName.DefaultCellStyle.Font = GetScaledFont();
                colResultValue.Width = Convert.ToInt32(grdAssessments.RowTemplate.Height * 3);
                colResultValue.DefaultCellStyle.Font = GetScaledFont(true);
            }
            // The sample rows are added last because RowTemplate.Height only applies to rows added
            // after it is set.
            ShowTestData();
        }
    }
}
