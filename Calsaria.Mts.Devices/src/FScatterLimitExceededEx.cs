/*
 * Shows a dialog over a list of devices. It is filled once from configuration (the angle unit and
 * the scatter limit), and UpdateForm can refill it later from any thread. Each way of leaving the
 * dialog ends in Finish or in the zapper's CloseForm override, which stores the chosen action
 * before the form closes. After ShowDialog returns, callers read Action and NewScatterLimit. The
 * two are always kept in radians and are converted only for display and input.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Calsaria.Mts.Controls;
using Calsaria.Support.Units;

namespace Calsaria.Mts.Devices
{
    /// <summary>
    /// Dialog shown when devices give no stable value within the scatter limit. It lists the
    /// devices with their current scattering and lets the user repeat the measurement, accept
    /// the values, raise the scatter limit or cancel the measurement. The zapper repeats.
    /// Angles are held in radians and shown in the configured angle unit.
    /// </summary>
    public class FScatterLimitExceededEx : FZapperClosingForm
    {
        /// <summary>
        /// Never null after construction, because a null argument is replaced by an empty list.
        /// </summary>
        private List<CMeasurementDevice> objMeasurementDevices;
        /// <summary>
        /// Stays None if the window is closed by any path that neither a button nor the zapper
        /// takes.
        /// </summary>
        private enmMeasurementFailedAction action = enmMeasurementFailedAction.None;
        private double dblScatterLimit;
        /// <summary>
        /// Starts equal to the configured limit, so it still holds the unchanged limit unless
        /// IncreaseScatterLimit was chosen.
        /// </summary>
        private double dblNewScatterLimit;
        /// <summary>
        /// Read once in the constructor, so the headers, the unit label and every conversion use
        /// the same unit for the life of the dialog.
        /// </summary>
        private AngleUnit angleUnit;

        private Label lblInfo;
        private DataGridViewMts grdDevices;
        private DataGridViewTextBoxColumn colSerialNumber;
        private DataGridViewTextBoxColumn colScattering;
        private Label lblScatterLimit;
        private TextBox txtScatterLimit;
        private Label lblScatterLimitUnit;
        private FlowLayoutPanel pnlButtons;
        private Button cmdRepeat;
        private Button cmdAccept;
        private Button cmdIncreaseScatterLimit;
        private Button cmdCancel;

        #region PROPERTIES

        /// <summary>
        /// The action the user chose; None until a button was used.
        /// </summary>
        public enmMeasurementFailedAction Action
        {
            get { return action; }
        }

        /// <summary>
        /// The scatter limit shown (radians).
        /// </summary>
        public double ScatterLimit
        {
            get { return dblScatterLimit; }
            set
            {
                dblScatterLimit = value;
                // Format "0.###" keeps at most three decimals and drops trailing zeros, so 2.5
                // shows as "2.5" and 1.23456 shows as "1.235".
                txtScatterLimit.Text = angleUnit.ConvertTo(dblScatterLimit).ToString("0.###", CultureInfo.CurrentCulture);
            }
        }

        /// <summary>
        /// The scatter limit entered by the user (radians); valid after IncreaseScatterLimit.
        /// </summary>
        public double NewScatterLimit
        {
            get { return dblNewScatterLimit; }
        }

        #endregion

        public FScatterLimitExceededEx(List<CMeasurementDevice> objMeasurementDevices, CMeasurementDeviceManager objDeviceManager)
            : base(objDeviceManager)
        {
            this.objMeasurementDevices = objMeasurementDevices ?? new List<CMeasurementDevice>();
            // Must be set before InitializeComponent, which reads its postfix for the unit label.
            this.angleUnit = Config.GeneralSettings.AngleUnit;

            // Must run before the ScatterLimit setter, which writes into txtScatterLimit.
            InitializeComponent();

            this.ScatterLimit = Config.Measuring.ScatterLimit;
            this.dblNewScatterLimit = dblScatterLimit;
            UpdateForm();
        }

        public override void Translate()
        {
            this.Text = Translation.txt_scatter_limit_exceeded;
            this.lblInfo.Text = Translation.txt_getting_stable_value_failed;
            this.colSerialNumber.HeaderText = Translation.txt_serial_number;
            this.colScattering.HeaderText = Translation.txt_scattering + " [" + angleUnit.GetPostfix() + "]";
            this.lblScatterLimit.Text = Translation.txt_scatter_limit;
            this.cmdRepeat.Text = Translation.txt_repeat_measurement;
            this.cmdAccept.Text = Translation.txt_accept_measurement;
            this.cmdIncreaseScatterLimit.Text = Translation.txt_increase_scatter_limit;
            this.cmdCancel.Text = Translation.txt_cancel_measurement;

            base.Translate();
        }

        /// <summary>
        /// Shows the current scattering of the devices again; callable from any thread.
        /// </summary>
        public void UpdateForm()
        {
            if (this.IsDisposed)
                return;
            // IsDisposed is checked first so nothing is queued on a form that is already gone. A
            // call from another thread only queues the refill and returns before the grid changes.
            if (this.InvokeRequired)
            {
                this.BeginInvoke((MethodInvoker)delegate() { UpdateForm(); });
                return;
            }

            // The rows are rebuilt from scratch, one per device in list order.
            grdDevices.Rows.Clear();
            foreach (CMeasurementDevice objDevice in objMeasurementDevices)
            {
                string strScattering = double.IsNaN(objDevice.Scattering) ? "-" :
                    angleUnit.ConvertTo(objDevice.Scattering).ToString("0.###", CultureInfo.CurrentCulture);
                grdDevices.Rows.Add(objDevice.SerialNumberWithAxis, strScattering);
            }
        }

        /// <summary>
        /// The zapper repeats the measurement.
        /// </summary>
        protected override bool CloseForm()
        {
            if (this.InvokeRequired)
            {
                // Invoke waits for the UI-thread call, but its result is discarded, so a caller on
                // another thread always gets false.
                this.Invoke((MethodInvoker)delegate() { CloseForm(); });
                return false;
            }
            // A zapper press is recorded as a repeat before the base class closes the form with
            // OK.
            action = enmMeasurementFailedAction.RepeatMeasurement;
            return base.CloseForm();
        }

        private void Finish(enmMeasurementFailedAction action)
        {
            this.action = action;
            // Only CancelMeasurement maps to DialogResult.Cancel. Repeat, accept and increase all
            // give OK, so callers must read Action to tell them apart.
            this.DialogResult = action == enmMeasurementFailedAction.CancelMeasurement ? DialogResult.Cancel : DialogResult.OK;
            this.Close();
        }

        private void cmdRepeat_Click(object sender, EventArgs e)
        {
            Finish(enmMeasurementFailedAction.RepeatMeasurement);
        }

        private void cmdAccept_Click(object sender, EventArgs e)
        {
            Finish(enmMeasurementFailedAction.AcceptValue);
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            Finish(enmMeasurementFailedAction.CancelMeasurement);
        }

        /// <summary>
        /// Takes the entered limit; it must be a number larger than zero, otherwise the form
        /// stays open.
        /// </summary>
        private void cmdIncreaseScatterLimit_Click(object sender, EventArgs e)
        {
            double dblValue;
            // Parsed in the current culture. Text such as "0", "-1" or "abc" is rejected, and the
            // text is selected so it can be retyped.
            if (!double.TryParse(txtScatterLimit.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out dblValue) || dblValue <= 0)
            {
                txtScatterLimit.Focus();
                txtScatterLimit.SelectAll();
                return;
            }
            // The entered value is in the display unit and is converted back to radians for
            // NewScatterLimit.
            dblNewScatterLimit = angleUnit.ConvertFrom(dblValue);
            // Both callers read the raised limit: the device manager as IncreaseScatterLimit,
            // the measurement process as ChangeScatterLimit.
            Finish(enmMeasurementFailedAction.IncreaseScatterLimit);
        }

        /// <summary>
        /// AcceptButton makes Enter repeat the measurement, and TopMost keeps the dialog above the
        /// measurement windows.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblInfo = new Label();
            this.grdDevices = new DataGridViewMts();
            this.colSerialNumber = new DataGridViewTextBoxColumn();
            this.colScattering = new DataGridViewTextBoxColumn();
            this.lblScatterLimit = new Label();
            this.txtScatterLimit = new TextBox();
            this.lblScatterLimitUnit = new Label();
            this.pnlButtons = new FlowLayoutPanel();
            this.cmdRepeat = new Button();
            this.cmdAccept = new Button();
            this.cmdIncreaseScatterLimit = new Button();
            this.cmdCancel = new Button();

            this.lblInfo.Location = new Point(12, 9);
            this.lblInfo.Size = new Size(460, 30);

            this.grdDevices.AllowUserToAddRows = false;
            this.grdDevices.AllowUserToDeleteRows = false;
            this.grdDevices.ReadOnly = true;
            this.grdDevices.RowHeadersVisible = false;
            this.grdDevices.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.grdDevices.Columns.AddRange(new DataGridViewColumn[] { this.colSerialNumber, this.colScattering });
            this.grdDevices.Location = new Point(12, 42);
            this.grdDevices.Size = new Size(460, 120);

            this.lblScatterLimit.Location = new Point(12, 175);
            this.lblScatterLimit.Size = new Size(150, 20);
            this.txtScatterLimit.Location = new Point(170, 172);
            this.txtScatterLimit.Size = new Size(100, 20);
            this.lblScatterLimitUnit.Location = new Point(276, 175);
            this.lblScatterLimitUnit.Size = new Size(60, 20);
            this.lblScatterLimitUnit.Text = angleUnit.GetPostfix();

            this.cmdRepeat.AutoSize = true;
            this.cmdRepeat.Click += new EventHandler(this.cmdRepeat_Click);
            this.cmdAccept.AutoSize = true;
            this.cmdAccept.Click += new EventHandler(this.cmdAccept_Click);
            this.cmdIncreaseScatterLimit.AutoSize = true;
            this.cmdIncreaseScatterLimit.Click += new EventHandler(this.cmdIncreaseScatterLimit_Click);
            this.cmdCancel.AutoSize = true;
            this.cmdCancel.Click += new EventHandler(this.cmdCancel_Click);
            this.pnlButtons.Controls.AddRange(new Control[] { this.cmdRepeat, this.cmdAccept, this.cmdIncreaseScatterLimit, this.cmdCancel });
            this.pnlButtons.Dock = DockStyle.Bottom;
            this.pnlButtons.Height = 40;

            this.AcceptButton = this.cmdRepeat;
            this.ClientSize = new Size(484, 250);
            this.Controls.AddRange(new Control[] { this.lblInfo, this.grdDevices, this.lblScatterLimit, this.txtScatterLimit, this.lblScatterLimitUnit, this.pnlButtons });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.TopMost = true;
        }
    }
}
