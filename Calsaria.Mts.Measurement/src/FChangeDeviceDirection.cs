/*
 * Prompts the user to turn a measurement device, a reference device or both around, showing each
 * device's image and type-serial label, and closes on OK or Enter. The constructor stores both
 * devices. On Load, ShowDevices fills each section, or hides the section of a null device and
 * shrinks the form so no blank area remains. Translate supplies the two instruction texts.
 */
using System.Windows.Forms;
using Calsaria.Mts.Devices;

namespace Calsaria.Mts.Measurement
{
    public partial class FChangeDeviceDirection : FZapperClosingForm
    {
        /// <summary>
        /// Either device may be null, and ShowDevices then removes its section from the form.
        /// </summary>
        CMeasurementDevice objMeasurementDevice;
        CMeasurementDevice objReferenceDevice;

        public FChangeDeviceDirection(Devices.CMeasurementDeviceManager objDeviceManager, CMeasurementDevice objMeasurementDevice, CMeasurementDevice objReferenceDevice)
            : base(objDeviceManager)
        {
            InitializeComponent();

            this.objMeasurementDevice = objMeasurementDevice;
            this.objReferenceDevice = objReferenceDevice;

            Text = Application.ProductName + " V" + Application.ProductVersion;
        }

        public override void Translate()
        {
            lblInfoMeasurementDevice.Text = Translation.msg_please_change_direction_of_measurement_device;
            lblInfoReferenceDevice.Text = Translation.msg_please_change_direction_of_reference_device;
        }

        void ShowDevices()
        {
            //ProbDelimitator und Teiler im Device formatiert anzeigen:               
            if (objMeasurementDevice != null)
            {
                picMeasurementDevice.BackgroundImage = objMeasurementDevice.DeviceImage;
                lblMeasurementDevice.Text = objMeasurementDevice.DeviceTypeName + "-" + objMeasurementDevice.SerialNumberWithAxis;
            }
            else
            {
                // Both sections are docked to the top, so hiding them lets the rest move up. The
                // form is then shortened by the panel's 67 and the label's 61 pixels, 128 per
                // missing device, and the bottom-anchored OK button moves up with the bottom edge.
                pnlMeasurementDevice.Visible = lblInfoMeasurementDevice.Visible = false;
                Height = Height - pnlMeasurementDevice.Height;
                Height = Height - lblInfoMeasurementDevice.Height;
            }

            if (objReferenceDevice != null)
            {
                picReferenceDevice.BackgroundImage = objReferenceDevice.DeviceImage;
                lblReferenceDevice.Text = objReferenceDevice.DeviceTypeName + "-" + objReferenceDevice.SerialNumberWithAxis;
            }
            else
            {
                pnlReferenceDevice.Visible = lblInfoReferenceDevice.Visible = false;
                Height = Height - pnlReferenceDevice.Height;
                Height = Height - lblInfoReferenceDevice.Height;
            }

        }

        private void FChangeDeviceDirection_Load(object sender, System.EventArgs e)
        {
            ShowDevices();
        }

        private void FChangeDeviceDirection_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is set in the designer, so Enter reaches the form even when a child
            // control has focus. It closes the form only while OK is enabled, as the button would.
            if (e.KeyCode == Keys.Enter)
                if (cmdOK.Enabled == true)
                    Close();
        }

        private void cmdOK_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        

    }
}
