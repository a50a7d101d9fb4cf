// Stand-in for the device bus library (Calsaria.WyBus, hardware not served): the enumerations
// that the project's code names.
using System;

namespace Calsaria.WyBus
{
	/// <summary>Detail of the bus log.</summary>
	public enum WyBusLogLevel
	{
		Trace,
		Info,
		Warning,
		Error
	}

	/// <summary>How the bus finds its interfaces.</summary>
	public enum PortDetectionType
	{
		Auto
	}

	/// <summary>Protocol spoken in a scan range.</summary>
	public enum WyBusProtocolType
	{
		CTS,
		WyBus,
		WyBusExtended,
		Raw,
		LEGACY_CONVERTER,
		DYNAMIC_LEVELMETER,
		DYNAMIC_CLINOMETER,
		MIT5_LONG,
		FIVE_BYTE_SYNC,
		LEVEMETER_2000,
		FlashMemory,
		FlashMemoryHS,
		FlashMemoryBLE
	}

	/// <summary>Kind of an interface (port) of the bus.</summary>
	public enum WyBusSerialPortType
	{
		SerialPort,
		DirectUSB,
		USBCDC,
		HidUsb,
		WirelessUSB,
		JTCom,
		TCPIP,
		Proxy,
		Radio,
		CalsariaCONNECT,
		WyBusMobileLink,
		VirtualUSBStorageDevice,
		Bluetooth_LE,
		Bluetooth_Bredr,
		BluetoothRFCOMM,
		BlueToothSPP,
		FTDI_BT,
		P232_AUTOCOL,
		LPT,
		COM_GPRS
	}

	/// <summary>Key pressed on a device of the bus.</summary>
	public enum WyBusKeyType
	{
	}

	/// <summary>Values that a sampling collects.</summary>
	[Flags]
	public enum WyBusValueType
	{
		Angle = 1,
		Temperature = 2
	}

	/// <summary>State of a licence stored on a bus device.</summary>
	public enum WyBusLicenseState
	{
		// not 0: a licence state that was never read is not CL_OK
		CL_OK = 2
	}
}
