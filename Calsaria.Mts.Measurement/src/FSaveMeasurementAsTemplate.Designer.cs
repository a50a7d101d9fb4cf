using Calsaria.Mts.Controls;

namespace Calsaria.Mts.Measurement
{
    partial class FSaveMeasurementAsTemplate
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FSaveMeasurementAsTemplate));
            this.lblName = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lblDescription = new System.Windows.Forms.Label();
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.cmdOK = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.txtMachineType = new System.Windows.Forms.TextBox();
            this.lblMachineType = new System.Windows.Forms.Label();
            this.txtDimension = new System.Windows.Forms.TextBox();
            this.lblDimension = new System.Windows.Forms.Label();
            this.txtMaterial = new System.Windows.Forms.TextBox();
            this.lblMaterial = new System.Windows.Forms.Label();
            this.txtCondition = new System.Windows.Forms.TextBox();
            this.lblCondition = new System.Windows.Forms.Label();
            this.txtCostCentre = new System.Windows.Forms.TextBox();
            this.lblCostCentre = new System.Windows.Forms.Label();
            this.txtInstallationSite = new System.Windows.Forms.TextBox();
            this.lblInstallationSite = new System.Windows.Forms.Label();
            this.lblCompany = new System.Windows.Forms.Label();
            this.txtCompany = new System.Windows.Forms.TextBox();
            this.txtCustomer = new System.Windows.Forms.TextBox();
            this.lblCustomer = new System.Windows.Forms.Label();
            this.lblA1 = new System.Windows.Forms.Label();
            this.txtA1 = new System.Windows.Forms.TextBox();
            this.txtA2 = new System.Windows.Forms.TextBox();
            this.lblA2 = new System.Windows.Forms.Label();
            this.txtA3 = new System.Windows.Forms.TextBox();
            this.lblA3 = new System.Windows.Forms.Label();
            this.txtA6 = new System.Windows.Forms.TextBox();
            this.lblA6 = new System.Windows.Forms.Label();
            this.txtA5 = new System.Windows.Forms.TextBox();
            this.lblA5 = new System.Windows.Forms.Label();
            this.txtA4 = new System.Windows.Forms.TextBox();
            this.lblA4 = new System.Windows.Forms.Label();
            this.txtA7 = new System.Windows.Forms.TextBox();
            this.lblA7 = new System.Windows.Forms.Label();
            this.txtA8 = new System.Windows.Forms.TextBox();
            this.lblA8 = new System.Windows.Forms.Label();
            this.txtA9 = new System.Windows.Forms.TextBox();
            this.lblA9 = new System.Windows.Forms.Label();
            this.lvExistingNames = new System.Windows.Forms.ListView();
            this.lblExistingTemplateNames = new System.Windows.Forms.Label();
            this.objMeasurementLayout = new UMeasurementLayout2D();
            this.objFigureLayout = new UFigureLayout2D();
            ((System.ComponentModel.ISupportInitialize)(this.errProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // helpProvider
            // 
            this.helpProvider.HelpNamespace = Calsaria.Mts.CHelp.GetHelpFileName();
            // 
            // lblName
            // 
            this.lblName.Location = new System.Drawing.Point(7, 16);
            this.lblName.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(97, 20);
            this.lblName.TabIndex = 0;
            this.lblName.Text = "Name";
            this.lblName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(104, 16);
            this.txtName.Margin = new System.Windows.Forms.Padding(4);
            this.txtName.MaxLength = 50;
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(340, 29);
            this.txtName.TabIndex = 1;
            // 
            // lblDescription
            // 
            this.lblDescription.Location = new System.Drawing.Point(472, 184);
            this.lblDescription.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(153, 25);
            this.lblDescription.TabIndex = 2;
            this.lblDescription.Text = "Description";
            this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtDescription
            // 
            this.txtDescription.Location = new System.Drawing.Point(475, 210);
            this.txtDescription.Margin = new System.Windows.Forms.Padding(4);
            this.txtDescription.MaxLength = 512;
            this.txtDescription.Multiline = true;
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new System.Drawing.Size(251, 88);
            this.txtDescription.TabIndex = 3;
            // 
            // cmdOK
            // 
            this.cmdOK.Image = global::Calsaria.Mts.Measurement.Properties.Resources.dialog_img_check_24x24;
            this.cmdOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmdOK.Location = new System.Drawing.Point(546, 469);
            this.cmdOK.Margin = new System.Windows.Forms.Padding(4);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(180, 43);
            this.cmdOK.TabIndex = 4;
            this.cmdOK.Text = "OK";
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.Image = global::Calsaria.Mts.Measurement.Properties.Resources.img_dialog_cancel_24x24;
            this.cmdCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmdCancel.Location = new System.Drawing.Point(358, 469);
            this.cmdCancel.Margin = new System.Windows.Forms.Padding(4);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(180, 43);
            this.cmdCancel.TabIndex = 5;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // txtMachineType
            // 
            this.txtMachineType.Location = new System.Drawing.Point(104, 39);
            this.txtMachineType.Margin = new System.Windows.Forms.Padding(4);
            this.txtMachineType.MaxLength = 80;
            this.txtMachineType.Name = "txtMachineType";
            this.txtMachineType.Size = new System.Drawing.Size(340, 29);
            this.txtMachineType.TabIndex = 9;
            // 
            // lblMachineType
            // 
            this.lblMachineType.Location = new System.Drawing.Point(7, 39);
            this.lblMachineType.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblMachineType.Name = "lblMachineType";
            this.lblMachineType.Size = new System.Drawing.Size(97, 20);
            this.lblMachineType.TabIndex = 8;
            this.lblMachineType.Text = "Machine Type";
            this.lblMachineType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtDimension
            // 
            this.txtDimension.Location = new System.Drawing.Point(104, 62);
            this.txtDimension.Margin = new System.Windows.Forms.Padding(4);
            this.txtDimension.MaxLength = 30;
            this.txtDimension.Name = "txtDimension";
            this.txtDimension.Size = new System.Drawing.Size(232, 29);
            this.txtDimension.TabIndex = 11;
            // 
            // lblDimension
            // 
            this.lblDimension.Location = new System.Drawing.Point(7, 62);
            this.lblDimension.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblDimension.Name = "lblDimension";
            this.lblDimension.Size = new System.Drawing.Size(97, 20);
            this.lblDimension.TabIndex = 10;
            this.lblDimension.Text = "Dimension";
            this.lblDimension.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtMaterial
            // 
            this.txtMaterial.Location = new System.Drawing.Point(104, 85);
            this.txtMaterial.Margin = new System.Windows.Forms.Padding(4);
            this.txtMaterial.MaxLength = 20;
            this.txtMaterial.Name = "txtMaterial";
            this.txtMaterial.Size = new System.Drawing.Size(187, 29);
            this.txtMaterial.TabIndex = 13;
            // 
            // lblMaterial
            // 
            this.lblMaterial.Location = new System.Drawing.Point(7, 85);
            this.lblMaterial.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblMaterial.Name = "lblMaterial";
            this.lblMaterial.Size = new System.Drawing.Size(97, 20);
            this.lblMaterial.TabIndex = 12;
            this.lblMaterial.Text = "Material";
            this.lblMaterial.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtCondition
            // 
            this.txtCondition.Location = new System.Drawing.Point(104, 108);
            this.txtCondition.Margin = new System.Windows.Forms.Padding(4);
            this.txtCondition.MaxLength = 20;
            this.txtCondition.Name = "txtCondition";
            this.txtCondition.Size = new System.Drawing.Size(187, 29);
            this.txtCondition.TabIndex = 15;
            // 
            // lblCondition
            // 
            this.lblCondition.Location = new System.Drawing.Point(7, 108);
            this.lblCondition.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblCondition.Name = "lblCondition";
            this.lblCondition.Size = new System.Drawing.Size(97, 20);
            this.lblCondition.TabIndex = 14;
            this.lblCondition.Text = "Condition";
            this.lblCondition.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtCostCentre
            // 
            this.txtCostCentre.Location = new System.Drawing.Point(104, 131);
            this.txtCostCentre.Margin = new System.Windows.Forms.Padding(4);
            this.txtCostCentre.MaxLength = 20;
            this.txtCostCentre.Name = "txtCostCentre";
            this.txtCostCentre.Size = new System.Drawing.Size(187, 29);
            this.txtCostCentre.TabIndex = 17;
            // 
            // lblCostCentre
            // 
            this.lblCostCentre.Location = new System.Drawing.Point(7, 131);
            this.lblCostCentre.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblCostCentre.Name = "lblCostCentre";
            this.lblCostCentre.Size = new System.Drawing.Size(97, 20);
            this.lblCostCentre.TabIndex = 16;
            this.lblCostCentre.Text = "Cost Centre";
            this.lblCostCentre.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtInstallationSite
            // 
            this.txtInstallationSite.Location = new System.Drawing.Point(104, 154);
            this.txtInstallationSite.Margin = new System.Windows.Forms.Padding(4);
            this.txtInstallationSite.MaxLength = 20;
            this.txtInstallationSite.Name = "txtInstallationSite";
            this.txtInstallationSite.Size = new System.Drawing.Size(187, 29);
            this.txtInstallationSite.TabIndex = 19;
            // 
            // lblInstallationSite
            // 
            this.lblInstallationSite.Location = new System.Drawing.Point(7, 154);
            this.lblInstallationSite.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblInstallationSite.Name = "lblInstallationSite";
            this.lblInstallationSite.Size = new System.Drawing.Size(97, 20);
            this.lblInstallationSite.TabIndex = 18;
            this.lblInstallationSite.Text = "Installation site";
            this.lblInstallationSite.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblCompany
            // 
            this.lblCompany.Location = new System.Drawing.Point(7, 186);
            this.lblCompany.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblCompany.Name = "lblCompany";
            this.lblCompany.Size = new System.Drawing.Size(97, 20);
            this.lblCompany.TabIndex = 20;
            this.lblCompany.Text = "Company";
            this.lblCompany.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtCompany
            // 
            this.txtCompany.Location = new System.Drawing.Point(10, 210);
            this.txtCompany.Margin = new System.Windows.Forms.Padding(4);
            this.txtCompany.MaxLength = 100;
            this.txtCompany.Multiline = true;
            this.txtCompany.Name = "txtCompany";
            this.txtCompany.Size = new System.Drawing.Size(223, 88);
            this.txtCompany.TabIndex = 21;
            // 
            // txtCustomer
            // 
            this.txtCustomer.Location = new System.Drawing.Point(242, 210);
            this.txtCustomer.Margin = new System.Windows.Forms.Padding(4);
            this.txtCustomer.MaxLength = 100;
            this.txtCustomer.Multiline = true;
            this.txtCustomer.Name = "txtCustomer";
            this.txtCustomer.Size = new System.Drawing.Size(223, 88);
            this.txtCustomer.TabIndex = 23;
            // 
            // lblCustomer
            // 
            this.lblCustomer.Location = new System.Drawing.Point(239, 186);
            this.lblCustomer.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblCustomer.Name = "lblCustomer";
            this.lblCustomer.Size = new System.Drawing.Size(97, 20);
            this.lblCustomer.TabIndex = 22;
            this.lblCustomer.Text = "Customer";
            this.lblCustomer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblA1
            // 
            this.lblA1.Location = new System.Drawing.Point(7, 311);
            this.lblA1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblA1.Name = "lblA1";
            this.lblA1.Size = new System.Drawing.Size(119, 20);
            this.lblA1.TabIndex = 24;
            this.lblA1.Text = "A1";
            this.lblA1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtA1
            // 
            this.txtA1.Location = new System.Drawing.Point(129, 311);
            this.txtA1.Margin = new System.Windows.Forms.Padding(4);
            this.txtA1.MaxLength = 10;
            this.txtA1.Name = "txtA1";
            this.txtA1.Size = new System.Drawing.Size(104, 29);
            this.txtA1.TabIndex = 25;
            // 
            // txtA2
            // 
            this.txtA2.Location = new System.Drawing.Point(129, 334);
            this.txtA2.Margin = new System.Windows.Forms.Padding(4);
            this.txtA2.MaxLength = 10;
            this.txtA2.Name = "txtA2";
            this.txtA2.Size = new System.Drawing.Size(104, 29);
            this.txtA2.TabIndex = 27;
            // 
            // lblA2
            // 
            this.lblA2.Location = new System.Drawing.Point(7, 334);
            this.lblA2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblA2.Name = "lblA2";
            this.lblA2.Size = new System.Drawing.Size(119, 20);
            this.lblA2.TabIndex = 26;
            this.lblA2.Text = "A2";
            this.lblA2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtA3
            // 
            this.txtA3.Location = new System.Drawing.Point(129, 358);
            this.txtA3.Margin = new System.Windows.Forms.Padding(4);
            this.txtA3.MaxLength = 10;
            this.txtA3.Name = "txtA3";
            this.txtA3.Size = new System.Drawing.Size(104, 29);
            this.txtA3.TabIndex = 29;
            // 
            // lblA3
            // 
            this.lblA3.Location = new System.Drawing.Point(7, 358);
            this.lblA3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblA3.Name = "lblA3";
            this.lblA3.Size = new System.Drawing.Size(119, 20);
            this.lblA3.TabIndex = 28;
            this.lblA3.Text = "A3";
            this.lblA3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtA6
            // 
            this.txtA6.Location = new System.Drawing.Point(363, 358);
            this.txtA6.Margin = new System.Windows.Forms.Padding(4);
            this.txtA6.MaxLength = 20;
            this.txtA6.Name = "txtA6";
            this.txtA6.Size = new System.Drawing.Size(363, 29);
            this.txtA6.TabIndex = 35;
            // 
            // lblA6
            // 
            this.lblA6.Location = new System.Drawing.Point(241, 358);
            this.lblA6.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblA6.Name = "lblA6";
            this.lblA6.Size = new System.Drawing.Size(119, 20);
            this.lblA6.TabIndex = 34;
            this.lblA6.Text = "A6";
            this.lblA6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtA5
            // 
            this.txtA5.Location = new System.Drawing.Point(363, 334);
            this.txtA5.Margin = new System.Windows.Forms.Padding(4);
            this.txtA5.MaxLength = 20;
            this.txtA5.Name = "txtA5";
            this.txtA5.Size = new System.Drawing.Size(363, 29);
            this.txtA5.TabIndex = 33;
            // 
            // lblA5
            // 
            this.lblA5.Location = new System.Drawing.Point(241, 334);
            this.lblA5.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblA5.Name = "lblA5";
            this.lblA5.Size = new System.Drawing.Size(119, 20);
            this.lblA5.TabIndex = 32;
            this.lblA5.Text = "A5";
            this.lblA5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtA4
            // 
            this.txtA4.Location = new System.Drawing.Point(363, 311);
            this.txtA4.Margin = new System.Windows.Forms.Padding(4);
            this.txtA4.MaxLength = 20;
            this.txtA4.Name = "txtA4";
            this.txtA4.Size = new System.Drawing.Size(363, 29);
            this.txtA4.TabIndex = 31;
            // 
            // lblA4
            // 
            this.lblA4.Location = new System.Drawing.Point(241, 311);
            this.lblA4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblA4.Name = "lblA4";
            this.lblA4.Size = new System.Drawing.Size(119, 20);
            this.lblA4.TabIndex = 30;
            this.lblA4.Text = "A4";
            this.lblA4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtA7
            // 
            this.txtA7.Location = new System.Drawing.Point(129, 398);
            this.txtA7.Margin = new System.Windows.Forms.Padding(4);
            this.txtA7.MaxLength = 50;
            this.txtA7.Name = "txtA7";
            this.txtA7.Size = new System.Drawing.Size(597, 29);
            this.txtA7.TabIndex = 37;
            // 
            // lblA7
            // 
            this.lblA7.Location = new System.Drawing.Point(7, 398);
            this.lblA7.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblA7.Name = "lblA7";
            this.lblA7.Size = new System.Drawing.Size(119, 20);
            this.lblA7.TabIndex = 36;
            this.lblA7.Text = "A7";
            this.lblA7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtA8
            // 
            this.txtA8.Location = new System.Drawing.Point(129, 421);
            this.txtA8.Margin = new System.Windows.Forms.Padding(4);
            this.txtA8.MaxLength = 50;
            this.txtA8.Name = "txtA8";
            this.txtA8.Size = new System.Drawing.Size(597, 29);
            this.txtA8.TabIndex = 39;
            // 
            // lblA8
            // 
            this.lblA8.Location = new System.Drawing.Point(7, 421);
            this.lblA8.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblA8.Name = "lblA8";
            this.lblA8.Size = new System.Drawing.Size(119, 20);
            this.lblA8.TabIndex = 38;
            this.lblA8.Text = "A8";
            this.lblA8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtA9
            // 
            this.txtA9.Location = new System.Drawing.Point(129, 444);
            this.txtA9.Margin = new System.Windows.Forms.Padding(4);
            this.txtA9.MaxLength = 50;
            this.txtA9.Name = "txtA9";
            this.txtA9.Size = new System.Drawing.Size(597, 29);
            this.txtA9.TabIndex = 41;
            // 
            // lblA9
            // 
            this.lblA9.Location = new System.Drawing.Point(7, 444);
            this.lblA9.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblA9.Name = "lblA9";
            this.lblA9.Size = new System.Drawing.Size(119, 20);
            this.lblA9.TabIndex = 40;
            this.lblA9.Text = "A9";
            this.lblA9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lvExistingNames
            // 
            this.lvExistingNames.HideSelection = false;
            this.lvExistingNames.Location = new System.Drawing.Point(752, 44);
            this.lvExistingNames.Name = "lvExistingNames";
            this.lvExistingNames.Size = new System.Drawing.Size(333, 166);
            this.lvExistingNames.TabIndex = 42;
            this.lvExistingNames.UseCompatibleStateImageBehavior = false;
            this.lvExistingNames.SelectedIndexChanged += new System.EventHandler(this.lvExistingNames_SelectedIndexChanged);
            this.lvExistingNames.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lvExistingNames_KeyDown);
            this.lvExistingNames.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lvExistingNames_MouseDoubleClick);
            // 
            // lblExistingTemplateNames
            // 
            this.lblExistingTemplateNames.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.142858F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblExistingTemplateNames.Location = new System.Drawing.Point(752, 9);
            this.lblExistingTemplateNames.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblExistingTemplateNames.Name = "lblExistingTemplateNames";
            this.lblExistingTemplateNames.Size = new System.Drawing.Size(332, 25);
            this.lblExistingTemplateNames.TabIndex = 43;
            this.lblExistingTemplateNames.Text = "Existing template names";
            this.lblExistingTemplateNames.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // objMeasurementLayout
            // 
            this.objMeasurementLayout.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.objMeasurementLayout.CanFocusFigure = true;
            this.objMeasurementLayout.CoordinatePlain = enmCoordinatePlain.XY;
            this.objMeasurementLayout.Cursor = System.Windows.Forms.Cursors.Default;
            this.objMeasurementLayout.DrawAxisXOnBottom = false;
            this.objMeasurementLayout.DrawColored = false;
            this.objMeasurementLayout.FigureLinkAction = enmRubberBandAction.None;
            this.objMeasurementLayout.LengthUnit = Calsaria.Support.Units.LengthUnit.Millimeter;
            this.objMeasurementLayout.Location = new System.Drawing.Point(460, 15);
            this.objMeasurementLayout.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.objMeasurementLayout.Name = "objMeasurementLayout";
            this.objMeasurementLayout.Padding = new System.Windows.Forms.Padding(13, 12, 13, 12);
            this.objMeasurementLayout.ShowAxis = false;
            this.objMeasurementLayout.ShowAxisLabels = false;
            this.objMeasurementLayout.ShowClientRectangle = false;
            this.objMeasurementLayout.ShowGridLines = false;
            this.objMeasurementLayout.ShowTitle = false;
            this.objMeasurementLayout.Size = new System.Drawing.Size(266, 166);
            this.objMeasurementLayout.TabIndex = 7;
            this.objMeasurementLayout.Title = "";
            this.objMeasurementLayout.TitleColor = System.Drawing.Color.Black;
            this.objMeasurementLayout.TitleFont = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.objMeasurementLayout.TitleImage = null;
            // 
            // objFigureLayout
            // 
            this.objFigureLayout.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.objFigureLayout.ColorSchemaType = enmColorSchemaType.Unknown;
            this.objFigureLayout.CoordinatePlain = enmCoordinatePlain.XY;
            this.objFigureLayout.CreationFigureType = enmFigureType.Unknown;
            this.objFigureLayout.Cursor = System.Windows.Forms.Cursors.Default;
            this.objFigureLayout.DrawAxisXOnBottom = false;
            this.objFigureLayout.DrawColored = false;
            this.objFigureLayout.FigureLinkAction = enmRubberBandAction.None;
            this.objFigureLayout.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.objFigureLayout.IsFigureCentered = false;
            this.objFigureLayout.IsFigurePreview = false;
            this.objFigureLayout.LengthUnit = Calsaria.Support.Units.LengthUnit.Millimeter;
            this.objFigureLayout.Location = new System.Drawing.Point(460, 15);
            this.objFigureLayout.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.objFigureLayout.Name = "objFigureLayout";
            this.objFigureLayout.ShowAxis = false;
            this.objFigureLayout.ShowAxisLabels = false;
            this.objFigureLayout.ShowClientRectangle = false;
            this.objFigureLayout.ShowGridLines = false;
            this.objFigureLayout.ShowTitle = false;
            this.objFigureLayout.Size = new System.Drawing.Size(266, 166);
            this.objFigureLayout.TabIndex = 6;
            this.objFigureLayout.TextFont = new System.Drawing.Font("Arial", 31.60939F, System.Drawing.FontStyle.Bold);
            this.objFigureLayout.Title = "";
            this.objFigureLayout.TitleColor = System.Drawing.Color.Black;
            this.objFigureLayout.TitleFont = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.objFigureLayout.TitleImage = null;
            // 
            // FSaveMeasurementAsTemplate
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(1097, 518);
            this.ControlBox = false;
            this.Controls.Add(this.lblExistingTemplateNames);
            this.Controls.Add(this.lvExistingNames);
            this.Controls.Add(this.txtA9);
            this.Controls.Add(this.lblA9);
            this.Controls.Add(this.txtA8);
            this.Controls.Add(this.lblA8);
            this.Controls.Add(this.txtA7);
            this.Controls.Add(this.lblA7);
            this.Controls.Add(this.txtA6);
            this.Controls.Add(this.lblA6);
            this.Controls.Add(this.txtA5);
            this.Controls.Add(this.lblA5);
            this.Controls.Add(this.txtA4);
            this.Controls.Add(this.lblA4);
            this.Controls.Add(this.txtA3);
            this.Controls.Add(this.lblA3);
            this.Controls.Add(this.txtA2);
            this.Controls.Add(this.lblA2);
            this.Controls.Add(this.txtA1);
            this.Controls.Add(this.lblA1);
            this.Controls.Add(this.txtCustomer);
            this.Controls.Add(this.lblCustomer);
            this.Controls.Add(this.txtCompany);
            this.Controls.Add(this.lblCompany);
            this.Controls.Add(this.txtInstallationSite);
            this.Controls.Add(this.lblInstallationSite);
            this.Controls.Add(this.txtCostCentre);
            this.Controls.Add(this.lblCostCentre);
            this.Controls.Add(this.txtCondition);
            this.Controls.Add(this.lblCondition);
            this.Controls.Add(this.txtMaterial);
            this.Controls.Add(this.lblMaterial);
            this.Controls.Add(this.txtDimension);
            this.Controls.Add(this.lblDimension);
            this.Controls.Add(this.txtMachineType);
            this.Controls.Add(this.lblMachineType);
            this.Controls.Add(this.objMeasurementLayout);
            this.Controls.Add(this.objFigureLayout);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.txtDescription);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lblName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(5);
            this.Name = "FSaveMeasurementAsTemplate";
            this.helpProvider.SetShowHelp(this, true);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Save measurement as template";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.FSaveMeasurementAsTemplate_Load);
            this.Controls.SetChildIndex(this.lblName, 0);
            this.Controls.SetChildIndex(this.txtName, 0);
            this.Controls.SetChildIndex(this.lblDescription, 0);
            this.Controls.SetChildIndex(this.txtDescription, 0);
            this.Controls.SetChildIndex(this.cmdOK, 0);
            this.Controls.SetChildIndex(this.cmdCancel, 0);
            this.Controls.SetChildIndex(this.objFigureLayout, 0);
            this.Controls.SetChildIndex(this.objMeasurementLayout, 0);
            this.Controls.SetChildIndex(this.lblMachineType, 0);
            this.Controls.SetChildIndex(this.txtMachineType, 0);
            this.Controls.SetChildIndex(this.lblDimension, 0);
            this.Controls.SetChildIndex(this.txtDimension, 0);
            this.Controls.SetChildIndex(this.lblMaterial, 0);
            this.Controls.SetChildIndex(this.txtMaterial, 0);
            this.Controls.SetChildIndex(this.lblCondition, 0);
            this.Controls.SetChildIndex(this.txtCondition, 0);
            this.Controls.SetChildIndex(this.lblCostCentre, 0);
            this.Controls.SetChildIndex(this.txtCostCentre, 0);
            this.Controls.SetChildIndex(this.lblInstallationSite, 0);
            this.Controls.SetChildIndex(this.txtInstallationSite, 0);
            this.Controls.SetChildIndex(this.lblCompany, 0);
            this.Controls.SetChildIndex(this.txtCompany, 0);
            this.Controls.SetChildIndex(this.lblCustomer, 0);
            this.Controls.SetChildIndex(this.txtCustomer, 0);
            this.Controls.SetChildIndex(this.lblA1, 0);
            this.Controls.SetChildIndex(this.txtA1, 0);
            this.Controls.SetChildIndex(this.lblA2, 0);
            this.Controls.SetChildIndex(this.txtA2, 0);
            this.Controls.SetChildIndex(this.lblA3, 0);
            this.Controls.SetChildIndex(this.txtA3, 0);
            this.Controls.SetChildIndex(this.lblA4, 0);
            this.Controls.SetChildIndex(this.txtA4, 0);
            this.Controls.SetChildIndex(this.lblA5, 0);
            this.Controls.SetChildIndex(this.txtA5, 0);
            this.Controls.SetChildIndex(this.lblA6, 0);
            this.Controls.SetChildIndex(this.txtA6, 0);
            this.Controls.SetChildIndex(this.lblA7, 0);
            this.Controls.SetChildIndex(this.txtA7, 0);
            this.Controls.SetChildIndex(this.lblA8, 0);
            this.Controls.SetChildIndex(this.txtA8, 0);
            this.Controls.SetChildIndex(this.lblA9, 0);
            this.Controls.SetChildIndex(this.txtA9, 0);
            this.Controls.SetChildIndex(this.lvExistingNames, 0);
            this.Controls.SetChildIndex(this.lblExistingTemplateNames, 0);
            ((System.ComponentModel.ISupportInitialize)(this.errProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.TextBox txtDescription;
        private System.Windows.Forms.Button cmdOK;
        private System.Windows.Forms.Button cmdCancel;
        private UFigureLayout2D objFigureLayout;
        private UMeasurementLayout2D objMeasurementLayout;
        private System.Windows.Forms.TextBox txtMachineType;
        private System.Windows.Forms.Label lblMachineType;
        private System.Windows.Forms.TextBox txtDimension;
        private System.Windows.Forms.Label lblDimension;
        private System.Windows.Forms.TextBox txtMaterial;
        private System.Windows.Forms.Label lblMaterial;
        private System.Windows.Forms.TextBox txtCondition;
        private System.Windows.Forms.Label lblCondition;
        private System.Windows.Forms.TextBox txtCostCentre;
        private System.Windows.Forms.Label lblCostCentre;
        private System.Windows.Forms.TextBox txtInstallationSite;
        private System.Windows.Forms.Label lblInstallationSite;
        private System.Windows.Forms.Label lblCompany;
        private System.Windows.Forms.TextBox txtCompany;
        private System.Windows.Forms.TextBox txtCustomer;
        private System.Windows.Forms.Label lblCustomer;
        private System.Windows.Forms.Label lblA1;
        private System.Windows.Forms.TextBox txtA1;
        private System.Windows.Forms.TextBox txtA2;
        private System.Windows.Forms.Label lblA2;
        private System.Windows.Forms.TextBox txtA3;
        private System.Windows.Forms.Label lblA3;
        private System.Windows.Forms.TextBox txtA6;
        private System.Windows.Forms.Label lblA6;
        private System.Windows.Forms.TextBox txtA5;
        private System.Windows.Forms.Label lblA5;
        private System.Windows.Forms.TextBox txtA4;
        private System.Windows.Forms.Label lblA4;
        private System.Windows.Forms.TextBox txtA7;
        private System.Windows.Forms.Label lblA7;
        private System.Windows.Forms.TextBox txtA8;
        private System.Windows.Forms.Label lblA8;
        private System.Windows.Forms.TextBox txtA9;
        private System.Windows.Forms.Label lblA9;
        private System.Windows.Forms.ListView lvExistingNames;
        private System.Windows.Forms.Label lblExistingTemplateNames;
    }
}
