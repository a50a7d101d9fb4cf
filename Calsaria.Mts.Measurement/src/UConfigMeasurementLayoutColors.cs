/*
 * A user control whose only content is a group box titled "3D Layout" docked to fill it;
 * InitializeComponent builds it in the usual designer form, and Dispose releases the designer
 * container.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Calsaria.Mts.Measurement
{
    public class UConfigMeasurementLayoutColors : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private GroupBox grpLayout3D;

        public UConfigMeasurementLayoutColors()
            : base()
        {
            // Creates and docks the group box; at 420 by 243, the box and the control share the
            // same design size.
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region <% INITIALIZE COMPONENTS %>

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.grpLayout3D = new System.Windows.Forms.GroupBox();
            this.SuspendLayout();
            //
            //grpLayout3D
            //
            this.grpLayout3D.Dock = DockStyle.Fill;
            this.grpLayout3D.Location = new System.Drawing.Point(0, 0);
            this.grpLayout3D.Name = "grpLayout3D";
            this.grpLayout3D.Size = new System.Drawing.Size(420, 243);
            this.grpLayout3D.TabIndex = 0;
            this.grpLayout3D.TabStop = false;
            this.grpLayout3D.Text = "3D Layout";
            // 
            // UConfigMeasurementLayoutColors
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grpLayout3D);
            this.Name = "UConfigMeasurementLayoutColors";
            this.Size = new System.Drawing.Size(420, 243);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
