/*
 * Shows a WinForms summary panel for one figure device: a role line, a line with the device type
 * name and the serial number with axis, and the device image. Setting MeasurementDevice stores the
 * device and at once fills both labels and the picture box, so the labels keep their designer
 * placeholder text until a non-null device is assigned.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Calsaria.Mts.Controls;

namespace Calsaria.Mts.Measurement
{
    public class UMeasurementDeviceInfo : UserControl
    {
        private CFigureDevice objFigureDevice;
        private System.ComponentModel.IContainer components;
        protected LabelMts lblDeviceTypeSerialNumber;
        protected LabelMts lblDeviceRoleDirection;
        private PictureBox picDeviceImage;

        /// <summary>
        /// The figure device that needs to be represented via this control.
        /// </summary>
        public CFigureDevice MeasurementDevice
        {
            get { return this.objFigureDevice; }
            set 
            {
                this.objFigureDevice = value;

                // Runs on every assignment, even of the same device; a null device leaves the
                // previous texts and image in place.
                SetMeasurementDeviceInfo();
            }
        }
        
        /// <summary>
        /// Default constructor to create an User Control to represent a device, used during measurement
        /// </summary>
        public UMeasurementDeviceInfo()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Set's the complete device information
        /// </summary>
        private void SetMeasurementDeviceInfo()
        {
            if (this.objFigureDevice == null)
                return;

            String strDeviceRole = this.objFigureDevice.IsMeasurementDevice ? Translation.txt_measurement_device
                    : Translation.txt_reference_device;

            // The direction part is empty, so the role label shows the translated role text
            // followed by a trailing space.
            String strDeviceDirection = "";

            this.lblDeviceRoleDirection.Text = strDeviceRole + " " + strDeviceDirection;
            this.lblDeviceTypeSerialNumber.Text = this.objFigureDevice.Device.DeviceTypeName + " " + this.objFigureDevice.Device.SerialNumberWithAxis;
            // Set as background image, so the designer's Zoom layout fits it into the 60 by 60
            // box.
            this.picDeviceImage.BackgroundImage = this.objFigureDevice.Device.DeviceImage;
        }

        /// <summary>
        /// Event that happens while the control is loading
        /// </summary>
        private void UMeasurementDeviceInfo_Load(object sender, EventArgs e)
        {

        }

        #region Control

        /// <summary>
        /// Releases the resources used by the control. The device image is not disposed here,
        /// as it may still be needed for drawing.
        /// </summary>
        /// <param name="disposing">if true, release managed resources</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// This method is required by the Visual Studio designer.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblDeviceTypeSerialNumber = new Calsaria.Mts.Controls.LabelMts();
            this.lblDeviceRoleDirection = new Calsaria.Mts.Controls.LabelMts();
            this.picDeviceImage = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.picDeviceImage)).BeginInit();
            this.SuspendLayout();
            // 
            // lblDeviceTypeSerialNumber
            // 
            this.lblDeviceTypeSerialNumber.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.lblDeviceTypeSerialNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDeviceTypeSerialNumber.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblDeviceTypeSerialNumber.Location = new System.Drawing.Point(67, 34);
            this.lblDeviceTypeSerialNumber.Name = "lblDeviceTypeSerialNumber";
            this.lblDeviceTypeSerialNumber.SigmaBellShapeFocus = 0.5F;
            this.lblDeviceTypeSerialNumber.SigmaBellShapeScale = 0.5F;
            this.lblDeviceTypeSerialNumber.Size = new System.Drawing.Size(469, 30);
            this.lblDeviceTypeSerialNumber.TabIndex = 10;
            this.lblDeviceTypeSerialNumber.Text = "BlueLEVEL - L0001";
            this.lblDeviceTypeSerialNumber.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblDeviceRoleDirection
            // 
            this.lblDeviceRoleDirection.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.lblDeviceRoleDirection.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDeviceRoleDirection.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblDeviceRoleDirection.Location = new System.Drawing.Point(67, 3);
            this.lblDeviceRoleDirection.Name = "lblDeviceRoleDirection";
            this.lblDeviceRoleDirection.SigmaBellShapeFocus = 0.5F;
            this.lblDeviceRoleDirection.SigmaBellShapeScale = 0.5F;
            this.lblDeviceRoleDirection.Size = new System.Drawing.Size(469, 30);
            this.lblDeviceRoleDirection.TabIndex = 8;
            this.lblDeviceRoleDirection.Text = "Measurement longitudinal";
            this.lblDeviceRoleDirection.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // picDeviceImage
            // 
            this.picDeviceImage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.picDeviceImage.Location = new System.Drawing.Point(5, 4);
            this.picDeviceImage.Name = "picDeviceImage";
            this.picDeviceImage.Size = new System.Drawing.Size(60, 60);
            this.picDeviceImage.TabIndex = 9;
            this.picDeviceImage.TabStop = false;
            // 
            // UMeasurementDeviceInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Controls.Add(this.lblDeviceTypeSerialNumber);
            this.Controls.Add(this.lblDeviceRoleDirection);
            this.Controls.Add(this.picDeviceImage);
            this.Name = "UMeasurementDeviceInfo";
            this.Size = new System.Drawing.Size(539, 69);
            this.Load += new System.EventHandler(this.UMeasurementDeviceInfo_Load);
            ((System.ComponentModel.ISupportInitialize)(this.picDeviceImage)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
