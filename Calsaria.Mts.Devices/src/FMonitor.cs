/*
 * Shows a device's measured samples in a live grid and writes each one to the trace log. The
 * constructor that takes a device subscribes to its NewMeasuredData event. Each sample is
 * converted to the chosen angle unit, formatted, and passed to AddMeasurementValue, which marshals
 * itself onto the UI thread before adding a row. Closing the form removes the subscription, so the
 * device stops calling into it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Linq;

using Calsaria.Support.Units;

namespace Calsaria.Mts.Devices
{
    /// <summary>
    /// Monitor form
    /// </summary>
    public class FMonitor : System.Windows.Forms.Form
    {
        private CMeasurementDevice objMeasurementDevice;
        private System.ComponentModel.IContainer components;
        private Controls.DataGridViewMts grdData;
        private DataGridViewTextBoxColumn colAngle;
        private DataGridViewTextBoxColumn colScattering;
        private DataGridViewTextBoxColumn colSlope;
        /// <summary>
        /// Arcsec remains only with the parameterless constructor; the device constructor replaces
        /// it.
        /// </summary>
        private AngleUnit unit = AngleUnit.Arcsec;

        #region CONTRUCTORS

        public FMonitor()
        {
            InitializeComponent();
        }

        public FMonitor(CMeasurementDevice objMeasurementDevice, AngleUnit unit)
        {
            InitializeComponent();

            this.objMeasurementDevice = objMeasurementDevice;
            this.unit = unit;

            objMeasurementDevice.NewMeasuredData += new NewMeasuredDataHandler(objMeasurementDevice_NewMeasuredData);

            CTrace.TraceInformation("Trace Monitor opend");
        }
        #endregion

        #region Event Handling
        private void objMeasurementDevice_NewMeasuredData(object sender, SMeasuredDataEventArgs e)
        {
            var settings = unit.GetDefaultFormatSettings();
            string strAngle = unit.ConvertTo(e.Angle).ToString(settings.FormatString);
            string strScattering = unit.ConvertTo(e.Scattering).ToString(settings.FormatString);
            // The slope always shows eight decimals, such as 0.00001234, instead of the unit's
            // default format string.
            string strSlope = unit.ConvertTo(e.SquareSlope).ToString("0.00000000");

            AddMeasurementValue(strAngle, strScattering, strSlope, e);
        }

        public void AddMeasurementValue(string strAngle, string strScattering, string strSlope, SMeasuredDataEventArgs e)
        {
            // Samples that arrive before the window handle exists, or after disposal, are dropped,
            // because Invoke needs a live handle.
            if (!this.IsHandleCreated || this.IsDisposed)
            {
                return;
            }

            try
            {
                if (this.InvokeRequired)
                {
                    // Invoke blocks the raising thread until the row is added. The re-entrant call
                    // runs on the UI thread, passes the same checks and falls through to the grid
                    // update.
                    this.Invoke(new MethodInvoker(delegate ()
                     {
                         AddMeasurementValue(strAngle, strScattering, strSlope, e);
                     }));
                    return;
                }

                int Index = this.grdData.Rows.Add();
                grdData[colAngle.Index, Index].Value = strAngle;
                grdData[colScattering.Index, Index].Value = strScattering;
                grdData[colSlope.Index, Index].Value = strSlope;
                // Moving the current cell to the new row keeps the latest sample in view.
                grdData.CurrentCell = grdData.Rows[Index].Cells[0];

                // Trace log
                string strInformation = objMeasurementDevice.SerialNumber + ";" + e.DateTime.ToString("HH:mm:ss.fff") + ";" + strAngle.PadRight(10) + ";" + strScattering.PadRight(15) + ";" + strSlope;
                // Each trace line is semicolon-separated: serial number, time to milliseconds,
                // angle padded to 10 characters, scattering padded to 15, then slope.
                CTrace.TraceInformation(strInformation);

                // Processes pending window messages so the grid repaints while samples keep
                // arriving.
                Application.DoEvents();
            }
            catch
            {
            }
        }

        private void FMonitor_Load(object sender, System.EventArgs e)
        {

        }
        #endregion



        private void FMonitor_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // A new delegate for the same method and target compares equal to the one added in the
            // constructor, so this removes that subscription.
            objMeasurementDevice.NewMeasuredData -= new NewMeasuredDataHandler(objMeasurementDevice_NewMeasuredData);

            CTrace.TraceInformation("Trace Monitor closed");
        }

        private void grdData_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FMonitor));
            this.grdData = new Calsaria.Mts.Controls.DataGridViewMts();
            this.colAngle = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colScattering = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSlope = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.grdData)).BeginInit();
            this.SuspendLayout();
            // 
            // grdData
            // 
            this.grdData.AllowUserToAddRows = false;
            this.grdData.AllowUserToDeleteRows = false;
            this.grdData.AllowUserToResizeColumns = false;
            this.grdData.AllowUserToResizeRows = false;
            this.grdData.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdData.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colAngle,
            this.colScattering,
            this.colSlope});
            this.grdData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdData.Location = new System.Drawing.Point(0, 0);
            this.grdData.Name = "grdData";
            this.grdData.RowHeadersVisible = false;
            this.grdData.RowTemplate.Height = 18;
            this.grdData.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grdData.Size = new System.Drawing.Size(245, 387);
            this.grdData.TabIndex = 1;
            this.grdData.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdData_CellContentClick);
            // 
            // colAngle
            // 
            this.colAngle.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.colAngle.DefaultCellStyle = dataGridViewCellStyle1;
            this.colAngle.HeaderText = "Ang";
            this.colAngle.Name = "colAngle";
            this.colAngle.ReadOnly = true;
            // 
            // colScattering
            // 
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.colScattering.DefaultCellStyle = dataGridViewCellStyle2;
            this.colScattering.HeaderText = "Sct";
            this.colScattering.Name = "colScattering";
            this.colScattering.ReadOnly = true;
            this.colScattering.Width = 80;
            // 
            // colSlope
            // 
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.colSlope.DefaultCellStyle = dataGridViewCellStyle3;
            this.colSlope.HeaderText = "Slp";
            this.colSlope.Name = "colSlope";
            this.colSlope.ReadOnly = true;
            this.colSlope.Width = 80;
            // 
            // FMonitor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(245, 387);
            this.ControlBox = false;
            this.Controls.Add(this.grdData);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FMonitor";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Monitor";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FMonitor_FormClosing);
            this.Load += new System.EventHandler(this.FMonitor_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grdData)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
