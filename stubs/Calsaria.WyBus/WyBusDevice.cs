// Stand-in for the device bus library (Calsaria.WyBus, hardware not served): WyBusDevice and
// WyBusMeasuringDevice, a device of the bus as the device file (WyBusDeviceFile) gives it.
using System;
using System.Collections.Generic;

namespace Calsaria.WyBus
{
	/// <summary>A device on the bus.</summary>
	public class WyBusDevice
	{
		protected WyBusDevice(WyBusInterface objInterface, int intAddress, int intSubAddress, int intChannelType,
			string strDeviceTypeName, bool blnDisplay, string strSerialNumber)
		{
			Interface = objInterface;
			Address = intAddress;
			SubAddress = intSubAddress;
			ChannelType = intChannelType;
			DeviceTypeName = strDeviceTypeName;
			IsDisplayDevice = blnDisplay;
			SerialNumber = strSerialNumber;
			Name = intSubAddress > 0 ? strSerialNumber + "." + intSubAddress : strSerialNumber;
			URL = objInterface.URL + "/" + intAddress + (intSubAddress > 0 ? "." + intSubAddress : "");
		}

		public WyBusInterface Interface { get; private set; }
		public int Address { get; private set; }
		public int SubAddress { get; private set; }
		/// <summary>Device type code of the bus.</summary>
		public int ChannelType { get; private set; }
		public string DeviceTypeName { get; private set; }
		public string SerialNumber { get; private set; }
		public string Name { get; private set; }
		public string URL { get; private set; }
		public bool IsDisplayDevice { get; private set; }
		/// <summary>The device that connects this one to the bus; none on the stand-in bus.</summary>
		public WyBusDevice ParentDevice { get; protected set; }
		public bool IsProxyDevice { get { return false; } }
		public virtual bool IsMeasuringDevice { get { return false; } }
		/// <summary>The stand-in devices all measure inclination.</summary>
		public bool IsInclinationDevice { get { return IsMeasuringDevice; } }

		/// <summary>Ends the connection; a sampling of the device stops.</summary>
		public virtual void Disconnect()
		{
		}

		public override bool Equals(object obj)
		{
			WyBusDevice other = obj as WyBusDevice;
			return other != null && string.Equals(other.URL, URL, StringComparison.OrdinalIgnoreCase);
		}

		public override int GetHashCode()
		{
			return URL.ToLowerInvariant().GetHashCode();
		}

		public override string ToString()
		{
			return DeviceTypeName + " " + Name + " @ " + URL;
		}
	}

	/// <summary>
	/// A measuring device. Its readings are those of the device file, given out one after the
	/// other in a loop; zero offsets are subtracted.
	/// </summary>
	public class WyBusMeasuringDevice : WyBusDevice
	{
		private readonly List<double> lstReadings;
		private int intNextReading = 0;
		private double dblAbsoluteZeroOffset = 0;
		private double dblRelativeZeroOffset = 0;
		private readonly object objLock = new object();

		// sampling: start time, gate time and memory span; bus time is UTC
		private bool blnSampling = false;
		private DateTime dtSamplingStart;
		private TimeSpan tsGateTime;
		private TimeSpan tsMemory;

		internal WyBusMeasuringDevice(WyBusInterface objInterface, int intAddress, int intSubAddress, int intChannelType,
			string strDeviceTypeName, bool blnDisplay, string strSerialNumber, List<double> lstReadings)
			: base(objInterface, intAddress, intSubAddress, intChannelType, strDeviceTypeName, blnDisplay, strSerialNumber)
		{
			this.lstReadings = lstReadings;
		}

		public override bool IsMeasuringDevice { get { return true; } }

		internal bool IsSampling { get { return blnSampling; } }

		private double Reading(int intIndex)
		{
			return lstReadings[intIndex % lstReadings.Count] - dblAbsoluteZeroOffset - dblRelativeZeroOffset;
		}

		/// <summary>Reads the current angle: the next reading of the file.</summary>
		public WyBusValue ReadAngle()
		{
			lock (objLock)
			{
				if (lstReadings.Count == 0)
					throw new WyBusException("Device " + Name + " gives no reading");
				return new WyBusValue(Reading(intNextReading++), DateTime.UtcNow, false, false);
			}
		}

		internal void StartSampling(TimeSpan tsGateTime, TimeSpan tsMemory)
		{
			lock (objLock)
			{
				this.tsGateTime = tsGateTime > TimeSpan.Zero ? tsGateTime : TimeSpan.FromMilliseconds(100);
				this.tsMemory = tsMemory;
				dtSamplingStart = DateTime.UtcNow;
				blnSampling = true;
			}
		}

		internal void StopSampling()
		{
			blnSampling = false;
		}

		/// <summary>
		/// The angles sampled since the start, one a gate time, within the memory span; empty
		/// when the device is not sampling or gives no reading.
		/// </summary>
		public List<WyBusValue> GetSampledAngles()
		{
			var lstValues = new List<WyBusValue>();
			lock (objLock)
			{
				if (!blnSampling || lstReadings.Count == 0)
					return lstValues;
				DateTime dtNow = DateTime.UtcNow;
				long lngCount = (dtNow - dtSamplingStart).Ticks / tsGateTime.Ticks + 1;
				long lngFirst = 0;
				if (tsMemory > TimeSpan.Zero)
					lngFirst = Math.Max(0, lngCount - (tsMemory.Ticks / tsGateTime.Ticks + 1));
				for (long i = lngFirst; i < lngCount; i++)
					lstValues.Add(new WyBusValue(Reading((int)(i % lstReadings.Count)),
						dtSamplingStart + TimeSpan.FromTicks(i * tsGateTime.Ticks), false, false));
			}
			return lstValues;
		}

		/// <summary>The file gives no temperatures: the list stays empty.</summary>
		public List<WyBusValue> GetSampledTemperatures()
		{
			return new List<WyBusValue>();
		}

		public void WriteAbsoluteZeroOffset(double dblOffset)
		{
			dblAbsoluteZeroOffset = dblOffset;
		}

		public void WriteRelativeZeroOffset(double dblOffset)
		{
			dblRelativeZeroOffset = dblOffset;
		}

		public double ReadAbsoluteZeroOffset()
		{
			return dblAbsoluteZeroOffset;
		}

		public double ReadRelativeZeroOffset()
		{
			return dblRelativeZeroOffset;
		}

		public override void Disconnect()
		{
			StopSampling();
		}
	}
}
