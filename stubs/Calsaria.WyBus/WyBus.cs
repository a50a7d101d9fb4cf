// Stand-in for the device bus library (Calsaria.WyBus, hardware not served): WyBus, the bus
// with its interfaces and devices. The devices and their readings come from the device file
// that the environment variable WYBUS_DEVICES names (see WyBusDeviceFile); the bus log is kept
// in the log file that the caller names.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Threading;

[assembly: System.Reflection.AssemblyVersion("1.0.0.0")]

namespace Calsaria.WyBus
{
	public class WyBus
	{
		public delegate void DeviceFoundAlways(WyBus wyBus, WyBusDevice device, bool newDevice);
		public delegate void ProgressUpdate(int progress);
		public delegate void KeyPressed(WyBus wyBus, WyBusKeyType keyType, string keyValue);
		public delegate void AngleReceived(WyBus wyBus, WyBusMeasuringDevice device, WyBusValue value);
		public delegate void ScanCompleted(WyBus wyBus, List<WyBusDevice> availableDevices);

		/// <summary>Raised for each device that a scan finds, new or already listed.</summary>
		public event DeviceFoundAlways OnDeviceFoundAlways;
		/// <summary>Progress of a scan in percent.</summary>
		public event ProgressUpdate OnProgressUpdate;
		/// <summary>A key of a device was pressed; the stand-in devices have no keys.</summary>
		public event KeyPressed OnKeyPressed;
		/// <summary>A sampling device gave a new angle.</summary>
		public event AngleReceived OnAngleReceived;

		/// <summary>The dispatcher the events are raised on; null raises them on the bus thread.</summary>
		public Dispatcher EventDispatcher
		{
			get { return objDispatcher; }
			set
			{
				objDispatcher = value;
				blnDispatcherIdle = false;
			}
		}

		private Dispatcher objDispatcher;
		// set once the dispatcher let an event wait in vain: no message loop runs it
		private bool blnDispatcherIdle = false;

		private readonly WyBusLog objLog;
		private readonly string strConfigFile;
		private readonly string strApplicationName;
		private List<WyBusMeasuringDevice> lstFileDevices = new List<WyBusMeasuringDevice>();
		private List<WyBusInterface> lstInterfaces = new List<WyBusInterface>();
		private readonly List<WyBusDevice> lstDevices = new List<WyBusDevice>();
		private volatile bool blnCancel = false;
		private Timer tmrSampling;
		private readonly List<WyBusMeasuringDevice> lstSampling = new List<WyBusMeasuringDevice>();

		/// <summary>
		/// Bus logging into strLogFile (files of intLogFileSizeKB, intLogFileCount of them) when
		/// blnLogEnabled; with blnAutoDetectPorts the interfaces are listed at once.
		/// </summary>
		public WyBus(string strLogFile, int intLogFileSizeKB, int intLogFileCount, bool blnLogEnabled,
			string strApplicationName, bool blnAutoDetectPorts)
		{
			objLog = new WyBusLog(blnLogEnabled ? strLogFile : null, intLogFileSizeKB, intLogFileCount);
			objLog.Level = WyBusLogLevel.Info;
			this.strApplicationName = strApplicationName;
			objLog.Write(WyBusLogLevel.Info, "WyBus " + Version + " started by " + strApplicationName);
			if (blnAutoDetectPorts)
				ListInterfaces();
		}

		/// <summary>
		/// Bus with an ini file (strConfigFile) for its settings, logging into strLogFile at
		/// enmFileLogLevel.
		/// </summary>
		public WyBus(string strConfigFile, string strLogFile, int intLogFileSizeKB, int intLogFileCount,
			string strApplicationName, WyBusLogLevel enmFileLogLevel, WyBusLogLevel enmDebugLogLevel,
			PortDetectionType enmPortDetection)
		{
			this.strConfigFile = WyBusLog.LocalPath(strConfigFile);
			this.strApplicationName = strApplicationName;
			objLog = new WyBusLog(strLogFile, intLogFileSizeKB, intLogFileCount);
			objLog.Level = enmFileLogLevel;
			objLog.Write(WyBusLogLevel.Info, "WyBus " + Version + " started by " + strApplicationName);
			if (enmPortDetection == PortDetectionType.Auto)
				ListInterfaces();
		}

		public string Version
		{
			get { return typeof(WyBus).Assembly.GetName().Version.ToString(); }
		}

		public List<WyBusInterface> AvailableInterfaces
		{
			get { return lstInterfaces; }
		}

		public List<WyBusDevice> AvailableDevices
		{
			get { lock (lstDevices) return new List<WyBusDevice>(lstDevices); }
		}

		public List<WyBusMeasuringDevice> AvailableMeasuringDevices
		{
			get
			{
				lock (lstDevices)
					return lstDevices.FindAll(d => d.IsMeasuringDevice).ConvertAll(d => (WyBusMeasuringDevice)d);
			}
		}

		/// <summary>Lists the interfaces again, from the device file.</summary>
		public void ListInterfaces()
		{
			var lstErrors = new List<string>();
			lstFileDevices = WyBusDeviceFile.Read(lstErrors);
			foreach (string strError in lstErrors)
				objLog.Write(WyBusLogLevel.Warning, "Device file: " + strError);
			var lstFound = new List<WyBusInterface>();
			foreach (var dev in lstFileDevices)
				if (!lstFound.Contains(dev.Interface))
					lstFound.Add(dev.Interface);
			lstInterfaces = lstFound;
			objLog.Write(WyBusLogLevel.Info, "Interfaces listed: " + lstFound.Count +
				(WyBusDeviceFile.FileName == null ? " (no device file set)" : " (" + WyBusDeviceFile.FileName + ")"));
		}

		public WyBusInterface GetInterface(string strURL)
		{
			return lstInterfaces.Find(i => string.Equals(i.URL, strURL, StringComparison.OrdinalIgnoreCase)
				|| string.Equals(i.Name, strURL, StringComparison.OrdinalIgnoreCase));
		}

		/// <summary>
		/// Scans the ranges and lists the devices that answer; the list found before is replaced.
		/// </summary>
		public void ListDevices(params ScanRange[] objScanRanges)
		{
			blnCancel = false;
			ListInterfaces();
			lock (lstDevices) lstDevices.Clear();
			int intDone = 0;
			foreach (ScanRange range in objScanRanges)
			{
				if (blnCancel) break;
				objLog.Write(WyBusLogLevel.Trace, "Scan " + range);
				foreach (WyBusMeasuringDevice dev in lstFileDevices)
				{
					if (blnCancel) break;
					if (range.Covers(dev.Address, dev.Interface.URL))
						Found(dev);
				}
				intDone++;
				Raise(OnProgressUpdate, intDone * 100 / objScanRanges.Length);
			}
			objLog.Write(WyBusLogLevel.Info, (blnCancel ? "Scan canceled, " : "Scan completed, ") +
				lstDevices.Count + " device(s) found");
		}

		/// <summary>
		/// Starts <see cref="ListDevices"/> on a thread; the handle is set when it ends, after the
		/// callback (if any) has run.
		/// </summary>
		public WaitHandle ListDevicesAsync(ScanCompleted objCallback, params ScanRange[] objScanRanges)
		{
			var evtDone = new ManualResetEvent(false);
			var trd = new Thread(() =>
			{
				try
				{
					ListDevices(objScanRanges);
					if (objCallback != null)
						objCallback(this, AvailableDevices);
				}
				catch (Exception ex)
				{
					objLog.Write(WyBusLogLevel.Error, "Scan failed: " + ex.Message);
				}
				finally
				{
					evtDone.Set();
				}
			});
			trd.IsBackground = true;
			trd.Start();
			return evtDone;
		}

		/// <summary>Adds the device with the URL given without a scan.</summary>
		public void AddDevice(string strURL)
		{
			if (lstFileDevices.Count == 0)
				ListInterfaces();
			WyBusMeasuringDevice dev = lstFileDevices.Find(d => string.Equals(d.URL, strURL, StringComparison.OrdinalIgnoreCase));
			if (dev == null)
			{
				objLog.Write(WyBusLogLevel.Warning, "No device at " + strURL);
				throw new WyBusException("No device at " + strURL);
			}
			Found(dev);
		}

		private void Found(WyBusDevice dev)
		{
			bool blnNew;
			lock (lstDevices)
			{
				blnNew = !lstDevices.Contains(dev);
				if (blnNew)
					lstDevices.Add(dev);
			}
			objLog.Write(WyBusLogLevel.Info, "Device found: " + dev);
			Raise(OnDeviceFoundAlways, this, dev, blnNew);
		}

		/// <summary>Stops a running scan.</summary>
		public void Cancel()
		{
			blnCancel = true;
			objLog.Write(WyBusLogLevel.Info, "Cancel");
		}

		public WyBusMeasuringDevice GetMeasuringDevice(string strName)
		{
			return AvailableMeasuringDevices.Find(d => d.Name == strName);
		}

		/// <summary>
		/// Starts sampling the devices, one value a gate time, kept for the memory span; each
		/// new angle is raised through <see cref="OnAngleReceived"/>.
		/// </summary>
		public void StartSampling(WyBusValueType enmValueTypes, TimeSpan tsGateTime, TimeSpan tsMemory,
			params WyBusMeasuringDevice[] objDevices)
		{
			foreach (var dev in objDevices)
				if (!AvailableDevices.Contains(dev))
					throw new WyBusException("Device " + dev.Name + " is not on the bus");
			StopSampling();
			lock (lstSampling)
			{
				foreach (var dev in objDevices)
				{
					dev.StartSampling(tsGateTime, tsMemory);
					lstSampling.Add(dev);
				}
			}
			objLog.Write(WyBusLogLevel.Info, "Sampling started (" + enmValueTypes + ", " + objDevices.Length + " device(s))");
			TimeSpan tsPeriod = tsGateTime > TimeSpan.Zero ? tsGateTime : TimeSpan.FromMilliseconds(100);
			tmrSampling = new Timer(SamplingTick, null, tsPeriod, tsPeriod);
		}

		private void SamplingTick(object state)
		{
			WyBusMeasuringDevice[] objDevices;
			lock (lstSampling) objDevices = lstSampling.ToArray();
			foreach (var dev in objDevices)
			{
				if (!dev.IsSampling) continue;
				List<WyBusValue> lstAngles = dev.GetSampledAngles();
				if (lstAngles.Count > 0)
					Raise(OnAngleReceived, this, dev, lstAngles[lstAngles.Count - 1]);
			}
		}

		public void StopSampling()
		{
			if (tmrSampling != null)
			{
				tmrSampling.Dispose();
				tmrSampling = null;
			}
			lock (lstSampling)
			{
				foreach (var dev in lstSampling)
					dev.StopSampling();
				if (lstSampling.Count > 0)
					objLog.Write(WyBusLogLevel.Info, "Sampling stopped");
				lstSampling.Clear();
			}
		}

		/// <summary>The licences that the bus devices hold: the stand-in bus holds none.</summary>
		public List<CWyBusLicense> GetLicenses()
		{
			objLog.Write(WyBusLogLevel.Info, "No licence device on the bus");
			return new List<CWyBusLicense>();
		}

		/// <summary>Text of the bus log.</summary>
		public string GetLog()
		{
			return objLog.Read();
		}

		/// <summary>Switches the trace (log level Trace) on or off.</summary>
		public void SetTrace(bool blnOn)
		{
			objLog.Level = blnOn ? WyBusLogLevel.Trace : WyBusLogLevel.Info;
			objLog.Write(WyBusLogLevel.Info, "Trace " + (blnOn ? "on" : "off"));
		}

		/// <summary>Writes the bus settings to the ini file; false when the bus has none.</summary>
		public bool createIniFile()
		{
			if (string.IsNullOrEmpty(strConfigFile))
				return false;
			try
			{
				Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(strConfigFile)));
				File.WriteAllText(strConfigFile, "[WyBus]" + Environment.NewLine +
					"Application=" + strApplicationName + Environment.NewLine +
					"LogFile=" + objLog.FileName + Environment.NewLine +
					"LogLevel=" + objLog.Level + Environment.NewLine);
				return true;
			}
			catch (IOException) { return false; }
			catch (UnauthorizedAccessException) { return false; }
		}

		/// <summary>Reads the bus settings (the log level) from the ini file.</summary>
		public bool loadIniFile()
		{
			if (string.IsNullOrEmpty(strConfigFile) || !File.Exists(strConfigFile))
				return false;
			foreach (string strLine in File.ReadAllLines(strConfigFile))
			{
				WyBusLogLevel enmLevel;
				if (strLine.StartsWith("LogLevel=") && Enum.TryParse(strLine.Substring(9).Trim(), out enmLevel))
					objLog.Level = enmLevel;
			}
			return true;
		}

		/// <summary>
		/// Raises an event on <see cref="EventDispatcher"/> and waits for it. A dispatcher that
		/// does not run it within a second (no message loop on its thread) is passed by from
		/// then on: the events are raised on the bus thread.
		/// </summary>
		private void Raise(Delegate objHandler, params object[] objArgs)
		{
			if (objHandler == null)
				return;
			Dispatcher objEventDispatcher = objDispatcher;
			if (objEventDispatcher == null || blnDispatcherIdle || objEventDispatcher.CheckAccess())
			{
				Invoke(objHandler, objArgs);
				return;
			}
			// whoever takes the event first (the dispatcher or the bus after the wait) raises it
			int intTaken = 0;
			var evtDone = new ManualResetEvent(false);
			objEventDispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
			{
				if (Interlocked.Exchange(ref intTaken, 1) == 0)
					Invoke(objHandler, objArgs);
				evtDone.Set();
			}));
			if (!evtDone.WaitOne(TimeSpan.FromSeconds(1)) && Interlocked.Exchange(ref intTaken, 1) == 0)
			{
				blnDispatcherIdle = true;
				objLog.Write(WyBusLogLevel.Warning, "Event dispatcher idle, events are raised on the bus thread");
				Invoke(objHandler, objArgs);
			}
		}

		// An error in a handler is logged; the bus goes on.
		private void Invoke(Delegate objHandler, object[] objArgs)
		{
			try
			{
				objHandler.DynamicInvoke(objArgs);
			}
			catch (System.Reflection.TargetInvocationException ex)
			{
				objLog.Write(WyBusLogLevel.Error, "Event handler failed: " + ex.InnerException.Message);
			}
		}
	}
}
