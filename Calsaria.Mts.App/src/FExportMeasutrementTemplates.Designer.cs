using System;
using Calsaria.Mts.Controls;
namespace Calsaria.Mts.App
{
    partial class FExportMeasutrementTemplates
    {
        private System.Windows.Forms.Integration.ElementHost hstMenu;
        private UMenuLoadTemplate mnuExportMeasurementTemplates;
        private DataGridViewMts grdMeasurementTemplates;
        private Calsaria.Mts.Controls.ListViewMts lvwMeasurements;
        private System.Windows.Forms.ColumnHeader colNameLw;
        private System.Windows.Forms.ColumnHeader colDescriptionLw;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colExport;
        private System.Windows.Forms.DataGridViewTextBoxColumn colID;
        private System.Windows.Forms.DataGridViewTextBoxColumn colName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colMachineType;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDimension;
        private System.Windows.Forms.DataGridViewTextBoxColumn colMaterial;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCondition;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCostCentre;
        private System.Windows.Forms.DataGridViewTextBoxColumn colInstallationSite;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCompany;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCustomer;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDescription;
        private System.Windows.Forms.DataGridViewTextBoxColumn colA1;
        private System.Windows.Forms.DataGridViewTextBoxColumn colA2;
        private System.Windows.Forms.DataGridViewTextBoxColumn colA3;
        private System.Windows.Forms.DataGridViewTextBoxColumn colA4;
        private System.Windows.Forms.DataGridViewTextBoxColumn colA5;
        private System.Windows.Forms.DataGridViewTextBoxColumn colA6;
        private System.Windows.Forms.DataGridViewTextBoxColumn colA7;
        private System.Windows.Forms.DataGridViewTextBoxColumn colA8;
        private System.Windows.Forms.DataGridViewTextBoxColumn colA9;

        private Calsaria.Mts.Devices.CMeasurementDeviceManager objDeviceManager = null;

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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.grdMeasurementTemplates = new Calsaria.Mts.Controls.DataGridViewMts();
            this.lvwMeasurements = new Calsaria.Mts.Controls.ListViewMts();
            this.colNameLw = new System.Windows.Forms.ColumnHeader();
            this.colDescriptionLw = new System.Windows.Forms.ColumnHeader();
            this.hstMenu = new System.Windows.Forms.Integration.ElementHost();
            this.mnuExportMeasurementTemplates = new Calsaria.Mts.App.UMenuLoadTemplate();
            this.colExport = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colMachineType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDimension = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colMaterial = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCondition = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCostCentre = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colInstallationSite = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCompany = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCustomer = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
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
            ((System.ComponentModel.ISupportInitialize)(this.grdMeasurementTemplates)).BeginInit();
            this.SuspendLayout();
            // 
            // helpProvider
            // 
            this.helpProvider.HelpNamespace = Calsaria.Mts.CHelp.GetHelpFileName();
            // 
            // grdMeasurementTemplates
            // 
            this.grdMeasurementTemplates.AllowUserToAddRows = false;
            this.grdMeasurementTemplates.AllowUserToDeleteRows = false;
            this.grdMeasurementTemplates.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.grdMeasurementTemplates.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.grdMeasurementTemplates.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdMeasurementTemplates.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colExport,
            this.colID,
            this.colName,
            this.colMachineType,
            this.colDimension,
            this.colMaterial,
            this.colCondition,
            this.colCostCentre,
            this.colInstallationSite,
            this.colCompany,
            this.colCustomer,
            this.colDescription,
            this.colA1,
            this.colA2,
            this.colA3,
            this.colA4,
            this.colA5,
            this.colA6,
            this.colA7,
            this.colA8,
            this.colA9});
            this.grdMeasurementTemplates.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdMeasurementTemplates.Location = new System.Drawing.Point(0, 143);
            this.grdMeasurementTemplates.Name = "grdMeasurementTemplates";
            this.grdMeasurementTemplates.RowHeadersVisible = false;
            this.grdMeasurementTemplates.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grdMeasurementTemplates.Size = new System.Drawing.Size(1376, 462);
            this.grdMeasurementTemplates.TabIndex = 2;
            this.grdMeasurementTemplates.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdMeasurementTemplates_CellEndEdit);
            this.grdMeasurementTemplates.CurrentCellDirtyStateChanged += new System.EventHandler(this.grdMeasurementTemplates_CurrentCellDirtyStateChanged);
            // 
            // lvwMeasurements
            // 
            this.lvwMeasurements.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colNameLw,
            this.colDescriptionLw});
            this.lvwMeasurements.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvwMeasurements.Location = new System.Drawing.Point(0, 143);
            this.lvwMeasurements.Name = "lvwMeasurements";
            this.lvwMeasurements.Size = new System.Drawing.Size(1376, 462);
            this.lvwMeasurements.TabIndex = 5;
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
            // hstMenu
            // 
            this.hstMenu.Dock = System.Windows.Forms.DockStyle.Top;
            this.hstMenu.Location = new System.Drawing.Point(0, 0);
            this.hstMenu.Name = "hstMenu";
            this.hstMenu.Size = new System.Drawing.Size(1376, 143);
            this.hstMenu.TabIndex = 1;
            this.hstMenu.Text = "elementHost1";
            this.hstMenu.Child = this.mnuExportMeasurementTemplates;
            // 
            // colExport
            // 
            this.colExport.DataPropertyName = "is_selected";
            this.colExport.HeaderText = "Export";
            this.colExport.Name = "colExport";
            // 
            // colID
            // 
            this.colID.DataPropertyName = "id";
            this.colID.HeaderText = "ID";
            this.colID.Name = "colID";
            this.colID.ReadOnly = true;
            // 
            // colName
            // 
            this.colName.DataPropertyName = "name";
            this.colName.HeaderText = "Name";
            this.colName.Name = "colName";
            // 
            // colMachineType
            // 
            this.colMachineType.DataPropertyName = "machine_type";
            this.colMachineType.HeaderText = "Machine Type";
            this.colMachineType.Name = "colMachineType";
            // 
            // colDimension
            // 
            this.colDimension.DataPropertyName = "dimension";
            this.colDimension.HeaderText = "Dimension";
            this.colDimension.Name = "colDimension";
            // 
            // colMaterial
            // 
            this.colMaterial.DataPropertyName = "material";
            this.colMaterial.HeaderText = "Material";
            this.colMaterial.Name = "colMaterial";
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
            // colCompany
            // 
            this.colCompany.DataPropertyName = "company";
            this.colCompany.HeaderText = "Company";
            this.colCompany.Name = "colCompany";
            // 
            // colCustomer
            // 
            this.colCustomer.DataPropertyName = "customer";
            this.colCustomer.HeaderText = "Customer";
            this.colCustomer.Name = "colCustomer";
            // 
            // colDescription
            // 
            this.colDescription.DataPropertyName = "description";
            this.colDescription.HeaderText = "Description";
            this.colDescription.Name = "colDescription";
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
            // FExportMeasutrementTemplates
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1376, 605);
            this.Controls.Add(this.grdMeasurementTemplates);
            this.Controls.Add(this.lvwMeasurements);
            this.Controls.Add(this.hstMenu);
            this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
            this.Name = "FExportMeasutrementTemplates";
            this.helpProvider.SetShowHelp(this, true);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FExportMeasutrementTemplates";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.FExportMeasutrementTemplates_Load);
            this.Controls.SetChildIndex(this.hstMenu, 0);
            this.Controls.SetChildIndex(this.lvwMeasurements, 0);
            this.Controls.SetChildIndex(this.grdMeasurementTemplates, 0);
            ((System.ComponentModel.ISupportInitialize)(this.errProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdMeasurementTemplates)).EndInit();
            this.ResumeLayout(false);
            
            
        }

        #endregion
    }
}
