namespace Calsaria.Mts.Devices
{
    partial class UDeviceMonitorGroup
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The components container is only disposed when called from Dispose(), not from the
            // finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Always runs so the base control releases its own handle even when there is no
            // container.
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.objZapperState = new Calsaria.Mts.Devices.UZapperState();
            this.SuspendLayout();
            // 
            // objZapperState
            // 
            this.objZapperState.BackColor = System.Drawing.Color.Black;
            this.objZapperState.Dock = System.Windows.Forms.DockStyle.Top;
            this.objZapperState.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.objZapperState.ForeColor = System.Drawing.Color.White;
            this.objZapperState.Location = new System.Drawing.Point(0, 0);
            this.objZapperState.Name = "objZapperState";
            this.objZapperState.Size = new System.Drawing.Size(209, 30);
            this.objZapperState.TabIndex = 1;
            this.objZapperState.Text = "Zapper State";
            this.objZapperState.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // UDeviceMonitorGroup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.objZapperState);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "UDeviceMonitorGroup";
            this.Size = new System.Drawing.Size(209, 400);
            this.Load += new System.EventHandler(this.UDeviceMonitor_Load);
            this.SizeChanged += new System.EventHandler(this.UDeviceMonitorGroup_SizeChanged);
            this.ResumeLayout(false);

        }

        #endregion

    }
}
