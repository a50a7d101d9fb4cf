/*
 * Hosts a small wizard window that collects the interfaces and protocols to scan and exposes the
 * result as scanRanges. SetState drives it: SelectInterface shows the interface page,
 * SelectProtocol shows the protocol page built from the chosen interfaces and the protocols they
 * allow, and Done closes. When the chosen interfaces allow no bus protocol, nextInInterface skips
 * the protocol page and builds flash-memory ranges itself. Each close started by this code first
 * clears blnClosing, and the Closing handler records a cancelled search only when the flag is
 * still set.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;

using System.Windows;
using System.Windows.Controls;

using Calsaria.Mts.Devices;
using Calsaria.WyBus;


namespace Calsaria.Mts.Measurement
{
	/// <summary>
	/// Interaction logic for SerialPortWindow.xaml
	/// </summary>
	public partial class SerialPortWindow : Window
	{
		#region CONSTRUCTOR ------------------------------------------------------------------------
		public SerialPortWindow(List<WyBusInterface> lstWyBusInterfaces, String strProductName, String strProductVersion)
		{
			InitializeComponent();
			WindowStartupLocation = WindowStartupLocation.CenterScreen;

			this.lstWyBusInterfaces = lstWyBusInterfaces;

			Devices.Config.Load();
			_applicationName = strProductName;
			_applicationVersion = strProductVersion;
			Title = _applicationName + "  " + _applicationVersion;
			lblAppName.Content = strProductName;

			SetState(EState.SelectInterface);
		}
		#endregion CONSTRUCTOR ---------------------------------------------------------------------

		#region FIELDS -----------------------------------------------------------------------------
		/// <summary>
		/// The caller reads this after the window closes. It stays the initial empty list when the
		/// user cancels or closes before either range builder runs, unless it was assigned through
		/// the setter.
		/// </summary>
		public List<ScanRange> scanRanges
		{
			get { return _scanRanges; }
			set { _scanRanges = value; }
		}
		#endregion FIELDS --------------------------------------------------------------------------

		#region PRIVATE METHODS --------------------------------------------------------------------
		private void setStatusInfo(string info)
		{
			lblStatus.Content = info;
		}

		/// <summary>
		/// Wraps the page in a View with the navigation callbacks and replaces the page currently
		/// shown, so the panel holds one page at a time.
		/// </summary>
		private void SetWizardView(ViewBase pg, String infoText, ViewBase.onNextClick onNext, ViewBase.onBackClick onBack, ViewBase.onCancelClick onCancel)
		{
			View toview = new View(pg, onNext, onBack, onCancel);
			DockPanel.SetDock(toview, Dock.Top);

			pnlView.Children.Clear();
			pnlView.Children.Add(toview);
			setStatusInfo(infoText);
		}

		private void SetView(Canvas pg, String infoText)
		{
			DockPanel.SetDock(pg, Dock.Top);

			pnlView.Children.Clear();
			pnlView.Children.Add(pg);
			setStatusInfo(infoText);
		}

		/// <summary>
		/// Collects the union of protocols the chosen interfaces allow. The HashSet keeps each
		/// protocol once and is cleared first, so a return via Back recomputes it. For example, a
		/// JTCom port plus a HidUsb port yield Std, Ext and Raw.
		/// </summary>
		void nextInInterface(SelectInterfaces pageSelectInterfaces)
		{
			_selectedInterfaces = pageSelectInterfaces.SelectedInterfaces;
			_protocolSelection.Clear();

			foreach (WyBusInterface itf in _selectedInterfaces)
			{
				// Port types without a case here, such as CalsariaCONNECT or Radio, add nothing,
				// just like BluetoothRFCOMM.
				switch (itf.PortType)
				{
				case WyBusSerialPortType.TCPIP:
				case WyBusSerialPortType.Bluetooth_LE:
				case WyBusSerialPortType.Bluetooth_Bredr:
				case WyBusSerialPortType.WirelessUSB:
				case WyBusSerialPortType.USBCDC:
				case WyBusSerialPortType.Proxy:
					_protocolSelection.Add(SelectProtocol.EProtocolSelection.Ext);
					_protocolSelection.Add(SelectProtocol.EProtocolSelection.Std);
					_protocolSelection.Add(SelectProtocol.EProtocolSelection.Raw);
					break;
				case WyBusSerialPortType.JTCom:
					_protocolSelection.Add(SelectProtocol.EProtocolSelection.Std);
					break;
				case WyBusSerialPortType.DirectUSB:
					_protocolSelection.Add(SelectProtocol.EProtocolSelection.Ext);
					_protocolSelection.Add(SelectProtocol.EProtocolSelection.Std);
					break;
				case WyBusSerialPortType.SerialPort:
					_protocolSelection.Add(SelectProtocol.EProtocolSelection.Ext);
					_protocolSelection.Add(SelectProtocol.EProtocolSelection.Std);
					break;
				case WyBusSerialPortType.HidUsb:
					_protocolSelection.Add(SelectProtocol.EProtocolSelection.Ext);
					_protocolSelection.Add(SelectProtocol.EProtocolSelection.Raw);
					break;
				case WyBusSerialPortType.WyBusMobileLink:
					_protocolSelection.Add(SelectProtocol.EProtocolSelection.Ext);
					_protocolSelection.Add(SelectProtocol.EProtocolSelection.Std);
					break;
				case WyBusSerialPortType.BluetoothRFCOMM:
					break;
				}
			}

			// Reached when no chosen interface allows a bus protocol, including an empty
			// selection. The window closes at once with only the flash-memory ranges, which match
			// those SelectProtocol.GetScanRanges adds for the same port types.
			if (_protocolSelection.Count == 0)
			{
				// Only file port selected
				_scanRanges.Clear();
				foreach (WyBusInterface itf in _selectedInterfaces)
				{
					if (itf.PortType == WyBusSerialPortType.CalsariaCONNECT)
					{
						_scanRanges.Add(new ScanRange(0, 0, WyBusProtocolType.FlashMemory, itf.URL));
						_scanRanges.Add(new ScanRange(0, 0, WyBusProtocolType.FlashMemoryHS, itf.URL));
					}
					if (itf.PortType == WyBusSerialPortType.Radio)
					{
						_scanRanges.Add(new ScanRange(0, 0, WyBusProtocolType.FlashMemoryBLE, itf.URL));
					}
				}
				// Cleared before Close so the Closing handler does not record a cancelled search.
				blnClosing = false;
				Close();
				return;
			}

			SetState(EState.SelectProtocol);
		}

		/// <summary>
		/// Calls from a non-UI thread are re-run synchronously on the dispatcher thread, since the
		/// pages and panel may only be touched there.
		/// </summary>
		void SetState(EState newState)
		{
			if(!Dispatcher.CheckAccess())
			{
				Dispatcher.Invoke(new Action(() =>
					{
						SetState(newState);
					}));
				return;
			}

			_state = newState;
			switch (_state)
			{
			case EState.SelectInterface:
				{
					// Each state entry builds a fresh page, so going Back discards the earlier
					// page instance.
					SelectInterfaces pageSelectInterfaces = new SelectInterfaces(lstWyBusInterfaces);
					SetWizardView(pageSelectInterfaces, "Select interface(s) to scan", onNext: () =>
					{
						nextInInterface(pageSelectInterfaces);
					}, onBack: null, onCancel: () =>
					{
						SetState(EState.Done);
					});
				}
				break;
			case EState.SelectProtocol:
				{
					SelectProtocol pageSelectProtocol = new SelectProtocol(_selectedInterfaces, _protocolSelection);
					SetWizardView(pageSelectProtocol, "Select protocol to scan", onNext: () =>
					{
						nextSearchDevices(pageSelectProtocol);
					}, onBack: () =>
					{
						SetState(EState.SelectInterface);
					}, onCancel: () =>
					{
						SetState(EState.Done);
					});
				}
				break;
			// Cancel also clears blnClosing, so it leaves CancelSerialPortSearch untouched.
			case EState.Done:
				// Close this form and return to main window
				blnClosing = false;
				Close();
				break;
			default:
				break;
			}
		}

		/// <summary>
		/// Takes the ranges from the protocol page and closes, ending the wizard with a result.
		/// </summary>
		private void nextSearchDevices(SelectProtocol selectProtocol)
		{
			_scanRanges = selectProtocol.GetScanRanges();
			blnClosing = false;
			Close();
		}
		#endregion PRIVATE METHODS -----------------------------------------------------------------

		#region PRIVATE FIELDS ---------------------------------------------------------------------
		enum EState { SelectInterface, SelectProtocol, Done }
		EState _state;

		String _applicationName = "";
		String _applicationVersion = "";
		/// <summary>
		/// Stays true until this code itself starts a close; the Closing handler reads it.
		/// </summary>
		bool blnClosing = true;

		List<WyBusInterface> _selectedInterfaces = new List<WyBusInterface>();
		List<ScanRange> _scanRanges = new List<ScanRange>();
		HashSet<SelectProtocol.EProtocolSelection> _protocolSelection = new HashSet<SelectProtocol.EProtocolSelection>();
		List<WyBusInterface> lstWyBusInterfaces = new List<WyBusInterface>();
		#endregion PRIVATE FIELDS ------------------------------------------------------------------

		#region EVENT HANDLER ----------------------------------------------------------------------
		/// <summary>
		/// Runs on every close. Only a close this code did not start, such as the window's close
		/// button, sets CancelSerialPortSearch and saves the config.
		/// </summary>
		private void WndMain_Closing(object sender, CancelEventArgs e)
		{
			if (blnClosing)
			{
				Devices.Config.WyBus.CancelSerialPortSearch = true;
				Devices.Config.Save();
			}
		}
		#endregion EVENT HANDLER -------------------------------------------------------------------
	}
}
