namespace Calsaria.Mts.App
{
    partial class FMenu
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FMenu));
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.lblDatabaseVersion = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblWyBusDllVersion = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.cmdGenerateMeasurements = new System.Windows.Forms.Button();
            this.hstMainMenu = new System.Windows.Forms.Integration.ElementHost();
            this.mnuMain = new UMenuMain();
            this.help = new System.Windows.Forms.HelpProvider();
            this.picBranding = new System.Windows.Forms.PictureBox();
            this.pnlLogos = new System.Windows.Forms.Panel();
            this.picCalsariaSpec = new System.Windows.Forms.PictureBox();
            this.picCalsariaSpecCube = new System.Windows.Forms.PictureBox();
            this.lblLicenceInfo = new Calsaria.Mts.Controls.LabelMts();
            this.lblLowDiskSpace = new System.Windows.Forms.ToolStripStatusLabel();
            ((System.ComponentModel.ISupportInitialize)(this.errProvider)).BeginInit();
            this.statusStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBranding)).BeginInit();
            this.pnlLogos.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picCalsariaSpec)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picCalsariaSpecCube)).BeginInit();
            this.SuspendLayout();
            // 
            // helpProvider
            // 
            this.helpProvider.HelpNamespace = Calsaria.Mts.CHelp.GetHelpFileName();
            // 
            // statusStrip
            // 
            this.statusStrip.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblDatabaseVersion,
            this.lblWyBusDllVersion,
            this.lblLowDiskSpace});
            this.statusStrip.Location = new System.Drawing.Point(0, 1495);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Padding = new System.Windows.Forms.Padding(2, 0, 21, 0);
            this.statusStrip.Size = new System.Drawing.Size(2464, 34);
            this.statusStrip.TabIndex = 2;
            this.statusStrip.Text = "StatusStrip";
            // 
            // lblDatabaseVersion
            // 
            this.lblDatabaseVersion.BackColor = System.Drawing.SystemColors.ControlLight;
            this.lblDatabaseVersion.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.lblDatabaseVersion.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
            this.lblDatabaseVersion.Name = "lblDatabaseVersion";
            this.lblDatabaseVersion.Size = new System.Drawing.Size(157, 29);
            this.lblDatabaseVersion.Text = "Database Version:";
            // 
            // lblWyBusDllVersion
            // 
            this.lblWyBusDllVersion.BackColor = System.Drawing.SystemColors.ControlLight;
            this.lblWyBusDllVersion.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.lblWyBusDllVersion.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
            this.lblWyBusDllVersion.Name = "lblWyBusDllVersion";
            this.lblWyBusDllVersion.Size = new System.Drawing.Size(157, 29);
            this.lblWyBusDllVersion.Text = "WyBus dll Version";
            // 
            // cmdGenerateMeasurements
            // 
            this.cmdGenerateMeasurements.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdGenerateMeasurements.Location = new System.Drawing.Point(0, 1335);
            this.cmdGenerateMeasurements.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.cmdGenerateMeasurements.Name = "cmdGenerateMeasurements";
            this.cmdGenerateMeasurements.Size = new System.Drawing.Size(225, 98);
            this.cmdGenerateMeasurements.TabIndex = 5;
            this.cmdGenerateMeasurements.Text = "generateMeasurements";
            this.cmdGenerateMeasurements.UseVisualStyleBackColor = true;
            this.cmdGenerateMeasurements.Visible = false;
            this.cmdGenerateMeasurements.Click += new System.EventHandler(this.cmdGenerateMeasurements_Click);
            // 
            // hstMainMenu
            // 
            this.hstMainMenu.AutoSize = true;
            this.hstMainMenu.Dock = System.Windows.Forms.DockStyle.Top;
            this.hstMainMenu.Location = new System.Drawing.Point(0, 0);
            this.hstMainMenu.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.hstMainMenu.Name = "hstMainMenu";
            this.hstMainMenu.Size = new System.Drawing.Size(2464, 463);
            this.hstMainMenu.TabIndex = 6;
            this.hstMainMenu.Text = "elementHost1";
            this.hstMainMenu.Child = this.mnuMain;
            // 
            // picBranding
            // 
            this.picBranding.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picBranding.BackColor = System.Drawing.SystemColors.Control;
            this.picBranding.BackgroundImage = Properties.Resources.calsaria_logo;
            this.picBranding.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.picBranding.Location = new System.Drawing.Point(2166, 0);
            this.picBranding.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.picBranding.Name = "picBranding";
            this.picBranding.Size = new System.Drawing.Size(298, 31);
            this.picBranding.TabIndex = 7;
            this.picBranding.TabStop = false;
            // 
            // pnlLogos
            // 
            this.pnlLogos.Controls.Add(this.picCalsariaSpec);
            this.pnlLogos.Controls.Add(this.picCalsariaSpecCube);
            this.pnlLogos.Location = new System.Drawing.Point(486, 509);
            this.pnlLogos.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.pnlLogos.Name = "pnlLogos";
            this.pnlLogos.Size = new System.Drawing.Size(1200, 615);
            this.pnlLogos.TabIndex = 8;
            // 
            // picCalsariaSpec
            // 
            this.picCalsariaSpec.BackgroundImage = Properties.Resources.calsariaSPEC;
            this.picCalsariaSpec.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.picCalsariaSpec.Location = new System.Drawing.Point(746, 74);
            this.picCalsariaSpec.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.picCalsariaSpec.Name = "picCalsariaSpec";
            this.picCalsariaSpec.Size = new System.Drawing.Size(450, 462);
            this.picCalsariaSpec.TabIndex = 1;
            this.picCalsariaSpec.TabStop = false;
            // 
            // picCalsariaSpecCube
            // 
            this.picCalsariaSpecCube.BackgroundImage = Properties.Resources.calsariaSPEC_cube_200;
            this.picCalsariaSpecCube.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.picCalsariaSpecCube.Location = new System.Drawing.Point(0, 74);
            this.picCalsariaSpecCube.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.picCalsariaSpecCube.Name = "picCalsariaSpecCube";
            this.picCalsariaSpecCube.Size = new System.Drawing.Size(450, 462);
            this.picCalsariaSpecCube.TabIndex = 0;
            this.picCalsariaSpecCube.TabStop = false;
            // 
            // lblLicenceInfo
            // 
            this.lblLicenceInfo.BackColor = System.Drawing.Color.FromArgb(223, 233, 245);
            this.lblLicenceInfo.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLicenceInfo.ForeColor = System.Drawing.Color.Red;
            this.lblLicenceInfo.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblLicenceInfo.Location = new System.Drawing.Point(2, 2);
            this.lblLicenceInfo.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblLicenceInfo.Name = "lblLicenceInfo";
            this.lblLicenceInfo.SigmaBellShapeFocus = 0.1F;
            this.lblLicenceInfo.SigmaBellShapeScale = 0.8F;
            this.lblLicenceInfo.Size = new System.Drawing.Size(750, 29);
            this.lblLicenceInfo.TabIndex = 43;
            this.lblLicenceInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblLowDiskSpace
            // 
            this.lblLowDiskSpace.BackColor = System.Drawing.SystemColors.ControlLight;
            this.lblLowDiskSpace.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.lblLowDiskSpace.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
            this.lblLowDiskSpace.ForeColor = System.Drawing.Color.Red;
            this.lblLowDiskSpace.Name = "lblLowDiskSpace";
            this.lblLowDiskSpace.Size = new System.Drawing.Size(135, 29);
            this.lblLowDiskSpace.Text = "Low disk space";
            this.lblLowDiskSpace.Visible = false;
            // 
            // FMenu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.DarkGray;
            this.ClientSize = new System.Drawing.Size(2464, 1529);
            this.Controls.Add(this.lblLicenceInfo);
            this.Controls.Add(this.pnlLogos);
            this.Controls.Add(this.picBranding);
            this.Controls.Add(this.hstMainMenu);
            this.Controls.Add(this.cmdGenerateMeasurements);
            this.Controls.Add(this.statusStrip);
            this.HelpButton = true;
            this.helpProvider.SetHelpKeyword(this, "35");
            this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
            this.help.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(9, 12, 9, 12);
            this.MinimumSize = new System.Drawing.Size(1525, 1151);
            this.Name = "FMenu";
            this.helpProvider.SetShowHelp(this, true);
            this.help.SetShowHelp(this, true);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "calsariaSPEC";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Activated += new System.EventHandler(this.FMenu_Activated);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FMenu_FormClosed);
            this.Load += new System.EventHandler(this.FMenu_Load);
            this.SizeChanged += new System.EventHandler(this.FMenu_SizeChanged);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.FMenu_HelpRequested);
            this.Controls.SetChildIndex(this.statusStrip, 0);
            this.Controls.SetChildIndex(this.cmdGenerateMeasurements, 0);
            this.Controls.SetChildIndex(this.hstMainMenu, 0);
            this.Controls.SetChildIndex(this.picBranding, 0);
            this.Controls.SetChildIndex(this.pnlLogos, 0);
            this.Controls.SetChildIndex(this.lblLicenceInfo, 0);
            ((System.ComponentModel.ISupportInitialize)(this.errProvider)).EndInit();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBranding)).EndInit();
            this.pnlLogos.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picCalsariaSpec)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picCalsariaSpecCube)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Button cmdGenerateMeasurements;
        private System.Windows.Forms.Integration.ElementHost hstMainMenu;
        private UMenuMain mnuMain;
        private System.Windows.Forms.HelpProvider help;
        private System.Windows.Forms.PictureBox picBranding;
        private System.Windows.Forms.Panel pnlLogos;
        private System.Windows.Forms.PictureBox picCalsariaSpec;
        private System.Windows.Forms.PictureBox picCalsariaSpecCube;
        private Calsaria.Mts.Controls.LabelMts lblLicenceInfo;
        private System.Windows.Forms.ToolStripStatusLabel lblDatabaseVersion;
        private System.Windows.Forms.ToolStripStatusLabel lblWyBusDllVersion;
        private System.Windows.Forms.ToolStripStatusLabel lblLowDiskSpace;
    }
}
