/*
 * Yes/no window that asks whether to run a reversal measurement on one measurement device, and
 * lists the related figure devices above its buttons. The constructor stores the message, device
 * list, device and default choice. Load then adds one info panel per figure device, enlarges the
 * window and focuses Yes or No to match that default. Yes calls PerformReversalMeasurement on the
 * device and closes; No only closes.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Collections.Generic;

using Calsaria.Support;
using Calsaria.Mts.Devices;
using Calsaria.Support.Units;

namespace Calsaria.Mts.Measurement
{
    public partial class FReversalMeasurementMessageBox : FZapperClosingForm
    {
        #region Members
        /// <summary>
        /// Starts as an empty list, so ShowDevices adds nothing when the parameterless constructor
        /// is used.
        /// </summary>
        private List<CFigureDevice> lstFigureDevices = new List<CFigureDevice>();
        private CMeasurementDevice device;
        /// <summary>
        /// Decides which button gets focus on Load: true selects Yes, and false (the default)
        /// selects No.
        /// </summary>
        private bool blnPerformReversalMeasurement;
        #endregion

        #region Properties
        #endregion

        #region Constructors
        public FReversalMeasurementMessageBox()
        {
            //
            // Windows Form Designer support
            //
            InitializeComponent();

            Text = Application.ProductName + " V" + Application.ProductVersion;
        }

        public FReversalMeasurementMessageBox(string strMessage, CMeasurementDeviceManager objDeviceManager, List<CFigureDevice> lstFigureDevices,
            CMeasurementDevice device, bool blnPerformReversalMeasurement = false)
            : base(objDeviceManager)
        {
            InitializeComponent();

            Text = Application.ProductName + " V" + Application.ProductVersion;

            this.lstFigureDevices = lstFigureDevices;
            this.device = device;
            this.blnPerformReversalMeasurement = blnPerformReversalMeasurement;

            lblInfo.Text = strMessage;
            
            cmdYes.Text = Translation.txt_yes;
            cmdNo.Text = Translation.txt_no;
        }

        private void ShowDevices(List<CFigureDevice> lstFigureDevices)
        {
            SuspendLayout();
            foreach (CFigureDevice objDevice in lstFigureDevices)
            {
                UMeasurementDeviceInfo obj = new UMeasurementDeviceInfo();

                obj.MeasurementDevice = objDevice;
                obj.Dock = DockStyle.Top;
                obj.Visible = true;
                obj.SendToBack();

                Controls.Add(obj);
                // Index 0 puts each new panel at the front of the z-order, and WinForms docks from
                // the back of that order forward, so each later panel lands below those already
                // docked at the top.
                Controls.SetChildIndex(obj, 0);

            }
            ResumeLayout();
        }
        #endregion

        #region Methods
        protected override bool CloseForm()
        {
            // When called from another thread, this re-runs itself on the UI thread and returns
            // false at once; the result of the marshalled call is discarded.
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(delegate { CloseForm(); }));
                return false;
            }

            //If the user confirms, perform the reversal measurement
            if (cmdYes.Focused)
            {                
                device.PerformReversalMeasurement();                
            }                 
            
            return base.CloseForm();
        }
        #endregion

        #region Events
        private void FChangeDeviceMessageBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter closes only while Yes is enabled. KeyPreview, set in the designer, lets the
            // form see the key before the focused button does.
            if (e.KeyCode == Keys.Enter && cmdYes.Enabled)
                Close();
        }

        private void FMessageBox_Load(object sender, EventArgs e)
        {
            // Device panels are added first. The height then grows by one button height plus 5
            // pixels, and the bottom-anchored buttons move down with it.
            ShowDevices(lstFigureDevices);

            //Define the size of the messageBox
            this.Height = this.Height + cmdYes.Height + 5;            

            //Determine which button will be focused
            if (blnPerformReversalMeasurement)
                cmdYes.Select();
            else
                cmdNo.Select();
        }

        private void cmdYes_Click(object sender, EventArgs e)
        {
            //Direction knob was turned - Perform a reversal measurement!
            device.PerformReversalMeasurement();

            Close();
        }

        private void cmdNo_Click(object sender, EventArgs e)
        {
            Close();
        }

        #endregion

    }
}
