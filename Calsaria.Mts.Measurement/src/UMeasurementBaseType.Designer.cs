namespace Calsaria.Mts.Measurement
{
    partial class UMeasurementBaseType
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.cmdBase2D = new System.Windows.Forms.RadioButton();
            this.cmdBaseCalsaria = new System.Windows.Forms.RadioButton();
            this.cmdBaseFlex_70_270 = new System.Windows.Forms.RadioButton();
            this.cmdBaseBlueLEVEL = new System.Windows.Forms.RadioButton();
            this.cmdBaseFrame = new System.Windows.Forms.RadioButton();
            this.cmdBaseShoulder = new System.Windows.Forms.RadioButton();
            this.cmdScrewOnBase = new System.Windows.Forms.RadioButton();
            this.cmdBaseFlex_50_300 = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // cmdBase2D
            // 
            this.cmdBase2D.Appearance = System.Windows.Forms.Appearance.Button;
            this.cmdBase2D.BackgroundImage = global::Calsaria.Mts.Measurement.Properties.Resources.img_calsaria_base_2D;
            this.cmdBase2D.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.cmdBase2D.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.cmdBase2D.FlatAppearance.BorderSize = 2;
            this.cmdBase2D.FlatAppearance.CheckedBackColor = System.Drawing.Color.LightBlue;
            this.cmdBase2D.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdBase2D.Location = new System.Drawing.Point(298, 0);
            this.cmdBase2D.Name = "cmdBase2D";
            this.cmdBase2D.Size = new System.Drawing.Size(100, 70);
            this.cmdBase2D.TabIndex = 50;
            this.cmdBase2D.UseVisualStyleBackColor = true;
            this.cmdBase2D.MouseClick += new System.Windows.Forms.MouseEventHandler(this.cmdBase2D_MouseClick);
            // 
            // cmdBaseCalsaria
            // 
            this.cmdBaseCalsaria.Appearance = System.Windows.Forms.Appearance.Button;
            this.cmdBaseCalsaria.BackgroundImage = global::Calsaria.Mts.Measurement.Properties.Resources.img_calsaria_base_standard;
            this.cmdBaseCalsaria.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.cmdBaseCalsaria.Checked = true;
            this.cmdBaseCalsaria.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.cmdBaseCalsaria.FlatAppearance.BorderSize = 2;
            this.cmdBaseCalsaria.FlatAppearance.CheckedBackColor = System.Drawing.Color.LightBlue;
            this.cmdBaseCalsaria.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdBaseCalsaria.Location = new System.Drawing.Point(0, 0);
            this.cmdBaseCalsaria.Name = "cmdBaseCalsaria";
            this.cmdBaseCalsaria.Size = new System.Drawing.Size(100, 70);
            this.cmdBaseCalsaria.TabIndex = 49;
            this.cmdBaseCalsaria.TabStop = true;
            this.cmdBaseCalsaria.UseVisualStyleBackColor = true;
            this.cmdBaseCalsaria.MouseClick += new System.Windows.Forms.MouseEventHandler(this.cmdBaseCalsaria_MouseClick);
            // 
            // cmdBaseFlex_70_270
            // 
            this.cmdBaseFlex_70_270.Appearance = System.Windows.Forms.Appearance.Button;
            this.cmdBaseFlex_70_270.BackgroundImage = global::Calsaria.Mts.Measurement.Properties.Resources.img_calsaria_base_flex_70_270;
            this.cmdBaseFlex_70_270.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.cmdBaseFlex_70_270.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.cmdBaseFlex_70_270.FlatAppearance.BorderSize = 2;
            this.cmdBaseFlex_70_270.FlatAppearance.CheckedBackColor = System.Drawing.Color.LightBlue;
            this.cmdBaseFlex_70_270.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdBaseFlex_70_270.Location = new System.Drawing.Point(100, 0);
            this.cmdBaseFlex_70_270.Name = "cmdBaseFlex_70_270";
            this.cmdBaseFlex_70_270.Size = new System.Drawing.Size(100, 70);
            this.cmdBaseFlex_70_270.TabIndex = 48;
            this.cmdBaseFlex_70_270.UseVisualStyleBackColor = true;
            this.cmdBaseFlex_70_270.MouseClick += new System.Windows.Forms.MouseEventHandler(this.cmdBaseFlex_70_270_MouseClick);
            // 
            // cmdBaseBlueLEVEL
            // 
            this.cmdBaseBlueLEVEL.Appearance = System.Windows.Forms.Appearance.Button;
            this.cmdBaseBlueLEVEL.BackgroundImage = global::Calsaria.Mts.Measurement.Properties.Resources.img_calsaria_base_angle;
            this.cmdBaseBlueLEVEL.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.cmdBaseBlueLEVEL.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.cmdBaseBlueLEVEL.FlatAppearance.BorderSize = 2;
            this.cmdBaseBlueLEVEL.FlatAppearance.CheckedBackColor = System.Drawing.Color.LightBlue;
            this.cmdBaseBlueLEVEL.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdBaseBlueLEVEL.Location = new System.Drawing.Point(0, 0);
            this.cmdBaseBlueLEVEL.Name = "cmdBaseBlueLEVEL";
            this.cmdBaseBlueLEVEL.Size = new System.Drawing.Size(100, 70);
            this.cmdBaseBlueLEVEL.TabIndex = 48;
            this.cmdBaseBlueLEVEL.UseVisualStyleBackColor = true;
            this.cmdBaseBlueLEVEL.MouseClick += new System.Windows.Forms.MouseEventHandler(this.cmdBaseAngle_MouseClick);
            // 
            // cmdBaseFrame
            // 
            this.cmdBaseFrame.Appearance = System.Windows.Forms.Appearance.Button;
            this.cmdBaseFrame.BackgroundImage = global::Calsaria.Mts.Measurement.Properties.Resources.img_calsaria_base_frame;
            this.cmdBaseFrame.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.cmdBaseFrame.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.cmdBaseFrame.FlatAppearance.BorderSize = 2;
            this.cmdBaseFrame.FlatAppearance.CheckedBackColor = System.Drawing.Color.LightBlue;
            this.cmdBaseFrame.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdBaseFrame.Location = new System.Drawing.Point(100, 0);
            this.cmdBaseFrame.Name = "cmdBaseFrame";
            this.cmdBaseFrame.Size = new System.Drawing.Size(100, 70);
            this.cmdBaseFrame.TabIndex = 48;
            this.cmdBaseFrame.UseVisualStyleBackColor = true;
            this.cmdBaseFrame.MouseClick += new System.Windows.Forms.MouseEventHandler(this.cmdBaseFrame_MouseClick);
            // 
            // cmdBaseShoulder
            // 
            this.cmdBaseShoulder.Appearance = System.Windows.Forms.Appearance.Button;
            this.cmdBaseShoulder.BackgroundImage = global::Calsaria.Mts.Measurement.Properties.Resources.img_calsaria_base_shoulder;
            this.cmdBaseShoulder.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.cmdBaseShoulder.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.cmdBaseShoulder.FlatAppearance.BorderSize = 2;
            this.cmdBaseShoulder.FlatAppearance.CheckedBackColor = System.Drawing.Color.LightBlue;
            this.cmdBaseShoulder.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdBaseShoulder.Location = new System.Drawing.Point(0, 0);
            this.cmdBaseShoulder.Name = "cmdBaseShoulder";
            this.cmdBaseShoulder.Size = new System.Drawing.Size(100, 70);
            this.cmdBaseShoulder.TabIndex = 48;
            this.cmdBaseShoulder.UseVisualStyleBackColor = true;
            this.cmdBaseShoulder.MouseClick += new System.Windows.Forms.MouseEventHandler(this.cmdBaseShoulder_MouseClick);
            // 
            // cmdScrewOnBase
            // 
            this.cmdScrewOnBase.Appearance = System.Windows.Forms.Appearance.Button;
            this.cmdScrewOnBase.BackgroundImage = global::Calsaria.Mts.Measurement.Properties.Resources.img_screw_up_base_64;
            this.cmdScrewOnBase.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.cmdScrewOnBase.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.cmdScrewOnBase.FlatAppearance.BorderSize = 2;
            this.cmdScrewOnBase.FlatAppearance.CheckedBackColor = System.Drawing.Color.LightBlue;
            this.cmdScrewOnBase.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdScrewOnBase.Location = new System.Drawing.Point(397, 0);
            this.cmdScrewOnBase.Name = "cmdScrewOnBase";
            this.cmdScrewOnBase.Size = new System.Drawing.Size(100, 70);
            this.cmdScrewOnBase.TabIndex = 51;
            this.cmdScrewOnBase.UseVisualStyleBackColor = true;
            this.cmdScrewOnBase.MouseClick += new System.Windows.Forms.MouseEventHandler(this.cmdScrewOnBase_MouseClick);
            // 
            // cmdBaseFlex_50_300
            // 
            this.cmdBaseFlex_50_300.Appearance = System.Windows.Forms.Appearance.Button;
            this.cmdBaseFlex_50_300.BackgroundImage = global::Calsaria.Mts.Measurement.Properties.Resources.img_calsaria_base_flex_50_300;
            this.cmdBaseFlex_50_300.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.cmdBaseFlex_50_300.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.cmdBaseFlex_50_300.FlatAppearance.BorderSize = 2;
            this.cmdBaseFlex_50_300.FlatAppearance.CheckedBackColor = System.Drawing.Color.LightBlue;
            this.cmdBaseFlex_50_300.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdBaseFlex_50_300.Location = new System.Drawing.Point(199, 0);
            this.cmdBaseFlex_50_300.Name = "cmdBaseFlex_50_300";
            this.cmdBaseFlex_50_300.Size = new System.Drawing.Size(100, 70);
            this.cmdBaseFlex_50_300.TabIndex = 52;
            this.cmdBaseFlex_50_300.UseVisualStyleBackColor = true;
            this.cmdBaseFlex_50_300.CheckedChanged += new System.EventHandler(this.cmdBaseFlex_50_300_CheckedChanged);
            // 
            // UMeasurementBaseType
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cmdBaseFlex_50_300);
            this.Controls.Add(this.cmdScrewOnBase);
            this.Controls.Add(this.cmdBase2D);
            this.Controls.Add(this.cmdBaseCalsaria);
            this.Controls.Add(this.cmdBaseFlex_70_270);
            this.Controls.Add(this.cmdBaseBlueLEVEL);
            this.Controls.Add(this.cmdBaseFrame);
            this.Controls.Add(this.cmdBaseShoulder);
            this.Name = "UMeasurementBaseType";
            this.Size = new System.Drawing.Size(502, 70);
            this.Load += new System.EventHandler(this.UMeasurementBaseType_Load);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.RadioButton cmdBase2D;
        private System.Windows.Forms.RadioButton cmdBaseCalsaria;
        private System.Windows.Forms.RadioButton cmdBaseFlex_70_270;
        private System.Windows.Forms.RadioButton cmdBaseBlueLEVEL;
        private System.Windows.Forms.RadioButton cmdBaseFrame;
        private System.Windows.Forms.RadioButton cmdBaseShoulder;
        private System.Windows.Forms.RadioButton cmdScrewOnBase;
        private System.Windows.Forms.RadioButton cmdBaseFlex_50_300;
    }
}
