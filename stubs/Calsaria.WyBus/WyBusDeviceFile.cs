// Stand-in for the device bus library (Calsaria.WyBus, hardware not served): the plain text
// file that plays the devices on the bus. The environment variable WYBUS_DEVICES names it; with
// no variable or no file the bus holds no device.
//
// One device a line, fields separated by ';', lines starting with '#' are comments:
//   address ; device type ; serial number ; readings [; interface URL]
//   3       ; BlueLevel   ; 12345-001     ; 0.120 0.125 0.123 ; usb://1
// address: 1..255, "3.2" gives sub-address 2 (axis Y of a multi-axis device);
// device type: a name of the table below (or its number);
// readings: angles separated by blanks (invariant culture), given out one after the other
// in a loop; interface URL: default "usb://1".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Calsaria.WyBus
{
	public static class WyBusDeviceFile
	{
		/// <summary>Device type codes of the bus; display devices carry a true.</summary>
		private static readonly Dictionary<string, KeyValuePair<int, bool>> dicDeviceTypes =
			new Dictionary<string, KeyValuePair<int, bool>>(StringComparer.OrdinalIgnoreCase)
		{
			{ "Unknown", new KeyValuePair<int, bool>(0, false) },
			{ "Zerotronic3", new KeyValuePair<int, bool>(3, false) },
			{ "MinilevelNt", new KeyValuePair<int, bool>(4, false) },
			{ "Levemeter2000", new KeyValuePair<int, bool>(5, true) },
			{ "ClinotronicPlus", new KeyValuePair<int, bool>(6, false) },
			{ "MultiTc", new KeyValuePair<int, bool>(18, false) },
			{ "Zeromatic21", new KeyValuePair<int, bool>(21, false) },
			{ "Zeromatic22", new KeyValuePair<int, bool>(22, false) },
			{ "BlueClino", new KeyValuePair<int, bool>(29, false) },
			{ "BlueLevel", new KeyValuePair<int, bool>(30, false) },
			{ "BlueTc", new KeyValuePair<int, bool>(31, false) },
			{ "BlueMeter", new KeyValuePair<int, bool>(32, false) },
			{ "BlueMeterSigma", new KeyValuePair<int, bool>(33, false) },
			{ "NivelSwissD", new KeyValuePair<int, bool>(35, false) },
			{ "Cubetronic", new KeyValuePair<int, bool>(36, false) },
			{ "BlueLevel2D", new KeyValuePair<int, bool>(37, false) },
		};

		/// <summary>The file that the setting names, or null.</summary>
		public static string FileName
		{
			get
			{
				string strFile = Environment.GetEnvironmentVariable("WYBUS_DEVICES");
				return string.IsNullOrEmpty(strFile) ? null : strFile;
			}
		}

		/// <summary>
		/// Reads the devices of the file. A line that cannot be read is left out and reported
		/// through <paramref name="lstErrors"/>.
		/// </summary>
		public static List<WyBusMeasuringDevice> Read(List<string> lstErrors)
		{
			var lstDevices = new List<WyBusMeasuringDevice>();
			string strFile = FileName;
			if (strFile == null || !File.Exists(strFile))
				return lstDevices;

			var dicInterfaces = new Dictionary<string, WyBusInterface>(StringComparer.OrdinalIgnoreCase);
			int intLine = 0;
			foreach (string strRaw in File.ReadAllLines(strFile))
			{
				intLine++;
				string strLine = strRaw.Trim();
				if (strLine.Length == 0 || strLine.StartsWith("#"))
					continue;
				try
				{
					string[] strFields = strLine.Split(';');
					if (strFields.Length < 4)
						throw new FormatException("4 fields expected");

					string[] strAddress = strFields[0].Trim().Split('.');
					int intAddress = byte.Parse(strAddress[0], CultureInfo.InvariantCulture);
					int intSubAddress = strAddress.Length > 1 ? byte.Parse(strAddress[1], CultureInfo.InvariantCulture) : 0;

					string strType = strFields[1].Trim();
					int intType;
					bool blnDisplay = false;
					KeyValuePair<int, bool> kvType;
					if (dicDeviceTypes.TryGetValue(strType, out kvType))
					{
						intType = kvType.Key;
						blnDisplay = kvType.Value;
					}
					else if (int.TryParse(strType, NumberStyles.Integer, CultureInfo.InvariantCulture, out intType))
					{
						foreach (var kv in dicDeviceTypes)
							if (kv.Value.Key == intType) { strType = kv.Key; blnDisplay = kv.Value.Value; }
					}
					else
						throw new FormatException("unknown device type " + strType);

					string strSerial = strFields[2].Trim();
					if (strSerial.Length == 0)
						throw new FormatException("serial number missing");

					var lstReadings = new List<double>();
					foreach (string strValue in strFields[3].Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries))
						lstReadings.Add(double.Parse(strValue, NumberStyles.Float, CultureInfo.InvariantCulture));

					string strURL = strFields.Length > 4 && strFields[4].Trim().Length > 0 ? strFields[4].Trim() : "usb://1";
					WyBusInterface objInterface;
					if (!dicInterfaces.TryGetValue(strURL, out objInterface))
						dicInterfaces[strURL] = objInterface = new WyBusInterface(strURL);

					lstDevices.Add(new WyBusMeasuringDevice(objInterface, intAddress, intSubAddress, intType, strType,
						blnDisplay, strSerial, lstReadings));
				}
				catch (Exception ex)
				{
					if (lstErrors != null)
						lstErrors.Add(strFile + "(" + intLine + "): " + ex.Message);
				}
			}
			return lstDevices;
		}
	}
}
