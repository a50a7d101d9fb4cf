using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Calsaria.Mts.Controls;

namespace Calsaria.Mts.Measurement
{
    /// <summary>
    /// Grid proposal of a grid figure: for X (object length) and Y (object width) the step counts
    /// whose step length lies between 80 % and 100 % of the current step distance (the base
    /// length), rounded down to whole millimetres. OK takes the selected rows into the figure.
    /// </summary>
    public class FGridProposal : FormMts
    {
        private const double C_ROUND_STEP = 0.001;
        private const double C_OVERLAPPING_FACTOR = 0.2;

        private CFigure objFigure;
        private DataGridView dgvX;
        private DataGridView dgvY;
        private Button cmdOK;
        private Button cmdCancel;

        public FGridProposal(CFigure objFigure)
        {
            this.objFigure = objFigure;

            dgvX = CreateGrid(Propose(objFigure.ObjectLength, objFigure.StepDistanceX));
            dgvY = CreateGrid(Propose(objFigure.ObjectWidth, objFigure.StepDistanceY));
            dgvX.Dock = DockStyle.Left;
            dgvY.Dock = DockStyle.Fill;

            FlowLayoutPanel pnlButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            cmdCancel = new Button { DialogResult = DialogResult.Cancel };
            cmdOK = new Button();
            cmdOK.Click += cmdOK_Click;
            pnlButtons.Controls.Add(cmdCancel);
            pnlButtons.Controls.Add(cmdOK);

            Controls.Add(dgvY);
            Controls.Add(dgvX);
            Controls.Add(pnlButtons);
            AcceptButton = cmdOK;
            CancelButton = cmdCancel;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            ClientSize = new Size(620, 320);
        }

        public override void Translate()
        {
            Text = Translation.txt_grid_proposal;
            cmdOK.Text = Translation.txt_ok;
            cmdCancel.Text = Translation.txt_cancel;
        }

        /// <summary>
        /// Proposals for one side: step count, step length and measured length
        /// </summary>
        private static DataTable Propose(double dblPlate, double dblBaseLength)
        {
            GridProposal objProposal = new GridProposal(C_ROUND_STEP, dblBaseLength * C_OVERLAPPING_FACTOR)
            {
                Plate = dblPlate,
                BaselengthMax = dblBaseLength,
                HasBorder = false
            };
            objProposal.CalculateGridProposal(false);
            return objProposal.dtGridProposal;
        }

        private static DataGridView CreateGrid(DataTable dt)
        {
            return new DataGridView
            {
                DataSource = dt,
                Width = 300,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                MultiSelect = false,
                RowHeadersVisible = false
            };
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            if (dgvX.CurrentRow != null)
            {
                DataRowView drv = (DataRowView)dgvX.CurrentRow.DataBoundItem;
                objFigure.StepCountX = Convert.ToInt16(drv[0]);
                objFigure.StepDistanceX = Convert.ToDouble(drv[1]);
            }
            if (dgvY.CurrentRow != null)
            {
                DataRowView drv = (DataRowView)dgvY.CurrentRow.DataBoundItem;
                objFigure.StepCountY = Convert.ToInt16(drv[0]);
                objFigure.StepDistanceY = Convert.ToDouble(drv[1]);
            }
            // rebuilt as the U-Jack proposal commits: the margins follow the object size, and a
            // child figure is rebuilt through its parent
            objFigure.UpdateFigure = true;
            if (objFigure.ParentFigure != null)
                objFigure.ParentFigure.CreateFigure();
            else
                objFigure.CreateFigure();
            DialogResult = DialogResult.OK;
        }
    }
}
