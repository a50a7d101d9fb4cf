// Stand-in for the device bus library (Calsaria.WyBus, hardware not served): WyBusInterface,
// one port of the bus. The stand-in has the ports that the device file names.
using System;

namespace Calsaria.WyBus
{
	public class WyBusInterface
	{
		public WyBusInterface(string strURL)
		{
			URL = strURL;
			int intScheme = strURL.IndexOf("://", StringComparison.Ordinal);
			string strScheme = intScheme > 0 ? strURL.Substring(0, intScheme).ToLowerInvariant() : "";
			switch (strScheme)
			{
				case "usb": PortType = WyBusSerialPortType.DirectUSB; TypeName = "USB"; break;
				case "tcp": PortType = WyBusSerialPortType.TCPIP; TypeName = "TCP/IP"; break;
				case "bt": PortType = WyBusSerialPortType.Bluetooth_LE; TypeName = "Bluetooth LE"; break;
				default: PortType = WyBusSerialPortType.SerialPort; TypeName = "Serial port"; break;
			}
			Name = strURL;
			Description = TypeName + " " + strURL;
			LongName = Description;
			IsCalsariaPort = true;
		}

		public string URL { get; private set; }
		public string Name { get; private set; }
		public string TypeName { get; private set; }
		public string LongName { get; private set; }
		public string Description { get; private set; }
		public WyBusSerialPortType PortType { get; private set; }
		public bool IsCalsariaPort { get; private set; }

		/// <summary>Small picture of the port shown in interface lists; the stand-in gives a blank 16x16 image.</summary>
		public System.Drawing.Image Icon
		{
			get { return new System.Drawing.Bitmap(16, 16); }
		}

		public override bool Equals(object obj)
		{
			WyBusInterface other = obj as WyBusInterface;
			return other != null && string.Equals(other.URL, URL, StringComparison.OrdinalIgnoreCase);
		}

		public override int GetHashCode()
		{
			return URL.ToLowerInvariant().GetHashCode();
		}

		public override string ToString()
		{
			return Description;
		}
	}
}
