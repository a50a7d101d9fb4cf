/*
 * Starts the Windows Forms app: it sets up rendering, creates a WyBus, lists devices over one CTS
 * scan range, then hands that bus to the main form and runs it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Globalization;
using Calsaria.WyBus;



namespace melviRia
{
	static class Program
	{
		/// <summary>
		/// Der Haupteinstiegspunkt für die Anwendung.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			// This has to be called before any window is created.
			Application.SetCompatibleTextRenderingDefault(false);

			WyBus wyBus = new WyBus("c:\\log\\melviRia.log", 512, 4, true, "melviRia", true);

			List<ScanRange> ctsList = new List<ScanRange>() {
				new ScanRange((byte)1, (byte)40 , WyBusProtocolType.CTS , new string[] { "usb://*" }),
			};

			wyBus.ListDevices(ctsList.ToArray());

			Application.Run(new FmelviRia(wyBus, "calsariaEXPLORER", "1.23.56", true, new CultureInfo("de")));
		}
	}
}
