// Stand-in for the device bus library (Calsaria.WyBus, hardware not served): ScanRange.
using System;
using System.Text.RegularExpressions;

namespace Calsaria.WyBus
{
	/// <summary>
	/// Addresses MinAddress to MaxAddress, spoken to in one protocol on the interfaces whose
	/// URL matches one of the URL patterns ("*" stands for any text, e.g. "usb://*").
	/// </summary>
	public class ScanRange
	{
		private readonly byte MinAddress;
		private readonly byte MaxAddress;
		private readonly WyBusProtocolType Protocol;
		private readonly string[] URLs;

		public ScanRange(byte bytMinAddress, byte bytMaxAddress, WyBusProtocolType enmProtocol, params string[] strURLs)
		{
			MinAddress = bytMinAddress;
			MaxAddress = bytMaxAddress;
			Protocol = enmProtocol;
			URLs = strURLs ?? new string[0];
		}

		/// <summary>True if the range covers the address on the interface with the URL given.</summary>
		internal bool Covers(int intAddress, string strInterfaceURL)
		{
			if (intAddress < MinAddress || intAddress > MaxAddress)
				return false;
			foreach (string strPattern in URLs)
			{
				if (strPattern == null) continue;
				string strRegex = "^" + Regex.Escape(strPattern).Replace("\\*", ".*") + "$";
				if (Regex.IsMatch(strInterfaceURL ?? "", strRegex, RegexOptions.IgnoreCase))
					return true;
			}
			return false;
		}

		public override string ToString()
		{
			return Protocol + " " + MinAddress + ".." + MaxAddress + " " + string.Join(",", URLs);
		}
	}
}
