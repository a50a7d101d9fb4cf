namespace Calsaria.Mts.App
{
    partial class FMeasurementLayout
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

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FMeasurementLayout));
            this.sptFiguresAndProperties = new System.Windows.Forms.SplitContainer();
            this.sptFigures = new System.Windows.Forms.SplitContainer();
            this.objFigureLayout = new Calsaria.Mts.Measurement.UFigureLayout2D();
            this.objMeasurementLayout = new Calsaria.Mts.Measurement.UMeasurementLayout2D();
            this.fpgFigure = new Calsaria.Mts.Measurement.UFigurePropertyGrid();
            this.picFigureType = new System.Windows.Forms.PictureBox();
            this.lblFigureType = new System.Windows.Forms.Label();
            this.fplFigures = new System.Windows.Forms.FlowLayoutPanel();
            this.cmdAddLine = new System.Windows.Forms.Button();
            this.cmdAddLineWithTwist = new System.Windows.Forms.Button();
            this.cmdAddLineWithTwist2D = new System.Windows.Forms.Button();
            this.cmdAddGrid = new System.Windows.Forms.Button();
            this.cmdAddCircle = new System.Windows.Forms.Button();
            this.cmdAddCircleWithTwist = new System.Windows.Forms.Button();
            this.hstMenu = new System.Windows.Forms.Integration.ElementHost();
            this.mnuLayout = new Calsaria.Mts.App.UMenuLayout();
            this.picBranding = new System.Windows.Forms.PictureBox();
            this.lblLicenceInfo = new Calsaria.Mts.Controls.LabelMts();
            ((System.ComponentModel.ISupportInitialize)(this.errProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sptFiguresAndProperties)).BeginInit();
            this.sptFiguresAndProperties.Panel1.SuspendLayout();
            this.sptFiguresAndProperties.Panel2.SuspendLayout();
            this.sptFiguresAndProperties.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sptFigures)).BeginInit();
            this.sptFigures.Panel1.SuspendLayout();
            this.sptFigures.Panel2.SuspendLayout();
            this.sptFigures.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picFigureType)).BeginInit();
            this.fplFigures.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBranding)).BeginInit();
            this.SuspendLayout();
            this.helpProvider.HelpNamespace = Calsaria.Mts.CHelp.GetHelpFileName();
            // 
            // sptFiguresAndProperties
            // 
            this.sptFiguresAndProperties.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.sptFiguresAndProperties.Location = new System.Drawing.Point(0, 136);
            this.sptFiguresAndProperties.Name = "sptFiguresAndProperties";
            // 
            // sptFiguresAndProperties.Panel1
            // 
            this.sptFiguresAndProperties.Panel1.Controls.Add(this.sptFigures);
            this.sptFiguresAndProperties.Panel1MinSize = 0;
            // 
            // sptFiguresAndProperties.Panel2
            // 
            this.sptFiguresAndProperties.Panel2.Controls.Add(this.fpgFigure);
            this.sptFiguresAndProperties.Panel2.Controls.Add(this.picFigureType);
            this.sptFiguresAndProperties.Panel2.Controls.Add(this.lblFigureType);
            this.sptFiguresAndProperties.Panel2.Controls.Add(this.fplFigures);
            this.sptFiguresAndProperties.Panel2MinSize = 180;
            this.sptFiguresAndProperties.Size = new System.Drawing.Size(1400, 687);
            this.sptFiguresAndProperties.SplitterDistance = 984;
            this.sptFiguresAndProperties.TabIndex = 5;
            this.sptFiguresAndProperties.SplitterMoving += new System.Windows.Forms.SplitterCancelEventHandler(this.sptFiguresAndProperties_SplitterMoving);
            this.sptFiguresAndProperties.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.sptFiguresAndProperties_SplitterMoved);
            // 
            // sptFigures
            // 
            this.sptFigures.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sptFigures.Location = new System.Drawing.Point(0, 0);
            this.sptFigures.Name = "sptFigures";
            this.sptFigures.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // sptFigures.Panel1
            // 
            this.sptFigures.Panel1.Controls.Add(this.objFigureLayout);
            this.sptFigures.Panel1MinSize = 150;
            // 
            // sptFigures.Panel2
            // 
            this.sptFigures.Panel2.Controls.Add(this.objMeasurementLayout);
            this.sptFigures.Panel2MinSize = 150;
            this.sptFigures.Size = new System.Drawing.Size(984, 687);
            this.sptFigures.SplitterDistance = 322;
            this.sptFigures.TabIndex = 5;
            // 
            // objFigureLayout
            // 
            this.objFigureLayout.BackColor = System.Drawing.Color.White;
            this.objFigureLayout.ColorSchemaType = Calsaria.Mts.Measurement.enmColorSchemaType.LightMode;
            this.objFigureLayout.CoordinatePlain = Calsaria.Mts.Measurement.enmCoordinatePlain.XZ;
            this.objFigureLayout.CreationFigureType = Calsaria.Mts.Measurement.enmFigureType.None;
            this.objFigureLayout.Cursor = System.Windows.Forms.Cursors.Default;
            this.objFigureLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.objFigureLayout.DrawAxisXOnBottom = false;
            this.objFigureLayout.DrawColored = false;
            this.objFigureLayout.FigureLinkAction = Calsaria.Mts.Measurement.enmRubberBandAction.None;
            this.objFigureLayout.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.objFigureLayout.IsFigureCentered = false;
            this.objFigureLayout.LengthUnit = Calsaria.Support.Units.LengthUnit.Micrometer;
            this.objFigureLayout.Location = new System.Drawing.Point(0, 0);
            this.objFigureLayout.Margin = new System.Windows.Forms.Padding(80, 50, 10, 55);
            this.objFigureLayout.Name = "objFigureLayout";
            this.objFigureLayout.ShowAxis = true;
            this.objFigureLayout.ShowAxisLabels = true;
            this.objFigureLayout.ShowClientRectangle = true;
            this.objFigureLayout.ShowGridLines = true;
            this.objFigureLayout.ShowTitle = true;
            this.objFigureLayout.Size = new System.Drawing.Size(984, 322);
            this.objFigureLayout.TabIndex = 0;
            this.objFigureLayout.TextFont = new System.Drawing.Font("Arial", 151.5314F);
            this.objFigureLayout.Title = "Einzelansicht";
            this.objFigureLayout.TitleColor = System.Drawing.Color.Black;
            this.objFigureLayout.TitleFont = new System.Drawing.Font("Microsoft Sans Serif", 48F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.objFigureLayout.TitleImage = null;
            this.objFigureLayout.FigureSet += new Calsaria.Mts.Measurement.UFigureLayout2D.FigureSetHandler(this.objFigureLayout_FigureSet);
            this.objFigureLayout.FigureCreated += new Calsaria.Mts.Measurement.UFigureLayout2D.FigureSetHandler(this.objFigureLayout_FigureCreated);
            this.objFigureLayout.FocusedFigureChanged += new Calsaria.Mts.Measurement.FigureEventHandler(this.objFigureLayout_FocusedFigureChanged);
            // 
            // objMeasurementLayout
            // 
            this.objMeasurementLayout.BackColor = System.Drawing.Color.White;
            this.objMeasurementLayout.CanFocusFigure = true;
            this.objMeasurementLayout.CoordinatePlain = Calsaria.Mts.Measurement.enmCoordinatePlain.XY;
            this.objMeasurementLayout.Cursor = System.Windows.Forms.Cursors.Default;
            this.objMeasurementLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.objMeasurementLayout.DrawAxisXOnBottom = false;
            this.objMeasurementLayout.DrawColored = false;
            this.objMeasurementLayout.FigureLinkAction = Calsaria.Mts.Measurement.enmRubberBandAction.None;
            this.objMeasurementLayout.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.objMeasurementLayout.LengthUnit = Calsaria.Support.Units.LengthUnit.Centimeter;
            this.objMeasurementLayout.Location = new System.Drawing.Point(0, 0);
            this.objMeasurementLayout.Margin = new System.Windows.Forms.Padding(80, 50, 10, 55);
            this.objMeasurementLayout.Name = "objMeasurementLayout";
            this.objMeasurementLayout.Padding = new System.Windows.Forms.Padding(10);
            this.objMeasurementLayout.ShowAxis = true;
            this.objMeasurementLayout.ShowAxisLabels = true;
            this.objMeasurementLayout.ShowClientRectangle = true;
            this.objMeasurementLayout.ShowGridLines = true;
            this.objMeasurementLayout.ShowTitle = true;
            this.objMeasurementLayout.Size = new System.Drawing.Size(984, 361);
            this.objMeasurementLayout.TabIndex = 5;
            this.objMeasurementLayout.Title = "Gesamtübersicht";
            this.objMeasurementLayout.TitleColor = System.Drawing.Color.Black;
            this.objMeasurementLayout.TitleFont = new System.Drawing.Font("Microsoft Sans Serif", 21.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.objMeasurementLayout.TitleImage = null;
            this.objMeasurementLayout.FocusedFigureChanged += new Calsaria.Mts.Measurement.FigureEventHandler(this.objMeasurementLayout_FocusedFigureChanged);
            this.objMeasurementLayout.FigureLinkChanged += new Calsaria.Mts.Measurement.FigureLinkChangedEventHandler(this.objMeasurementLayout_FigureLinkChanged);
            this.objMeasurementLayout.FigureLinkingCompleted += new System.EventHandler(this.objMeasurementLayout_FigureLinkingCompleted);
            // 
            // fpgFigure
            // 
            this.fpgFigure.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fpgFigure.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fpgFigure.LineColor = System.Drawing.SystemColors.ControlDark;
            this.fpgFigure.Location = new System.Drawing.Point(0, 134);
            this.fpgFigure.Name = "fpgFigure";
            this.fpgFigure.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.fpgFigure.Size = new System.Drawing.Size(333, 553);
            this.fpgFigure.TabIndex = 7;
            this.fpgFigure.ToolbarVisible = false;
            this.fpgFigure.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.pgFigure_PropertyValueChanged);
            this.fpgFigure.SelectedObjectsChanged += new System.EventHandler(this.fpgFigure_SelectedObjectsChanged);
            // 
            // picFigureType
            // 
            this.picFigureType.BackColor = System.Drawing.Color.White;
            this.picFigureType.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.picFigureType.Dock = System.Windows.Forms.DockStyle.Top;
            this.picFigureType.Location = new System.Drawing.Point(0, 66);
            this.picFigureType.Name = "picFigureType";
            this.picFigureType.Size = new System.Drawing.Size(333, 68);
            this.picFigureType.TabIndex = 8;
            this.picFigureType.TabStop = false;
            this.picFigureType.Paint += new System.Windows.Forms.PaintEventHandler(this.picFigureType_Paint);
            // 
            // lblFigureType
            // 
            this.lblFigureType.BackColor = System.Drawing.SystemColors.ControlDark;
            this.lblFigureType.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblFigureType.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFigureType.Location = new System.Drawing.Point(0, 44);
            this.lblFigureType.Name = "lblFigureType";
            this.lblFigureType.Size = new System.Drawing.Size(333, 22);
            this.lblFigureType.TabIndex = 9;
            this.lblFigureType.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // fplFigures
            // 
            this.fplFigures.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.fplFigures.Controls.Add(this.cmdAddLine);
            this.fplFigures.Controls.Add(this.cmdAddLineWithTwist);
            this.fplFigures.Controls.Add(this.cmdAddLineWithTwist2D);
            this.fplFigures.Controls.Add(this.cmdAddGrid);
            this.fplFigures.Controls.Add(this.cmdAddCircle);
            this.fplFigures.Controls.Add(this.cmdAddCircleWithTwist);
            this.fplFigures.Dock = System.Windows.Forms.DockStyle.Top;
            this.fplFigures.Location = new System.Drawing.Point(0, 0);
            this.fplFigures.Margin = new System.Windows.Forms.Padding(0);
            this.fplFigures.Name = "fplFigures";
            this.fplFigures.Size = new System.Drawing.Size(333, 44);
            this.fplFigures.TabIndex = 10;
            // 
            // cmdAddLine
            // 
            this.cmdAddLine.Enabled = false;
            this.cmdAddLine.Image = global::Calsaria.Mts.App.Properties.Resources.img_fig_line_32;
            this.cmdAddLine.Location = new System.Drawing.Point(3, 3);
            this.cmdAddLine.Name = "cmdAddLine";
            this.cmdAddLine.Size = new System.Drawing.Size(42, 38);
            this.cmdAddLine.TabIndex = 4;
            this.cmdAddLine.UseVisualStyleBackColor = true;
            this.cmdAddLine.Click += new System.EventHandler(this.cmdAddLine_Click);
            // 
            // cmdAddLineWithTwist
            // 
            this.cmdAddLineWithTwist.Image = global::Calsaria.Mts.App.Properties.Resources.img_fig_line_with_twist_32;
            this.cmdAddLineWithTwist.Location = new System.Drawing.Point(51, 3);
            this.cmdAddLineWithTwist.Name = "cmdAddLineWithTwist";
            this.cmdAddLineWithTwist.Size = new System.Drawing.Size(42, 38);
            this.cmdAddLineWithTwist.TabIndex = 3;
            this.cmdAddLineWithTwist.UseVisualStyleBackColor = true;
            this.cmdAddLineWithTwist.Click += new System.EventHandler(this.cmdAddLineWithTwist_Click);
            // 
            // cmdAddLineWithTwist2D
            // 
            this.cmdAddLineWithTwist2D.Image = global::Calsaria.Mts.App.Properties.Resources.img_fig_line_with_twist_2d_32;
            this.cmdAddLineWithTwist2D.Location = new System.Drawing.Point(99, 3);
            this.cmdAddLineWithTwist2D.Name = "cmdAddLineWithTwist2D";
            this.cmdAddLineWithTwist2D.Size = new System.Drawing.Size(42, 38);
            this.cmdAddLineWithTwist2D.TabIndex = 5;
            this.cmdAddLineWithTwist2D.UseVisualStyleBackColor = true;
            this.cmdAddLineWithTwist2D.Click += new System.EventHandler(this.cmdAddLineWithTwist2D_Click);
            // 
            // cmdAddGrid
            // 
            this.cmdAddGrid.Image = global::Calsaria.Mts.App.Properties.Resources.img_fig_grid_32;
            this.cmdAddGrid.Location = new System.Drawing.Point(147, 3);
            this.cmdAddGrid.Name = "cmdAddGrid";
            this.cmdAddGrid.Size = new System.Drawing.Size(42, 38);
            this.cmdAddGrid.TabIndex = 0;
            this.cmdAddGrid.UseVisualStyleBackColor = true;
            this.cmdAddGrid.Click += new System.EventHandler(this.cmdAddGrid_Click);
            // 
            // cmdAddCircle
            // 
            this.cmdAddCircle.Image = global::Calsaria.Mts.App.Properties.Resources.img_fig_circle_32;
            this.cmdAddCircle.Location = new System.Drawing.Point(195, 3);
            this.cmdAddCircle.Name = "cmdAddCircle";
            this.cmdAddCircle.Size = new System.Drawing.Size(42, 38);
            this.cmdAddCircle.TabIndex = 1;
            this.cmdAddCircle.UseVisualStyleBackColor = true;
            this.cmdAddCircle.Click += new System.EventHandler(this.cmdAddCircle_Click);
            // 
            // cmdAddCircleWithTwist
            // 
            this.cmdAddCircleWithTwist.Image = global::Calsaria.Mts.App.Properties.Resources.img_fig_circle_with_twist_32;
            this.cmdAddCircleWithTwist.Location = new System.Drawing.Point(243, 3);
            this.cmdAddCircleWithTwist.Name = "cmdAddCircleWithTwist";
            this.cmdAddCircleWithTwist.Size = new System.Drawing.Size(42, 38);
            this.cmdAddCircleWithTwist.TabIndex = 2;
            this.cmdAddCircleWithTwist.UseVisualStyleBackColor = true;
            this.cmdAddCircleWithTwist.Click += new System.EventHandler(this.cmdAddCircleWithTwist_Click);
            // 
            // hstMenu
            // 
            this.hstMenu.AutoSize = true;
            this.hstMenu.Dock = System.Windows.Forms.DockStyle.Top;
            this.hstMenu.Location = new System.Drawing.Point(0, 0);
            this.hstMenu.Name = "hstMenu";
            this.hstMenu.Size = new System.Drawing.Size(1321, 138);
            this.hstMenu.TabIndex = 40;
            this.hstMenu.Text = "elementHost1";
            this.hstMenu.Child = this.mnuLayout;
            // 
            // picBranding
            // 
            this.picBranding.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picBranding.BackColor = System.Drawing.SystemColors.Control;
            this.picBranding.BackgroundImage = global::Calsaria.Mts.App.Properties.Resources.calsaria_logo;
            this.picBranding.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.picBranding.Location = new System.Drawing.Point(1122, 0);
            this.picBranding.Name = "picBranding";
            this.picBranding.Size = new System.Drawing.Size(199, 20);
            this.picBranding.TabIndex = 41;
            this.picBranding.TabStop = false;
            // 
            // lblLicenceInfo
            // 
            this.lblLicenceInfo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(233)))), ((int)(((byte)(245)))));
            this.lblLicenceInfo.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLicenceInfo.ForeColor = System.Drawing.Color.Red;
            this.lblLicenceInfo.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblLicenceInfo.Location = new System.Drawing.Point(2, 1);
            this.lblLicenceInfo.Name = "lblLicenceInfo";
            this.lblLicenceInfo.SigmaBellShapeFocus = 0.1F;
            this.lblLicenceInfo.SigmaBellShapeScale = 0.8F;
            this.lblLicenceInfo.Size = new System.Drawing.Size(500, 20);
            this.lblLicenceInfo.TabIndex = 42;
            this.lblLicenceInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // FMeasurementLayout
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.DarkGray;
            this.ClientSize = new System.Drawing.Size(1321, 823);
            this.ControlBox = false;
            this.Controls.Add(this.lblLicenceInfo);
            this.Controls.Add(this.picBranding);
            this.Controls.Add(this.hstMenu);
            this.Controls.Add(this.sptFiguresAndProperties);
            this.helpProvider.SetHelpKeyword(this, "36");
            this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FMeasurementLayout";
            this.helpProvider.SetShowHelp(this, true);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FMeasurementNewEdit";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FMeasurementEdit_FormClosed);
            this.Load += new System.EventHandler(this.FMeasurementEdit_Load);
            this.Shown += new System.EventHandler(this.FMeasurementEdit_Shown);
            this.SizeChanged += new System.EventHandler(this.FMeasurementEdit_SizeChanged);
            this.Controls.SetChildIndex(this.sptFiguresAndProperties, 0);
            this.Controls.SetChildIndex(this.hstMenu, 0);
            this.Controls.SetChildIndex(this.picBranding, 0);
            this.Controls.SetChildIndex(this.lblLicenceInfo, 0);
            ((System.ComponentModel.ISupportInitialize)(this.errProvider)).EndInit();
            this.sptFiguresAndProperties.Panel1.ResumeLayout(false);
            this.sptFiguresAndProperties.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sptFiguresAndProperties)).EndInit();
            this.sptFiguresAndProperties.ResumeLayout(false);
            this.sptFigures.Panel1.ResumeLayout(false);
            this.sptFigures.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sptFigures)).EndInit();
            this.sptFigures.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picFigureType)).EndInit();
            this.fplFigures.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picBranding)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.SplitContainer sptFiguresAndProperties;
        private System.Windows.Forms.SplitContainer sptFigures;
        private Calsaria.Mts.Measurement.UMeasurementLayout2D objMeasurementLayout;
        private Calsaria.Mts.Measurement.UFigurePropertyGrid fpgFigure;
        private Calsaria.Mts.Measurement.UFigureLayout2D objFigureLayout;
        private System.Windows.Forms.Integration.ElementHost hstMenu;
        private UMenuLayout mnuLayout;
        private System.Windows.Forms.PictureBox picBranding;
        private Mts.Controls.LabelMts lblLicenceInfo;
        private System.Windows.Forms.Label lblFigureType;
        private System.Windows.Forms.PictureBox picFigureType;
        private System.Windows.Forms.FlowLayoutPanel fplFigures;
        private System.Windows.Forms.Button cmdAddGrid;
        private System.Windows.Forms.Button cmdAddCircle;
        private System.Windows.Forms.Button cmdAddCircleWithTwist;
        private System.Windows.Forms.Button cmdAddLineWithTwist;
        private System.Windows.Forms.Button cmdAddLine;
        private System.Windows.Forms.Button cmdAddLineWithTwist2D;

    }
}
