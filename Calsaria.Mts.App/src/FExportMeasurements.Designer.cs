namespace Calsaria.Mts.App
{
    partial class FExportMeasurements
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null; 

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">true, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FExportMeasurements));
            this.grdMeasurements = new Mts.Controls.DataGridViewMts();
            this.colSelected = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colUser = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCompany = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCustomer = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colOrderNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colMachineType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSerialNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCreationDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lvwMeasurements = new Mts.Controls.ListViewMts();
            this.colNameLw = new System.Windows.Forms.ColumnHeader();
            this.colDescriptionLw = new System.Windows.Forms.ColumnHeader();
            this.imgLargeList = new System.Windows.Forms.ImageList(this.components);
            this.imgSmallList = new System.Windows.Forms.ImageList(this.components);
            this.picBranding = new System.Windows.Forms.PictureBox();
            this.hstMenu = new System.Windows.Forms.Integration.ElementHost();
            this.mnuMeasurementTemplates = new Calsaria.Mts.App.UMenuLoadTemplate();
            ((System.ComponentModel.ISupportInitialize)(this.errProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdMeasurements)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBranding)).BeginInit();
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
            this.colSelected,
            this.colID,
            this.colUser,
            this.colName,
            this.colDescription,
            this.colCompany,
            this.colCustomer,
            this.colOrderNumber,
            this.colMachineType,
            this.colSerialNumber,
            this.colCreationDate});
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
            this.grdMeasurements.MultiSelect = false;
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
            this.grdMeasurements.Size = new System.Drawing.Size(1421, 579);
            this.grdMeasurements.TabIndex = 0;
            this.grdMeasurements.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdMeasurements_CellContentClick);
            this.grdMeasurements.CurrentCellDirtyStateChanged += new System.EventHandler(this.grdMeasurements_CurrentCellDirtyStateChanged);
            this.grdMeasurements.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.grdMeasurements_RowPostPaint);
            this.grdMeasurements.RowPrePaint += new System.Windows.Forms.DataGridViewRowPrePaintEventHandler(this.grdMeasurements_RowPrePaint);
            // 
            // colSelected
            // 
            this.colSelected.DataPropertyName = "is_selected";
            this.colSelected.Frozen = true;
            this.colSelected.HeaderText = "Export";
            this.colSelected.Name = "colSelected";
            this.colSelected.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colSelected.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // colID
            // 
            this.colID.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colID.DataPropertyName = "id";
            this.colID.Frozen = true;
            this.colID.HeaderText = "ID";
            this.colID.Name = "colID";
            this.colID.ReadOnly = true;
            this.colID.Width = 30;
            // 
            // colUser
            // 
            this.colUser.DataPropertyName = "user_name";
            this.colUser.Frozen = true;
            this.colUser.HeaderText = "User";
            this.colUser.Name = "colUser";
            this.colUser.ReadOnly = true;
            this.colUser.Width = 120;
            // 
            // colName
            // 
            this.colName.DataPropertyName = "Name";
            this.colName.Frozen = true;
            this.colName.HeaderText = "Name";
            this.colName.Name = "colName";
            this.colName.ReadOnly = true;
            this.colName.Width = 200;
            // 
            // colDescription
            // 
            this.colDescription.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colDescription.DataPropertyName = "description";
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.colDescription.DefaultCellStyle = dataGridViewCellStyle4;
            this.colDescription.HeaderText = "Description";
            this.colDescription.Name = "colDescription";
            this.colDescription.ReadOnly = true;
            // 
            // colCompany
            // 
            this.colCompany.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colCompany.DataPropertyName = "company";
            this.colCompany.FillWeight = 8F;
            this.colCompany.HeaderText = "Company";
            this.colCompany.Name = "colCompany";
            this.colCompany.ReadOnly = true;
            // 
            // colCustomer
            // 
            this.colCustomer.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colCustomer.DataPropertyName = "customer";
            this.colCustomer.HeaderText = "Customer";
            this.colCustomer.Name = "colCustomer";
            this.colCustomer.ReadOnly = true;
            // 
            // colOrderNumber
            // 
            this.colOrderNumber.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colOrderNumber.DataPropertyName = "order_number";
            this.colOrderNumber.HeaderText = "Order Number";
            this.colOrderNumber.Name = "colOrderNumber";
            this.colOrderNumber.ReadOnly = true;
            this.colOrderNumber.Width = 80;
            // 
            // colMachineType
            // 
            this.colMachineType.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colMachineType.DataPropertyName = "machine_type";
            this.colMachineType.HeaderText = "Machine Type";
            this.colMachineType.Name = "colMachineType";
            this.colMachineType.ReadOnly = true;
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
            // colCreationDate
            // 
            this.colCreationDate.DataPropertyName = "creation_date_time";
            dataGridViewCellStyle5.Format = "d";
            dataGridViewCellStyle5.NullValue = null;
            this.colCreationDate.DefaultCellStyle = dataGridViewCellStyle5;
            this.colCreationDate.HeaderText = "Creation date";
            this.colCreationDate.Name = "colCreationDate";
            this.colCreationDate.ReadOnly = true;
            this.colCreationDate.Width = 80;
            // 
            // lvwMeasurements
            // 
            this.lvwMeasurements.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colNameLw,
            this.colDescriptionLw});
            this.lvwMeasurements.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvwMeasurements.LargeImageList = this.imgLargeList;
            this.lvwMeasurements.Location = new System.Drawing.Point(0, 138);
            this.lvwMeasurements.Name = "lvwMeasurements";
            this.lvwMeasurements.Size = new System.Drawing.Size(1421, 579);
            this.lvwMeasurements.SmallImageList = this.imgSmallList;
            this.lvwMeasurements.TabIndex = 4;
            this.lvwMeasurements.UseCompatibleStateImageBehavior = false;
            this.lvwMeasurements.Visible = false;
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
            this.picBranding.Location = new System.Drawing.Point(1222, 1);
            this.picBranding.Name = "picBranding";
            this.picBranding.Size = new System.Drawing.Size(199, 20);
            this.picBranding.TabIndex = 8;
            this.picBranding.TabStop = false;
            // 
            // hstMenu
            // 
            this.hstMenu.AutoSize = true;
            this.hstMenu.Dock = System.Windows.Forms.DockStyle.Top;
            this.hstMenu.Location = new System.Drawing.Point(0, 0);
            this.hstMenu.Name = "hstMenu";
            this.hstMenu.Size = new System.Drawing.Size(1421, 138);
            this.hstMenu.TabIndex = 5;
            this.hstMenu.Text = "elementHost1";
            this.hstMenu.Child = this.mnuMeasurementTemplates;
            // 
            // FExportMeasurements
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1421, 717);
            this.ControlBox = false;
            this.Controls.Add(this.picBranding);
            this.Controls.Add(this.grdMeasurements);
            this.Controls.Add(this.lvwMeasurements);
            this.Controls.Add(this.hstMenu);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.helpProvider.SetHelpKeyword(this, "46");
            this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FExportMeasurements";
            this.helpProvider.SetShowHelp(this, true);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Export Measurements";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FSavedMeasurementViewer_FormClosing);
            this.Load += new System.EventHandler(this.FSavedMeasurementViewer_Load);
            this.Controls.SetChildIndex(this.hstMenu, 0);
            this.Controls.SetChildIndex(this.lvwMeasurements, 0);
            this.Controls.SetChildIndex(this.grdMeasurements, 0);
            this.Controls.SetChildIndex(this.picBranding, 0);
            ((System.ComponentModel.ISupportInitialize)(this.errProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdMeasurements)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBranding)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Mts.Controls.DataGridViewMts grdMeasurements;
        private Mts.Controls.ListViewMts lvwMeasurements;
        private System.Windows.Forms.ColumnHeader colNameLw;
        private System.Windows.Forms.ColumnHeader colDescriptionLw;
        private System.Windows.Forms.ImageList imgLargeList;
        private System.Windows.Forms.ImageList imgSmallList;
        private System.Windows.Forms.Integration.ElementHost hstMenu;
        private UMenuLoadTemplate mnuMeasurementTemplates;
        private System.Windows.Forms.PictureBox picBranding;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colSelected;
        private System.Windows.Forms.DataGridViewTextBoxColumn colID;
        private System.Windows.Forms.DataGridViewTextBoxColumn colUser;
        private System.Windows.Forms.DataGridViewTextBoxColumn colName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDescription;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCompany;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCustomer;
        private System.Windows.Forms.DataGridViewTextBoxColumn colOrderNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn colMachineType;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSerialNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCreationDate;
    }
}
