// Stand-in for the device bus library (Calsaria.WyBus, hardware not served): WyBusValue.
using System;

namespace Calsaria.WyBus
{
	/// <summary>One reading of a device; TimeStamp is UTC.</summary>
	public class WyBusValue
	{
		public double Value { get; private set; }
		public DateTime TimeStamp { get; private set; }
		public bool Overrange { get; private set; }
		public bool Underrange { get; private set; }

		public WyBusValue(double dblValue, DateTime dtTimeStamp, bool blnOverrange, bool blnUnderrange)
		{
			Value = dblValue;
			TimeStamp = dtTimeStamp;
			Overrange = blnOverrange;
			Underrange = blnUnderrange;
		}

		public override string ToString()
		{
			return Value.ToString();
		}
	}

	/// <summary>Error of the bus or of a device on it.</summary>
	public class WyBusException : Exception
	{
		public WyBusException(string strMessage) : base(strMessage) { }
	}

	/// <summary>
	/// A licence read from a bus device. The stand-in bus holds no licensed device, so
	/// <see cref="WyBus.GetLicenses"/> finds none and the device licence always refuses.
	/// </summary>
	public class CWyBusLicense
	{
		public string Application { get; private set; }
		public WyBusLicenseState State { get; private set; }
	}
}
