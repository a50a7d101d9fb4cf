using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Calsaria.WyBus;
using melviRia;
using Xunit;

namespace Calsaria.Tests
{
	/// <summary>
	/// melviRia (003): the start scans the bus (addresses 1 to 40 over usb://*) and the explorer
	/// window lists the devices found. The bus stand-in takes its devices from the file that
	/// WYBUS_DEVICES names; the variable is process-wide, hence the collection.
	/// </summary>
	[Collection("WYBUS_DEVICES")]
	public class MelviRiaTests
	{
		// The start as Program.Main does it, up to the window
		private static string[][] StartAndListDevices(string strDeviceFileText, out string strTitle, out string strStatus)
		{
			string strFile = Path.GetTempFileName();
			File.WriteAllText(strFile, strDeviceFileText);
			CultureInfo objCulture = Thread.CurrentThread.CurrentCulture, objUICulture = Thread.CurrentThread.CurrentUICulture;
			Environment.SetEnvironmentVariable("WYBUS_DEVICES", strFile);
			try
			{
				Calsaria.WyBus.WyBus wyBus = new Calsaria.WyBus.WyBus(Path.Combine(Path.GetTempPath(), "melviRiaTests.log"), 512, 4, true, "melviRia", true);
				wyBus.ListDevices(new ScanRange((byte)1, (byte)40, WyBusProtocolType.CTS, new string[] { "usb://*" }));
				using (FmelviRia frm = new FmelviRia(wyBus, "calsariaEXPLORER", "1.23.56", true, new CultureInfo("de")))
				{
					ListView lvw = FindList(frm);
					strTitle = frm.Text;
					strStatus = ((StatusStrip)frm.Controls.Cast<Control>().First(c => c is StatusStrip)).Items[0].Text;
					return lvw.Items.Cast<ListViewItem>()
						.Select(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray()).ToArray();
				}
			}
			finally
			{
				Environment.SetEnvironmentVariable("WYBUS_DEVICES", null);
				Thread.CurrentThread.CurrentCulture = objCulture;
				Thread.CurrentThread.CurrentUICulture = objUICulture;
				File.Delete(strFile);
			}
		}

		private static ListView FindList(Control ctl)
		{
			foreach (Control c in ctl.Controls)
			{
				ListView lvw = c as ListView ?? FindList(c);
				if (lvw != null) return lvw;
			}
			return null;
		}

		[Fact]
		public void StartListsTheDevicesFoundWithTypeSerialAndReadingInAddressOrder()
		{
			string strTitle, strStatus;
			string[][] rows = StartAndListDevices(
				"# address; type; serial; readings\n" +
				"12; BlueClino; 34567-003; 1.5\n" +
				"3; BlueLevel; 12345-001; 0.125 0.126\n" +
				"45; BlueLevel; 99999-045; 0.2\n" +
				"7; Zerotronic3; 23456-002;\n", out strTitle, out strStatus);

			Assert.Equal("calsariaEXPLORER 1.23.56", strTitle);
			// 45 lies outside the scan; a device without readings shows "not set"
			Assert.Equal(new[] { "3", "BlueLevel", "12345-001", "0,1250" }, rows[0]);
			Assert.Equal(new[] { "7", "Zerotronic3", "23456-002", "Not set" }, rows[1]);
			Assert.Equal(new[] { "12", "BlueClino", "34567-003", "1,5000" }, rows[2]);
			Assert.Equal(3, rows.Length);
			Assert.Equal("Devices: 3", strStatus);
		}

		[Fact]
		public void StartWithAFileWithoutDevicesShowsAnEmptyList()
		{
			string strTitle, strStatus;
			string[][] rows = StartAndListDevices("# no device on the bus\n", out strTitle, out strStatus);

			Assert.Empty(rows);
			Assert.Equal("No measurement devices", strStatus);
		}
	}
}
