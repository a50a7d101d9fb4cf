// Stand-in for the maker's support library (Calsaria.Support, not served): namespace
// Calsaria.Support.IO, only the members that the project's code calls: Elcomat, the driver of
// the Elcomat autocollimator (hardware, not rebuilt). No device is there: Connect answers false,
// so no reading or zapper event is ever raised.
namespace Calsaria.Support.IO
{
	public class Elcomat
	{
		public delegate void NewValuesHandler(double dblX, double dblY);
		public delegate void IRZapperPressedHandler(bool blnPressed);

		public event NewValuesHandler eventNewValues;

		public event IRZapperPressedHandler eventIRZapperPressed;

		public string DeviceName { get; private set; } = "";

		public string SerialNumber { get; private set; } = "";

		public bool ZapperStatus { get; private set; }

		/// <summary>No Elcomat is there: always false.</summary>
		public bool Connect(string strPortName)
		{
			return false;
		}

		public void Disconnect()
		{
		}

		public void StartReading()
		{
		}

		public void StopReading()
		{
		}
	}
}
