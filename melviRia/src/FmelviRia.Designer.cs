namespace melviRia
{
	partial class FmelviRia
	{
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Verwendete Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Vom Windows Form-Designer generierter Code

		private void InitializeComponent()
		{
			this.grpDevices = new System.Windows.Forms.GroupBox();
			this.lvwDevices = new System.Windows.Forms.ListView();
			this.colAddress = new System.Windows.Forms.ColumnHeader();
			this.colDeviceType = new System.Windows.Forms.ColumnHeader();
			this.colSerialNumber = new System.Windows.Forms.ColumnHeader();
			this.colValue = new System.Windows.Forms.ColumnHeader();
			this.pnlButtons = new System.Windows.Forms.Panel();
			this.chkTrace = new System.Windows.Forms.CheckBox();
			this.cmdRefresh = new System.Windows.Forms.Button();
			this.cmdClose = new System.Windows.Forms.Button();
			this.stsStatus = new System.Windows.Forms.StatusStrip();
			this.lblDeviceCount = new System.Windows.Forms.ToolStripStatusLabel();
			this.lblWyBusVersion = new System.Windows.Forms.ToolStripStatusLabel();
			this.grpDevices.SuspendLayout();
			this.pnlButtons.SuspendLayout();
			this.stsStatus.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpDevices
			// 
			this.grpDevices.Controls.Add(this.lvwDevices);
			this.grpDevices.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grpDevices.Location = new System.Drawing.Point(0, 0);
			this.grpDevices.Name = "grpDevices";
			this.grpDevices.Padding = new System.Windows.Forms.Padding(6);
			this.grpDevices.Size = new System.Drawing.Size(584, 300);
			this.grpDevices.TabIndex = 0;
			this.grpDevices.TabStop = false;
			// 
			// lvwDevices
			// 
			this.lvwDevices.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.colAddress,
			this.colDeviceType,
			this.colSerialNumber,
			this.colValue});
			this.lvwDevices.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvwDevices.FullRowSelect = true;
			this.lvwDevices.GridLines = true;
			this.lvwDevices.HideSelection = false;
			this.lvwDevices.MultiSelect = false;
			this.lvwDevices.Name = "lvwDevices";
			this.lvwDevices.TabIndex = 0;
			this.lvwDevices.UseCompatibleStateImageBehavior = false;
			this.lvwDevices.View = System.Windows.Forms.View.Details;
			// 
			// colAddress
			// 
			this.colAddress.Width = 80;
			// 
			// colDeviceType
			// 
			this.colDeviceType.Width = 160;
			// 
			// colSerialNumber
			// 
			this.colSerialNumber.Width = 160;
			// 
			// colValue
			// 
			this.colValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.colValue.Width = 140;
			// 
			// pnlButtons
			// 
			this.pnlButtons.Controls.Add(this.chkTrace);
			this.pnlButtons.Controls.Add(this.cmdRefresh);
			this.pnlButtons.Controls.Add(this.cmdClose);
			this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlButtons.Location = new System.Drawing.Point(0, 300);
			this.pnlButtons.Name = "pnlButtons";
			this.pnlButtons.Size = new System.Drawing.Size(584, 40);
			this.pnlButtons.TabIndex = 1;
			// 
			// chkTrace
			// 
			this.chkTrace.AutoSize = true;
			this.chkTrace.Location = new System.Drawing.Point(12, 11);
			this.chkTrace.Name = "chkTrace";
			this.chkTrace.TabIndex = 0;
			// 
			// cmdRefresh
			// 
			this.cmdRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cmdRefresh.Location = new System.Drawing.Point(376, 7);
			this.cmdRefresh.Name = "cmdRefresh";
			this.cmdRefresh.Size = new System.Drawing.Size(95, 26);
			this.cmdRefresh.TabIndex = 1;
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			// 
			// cmdClose
			// 
			this.cmdClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cmdClose.Location = new System.Drawing.Point(477, 7);
			this.cmdClose.Name = "cmdClose";
			this.cmdClose.Size = new System.Drawing.Size(95, 26);
			this.cmdClose.TabIndex = 2;
			this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
			// 
			// stsStatus
			// 
			this.stsStatus.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.lblDeviceCount,
			this.lblWyBusVersion});
			this.stsStatus.Location = new System.Drawing.Point(0, 340);
			this.stsStatus.Name = "stsStatus";
			this.stsStatus.Size = new System.Drawing.Size(584, 22);
			this.stsStatus.TabIndex = 2;
			// 
			// lblDeviceCount
			// 
			this.lblDeviceCount.Name = "lblDeviceCount";
			this.lblDeviceCount.Spring = true;
			this.lblDeviceCount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblWyBusVersion
			// 
			this.lblWyBusVersion.Name = "lblWyBusVersion";
			// 
			// FmelviRia
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(584, 362);
			this.Controls.Add(this.grpDevices);
			this.Controls.Add(this.pnlButtons);
			this.Controls.Add(this.stsStatus);
			this.MinimumSize = new System.Drawing.Size(400, 250);
			this.Name = "FmelviRia";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.grpDevices.ResumeLayout(false);
			this.pnlButtons.ResumeLayout(false);
			this.pnlButtons.PerformLayout();
			this.stsStatus.ResumeLayout(false);
			this.stsStatus.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.GroupBox grpDevices;
		private System.Windows.Forms.ListView lvwDevices;
		private System.Windows.Forms.ColumnHeader colAddress;
		private System.Windows.Forms.ColumnHeader colDeviceType;
		private System.Windows.Forms.ColumnHeader colSerialNumber;
		private System.Windows.Forms.ColumnHeader colValue;
		private System.Windows.Forms.Panel pnlButtons;
		private System.Windows.Forms.CheckBox chkTrace;
		private System.Windows.Forms.Button cmdRefresh;
		private System.Windows.Forms.Button cmdClose;
		private System.Windows.Forms.StatusStrip stsStatus;
		private System.Windows.Forms.ToolStripStatusLabel lblDeviceCount;
		private System.Windows.Forms.ToolStripStatusLabel lblWyBusVersion;
	}
}
