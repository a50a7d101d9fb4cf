using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using Calsaria.WyBus;

namespace melviRia
{
	/// <summary>
	/// Explorer window of the bus: lists the devices that the scan before the start found, with
	/// address, device type, serial number and current reading. The texts come from
	/// <see cref="Translation"/> in the culture given.
	/// </summary>
	public partial class FmelviRia : Form
	{
		private WyBus objWyBus;
		private CultureInfo objCulture;

		#region CONSTRUCTORS

		/// <summary>
		/// Explorer window for the bus given
		/// </summary>
		/// <param name="objWyBus">the bus, already scanned</param>
		/// <param name="strApplicationName">name in the title</param>
		/// <param name="strVersion">version in the title</param>
		/// <param name="blnTraceOn">starts the bus trace on or off</param>
		/// <param name="objCulture">culture of the texts and numbers</param>
		public FmelviRia(WyBus objWyBus, string strApplicationName, string strVersion, bool blnTraceOn, CultureInfo objCulture)
		{
			this.objWyBus = objWyBus;
			this.objCulture = objCulture;
			// Texts and numbers follow the culture given, not the one of the system
			Thread.CurrentThread.CurrentCulture = objCulture;
			Thread.CurrentThread.CurrentUICulture = objCulture;
			Translation.Culture = objCulture;

			InitializeComponent();

			this.Text = strApplicationName + " " + strVersion;
			this.objWyBus.SetTrace(blnTraceOn);
			this.chkTrace.Checked = blnTraceOn;
			this.chkTrace.CheckedChanged += new EventHandler(chkTrace_CheckedChanged);

			Translate();
			FillDeviceList();
		}

		#endregion

		/// <summary>
		/// Setzt die Texte der Steuerelemente
		/// </summary>
		public void Translate()
		{
			colAddress.Text = Translation.ResourceManager.GetString("txt_address", Translation.Culture);
			colDeviceType.Text = Translation.txt_measurement_device;
			colSerialNumber.Text = Translation.txt_serial_number;
			colValue.Text = Translation.txt_value;
			grpDevices.Text = Translation.txt_available_devices;
			chkTrace.Text = Translation.txt_tracing_activated;
			cmdRefresh.Text = Translation.txt_refresh;
			cmdClose.Text = Translation.txt_close;
			lblWyBusVersion.Text = Translation.txt_wybus_dll_version + ": " + objWyBus.Version;
		}

		/// <summary>
		/// Fills the list with the devices of the bus, ordered by address, each with its current
		/// reading; a device that gives no reading shows "not set".
		/// </summary>
		internal void FillDeviceList()
		{
			List<WyBusDevice> lstDevices = objWyBus.AvailableDevices;
			lstDevices.Sort((d1, d2) => d1.Address != d2.Address ? d1.Address.CompareTo(d2.Address) : d1.SubAddress.CompareTo(d2.SubAddress));

			lvwDevices.BeginUpdate();
			lvwDevices.Items.Clear();
			foreach (WyBusDevice device in lstDevices)
			{
				string strAddress = device.SubAddress > 0
					? device.Address.ToString(objCulture) + "." + device.SubAddress.ToString(objCulture)
					: device.Address.ToString(objCulture);
				ListViewItem item = new ListViewItem(strAddress);
				item.SubItems.Add(device.DeviceTypeName);
				item.SubItems.Add(device.SerialNumber);
				item.SubItems.Add(ReadValue(device));
				item.Tag = device;
				lvwDevices.Items.Add(item);
			}
			lvwDevices.EndUpdate();

			lblDeviceCount.Text = lstDevices.Count == 0
				? Translation.txt_no_measurement_devices
				: Translation.txt_devices + ": " + lstDevices.Count.ToString(objCulture);
		}

		/// <summary>
		/// Liest den aktuellen Wert des Messgerätes
		/// </summary>
		private string ReadValue(WyBusDevice device)
		{
			WyBusMeasuringDevice objMeasuringDevice = device as WyBusMeasuringDevice;
			if (objMeasuringDevice == null)
				return Translation.txt_not_set;
			try
			{
				return objMeasuringDevice.ReadAngle().Value.ToString("0.0000", objCulture);
			}
			catch (WyBusException)
			{
				return Translation.txt_not_set;
			}
		}

		private void chkTrace_CheckedChanged(object sender, EventArgs e)
		{
			objWyBus.SetTrace(chkTrace.Checked);
		}

		private void cmdRefresh_Click(object sender, EventArgs e)
		{
			FillDeviceList();
		}

		private void cmdClose_Click(object sender, EventArgs e)
		{
			Close();
		}
	}
}
