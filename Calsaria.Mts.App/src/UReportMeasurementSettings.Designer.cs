namespace Calsaria.Mts.App
{
    partial class UReportMeasurementSettings
    {

        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
			this.grdMeasurementSettings = new System.Windows.Forms.DataGridView();
			this.colSettingImage = new System.Windows.Forms.DataGridViewImageColumn();
			this.colSettingName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colSettingValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.lblHeader = new System.Windows.Forms.Label();
			this.lblFigureGroupHeader = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.grdMeasurementSettings)).BeginInit();
			this.SuspendLayout();
			// 
			// grdMeasurementSettings
			// 
			this.grdMeasurementSettings.AllowUserToAddRows = false;
			this.grdMeasurementSettings.AllowUserToResizeRows = false;
			this.grdMeasurementSettings.BackgroundColor = System.Drawing.Color.White;
			this.grdMeasurementSettings.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.grdMeasurementSettings.ColumnHeadersHeight = 21;
			this.grdMeasurementSettings.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			this.grdMeasurementSettings.ColumnHeadersVisible = false;
			this.grdMeasurementSettings.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colSettingImage,
            this.colSettingName,
            this.colSettingValue});
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.White;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.Black;
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.grdMeasurementSettings.DefaultCellStyle = dataGridViewCellStyle1;
			this.grdMeasurementSettings.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grdMeasurementSettings.GridColor = System.Drawing.Color.White;
			this.grdMeasurementSettings.Location = new System.Drawing.Point(1, 47);
			this.grdMeasurementSettings.Name = "grdMeasurementSettings";
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.White;
			dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.Black;
			dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.grdMeasurementSettings.RowHeadersDefaultCellStyle = dataGridViewCellStyle2;
			this.grdMeasurementSettings.RowHeadersVisible = false;
			this.grdMeasurementSettings.ScrollBars = System.Windows.Forms.ScrollBars.None;
			this.grdMeasurementSettings.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.grdMeasurementSettings.Size = new System.Drawing.Size(334, 141);
			this.grdMeasurementSettings.TabIndex = 0;
			this.grdMeasurementSettings.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdMeasurementSettings_CellContentClick);
			this.grdMeasurementSettings.KeyDown += new System.Windows.Forms.KeyEventHandler(this.grdMeasurementSettings_KeyDown);
			this.grdMeasurementSettings.MouseDown += new System.Windows.Forms.MouseEventHandler(this.grdMeasurementSettings_MouseDown);
			// 
			// colSettingImage
			// 
			this.colSettingImage.HeaderText = "";
			this.colSettingImage.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
			this.colSettingImage.Name = "colSettingImage";
			this.colSettingImage.ReadOnly = true;
			this.colSettingImage.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.colSettingImage.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			this.colSettingImage.Width = 50;
			// 
			// colSettingName
			// 
			this.colSettingName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			dataGridViewCellStyle3.Font = new System.Drawing.Font("Arial", 9F);
			this.colSettingName.DefaultCellStyle = dataGridViewCellStyle3;
			this.colSettingName.HeaderText = "";
			this.colSettingName.Name = "colSettingName";
			this.colSettingName.ReadOnly = true;
			// 
			// colSettingValue
			// 
			this.colSettingValue.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			dataGridViewCellStyle4.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
			this.colSettingValue.DefaultCellStyle = dataGridViewCellStyle4;
			this.colSettingValue.HeaderText = "";
			this.colSettingValue.Name = "colSettingValue";
			this.colSettingValue.ReadOnly = true;
			this.colSettingValue.Width = 125;
			// 
			// lblHeader
			// 
			this.lblHeader.BackColor = System.Drawing.Color.Gainsboro;
			this.lblHeader.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
			this.lblHeader.Location = new System.Drawing.Point(1, 1);
			this.lblHeader.Name = "lblHeader";
			this.lblHeader.Size = new System.Drawing.Size(334, 23);
			this.lblHeader.TabIndex = 1;
			this.lblHeader.Text = "Measurement settings";
			this.lblHeader.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblHeader.Paint += new System.Windows.Forms.PaintEventHandler(this.lblHeader_Paint);
			this.lblHeader.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblHeader_MouseDown);
			// 
			// lblFigureGroupHeader
			// 
			this.lblFigureGroupHeader.BackColor = System.Drawing.Color.WhiteSmoke;
			this.lblFigureGroupHeader.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblFigureGroupHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.lblFigureGroupHeader.Location = new System.Drawing.Point(1, 24);
			this.lblFigureGroupHeader.Name = "lblFigureGroupHeader";
			this.lblFigureGroupHeader.Size = new System.Drawing.Size(334, 23);
			this.lblFigureGroupHeader.TabIndex = 2;
			this.lblFigureGroupHeader.Text = "Fugure 1";
			this.lblFigureGroupHeader.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblFigureGroupHeader.Paint += new System.Windows.Forms.PaintEventHandler(this.lblFigureGroupHeader_Paint);
			this.lblFigureGroupHeader.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblFigureGroupHeader_MouseDown);
			// 
			// UReportMeasurementSettings
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.grdMeasurementSettings);
			this.Controls.Add(this.lblFigureGroupHeader);
			this.Controls.Add(this.lblHeader);
			this.Name = "UReportMeasurementSettings";
			this.Size = new System.Drawing.Size(336, 189);
			this.Load += new System.EventHandler(this.UReportMeasurementGraphic_Load);
			this.Resize += new System.EventHandler(this.UReportMeasurementSettings_Resize);
			((System.ComponentModel.ISupportInitialize)(this.grdMeasurementSettings)).EndInit();
			this.ResumeLayout(false);

        }

        #endregion
		
		private System.Windows.Forms.DataGridView grdMeasurementSettings;
		private System.Windows.Forms.Label lblHeader;
		private System.Windows.Forms.Label lblFigureGroupHeader;
		private System.Windows.Forms.DataGridViewImageColumn colSettingImage;
		private System.Windows.Forms.DataGridViewTextBoxColumn colSettingName;
		private System.Windows.Forms.DataGridViewTextBoxColumn colSettingValue;
	}
}
