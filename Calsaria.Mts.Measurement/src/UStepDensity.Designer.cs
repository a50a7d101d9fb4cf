namespace Calsaria.Mts.Measurement
{
    partial class UStepDensity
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
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tbStepDensity = new System.Windows.Forms.TrackBar();
            this.lblStepDensity = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.tbStepDensity)).BeginInit();
            this.SuspendLayout();
            // 
            // tbStepDensity
            // 
            this.tbStepDensity.AutoSize = false;
            this.tbStepDensity.LargeChange = 1;
            this.tbStepDensity.Location = new System.Drawing.Point(0, 0);
            this.tbStepDensity.Maximum = 50;
            this.tbStepDensity.Minimum = 1;
            this.tbStepDensity.Name = "tbStepDensity";
            this.tbStepDensity.Size = new System.Drawing.Size(211, 30);
            this.tbStepDensity.TabIndex = 0;
            this.tbStepDensity.Value = 1;
            this.tbStepDensity.Scroll += new System.EventHandler(this.tbStepDensity_Scroll);
            this.tbStepDensity.MouseUp += new System.Windows.Forms.MouseEventHandler(this.tbStepDensity_MouseUp);
            // 
            // lblStepDensity
            // 
            this.lblStepDensity.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblStepDensity.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStepDensity.Location = new System.Drawing.Point(207, 1);
            this.lblStepDensity.Name = "lblStepDensity";
            this.lblStepDensity.Size = new System.Drawing.Size(59, 30);
            this.lblStepDensity.TabIndex = 1;
            this.lblStepDensity.Text = "1";
            this.lblStepDensity.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // UStepDensity
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.lblStepDensity);
            this.Controls.Add(this.tbStepDensity);
            this.Name = "UStepDensity";
            this.Size = new System.Drawing.Size(269, 33);
            this.Load += new System.EventHandler(this.UStepDensity_Load);
            ((System.ComponentModel.ISupportInitialize)(this.tbStepDensity)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TrackBar tbStepDensity;
        private System.Windows.Forms.Label lblStepDensity;
    }
}
