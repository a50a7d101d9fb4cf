namespace Calsaria.Mts.Measurement
{
    partial class FChangeDeviceDirection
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FChangeDeviceDirection));
            this.lblInfoMeasurementDevice = new System.Windows.Forms.Label();
            this.pnlMeasurementDevice = new System.Windows.Forms.Panel();
            this.lblMeasurementDevice = new Calsaria.Mts.Controls.LabelMts();
            this.picMeasurementDevice = new System.Windows.Forms.PictureBox();
            this.cmdOK = new System.Windows.Forms.Button();
            this.lblInfoReferenceDevice = new System.Windows.Forms.Label();
            this.pnlReferenceDevice = new System.Windows.Forms.Panel();
            this.lblReferenceDevice = new Calsaria.Mts.Controls.LabelMts();
            this.picReferenceDevice = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.errProvider)).BeginInit();
            this.pnlMeasurementDevice.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picMeasurementDevice)).BeginInit();
            this.pnlReferenceDevice.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picReferenceDevice)).BeginInit();
            this.SuspendLayout();
            // 
            // lblInfoMeasurementDevice
            // 
            this.lblInfoMeasurementDevice.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblInfoMeasurementDevice.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblInfoMeasurementDevice.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInfoMeasurementDevice.Location = new System.Drawing.Point(0, 0);
            this.lblInfoMeasurementDevice.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblInfoMeasurementDevice.Name = "lblInfoMeasurementDevice";
            this.lblInfoMeasurementDevice.Size = new System.Drawing.Size(744, 61);
            this.lblInfoMeasurementDevice.TabIndex = 2;
            this.lblInfoMeasurementDevice.Text = "Information Text";
            this.lblInfoMeasurementDevice.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlMeasurementDevice
            // 
            this.pnlMeasurementDevice.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlMeasurementDevice.Controls.Add(this.lblMeasurementDevice);
            this.pnlMeasurementDevice.Controls.Add(this.picMeasurementDevice);
            this.pnlMeasurementDevice.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlMeasurementDevice.Location = new System.Drawing.Point(0, 61);
            this.pnlMeasurementDevice.Margin = new System.Windows.Forms.Padding(13, 12, 13, 12);
            this.pnlMeasurementDevice.Name = "pnlMeasurementDevice";
            this.pnlMeasurementDevice.Padding = new System.Windows.Forms.Padding(7, 6, 7, 6);
            this.pnlMeasurementDevice.Size = new System.Drawing.Size(744, 67);
            this.pnlMeasurementDevice.TabIndex = 6;
            // 
            // lblMeasurementDevice
            // 
            this.lblMeasurementDevice.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lblMeasurementDevice.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMeasurementDevice.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblMeasurementDevice.Location = new System.Drawing.Point(65, 7);
            this.lblMeasurementDevice.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblMeasurementDevice.Name = "lblMeasurementDevice";
            this.lblMeasurementDevice.SigmaBellShapeFocus = 0.5F;
            this.lblMeasurementDevice.SigmaBellShapeScale = 0.5F;
            this.lblMeasurementDevice.Size = new System.Drawing.Size(668, 49);
            this.lblMeasurementDevice.TabIndex = 7;
            this.lblMeasurementDevice.Text = "BlueLEVEL - L0001";
            this.lblMeasurementDevice.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // picMeasurementDevice
            // 
            this.picMeasurementDevice.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.picMeasurementDevice.Location = new System.Drawing.Point(4, 7);
            this.picMeasurementDevice.Margin = new System.Windows.Forms.Padding(4);
            this.picMeasurementDevice.Name = "picMeasurementDevice";
            this.picMeasurementDevice.Size = new System.Drawing.Size(53, 49);
            this.picMeasurementDevice.TabIndex = 6;
            this.picMeasurementDevice.TabStop = false;
            // 
            // cmdOK
            // 
            this.cmdOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdOK.Image = global::Calsaria.Mts.Measurement.Properties.Resources.dialog_img_check_24x24;
            this.cmdOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmdOK.Location = new System.Drawing.Point(524, 262);
            this.cmdOK.Margin = new System.Windows.Forms.Padding(4);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(219, 43);
            this.cmdOK.TabIndex = 7;
            this.cmdOK.Text = "OK";
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // lblInfoReferenceDevice
            // 
            this.lblInfoReferenceDevice.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblInfoReferenceDevice.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblInfoReferenceDevice.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInfoReferenceDevice.Location = new System.Drawing.Point(0, 128);
            this.lblInfoReferenceDevice.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblInfoReferenceDevice.Name = "lblInfoReferenceDevice";
            this.lblInfoReferenceDevice.Size = new System.Drawing.Size(744, 61);
            this.lblInfoReferenceDevice.TabIndex = 8;
            this.lblInfoReferenceDevice.Text = "Information Text";
            this.lblInfoReferenceDevice.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlReferenceDevice
            // 
            this.pnlReferenceDevice.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlReferenceDevice.Controls.Add(this.lblReferenceDevice);
            this.pnlReferenceDevice.Controls.Add(this.picReferenceDevice);
            this.pnlReferenceDevice.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlReferenceDevice.Location = new System.Drawing.Point(0, 189);
            this.pnlReferenceDevice.Margin = new System.Windows.Forms.Padding(13, 12, 13, 12);
            this.pnlReferenceDevice.Name = "pnlReferenceDevice";
            this.pnlReferenceDevice.Padding = new System.Windows.Forms.Padding(7, 6, 7, 6);
            this.pnlReferenceDevice.Size = new System.Drawing.Size(744, 67);
            this.pnlReferenceDevice.TabIndex = 9;
            // 
            // lblReferenceDevice
            // 
            this.lblReferenceDevice.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lblReferenceDevice.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblReferenceDevice.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblReferenceDevice.Location = new System.Drawing.Point(71, 7);
            this.lblReferenceDevice.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblReferenceDevice.Name = "lblReferenceDevice";
            this.lblReferenceDevice.SigmaBellShapeFocus = 0.5F;
            this.lblReferenceDevice.SigmaBellShapeScale = 0.5F;
            this.lblReferenceDevice.Size = new System.Drawing.Size(662, 49);
            this.lblReferenceDevice.TabIndex = 7;
            this.lblReferenceDevice.Text = "BlueLEVEL - L0001";
            this.lblReferenceDevice.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // picReferenceDevice
            // 
            this.picReferenceDevice.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.picReferenceDevice.Location = new System.Drawing.Point(4, 7);
            this.picReferenceDevice.Margin = new System.Windows.Forms.Padding(4);
            this.picReferenceDevice.Name = "picReferenceDevice";
            this.picReferenceDevice.Size = new System.Drawing.Size(53, 49);
            this.picReferenceDevice.TabIndex = 6;
            this.picReferenceDevice.TabStop = false;
            // 
            // FChangeDeviceDirection
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(744, 308);
            this.ControlBox = false;
            this.Controls.Add(this.pnlReferenceDevice);
            this.Controls.Add(this.lblInfoReferenceDevice);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.pnlMeasurementDevice);
            this.Controls.Add(this.lblInfoMeasurementDevice);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(7, 6, 7, 6);
            this.Name = "FChangeDeviceDirection";
            this.helpProvider.SetShowHelp(this, true);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FChangeDeviceDirection";
            this.Load += new System.EventHandler(this.FChangeDeviceDirection_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FChangeDeviceDirection_KeyDown);
            this.Controls.SetChildIndex(this.lblInfoMeasurementDevice, 0);
            this.Controls.SetChildIndex(this.pnlMeasurementDevice, 0);
            this.Controls.SetChildIndex(this.cmdOK, 0);
            this.Controls.SetChildIndex(this.lblInfoReferenceDevice, 0);
            this.Controls.SetChildIndex(this.pnlReferenceDevice, 0);
            ((System.ComponentModel.ISupportInitialize)(this.errProvider)).EndInit();
            this.pnlMeasurementDevice.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picMeasurementDevice)).EndInit();
            this.pnlReferenceDevice.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picReferenceDevice)).EndInit();
            this.ResumeLayout(false);

        }

        protected System.Windows.Forms.Label lblInfoMeasurementDevice;
        private System.Windows.Forms.Panel pnlMeasurementDevice;
        protected Calsaria.Mts.Controls.LabelMts lblMeasurementDevice;
        private System.Windows.Forms.PictureBox picMeasurementDevice;
        private System.Windows.Forms.Button cmdOK;
        protected System.Windows.Forms.Label lblInfoReferenceDevice;
        private System.Windows.Forms.Panel pnlReferenceDevice;
        protected Calsaria.Mts.Controls.LabelMts lblReferenceDevice;
        private System.Windows.Forms.PictureBox picReferenceDevice;
    }
}
