/*
 * Builds the wizard page that chooses which bus protocols to scan and the address ranges for the
 * standard and extended protocols. The constructor loads the ranges and a protocol bit mask from
 * the device config, using defaults for out-of-range addresses, and enables only the protocol
 * frames the caller allows. Next parses the four address boxes, saves them and the mask back to
 * the config, and only then calls base.Next. GetScanRanges turns the ticked protocols and stored
 * ranges into scan ranges for each selected interface.
 */
using System;
using System.Collections.Generic;

using System.Windows;
using System.Windows.Controls;

using Calsaria.WyBus;
using Calsaria.Mts.Devices;

namespace Calsaria.Mts.Measurement
{
	/// <summary>
	/// Interaction logic for SelectProtocol.xaml
	/// </summary>
	public partial class SelectProtocol : ViewBase
	{
		/// <summary>
		/// Protocol families a page may offer; the caller's set decides which frames are enabled.
		/// </summary>
		public enum EProtocolSelection{ Raw, Ext, Std }

		private int _minAddressStd;
		private int _maxAddressStd;
		private int _minAddressExt;
		private int _maxAddressExt;

		private List<WyBusInterface> _selectedInterfaces;

		public SelectProtocol(List<WyBusInterface> selectedInterfaces, HashSet<EProtocolSelection> protocolSelection)
		{
			InitializeComponent();
			Devices.Config.Load();
			_selectedInterfaces = selectedInterfaces;

			// Config values outside 1..254 fall back to the default. For example, a stored 0 gives
			// a standard start of 1, and a stored 255 gives a standard end of 60.
			setWyBusAddress(ref _minAddressStd, Convert.ToInt32(Devices.Config.WyBus.MinAddressStd), 1);
			setWyBusAddress(ref _maxAddressStd, Convert.ToInt32(Devices.Config.WyBus.MaxAddressStd), 60);
			setWyBusAddress(ref _minAddressExt, Convert.ToInt32(Devices.Config.WyBus.MinAddressExt), 100);
			setWyBusAddress(ref _maxAddressExt, Convert.ToInt32(Devices.Config.WyBus.MaxAddressExt), 120);

			txtStdStart.Text = _minAddressStd.ToString();
			txtStdEnd.Text = _maxAddressStd.ToString();
			txtExtStart.Text = _minAddressExt.ToString();
			txtExtEnd.Text = _maxAddressExt.ToString();
			// Mask bits are 0x01 for standard, 0x02 for extended and 0x04 for raw. For example, 5
			// ticks standard and raw when both are offered.
			int protType = Convert.ToInt32(Devices.Config.WyBus.SelectedProtocol);

			// All frames start disabled. Only protocols in protocolSelection are enabled and take
			// their checkbox state from the mask; the rest keep their initial checkbox state.
			frmExtProtocol.IsEnabled = false;
			frmStdProtocol.IsEnabled = false;
			frmRawProtocol.IsEnabled = false;

			foreach(EProtocolSelection pSel in protocolSelection)
			{
				if(pSel == EProtocolSelection.Std)
				{
					chkUseStdAddress.IsChecked = ((protType & 0x01) == 0x01);
					frmStdProtocol.IsEnabled = true;
				}
				if(pSel == EProtocolSelection.Ext)
				{
					chkUseExtAddress.IsChecked = ((protType & 0x02) == 0x02);
					frmExtProtocol.IsEnabled = true;
				}
				if(pSel == EProtocolSelection.Raw)
				{
					chkUseRaw.IsChecked = ((protType & 0x04) == 0x04);
					frmRawProtocol.IsEnabled = true;
				}
			}
		}

		public override void Init()
		{
			updateWizardButtons();
		}

		/// <summary>
		/// Accepts only 1..254; 0, 255 and negatives take the default. This keeps every stored
		/// address within a byte.
		/// </summary>
		public void setWyBusAddress(ref int value, int address, int defaultValue)
		{
			if ((0 < address) && (address < 255))
			{
				value = address;
			}
			else
			{
				value = defaultValue;
			}
		}

		/// <summary>
		/// Parses the text as a byte. An empty box or letters throw FormatException, and "300" or
		/// "-1" throw OverflowException. A parsed 0 or 255 still falls back to the default.
		/// </summary>
		public void setWyBusAddress(ref int value, string addressString, int defaultValue)
		{
			int defaultVal = defaultValue;
			defaultVal = byte.Parse(addressString);
			setWyBusAddress(ref value, defaultVal, defaultValue);
		}

		public override void Next()
		{
			// An invalid box jumps to a catch that returns before the mask is written and before
			// base.Next, so the page stays open. Fields and config values assigned by earlier
			// lines keep their new values.
			try
			{
				setWyBusAddress(ref _minAddressStd, txtStdStart.Text, 1);
				Devices.Config.WyBus.MinAddressStd = Convert.ToByte(_minAddressStd);
				setWyBusAddress(ref _maxAddressStd, txtStdEnd.Text, 60);
				Devices.Config.WyBus.MaxAddressStd = Convert.ToByte(_maxAddressStd);
				setWyBusAddress(ref _minAddressExt, txtExtStart.Text, 100);
				Devices.Config.WyBus.MinAddressExt = Convert.ToByte(_minAddressExt);
				setWyBusAddress(ref _maxAddressExt, txtExtEnd.Text, 120);
				Devices.Config.WyBus.MaxAddressExt = Convert.ToByte(_maxAddressExt);
				Devices.Config.Save();
			}
			catch (FormatException)
			{
				return;
			}
			catch (OverflowException)
			{
				return;
			}

			// Rebuilds the mask from the checkboxes, with an indeterminate box counting as
			// unticked; for example, standard plus extended gives 0x03.
			int protType = 0;
			if (chkUseStdAddress.IsChecked.GetValueOrDefault())
				protType |= 0x01;
			if (chkUseExtAddress.IsChecked.GetValueOrDefault())
				protType |= 0x02;
			if (chkUseRaw.IsChecked.GetValueOrDefault())
				protType |= 0x04;
			Devices.Config.WyBus.SelectedProtocol = Convert.ToByte(protType);
			Devices.Config.Save();

			base.Next();
		}

		/// <summary>
		/// For each selected interface, emits raw 1..20 and the standard and extended ranges as
		/// last set by the constructor or Next. The byte casts fit because those fields stay within
		/// 1..254. CalsariaCONNECT and Radio ports also get flash-memory ranges with address 0..0.
		/// </summary>
		public List<ScanRange> GetScanRanges()
		{
			List<ScanRange> scanRanges = new List<ScanRange>();

			foreach (WyBusInterface itf in _selectedInterfaces)
			{
				if (chkUseRaw.IsChecked.GetValueOrDefault())
					scanRanges.Add(new ScanRange(1, 20, WyBusProtocolType.Raw, itf.URL));
				if (chkUseStdAddress.IsChecked.GetValueOrDefault())
					scanRanges.Add(new ScanRange((byte)_minAddressStd, (byte)_maxAddressStd, WyBusProtocolType.WyBus, itf.URL));
				if (chkUseExtAddress.IsChecked.GetValueOrDefault())
					scanRanges.Add(new ScanRange((byte)_minAddressExt, (byte)_maxAddressExt, WyBusProtocolType.WyBusExtended, itf.URL));
				if (itf.PortType == WyBusSerialPortType.CalsariaCONNECT)
				{
					scanRanges.Add(new ScanRange(0, 0, WyBusProtocolType.FlashMemory, itf.URL));
					scanRanges.Add(new ScanRange(0, 0, WyBusProtocolType.FlashMemoryHS, itf.URL));
				}
				if (itf.PortType == WyBusSerialPortType.Radio)
				{
					scanRanges.Add(new ScanRange(0, 0, WyBusProtocolType.FlashMemoryBLE, itf.URL));
				}
			}

			return scanRanges;
		}

		/// <summary>
		/// The null checks cover calls made before all three checkboxes are assigned, such as a
		/// Checked event raised while InitializeComponent builds the page. The first flag is false
		/// only when all three boxes are explicitly unticked.
		/// </summary>
		private void updateWizardButtons()
		{
			if (chkUseRaw != null && chkUseStdAddress != null && chkUseExtAddress != null)
			{
				if (chkUseRaw.IsChecked == false && chkUseStdAddress.IsChecked == false && chkUseExtAddress.IsChecked == false)
				{
					SetButtonsEnable(false, true, true);
				}
				else
				{
					SetButtonsEnable(true, true, true);
				}
			}
		}

		private void CheckBoxChanged(object sender, RoutedEventArgs e)
		{
			updateWizardButtons();
		}
	}
}
