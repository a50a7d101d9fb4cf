// Stand-in for the maker's support library (Calsaria.Support, not served): namespace
// Calsaria.Support.IO, only the members that the project's code calls: Elcomat, the driver of
// the Elcomat autocollimator on a serial port (hardware not served).
//
// The stand-in speaks a plain line protocol on the port (9600 baud, lines ending in "\r\n"):
// on connect it sends "ID?" and expects "<device name>;<serial number>"; while reading it
// expects lines "<x>;<y>" (angles in radians, invariant culture) and "Z1" / "Z0" for the
// zapper pressed / released. Without such a device on the port Connect answers false.
using System;
using System.Globalization;
using System.IO.Ports;
using System.Threading;

namespace Calsaria.Support.IO
{
	public class Elcomat
	{
		public delegate void NewValuesHandler(double dblX, double dblY);
		public delegate void IRZapperPressedHandler(bool blnPressed);

		/// <summary>A reading of both axes (radians).</summary>
		public event NewValuesHandler eventNewValues;

		/// <summary>The zapper (infrared remote button) was pressed or released.</summary>
		public event IRZapperPressedHandler eventIRZapperPressed;

		private const int C_TIMEOUT_MS = 1000;

		private SerialPort objPort;
		private Thread thrReading;
		private volatile bool blnReading;

		public string DeviceName { get; private set; } = "";

		public string SerialNumber { get; private set; } = "";

		/// <summary>Last zapper state the device reported.</summary>
		public bool ZapperStatus { get; private set; }

		public bool IsConnected { get { return objPort != null && objPort.IsOpen; } }

		/// <summary>
		/// Opens the port and asks the device for its name and serial number. False when the
		/// port does not exist, cannot be opened or no Elcomat answers.
		/// </summary>
		public bool Connect(string strPortName)
		{
			Disconnect();
			if (string.IsNullOrEmpty(strPortName) || Array.IndexOf(SerialPort.GetPortNames(), strPortName) < 0)
				return false;
			try
			{
				objPort = new SerialPort(strPortName, 9600, Parity.None, 8, StopBits.One);
				objPort.NewLine = "\r\n";
				objPort.ReadTimeout = C_TIMEOUT_MS;
				objPort.WriteTimeout = C_TIMEOUT_MS;
				objPort.Open();
				objPort.DiscardInBuffer();
				objPort.WriteLine("ID?");
				string[] astrParts = objPort.ReadLine().Trim().Split(';');
				if (astrParts.Length != 2 || astrParts[1].Trim().Length == 0)
				{
					Disconnect();
					return false;
				}
				DeviceName = astrParts[0].Trim();
				SerialNumber = astrParts[1].Trim();
				return true;
			}
			catch (Exception)
			{
				Disconnect();
				return false;
			}
		}

		public void Disconnect()
		{
			StopReading();
			if (objPort != null)
			{
				try { objPort.Close(); }
				catch (Exception) { }
				objPort.Dispose();
				objPort = null;
			}
		}

		/// <summary>Starts a thread that reads the lines of the device and raises the events.</summary>
		public void StartReading()
		{
			if (!IsConnected || blnReading)
				return;
			blnReading = true;
			thrReading = new Thread(ReadLoop) { IsBackground = true, Name = "Elcomat" };
			thrReading.Start();
		}

		public void StopReading()
		{
			blnReading = false;
			if (thrReading != null && thrReading != Thread.CurrentThread)
				thrReading.Join(2 * C_TIMEOUT_MS);
			thrReading = null;
		}

		private void ReadLoop()
		{
			while (blnReading)
			{
				string strLine;
				try
				{
					strLine = objPort.ReadLine().Trim();
				}
				catch (TimeoutException)
				{
					continue;
				}
				catch (Exception)
				{
					blnReading = false;
					break;
				}
				HandleLine(strLine);
			}
		}

		private void HandleLine(string strLine)
		{
			if (strLine == "Z1" || strLine == "Z0")
			{
				ZapperStatus = strLine == "Z1";
				IRZapperPressedHandler handler = eventIRZapperPressed;
				if (handler != null) handler(ZapperStatus);
				return;
			}
			string[] astrParts = strLine.Split(';');
			double dblX, dblY;
			if (astrParts.Length == 2
				&& double.TryParse(astrParts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out dblX)
				&& double.TryParse(astrParts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out dblY))
			{
				NewValuesHandler handler = eventNewValues;
				if (handler != null) handler(dblX, dblY);
			}
		}
	}
}
