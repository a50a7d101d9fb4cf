using Calsaria.Mts.Controls;

namespace Calsaria.Mts.App
{
    partial class FSavedMeasurementViewer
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FSavedMeasurementViewer));
            this.grdMeasurements = new Calsaria.Mts.Controls.DataGridViewMts();
            this.colID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colUser = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCompany = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCustomer = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colOrderNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colMachineType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSerialNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDimension = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCondition = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCostCentre = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colInstallationSite = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCertificateNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTemperatureBegin = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTemperatureEnd = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTemperatureTopBegin = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTemperatureTopEnd = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTemperatureBottomBegin = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTemperatureBottomEnd = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colHumidity = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colHumidityBegin = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colHumidityEnd = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCreationDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colMaterial = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDateTimeBegin = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDateTimeEnd = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colA1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colA2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colA3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colA4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colA5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colA6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colA7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colA8 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colA9 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colIsSelected = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lvwMeasurements = new Calsaria.Mts.Controls.ListViewMts();
            this.colNameLw = new System.Windows.Forms.ColumnHeader();
            this.colDescriptionLw = new System.Windows.Forms.ColumnHeader();
            this.imgLargeList = new System.Windows.Forms.ImageList(this.components);
            this.imgSmallList = new System.Windows.Forms.ImageList(this.components);
            this.picBranding = new System.Windows.Forms.PictureBox();
            this.cmsSavedMeasurementsGrid = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuConfiguration = new System.Windows.Forms.ToolStripMenuItem();
            this.hstMenu = new System.Windows.Forms.Integration.ElementHost();
            this.mnuLoadMeasurement = new UMenuLoadTemplate();
            ((System.ComponentModel.ISupportInitialize)(this.errProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdMeasurements)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBranding)).BeginInit();
            this.cmsSavedMeasurementsGrid.SuspendLayout();
            this.SuspendLayout();
            // 
            // helpProvider
            // 
            this.helpProvider.HelpNamespace = Calsaria.Mts.CHelp.GetHelpFileName();
            // 
            // grdMeasurements
            // 
            this.grdMeasurements.AllowUserToAddRows = false;
            this.grdMeasurements.AllowUserToDeleteRows = false;
            this.grdMeasurements.AllowUserToOrderColumns = true;
            this.grdMeasurements.AllowUserToResizeRows = false;
            this.grdMeasurements.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grdMeasurements.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.grdMeasurements.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdMeasurements.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colID,
            this.colUser,
            this.colName,
            this.colDescription,
            this.colCompany,
            this.colCustomer,
            this.colOrderNumber,
            this.colMachineType,
            this.colSerialNumber,
            this.colDimension,
            this.colCondition,
            this.colCostCentre,
            this.colInstallationSite,
            this.colCertificateNumber,
            this.colTemperatureBegin,
            this.colTemperatureEnd,
            this.colTemperatureTopBegin,
            this.colTemperatureTopEnd,
            this.colTemperatureBottomBegin,
            this.colTemperatureBottomEnd,
            this.colHumidity,
            this.colHumidityBegin,
            this.colHumidityEnd,
            this.colCreationDate,
            this.colMaterial,
            this.colDateTimeBegin,
            this.colDateTimeEnd,
            this.colA1,
            this.colA2,
            this.colA3,
            this.colA4,
            this.colA5,
            this.colA6,
            this.colA7,
            this.colA8,
            this.colA9,
            this.colIsSelected});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.grdMeasurements.DefaultCellStyle = dataGridViewCellStyle2;
            this.grdMeasurements.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdMeasurements.Location = new System.Drawing.Point(0, 138);
            this.grdMeasurements.Name = "grdMeasurements";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grdMeasurements.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.grdMeasurements.RowHeadersVisible = false;
            this.grdMeasurements.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grdMeasurements.Size = new System.Drawing.Size(1618, 573);
            this.grdMeasurements.TabIndex = 0;
            this.grdMeasurements.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdMeasurements_CellDoubleClick);
            this.grdMeasurements.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.grdMeasurements_CellFormatting);
            this.grdMeasurements.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdMeasurements_CellValueChanged);
            this.grdMeasurements.ColumnDisplayIndexChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.grdMeasurements_ColumnDisplayIndexChanged);
            this.grdMeasurements.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.grdMeasurements_ColumnHeaderMouseClick);
            this.grdMeasurements.ColumnWidthChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.grdMeasurements_ColumnWidthChanged);
            this.grdMeasurements.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.grdMeasurements_RowPostPaint);
            this.grdMeasurements.RowPrePaint += new System.Windows.Forms.DataGridViewRowPrePaintEventHandler(this.grdMeasurements_RowPrePaint);
            this.grdMeasurements.SelectionChanged += new System.EventHandler(this.grdMeasurements_SelectionChanged);
            this.grdMeasurements.MouseDown += new System.Windows.Forms.MouseEventHandler(this.grdMeasurements_MouseDown);
            // 
            // colID
            // 
            this.colID.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colID.DataPropertyName = "id";
            this.colID.HeaderText = "ID";
            this.colID.Name = "colID";
            this.colID.ReadOnly = true;
            this.colID.Width = 30;
            // 
            // colUser
            // 
            this.colUser.DataPropertyName = "user_name";
            this.colUser.HeaderText = "User";
            this.colUser.Name = "colUser";
            this.colUser.ReadOnly = true;
            this.colUser.Width = 120;
            // 
            // colName
            // 
            this.colName.DataPropertyName = "name";
            this.colName.HeaderText = "Name";
            this.colName.Name = "colName";
            this.colName.Width = 200;
            // 
            // colDescription
            // 
            this.colDescription.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colDescription.DataPropertyName = "description";
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.colDescription.DefaultCellStyle = dataGridViewCellStyle4;
            this.colDescription.HeaderText = "Description";
            this.colDescription.Name = "colDescription";
            this.colDescription.Width = 525;
            // 
            // colCompany
            // 
            this.colCompany.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colCompany.DataPropertyName = "company";
            this.colCompany.FillWeight = 8F;
            this.colCompany.HeaderText = "Company";
            this.colCompany.Name = "colCompany";
            // 
            // colCustomer
            // 
            this.colCustomer.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colCustomer.DataPropertyName = "customer";
            this.colCustomer.HeaderText = "Customer";
            this.colCustomer.Name = "colCustomer";
            // 
            // colOrderNumber
            // 
            this.colOrderNumber.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colOrderNumber.DataPropertyName = "order_number";
            this.colOrderNumber.HeaderText = "Order Number";
            this.colOrderNumber.Name = "colOrderNumber";
            this.colOrderNumber.Width = 80;
            // 
            // colMachineType
            // 
            this.colMachineType.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colMachineType.DataPropertyName = "machine_type";
            this.colMachineType.HeaderText = "Machine Type";
            this.colMachineType.Name = "colMachineType";
            this.colMachineType.Width = 70;
            // 
            // colSerialNumber
            // 
            this.colSerialNumber.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colSerialNumber.DataPropertyName = "serial_number";
            this.colSerialNumber.HeaderText = "Serial Number";
            this.colSerialNumber.Name = "colSerialNumber";
            this.colSerialNumber.ReadOnly = true;
            this.colSerialNumber.Width = 70;
            // 
            // colDimension
            // 
            this.colDimension.DataPropertyName = "dimension";
            this.colDimension.HeaderText = "Dimension";
            this.colDimension.Name = "colDimension";
            // 
            // colCondition
            // 
            this.colCondition.DataPropertyName = "condition";
            this.colCondition.HeaderText = "Condition";
            this.colCondition.Name = "colCondition";
            // 
            // colCostCentre
            // 
            this.colCostCentre.DataPropertyName = "cost_centre";
            this.colCostCentre.HeaderText = "Cost Centre";
            this.colCostCentre.Name = "colCostCentre";
            // 
            // colInstallationSite
            // 
            this.colInstallationSite.DataPropertyName = "installation_site";
            this.colInstallationSite.HeaderText = "Installation Site";
            this.colInstallationSite.Name = "colInstallationSite";
            // 
            // colCertificateNumber
            // 
            this.colCertificateNumber.DataPropertyName = "certificate_number";
            this.colCertificateNumber.HeaderText = "CertificateNumber";
            this.colCertificateNumber.Name = "colCertificateNumber";
            // 
            // colTemperatureBegin
            // 
            this.colTemperatureBegin.DataPropertyName = "temperature_begin";
            this.colTemperatureBegin.HeaderText = "Temp. Begin";
            this.colTemperatureBegin.Name = "colTemperatureBegin";
            // 
            // colTemperatureEnd
            // 
            this.colTemperatureEnd.DataPropertyName = "temperature_end";
            this.colTemperatureEnd.HeaderText = "Temp. End";
            this.colTemperatureEnd.Name = "colTemperatureEnd";
            // 
            // colTemperatureTopBegin
            // 
            this.colTemperatureTopBegin.DataPropertyName = "temperature_top_begin";
            this.colTemperatureTopBegin.HeaderText = "Temp. Top Begin";
            this.colTemperatureTopBegin.Name = "colTemperatureTopBegin";
            // 
            // colTemperatureTopEnd
            // 
            this.colTemperatureTopEnd.DataPropertyName = "temperature_top_end";
            this.colTemperatureTopEnd.HeaderText = "Temp. Top End";
            this.colTemperatureTopEnd.Name = "colTemperatureTopEnd";
            // 
            // colTemperatureBottomBegin
            // 
            this.colTemperatureBottomBegin.DataPropertyName = "temperature_bottom_begin";
            this.colTemperatureBottomBegin.HeaderText = "Temp. Bottom Begin";
            this.colTemperatureBottomBegin.Name = "colTemperatureBottomBegin";
            // 
            // colTemperatureBottomEnd
            // 
            this.colTemperatureBottomEnd.DataPropertyName = "temperature_bottom_end";
            this.colTemperatureBottomEnd.HeaderText = "Temp. Bottom End";
            this.colTemperatureBottomEnd.Name = "colTemperatureBottomEnd";
            // 
            // colHumidity
            // 
            this.colHumidity.DataPropertyName = "humidity";
            this.colHumidity.HeaderText = "Humidity";
            this.colHumidity.Name = "colHumidity";
            // 
            // colHumidityBegin
            // 
            this.colHumidityBegin.DataPropertyName = "humidity_begin";
            this.colHumidityBegin.HeaderText = "Humidity Begin";
            this.colHumidityBegin.Name = "colHumidityBegin";
            // 
            // colHumidityEnd
            // 
            this.colHumidityEnd.DataPropertyName = "humidity_end";
            this.colHumidityEnd.HeaderText = "Humidity End";
            this.colHumidityEnd.Name = "colHumidityEnd";
            // 
            // colCreationDate
            // 
            this.colCreationDate.DataPropertyName = "creation_date_time";
            dataGridViewCellStyle5.Format = "g";
            dataGridViewCellStyle5.NullValue = null;
            this.colCreationDate.DefaultCellStyle = dataGridViewCellStyle5;
            this.colCreationDate.HeaderText = "Creation date";
            this.colCreationDate.Name = "colCreationDate";
            this.colCreationDate.ReadOnly = true;
            this.colCreationDate.Width = 120;
            // 
            // colMaterial
            // 
            this.colMaterial.DataPropertyName = "material";
            this.colMaterial.HeaderText = "Material";
            this.colMaterial.Name = "colMaterial";
            // 
            // colDateTimeBegin
            // 
            this.colDateTimeBegin.DataPropertyName = "date_time_begin";
            this.colDateTimeBegin.HeaderText = "Begin Date";
            this.colDateTimeBegin.Name = "colDateTimeBegin";
            // 
            // colDateTimeEnd
            // 
            this.colDateTimeEnd.DataPropertyName = "date_time_end";
            this.colDateTimeEnd.HeaderText = "End Date";
            this.colDateTimeEnd.Name = "colDateTimeEnd";
            // 
            // colA1
            // 
            this.colA1.DataPropertyName = "a1";
            this.colA1.HeaderText = "A1";
            this.colA1.Name = "colA1";
            // 
            // colA2
            // 
            this.colA2.DataPropertyName = "a2";
            this.colA2.HeaderText = "A2";
            this.colA2.Name = "colA2";
            // 
            // colA3
            // 
            this.colA3.DataPropertyName = "a3";
            this.colA3.HeaderText = "A3";
            this.colA3.Name = "colA3";
            // 
            // colA4
            // 
            this.colA4.DataPropertyName = "a4";
            this.colA4.HeaderText = "A4";
            this.colA4.Name = "colA4";
            // 
            // colA5
            // 
            this.colA5.DataPropertyName = "a5";
            this.colA5.HeaderText = "A5";
            this.colA5.Name = "colA5";
            // 
            // colA6
            // 
            this.colA6.DataPropertyName = "a6";
            this.colA6.HeaderText = "A6";
            this.colA6.Name = "colA6";
            // 
            // colA7
            // 
            this.colA7.DataPropertyName = "a7";
            this.colA7.HeaderText = "A7";
            this.colA7.Name = "colA7";
            // 
            // colA8
            // 
            this.colA8.DataPropertyName = "a8";
            this.colA8.HeaderText = "A8";
            this.colA8.Name = "colA8";
            // 
            // colA9
            // 
            this.colA9.DataPropertyName = "a9";
            this.colA9.HeaderText = "A9";
            this.colA9.Name = "colA9";
            // 
            // colIsSelected
            // 
            this.colIsSelected.DataPropertyName = "is_selected";
            this.colIsSelected.HeaderText = "IsSelected";
            this.colIsSelected.Name = "colIsSelected";
            this.colIsSelected.ReadOnly = true;
            // 
            // lvwMeasurements
            // 
            this.lvwMeasurements.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colNameLw,
            this.colDescriptionLw});
            this.lvwMeasurements.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvwMeasurements.HideSelection = false;
            this.lvwMeasurements.LargeImageList = this.imgLargeList;
            this.lvwMeasurements.Location = new System.Drawing.Point(0, 138);
            this.lvwMeasurements.Name = "lvwMeasurements";
            this.lvwMeasurements.Size = new System.Drawing.Size(1618, 573);
            this.lvwMeasurements.SmallImageList = this.imgSmallList;
            this.lvwMeasurements.TabIndex = 4;
            this.lvwMeasurements.UseCompatibleStateImageBehavior = false;
            this.lvwMeasurements.Visible = false;
            this.lvwMeasurements.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lvwMeasurements_MouseDoubleClick);
            // 
            // colNameLw
            // 
            this.colNameLw.Text = "Name";
            this.colNameLw.Width = 120;
            // 
            // colDescriptionLw
            // 
            this.colDescriptionLw.Text = "Description";
            this.colDescriptionLw.Width = 300;
            // 
            // imgLargeList
            // 
            this.imgLargeList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imgLargeList.ImageSize = new System.Drawing.Size(200, 120);
            this.imgLargeList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // imgSmallList
            // 
            this.imgSmallList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imgSmallList.ImageSize = new System.Drawing.Size(100, 60);
            this.imgSmallList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // picBranding
            // 
            this.picBranding.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picBranding.BackColor = System.Drawing.Color.Transparent;
            this.picBranding.BackgroundImage = global::Calsaria.Mts.App.Properties.Resources.calsaria_logo;
            this.picBranding.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.picBranding.Location = new System.Drawing.Point(1419, 1);
            this.picBranding.Name = "picBranding";
            this.picBranding.Size = new System.Drawing.Size(199, 20);
            this.picBranding.TabIndex = 8;
            this.picBranding.TabStop = false;
            // 
            // cmsSavedMeasurementsGrid
            // 
            this.cmsSavedMeasurementsGrid.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuConfiguration});
            this.cmsSavedMeasurementsGrid.Name = "cmsSavedMeasurementsGrid";
            this.cmsSavedMeasurementsGrid.Size = new System.Drawing.Size(149, 26);
            // 
            // mnuConfiguration
            // 
            this.mnuConfiguration.Image = global::Calsaria.Mts.App.Properties.Resources.img_config_24;
            this.mnuConfiguration.Name = "mnuConfiguration";
            this.mnuConfiguration.Size = new System.Drawing.Size(148, 22);
            this.mnuConfiguration.Text = "Configuration";
            this.mnuConfiguration.Click += new System.EventHandler(this.mnuConfiguration_Click);
            // 
            // hstMenu
            // 
            this.hstMenu.AutoSize = true;
            this.hstMenu.Dock = System.Windows.Forms.DockStyle.Top;
            this.hstMenu.Location = new System.Drawing.Point(0, 0);
            this.hstMenu.Name = "hstMenu";
            this.hstMenu.Size = new System.Drawing.Size(1618, 138);
            this.hstMenu.TabIndex = 5;
            this.hstMenu.Text = "elementHost1";
            this.hstMenu.Child = this.mnuLoadMeasurement;
            // 
            // FSavedMeasurementViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(1618, 711);
            this.ControlBox = false;
            this.Controls.Add(this.grdMeasurements);
            this.Controls.Add(this.picBranding);
            this.Controls.Add(this.lvwMeasurements);
            this.Controls.Add(this.hstMenu);
            this.helpProvider.SetHelpKeyword(this, "46");
            this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FSavedMeasurementViewer";
            this.helpProvider.SetShowHelp(this, true);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Saved Measurement Viewer";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FSavedMeasurementViewer_FormClosing);
            this.Load += new System.EventHandler(this.FSavedMeasurementViewer_Load);
            this.Shown += new System.EventHandler(this.FSavedMeasurementViewer_Shown);
            this.Controls.SetChildIndex(this.hstMenu, 0);
            this.Controls.SetChildIndex(this.lvwMeasurements, 0);
            this.Controls.SetChildIndex(this.picBranding, 0);
            this.Controls.SetChildIndex(this.grdMeasurements, 0);
            ((System.ComponentModel.ISupportInitialize)(this.errProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdMeasurements)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBranding)).EndInit();
            this.cmsSavedMeasurementsGrid.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Calsaria.Mts.Controls.DataGridViewMts grdMeasurements;
        private Calsaria.Mts.Controls.ListViewMts lvwMeasurements;
        private System.Windows.Forms.ColumnHeader colNameLw;
        private System.Windows.Forms.ColumnHeader colDescriptionLw;
        private System.Windows.Forms.ImageList imgLargeList;
        private System.Windows.Forms.ImageList imgSmallList;
        private System.Windows.Forms.Integration.ElementHost hstMenu;
        private UMenuLoadTemplate mnuLoadMeasurement;
        private System.Windows.Forms.PictureBox picBranding;
        private System.Windows.Forms.ContextMenuStrip cmsSavedMeasurementsGrid;
        private System.Windows.Forms.ToolStripMenuItem mnuConfiguration;
        private System.Windows.Forms.DataGridViewTextBoxColumn colID;
        private System.Windows.Forms.DataGridViewTextBoxColumn colUser;
        private System.Windows.Forms.DataGridViewTextBoxColumn colName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDescription;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCompany;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCustomer;
        private System.Windows.Forms.DataGridViewTextBoxColumn colOrderNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn colMachineType;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSerialNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDimension;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCondition;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCostCentre;
        private System.Windows.Forms.DataGridViewTextBoxColumn colInstallationSite;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCertificateNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn colTemperatureBegin;
        private System.Windows.Forms.DataGridViewTextBoxColumn colTemperatureEnd;
        private System.Windows.Forms.DataGridViewTextBoxColumn colTemperatureTopBegin;
        private System.Windows.Forms.DataGridViewTextBoxColumn colTemperatureTopEnd;
        private System.Windows.Forms.DataGridViewTextBoxColumn colTemperatureBottomBegin;
        private System.Windows.Forms.DataGridViewTextBoxColumn colTemperatureBottomEnd;
        private System.Windows.Forms.DataGridViewTextBoxColumn colHumidity;
        private System.Windows.Forms.DataGridViewTextBoxColumn colHumidityBegin;
        private System.Windows.Forms.DataGridViewTextBoxColumn colHumidityEnd;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCreationDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn colMaterial;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDateTimeBegin;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDateTimeEnd;
        private System.Windows.Forms.DataGridViewTextBoxColumn colA1;
        private System.Windows.Forms.DataGridViewTextBoxColumn colA2;
        private System.Windows.Forms.DataGridViewTextBoxColumn colA3;
        private System.Windows.Forms.DataGridViewTextBoxColumn colA4;
        private System.Windows.Forms.DataGridViewTextBoxColumn colA5;
        private System.Windows.Forms.DataGridViewTextBoxColumn colA6;
        private System.Windows.Forms.DataGridViewTextBoxColumn colA7;
        private System.Windows.Forms.DataGridViewTextBoxColumn colA8;
        private System.Windows.Forms.DataGridViewTextBoxColumn colA9;
        private System.Windows.Forms.DataGridViewTextBoxColumn colIsSelected;
    }
}
