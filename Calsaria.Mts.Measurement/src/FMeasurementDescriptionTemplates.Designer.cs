namespace Calsaria.Mts.Measurement
{
    partial class FMeasurementDescriptionTemplates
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.grdMeasurementDescriptionTemplates = new Calsaria.Mts.Controls.DataGridViewMts();
            this.hstCommitCancelDelete = new System.Windows.Forms.Integration.ElementHost();
            this.mnuCommitCancelDelete = new Calsaria.Mts.Controls.UCommitCancelDelete();
            this.cmnDescriptionTemplates = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuConfiguration = new System.Windows.Forms.ToolStripMenuItem();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCompany = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCustomer = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colOrderNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colMachineType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDateBegin = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDateEnd = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTemperatureTopBegin = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTemperatureTopEnd = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTemperatureBottomBegin = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTemperatureBottomEnd = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDimension = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCondition = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCostCentre = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colInstallationSite = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCertificateNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colHumidityBegin = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colHumidityEnd = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCreationDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colMaterial = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colA1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colA2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colA3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colA4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colA5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colA6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colA7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colA8 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colA9 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.errProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdMeasurementDescriptionTemplates)).BeginInit();
            this.cmnDescriptionTemplates.SuspendLayout();
            this.SuspendLayout();
            // 
            // helpProvider
            // 
            this.helpProvider.HelpNamespace = Calsaria.Mts.CHelp.GetHelpFileName();
            // 
            // grdMeasurementDescriptionTemplates
            // 
            this.grdMeasurementDescriptionTemplates.AllowUserToAddRows = false;
            this.grdMeasurementDescriptionTemplates.AllowUserToOrderColumns = true;
            this.grdMeasurementDescriptionTemplates.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.grdMeasurementDescriptionTemplates.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.grdMeasurementDescriptionTemplates.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdMeasurementDescriptionTemplates.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colName,
            this.colCompany,
            this.colCustomer,
            this.colOrderNumber,
            this.colMachineType,
            this.colDateBegin,
            this.colDateEnd,
            this.colTemperatureTopBegin,
            this.colTemperatureTopEnd,
            this.colTemperatureBottomBegin,
            this.colTemperatureBottomEnd,
            this.colDescription,
            this.colDimension,
            this.colCondition,
            this.colCostCentre,
            this.colInstallationSite,
            this.colCertificateNumber,
            this.colHumidityBegin,
            this.colHumidityEnd,
            this.colCreationDate,
            this.colMaterial,
            this.colA1,
            this.colA2,
            this.colA3,
            this.colA4,
            this.colA5,
            this.colA6,
            this.colA7,
            this.colA8,
            this.colA9});
            this.grdMeasurementDescriptionTemplates.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdMeasurementDescriptionTemplates.Location = new System.Drawing.Point(4, 63);
            this.grdMeasurementDescriptionTemplates.MultiSelect = false;
            this.grdMeasurementDescriptionTemplates.Name = "grdMeasurementDescriptionTemplates";
            this.grdMeasurementDescriptionTemplates.RowHeadersVisible = false;
            this.grdMeasurementDescriptionTemplates.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grdMeasurementDescriptionTemplates.Size = new System.Drawing.Size(947, 402);
            this.grdMeasurementDescriptionTemplates.TabIndex = 1;
            this.grdMeasurementDescriptionTemplates.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdMeasurementDescriptionTemplates_CellDoubleClick);
            this.grdMeasurementDescriptionTemplates.ColumnDisplayIndexChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.grdMeasurementDescriptionTemplates_ColumnDisplayIndexChanged);
            this.grdMeasurementDescriptionTemplates.ColumnWidthChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.grdMeasurementDescriptionTemplates_ColumnWidthChanged);
            this.grdMeasurementDescriptionTemplates.MouseDown += new System.Windows.Forms.MouseEventHandler(this.grdMeasurementDescriptionTemplates_MouseDown);
            // 
            // hstCommitCancelDelete
            // 
            this.hstCommitCancelDelete.AutoSize = true;
            this.hstCommitCancelDelete.Dock = System.Windows.Forms.DockStyle.Top;
            this.hstCommitCancelDelete.Location = new System.Drawing.Point(0, 0);
            this.hstCommitCancelDelete.Name = "hstCommitCancelDelete";
            this.hstCommitCancelDelete.Size = new System.Drawing.Size(954, 57);
            this.hstCommitCancelDelete.TabIndex = 2;
            this.hstCommitCancelDelete.Text = "elementHost1";
            this.hstCommitCancelDelete.Child = this.mnuCommitCancelDelete;
            // 
            // cmnDescriptionTemplates
            // 
            this.cmnDescriptionTemplates.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuConfiguration});
            this.cmnDescriptionTemplates.Name = "cmnDescriptionTemplates";
            this.cmnDescriptionTemplates.Size = new System.Drawing.Size(149, 26);
            // 
            // mnuConfiguration
            // 
            this.mnuConfiguration.Image = global::Calsaria.Mts.Measurement.Properties.Resources.img_config_16;
            this.mnuConfiguration.Name = "mnuConfiguration";
            this.mnuConfiguration.Size = new System.Drawing.Size(148, 22);
            this.mnuConfiguration.Text = "Configuration";
            this.mnuConfiguration.Click += new System.EventHandler(this.mnuConfiguration_Click);
            // 
            // colName
            // 
            this.colName.DataPropertyName = "name";
            this.colName.HeaderText = "Name";
            this.colName.Name = "colName";
            this.colName.ReadOnly = true;
            // 
            // colCompany
            // 
            this.colCompany.DataPropertyName = "company";
            this.colCompany.HeaderText = "Company";
            this.colCompany.Name = "colCompany";
            this.colCompany.ReadOnly = true;
            // 
            // colCustomer
            // 
            this.colCustomer.DataPropertyName = "customer";
            this.colCustomer.HeaderText = "Customer";
            this.colCustomer.Name = "colCustomer";
            this.colCustomer.ReadOnly = true;
            // 
            // colOrderNumber
            // 
            this.colOrderNumber.DataPropertyName = "order_number";
            this.colOrderNumber.HeaderText = "Order Number";
            this.colOrderNumber.Name = "colOrderNumber";
            this.colOrderNumber.ReadOnly = true;
            // 
            // colMachineType
            // 
            this.colMachineType.DataPropertyName = "machine_type";
            this.colMachineType.HeaderText = "MachineType";
            this.colMachineType.Name = "colMachineType";
            this.colMachineType.ReadOnly = true;
            // 
            // colTemperatureTopBegin
            // 
            this.colTemperatureTopBegin.DataPropertyName = "temperature_top_begin";
            this.colTemperatureTopBegin.HeaderText = "Temp. Top Start";
            this.colTemperatureTopBegin.Name = "colTemperatureTopBegin";
            this.colTemperatureTopBegin.ReadOnly = true;
            // 
            // colTemperatureTopEnd
            // 
            this.colTemperatureTopEnd.DataPropertyName = "temperature_top_end";
            this.colTemperatureTopEnd.HeaderText = "Temp. End";
            this.colTemperatureTopEnd.Name = "colTemperatureTopEnd";
            this.colTemperatureTopEnd.ReadOnly = true;
            // 
            // colTemperatureBottomBegin
            // 
            this.colTemperatureBottomBegin.DataPropertyName = "temperature_bottom_begin";
            this.colTemperatureBottomBegin.HeaderText = "Temp. Bottom Start";
            this.colTemperatureBottomBegin.Name = "colTemperatureBottomBegin";
            this.colTemperatureBottomBegin.ReadOnly = true;
            // 
            // colTemperatureBottomEnd
            // 
            this.colTemperatureBottomEnd.DataPropertyName = "temperature_bottom_end";
            this.colTemperatureBottomEnd.HeaderText = "Temp. Bottom End";
            this.colTemperatureBottomEnd.Name = "colTemperatureBottomEnd";
            this.colTemperatureBottomEnd.ReadOnly = true;
            // 
            // colDescription
            // 
            this.colDescription.DataPropertyName = "description";
            this.colDescription.HeaderText = "description";
            this.colDescription.Name = "colDescription";
            this.colDescription.ReadOnly = true;
            this.colDescription.Width = 244;
            // 
            // colDimension
            // 
            this.colDimension.DataPropertyName = "dimension";
            this.colDimension.HeaderText = "Dimension";
            this.colDimension.Name = "colDimension";
            this.colDimension.ReadOnly = true;
            this.colDimension.Visible = false;
            // 
            // colCondition
            // 
            this.colCondition.DataPropertyName = "condition";
            this.colCondition.HeaderText = "Condition";
            this.colCondition.Name = "colCondition";
            this.colCondition.ReadOnly = true;
            this.colCondition.Visible = false;
            // 
            // colCostCentre
            // 
            this.colCostCentre.DataPropertyName = "cost_centre";
            this.colCostCentre.HeaderText = "Cost Centre";
            this.colCostCentre.Name = "colCostCentre";
            this.colCostCentre.ReadOnly = true;
            this.colCostCentre.Visible = false;
            // 
            // colInstallationSite
            // 
            this.colInstallationSite.DataPropertyName = "installation_site";
            this.colInstallationSite.HeaderText = "Installation Site";
            this.colInstallationSite.Name = "colInstallationSite";
            this.colInstallationSite.ReadOnly = true;
            this.colInstallationSite.Visible = false;
            // 
            // colCertificateNumber
            // 
            this.colCertificateNumber.DataPropertyName = "certificate_number";
            this.colCertificateNumber.HeaderText = "Certificate Number";
            this.colCertificateNumber.Name = "colCertificateNumber";
            this.colCertificateNumber.ReadOnly = true;
            this.colCertificateNumber.Visible = false;
            // 
            // colHumidityBegin
            // 
            this.colHumidityBegin.DataPropertyName = "humidity_begin";
            this.colHumidityBegin.HeaderText = "Humidity Begin";
            this.colHumidityBegin.Name = "colHumidityBegin";
            this.colHumidityBegin.ReadOnly = true;
            this.colHumidityBegin.Visible = false;
            // 
            // colHumidityEnd
            // 
            this.colHumidityEnd.DataPropertyName = "humidity_end";
            this.colHumidityEnd.HeaderText = "Humidity End";
            this.colHumidityEnd.Name = "colHumidityEnd";
            this.colHumidityEnd.ReadOnly = true;
            this.colHumidityEnd.Visible = false;
            // 
            // colCreationDate
            // 
            this.colCreationDate.DataPropertyName = "creation_date";
            this.colCreationDate.HeaderText = "CreationDate";
            this.colCreationDate.Name = "colCreationDate";
            this.colCreationDate.ReadOnly = true;
            this.colCreationDate.Visible = false;
            // 
            // colMaterial
            // 
            this.colMaterial.DataPropertyName = "material";
            this.colMaterial.HeaderText = "Material";
            this.colMaterial.Name = "colMaterial";
            this.colMaterial.ReadOnly = true;
            this.colMaterial.Visible = false;
            // 
            // colDateBegin
            // 
            this.colDateBegin.DataPropertyName = "date_time_begin";
            this.colDateBegin.HeaderText = "Begin";
            this.colDateBegin.Name = "colDateBegin";
            this.colDateBegin.ReadOnly = true;
            this.colDateBegin.Visible = false;
            // 
            // colDateEnd
            // 
            this.colDateEnd.DataPropertyName = "date_time_end";
            this.colDateEnd.HeaderText = "End";
            this.colDateEnd.Name = "colDateEnd";
            this.colDateEnd.ReadOnly = true;
            this.colDateEnd.Visible = false;
            // 
            // colA1
            // 
            this.colA1.DataPropertyName = "a1";
            this.colA1.HeaderText = "A1";
            this.colA1.Name = "colA1";
            this.colA1.ReadOnly = true;
            this.colA1.Visible = false;
            // 
            // colA2
            // 
            this.colA2.DataPropertyName = "a2";
            this.colA2.HeaderText = "A2";
            this.colA2.Name = "colA2";
            this.colA2.ReadOnly = true;
            this.colA2.Visible = false;
            // 
            // colA3
            // 
            this.colA3.DataPropertyName = "a3";
            this.colA3.HeaderText = "A3";
            this.colA3.Name = "colA3";
            this.colA3.ReadOnly = true;
            this.colA3.Visible = false;
            // 
            // colA4
            // 
            this.colA4.DataPropertyName = "a4";
            this.colA4.HeaderText = "A4";
            this.colA4.Name = "colA4";
            this.colA4.ReadOnly = true;
            this.colA4.Visible = false;
            // 
            // colA5
            // 
            this.colA5.DataPropertyName = "a5";
            this.colA5.HeaderText = "A5";
            this.colA5.Name = "colA5";
            this.colA5.ReadOnly = true;
            this.colA5.Visible = false;
            // 
            // colA6
            // 
            this.colA6.DataPropertyName = "a6";
            this.colA6.HeaderText = "A6";
            this.colA6.Name = "colA6";
            this.colA6.ReadOnly = true;
            this.colA6.Visible = false;
            // 
            // colA7
            // 
            this.colA7.DataPropertyName = "a7";
            this.colA7.HeaderText = "A7";
            this.colA7.Name = "colA7";
            this.colA7.ReadOnly = true;
            this.colA7.Visible = false;
            // 
            // colA8
            // 
            this.colA8.DataPropertyName = "a8";
            this.colA8.HeaderText = "A8";
            this.colA8.Name = "colA8";
            this.colA8.ReadOnly = true;
            this.colA8.Visible = false;
            // 
            // colA9
            // 
            this.colA9.DataPropertyName = "a9";
            this.colA9.HeaderText = "A9";
            this.colA9.Name = "colA9";
            this.colA9.ReadOnly = true;
            this.colA9.Visible = false;
            // 
            // FMeasurementDescriptionTemplates
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(954, 468);
            this.Controls.Add(this.grdMeasurementDescriptionTemplates);
            this.Controls.Add(this.hstCommitCancelDelete);
            this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
            this.MaximizeBox = true;
            this.MinimizeBox = true;
            this.Name = "FMeasurementDescriptionTemplates";
            this.helpProvider.SetShowHelp(this, true);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FMeasurementDescriptionTemplates";
            this.WindowState = System.Windows.Forms.FormWindowState.Normal;
            this.Load += new System.EventHandler(this.FMeasurementDescriptionTemplates_Load);
            this.Controls.SetChildIndex(this.hstCommitCancelDelete, 0);
            this.Controls.SetChildIndex(this.grdMeasurementDescriptionTemplates, 0);
            ((System.ComponentModel.ISupportInitialize)(this.errProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdMeasurementDescriptionTemplates)).EndInit();
            this.cmnDescriptionTemplates.ResumeLayout(false);
            this.ResumeLayout(false);

        }

		#endregion

        private Controls.DataGridViewMts grdMeasurementDescriptionTemplates;
        private System.Windows.Forms.Integration.ElementHost hstCommitCancelDelete;
        private Controls.UCommitCancelDelete mnuCommitCancelDelete;
        private System.Windows.Forms.ContextMenuStrip cmnDescriptionTemplates;
        private System.Windows.Forms.ToolStripMenuItem mnuConfiguration;
        private System.Windows.Forms.DataGridViewTextBoxColumn colName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCompany;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCustomer;
        private System.Windows.Forms.DataGridViewTextBoxColumn colOrderNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn colMachineType;
        private System.Windows.Forms.DataGridViewTextBoxColumn colTemperatureTopBegin;
        private System.Windows.Forms.DataGridViewTextBoxColumn colTemperatureTopEnd;
        private System.Windows.Forms.DataGridViewTextBoxColumn colTemperatureBottomBegin;
        private System.Windows.Forms.DataGridViewTextBoxColumn colTemperatureBottomEnd;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDescription;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDimension;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCondition;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCostCentre;
        private System.Windows.Forms.DataGridViewTextBoxColumn colInstallationSite;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCertificateNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn colHumidityBegin;
        private System.Windows.Forms.DataGridViewTextBoxColumn colHumidityEnd;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCreationDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn colMaterial;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDateBegin;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDateEnd;
        private System.Windows.Forms.DataGridViewTextBoxColumn colA1;
        private System.Windows.Forms.DataGridViewTextBoxColumn colA2;
        private System.Windows.Forms.DataGridViewTextBoxColumn colA3;
        private System.Windows.Forms.DataGridViewTextBoxColumn colA4;
        private System.Windows.Forms.DataGridViewTextBoxColumn colA5;
        private System.Windows.Forms.DataGridViewTextBoxColumn colA6;
        private System.Windows.Forms.DataGridViewTextBoxColumn colA7;
        private System.Windows.Forms.DataGridViewTextBoxColumn colA8;
        private System.Windows.Forms.DataGridViewTextBoxColumn colA9;
    }
}
