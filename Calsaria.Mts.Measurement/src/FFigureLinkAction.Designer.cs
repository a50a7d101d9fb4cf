namespace Calsaria.Mts.Measurement
{
    partial class FFigureLinkAction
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FFigureLinkAction));
            this.cmdAddAssessment = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.cmdAddLinkMeasurement = new System.Windows.Forms.Button();
            this.cmdMergeFigures = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.errProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // helpProvider
            // 
            this.helpProvider.HelpNamespace = Calsaria.Mts.CHelp.GetHelpFileName();
            // 
            // cmdAddAssessment
            // 
            this.cmdAddAssessment.Dock = System.Windows.Forms.DockStyle.Top;
            this.cmdAddAssessment.Location = new System.Drawing.Point(0, 49);
            this.cmdAddAssessment.Margin = new System.Windows.Forms.Padding(4);
            this.cmdAddAssessment.Name = "cmdAddAssessment";
            this.cmdAddAssessment.Size = new System.Drawing.Size(381, 49);
            this.cmdAddAssessment.TabIndex = 1;
            this.cmdAddAssessment.Text = "Add Assessment";
            this.cmdAddAssessment.UseVisualStyleBackColor = true;
            this.cmdAddAssessment.Click += new System.EventHandler(this.cmdAddAssessment_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.Dock = System.Windows.Forms.DockStyle.Top;
            this.cmdCancel.Image = global::Calsaria.Mts.Measurement.Properties.Resources.img_x_16x16;
            this.cmdCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmdCancel.Location = new System.Drawing.Point(0, 147);
            this.cmdCancel.Margin = new System.Windows.Forms.Padding(4);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(381, 49);
            this.cmdCancel.TabIndex = 3;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // cmdAddLinkMeasurement
            // 
            this.cmdAddLinkMeasurement.Dock = System.Windows.Forms.DockStyle.Top;
            this.cmdAddLinkMeasurement.Image = global::Calsaria.Mts.Measurement.Properties.Resources.img_insert_link_24;
            this.cmdAddLinkMeasurement.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmdAddLinkMeasurement.Location = new System.Drawing.Point(0, 98);
            this.cmdAddLinkMeasurement.Margin = new System.Windows.Forms.Padding(4);
            this.cmdAddLinkMeasurement.Name = "cmdAddLinkMeasurement";
            this.cmdAddLinkMeasurement.Size = new System.Drawing.Size(381, 49);
            this.cmdAddLinkMeasurement.TabIndex = 2;
            this.cmdAddLinkMeasurement.Text = "Add measuement link";
            this.cmdAddLinkMeasurement.UseVisualStyleBackColor = true;
            this.cmdAddLinkMeasurement.Click += new System.EventHandler(this.cmdAddLinkMeasurement_Click);
            // 
            // cmdMergeFigures
            // 
            this.cmdMergeFigures.Dock = System.Windows.Forms.DockStyle.Top;
            this.cmdMergeFigures.Image = global::Calsaria.Mts.Measurement.Properties.Resources.img_group_objects_24;
            this.cmdMergeFigures.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmdMergeFigures.Location = new System.Drawing.Point(0, 0);
            this.cmdMergeFigures.Margin = new System.Windows.Forms.Padding(4);
            this.cmdMergeFigures.Name = "cmdMergeFigures";
            this.cmdMergeFigures.Size = new System.Drawing.Size(381, 49);
            this.cmdMergeFigures.TabIndex = 0;
            this.cmdMergeFigures.Text = "Merge figures";
            this.cmdMergeFigures.UseVisualStyleBackColor = true;
            this.cmdMergeFigures.Click += new System.EventHandler(this.cmdMergeFigures_Click);
            // 
            // FFigureLinkAction
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(381, 230);
            this.ControlBox = false;
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdAddLinkMeasurement);
            this.Controls.Add(this.cmdAddAssessment);
            this.Controls.Add(this.cmdMergeFigures);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(5);
            this.Name = "FFigureLinkAction";
            this.helpProvider.SetShowHelp(this, true);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select figure link action";
            this.Load += new System.EventHandler(this.FFigureLinkAction_Load);
            this.Controls.SetChildIndex(this.cmdMergeFigures, 0);
            this.Controls.SetChildIndex(this.cmdAddAssessment, 0);
            this.Controls.SetChildIndex(this.cmdAddLinkMeasurement, 0);
            this.Controls.SetChildIndex(this.cmdCancel, 0);
            ((System.ComponentModel.ISupportInitialize)(this.errProvider)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Button cmdMergeFigures;
        private System.Windows.Forms.Button cmdAddAssessment;
        private System.Windows.Forms.Button cmdAddLinkMeasurement;
        private System.Windows.Forms.Button cmdCancel;
    }
}
