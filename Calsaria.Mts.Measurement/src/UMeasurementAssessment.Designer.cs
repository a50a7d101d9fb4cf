namespace Calsaria.Mts.Measurement
{
    partial class UMeasurementAssessment
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.tcMeasurement = new System.Windows.Forms.TabControl();
            this.SuspendLayout();
            // 
            // tcMeasurement
            // 
            this.tcMeasurement.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcMeasurement.ItemSize = new System.Drawing.Size(0, 18);
            this.tcMeasurement.Location = new System.Drawing.Point(0, 0);
            this.tcMeasurement.Name = "tcMeasurement";
            this.tcMeasurement.SelectedIndex = 0;
            this.tcMeasurement.Size = new System.Drawing.Size(220, 500);
            this.tcMeasurement.TabIndex = 0;
            this.tcMeasurement.SelectedIndexChanged += new System.EventHandler(this.tcMeasurement_SelectedIndexChanged);
            // 
            // UMeasurementAssessment
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.Controls.Add(this.tcMeasurement);
            this.Name = "UMeasurementAssessment";
            this.Size = new System.Drawing.Size(220, 500);
            this.Load += new System.EventHandler(this.UMeasurementAssessment_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tcMeasurement;
    }
}
