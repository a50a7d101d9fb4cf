namespace Calsaria.Mts.Measurement
{
	partial class FSetInstrumentAngularError
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FSetInstrumentAngularError));
			this.picInstrumentAngularError = new System.Windows.Forms.PictureBox();
			this.nudInstrumentAngularError = new System.Windows.Forms.NumericUpDown();
			this.lblInstrumentAngularErrorUnit = new System.Windows.Forms.Label();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.optInstrumentAngularError = new System.Windows.Forms.RadioButton();
			this.optDeterminedByMeasurement = new System.Windows.Forms.RadioButton();
			this.picDeterminedByMeasurement = new System.Windows.Forms.PictureBox();
			this.cmdOK = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.errProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picInstrumentAngularError)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudInstrumentAngularError)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picDeterminedByMeasurement)).BeginInit();
			this.SuspendLayout();
			// 
			// helpProvider
			// 
			this.helpProvider.HelpNamespace = Calsaria.Mts.CHelp.GetHelpFileName();
			// 
			// picInstrumentAngularError
			// 
			this.picInstrumentAngularError.BackgroundImage = global::Calsaria.Mts.Measurement.Properties.Resources.img_angular_error_32;
			this.picInstrumentAngularError.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.picInstrumentAngularError.Location = new System.Drawing.Point(16, 15);
			this.picInstrumentAngularError.Margin = new System.Windows.Forms.Padding(4);
			this.picInstrumentAngularError.Name = "picInstrumentAngularError";
			this.picInstrumentAngularError.Size = new System.Drawing.Size(40, 40);
			this.picInstrumentAngularError.TabIndex = 1;
			this.picInstrumentAngularError.TabStop = false;
			// 
			// nudInstrumentAngularError
			// 
			this.nudInstrumentAngularError.DecimalPlaces = 2;
			this.nudInstrumentAngularError.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.nudInstrumentAngularError.Location = new System.Drawing.Point(501, 18);
			this.nudInstrumentAngularError.Margin = new System.Windows.Forms.Padding(4);
			this.nudInstrumentAngularError.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
			this.nudInstrumentAngularError.Minimum = new decimal(new int[] { 1000, 0, 0, -2147483648 });
			this.nudInstrumentAngularError.Name = "nudInstrumentAngularError";
			this.nudInstrumentAngularError.Size = new System.Drawing.Size(96, 34);
			this.nudInstrumentAngularError.TabIndex = 2;
			this.nudInstrumentAngularError.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.nudInstrumentAngularError.KeyDown += new System.Windows.Forms.KeyEventHandler(this.nudInstrumentAngularError_KeyDown);
			// 
			// lblInstrumentAngularErrorUnit
			// 
			this.lblInstrumentAngularErrorUnit.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblInstrumentAngularErrorUnit.Location = new System.Drawing.Point(605, 15);
			this.lblInstrumentAngularErrorUnit.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblInstrumentAngularErrorUnit.Name = "lblInstrumentAngularErrorUnit";
			this.lblInstrumentAngularErrorUnit.Size = new System.Drawing.Size(97, 37);
			this.lblInstrumentAngularErrorUnit.TabIndex = 3;
			this.lblInstrumentAngularErrorUnit.Text = "[um/m]";
			this.lblInstrumentAngularErrorUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cmdCancel
			// 
			this.cmdCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cmdCancel.Image = global::Calsaria.Mts.Measurement.Properties.Resources.img_dialog_cancel_24x24;
			this.cmdCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.cmdCancel.Location = new System.Drawing.Point(16, 103);
			this.cmdCancel.Margin = new System.Windows.Forms.Padding(4);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(340, 52);
			this.cmdCancel.TabIndex = 5;
			this.cmdCancel.Text = "Cancel";
			this.cmdCancel.UseVisualStyleBackColor = true;
			this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
			// 
			// optInstrumentAngularError
			// 
			this.optInstrumentAngularError.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.optInstrumentAngularError.Location = new System.Drawing.Point(77, 15);
			this.optInstrumentAngularError.Margin = new System.Windows.Forms.Padding(4);
			this.optInstrumentAngularError.Name = "optInstrumentAngularError";
			this.optInstrumentAngularError.Size = new System.Drawing.Size(416, 37);
			this.optInstrumentAngularError.TabIndex = 6;
			this.optInstrumentAngularError.TabStop = true;
			this.optInstrumentAngularError.Text = "Winkelkorrektur";
			this.optInstrumentAngularError.UseVisualStyleBackColor = true;
			// 
			// optDeterminedByMeasurement
			// 
			this.optDeterminedByMeasurement.Checked = true;
			this.optDeterminedByMeasurement.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.optDeterminedByMeasurement.Location = new System.Drawing.Point(77, 59);
			this.optDeterminedByMeasurement.Margin = new System.Windows.Forms.Padding(4);
			this.optDeterminedByMeasurement.Name = "optDeterminedByMeasurement";
			this.optDeterminedByMeasurement.Size = new System.Drawing.Size(604, 37);
			this.optDeterminedByMeasurement.TabIndex = 7;
			this.optDeterminedByMeasurement.TabStop = true;
			this.optDeterminedByMeasurement.Text = "Durch Messen ermitteln";
			this.optDeterminedByMeasurement.UseVisualStyleBackColor = true;
			// 
			// picDeterminedByMeasurement
			// 
			this.picDeterminedByMeasurement.Location = new System.Drawing.Point(16, 59);
			this.picDeterminedByMeasurement.Margin = new System.Windows.Forms.Padding(4);
			this.picDeterminedByMeasurement.Name = "picDeterminedByMeasurement";
			this.picDeterminedByMeasurement.Size = new System.Drawing.Size(40, 37);
			this.picDeterminedByMeasurement.TabIndex = 8;
			this.picDeterminedByMeasurement.TabStop = false;
			// 
			// cmdOK
			// 
			this.cmdOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cmdOK.Image = global::Calsaria.Mts.Measurement.Properties.Resources.dialog_img_check_24x24;
			this.cmdOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.cmdOK.Location = new System.Drawing.Point(363, 103);
			this.cmdOK.Margin = new System.Windows.Forms.Padding(4);
			this.cmdOK.Name = "cmdOK";
			this.cmdOK.Size = new System.Drawing.Size(340, 52);
			this.cmdOK.TabIndex = 9;
			this.cmdOK.Text = "OK";
			this.cmdOK.UseVisualStyleBackColor = true;
			this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
			// 
			// FSetInstrumentAngularError
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.AutoSize = true;
			this.ClientSize = new System.Drawing.Size(708, 160);
			this.ControlBox = false;
			this.Controls.Add(this.cmdOK);
			this.Controls.Add(this.picDeterminedByMeasurement);
			this.Controls.Add(this.optDeterminedByMeasurement);
			this.Controls.Add(this.optInstrumentAngularError);
			this.Controls.Add(this.cmdCancel);
			this.Controls.Add(this.lblInstrumentAngularErrorUnit);
			this.Controls.Add(this.nudInstrumentAngularError);
			this.Controls.Add(this.picInstrumentAngularError);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.Name = "FSetInstrumentAngularError";
			this.helpProvider.SetShowHelp(this, true);
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Winkelkorrektur";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.FSetInstrumentAngularError_Load);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FSetInstrumentAngularError_KeyDown);
			this.Controls.SetChildIndex(this.picInstrumentAngularError, 0);
			this.Controls.SetChildIndex(this.nudInstrumentAngularError, 0);
			this.Controls.SetChildIndex(this.lblInstrumentAngularErrorUnit, 0);
			this.Controls.SetChildIndex(this.cmdCancel, 0);
			this.Controls.SetChildIndex(this.optInstrumentAngularError, 0);
			this.Controls.SetChildIndex(this.optDeterminedByMeasurement, 0);
			this.Controls.SetChildIndex(this.picDeterminedByMeasurement, 0);
			this.Controls.SetChildIndex(this.cmdOK, 0);
			((System.ComponentModel.ISupportInitialize)(this.errProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picInstrumentAngularError)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudInstrumentAngularError)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picDeterminedByMeasurement)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		private System.Windows.Forms.PictureBox picInstrumentAngularError;
		private System.Windows.Forms.NumericUpDown nudInstrumentAngularError;
		private System.Windows.Forms.Label lblInstrumentAngularErrorUnit;
		private System.Windows.Forms.Button cmdCancel;
		private System.Windows.Forms.RadioButton optInstrumentAngularError;
		private System.Windows.Forms.RadioButton optDeterminedByMeasurement;
		private System.Windows.Forms.PictureBox picDeterminedByMeasurement;
		private System.Windows.Forms.Button cmdOK;
	}
}
