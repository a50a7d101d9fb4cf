using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Translation = Calsaria.Mts.Translation;
using Calsaria.Mts.Devices;
using Calsaria.Support.Units;
using Xunit;

namespace Calsaria.Tests
{
	/// <summary>
	/// Devices (005): the device manager searches the bus stand-in (the devices of the file that
	/// WYBUS_DEVICES names), inclinometers give their readings, the monitor shows them, the
	/// reversal measurement, the measurement-failed dialog and the terminal input.
	/// </summary>
	[Collection("WYBUS_DEVICES")]
	public class DevicesTests
	{
		private const string C_DEVICE_FILE =
			"3 ; BlueLevel ; 12345-001 ; 0.0010 0.0012 0.0011 ; usb://1\n" +
			"5 ; Zeromatic21 ; 67890-002 ; -0.0005 ; usb://1\n";

		private static string strConfigFile;

		/// <summary>The settings of the devices part, from a fresh file; the bus port usb://1.</summary>
		private static void LoadConfig()
		{
			if (strConfigFile == null)
			{
				strConfigFile = Path.Combine(Path.GetTempPath(), "DevicesTests_" + Guid.NewGuid().ToString("N") + ".xml");
				Config.Load(strConfigFile);
			}
			Config.WyBus.SerialPorts = new List<string> { "usb://1" };
			// the device types of the file connect without an interface device
			Config.WyBus.InterfaceFreeDevices = new List<enmCalsariaDeviceType> { enmCalsariaDeviceType.BlueLevel, enmCalsariaDeviceType.Zeromatic21 };
			Config.GeneralSettings.AngleUnit = AngleUnit.Arcsecond;
		}

		/// <summary>Runs fn with the bus stand-in playing the devices of strDeviceFile.</summary>
		private static T WithDeviceFile<T>(string strDeviceFile, Func<T> fn)
		{
			string strFile = Path.GetTempFileName();
			File.WriteAllText(strFile, strDeviceFile);
			Environment.SetEnvironmentVariable("WYBUS_DEVICES", strFile);
			try
			{
				LoadConfig();
				return fn();
			}
			finally
			{
				Environment.SetEnvironmentVariable("WYBUS_DEVICES", null);
				File.Delete(strFile);
			}
		}

		/// <summary>Searches the bus; blnKeepKnownDevices = false starts from an empty known devices file.</summary>
		private static CMeasurementDeviceManager SearchDevices(bool blnKeepKnownDevices = false)
		{
			CMeasurementDeviceManager objManager = new CMeasurementDeviceManager();
			if (!blnKeepKnownDevices)
				objManager.WriteStartDocumentAndRoot(objManager.KnownDevicesFileName);
			ManualResetEvent evtCompleted = new ManualResetEvent(false);
			objManager.SearchingDevicesCompleted += (s, lst) => evtCompleted.Set();
			objManager.SearchDevices(false);
			Assert.True(evtCompleted.WaitOne(TimeSpan.FromSeconds(30)), "device search did not complete");
			return objManager;
		}

		[Fact]
		public void DeviceManagerFindsTheDevicesOfTheBus()
		{
			List<string> lstFound = WithDeviceFile(C_DEVICE_FILE, () =>
				SearchDevices().AvailableMeasurementDevices.Select(md => md.SerialNumberWyBus).OrderBy(s => s).ToList());

			Assert.Equal(new[] { "12345-001", "67890-002" }, lstFound);
		}

		[Fact]
		public void KnownDeviceIsReadFromTheKnownDevicesFileAndMarkedActive()
		{
			WithDeviceFile(C_DEVICE_FILE, () =>
			{
				CMeasurementDeviceManager objFirst = SearchDevices();
				CMeasurementDevice objBlueLevel = objFirst.AvailableMeasurementDevices.Single(md => md.SerialNumberWyBus == "12345-001");
				objFirst.WriteXml(objFirst.KnownDevicesFileName, objBlueLevel);

				// the next search reads the file: the device found again is known and active, the
				// other one stays available only
				CMeasurementDeviceManager objSecond = SearchDevices(true);
				CMeasurementDevice objKnown = CMeasurementDeviceManager.KnownMeasurementDevices.Single(md => md.Name == objBlueLevel.Name);
				Assert.Equal(Translation.txt_active, objKnown.DeviceStates);
				Assert.Equal(new[] { "67890-002" }, objSecond.AvailableMeasurementDevices.Select(md => md.SerialNumberWyBus).ToArray());
				return 0;
			});
		}

		[Fact]
		public void UnreadableKnownDeviceLeavesTheOtherKnownDevices()
		{
			WithDeviceFile(C_DEVICE_FILE, () =>
			{
				CMeasurementDeviceManager objFirst = SearchDevices();
				CMeasurementDevice objBlueLevel = objFirst.AvailableMeasurementDevices.Single(md => md.SerialNumberWyBus == "12345-001");
				objFirst.WriteXml(objFirst.KnownDevicesFileName, objBlueLevel);
				// a second stored device that lacks its device type name
				XmlDocument doc = new XmlDocument();
				doc.Load(objFirst.KnownDevicesFileName);
				XmlNode xnBroken = doc.DocumentElement.FirstChild.CloneNode(true);
				xnBroken.RemoveChild(xnBroken["device_type_name"]);
				xnBroken["name"].InnerText = "Broken";
				doc.DocumentElement.AppendChild(xnBroken);
				doc.Save(objFirst.KnownDevicesFileName);

				SearchDevices(true);
				CMeasurementDevice objKnown = CMeasurementDeviceManager.KnownMeasurementDevices.Single(md => md.Name == objBlueLevel.Name);
				Assert.Equal(Translation.txt_active, objKnown.DeviceStates);
				return 0;
			});
		}

		[Fact]
		public void CopiedSettingsFileIsNotTakenForAVersion()
		{
			string strDirectory = Path.Combine(Path.GetTempPath(), "calsaria" + Guid.NewGuid().ToString("N")) + "/";
			Directory.CreateDirectory(strDirectory);
			File.WriteAllText(strDirectory + "Calsaria.Mts.Devices_V2.1.0.0.xml", "");
			File.WriteAllText(strDirectory + "Calsaria.Mts.Devices_V2.1.0.0 - Copy.xml", "");

			Assert.Equal("2.1.0.0", Config.GetMostRecentVersion(strDirectory));
		}

		private static IEnumerable<Control> AllControls(Control ctl)
		{
			foreach (Control c in ctl.Controls)
			{
				yield return c;
				foreach (Control cc in AllControls(c))
					yield return cc;
			}
		}

		[Fact]
		public void InclinometerReadingsReachTheMonitorInTheConfiguredUnit()
		{
			CultureInfo objCulture = Thread.CurrentThread.CurrentCulture;
			Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
			try
			{
				string[] astrAngles = WithDeviceFile("5 ; Zeromatic21 ; 67890-002 ; -0.000500 -0.000501 ; usb://1\n", () =>
				{
					CMeasurementDeviceManager objManager = SearchDevices();
					CMeasurementDevice objDevice = objManager.AvailableMeasurementDevices.Single();
					objManager.SelectDevices(new List<CMeasurementDevice> { objDevice }, new List<string>());
					Assert.True(objManager.StartSampling());
					try
					{
						using (FMonitor frmMonitor = new FMonitor(objDevice, Config.GeneralSettings.AngleUnit))
						{
							frmMonitor.Show();
							Assert.Equal(enmMeasurementFailedAction.None, objDevice.WaitUntilValueIsStable(false, false));
							Assert.InRange(objDevice.StableAngle, -0.000501, -0.000500);

							DataGridView grd = AllControls(frmMonitor).OfType<DataGridView>().Single();
							return grd.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value).ToArray();
						}
					}
					finally
					{
						objManager.StopSampling();
					}
				});

				// arcseconds with the default two digits: -0.0005 rad = -103.13"
				Assert.NotEmpty(astrAngles);
				Assert.All(astrAngles, a => Assert.Matches(@"^-103\.(1[3-9]|2[0-4])$", a));
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = objCulture;
			}
		}

		[Fact]
		public void SteadyInclinometerGivesAStableValue()
		{
			// one reading over and over, whose running sums leave the scatter radicand slightly below
			// 0 for every sample count of the wait: its scatter is 0, so the wait the measurement
			// processor makes (no failure messages) ends with a stable value, not in the scatter limit
			CMeasurementDevice objDevice = WithDeviceFile("5 ; Zeromatic21 ; 67890-002 ; 0.000413 ; usb://1\n", () =>
			{
				CMeasurementDeviceManager objManager = SearchDevices();
				CMeasurementDevice objFound = objManager.AvailableMeasurementDevices.Single();
				objManager.SelectDevices(new List<CMeasurementDevice> { objFound }, new List<string>());
				Assert.True(objManager.StartSampling());
				try
				{
					objFound.WaitUntilValueIsStable(true, false);
					return objFound;
				}
				finally
				{
					objManager.StopSampling();
				}
			});

			Assert.Equal(enmStableValueState.StableValue, objDevice.StableValueState);
			Assert.Equal(0.000413, objDevice.StableAngle, 12);
			Assert.Equal(0, objDevice.Scattering);
		}

		[Fact]
		public void ReversalMeasurementGivesTheOffsetOfItsTwoReadings()
		{
			// reading in position A and in the reversed position B: the device offset is their mean
			CReversalValues objValues = new CReversalValues(0) { ValueA = 0.0004, ValueB = -0.0001 };
			objValues.CalculateOffsetValueHorizontal();
			Assert.Equal(0.00015, objValues.OffsetValueHorizontal, 12);

			// a missing reading gives no offset
			CReversalValues objIncomplete = new CReversalValues(0) { ValueA = 0.0004 };
			objIncomplete.CalculateOffsetValueHorizontal();
			Assert.Equal(0, objIncomplete.OffsetValueHorizontal);
		}

		[Fact]
		public void MeasurementFailedDialogOffersRepeatAndCancel()
		{
			LoadConfig();
			CMeasurementDeviceManager objManager = new CMeasurementDeviceManager();
			CTerminalInput objDevice = new CTerminalInput(objManager, enmDeviceAxis.X) { SerialNumber = "X", Name = "X" };

			foreach (var action in new[] { enmMeasurementFailedAction.CancelMeasurement, enmMeasurementFailedAction.RepeatMeasurement })
			{
				FMeasurementFailed frm = new FMeasurementFailed(new List<CMeasurementDevice> { objDevice }, objManager);
				frm.Show();
				Application.DoEvents();
				string strText = action == enmMeasurementFailedAction.RepeatMeasurement ? Translation.txt_repeat_measurement : Translation.txt_cancel_measurement;
				Button cmd = AllControls(frm).OfType<Button>().Single(b => b.Text == strText);
				cmd.PerformClick();
				Assert.Equal(action, frm.Action);
				frm.Dispose();
			}
		}

		[Fact]
		public void TerminalInputTakesTheTypedValue()
		{
			LoadConfig();
			CMeasurementDeviceManager objManager = new CMeasurementDeviceManager();
			CTerminalInput objDevice = new CTerminalInput(objManager, enmDeviceAxis.X) { SerialNumber = "X", Name = "X" };
			objDevice.Reset();
			// nothing typed yet: the measurement is to be repeated
			Assert.Equal(enmMeasurementFailedAction.RepeatMeasurement, objDevice.WaitUntilValueIsStable(false, false));

			// the value typed in the monitor of the device (its chart does not run here), in radians
			objDevice.SetStableAngle(AngleUnit.Arcsecond.ConvertFrom(12.5));

			Assert.Equal(enmMeasurementFailedAction.None, objDevice.WaitUntilValueIsStable(false, false));
			Assert.Equal(AngleUnit.Arcsecond.ConvertFrom(12.5), objDevice.StableAngle, 12);
			Assert.Equal(objDevice.StableAngle, objDevice.CurrentAngle);
		}
	}
}
