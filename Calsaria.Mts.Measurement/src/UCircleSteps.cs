/*
 * Offers a drop-down list of even step counts from 4 to 100, each with the chord length it gives
 * on a circle of the stored radius, and hands the chosen count back through StepCount. The
 * constructor builds and binds a DataTable; binding raises DataSourceChanged, which selects the
 * row matching the incoming count. After that, RowEnter copies each entered row's count into
 * shtStepCount. OK, Enter and double-click close the drop-down and keep that count, while Cancel
 * first restores the starting one. Distances are held as meters and converted to the configured
 * length unit only when cells are formatted.
 */
using System;
using System.Windows.Forms;
using static Calsaria.Support.Units.AngleUnitExtensionMethods;
using static Calsaria.Support.Units.LengthUnitExtensionMethods;

namespace Calsaria.Mts.Measurement
{
    public partial class UCircleSteps : UserControl
    {
        private double dblStepDistance;

        public UCircleSteps()
        {
            InitializeComponent();
        }

        /// <summary>
        /// These field initializers run before either constructor body, so the unit and format are
        /// read once, when the control is created.
        /// </summary>
        private Support.Units.LengthUnit lu = Config.GeneralSettings.LengthUnit;
        private Support.Units.UnitFormatSettings luf = Config.GeneralSettings.LengthUnitFormat;

        /// <summary>
        /// The radius must be assigned before ShowPossibleSteps, because every distance row is
        /// computed from it.
        /// </summary>
        public UCircleSteps(short shtStepCount, double dblRadius, System.Windows.Forms.Design.IWindowsFormsEditorService editorService)
        {
            InitializeComponent();

            this.shtStepCount = shtStepCount;
            this.shtInitialStepCount = shtStepCount;
            this.dblRadius = dblRadius;
            this.editorService = editorService;

            ShowPossibleSteps();
            // Joined after the binding: binding enters the first row at once, and its RowEnter
            // would overwrite shtStepCount before DataSourceChanged selects the row for it.
            this.grdCircleSteps.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdCircleSteps_RowEnter);
        }

        #region [public members]
        public short StepCount
        {
            get { return shtStepCount; }
            set { shtStepCount = value; }
        }
        public double Radius
        {
            get { return dblRadius; }
            set { dblRadius = value; }
        }

        public double StepDistance
        {
            get { return dblStepDistance; }
            set { dblStepDistance = value; }
        }
        #endregion

        #region [private methods]
        System.Windows.Forms.Design.IWindowsFormsEditorService editorService;
        /// <summary>
        /// These defaults apply only to the parameterless constructor, which binds no rows.
        /// </summary>
        short shtStepCount = 5;
        short shtInitialStepCount = 5;
        double dblRadius = 0.15;

        /// <summary>
        /// The column names must match the designer columns' DataPropertyName values, or the grid
        /// cells stay empty.
        /// </summary>
        System.Data.DataTable CreateDataTable()
        {
            System.Data.DataTable dtbResult = new System.Data.DataTable("circle_steps");
            dtbResult.Columns.Add(new System.Data.DataColumn("step_count", typeof(short), string.Empty));
            dtbResult.Columns.Add(new System.Data.DataColumn("step_distance", typeof(double), string.Empty));
            return dtbResult;
        }

        void ShowPossibleSteps()
        {
            System.Data.DataTable dtbData = CreateDataTable();

            // This yields 49 rows (4, 6, …, 100); odd counts are never offered.
            for (short i = 4; i <= 100; i += 2)
            {
                short shtStepCount = i;
                // Chord of an i-sided step, 2r·sin(π/i): for r = 0.15 and i = 4 it is 0.3·sin(45°)
                // ≈ 0.2121, and for i = 100 it is about 0.00942. The local shtStepCount shadows
                // the field, so the field is untouched here.
                double dblDistance = 2 * dblRadius * Math.Sin(Support.Units.AngleUnit.Degree.ConvertFrom(180D) / i);

                System.Data.DataRow dtrStep = dtbData.NewRow();
                dtrStep["step_count"] = shtStepCount;
                dtrStep["step_distance"] = dblDistance;
                dtbData.Rows.Add(dtrStep);
            }

            // Turning off auto-generation keeps the grid to the two designer columns; the
            // DataSource assignment then raises DataSourceChanged.
            grdCircleSteps.AutoGenerateColumns = false;
            grdCircleSteps.DataSource = dtbData;
        }

        void OnFormatCell(DataGridViewCellFormattingEventArgs e)
        {
            if (e.ColumnIndex == colStepDistance.Index)
            {
                // Only the displayed text changes; the cell value stays the raw meter double that
                // the cast expects.
                e.Value = lu.FromMeters((double)e.Value).ToString(luf.FormatString) + " " + lu.GetPostfix();
                e.FormattingApplied = true;
            }
        }

        /// <summary>
        /// If the count matches no row (for example 5 or 101), the selection stays on the first
        /// row. shtStepCount keeps its old value until the user enters a row.
        /// </summary>
        void SetCurrentStepCount()
        {
            foreach (DataGridViewRow dgrStep in grdCircleSteps.Rows)
            {
                if ((short)dgrStep.Cells[colStepCount.Index].Value == shtStepCount)
                {
                    // Column 0 is the step-count column.
                    grdCircleSteps.CurrentCell = dgrStep.Cells[0];
                    break;
                }
            }
        }
        #endregion

        #region [private event methods]
        private void pnlButtons_SizeChanged(object sender, EventArgs e)
        {
            // For an odd width such as 141, each button gets 70 pixels, and the last pixel stays
            // uncovered.
            cmdOK.Width = pnlButtons.Width / 2;
            cmdCancel.Left = pnlButtons.Width / 2;
            cmdCancel.Width = pnlButtons.Width / 2;
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            editorService.CloseDropDown();
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            // Cancel restores the step count the drop-down was opened with.
            shtStepCount = shtInitialStepCount;
            editorService.CloseDropDown();
        }

        private void grdCircleSteps_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            OnFormatCell(e);
        }

        private void grdCircleSteps_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            System.Data.DataRow dtrStep = ((System.Data.DataRowView)grdCircleSteps.Rows[e.RowIndex].DataBoundItem).Row;
            shtStepCount = Convert.ToInt16(dtrStep["step_count"]);
        }

        private void grdCircleSteps_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            editorService.CloseDropDown();
        }

        private void grdCircleSteps_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                editorService.CloseDropDown();
                e.Handled = true;
            }
        }

        private void grdCircleSteps_DataSourceChanged(object sender, EventArgs e)
        {
            SetCurrentStepCount();
        }
        #endregion
    }
}
