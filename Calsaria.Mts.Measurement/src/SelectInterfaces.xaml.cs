/*
 * Builds the wizard page where the user picks which bus interfaces to scan. The constructor
 * filters the offered interfaces and wraps each one in an lstInterface row. A row starts selected
 * when its URL is among the serial ports saved in the device config. The rows are then ordered by
 * port-type priority, and the marked ones are preselected in the list. SelectedInterfaces reads
 * the live selection, and Next writes the selected URLs back to the config before moving on, so a
 * later page opens with the same choice.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Drawing.Imaging;
using System.IO;

using Calsaria.WyBus;
using Calsaria.Mts.Devices;

namespace Calsaria.Mts.Measurement
{
	/// <summary>
	/// Interaction logic for SelectInterfaces.xaml
	/// </summary>
	public partial class SelectInterfaces : ViewBase
	{
		List<lstInterface> _interfaces = new List<lstInterface>();

		public SelectInterfaces(List<WyBusInterface> lstWyBusInterfaces)
		{
			InitializeComponent();
			SetButtonsEnable(true, false, true);

			Devices.Config.Load();
			// The config is reloaded so preselection reflects the last saved port list; a missing
			// list counts as empty, leaving every row unselected.
			List<string> lstPorts = Devices.Config.WyBus.SerialPorts ?? new List<string>();

			// Interfaces of these types, management USB links and non-Calsaria ports whose name
			// contains lm2000 are never offered for scanning.
			lstWyBusInterfaces = lstWyBusInterfaces.Where(
				c =>
					c.TypeName != "calsariaCONNECT Mini" &&
					!c.LongName.Contains("management usb://") &&
					c.TypeName != "Bluetooth SPP" &&
					(c.IsCalsariaPort || !c.Name.ToLower().Contains("lm2000"))
				).ToList();

			foreach (WyBusInterface itf in lstWyBusInterfaces)
			{
				_interfaces.Add(new lstInterface(itf, lstPorts.Contains(itf.URL)));
			}

			// Rows are ordered by ascending priority. For example, a CalsariaCONNECT interface (0)
			// comes before a TCPIP one (1), and any unlisted type (255) goes last. List.Sort is
			// not stable, so rows of equal priority may change their relative order.
			_interfaces.Sort((itf1, itf2) =>
			{
				int prio1 = getInterfaceSortPriority(itf1);
				int prio2 = getInterfaceSortPriority(itf2);

				if (prio1 > prio2)
					return +1;
				else if (prio1 < prio2)
					return -1;
				return 0;
			});

			lstInterfaces.ItemsSource = _interfaces;


			// Rows flagged from the saved config start out selected in the list.
			foreach (lstInterface itf in _interfaces)
			{
				if (itf.Selected)
					lstInterfaces.SelectedItems.Add(itf);
			}
		}

		/// <summary>
		/// Returns a row's rank as the position of its port type in the table, or 255 for types not
		/// listed. IndexOf takes the first match, so SerialPort ranks 9. The table is rebuilt on
		/// each call, and each comparison makes two calls.
		/// </summary>
		static private int getInterfaceSortPriority(lstInterface itf)
		{
			List<WyBusSerialPortType> sorting = new List<WyBusSerialPortType>
			{
				WyBusSerialPortType.CalsariaCONNECT,
				WyBusSerialPortType.TCPIP,
				WyBusSerialPortType.HidUsb,
				WyBusSerialPortType.Bluetooth_LE,
				WyBusSerialPortType.Bluetooth_Bredr,
				WyBusSerialPortType.JTCom,
				WyBusSerialPortType.DirectUSB,
				WyBusSerialPortType.WirelessUSB,
				WyBusSerialPortType.USBCDC,
				WyBusSerialPortType.SerialPort,
				WyBusSerialPortType.SerialPort,
				WyBusSerialPortType.WyBusMobileLink,
				WyBusSerialPortType.VirtualUSBStorageDevice,
				WyBusSerialPortType.Radio,
				WyBusSerialPortType.BluetoothRFCOMM,
			};

			int index = sorting.IndexOf(itf.Interface.PortType);
			const int last = 255;

			if (index < 0)
				return last;
			else
				return index;
		}

		/// <summary>
		/// Reads the list's current selection, so the result reflects whatever is ticked at the
		/// moment of the call.
		/// </summary>
		public List<WyBusInterface> SelectedInterfaces
		{
			get
			{
				return lstInterfaces.SelectedItems.Cast<lstInterface>().ToList().Select(d => d.Interface).ToList();
			}
		}

		/// <summary>
		/// Persisting the URLs before base.Next lets the next SelectInterfaces page, and any other
		/// reader of the config, start from this choice.
		/// </summary>
		public override void Next()
		{
			List<string> ports = lstInterfaces.SelectedItems.Cast<lstInterface>().ToList().Select(itf => itf.Interface.URL).ToList();
			Devices.Config.WyBus.SerialPorts = ports;
			Devices.Config.Save();
			base.Next();
		}
	}

	/// <summary>
	/// Row model for one interface in the list; Name shows the interface's Description.
	/// </summary>
	public class lstInterface
	{
		#region MEMBER -----------------------------------------------------------------------------
		private WyBusInterface _itf;
		private bool _selected;
		#endregion MEMBER --------------------------------------------------------------------------

		#region CONSTRUCTOR ------------------------------------------------------------------------
		public lstInterface(WyBusInterface itf, bool selected)
		{
			_itf = itf;
			_selected = selected;
		}
		#endregion CONSTRUCTOR ---------------------------------------------------------------------

		#region PROPERTIES -------------------------------------------------------------------------
		public bool Selected
		{
			get { return _selected; }
			set { _selected = value; }
		}

		public WyBusInterface Interface
		{
			get { return _itf; }
		}

		public string TypeName
		{
			get { return _itf.TypeName; }
		}

		public string Name
		{
			get { return _itf.Description; }
		}

		public string Url
		{
			get { return _itf.URL; }
		}

		/// <summary>
		/// Each read re-encodes the interface icon as PNG into a memory stream and returns a new
		/// image. OnLoad makes EndInit decode the whole stream at once, which is required because
		/// the stream is disposed when the using block ends.
		/// </summary>
		public BitmapImage Image
		{
			get
			{
				using (MemoryStream memory = new MemoryStream())
				{
					_itf.Icon.Save(memory, ImageFormat.Png);
					memory.Position = 0;
					BitmapImage bitmapimage = new BitmapImage();
					bitmapimage.BeginInit();
					bitmapimage.StreamSource = memory;
					bitmapimage.CacheOption = BitmapCacheOption.OnLoad;
					bitmapimage.EndInit();
					return bitmapimage;
				}
			}
		}
		#endregion PROPERTIES ----------------------------------------------------------------------
	}
}
