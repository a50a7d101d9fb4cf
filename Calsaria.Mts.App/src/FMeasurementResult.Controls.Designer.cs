using Calsaria.Mts.Controls;

namespace Calsaria.Mts.App
{
    public partial class FMeasurementResult : FormMtsApp
    {
        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FMeasurementResult));
            this.fontDialog1 = new System.Windows.Forms.FontDialog();
            this.sptMain = new System.Windows.Forms.SplitContainer();
            this.sptResult = new System.Windows.Forms.SplitContainer();
            this.hstFigureView = new System.Windows.Forms.Integration.ElementHost();
            this.objFigureView = new Calsaria.Mts.Measurement.UFigureLayout3D();
            this.figureLayout2D = new Calsaria.Mts.Measurement.UFigureLayout2D();
            this.objAssessments = new Calsaria.Mts.Measurement.UMeasurementAssessment();
            this.hstMenu = new System.Windows.Forms.Integration.ElementHost();
            this.mnuResult = new Calsaria.Mts.App.UMenuResult();
            this.picBranding = new System.Windows.Forms.PictureBox();
            this.lblLicenceInfo = new Calsaria.Mts.Controls.LabelMts();
            ((System.ComponentModel.ISupportInitialize)(this.errProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sptMain)).BeginInit();
            this.sptMain.Panel1.SuspendLayout();
            this.sptMain.Panel2.SuspendLayout();
            this.sptMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sptResult)).BeginInit();
            this.sptResult.Panel1.SuspendLayout();
            this.sptResult.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBranding)).BeginInit();
            this.SuspendLayout();
            // 
            // helpProvider
            // 
            this.helpProvider.HelpNamespace = Calsaria.Mts.CHelp.GetHelpFileName();
            // 
            // sptMain
            // 
            this.sptMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sptMain.Location = new System.Drawing.Point(0, 137);
            this.sptMain.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.sptMain.Name = "sptMain";
            // 
            // sptMain.Panel1
            // 
            this.sptMain.Panel1.Controls.Add(this.sptResult);
            // 
            // sptMain.Panel2
            // 
            this.sptMain.Panel2.Controls.Add(this.objAssessments);
            this.sptMain.Size = new System.Drawing.Size(1466, 741);
            this.sptMain.SplitterDistance = 1175;
            this.sptMain.TabIndex = 47;
            // 
            // sptResult
            // 
            this.sptResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sptResult.Location = new System.Drawing.Point(0, 0);
            this.sptResult.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.sptResult.Name = "sptResult";
            this.sptResult.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // sptResult.Panel1
            // 
            this.sptResult.Panel1.Controls.Add(this.hstFigureView);
            this.sptResult.Panel1.Controls.Add(this.figureLayout2D);
            this.sptResult.Size = new System.Drawing.Size(1175, 741);
            this.sptResult.SplitterDistance = 652;
            this.sptResult.TabIndex = 47;
            // 
            // hstFigureView
            // 
            this.hstFigureView.BackColor = System.Drawing.Color.White;
            this.hstFigureView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.hstFigureView.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.hstFigureView.Location = new System.Drawing.Point(0, 0);
            this.hstFigureView.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.hstFigureView.Name = "hstFigureView";
            this.hstFigureView.Size = new System.Drawing.Size(1175, 652);
            this.hstFigureView.TabIndex = 0;
            this.hstFigureView.Text = "ehFigureView";
            this.hstFigureView.Child = this.objFigureView;
            // 
            // figureLayout2D
            // 
            this.figureLayout2D.BackColor = System.Drawing.Color.Black;
            this.figureLayout2D.ColorSchemaType = Calsaria.Mts.Measurement.enmColorSchemaType.Calsaria;
            this.figureLayout2D.CoordinatePlain = Calsaria.Mts.Measurement.enmCoordinatePlain.ZXMinus1;
            this.figureLayout2D.CreationFigureType = Calsaria.Mts.Measurement.enmFigureType.pnt;
            this.figureLayout2D.Dock = System.Windows.Forms.DockStyle.Fill;
            this.figureLayout2D.DrawAxisXOnBottom = false;
            this.figureLayout2D.DrawColored = false;
            this.figureLayout2D.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.figureLayout2D.IsFigureCentered = false;
            this.figureLayout2D.LengthUnit = Calsaria.Support.Units.LengthUnit.Centimeter;
            this.figureLayout2D.Location = new System.Drawing.Point(0, 0);
            this.figureLayout2D.Margin = new System.Windows.Forms.Padding(30, 30, 20, 20);
            this.figureLayout2D.Name = "figureLayout2D";
            this.figureLayout2D.ShowAxis = false;
            this.figureLayout2D.ShowAxisLabels = false;
            this.figureLayout2D.ShowClientRectangle = false;
            this.figureLayout2D.ShowGridLines = false;
            this.figureLayout2D.ShowTitle = true;
            this.figureLayout2D.Size = new System.Drawing.Size(1175, 652);
            this.figureLayout2D.TabIndex = 52;
            this.figureLayout2D.TextFont = new System.Drawing.Font("Arial", 179.5043F, System.Drawing.FontStyle.Bold);
            this.figureLayout2D.Title = "";
            this.figureLayout2D.TitleColor = System.Drawing.Color.Black;
            this.figureLayout2D.TitleFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.figureLayout2D.TitleImage = null;
            this.figureLayout2D.Visible = false;
            // 
            // objAssessments
            // 
            this.objAssessments.BackColor = System.Drawing.Color.Transparent;
            this.objAssessments.Dock = System.Windows.Forms.DockStyle.Fill;
            this.objAssessments.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.objAssessments.Location = new System.Drawing.Point(0, 0);
            this.objAssessments.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.objAssessments.Measurement = null;
            this.objAssessments.Name = "objAssessments";
            this.objAssessments.Size = new System.Drawing.Size(287, 741);
            this.objAssessments.TabIndex = 0;
            this.objAssessments.SelectedFigureChanged += new Calsaria.Mts.Measurement.FigureEventHandler(this.objAssessments_SelectedFigureChanged);
            this.objAssessments.Load += new System.EventHandler(this.objAssessments_Load);
            // 
            // hstMenu
            // 
            this.hstMenu.AutoSize = true;
            this.hstMenu.Dock = System.Windows.Forms.DockStyle.Top;
            this.hstMenu.Location = new System.Drawing.Point(0, 0);
            this.hstMenu.Name = "hstMenu";
            this.hstMenu.Size = new System.Drawing.Size(1466, 137);
            this.hstMenu.TabIndex = 48;
            this.hstMenu.Text = "elementHost1";
            this.hstMenu.Child = this.mnuResult;
            // 
            // picBranding
            // 
            this.picBranding.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picBranding.BackColor = System.Drawing.SystemColors.Control;
            this.picBranding.BackgroundImage = global::Calsaria.Mts.App.Properties.Resources.calsaria_logo;
            this.picBranding.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.picBranding.Location = new System.Drawing.Point(1267, 0);
            this.picBranding.Name = "picBranding";
            this.picBranding.Size = new System.Drawing.Size(199, 20);
            this.picBranding.TabIndex = 49;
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
            this.lblLicenceInfo.Size = new System.Drawing.Size(500, 19);
            this.lblLicenceInfo.TabIndex = 50;
            this.lblLicenceInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // FMeasurementResult
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(4F, 7F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(1466, 878);
            this.Controls.Add(this.lblLicenceInfo);
            this.Controls.Add(this.picBranding);
            this.Controls.Add(this.sptMain);
            this.Controls.Add(this.hstMenu);
            this.Font = new System.Drawing.Font("Map Symbols", 6.75F);
            this.helpProvider.SetHelpKeyword(this, "48");
            this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.MinimumSize = new System.Drawing.Size(1024, 768);
            this.Name = "FMeasurementResult";
            this.helpProvider.SetShowHelp(this, true);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FMeasurementResult";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FMeasurementResult_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FMeasurementResult_FormClosed);
            this.Load += new System.EventHandler(this.FMeasurementResult_Load);
            this.Shown += new System.EventHandler(this.FMeasurementResult_Shown);
            this.Controls.SetChildIndex(this.hstMenu, 0);
            this.Controls.SetChildIndex(this.sptMain, 0);
            this.Controls.SetChildIndex(this.picBranding, 0);
            this.Controls.SetChildIndex(this.lblLicenceInfo, 0);
            ((System.ComponentModel.ISupportInitialize)(this.errProvider)).EndInit();
            this.sptMain.Panel1.ResumeLayout(false);
            this.sptMain.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sptMain)).EndInit();
            this.sptMain.ResumeLayout(false);
            this.sptResult.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sptResult)).EndInit();
            this.sptResult.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picBranding)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
