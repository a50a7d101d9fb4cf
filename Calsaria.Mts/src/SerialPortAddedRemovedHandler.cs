namespace Calsaria.Mts
{
	/// <summary>
	/// Raised by CSerialPortEventWatcher with the name of the serial port that came or went.
	/// </summary>
	public delegate void SerialPortAddedRemovedHandler(object sender, string strPortName);
}
