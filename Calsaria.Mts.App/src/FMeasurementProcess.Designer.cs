using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using Microsoft.VisualBasic.Devices;
using Calsaria.Mts.Controls;
using Calsaria.Mts.Devices;
using Calsaria.Mts.Measurement;
using Calsaria.Support.Units;

namespace Calsaria.Mts.App
{
    public partial class FMeasurementProcess : FormMtsApp
    {
        #region Windows-generierter Code

                /// <summary>
        /// Für Designerunterstützung - diese Methode nicht mit dem Code-Editor änden!
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle19 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle20 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle15 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle16 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle17 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle14 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle18 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle21 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle22 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FMeasurementProcess));
            this.cmdBack1 = new System.Windows.Forms.Button();
            this.cmdCancel1 = new System.Windows.Forms.Button();
            this.cmdRepeat1 = new System.Windows.Forms.Button();
            this.cmdContinue1 = new System.Windows.Forms.Button();
            this.cmdMeasure1 = new System.Windows.Forms.Button();
            this.cmdConfirm1 = new System.Windows.Forms.Button();
            this.pnlControls = new System.Windows.Forms.Panel();
            this.grpCommands = new Calsaria.Mts.Controls.GroupBoxMts();
            this.objFigureLayout2D = new Calsaria.Mts.Measurement.UFigureLayout2D();
            this.hstFigureLayout3D = new System.Windows.Forms.Integration.ElementHost();
            this.objFigureLayout3D = new Calsaria.Mts.Measurement.UFigureLayout3D();
            this.tlpMeasurementValues = new System.Windows.Forms.TableLayoutPanel();
            this.pnlMeasuredValuesD = new System.Windows.Forms.Panel();
            this.grdMeasuredValuesD = new Calsaria.Mts.Controls.DataGridViewMts();
            this.colFigureNameD = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCounterD = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colInclinationD = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSlopeD = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblMeasuredValuesD = new System.Windows.Forms.Label();
            this.pnlMeasuredValuesLaser = new System.Windows.Forms.Panel();
            this.grdMeasuredValuesLaser = new Calsaria.Mts.Controls.DataGridViewMts();
            this.colFigureNameLaser = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCounterLaser = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colInclinationLaser = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSlopeLaser = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblMeasuredValuesLaser = new System.Windows.Forms.Label();
            this.pnlMeasuredValuesX = new System.Windows.Forms.Panel();
            this.grdMeasuredValuesX = new Calsaria.Mts.Controls.DataGridViewMts();
            this.colFigureNameX = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCounterX = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colInclinationX = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSlopeX = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblMeasuredValuesX = new System.Windows.Forms.Label();
            this.pnlMeasuredValuesY = new System.Windows.Forms.Panel();
            this.grdMeasuredValuesY = new Calsaria.Mts.Controls.DataGridViewMts();
            this.colFigureNameY = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCounterY = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colInclinationY = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSlopeY = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblMeasuredValuesY = new System.Windows.Forms.Label();
            this.pnlMeasuredValuesZ = new System.Windows.Forms.Panel();
            this.grdMeasuredValuesZ = new Calsaria.Mts.Controls.DataGridViewMts();
            this.colFigureNameZ = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCounterZ = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colInclinationZ = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSlopeZ = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblMeasuredValuesZ = new System.Windows.Forms.Label();
            this.hstMnu = new System.Windows.Forms.Integration.ElementHost();
            this.mnuProcessing = new Calsaria.Mts.App.UMenuProcessing();
            this.picBranding = new System.Windows.Forms.PictureBox();
            this.lblLicenceInfo = new Calsaria.Mts.Controls.LabelMts();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errProvider)).BeginInit();
            this.grpCommands.SuspendLayout();
            this.tlpMeasurementValues.SuspendLayout();
            this.pnlMeasuredValuesD.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdMeasuredValuesD)).BeginInit();
            this.pnlMeasuredValuesLaser.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdMeasuredValuesLaser)).BeginInit();
            this.pnlMeasuredValuesX.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdMeasuredValuesX)).BeginInit();
            this.pnlMeasuredValuesY.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdMeasuredValuesY)).BeginInit();
            this.pnlMeasuredValuesZ.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdMeasuredValuesZ)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBranding)).BeginInit();
            this.SuspendLayout();
            // 
            // helpProvider
            // 
            this.helpProvider.HelpNamespace = Calsaria.Mts.CHelp.GetHelpFileName();
            // 
            // cmdBack1
            // 
            this.cmdBack1.Enabled = false;
            this.cmdBack1.Image = global::Calsaria.Mts.App.Properties.Resources.img_back_24;
            this.cmdBack1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmdBack1.Location = new System.Drawing.Point(6, 90);
            this.cmdBack1.Name = "cmdBack1";
            this.cmdBack1.Size = new System.Drawing.Size(150, 40);
            this.cmdBack1.TabIndex = 14;
            this.cmdBack1.Text = "Back";
            this.cmdBack1.UseVisualStyleBackColor = true;
            this.cmdBack1.Click += new System.EventHandler(this.cmdBack_Click);
            // 
            // cmdCancel1
            // 
            this.cmdCancel1.Image = global::Calsaria.Mts.App.Properties.Resources.img_close_24;
            this.cmdCancel1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmdCancel1.Location = new System.Drawing.Point(6, 225);
            this.cmdCancel1.Name = "cmdCancel1";
            this.cmdCancel1.Size = new System.Drawing.Size(150, 40);
            this.cmdCancel1.TabIndex = 13;
            this.cmdCancel1.Text = "Cancel";
            this.cmdCancel1.UseVisualStyleBackColor = true;
            this.cmdCancel1.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // cmdRepeat1
            // 
            this.cmdRepeat1.Enabled = false;
            this.cmdRepeat1.Image = global::Calsaria.Mts.App.Properties.Resources.img_refresh_24;
            this.cmdRepeat1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmdRepeat1.Location = new System.Drawing.Point(6, 129);
            this.cmdRepeat1.Name = "cmdRepeat1";
            this.cmdRepeat1.Size = new System.Drawing.Size(150, 40);
            this.cmdRepeat1.TabIndex = 12;
            this.cmdRepeat1.Text = "Repeat";
            this.cmdRepeat1.UseVisualStyleBackColor = true;
            this.cmdRepeat1.Click += new System.EventHandler(this.cmdRepeat_Click);
            // 
            // cmdContinue1
            // 
            this.cmdContinue1.Enabled = false;
            this.cmdContinue1.Image = global::Calsaria.Mts.App.Properties.Resources.img_continue_24;
            this.cmdContinue1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmdContinue1.Location = new System.Drawing.Point(6, 51);
            this.cmdContinue1.Name = "cmdContinue1";
            this.cmdContinue1.Size = new System.Drawing.Size(150, 40);
            this.cmdContinue1.TabIndex = 11;
            this.cmdContinue1.Text = "Continue";
            this.cmdContinue1.UseVisualStyleBackColor = true;
            this.cmdContinue1.Click += new System.EventHandler(this.cmdContinue_Click);
            // 
            // cmdMeasure1
            // 
            this.cmdMeasure1.Image = global::Calsaria.Mts.App.Properties.Resources.img_measure_24;
            this.cmdMeasure1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmdMeasure1.Location = new System.Drawing.Point(6, 12);
            this.cmdMeasure1.Name = "cmdMeasure1";
            this.cmdMeasure1.Size = new System.Drawing.Size(150, 40);
            this.cmdMeasure1.TabIndex = 10;
            this.cmdMeasure1.Text = "Measure";
            this.cmdMeasure1.UseVisualStyleBackColor = true;
            this.cmdMeasure1.Click += new System.EventHandler(this.cmdMeasure_Click);
            // 
            // cmdConfirm1
            // 
            this.cmdConfirm1.Enabled = false;
            this.cmdConfirm1.Image = global::Calsaria.Mts.App.Properties.Resources.img_ok_24;
            this.cmdConfirm1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmdConfirm1.Location = new System.Drawing.Point(6, 186);
            this.cmdConfirm1.Name = "cmdConfirm1";
            this.cmdConfirm1.Size = new System.Drawing.Size(150, 40);
            this.cmdConfirm1.TabIndex = 9;
            this.cmdConfirm1.Text = "Commit";
            this.cmdConfirm1.UseVisualStyleBackColor = true;
            this.cmdConfirm1.Click += new System.EventHandler(this.cmdConfirm_Click);
            // 
            // pnlControls
            // 
            this.pnlControls.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlControls.Controls.Add(this.grpCommands);
            this.pnlControls.Location = new System.Drawing.Point(850, 137);
            this.pnlControls.Name = "pnlControls";
            this.pnlControls.Padding = new System.Windows.Forms.Padding(2);
            this.pnlControls.Size = new System.Drawing.Size(166, 597);
            this.pnlControls.TabIndex = 11;
            this.pnlControls.Visible = false;
            // 
            // grpCommands
            // 
            this.grpCommands.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.grpCommands.BackColor = System.Drawing.Color.DarkGray;
            this.grpCommands.Controls.Add(this.cmdBack1);
            this.grpCommands.Controls.Add(this.cmdCancel1);
            this.grpCommands.Controls.Add(this.cmdConfirm1);
            this.grpCommands.Controls.Add(this.cmdContinue1);
            this.grpCommands.Controls.Add(this.cmdMeasure1);
            this.grpCommands.Controls.Add(this.cmdRepeat1);
            this.grpCommands.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.grpCommands.Location = new System.Drawing.Point(2, 24);
            this.grpCommands.Name = "grpCommands";
            this.grpCommands.SigmaBellShapeFocus = 0.5F;
            this.grpCommands.SigmaBellShapeScale = 0.95F;
            this.grpCommands.Size = new System.Drawing.Size(162, 568);
            this.grpCommands.TabIndex = 6;
            this.grpCommands.TabStop = false;
            // 
            // objFigureLayout2D
            // 
            this.objFigureLayout2D.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.objFigureLayout2D.BackColor = System.Drawing.Color.White;
            this.objFigureLayout2D.ColorSchemaType = Calsaria.Mts.Measurement.enmColorSchemaType.Default;
            this.objFigureLayout2D.CoordinatePlain = Calsaria.Mts.Measurement.enmCoordinatePlain.Absolute;
            this.objFigureLayout2D.CreationFigureType = Calsaria.Mts.Measurement.enmFigureType.Unknown;
            this.objFigureLayout2D.DrawAxisXOnBottom = false;
            this.objFigureLayout2D.DrawColored = false;
            this.objFigureLayout2D.FigureLinkAction = Calsaria.Mts.Measurement.enmRubberBandAction.NONE;
            this.objFigureLayout2D.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.objFigureLayout2D.IsFigureCentered = false;
            this.objFigureLayout2D.LengthUnit = Calsaria.Support.Units.LengthUnit.MilliMeter;
            this.objFigureLayout2D.Location = new System.Drawing.Point(272, 140);
            this.objFigureLayout2D.Margin = new System.Windows.Forms.Padding(80, 100, 80, 50);
            this.objFigureLayout2D.Name = "objFigureLayout2D";
            this.objFigureLayout2D.ShowAxis = true;
            this.objFigureLayout2D.ShowAxisLabels = true;
            this.objFigureLayout2D.ShowClientRectangle = true;
            this.objFigureLayout2D.ShowGridLines = true;
            this.objFigureLayout2D.ShowTitle = true;
            this.objFigureLayout2D.Size = new System.Drawing.Size(574, 589);
            this.objFigureLayout2D.TabIndex = 44;
            this.objFigureLayout2D.TextFont = new System.Drawing.Font("Arial", 87.74493F, System.Drawing.FontStyle.Bold);
            this.objFigureLayout2D.Title = "Einzelansicht";
            this.objFigureLayout2D.TitleColor = System.Drawing.Color.Black;
            this.objFigureLayout2D.TitleFont = new System.Drawing.Font("Microsoft Sans Serif", 21.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.objFigureLayout2D.TitleImage = null;
            // 
            // hstFigureLayout3D
            // 
            this.hstFigureLayout3D.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.hstFigureLayout3D.BackColor = System.Drawing.Color.White;
            this.hstFigureLayout3D.Location = new System.Drawing.Point(272, 137);
            this.hstFigureLayout3D.Name = "hstFigureLayout3D";
            this.hstFigureLayout3D.Size = new System.Drawing.Size(574, 592);
            this.hstFigureLayout3D.TabIndex = 43;
            this.hstFigureLayout3D.Child = this.objFigureLayout3D;
            // 
            // tlpMeasurementValues
            // 
            this.tlpMeasurementValues.ColumnCount = 1;
            this.tlpMeasurementValues.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMeasurementValues.Controls.Add(this.pnlMeasuredValuesD, 0, 3);
            this.tlpMeasurementValues.Controls.Add(this.pnlMeasuredValuesLaser, 0, 4);
            this.tlpMeasurementValues.Controls.Add(this.pnlMeasuredValuesX, 0, 0);
            this.tlpMeasurementValues.Controls.Add(this.pnlMeasuredValuesY, 0, 1);
            this.tlpMeasurementValues.Controls.Add(this.pnlMeasuredValuesZ, 0, 2);
            this.tlpMeasurementValues.Dock = System.Windows.Forms.DockStyle.Left;
            this.tlpMeasurementValues.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tlpMeasurementValues.Location = new System.Drawing.Point(0, 138);
            this.tlpMeasurementValues.Name = "tlpMeasurementValues";
            this.tlpMeasurementValues.RowCount = 5;
            this.tlpMeasurementValues.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tlpMeasurementValues.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tlpMeasurementValues.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tlpMeasurementValues.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tlpMeasurementValues.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tlpMeasurementValues.Size = new System.Drawing.Size(400, 600);
            this.tlpMeasurementValues.TabIndex = 45;
            this.tlpMeasurementValues.Paint += new System.Windows.Forms.PaintEventHandler(this.tlpMeasurementValues_Paint);
            // 
            // pnlMeasuredValuesD
            // 
            this.pnlMeasuredValuesD.Controls.Add(this.grdMeasuredValuesD);
            this.pnlMeasuredValuesD.Controls.Add(this.lblMeasuredValuesD);
            this.pnlMeasuredValuesD.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMeasuredValuesD.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pnlMeasuredValuesD.Location = new System.Drawing.Point(3, 360);
            this.pnlMeasuredValuesD.Name = "pnlMeasuredValuesD";
            this.pnlMeasuredValuesD.Size = new System.Drawing.Size(260, 113);
            this.pnlMeasuredValuesD.TabIndex = 46;
            // 
            // grdMeasuredValuesD
            // 
            this.grdMeasuredValuesD.AllowUserToAddRows = false;
            this.grdMeasuredValuesD.AllowUserToDeleteRows = false;
            this.grdMeasuredValuesD.AllowUserToOrderColumns = true;
            this.grdMeasuredValuesD.AllowUserToResizeColumns = false;
            this.grdMeasuredValuesD.AllowUserToResizeRows = false;
            this.grdMeasuredValuesD.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grdMeasuredValuesD.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.grdMeasuredValuesD.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdMeasuredValuesD.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colFigureNameD,
            this.colCounterD,
            this.colInclinationD,
            this.colSlopeD});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.grdMeasuredValuesD.DefaultCellStyle = dataGridViewCellStyle2;
            this.grdMeasuredValuesD.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdMeasuredValuesD.Location = new System.Drawing.Point(0, 22);
            this.grdMeasuredValuesD.Name = "grdMeasuredValuesD";
            this.grdMeasuredValuesD.RowHeadersVisible = false;
            this.grdMeasuredValuesD.RowTemplate.Height = 30;
            this.grdMeasuredValuesD.Size = new System.Drawing.Size(260, 91);
            this.grdMeasuredValuesD.TabIndex = 56;
            this.grdMeasuredValuesD.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.grdMeasuredValues_CellFormatting);
            // 
            // colFigureNameD
            // 
            this.colFigureNameD.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colFigureNameD.DataPropertyName = "StepName";
            this.colFigureNameD.HeaderText = "";
            this.colFigureNameD.Name = "colFigureNameD";
            this.colFigureNameD.ReadOnly = true;
            this.colFigureNameD.Width = 60;
            // 
            // colCounterD
            // 
            this.colCounterD.DataPropertyName = "StepNumber";
            this.colCounterD.HeaderText = "Counter";
            this.colCounterD.Name = "colCounterD";
            this.colCounterD.ReadOnly = true;
            this.colCounterD.Width = 50;
            // 
            // colInclinationD
            // 
            this.colInclinationD.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colInclinationD.DataPropertyName = "Angle";
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.colInclinationD.DefaultCellStyle = dataGridViewCellStyle8;
            this.colInclinationD.HeaderText = "Measured Value";
            this.colInclinationD.Name = "colInclinationD";
            this.colInclinationD.ReadOnly = true;
            // 
            // colSlopeD
            // 
            this.colSlopeD.DataPropertyName = "Height";
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.colSlopeD.DefaultCellStyle = dataGridViewCellStyle9;
            this.colSlopeD.HeaderText = "Value";
            this.colSlopeD.Name = "colSlopeD";
            this.colSlopeD.ReadOnly = true;
            // 
            // lblMeasuredValuesD
            // 
            this.lblMeasuredValuesD.BackColor = System.Drawing.Color.DarkViolet;
            this.lblMeasuredValuesD.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblMeasuredValuesD.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblMeasuredValuesD.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMeasuredValuesD.ForeColor = System.Drawing.Color.White;
            this.lblMeasuredValuesD.Location = new System.Drawing.Point(0, 0);
            this.lblMeasuredValuesD.Name = "lblMeasuredValuesD";
            this.lblMeasuredValuesD.Size = new System.Drawing.Size(260, 40);
            this.lblMeasuredValuesD.TabIndex = 55;
            this.lblMeasuredValuesD.Text = "D";
            this.lblMeasuredValuesD.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pnlMeasuredValuesLaser
            // 
            this.pnlMeasuredValuesLaser.Controls.Add(this.grdMeasuredValuesLaser);
            this.pnlMeasuredValuesLaser.Controls.Add(this.lblMeasuredValuesLaser);
            this.pnlMeasuredValuesLaser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMeasuredValuesLaser.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pnlMeasuredValuesLaser.Location = new System.Drawing.Point(3, 479);
            this.pnlMeasuredValuesLaser.Name = "pnlMeasuredValuesLaser";
            this.pnlMeasuredValuesLaser.Size = new System.Drawing.Size(260, 114);
            this.pnlMeasuredValuesLaser.TabIndex = 26;
            // 
            // grdMeasuredValuesLaser
            // 
            this.grdMeasuredValuesLaser.AllowUserToAddRows = false;
            this.grdMeasuredValuesLaser.AllowUserToDeleteRows = false;
            this.grdMeasuredValuesLaser.AllowUserToOrderColumns = true;
            this.grdMeasuredValuesLaser.AllowUserToResizeColumns = false;
            this.grdMeasuredValuesLaser.AllowUserToResizeRows = false;
            this.grdMeasuredValuesLaser.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grdMeasuredValuesLaser.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.grdMeasuredValuesLaser.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdMeasuredValuesLaser.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colFigureNameLaser,
            this.colCounterLaser,
            this.colInclinationLaser,
            this.colSlopeLaser});
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.grdMeasuredValuesLaser.DefaultCellStyle = dataGridViewCellStyle4;
            this.grdMeasuredValuesLaser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdMeasuredValuesLaser.Location = new System.Drawing.Point(0, 22);
            this.grdMeasuredValuesLaser.Name = "grdMeasuredValuesLaser";
            this.grdMeasuredValuesLaser.RowHeadersVisible = false;
            this.grdMeasuredValuesLaser.RowTemplate.Height = 30;
            this.grdMeasuredValuesLaser.Size = new System.Drawing.Size(260, 92);
            this.grdMeasuredValuesLaser.TabIndex = 56;
            this.grdMeasuredValuesLaser.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.grdMeasuredValues_CellFormatting);
            // 
            // colFigureNameLaser
            // 
            this.colFigureNameLaser.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colFigureNameLaser.DataPropertyName = "StepName";
            this.colFigureNameLaser.HeaderText = "";
            this.colFigureNameLaser.Name = "colFigureNameLaser";
            this.colFigureNameLaser.ReadOnly = true;
            this.colFigureNameLaser.Width = 60;
            // 
            // colCounterLaser
            // 
            this.colCounterLaser.DataPropertyName = "StepNumber";
            this.colCounterLaser.HeaderText = "Counter";
            this.colCounterLaser.Name = "colCounterLaser";
            this.colCounterLaser.ReadOnly = true;
            this.colCounterLaser.Width = 50;
            // 
            // colInclinationLaser
            // 
            this.colInclinationLaser.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colInclinationLaser.DataPropertyName = "Angle";
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.colInclinationLaser.DefaultCellStyle = dataGridViewCellStyle5;
            this.colInclinationLaser.HeaderText = "Measured Value";
            this.colInclinationLaser.Name = "colInclinationLaser";
            this.colInclinationLaser.ReadOnly = true;
            // 
            // colSlopeLaser
            // 
            this.colSlopeLaser.DataPropertyName = "Height";
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.colSlopeLaser.DefaultCellStyle = dataGridViewCellStyle6;
            this.colSlopeLaser.HeaderText = "Value";
            this.colSlopeLaser.Name = "colSlopeLaser";
            this.colSlopeLaser.ReadOnly = true;
            // 
            // lblMeasuredValuesLaser
            // 
            this.lblMeasuredValuesLaser.BackColor = System.Drawing.Color.Red;
            this.lblMeasuredValuesLaser.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblMeasuredValuesLaser.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblMeasuredValuesLaser.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMeasuredValuesLaser.ForeColor = System.Drawing.Color.White;
            this.lblMeasuredValuesLaser.Location = new System.Drawing.Point(0, 0);
            this.lblMeasuredValuesLaser.Name = "lblMeasuredValuesLaser";
            this.lblMeasuredValuesLaser.Size = new System.Drawing.Size(260, 40);
            this.lblMeasuredValuesLaser.TabIndex = 55;
            this.lblMeasuredValuesLaser.Text = "Laser";
            this.lblMeasuredValuesLaser.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pnlMeasuredValuesX
            // 
            this.pnlMeasuredValuesX.Controls.Add(this.grdMeasuredValuesX);
            this.pnlMeasuredValuesX.Controls.Add(this.lblMeasuredValuesX);
            this.pnlMeasuredValuesX.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMeasuredValuesX.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pnlMeasuredValuesX.Location = new System.Drawing.Point(3, 3);
            this.pnlMeasuredValuesX.Name = "pnlMeasuredValuesX";
            this.pnlMeasuredValuesX.Size = new System.Drawing.Size(260, 113);
            this.pnlMeasuredValuesX.TabIndex = 22;
            // 
            // grdMeasuredValuesX
            // 
            this.grdMeasuredValuesX.AllowUserToAddRows = false;
            this.grdMeasuredValuesX.AllowUserToDeleteRows = false;
            this.grdMeasuredValuesX.AllowUserToOrderColumns = true;
            this.grdMeasuredValuesX.AllowUserToResizeColumns = false;
            this.grdMeasuredValuesX.AllowUserToResizeRows = false;
            this.grdMeasuredValuesX.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle10.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle10.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle10.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle10.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle10.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle10.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grdMeasuredValuesX.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle10;
            this.grdMeasuredValuesX.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdMeasuredValuesX.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colFigureNameX,
            this.colCounterX,
            this.colInclinationX,
            this.colSlopeX});
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle11.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle11.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle11.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle11.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle11.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle11.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.grdMeasuredValuesX.DefaultCellStyle = dataGridViewCellStyle11;
            this.grdMeasuredValuesX.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdMeasuredValuesX.Location = new System.Drawing.Point(0, 22);
            this.grdMeasuredValuesX.Name = "grdMeasuredValuesX";
            this.grdMeasuredValuesX.RowHeadersVisible = false;
            this.grdMeasuredValuesX.RowTemplate.Height = 30;
            this.grdMeasuredValuesX.Size = new System.Drawing.Size(260, 91);
            this.grdMeasuredValuesX.TabIndex = 51;
            this.grdMeasuredValuesX.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.grdMeasuredValues_CellFormatting);
            // 
            // colFigureNameX
            // 
            this.colFigureNameX.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colFigureNameX.DataPropertyName = "StepName";
            dataGridViewCellStyle15.BackColor = System.Drawing.Color.Gainsboro;
            dataGridViewCellStyle15.SelectionBackColor = System.Drawing.Color.Gainsboro;
            this.colFigureNameX.DefaultCellStyle = dataGridViewCellStyle15;
            this.colFigureNameX.HeaderText = "";
            this.colFigureNameX.Name = "colFigureNameX";
            this.colFigureNameX.ReadOnly = true;
            this.colFigureNameX.Width = 60;
            // 
            // colCounterX
            // 
            this.colCounterX.DataPropertyName = "StepNumber";
            this.colCounterX.HeaderText = "Counter";
            this.colCounterX.Name = "colCounterX";
            this.colCounterX.ReadOnly = true;
            this.colCounterX.Width = 50;
            // 
            // colInclinationX
            // 
            this.colInclinationX.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colInclinationX.DataPropertyName = "Angle";
            dataGridViewCellStyle16.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.colInclinationX.DefaultCellStyle = dataGridViewCellStyle16;
            this.colInclinationX.HeaderText = "Measured Value";
            this.colInclinationX.Name = "colInclinationX";
            this.colInclinationX.ReadOnly = true;
            // 
            // colSlopeX
            // 
            this.colSlopeX.DataPropertyName = "Height";
            dataGridViewCellStyle17.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.colSlopeX.DefaultCellStyle = dataGridViewCellStyle17;
            this.colSlopeX.HeaderText = "Value";
            this.colSlopeX.Name = "colSlopeX";
            this.colSlopeX.ReadOnly = true;
            // 
            // lblMeasuredValuesX
            // 
            this.lblMeasuredValuesX.BackColor = System.Drawing.Color.Red;
            this.lblMeasuredValuesX.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblMeasuredValuesX.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblMeasuredValuesX.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMeasuredValuesX.ForeColor = System.Drawing.Color.White;
            this.lblMeasuredValuesX.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblMeasuredValuesX.Location = new System.Drawing.Point(0, 0);
            this.lblMeasuredValuesX.Name = "lblMeasuredValuesX";
            this.lblMeasuredValuesX.Size = new System.Drawing.Size(260, 40);
            this.lblMeasuredValuesX.TabIndex = 52;
            this.lblMeasuredValuesX.Text = "X";
            this.lblMeasuredValuesX.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pnlMeasuredValuesY
            // 
            this.pnlMeasuredValuesY.Controls.Add(this.grdMeasuredValuesY);
            this.pnlMeasuredValuesY.Controls.Add(this.lblMeasuredValuesY);
            this.pnlMeasuredValuesY.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMeasuredValuesY.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pnlMeasuredValuesY.Location = new System.Drawing.Point(3, 122);
            this.pnlMeasuredValuesY.Name = "pnlMeasuredValuesY";
            this.pnlMeasuredValuesY.Size = new System.Drawing.Size(260, 113);
            this.pnlMeasuredValuesY.TabIndex = 23;
            // 
            // grdMeasuredValuesY
            // 
            this.grdMeasuredValuesY.AllowUserToAddRows = false;
            this.grdMeasuredValuesY.AllowUserToDeleteRows = false;
            this.grdMeasuredValuesY.AllowUserToOrderColumns = true;
            this.grdMeasuredValuesY.AllowUserToResizeColumns = false;
            this.grdMeasuredValuesY.AllowUserToResizeRows = false;
            this.grdMeasuredValuesY.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle12.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle12.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle12.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle12.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle12.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle12.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grdMeasuredValuesY.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle12;
            this.grdMeasuredValuesY.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdMeasuredValuesY.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colFigureNameY,
            this.colCounterY,
            this.colInclinationY,
            this.colSlopeY});
            dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle13.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle13.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle13.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle13.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle13.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle13.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.grdMeasuredValuesY.DefaultCellStyle = dataGridViewCellStyle13;
            this.grdMeasuredValuesY.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdMeasuredValuesY.Location = new System.Drawing.Point(0, 22);
            this.grdMeasuredValuesY.Name = "grdMeasuredValuesY";
            this.grdMeasuredValuesY.RowHeadersVisible = false;
            this.grdMeasuredValuesY.RowTemplate.Height = 30;
            this.grdMeasuredValuesY.Size = new System.Drawing.Size(260, 91);
            this.grdMeasuredValuesY.TabIndex = 21;
            this.grdMeasuredValuesY.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.grdMeasuredValues_CellFormatting);
            // 
            // colFigureNameY
            // 
            this.colFigureNameY.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colFigureNameY.DataPropertyName = "StepName";
            this.colFigureNameY.HeaderText = "";
            this.colFigureNameY.Name = "colFigureNameY";
            this.colFigureNameY.ReadOnly = true;
            this.colFigureNameY.Width = 60;
            // 
            // colCounterY
            // 
            this.colCounterY.DataPropertyName = "StepNumber";
            this.colCounterY.HeaderText = "Counter";
            this.colCounterY.Name = "colCounterY";
            this.colCounterY.ReadOnly = true;
            this.colCounterY.Width = 50;
            // 
            // colInclinationY
            // 
            this.colInclinationY.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colInclinationY.DataPropertyName = "Angle";
            dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.colInclinationY.DefaultCellStyle = dataGridViewCellStyle14;
            this.colInclinationY.HeaderText = "Measured Value";
            this.colInclinationY.Name = "colInclinationY";
            this.colInclinationY.ReadOnly = true;
            // 
            // colSlopeY
            // 
            this.colSlopeY.DataPropertyName = "Height";
            dataGridViewCellStyle18.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.colSlopeY.DefaultCellStyle = dataGridViewCellStyle18;
            this.colSlopeY.HeaderText = "Value";
            this.colSlopeY.Name = "colSlopeY";
            this.colSlopeY.ReadOnly = true;
            // 
            // lblMeasuredValuesY
            // 
            this.lblMeasuredValuesY.BackColor = System.Drawing.Color.Blue;
            this.lblMeasuredValuesY.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblMeasuredValuesY.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblMeasuredValuesY.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMeasuredValuesY.ForeColor = System.Drawing.Color.White;
            this.lblMeasuredValuesY.Location = new System.Drawing.Point(0, 0);
            this.lblMeasuredValuesY.Name = "lblMeasuredValuesY";
            this.lblMeasuredValuesY.Size = new System.Drawing.Size(260, 40);
            this.lblMeasuredValuesY.TabIndex = 53;
            this.lblMeasuredValuesY.Text = "Y";
            this.lblMeasuredValuesY.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pnlMeasuredValuesZ
            // 
            this.pnlMeasuredValuesZ.Controls.Add(this.grdMeasuredValuesZ);
            this.pnlMeasuredValuesZ.Controls.Add(this.lblMeasuredValuesZ);
            this.pnlMeasuredValuesZ.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMeasuredValuesZ.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pnlMeasuredValuesZ.Location = new System.Drawing.Point(3, 241);
            this.pnlMeasuredValuesZ.Name = "pnlMeasuredValuesZ";
            this.pnlMeasuredValuesZ.Size = new System.Drawing.Size(260, 113);
            this.pnlMeasuredValuesZ.TabIndex = 24;
            // 
            // grdMeasuredValuesZ
            // 
            this.grdMeasuredValuesZ.AllowUserToAddRows = false;
            this.grdMeasuredValuesZ.AllowUserToDeleteRows = false;
            this.grdMeasuredValuesZ.AllowUserToOrderColumns = true;
            this.grdMeasuredValuesZ.AllowUserToResizeColumns = false;
            this.grdMeasuredValuesZ.AllowUserToResizeRows = false;
            this.grdMeasuredValuesZ.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            dataGridViewCellStyle19.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle19.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle19.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle19.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle19.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle19.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle19.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grdMeasuredValuesZ.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle19;
            this.grdMeasuredValuesZ.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdMeasuredValuesZ.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colFigureNameZ,
            this.colCounterZ,
            this.colInclinationZ,
            this.colSlopeZ});
            dataGridViewCellStyle20.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle20.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle20.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle20.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle20.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle20.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle20.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.grdMeasuredValuesZ.DefaultCellStyle = dataGridViewCellStyle20;
            this.grdMeasuredValuesZ.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdMeasuredValuesZ.Location = new System.Drawing.Point(0, 22);
            this.grdMeasuredValuesZ.Name = "grdMeasuredValuesZ";
            this.grdMeasuredValuesZ.RowHeadersVisible = false;
            this.grdMeasuredValuesZ.RowTemplate.Height = 30;
            this.grdMeasuredValuesZ.Size = new System.Drawing.Size(260, 91);
            this.grdMeasuredValuesZ.TabIndex = 23;
            this.grdMeasuredValuesZ.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.grdMeasuredValues_CellFormatting);
            // 
            // colFigureNameZ
            // 
            this.colFigureNameZ.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.colFigureNameZ.DataPropertyName = "StepName";
            this.colFigureNameZ.HeaderText = "";
            this.colFigureNameZ.Name = "colFigureNameZ";
            this.colFigureNameZ.ReadOnly = true;
            this.colFigureNameZ.Width = 60;
            // 
            // colCounterZ
            // 
            this.colCounterZ.DataPropertyName = "StepNumber";
            this.colCounterZ.HeaderText = "Counter";
            this.colCounterZ.Name = "colCounterZ";
            this.colCounterZ.ReadOnly = true;
            this.colCounterZ.Width = 50;
            // 
            // colInclinationZ
            // 
            this.colInclinationZ.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colInclinationZ.DataPropertyName = "Angle";
            dataGridViewCellStyle21.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.colInclinationZ.DefaultCellStyle = dataGridViewCellStyle21;
            this.colInclinationZ.HeaderText = "Measured Value";
            this.colInclinationZ.Name = "colInclinationZ";
            this.colInclinationZ.ReadOnly = true;
            // 
            // colSlopeZ
            // 
            this.colSlopeZ.DataPropertyName = "Height";
            dataGridViewCellStyle22.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.colSlopeZ.DefaultCellStyle = dataGridViewCellStyle22;
            this.colSlopeZ.HeaderText = "Value";
            this.colSlopeZ.Name = "colSlopeZ";
            this.colSlopeZ.ReadOnly = true;
            // 
            // lblMeasuredValuesZ
            // 
            this.lblMeasuredValuesZ.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.lblMeasuredValuesZ.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblMeasuredValuesZ.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblMeasuredValuesZ.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMeasuredValuesZ.ForeColor = System.Drawing.Color.White;
            this.lblMeasuredValuesZ.Location = new System.Drawing.Point(0, 0);
            this.lblMeasuredValuesZ.Name = "lblMeasuredValuesZ";
            this.lblMeasuredValuesZ.Size = new System.Drawing.Size(260, 40);
            this.lblMeasuredValuesZ.TabIndex = 54;
            this.lblMeasuredValuesZ.Text = "Z";
            this.lblMeasuredValuesZ.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // hstMnu
            // 
            this.hstMnu.AutoSize = true;
            this.hstMnu.Dock = System.Windows.Forms.DockStyle.Top;
            this.hstMnu.Location = new System.Drawing.Point(0, 0);
            this.hstMnu.Name = "hstMnu";
            this.hstMnu.Size = new System.Drawing.Size(1008, 138);
            this.hstMnu.TabIndex = 2;
            this.hstMnu.Text = "elementHost2";
            this.hstMnu.ChildChanged += new System.EventHandler<System.Windows.Forms.Integration.ChildChangedEventArgs>(this.hstMnu_ChildChanged);
            this.hstMnu.Child = this.mnuProcessing;
            // 
            // picBranding
            // 
            this.picBranding.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picBranding.BackColor = System.Drawing.SystemColors.Control;
            this.picBranding.BackgroundImage = global::Calsaria.Mts.App.Properties.Resources.calsaria_logo;
            this.picBranding.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.picBranding.Location = new System.Drawing.Point(809, 0);
            this.picBranding.Name = "picBranding";
            this.picBranding.Size = new System.Drawing.Size(199, 20);
            this.picBranding.TabIndex = 46;
            this.picBranding.TabStop = false;
            // 
            // lblLicenceInfo
            // 
            this.lblLicenceInfo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(233)))), ((int)(((byte)(245)))));
            this.lblLicenceInfo.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLicenceInfo.ForeColor = System.Drawing.Color.Red;
            this.lblLicenceInfo.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblLicenceInfo.Location = new System.Drawing.Point(1, 1);
            this.lblLicenceInfo.Name = "lblLicenceInfo";
            this.lblLicenceInfo.SigmaBellShapeFocus = 0.1F;
            this.lblLicenceInfo.SigmaBellShapeScale = 0.8F;
            this.lblLicenceInfo.Size = new System.Drawing.Size(500, 20);
            this.lblLicenceInfo.TabIndex = 47;
            this.lblLicenceInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // FMeasurementProcess
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.DarkGray;
            this.ClientSize = new System.Drawing.Size(1008, 734);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.ControlBox = false;
            this.Controls.Add(this.lblLicenceInfo);
            this.Controls.Add(this.picBranding);
            this.Controls.Add(this.tlpMeasurementValues);
            this.Controls.Add(this.pnlControls);
            this.Controls.Add(this.objFigureLayout2D);
            this.Controls.Add(this.hstFigureLayout3D);
            this.Controls.Add(this.hstMnu);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.helpProvider.SetHelpKeyword(this, "35");
            this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "FMeasurementProcess";
            this.MaximizeBox = true;
            this.MinimizeBox = true;
            this.helpProvider.SetShowHelp(this, true);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FMeasurementProcess";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FMeasurementProcess_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FMeasurementProcess_FormClosed);
            this.Load += new System.EventHandler(this.FMeasurementProcess_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FMeasurementProcess_KeyDown);
            this.Controls.SetChildIndex(this.hstMnu, 0);
            this.Controls.SetChildIndex(this.hstFigureLayout3D, 0);
            this.Controls.SetChildIndex(this.objFigureLayout2D, 0);
            this.Controls.SetChildIndex(this.pnlControls, 0);
            this.Controls.SetChildIndex(this.tlpMeasurementValues, 0);
            this.Controls.SetChildIndex(this.picBranding, 0);
            this.Controls.SetChildIndex(this.lblLicenceInfo, 0);
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errProvider)).EndInit();
            this.grpCommands.ResumeLayout(false);
            this.tlpMeasurementValues.ResumeLayout(false);
            this.pnlMeasuredValuesD.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdMeasuredValuesD)).EndInit();
            this.pnlMeasuredValuesLaser.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdMeasuredValuesLaser)).EndInit();
            this.pnlMeasuredValuesX.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdMeasuredValuesX)).EndInit();
            this.pnlMeasuredValuesY.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdMeasuredValuesY)).EndInit();
            this.pnlMeasuredValuesZ.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdMeasuredValuesZ)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBranding)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region Member-Variablen

        // Klassen und ihre Objekte für die verschiedene Funktionalität

        // Klasse für das Mess-Grafikobjekt
        private UFigureLayout2D objFigureLayout2D;
        /// <summary>
        /// Hosts the WPF 3D view; it covers the same area as the 2D view, which sits above it in
        /// z-order because of the SetChildIndex calls.
        /// </summary>
        private System.Windows.Forms.Integration.ElementHost hstFigureLayout3D;
        private UFigureLayout3D objFigureLayout3D;

        #endregion Member-Variablen

        #region Steuerelemente-Variablen

        /// <summary>
        /// Der Anzeige-Panel für die Steuerung der Grafika
        /// </summary>
        private System.Windows.Forms.Panel pnlControls;

        /// <summary>
        /// Of the command buttons, only Measure and Cancel start enabled. Back, Continue, Repeat
        /// and Commit start disabled and stay that way until code elsewhere enables them.
        /// </summary>
        private System.Windows.Forms.Button cmdContinue1;
        private System.Windows.Forms.Button cmdMeasure1;
        private System.Windows.Forms.Button cmdConfirm1;
        private Calsaria.Mts.Controls.GroupBoxMts grpCommands;
        private System.Windows.Forms.Button cmdCancel1;
        private System.Windows.Forms.Button cmdBack1;
        private System.Windows.Forms.Button cmdRepeat1;
        /// <summary>
        /// Five rows at 20 % each, from top to bottom: X, Y, Z, D, Laser.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel tlpMeasurementValues;
        /// <summary>
        /// All five grids share the same column bindings: StepName, StepNumber, Angle under
        /// "Measured Value" and Height under "Value". Renaming a data property breaks every grid at
        /// once.
        /// </summary>
        private Calsaria.Mts.Controls.DataGridViewMts grdMeasuredValuesD;
        private System.Windows.Forms.DataGridViewTextBoxColumn colFigureNameD;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCounterD;
        private System.Windows.Forms.DataGridViewTextBoxColumn colInclinationD;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSlopeD;
        private System.Windows.Forms.Panel pnlMeasuredValuesLaser;
        private Calsaria.Mts.Controls.DataGridViewMts grdMeasuredValuesLaser;
        private System.Windows.Forms.DataGridViewTextBoxColumn colFigureNameLaser;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCounterLaser;
        private System.Windows.Forms.DataGridViewTextBoxColumn colInclinationLaser;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSlopeLaser;
        private System.Windows.Forms.Label lblMeasuredValuesLaser;
        private System.Windows.Forms.Panel pnlMeasuredValuesX;
        /// <summary>
        /// Like the other grids, it uses grdMeasuredValues_CellFormatting. Only this grid's
        /// step-name column has a Gainsboro background.
        /// </summary>
        private Calsaria.Mts.Controls.DataGridViewMts grdMeasuredValuesX;
        private System.Windows.Forms.DataGridViewTextBoxColumn colFigureNameX;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCounterX;
        private System.Windows.Forms.DataGridViewTextBoxColumn colInclinationX;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSlopeX;
        private System.Windows.Forms.Label lblMeasuredValuesX;
        private System.Windows.Forms.Panel pnlMeasuredValuesY;
        private Calsaria.Mts.Controls.DataGridViewMts grdMeasuredValuesY;
        private System.Windows.Forms.DataGridViewTextBoxColumn colFigureNameY;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCounterY;
        private System.Windows.Forms.DataGridViewTextBoxColumn colInclinationY;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSlopeY;
        private System.Windows.Forms.Label lblMeasuredValuesY;
        private System.Windows.Forms.Panel pnlMeasuredValuesZ;
        private Calsaria.Mts.Controls.DataGridViewMts grdMeasuredValuesZ;
        private System.Windows.Forms.DataGridViewTextBoxColumn colFigureNameZ;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCounterZ;
        private System.Windows.Forms.DataGridViewTextBoxColumn colInclinationZ;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSlopeZ;
        private System.Windows.Forms.Label lblMeasuredValuesZ;
        private System.Windows.Forms.Panel pnlMeasuredValuesD;
        private System.Windows.Forms.Label lblMeasuredValuesD;

        #endregion Steuerelemente-Variablen

        /// <summary>
        /// Public and hosted in hstMnu. The ChildChanged handler is attached before Child is
        /// assigned, so it also runs for this first child.
        /// </summary>
        public UMenuProcessing mnuProcessing;
        private System.Windows.Forms.Integration.ElementHost hstMnu;
        private System.Windows.Forms.PictureBox picBranding;
        /// <summary>
        /// The designer sets no text here; the text comes from code elsewhere.
        /// </summary>
        private LabelMts lblLicenceInfo;
    }
}
