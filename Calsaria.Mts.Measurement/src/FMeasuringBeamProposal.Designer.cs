namespace Calsaria.Mts.Measurement
{
    partial class FMeasuringBeamProposal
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            this.grdMeasurementBases = new Calsaria.Mts.Controls.DataGridViewMts();
            this.colMeasurementBase = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colBestStepLengthMinMax = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cmdCLose = new System.Windows.Forms.Button();
            this.pictBeamLength = new System.Windows.Forms.PictureBox();
            this.lblObjectLengthUnit = new System.Windows.Forms.Label();
            this.nudVariation = new System.Windows.Forms.NumericUpDown();
            this.lblVariation = new System.Windows.Forms.Label();
            this.grdProposalMeasuringBeam = new Calsaria.Mts.Controls.DataGridViewMts();
            this.colStepLengthMeasuringBeam = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colStepCountMeasuringBeam = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colBorderDistanceMeasuringBeam = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.grdProposalReference = new Calsaria.Mts.Controls.DataGridViewMts();
            this.colStepLengthReference = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colStepCountReference = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colBorderDistanceReference = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cmdOK = new System.Windows.Forms.Button();
            this.lblVariationUnit = new System.Windows.Forms.Label();
            this.pictBeamWidth = new System.Windows.Forms.PictureBox();
            this.lblObjectWidthUnit = new System.Windows.Forms.Label();
            this.pnlSettingsY = new Calsaria.Mts.Controls.PanelMts();
            this.lblStepCountStepLengthY = new Calsaria.Mts.Controls.LabelMts();
            this.lblBorderDistanceFront = new Calsaria.Mts.Controls.LabelMts();
            this.lblBorderDistanceBack = new Calsaria.Mts.Controls.LabelMts();
            this.pnlSettingsX = new Calsaria.Mts.Controls.PanelMts();
            this.lblStepCountStepLengthX = new Calsaria.Mts.Controls.LabelMts();
            this.lblBorderDistanceRight = new Calsaria.Mts.Controls.LabelMts();
            this.lblBorderDistanceLeft = new Calsaria.Mts.Controls.LabelMts();
            this.lblMeasuringBeam = new System.Windows.Forms.Label();
            this.lblReference = new System.Windows.Forms.Label();
            this.lblMeasurementBases = new System.Windows.Forms.Label();
            this.floFigure = new UFigureLayout2D();
            this.pictBeamHeight = new System.Windows.Forms.PictureBox();
            this.lblObjectHeightUnit = new System.Windows.Forms.Label();
            this.lblBeamLength = new System.Windows.Forms.Label();
            this.lblBeamWidth = new System.Windows.Forms.Label();
            this.lblBeamHeight = new System.Windows.Forms.Label();
            this.pictMeasuringBeamPoints = new System.Windows.Forms.PictureBox();
            this.pictMeasuringBeamSupportPoints = new System.Windows.Forms.PictureBox();
            this.pictDistanceSupportPoints = new System.Windows.Forms.PictureBox();
            this.lblDistanceSupportPoints = new System.Windows.Forms.Label();
            this.lblDistanceSupportPointsUnit = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.errProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdMeasurementBases)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictBeamLength)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudVariation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdProposalMeasuringBeam)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdProposalReference)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictBeamWidth)).BeginInit();
            this.pnlSettingsY.SuspendLayout();
            this.pnlSettingsX.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictBeamHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictMeasuringBeamPoints)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictMeasuringBeamSupportPoints)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictDistanceSupportPoints)).BeginInit();
            this.SuspendLayout();
            // 
            // helpProvider
            // 
            this.helpProvider.HelpNamespace = Calsaria.Mts.CHelp.GetHelpFileName();
            // 
            // grdMeasurementBases
            // 
            this.grdMeasurementBases.AllowUserToAddRows = false;
            this.grdMeasurementBases.AllowUserToDeleteRows = false;
            this.grdMeasurementBases.AllowUserToResizeColumns = false;
            this.grdMeasurementBases.AllowUserToResizeRows = false;
            this.grdMeasurementBases.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdMeasurementBases.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colMeasurementBase,
            this.colBestStepLengthMinMax});
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.grdMeasurementBases.DefaultCellStyle = dataGridViewCellStyle1;
            this.grdMeasurementBases.Location = new System.Drawing.Point(315, 80);
            this.grdMeasurementBases.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.grdMeasurementBases.Name = "grdMeasurementBases";
            this.grdMeasurementBases.RowHeadersVisible = false;
            this.grdMeasurementBases.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grdMeasurementBases.Size = new System.Drawing.Size(344, 248);
            this.grdMeasurementBases.TabIndex = 3;
            this.grdMeasurementBases.SelectionChanged += new System.EventHandler(this.grdMeasurementBases_SelectionChanged);
            // 
            // colMeasurementBase
            // 
            this.colMeasurementBase.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colMeasurementBase.DataPropertyName = "LengthString";
            this.colMeasurementBase.FillWeight = 25F;
            this.colMeasurementBase.HeaderText = "Measurement Base";
            this.colMeasurementBase.Name = "colMeasurementBase";
            this.colMeasurementBase.ReadOnly = true;
            // 
            // colBestStepLengthMinMax
            // 
            this.colBestStepLengthMinMax.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colBestStepLengthMinMax.DataPropertyName = "MinMaxStepString";
            this.colBestStepLengthMinMax.FillWeight = 40F;
            this.colBestStepLengthMinMax.HeaderText = "Min/Max";
            this.colBestStepLengthMinMax.Name = "colBestStepLengthMinMax";
            this.colBestStepLengthMinMax.ReadOnly = true;
            // 
            // cmdCLose
            // 
            this.cmdCLose.Image = Calsaria.Mts.Measurement.Properties.Resources.img_close_24;
            this.cmdCLose.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmdCLose.Location = new System.Drawing.Point(10, 269);
            this.cmdCLose.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.cmdCLose.Name = "cmdCLose";
            this.cmdCLose.Size = new System.Drawing.Size(296, 58);
            this.cmdCLose.TabIndex = 4;
            this.cmdCLose.Text = "Close";
            this.cmdCLose.UseVisualStyleBackColor = true;
            this.cmdCLose.Click += new System.EventHandler(this.cmdCLose_Click);
            // 
            // pictBeamLength
            // 
            this.pictBeamLength.BackgroundImage = Calsaria.Mts.Measurement.Properties.Resources.img_step_x;
            this.pictBeamLength.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictBeamLength.Location = new System.Drawing.Point(12, 12);
            this.pictBeamLength.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.pictBeamLength.Name = "pictBeamLength";
            this.pictBeamLength.Size = new System.Drawing.Size(86, 37);
            this.pictBeamLength.TabIndex = 32;
            this.pictBeamLength.TabStop = false;
            // 
            // lblObjectLengthUnit
            // 
            this.lblObjectLengthUnit.Location = new System.Drawing.Point(250, 15);
            this.lblObjectLengthUnit.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.lblObjectLengthUnit.Name = "lblObjectLengthUnit";
            this.lblObjectLengthUnit.Size = new System.Drawing.Size(52, 31);
            this.lblObjectLengthUnit.TabIndex = 33;
            this.lblObjectLengthUnit.Text = "[mm]";
            this.lblObjectLengthUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // nudVariation
            // 
            this.nudVariation.Location = new System.Drawing.Point(190, 169);
            this.nudVariation.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.nudVariation.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nudVariation.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudVariation.Name = "nudVariation";
            this.nudVariation.Size = new System.Drawing.Size(50, 26);
            this.nudVariation.TabIndex = 37;
            this.nudVariation.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudVariation.ValueChanged += new System.EventHandler(this.nudVariation_ValueChanged);
            // 
            // lblVariation
            // 
            this.lblVariation.Location = new System.Drawing.Point(8, 168);
            this.lblVariation.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblVariation.Name = "lblVariation";
            this.lblVariation.Size = new System.Drawing.Size(184, 31);
            this.lblVariation.TabIndex = 36;
            this.lblVariation.Text = "Variation";
            this.lblVariation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // grdProposalMeasuringBeam
            // 
            this.grdProposalMeasuringBeam.AllowUserToAddRows = false;
            this.grdProposalMeasuringBeam.AllowUserToDeleteRows = false;
            this.grdProposalMeasuringBeam.AllowUserToOrderColumns = true;
            this.grdProposalMeasuringBeam.AllowUserToResizeColumns = false;
            this.grdProposalMeasuringBeam.AllowUserToResizeRows = false;
            this.grdProposalMeasuringBeam.ColumnHeadersHeight = 25;
            this.grdProposalMeasuringBeam.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.grdProposalMeasuringBeam.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colStepLengthMeasuringBeam,
            this.colStepCountMeasuringBeam,
            this.colBorderDistanceMeasuringBeam});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.grdProposalMeasuringBeam.DefaultCellStyle = dataGridViewCellStyle2;
            this.grdProposalMeasuringBeam.Location = new System.Drawing.Point(668, 80);
            this.grdProposalMeasuringBeam.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.grdProposalMeasuringBeam.MultiSelect = false;
            this.grdProposalMeasuringBeam.Name = "grdProposalMeasuringBeam";
            this.grdProposalMeasuringBeam.RowHeadersVisible = false;
            this.grdProposalMeasuringBeam.RowTemplate.Height = 20;
            this.grdProposalMeasuringBeam.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grdProposalMeasuringBeam.Size = new System.Drawing.Size(278, 248);
            this.grdProposalMeasuringBeam.TabIndex = 53;
            this.grdProposalMeasuringBeam.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.grdProposalMeasuringBeam_CellFormatting);
            this.grdProposalMeasuringBeam.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.grdProposalMeasuringBeam_CellPainting);
            this.grdProposalMeasuringBeam.SelectionChanged += new System.EventHandler(this.grdProposalMeasuringBeam_SelectionChanged);
            // 
            // colStepLengthMeasuringBeam
            // 
            this.colStepLengthMeasuringBeam.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colStepLengthMeasuringBeam.DataPropertyName = "StepLength";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.colStepLengthMeasuringBeam.DefaultCellStyle = dataGridViewCellStyle3;
            this.colStepLengthMeasuringBeam.HeaderText = "";
            this.colStepLengthMeasuringBeam.Name = "colStepLengthMeasuringBeam";
            this.colStepLengthMeasuringBeam.ReadOnly = true;
            this.colStepLengthMeasuringBeam.Width = 65;
            // 
            // colStepCountMeasuringBeam
            // 
            this.colStepCountMeasuringBeam.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colStepCountMeasuringBeam.DataPropertyName = "StepCount";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.colStepCountMeasuringBeam.DefaultCellStyle = dataGridViewCellStyle4;
            this.colStepCountMeasuringBeam.HeaderText = "";
            this.colStepCountMeasuringBeam.Name = "colStepCountMeasuringBeam";
            this.colStepCountMeasuringBeam.ReadOnly = true;
            this.colStepCountMeasuringBeam.Width = 55;
            // 
            // colBorderDistanceMeasuringBeam
            // 
            this.colBorderDistanceMeasuringBeam.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colBorderDistanceMeasuringBeam.DataPropertyName = "Border";
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.colBorderDistanceMeasuringBeam.DefaultCellStyle = dataGridViewCellStyle5;
            this.colBorderDistanceMeasuringBeam.HeaderText = "";
            this.colBorderDistanceMeasuringBeam.Name = "colBorderDistanceMeasuringBeam";
            this.colBorderDistanceMeasuringBeam.ReadOnly = true;
            // 
            // grdProposalReference
            // 
            this.grdProposalReference.AllowUserToAddRows = false;
            this.grdProposalReference.AllowUserToDeleteRows = false;
            this.grdProposalReference.AllowUserToOrderColumns = true;
            this.grdProposalReference.AllowUserToResizeColumns = false;
            this.grdProposalReference.AllowUserToResizeRows = false;
            this.grdProposalReference.ColumnHeadersHeight = 25;
            this.grdProposalReference.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.grdProposalReference.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colStepLengthReference,
            this.colStepCountReference,
            this.colBorderDistanceReference});
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.grdProposalReference.DefaultCellStyle = dataGridViewCellStyle6;
            this.grdProposalReference.Location = new System.Drawing.Point(954, 80);
            this.grdProposalReference.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.grdProposalReference.MultiSelect = false;
            this.grdProposalReference.Name = "grdProposalReference";
            this.grdProposalReference.RowHeadersVisible = false;
            this.grdProposalReference.RowTemplate.Height = 20;
            this.grdProposalReference.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grdProposalReference.Size = new System.Drawing.Size(278, 248);
            this.grdProposalReference.TabIndex = 55;
            this.grdProposalReference.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.grdProposalReference_CellFormatting);
            this.grdProposalReference.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.grdProposalReference_CellPainting);
            this.grdProposalReference.SelectionChanged += new System.EventHandler(this.grdProposalReference_SelectionChanged);
            // 
            // colStepLengthReference
            // 
            this.colStepLengthReference.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colStepLengthReference.DataPropertyName = "StepLength";
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.colStepLengthReference.DefaultCellStyle = dataGridViewCellStyle7;
            this.colStepLengthReference.HeaderText = "";
            this.colStepLengthReference.Name = "colStepLengthReference";
            this.colStepLengthReference.ReadOnly = true;
            this.colStepLengthReference.Width = 65;
            // 
            // colStepCountReference
            // 
            this.colStepCountReference.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colStepCountReference.DataPropertyName = "StepCount";
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.colStepCountReference.DefaultCellStyle = dataGridViewCellStyle8;
            this.colStepCountReference.HeaderText = "";
            this.colStepCountReference.Name = "colStepCountReference";
            this.colStepCountReference.ReadOnly = true;
            this.colStepCountReference.Width = 55;
            // 
            // colBorderDistanceReference
            // 
            this.colBorderDistanceReference.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colBorderDistanceReference.DataPropertyName = "Border";
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.colBorderDistanceReference.DefaultCellStyle = dataGridViewCellStyle9;
            this.colBorderDistanceReference.HeaderText = "";
            this.colBorderDistanceReference.Name = "colBorderDistanceReference";
            this.colBorderDistanceReference.ReadOnly = true;
            // 
            // cmdOK
            // 
            this.cmdOK.Image = Calsaria.Mts.Measurement.Properties.Resources.dialog_img_check_24x24;
            this.cmdOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmdOK.Location = new System.Drawing.Point(10, 206);
            this.cmdOK.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(296, 58);
            this.cmdOK.TabIndex = 57;
            this.cmdOK.Text = "OK";
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // lblVariationUnit
            // 
            this.lblVariationUnit.Location = new System.Drawing.Point(250, 168);
            this.lblVariationUnit.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.lblVariationUnit.Name = "lblVariationUnit";
            this.lblVariationUnit.Size = new System.Drawing.Size(52, 31);
            this.lblVariationUnit.TabIndex = 58;
            this.lblVariationUnit.Text = "[mm]";
            this.lblVariationUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pictBeamWidth
            // 
            this.pictBeamWidth.BackgroundImage = Calsaria.Mts.Measurement.Properties.Resources.img_step_y;
            this.pictBeamWidth.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictBeamWidth.Location = new System.Drawing.Point(10, 54);
            this.pictBeamWidth.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.pictBeamWidth.Name = "pictBeamWidth";
            this.pictBeamWidth.Size = new System.Drawing.Size(86, 31);
            this.pictBeamWidth.TabIndex = 61;
            this.pictBeamWidth.TabStop = false;
            // 
            // lblObjectWidthUnit
            // 
            this.lblObjectWidthUnit.Location = new System.Drawing.Point(250, 54);
            this.lblObjectWidthUnit.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.lblObjectWidthUnit.Name = "lblObjectWidthUnit";
            this.lblObjectWidthUnit.Size = new System.Drawing.Size(52, 31);
            this.lblObjectWidthUnit.TabIndex = 59;
            this.lblObjectWidthUnit.Text = "[mm]";
            this.lblObjectWidthUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlSettingsY
            // 
            this.pnlSettingsY.BackColor = System.Drawing.SystemColors.Control;
            this.pnlSettingsY.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlSettingsY.Controls.Add(this.lblStepCountStepLengthY);
            this.pnlSettingsY.Controls.Add(this.lblBorderDistanceFront);
            this.pnlSettingsY.Controls.Add(this.lblBorderDistanceBack);
            this.pnlSettingsY.HeaderBackColor = System.Drawing.Color.White;
            this.pnlSettingsY.HeaderForeColor = System.Drawing.Color.Black;
            this.pnlSettingsY.Location = new System.Drawing.Point(10, 338);
            this.pnlSettingsY.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.pnlSettingsY.Name = "pnlSettingsY";
            this.pnlSettingsY.SigmaBellShapeFocus = 0.5F;
            this.pnlSettingsY.SigmaBellShapeScale = 0.5F;
            this.pnlSettingsY.Size = new System.Drawing.Size(59, 434);
            this.pnlSettingsY.TabIndex = 62;
            // 
            // lblStepCountStepLengthY
            // 
            this.lblStepCountStepLengthY.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblStepCountStepLengthY.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblStepCountStepLengthY.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStepCountStepLengthY.ForeColor = System.Drawing.Color.Blue;
            this.lblStepCountStepLengthY.Location = new System.Drawing.Point(0, 137);
            this.lblStepCountStepLengthY.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblStepCountStepLengthY.Name = "lblStepCountStepLengthY";
            this.lblStepCountStepLengthY.SigmaBellShapeFocus = 0.5F;
            this.lblStepCountStepLengthY.SigmaBellShapeScale = 0.5F;
            this.lblStepCountStepLengthY.Size = new System.Drawing.Size(57, 158);
            this.lblStepCountStepLengthY.TabIndex = 5;
            this.lblStepCountStepLengthY.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBorderDistanceFront
            // 
            this.lblBorderDistanceFront.BackColor = System.Drawing.SystemColors.Control;
            this.lblBorderDistanceFront.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblBorderDistanceFront.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblBorderDistanceFront.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBorderDistanceFront.ForeColor = System.Drawing.Color.Blue;
            this.lblBorderDistanceFront.Location = new System.Drawing.Point(0, 295);
            this.lblBorderDistanceFront.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblBorderDistanceFront.Name = "lblBorderDistanceFront";
            this.lblBorderDistanceFront.SigmaBellShapeFocus = 0.5F;
            this.lblBorderDistanceFront.SigmaBellShapeScale = 0.5F;
            this.lblBorderDistanceFront.Size = new System.Drawing.Size(57, 137);
            this.lblBorderDistanceFront.TabIndex = 4;
            this.lblBorderDistanceFront.Text = "0";
            this.lblBorderDistanceFront.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBorderDistanceBack
            // 
            this.lblBorderDistanceBack.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblBorderDistanceBack.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblBorderDistanceBack.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBorderDistanceBack.ForeColor = System.Drawing.Color.Blue;
            this.lblBorderDistanceBack.Location = new System.Drawing.Point(0, 0);
            this.lblBorderDistanceBack.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblBorderDistanceBack.Name = "lblBorderDistanceBack";
            this.lblBorderDistanceBack.SigmaBellShapeFocus = 0.5F;
            this.lblBorderDistanceBack.SigmaBellShapeScale = 0.5F;
            this.lblBorderDistanceBack.Size = new System.Drawing.Size(57, 137);
            this.lblBorderDistanceBack.TabIndex = 3;
            this.lblBorderDistanceBack.Text = "0";
            this.lblBorderDistanceBack.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pnlSettingsX
            // 
            this.pnlSettingsX.BackColor = System.Drawing.SystemColors.Control;
            this.pnlSettingsX.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlSettingsX.Controls.Add(this.lblStepCountStepLengthX);
            this.pnlSettingsX.Controls.Add(this.lblBorderDistanceRight);
            this.pnlSettingsX.Controls.Add(this.lblBorderDistanceLeft);
            this.pnlSettingsX.HeaderBackColor = System.Drawing.Color.White;
            this.pnlSettingsX.HeaderForeColor = System.Drawing.Color.Black;
            this.pnlSettingsX.Location = new System.Drawing.Point(78, 778);
            this.pnlSettingsX.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.pnlSettingsX.Name = "pnlSettingsX";
            this.pnlSettingsX.SigmaBellShapeFocus = 0.5F;
            this.pnlSettingsX.SigmaBellShapeScale = 0.5F;
            this.pnlSettingsX.Size = new System.Drawing.Size(1152, 53);
            this.pnlSettingsX.TabIndex = 63;
            // 
            // lblStepCountStepLengthX
            // 
            this.lblStepCountStepLengthX.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblStepCountStepLengthX.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblStepCountStepLengthX.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStepCountStepLengthX.ForeColor = System.Drawing.Color.Red;
            this.lblStepCountStepLengthX.Location = new System.Drawing.Point(134, 0);
            this.lblStepCountStepLengthX.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblStepCountStepLengthX.Name = "lblStepCountStepLengthX";
            this.lblStepCountStepLengthX.SigmaBellShapeFocus = 0.5F;
            this.lblStepCountStepLengthX.SigmaBellShapeScale = 0.5F;
            this.lblStepCountStepLengthX.Size = new System.Drawing.Size(882, 51);
            this.lblStepCountStepLengthX.TabIndex = 2;
            this.lblStepCountStepLengthX.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBorderDistanceRight
            // 
            this.lblBorderDistanceRight.BackColor = System.Drawing.SystemColors.Control;
            this.lblBorderDistanceRight.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblBorderDistanceRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblBorderDistanceRight.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBorderDistanceRight.ForeColor = System.Drawing.Color.Red;
            this.lblBorderDistanceRight.Location = new System.Drawing.Point(1016, 0);
            this.lblBorderDistanceRight.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblBorderDistanceRight.Name = "lblBorderDistanceRight";
            this.lblBorderDistanceRight.SigmaBellShapeFocus = 0.5F;
            this.lblBorderDistanceRight.SigmaBellShapeScale = 0.5F;
            this.lblBorderDistanceRight.Size = new System.Drawing.Size(134, 51);
            this.lblBorderDistanceRight.TabIndex = 1;
            this.lblBorderDistanceRight.Text = "0";
            this.lblBorderDistanceRight.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBorderDistanceLeft
            // 
            this.lblBorderDistanceLeft.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblBorderDistanceLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblBorderDistanceLeft.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBorderDistanceLeft.ForeColor = System.Drawing.Color.Red;
            this.lblBorderDistanceLeft.Location = new System.Drawing.Point(0, 0);
            this.lblBorderDistanceLeft.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblBorderDistanceLeft.Name = "lblBorderDistanceLeft";
            this.lblBorderDistanceLeft.SigmaBellShapeFocus = 0.5F;
            this.lblBorderDistanceLeft.SigmaBellShapeScale = 0.5F;
            this.lblBorderDistanceLeft.Size = new System.Drawing.Size(134, 51);
            this.lblBorderDistanceLeft.TabIndex = 0;
            this.lblBorderDistanceLeft.Text = "0";
            this.lblBorderDistanceLeft.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblMeasuringBeam
            // 
            this.lblMeasuringBeam.Location = new System.Drawing.Point(669, 7);
            this.lblMeasuringBeam.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblMeasuringBeam.Name = "lblMeasuringBeam";
            this.lblMeasuringBeam.Size = new System.Drawing.Size(140, 31);
            this.lblMeasuringBeam.TabIndex = 64;
            this.lblMeasuringBeam.Text = "Measuring Beam";
            this.lblMeasuringBeam.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblReference
            // 
            this.lblReference.AutoSize = true;
            this.lblReference.Location = new System.Drawing.Point(954, 12);
            this.lblReference.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblReference.MaximumSize = new System.Drawing.Size(300, 0);
            this.lblReference.Name = "lblReference";
            this.lblReference.Size = new System.Drawing.Size(84, 20);
            this.lblReference.TabIndex = 65;
            this.lblReference.Text = "Reference";
            this.lblReference.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblMeasurementBases
            // 
            this.lblMeasurementBases.Location = new System.Drawing.Point(316, 8);
            this.lblMeasurementBases.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblMeasurementBases.Name = "lblMeasurementBases";
            this.lblMeasurementBases.Size = new System.Drawing.Size(276, 31);
            this.lblMeasurementBases.TabIndex = 66;
            this.lblMeasurementBases.Text = "Measuring Beam";
            this.lblMeasurementBases.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // floFigure
            // 
            this.floFigure.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.floFigure.ColorSchemaType = enmColorSchemaType.Unknown;
            this.floFigure.CoordinatePlain = enmCoordinatePlain.XY;
            this.floFigure.CreationFigureType = enmFigureType.Unknown;
            this.floFigure.Cursor = System.Windows.Forms.Cursors.Default;
            this.floFigure.DrawAxisXOnBottom = false;
            this.floFigure.DrawColored = true;
            this.floFigure.Enabled = false;
            this.floFigure.FigureLinkAction = enmRubberBandAction.None;
            this.floFigure.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.floFigure.IsFigureCentered = true;
            this.floFigure.LengthUnit = Calsaria.Support.Units.LengthUnit.Millimeter;
            this.floFigure.Location = new System.Drawing.Point(78, 338);
            this.floFigure.Margin = new System.Windows.Forms.Padding(0);
            this.floFigure.Name = "floFigure";
            this.floFigure.ShowAxis = false;
            this.floFigure.ShowAxisLabels = true;
            this.floFigure.ShowClientRectangle = false;
            this.floFigure.ShowGridLines = false;
            this.floFigure.ShowTitle = true;
            this.floFigure.Size = new System.Drawing.Size(1152, 434);
            this.floFigure.TabIndex = 56;
            this.floFigure.TextFont = new System.Drawing.Font("Arial", 117.5353F, System.Drawing.FontStyle.Bold);
            this.floFigure.Title = "";
            this.floFigure.TitleColor = System.Drawing.Color.Black;
            this.floFigure.TitleFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.floFigure.TitleImage = null;
            // 
            // pictBeamHeight
            // 
            this.pictBeamHeight.BackgroundImage = Calsaria.Mts.Measurement.Properties.Resources.img_step_z;
            this.pictBeamHeight.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictBeamHeight.Location = new System.Drawing.Point(10, 93);
            this.pictBeamHeight.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.pictBeamHeight.Name = "pictBeamHeight";
            this.pictBeamHeight.Size = new System.Drawing.Size(86, 31);
            this.pictBeamHeight.TabIndex = 69;
            this.pictBeamHeight.TabStop = false;
            // 
            // lblObjectHeightUnit
            // 
            this.lblObjectHeightUnit.Location = new System.Drawing.Point(250, 93);
            this.lblObjectHeightUnit.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.lblObjectHeightUnit.Name = "lblObjectHeightUnit";
            this.lblObjectHeightUnit.Size = new System.Drawing.Size(52, 31);
            this.lblObjectHeightUnit.TabIndex = 67;
            this.lblObjectHeightUnit.Text = "[mm]";
            this.lblObjectHeightUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblBeamLength
            // 
            this.lblBeamLength.AutoSize = true;
            this.lblBeamLength.Location = new System.Drawing.Point(190, 20);
            this.lblBeamLength.Name = "lblBeamLength";
            this.lblBeamLength.Size = new System.Drawing.Size(36, 20);
            this.lblBeamLength.TabIndex = 70;
            this.lblBeamLength.Text = "150";
            // 
            // lblBeamWidth
            // 
            this.lblBeamWidth.AutoSize = true;
            this.lblBeamWidth.Location = new System.Drawing.Point(190, 60);
            this.lblBeamWidth.Name = "lblBeamWidth";
            this.lblBeamWidth.Size = new System.Drawing.Size(36, 20);
            this.lblBeamWidth.TabIndex = 71;
            this.lblBeamWidth.Text = "150";
            // 
            // lblBeamHeight
            // 
            this.lblBeamHeight.AutoSize = true;
            this.lblBeamHeight.Location = new System.Drawing.Point(190, 99);
            this.lblBeamHeight.Name = "lblBeamHeight";
            this.lblBeamHeight.Size = new System.Drawing.Size(36, 20);
            this.lblBeamHeight.TabIndex = 72;
            this.lblBeamHeight.Text = "100";
            // 
            // pictMeasuringBeamPoints
            // 
            this.pictMeasuringBeamPoints.BackgroundImage = Calsaria.Mts.Measurement.Properties.Resources.measuring_beam_points;
            this.pictMeasuringBeamPoints.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictMeasuringBeamPoints.Location = new System.Drawing.Point(668, 37);
            this.pictMeasuringBeamPoints.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.pictMeasuringBeamPoints.Name = "pictMeasuringBeamPoints";
            this.pictMeasuringBeamPoints.Size = new System.Drawing.Size(111, 37);
            this.pictMeasuringBeamPoints.TabIndex = 73;
            this.pictMeasuringBeamPoints.TabStop = false;
            // 
            // pictMeasuringBeamSupportPoints
            // 
            this.pictMeasuringBeamSupportPoints.BackgroundImage = Calsaria.Mts.Measurement.Properties.Resources.measuring_beam_support_points;
            this.pictMeasuringBeamSupportPoints.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictMeasuringBeamSupportPoints.Location = new System.Drawing.Point(954, 37);
            this.pictMeasuringBeamSupportPoints.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.pictMeasuringBeamSupportPoints.Name = "pictMeasuringBeamSupportPoints";
            this.pictMeasuringBeamSupportPoints.Size = new System.Drawing.Size(107, 37);
            this.pictMeasuringBeamSupportPoints.TabIndex = 74;
            this.pictMeasuringBeamSupportPoints.TabStop = false;
            this.pictMeasuringBeamSupportPoints.Visible = false;
            // 
            // pictDistanceSupportPoints
            // 
            this.pictDistanceSupportPoints.BackgroundImage = Calsaria.Mts.Measurement.Properties.Resources.img_distance_between_support_points_64;
            this.pictDistanceSupportPoints.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictDistanceSupportPoints.Location = new System.Drawing.Point(11, 133);
            this.pictDistanceSupportPoints.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.pictDistanceSupportPoints.Name = "pictDistanceSupportPoints";
            this.pictDistanceSupportPoints.Size = new System.Drawing.Size(86, 31);
            this.pictDistanceSupportPoints.TabIndex = 75;
            this.pictDistanceSupportPoints.TabStop = false;
            this.pictDistanceSupportPoints.Visible = false;
            // 
            // lblDistanceSupportPoints
            // 
            this.lblDistanceSupportPoints.AutoSize = true;
            this.lblDistanceSupportPoints.Location = new System.Drawing.Point(190, 138);
            this.lblDistanceSupportPoints.Name = "lblDistanceSupportPoints";
            this.lblDistanceSupportPoints.Size = new System.Drawing.Size(36, 20);
            this.lblDistanceSupportPoints.TabIndex = 77;
            this.lblDistanceSupportPoints.Text = "100";
            this.lblDistanceSupportPoints.Visible = false;
            // 
            // lblDistanceSupportPointsUnit
            // 
            this.lblDistanceSupportPointsUnit.Location = new System.Drawing.Point(250, 132);
            this.lblDistanceSupportPointsUnit.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.lblDistanceSupportPointsUnit.Name = "lblDistanceSupportPointsUnit";
            this.lblDistanceSupportPointsUnit.Size = new System.Drawing.Size(52, 31);
            this.lblDistanceSupportPointsUnit.TabIndex = 76;
            this.lblDistanceSupportPointsUnit.Text = "[mm]";
            this.lblDistanceSupportPointsUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblDistanceSupportPointsUnit.Visible = false;
            // 
            // FMeasuringBeamProposal
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1252, 843);
            this.Controls.Add(this.lblDistanceSupportPoints);
            this.Controls.Add(this.lblDistanceSupportPointsUnit);
            this.Controls.Add(this.pictDistanceSupportPoints);
            this.Controls.Add(this.pictMeasuringBeamSupportPoints);
            this.Controls.Add(this.pictMeasuringBeamPoints);
            this.Controls.Add(this.lblBeamHeight);
            this.Controls.Add(this.lblBeamWidth);
            this.Controls.Add(this.lblBeamLength);
            this.Controls.Add(this.pictBeamHeight);
            this.Controls.Add(this.lblObjectHeightUnit);
            this.Controls.Add(this.lblMeasurementBases);
            this.Controls.Add(this.lblReference);
            this.Controls.Add(this.lblMeasuringBeam);
            this.Controls.Add(this.pnlSettingsX);
            this.Controls.Add(this.pnlSettingsY);
            this.Controls.Add(this.pictBeamWidth);
            this.Controls.Add(this.lblObjectWidthUnit);
            this.Controls.Add(this.lblVariationUnit);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.floFigure);
            this.Controls.Add(this.grdProposalReference);
            this.Controls.Add(this.grdProposalMeasuringBeam);
            this.Controls.Add(this.nudVariation);
            this.Controls.Add(this.lblVariation);
            this.Controls.Add(this.lblObjectLengthUnit);
            this.Controls.Add(this.pictBeamLength);
            this.Controls.Add(this.cmdCLose);
            this.Controls.Add(this.grdMeasurementBases);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
            this.Margin = new System.Windows.Forms.Padding(6, 8, 6, 8);
            this.Name = "FMeasuringBeamProposal";
            this.helpProvider.SetShowHelp(this, true);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FMeasuringBeamProposal";
            this.Load += new System.EventHandler(this.FMeasuringBEamProposal_Load);
            this.Controls.SetChildIndex(this.grdMeasurementBases, 0);
            this.Controls.SetChildIndex(this.cmdCLose, 0);
            this.Controls.SetChildIndex(this.pictBeamLength, 0);
            this.Controls.SetChildIndex(this.lblObjectLengthUnit, 0);
            this.Controls.SetChildIndex(this.lblVariation, 0);
            this.Controls.SetChildIndex(this.nudVariation, 0);
            this.Controls.SetChildIndex(this.grdProposalMeasuringBeam, 0);
            this.Controls.SetChildIndex(this.grdProposalReference, 0);
            this.Controls.SetChildIndex(this.floFigure, 0);
            this.Controls.SetChildIndex(this.cmdOK, 0);
            this.Controls.SetChildIndex(this.lblVariationUnit, 0);
            this.Controls.SetChildIndex(this.lblObjectWidthUnit, 0);
            this.Controls.SetChildIndex(this.pictBeamWidth, 0);
            this.Controls.SetChildIndex(this.pnlSettingsY, 0);
            this.Controls.SetChildIndex(this.pnlSettingsX, 0);
            this.Controls.SetChildIndex(this.lblMeasuringBeam, 0);
            this.Controls.SetChildIndex(this.lblReference, 0);
            this.Controls.SetChildIndex(this.lblMeasurementBases, 0);
            this.Controls.SetChildIndex(this.lblObjectHeightUnit, 0);
            this.Controls.SetChildIndex(this.pictBeamHeight, 0);
            this.Controls.SetChildIndex(this.lblBeamLength, 0);
            this.Controls.SetChildIndex(this.lblBeamWidth, 0);
            this.Controls.SetChildIndex(this.lblBeamHeight, 0);
            this.Controls.SetChildIndex(this.pictMeasuringBeamPoints, 0);
            this.Controls.SetChildIndex(this.pictMeasuringBeamSupportPoints, 0);
            this.Controls.SetChildIndex(this.pictDistanceSupportPoints, 0);
            this.Controls.SetChildIndex(this.lblDistanceSupportPointsUnit, 0);
            this.Controls.SetChildIndex(this.lblDistanceSupportPoints, 0);
            ((System.ComponentModel.ISupportInitialize)(this.errProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdMeasurementBases)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictBeamLength)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudVariation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdProposalMeasuringBeam)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdProposalReference)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictBeamWidth)).EndInit();
            this.pnlSettingsY.ResumeLayout(false);
            this.pnlSettingsX.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictBeamHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictMeasuringBeamPoints)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictMeasuringBeamSupportPoints)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictDistanceSupportPoints)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Calsaria.Mts.Controls.DataGridViewMts grdMeasurementBases;
        private System.Windows.Forms.Button cmdCLose;
        private System.Windows.Forms.PictureBox pictBeamLength;
        private System.Windows.Forms.Label lblObjectLengthUnit;
        private System.Windows.Forms.NumericUpDown nudVariation;
        private System.Windows.Forms.Label lblVariation;
        private Calsaria.Mts.Controls.DataGridViewMts grdProposalMeasuringBeam;
        private Calsaria.Mts.Controls.DataGridViewMts grdProposalReference;
        private UFigureLayout2D floFigure;
        private System.Windows.Forms.Button cmdOK;
        private System.Windows.Forms.Label lblVariationUnit;
        private System.Windows.Forms.PictureBox pictBeamWidth;
        private System.Windows.Forms.Label lblObjectWidthUnit;
        private Calsaria.Mts.Controls.PanelMts pnlSettingsY;
        private Calsaria.Mts.Controls.LabelMts lblStepCountStepLengthY;
        private Calsaria.Mts.Controls.LabelMts lblBorderDistanceFront;
        private Calsaria.Mts.Controls.LabelMts lblBorderDistanceBack;
        private Calsaria.Mts.Controls.PanelMts pnlSettingsX;
        private Calsaria.Mts.Controls.LabelMts lblStepCountStepLengthX;
        private Calsaria.Mts.Controls.LabelMts lblBorderDistanceRight;
        private Calsaria.Mts.Controls.LabelMts lblBorderDistanceLeft;
        private System.Windows.Forms.DataGridViewTextBoxColumn colMeasurementBase;
        private System.Windows.Forms.DataGridViewTextBoxColumn colBestStepLengthMinMax;
        private System.Windows.Forms.DataGridViewTextBoxColumn colStepLengthMeasuringBeam;
        private System.Windows.Forms.DataGridViewTextBoxColumn colStepCountMeasuringBeam;
        private System.Windows.Forms.DataGridViewTextBoxColumn colBorderDistanceMeasuringBeam;
        private System.Windows.Forms.DataGridViewTextBoxColumn colStepLengthReference;
        private System.Windows.Forms.DataGridViewTextBoxColumn colStepCountReference;
        private System.Windows.Forms.DataGridViewTextBoxColumn colBorderDistanceReference;
        private System.Windows.Forms.Label lblMeasuringBeam;
        private System.Windows.Forms.Label lblReference;
        private System.Windows.Forms.Label lblMeasurementBases;
        private System.Windows.Forms.PictureBox pictBeamHeight;
        private System.Windows.Forms.Label lblObjectHeightUnit;
        private System.Windows.Forms.Label lblBeamLength;
        private System.Windows.Forms.Label lblBeamWidth;
        private System.Windows.Forms.Label lblBeamHeight;
        private System.Windows.Forms.PictureBox pictMeasuringBeamPoints;
        private System.Windows.Forms.PictureBox pictMeasuringBeamSupportPoints;
        private System.Windows.Forms.PictureBox pictDistanceSupportPoints;
        private System.Windows.Forms.Label lblDistanceSupportPoints;
        private System.Windows.Forms.Label lblDistanceSupportPointsUnit;
    }
}
