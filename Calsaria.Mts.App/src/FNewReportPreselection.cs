/*
 * Lets the user choose between a new empty report configuration and a copy of an existing one, and
 * returns that choice through ReportConfig. Load shows the form and then fills the grid from
 * CReportConfig.GetReportConfigsDataTable. The grid stays disabled and gray while the empty-report
 * option is checked, and its EnabledChanged handler sets the text colour. OK builds rc from the
 * selected row or from CReportConfig(-1), sets DialogResult to OK and closes, so callers read
 * ReportConfig after an OK result.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Calsaria.Mts.Controls;
using Calsaria.Mts;

namespace Calsaria.Mts.App
{
    public partial class FNewReportPreselection : FormMts
    {
        #region Fields

        private RadioButton optCreateNewEmptyReport;
        private RadioButton optCreateReportBasedOnExisting;
        private Button cmdOK;
        private Button cmdCancel;
        private DataGridViewTextBoxColumn colName;
        private DataGridViewTextBoxColumn colOrientation;
        private DataGridViewTextBoxColumn colTotalPages;
        private DataGridViewMts grdReportConfigs;

        private IContainer components = null;
        #endregion

        #region Properties

        public CReportConfig ReportConfig
        {
            get { return rc; }
        }
        #endregion

        #region Variables

        /// <summary>
        /// Starts as CReportConfig(-1), so ReportConfig has this value if the dialog is cancelled
        /// before any choice is made.
        /// </summary>
        private CReportConfig rc = new CReportConfig(-1);
        #endregion

        #region Constructor

        public FNewReportPreselection()
        {
            InitializeComponent();

            // The columns are declared in the designer and bound through DataPropertyName; without
            // this setting, the data table's columns would also be added as extra grid columns.
            grdReportConfigs.AutoGenerateColumns = false;
        }
        #endregion

        #region Public Methods

        public override void Translate()
        {
            // Gray matches the grid's initial disabled state, because the empty-report option
            // starts checked.
            grdReportConfigs.ForeColor = grdReportConfigs.ColumnHeadersDefaultCellStyle.ForeColor = Color.Gray;
            optCreateNewEmptyReport.Text = Translation.txt_create_new_empty_report;
            optCreateReportBasedOnExisting.Text = Translation.txt_create_report_based_on_existing_report;
            cmdOK.Text = Translation.txt_ok;
            cmdCancel.Text = Translation.txt_cancel;
            colName.HeaderText = Translation.txt_name;
            colOrientation.HeaderText = Translation.txt_orientation;
            colTotalPages.HeaderText = Translation.txt_pages;
        }
        #endregion

        #region Private Methods

        private void LoadReportConfigs()
        {
            // Lets the window, made visible in Load, process pending messages and paint before the
            // data table is fetched.
            Application.DoEvents();

            grdReportConfigs.DataSource = CReportConfig.GetReportConfigsDataTable();
        }

        private void CreateNewReportTemplateAndClose()
        {
            if (this.optCreateNewEmptyReport.Checked)
            {
                rc = new CReportConfig(-1);
            }
            else
            {
                // If the existing-report option is chosen but no row is current, an empty
                // configuration is used instead.
                if (grdReportConfigs.CurrentRow == null) { rc = new CReportConfig(-1); }
                else
                {
                    // The id is read from the bound DataRowView, since no grid column shows it.
                    int id = Convert.ToInt32(((System.Data.DataRowView)(grdReportConfigs.CurrentRow.DataBoundItem))["id"]);
                    rc = new CReportConfig(id).Clone();
                    rc.ResetIDs();
                }

            }
            DialogResult = DialogResult.OK;
            Close();
            Dispose();
        }
        #endregion

        #region Control Event Handlers

        private void FNewReportPreselection_Load(object sender, EventArgs e)
        {
            Visible = true;

            LoadReportConfigs();
        }

        private void optCreateNewEmptyReport_CheckedChanged(object sender, EventArgs e)
        {
            // Both radio buttons raise CheckedChanged on every switch, so this handler alone keeps
            // the grid's enabled state matched to the choice.
            grdReportConfigs.Enabled = !optCreateNewEmptyReport.Checked;

            rc = new CReportConfig(-1);
        }

        private void optCreateReportBasedOnExisting_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            CreateNewReportTemplateAndClose();
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            // On a modal form, setting DialogResult closes it, and rc is left unchanged.
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        private void grdReportConfigs_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.ColumnIndex == colOrientation.Index)
            {
                // RowIndex -1 is the header row, which has no bound item. Orientation 0 is shown
                // as landscape and any other value, for example 1, as portrait.
                if (e.RowIndex >= 0)
                    e.Value = Convert.ToInt32(((System.Data.DataRowView)(grdReportConfigs.Rows[e.RowIndex].DataBoundItem))["orientation"]) == 0 ? Translation.txt_landscape : Translation.txt_portrait;
            }
        }

        private void grdReportConfigs_EnabledChanged(object sender, EventArgs e)
        {
            // Black when rows can be picked, gray when the grid is disabled, for both cells and
            // headers.
            if (grdReportConfigs.Enabled)
                grdReportConfigs.ForeColor = grdReportConfigs.ColumnHeadersDefaultCellStyle.ForeColor = Color.Black;
            else
                grdReportConfigs.ForeColor = grdReportConfigs.ColumnHeadersDefaultCellStyle.ForeColor = Color.Gray;
        }

        #endregion

        #region Disposing

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
