/*
 * Message window that shows a text above one UMeasurementDeviceInfo panel per figure device and is
 * closed by its OK button or the Return key. The full constructor stores the message and device
 * list and hands the device manager to the base form. Load then builds the panels and enlarges the
 * form to fit them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Calsaria.Mts.Controls;
using static Calsaria.Mts.Measurement.Properties.Resources;


namespace Calsaria.Mts.Measurement
{
	public partial class FChangeDeviceMessageBox : Calsaria.Mts.Devices.FZapperClosingForm
	{
		//*** global variables ***
		private List<CFigureDevice> lstFigureDevices = new List<CFigureDevice>();



		/// <summary>
		/// Leaves the device list empty, so Load adds no panels.
		/// </summary>
		public FChangeDeviceMessageBox()
		{
			InitializeComponent();
			Text = Application.ProductName + " V" + Application.ProductVersion;
		}

		public FChangeDeviceMessageBox(string strMessage, Calsaria.Mts.Devices.CMeasurementDeviceManager objDeviceManager, List<CFigureDevice> lstFigureDevices) : base(objDeviceManager)
		{
			InitializeComponent();
			Text = Application.ProductName + " V" + Application.ProductVersion;
			this.lstFigureDevices = lstFigureDevices;
			lblInfo.Text = strMessage;
		}

		#region *** Eventhandler ***

		private void ShowDevices(List<CFigureDevice> lstFigureDevices)
		{
			SuspendLayout();
			foreach (CFigureDevice objFigureDevice in lstFigureDevices) {
				UMeasurementDeviceInfo uMeasurementDeviceInfo = new UMeasurementDeviceInfo();
				uMeasurementDeviceInfo.MeasurementDevice = objFigureDevice;
				uMeasurementDeviceInfo.Dock = DockStyle.Top;
				uMeasurementDeviceInfo.Visible = true;
				uMeasurementDeviceInfo.SendToBack();
				Controls.Add(uMeasurementDeviceInfo);
				// Moving each panel to index 0 makes it dock after the controls already present,
				// so top-docked panels stack below the label in list order.
				Controls.SetChildIndex(uMeasurementDeviceInfo, 0);
			}
			ResumeLayout();
		}

		private void FChangeDeviceMessageBox_KeyDown(object sender, KeyEventArgs e)
		{
			// KeyPreview lets the form see Return before its child controls; it closes only while
			// OK is enabled.
			if (e.KeyCode == System.Windows.Forms.Keys.Return && cmdOK.Enabled == true) {
				Close();
			}
		}

		private void FMessageBox_Load(object sender, EventArgs e)
		{
			ShowDevices(lstFigureDevices);
			Height = Height + cmdOK.Height + 5;
		}

		private void cmdOK_Click(object sender, EventArgs e)
		{
			Close();
		}

		#endregion
	}
} 		//end of namespace Calsaria.Mts.Measurement
