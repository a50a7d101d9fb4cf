/*
 * Keeps the measuring-device lists for one session and stores them in two XML files under the
 * common application-data folder. The known-devices file is kept across runs, while the
 * available-devices file is emptied whenever a manager is constructed. SearchDevices empties the
 * lists, adds fixed keyboard and idle pseudo-devices, reloads the known file and copies the known
 * URLs into Config.WyBus.Devices. It then runs SearchDevicesThread on the thread pool, which scans
 * the WyBus for inclinometers and asks the optical manager for lasers. Bus callbacks sort found
 * devices into the lists and files, and the scan-completed step marks missing known devices not
 * active before searchFinished raises SearchingDevicesCompleted. StartSampling and StopSampling
 * drive bus sampling, laser sampling and a polling thread, while angle events write CurrentAngle
 * and turn stale values into NaN.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Threading;
using System.Xml;
using Calsaria.Mts.Controls;
using Calsaria.Mts.Database;
using Calsaria.WyBus;

namespace Calsaria.Mts.Devices
{
    /// <summary>
    /// Verwaltet das Auffinden, Anzeigen und Wegschreiben von Messgeräten
    /// </summary>
    [Serializable]
    public class CMeasurementDeviceManager
    {
        private const string C_SAMPLE_ANGLE = "DisplayAngle";
        private const string C_SAMPLE_TEMPERATURE = "Temperature";

        /// <summary>
        /// Liste der gefundenen Messgeräte
        /// </summary>
        public List<CMeasurementDevice> MeasurementDevices
        {
            get
            {
                // Returns the live list rather than a copy. It starts each search with the 15
                // keyboard and idle pseudo-devices from SearchDevices, and devices found on the
                // bus or by the optical manager are appended after them.
                return objMeasurementDevices;
            }
        }

        public List<CMeasurementDevice> DisplayDevices
        {
            get
            {
                // Only OnWyBusDeviceFoundAlways fills this list, with inclinometers whose
                // IsDisplayDevice is set, and it adds each name once. SearchDevices does not clear
                // it.
                return objDisplayDevices;
            }
        }

        public List<CMeasurementDevice> SelectedDevices
        {
            // SelectDevices rebuilds this list and SearchDevices clears it. StartSampling picks
            // the inclinometers to sample from it, and ContinuousReadingThread polls every entry.
            get { return objSelectedDevices; }
        }

        /// <summary>
        /// Liste der bereits bekannten Messgeräte (auch nicht aktive Messgeräte werden dargestellt)
        /// </summary>
        public static List<CMeasurementDevice> KnownMeasurementDevices
        {
            // The backing list is static, so every manager instance reads and rewrites the same
            // known-device list. ReadMeasurementDevices clears it and refills it from the known
            // file.
            get { return objKnownMeasurementDevices; }
        }

        /// <summary>
        /// Liste der verfügbaren (noch nicht bekannten) Messgeräte
        /// </summary>
        public List<CMeasurementDevice> AvailableMeasurementDevices
        {
            // Holds devices found during a search whose name is not in the known list. WriteXml
            // and DeleteXmlNode move entries between this list and the known list.
            get { return objAvailableMeasurementDevices; }
        }

        /// <summary>
        /// Tastatur als Eingabemessgerät
        /// </summary>
        public CMeasurementDevice TerminalInputDevice
        {
            get
            {
                // Returns the first device of type TerminalInput in the device list, or null when
                // there is none, for example before the first SearchDevices call.
                return objMeasurementDevices.FirstOrDefault(md => md.MeasurementDeviceType == enmMeasurementDeviceType.TerminalInput);
            }
        }

        /// <summary>
        /// Speichert oder liest die aktuellen <see cref="enmDeviceManagerState"/>
        /// </summary>
        public enmDeviceManagerState State
        {
            get
            {
                return state;
            }
            set
            {
                // Assigning here only stores the value. SetDeviceManagerState is the path that
                // also raises DeviceManagerStateChanged.
                state = value;
            }
        }

        /// <summary>
        /// Liefert das <see cref="WyBus"/> - Objekt, das auf wichtige Eigenschaften und Methoden verweist
        /// </summary>
        public WyBus.WyBus WyBus
        {
            get
            {
                // Null when the WyBus constructor in initWyBus threw, because that exception is
                // only shown in a message box and construction then continues.
                return objWyBus;
            }
        }

        /// <summary>
        /// Liefert den aktuellen Messzustand
        /// </summary>
        public bool IsSampling
        {
            get
            {
                // StartSampling sets this flag and StopSampling clears it. Dispose reads it to
                // decide whether sampling has to be stopped first.
                return blnIsSampling;
            }
        }

        /// <summary>
        /// Sucht aktuell nach Messgeräten
        /// </summary>
        public bool IsSearchingDevices
        {
            get
            {
                // True while either half of a search runs. blnIsSearchingDevices covers the whole
                // SearchDevicesThread pass, and blnIsSearchingWyBusDevices covers the bus scan
                // until OnWyBusDeviceScanCompleted. SearchDevices returns early while this is
                // true, and WaitUntilSearchingDevicesFinished polls it.
                return blnIsSearchingDevices || blnIsSearchingWyBusDevices;
            }
        }

        public bool ZapperState
        {
            // Reads the public static field blnZapperState, which is shared by all instances.
            // ContinuousReadingThread passes that field to each device's UpdateValues.
            get { return blnZapperState; }
        }

        public bool HasZapperStateChanged
        {
            get { return blnHasZapperStateChanged; }
        }

        /// <summary>
        /// Loop condition of ContinuousReadingThread. StartContinuousReading sets it to true before
        /// it starts the thread, and StopContinuousReading sets it to false.
        /// </summary>
        public bool IsContinuousReading { get; set; }

        /// <summary>
        /// Das XML Dokument mit den Einstellungen der verschiedenen Messgeräte
        /// </summary>
        public XmlDocument Document
        {
            // Each XML method in this class replaces the backing field with a fresh XmlDocument,
            // so this returns the tree of the last file touched. It returns null after a
            // successful ReadMeasurementDevices.
            get { return doc; }
            set { doc = value; }
        }

        /// <summary>
        /// Gibt an ob nur bekannte Messgeräte gesucht werden
        /// </summary>
        public bool KnownDevicesOnly
        {
            // SearchDevices sets this from its argument. When it is true, SearchInclinometer only
            // adds the URLs listed in Config.WyBus.Devices and does not scan address ranges.
            get { return blnKnownDevicesOnly; }
        }

        /// <summary>
        /// Pfad+Name der Datei mit den bekannten Messgeräten
        /// </summary>
        public string KnownDevicesFileName
        {
            // CreateXmlFile sets this during construction to known_devices.xml in the Devices
            // folder. ReadMeasurementDevices and WriteXml compare file names against it to decide
            // which in-memory list to update.
            get { return strKnownDevicesFileName; }
        }

        #region "Bluethooth"
        /// <summary>
        /// Hardware, auf der Bluetooth-Schnittstellen durchsucht werden dürfen.
        /// </summary>
        public static List<string> AllowedBlueToothHardware
        {
            // AutoConfigSerialPorts compares each entry with
            // CMts.GetHardwareManufacturerAndModel(), and FTDI Bluetooth ports are only scanned
            // when that string is in the list. The list is static and mutable, so entries can be
            // added at run time.
            get { return lstAllowedBtHardware; }
        }

        private static List<string> lstAllowedBtHardware = new List<string> { "Microsoft Corporation;Surface Go" };

        /// <summary>
        /// Lock-Objekt für das Einlesen der Messwerte.
        /// </summary>
        public static object objReadSampledDataLock = new object();
        /// <summary>
        /// Liste der letzten Winkelwerte
        /// </summary>
        public static List<WyBusValue> objWyBusAngles = new List<WyBusValue>();

        /// <summary>
        /// Liste der letzten Temperaturwerte
        /// </summary>
        public static List<WyBusValue> objWyBusTemperatures = new List<WyBusValue>();
        #endregion

        /// <summary>
        /// Public static flag shared by all instances. ContinuousReadingThread passes it to
        /// UpdateValues of every selected device that is still waiting for a stable value.
        /// </summary>
        public static bool blnZapperState = false;
        /// <summary>
        /// Static lock shared by all manager instances. OnWyBusDeviceFoundAlways and
        /// OnWyBusDeviceScanCompleted both take it, so their updates to the lists and XML files do
        /// not interleave.
        /// </summary>
        private static readonly object obj = new object();

        // Das WyBus-Objekt
        private WyBus.WyBus objWyBus;
        // Gibt an ob sich der Zustand des Zappers geändert hat
        private bool blnHasZapperStateChanged;
        // Das XML Dokument mit den Einstellungen der verschiedenen Messgeräte
        private XmlDocument doc;
        /// <summary>
        /// Manages the laser and optical devices. SearchDevicesThread lists them, StartSampling and
        /// StopSampling start and stop them, and its events feed zapper changes and angles into
        /// this manager.
        /// </summary>
        private readonly COpticalDeviceManager objOpticalDevices = new COpticalDeviceManager();
        /// <summary>
        /// Its SerialPortsChanged event leads to OnSerialPortListChanged. SearchDevicesThread and
        /// StartSampling stop the watcher, and SearchDevicesThread and StopSampling start it again.
        /// </summary>
        private readonly CSerialPortEventWatcher objSerialPortWatcher = new CSerialPortEventWatcher();
        private readonly List<string> strPortNames = new List<string>();


        // Maximales Alter eines Winkels
        private TimeSpan tsMaxAllowedAngleAge = Config.Measuring.MaxAllowedAngleAge;
        // Liste der vorhandenen Messgeräte am Bus (inkl. Measuring Device)
        private List<CMeasurementDevice> objMeasurementDevices = new List<CMeasurementDevice>();
        // Liste der vorhandenen Messgeräte am Bus welche zu einem Display gehören
        private List<CMeasurementDevice> objDisplayDevices = new List<CMeasurementDevice>();

        // Liste der Messgeräte die aktuell am Bus angeschlossen sind und verwendet werden
        private List<CMeasurementDevice> objSelectedDevices = new List<CMeasurementDevice>();

        // Liste der bereits bekannten Messgeräte (auch nicht aktive Messgeräte werden dargestellt)
        private static List<CMeasurementDevice> objKnownMeasurementDevices = new List<CMeasurementDevice>();
        // Liste der verfügbaren (noch nicht bekannten) Messgeräte
        private List<CMeasurementDevice> objAvailableMeasurementDevices = new List<CMeasurementDevice>();

        // Gibt an ob aktuell nach Messgeräten gesucht wird
        private bool blnIsSearchingDevices = false;
        // Gibt an ob aktuell am WyBus nach Messgeräten gesucht wird
        private bool blnIsSearchingWyBusDevices = false;
        // Aktueller Zustand des MeasurementDeviceManagers
        private enmDeviceManagerState state = enmDeviceManagerState.Idle;
        // Ordner der Xml-Dateien mit den Messgeräten
        private string strMeasurementDevicesFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) +
                                                     @"\" + Application.CompanyName + @"\" + Application.ProductName + @"\Devices" + @"\";
        // Pfad+Name der Abfragefilterliste
        private string strKnownDevicesFileName = string.Empty;
        // Pfad+Name der Verfügbaren-Messgeräten-Liste
        private string strAvailableDevicesFileName = string.Empty;
        // Produktname
        private readonly string strProductName = Application.ProductName;
        // Unternehmensname
        private readonly string strCompanyName = Application.CompanyName;
        // Gibt an ob gerade ein Messung läuft
        private bool blnIsSampling = false;
        // Scanbereiche für die Suche nach Messgeräten
        private List<ScanRange> scanRanges = new List<ScanRange>();
        /// <summary>
        /// Can be used to connect only devices that are part of KnownDevices.xml
        /// </summary>
        private bool blnKnownDevicesOnly = false;

        /// <summary>
        /// Konstruktor mit den zu verwendenden seriellen Ports.
        /// </summary>
        /// <param name="strPortNames">Im Normalfall wird hier <see cref="Config.WyBus.SerialPorts"/> übergeben.</param>
        public CMeasurementDeviceManager(List<string> strPortNames)
        {
            CTrace.TraceStartMethod(new object[] { strPortNames });
            this.strPortNames = strPortNames;
            // initWyBus must run before any search or sampling call, because those all use
            // objWyBus. If the WyBus constructor throws, objWyBus stays null and the error is only
            // shown in a message box.
            this.initWyBus();
            // Empties the available-devices file on every construction. The known-devices file is
            // only created when it does not exist yet.
            CreateXmlFile();
            CTrace.TraceEndMethod();
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        public CMeasurementDeviceManager()
        {
            CTrace.TraceStartMethod();
            // Same steps as the other constructor, but the port list comes from
            // Config.WyBus.SerialPorts.
            strPortNames = Config.WyBus.SerialPorts;
            this.initWyBus();
            CreateXmlFile();
            CTrace.TraceEndMethod();
        }

        /// <summary>
        /// Initialisiert das WyBus Object inkl. Events
        /// </summary>
        public void initWyBus()
        {
            try
            {
                // The ini file lies under <CommonApplicationData>\<company>\<product>\config,
                // while the log goes to the log folder under CommonDocuments.
                var configFilePath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) +
                    @"\" + strCompanyName + @"\" + strProductName +
                    @"\config\wyBus.ini";
                var logFile = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments) +
                    @"\" + strCompanyName + @"\" + strProductName +
                    @"\log\wyBus.log";

                // The two branches differ only in the two log levels: Trace when
                // Config.WyBus.IsWybusTraceOn is set, Info otherwise. The remaining arguments,
                // including automatic port detection, are the same in both.
                if (Config.WyBus.IsWybusTraceOn)
                    objWyBus = new WyBus.WyBus(configFilePath, logFile, 512, 4, strProductName, WyBusLogLevel.Trace,
                        WyBusLogLevel.Trace, PortDetectionType.Auto);
                else
                    objWyBus = new WyBus.WyBus(configFilePath, logFile, 512, 4, strProductName, WyBusLogLevel.Info,
                        WyBusLogLevel.Info, PortDetectionType.Auto);

                // Every device the bus reports goes to OnWyBusDeviceFoundAlways, progress goes to
                // OnWyBusSearchProgressUpdate, key presses become zapper events, and angles go to
                // objWyBus_OnAngleReceived.
                objWyBus.OnDeviceFoundAlways += OnWyBusDeviceFoundAlways;
                objWyBus.OnProgressUpdate += OnWyBusSearchProgressUpdate;
                objWyBus.OnKeyPressed += OnWyBusKeyPressed;
                objWyBus.OnAngleReceived += objWyBus_OnAngleReceived;
                // Hands the WyBus object the Dispatcher of the thread that constructs this
                // manager.
                objWyBus.EventDispatcher = Dispatcher.CurrentDispatcher;

                // Optical zapper changes are forwarded as this manager's ZapperStateChanged event,
                // and new laser angles go to objOpticalDevices_NewAngleAvailable.
                objOpticalDevices.ZapperStateChanged += objOpticalDevices_ZapperStateChanged;
                objOpticalDevices.NewAngleAvailable += objOpticalDevices_NewAngleAvailable;

                objSerialPortWatcher.SerialPortsChanged += objSerialPortWatcher_SerialPortsChanged;
            }
            catch (Exception ex)
            {
                // Any failure is only shown to the user. The constructor still runs CreateXmlFile
                // afterwards, even when objWyBus is null.
                MessageBox.Show(ex.Message + " " + ex.Source);
            }
        }

        /// <summary>
        /// Set the scan ranges for the asynchronous device search. The configured ranges are deleted.
        /// Call the method before utilizing <see cref="SearchDevices"/>
        /// </summary>
        public void SetScanRanges(List<ScanRange> scanRanges)
        {
            // Replaces the list reference rather than copying it. SearchInclinometer builds
            // default ranges only when this list is empty, and OnWyBusDeviceScanCompleted clears
            // it in place. The ranges therefore apply to one search, and the caller's own list is
            // emptied as well.
            this.scanRanges = scanRanges;
        }

        /// <summary>
        /// Erstellt die Xml-Datei, falls noch keine vorhanden ist.
        /// </summary>
        private void CreateXmlFile()
        {
            try
            {
                CTrace.TraceStartMethod();
                // Both files live in <CommonApplicationData>\<company>\<product>\Devices\.
                strKnownDevicesFileName = strMeasurementDevicesFolder + "known_devices.xml";
                strAvailableDevicesFileName = strMeasurementDevicesFolder + "available_devices.xml";

                if (!System.IO.Directory.Exists(strMeasurementDevicesFolder))
                    System.IO.Directory.CreateDirectory(strMeasurementDevicesFolder);

                // The known-devices file is only created when missing, so stored devices survive a
                // restart.
                if (!System.IO.File.Exists(strKnownDevicesFileName))
                {
                    // erstellt die File bzw. überschreibt diese wenn die Datei schon vorhanden ist
                    System.IO.File.Create(strKnownDevicesFileName).Dispose();
                    WriteStartDocumentAndRoot(strKnownDevicesFileName);
                }

                // erstellt die File bzw. überschreibt diese wenn die Datei schon vorhanden ist
                System.IO.File.Create(strAvailableDevicesFileName).Dispose();
                // WriteStartDocumentAndRoot writes the declaration and an empty root named after
                // the product, so the truncated file can still be loaded by
                // ReadMeasurementDevices, WriteXml and DeleteXmlNode.
                WriteStartDocumentAndRoot(strAvailableDevicesFileName);
            }
            catch (Exception ex)
            {
                // Errors are only traced. If a file is then missing or unreadable,
                // ReadMeasurementDevices deletes and recreates it in its own error handler.
                ErrorEventArguments e = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(null, e);
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }

        /// <summary>
        /// Erstellt die Xml-Datei neu
        /// </summary>
        /// <param name="strFilename"><see cref="String"/> - Xml-Datei</param>
        public void WriteStartDocumentAndRoot(string strFilename)
        {
            try
            {
                CTrace.TraceStartMethod();
                // Replaces doc, so Document then points to this new tree.
                doc = new XmlDocument();
                XmlDeclaration xmldecl = doc.CreateXmlDeclaration("1.0", "utf-8", "yes");
                // The root element is named after Application.ProductName. Every lookup in this
                // class selects '<product>/measurement_device', so a file only matches while the
                // product name is the same.
                XmlElement root = doc.CreateElement(strProductName);
                // creation_date is written as local time with its UTC offset, and program_version
                // is taken from Application.ProductVersion.
                root.SetAttribute("creation_date", XmlConvert.ToString(DateTime.Now, XmlDateTimeSerializationMode.Local));
                root.SetAttribute("program_version", Application.ProductVersion);
                doc.AppendChild(xmldecl);
                doc.AppendChild(root);
                // Save overwrites the whole file, leaving only the declaration and the empty root.
                doc.Save(strFilename);
            }
            catch (Exception ex)
            {
                ErrorEventArguments e = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(null, e);
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }

        /// <summary>
        /// Fügt ein Messgerät der Xml-Datei hinzu
        /// Bestehende Knoten werden nicht überschrieben!
        /// </summary>
        /// <param name="strFilename"><see cref="String"/> - Xml-Datei</param>
        /// <param name="md">das Messgerät welches in die Xml-Datei geschrieben wird</param>
        public void WriteXml(string strFilename, CMeasurementDevice md)
        {
            try
            {
                CTrace.TraceStartMethod();
                // Loads the whole file, appends one measurement_device element and saves the file
                // again. It never looks for an existing node with the same name, so callers that
                // update an entry call DeleteXmlNode first to avoid duplicates.
                doc = new XmlDocument();
                doc.Load(strFilename);
                // The root is looked up by product name. If the root has another name this returns
                // null, the AppendChild below throws, and the error is only traced.
                XmlNode root = doc.SelectSingleNode(strProductName);

                XmlNode nodeMeasurementDevice = doc.CreateElement("measurement_device");
                XmlElement nameMD = doc.CreateElement("name");
                nameMD.InnerText = md != null ? md.Name : "";
                XmlElement serialnumberMD = doc.CreateElement("serial_number");
                serialnumberMD.InnerText = md != null ? md.SerialNumber : "";
                XmlElement wyBusAddressMD = doc.CreateElement("wybus_address");
                // Numbers and booleans are written with XmlConvert so that ReadXml can parse them
                // back with XmlConvert.ToByte and ToBoolean.
                wyBusAddressMD.InnerText = XmlConvert.ToString(md != null ? md.WyBusAddress : 0);
                XmlElement measuringDeviceTypeMD = doc.CreateElement("measurement_device_type");
                // The enum is stored as its numeric value. ReadXml reads it back with
                // XmlConvert.ToByte, so only values from 0 to 255 load again.
                measuringDeviceTypeMD.InnerText = XmlConvert.ToString(md != null ? Convert.ToInt64(md.MeasurementDeviceType) : 0);
                XmlElement deviceTypeNameMD = doc.CreateElement("device_type_name");
                deviceTypeNameMD.InnerText = md != null ? md.DeviceTypeName : "";
                XmlElement calsariaDeviceTypeMD = doc.CreateElement("calsaria_device_type");
                // Also stored as a number. ReadXml uses Enum.TryParse, which accepts numeric
                // strings and leaves the enum's default value when parsing fails.
                calsariaDeviceTypeMD.InnerText = XmlConvert.ToString(md != null ? Convert.ToInt64(md.CalsariaDeviceType) : 0);
                XmlElement axisMD = doc.CreateElement("axis");
                // Axis is cast to byte before writing, which matches the ToByte read in ReadXml.
                axisMD.InnerText = XmlConvert.ToString(md != null ? (byte)md.Axis : 0);
                XmlElement isMultiaxisDeviceMD = doc.CreateElement("is_multiaxis_device");
                isMultiaxisDeviceMD.InnerText = XmlConvert.ToString(md != null && md.IsMultiAxisDevice);
                // Looks up the live bus device with the same name. When one is found, its URL is
                // written to the file and also copied back into md, replacing whatever URL md
                // held.
                WyBusDevice device = objWyBus.AvailableDevices.Find(p => p.Name == md.Name);
                XmlElement urlMD = doc.CreateElement("URL");
                XmlElement parentURLMD = doc.CreateElement("ParentURL");
                try
                {
                    if (device != null)
                    {
                        urlMD.InnerText = device.URL;
                        md.URL = device.URL;
                        // ParentURL is only kept when the parent is a proxy device and is written
                        // empty otherwise. SearchDevices prefers a non-empty ParentURL over URL
                        // when it fills Config.WyBus.Devices.
                        if (device.ParentDevice != null && device.ParentDevice.IsProxyDevice)
                            parentURLMD.InnerText = device.ParentDevice.URL;
                        else
                            parentURLMD.InnerText = "";
                        md.ParentURL = parentURLMD.InnerText;
                    }
                    else if (md != null)
                    {
                        urlMD.InnerText = md.URL;
                        parentURLMD.InnerText = md.ParentURL;
                    }
                    else
                    {
                        urlMD.InnerText = "";
                        parentURLMD.InnerText = "";
                    }
                }
                catch (Exception urlException)
                {
                    // A failure while reading the URLs only blanks these two elements, and the
                    // rest of the node is still written.
                    urlMD.InnerText = "";
                    parentURLMD.InnerText = "";
                    ErrorEventArguments urlError = new ErrorEventArguments(MethodBase.GetCurrentMethod(), urlException);
                    CTrace.TraceException(null, urlError);
                }
                XmlElement deviceStates = doc.CreateElement("device_states");
                deviceStates.InnerText = md != null ? md.DeviceStates : "";
                XmlElement csvFilenameMD = doc.CreateElement("csv_filename");
                csvFilenameMD.InnerText = md != null ? md.CsvFilename : "";
                XmlElement csvFilePathMD = doc.CreateElement("csv_filepath");
                csvFilePathMD.InnerText = md != null ? md.CsvFilePath : "";
                XmlElement aliasMD = doc.CreateElement("alias");
                aliasMD.InnerText = md != null ? md.Alias : "";
                XmlElement interfaceURLMD = doc.CreateElement("interface_url");
                interfaceURLMD.InnerText = md != null ? md.InterfaceURL : "";
                
                // This child order is the file layout. ReadXml looks children up by element name,
                // so the order does not matter when reading.
                nodeMeasurementDevice.AppendChild(nameMD);
                nodeMeasurementDevice.AppendChild(serialnumberMD);
                nodeMeasurementDevice.AppendChild(wyBusAddressMD);
                nodeMeasurementDevice.AppendChild(measuringDeviceTypeMD);
                nodeMeasurementDevice.AppendChild(deviceTypeNameMD);
                nodeMeasurementDevice.AppendChild(calsariaDeviceTypeMD);
                nodeMeasurementDevice.AppendChild(axisMD);
                nodeMeasurementDevice.AppendChild(isMultiaxisDeviceMD);
                nodeMeasurementDevice.AppendChild(urlMD);
                nodeMeasurementDevice.AppendChild(parentURLMD);
                nodeMeasurementDevice.AppendChild(deviceStates);
                nodeMeasurementDevice.AppendChild(csvFilenameMD);
                nodeMeasurementDevice.AppendChild(csvFilePathMD);
                nodeMeasurementDevice.AppendChild(aliasMD);
                nodeMeasurementDevice.AppendChild(interfaceURLMD);
                root.AppendChild(nodeMeasurementDevice);
                doc.Save(strFilename);

                // After saving, the in-memory lists follow the file. Writing to the known file
                // moves md from available to known, and writing to the available file moves it the
                // other way. Any other file name only changes that file.
                if (strFilename == strKnownDevicesFileName)
                {
                    if (!objKnownMeasurementDevices.Contains(md))
                        objKnownMeasurementDevices.Add(md);
                    objAvailableMeasurementDevices.Remove(md);
                }
                else if (strFilename == strAvailableDevicesFileName)
                {
                    if (!objAvailableMeasurementDevices.Contains(md))
                        objAvailableMeasurementDevices.Add(md);
                    objKnownMeasurementDevices.Remove(md);
                }
            }
            catch (Exception ex)
            {
                ErrorEventArguments e = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(null, e);
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }

        /// <summary>
        /// Entfernt den Knoten des Messgerätes aus der Xml-Datei
        /// </summary>
        /// <param name="strFilename"></param>
        /// <param name="md"></param>
        public void DeleteXmlNode(string strFilename, CMeasurementDevice md)
        {
            try
            {
                CTrace.TraceStartMethod();
                // Removes every measurement_device node whose name text equals md.Name, so
                // duplicate entries with the same name are removed too.
                doc = new XmlDocument();
                doc.Load(strFilename);

                XmlNodeList measurementDevices = doc.SelectNodes(strProductName + "/measurement_device");
                for (int i = 0; i < measurementDevices.Count; i++)
                {
                    XmlNode node = measurementDevices[i];
                    // A node without a name element throws here, which stops the deletion before
                    // anything is saved; the error is only traced.
                    string name = node["name"].InnerText;
                    if (md.Name == name)
                        node.ParentNode.RemoveChild(node);
                }

                doc.Save(strFilename);
                // The device is taken out of the known list whichever file was edited.
                objKnownMeasurementDevices.Remove(md);

                // Only a device removed from the known file while marked active goes back to the
                // available list. The check compares DeviceStates with translated text, so it
                // depends on the language that was active when the state was set.
                if (md.DeviceStates == Translation.txt_active && strFilename == strKnownDevicesFileName)
                    if (!objAvailableMeasurementDevices.Contains(md))
                        objAvailableMeasurementDevices.Add(md);
            }
            catch (Exception ex)
            {
                ErrorEventArguments e = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(null, e);
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }

        /// <summary>
        /// Existierenden Knoten in <see cref="List"/> von <see cref="CMeasurementDevice"/> laden.
        /// </summary>
        /// <param name="xn">der <see cref="XmlNode"/> welchen das gesuchte <see cref="CMeasurementDevice"/> besitzt</param>
        /// <param name="objDeviceManager">der aktuell verwendete <see cref="CMeasurementDeviceManager"/></param>
        /// <returns></returns>
        public CMeasurementDevice ReadXml(XmlNode xn, CMeasurementDeviceManager objDeviceManager)
        {
            try
            {
                CTrace.TraceStartMethod();
                // The type is read first to choose the subclass. A type that none of the cases
                // handle keeps the plain CMeasurementDevice created just below.
                enmMeasurementDeviceType measDeviceType = (enmMeasurementDeviceType)XmlConvert.ToByte(xn["measurement_device_type"].FirstChild.Value);
                CMeasurementDevice md = new CMeasurementDevice();
                switch (measDeviceType)
                {
                    case enmMeasurementDeviceType.Inclinometer:
                        md = new CInclinometer();
                        break;
                    case enmMeasurementDeviceType.Laser:
                        md = new CLaser();
                        break;
                    case enmMeasurementDeviceType.TerminalInput:
                        // Keyboard and idle devices need the manager in their constructor, which
                        // is why the manager is passed in as a parameter.
                        md = new CTerminalInput(objDeviceManager);
                        break;
                    case enmMeasurementDeviceType.Idle:
                        md = new CIdle(objDeviceManager);
                        break;
                    default:
                        break;
                }
                // Empty name or serial text becomes an empty string. A missing name or
                // serial_number element throws instead, and the method then returns null.
                md.Name = xn["name"].FirstChild != null ? md.Name = xn["name"].FirstChild.Value : "";
                md.SerialNumber = xn["serial_number"].FirstChild != null ? md.SerialNumber = xn["serial_number"].FirstChild.Value : "";
                // wybus_address and the later elements from device_states onwards are checked for
                // presence, so nodes without them still load. An empty address becomes 0.
                if (xn["wybus_address"] != null)
                    md.WyBusAddress = xn["wybus_address"].FirstChild == null ? 0 : Convert.ToInt32(xn["wybus_address"].FirstChild.Value);
                // Assigned again from the node, so the stored type wins over anything the subclass
                // constructor set.
                md.MeasurementDeviceType = (enmMeasurementDeviceType)XmlConvert.ToByte(xn["measurement_device_type"].FirstChild.Value);
                // device_type_name, calsaria_device_type, axis and is_multiaxis_device must
                // contain text. An empty one throws on FirstChild.Value, and that node is skipped.
                md.DeviceTypeName = xn["device_type_name"].FirstChild.Value;
                enmCalsariaDeviceType calsariaDeviceType;
                Enum.TryParse(xn["calsaria_device_type"].FirstChild.Value, out calsariaDeviceType);
                md.CalsariaDeviceType = calsariaDeviceType;
                md.Axis = (enmDeviceAxis)XmlConvert.ToByte(xn["axis"].FirstChild.Value);
                md.IsMultiAxisDevice = XmlConvert.ToBoolean(xn["is_multiaxis_device"].FirstChild.Value);
                // The URL and ParentURL elements must exist, but they may be empty.
                md.URL = xn["URL"].FirstChild != null ? xn["URL"].FirstChild.Value : "";
                md.ParentURL = xn["ParentURL"].FirstChild != null ? xn["ParentURL"].FirstChild.Value : "";
                // A missing or empty device_states becomes the not-active text. SearchDevices
                // later overwrites the state of every known device anyway.
                if (xn["device_states"] != null)
                    md.DeviceStates = xn["device_states"].FirstChild == null ? Translation.txt_not_active : xn["device_states"].FirstChild.Value;
                else
                    md.DeviceStates = Translation.txt_not_active;
                // The defaults are Measurement.csv as file name and
                // <CommonDocuments>\<company>\<product> as folder.
                if (xn["csv_filename"] != null)
                    md.CsvFilename = xn["csv_filename"].FirstChild == null ? "Measurement.csv" : xn["csv_filename"].FirstChild.Value;
                else
                    md.CsvFilename = "Measurement.csv";
                if (xn["csv_filepath"] != null)
                    md.CsvFilePath = xn["csv_filepath"].FirstChild == null ?
                        Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments) + @"\" + strCompanyName + @"\" + strProductName : xn["csv_filepath"].FirstChild.Value;
                else
                    md.CsvFilePath = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments) + @"\" + strCompanyName + @"\" + strProductName;
                if (xn["alias"] != null)
                    md.Alias = xn["alias"].FirstChild == null ? "" : xn["alias"].FirstChild.Value;
                else
                    md.Alias = "";
                if (xn["interface_url"] != null)
                    md.InterfaceURL = xn["interface_url"].FirstChild == null ? "" : xn["interface_url"].FirstChild.Value;
                else
                    md.InterfaceURL = "";
                // A null return is skipped by ReadMeasurementDevices, so one unreadable node does
                // not send the whole file into the reset path.
                return md;
            }
            catch (Exception ex)
            {
                ErrorEventArguments e = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(null, e);
                return null;
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }

        /// <summary>
        /// Liest die Xml-Datei in die <see cref="List"/> von <see cref="CMeasurementDevice"/>
        /// </summary>
        /// <param name="strFilename">der Pfad+Name der Xml-Datei</param>
        /// <returns></returns>
        public int ReadMeasurementDevices(string strFilename)
        {
            int count;
            try
            {
                CTrace.TraceStartMethod();
                doc = new XmlDocument();
                doc.Load(strFilename);

                // Only the list that matches the file name is cleared and refilled. Any other file
                // name is parsed, but its devices are not kept.
                if (strFilename == strKnownDevicesFileName)
                    objKnownMeasurementDevices.Clear();
                else if (strFilename == strAvailableDevicesFileName)
                    objAvailableMeasurementDevices.Clear();

                XmlNodeList measurementDevices = doc.SelectNodes(strProductName + "/measurement_device");
                count = measurementDevices.Count;
                CTrace.TraceInformation(count + @"nodes in " + strFilename);

                foreach (XmlNode dev in measurementDevices)
                {
                    CMeasurementDevice md = ReadXml(dev, this);
                    if (md == null) continue;

                    if (strFilename == strKnownDevicesFileName)
                        objKnownMeasurementDevices.Add(md);
                    else if (strFilename == strAvailableDevicesFileName)
                        objAvailableMeasurementDevices.Add(md);
                }
                // Images are set for both lists, not only for the list that was just read.
                foreach (var md in objKnownMeasurementDevices)
                    SetDeviceImages(md);

                foreach (var md in objAvailableMeasurementDevices)
                    SetDeviceImages(md);

                // Clears doc, so Document returns null after a successful read.
                doc = null;
                // The return value is always the known-list count, even when the available file
                // was read. For example, reading an available file with 3 nodes while 5 known
                // devices are loaded returns 5.
                count = KnownMeasurementDevices.Count();
            }
            catch (Exception ex)
            {
                ErrorEventArguments e = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(null, e);
                // Any read or parse failure of the file deletes it and recreates it with an empty
                // root, so an unreadable file loses every stored device in that file.
                System.IO.File.Delete(strFilename);
                System.IO.File.Create(strFilename).Dispose();
                WriteStartDocumentAndRoot(strFilename);
                // Returns 0 in this case. The matching in-memory list was cleared only if Load
                // succeeded before the failure.
                count = 0;
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
            return count;
        }

        /// <summary>
        /// Sets the device images for the <see cref="CMeasurementDevice"/>
        /// </summary>
        /// <param name="md">The concerning <see cref="CMeasurementDevice"/></param>
        private void SetDeviceImages(CMeasurementDevice md)
        {
            // Keyboard and idle devices get their image from MeasurementDeviceType. All other
            // devices get it from CalsariaDeviceType, and types that are not listed get the
            // unknown-sensor image.
            if (md.MeasurementDeviceType == enmMeasurementDeviceType.TerminalInput)
                md.DeviceImage = Properties.Resources.img_keyboard;
            else if (md.MeasurementDeviceType == enmMeasurementDeviceType.Idle)
                md.DeviceImage = Properties.Resources.img_cancel_32;
            else
                switch (md.CalsariaDeviceType)
                {
                    case enmCalsariaDeviceType.Elcomat:
                        md.DeviceImage = Properties.Resources.img_autocolimator_80x46;
                        break;
                    case enmCalsariaDeviceType.Zerotronic3:
                    case enmCalsariaDeviceType.ZerotronicC:
                        md.DeviceImage = Properties.Resources.img_sensor_zerotronic;
                        break;
                    case enmCalsariaDeviceType.MinilevelNt:
                        md.DeviceImage = Properties.Resources.img_sensor_minilevel_nt;
                        break;
                    case enmCalsariaDeviceType.Levemeter2000:
                        md.DeviceImage = Properties.Resources.img_levelmeter_2000;
                        break;
                    case enmCalsariaDeviceType.ClinotronicPlus:
                        md.DeviceImage = Properties.Resources.img_sensor_clinotronic;
                        break;
                    case enmCalsariaDeviceType.MultiTc:
                        md.DeviceImage = Properties.Resources.img_multi_tc;
                        break;
                    case enmCalsariaDeviceType.Zeromatic21:
                        md.DeviceImage = Properties.Resources.img_sensor_zeromatic_21;
                        break;
                    case enmCalsariaDeviceType.Zeromatic22:
                        md.DeviceImage = Properties.Resources.img_sensor_zeromatic_22;
                        break;
                    case enmCalsariaDeviceType.BlueClino:
                        md.DeviceImage = Properties.Resources.img_sensor_blue_clino_hp;
                        break;
                    case enmCalsariaDeviceType.BlueLevel:
                    case enmCalsariaDeviceType.BlueLevel_II:
                        md.DeviceImage = Properties.Resources.img_blue_level;
                        break;
                    case enmCalsariaDeviceType.BlueTc:
                        md.DeviceImage = Properties.Resources.img_BlueTC;
                        break;
                    case enmCalsariaDeviceType.BlueMeter:
                        md.DeviceImage = Properties.Resources.img_bluemeter;
                        break;
                    case enmCalsariaDeviceType.BlueMeterSigma:
                        md.DeviceImage = Properties.Resources.img_bluemeter_sigma;
                        break;
                    case enmCalsariaDeviceType.NivelSwissD:
                        md.DeviceImage = Properties.Resources.img_nivelswiss_d;
                        break;
                    case enmCalsariaDeviceType.Cubetronic:
                        // Cubetronic gets no image at all, unlike unlisted types, which get the
                        // unknown-sensor picture, so DeviceImage can be null.
                        md.DeviceImage = null;
                        break;
                    case enmCalsariaDeviceType.MIROLL:
                    case enmCalsariaDeviceType.OPTODIST_MIROLL:
                        md.DeviceImage = Properties.Resources.img_device_laser;
                        break;
                    case enmCalsariaDeviceType.CalsariaClino3D:
                        md.DeviceImage = Properties.Resources.img_calsaria_level_3D;
                        break;
                    case enmCalsariaDeviceType.BlueLevel2D:
                        md.DeviceImage = Properties.Resources.img_sensor_bluelevel_2D;
                        break;
                    case enmCalsariaDeviceType.ClinotronicS:
                        md.DeviceImage = Properties.Resources.img_Clinotronic_S_Front;
                        break;
                    case enmCalsariaDeviceType.Clino2000:
                        md.DeviceImage = Properties.Resources.img_sensor_blueclino;
                        break;
                    case enmCalsariaDeviceType.calsariaLEVEL:
                        md.DeviceImage = Properties.Resources.calsariaLEVEL;
                        break;
                    case enmCalsariaDeviceType.LevelmaticC:
                        md.DeviceImage = Properties.Resources.img_sensor_unknown;
                        break;
                    case enmCalsariaDeviceType.calsariaCLINO:
                        md.DeviceImage = Properties.Resources.calsariaCLINO;
                        break;
                    case enmCalsariaDeviceType.calsariaLEVELFrame:
                        md.DeviceImage = Properties.Resources.calsariaLEVEL_FRAME;
                        break;
                    case enmCalsariaDeviceType.calsariaCLINOFrame:
                        md.DeviceImage = Properties.Resources.calsariaCLINO_FRAME_1;
                        break;
                    case enmCalsariaDeviceType.calsariaCONNECT:
                        md.DeviceImage = Properties.Resources.img_sensor_unknown;
                        break;
                    default:
                        md.DeviceImage = Properties.Resources.img_sensor_unknown;
                        break;
                }
        }

        /// <summary>
        /// Konfiguriert die seriellen Ports automatisch.
        /// </summary>
        public void AutoConfigSerialPorts(Form objParent)
        {
            CTrace.TraceStartMethod();
            try
            {
                // Shows a non-modal info box while the blocking scan below runs.
                var info = new FInfo(Translation.msg_configuring_serial_ports + "\n\n" + Translation.msg_this_process_can_take_several_minutes);
                if (objParent != null)
                {
                    info.Show(objParent);
                    // The location is set after Show and centred with integer division. For
                    // example, a parent at Left 100 that is 800 wide and a box 300 wide give 100 +
                    // (800 - 300) / 2 = 350.
                    info.Location = new Point(objParent.Left + (objParent.Width - info.Width) / 2, objParent.Top + (objParent.Height - info.Height) / 2);
                }
                else info.Show();
                var hw = CMts.GetHardwareManufacturerAndModel();
                var scans = new List<ScanRange>();

                // Only interfaces flagged IsCalsariaPort are scanned.
                foreach (var i in objWyBus.AvailableInterfaces)
                {
                    if (!i.IsCalsariaPort) continue;

                    // && binds tighter than ||, so the test reads as "an FTDI_BT port on allowed
                    // hardware, or any other port type". Bluetooth ports are therefore skipped
                    // unless the hardware string is in AllowedBlueToothHardware.
                    if (i.PortType == WyBusSerialPortType.FTDI_BT && AllowedBlueToothHardware.Contains(hw) ||
                        i.PortType != WyBusSerialPortType.FTDI_BT)
                    {
                        // Each port gets two ranges: addresses 1 to 40 with the LEVEMETER_2000
                        // protocol, and 100 to 140 with FIVE_BYTE_SYNC.
                        scans.Add(new ScanRange(1, 40, WyBusProtocolType.LEVEMETER_2000, new [] { i.URL }));
                        scans.Add(new ScanRange(100, 140, WyBusProtocolType.FIVE_BYTE_SYNC, new [] { i.URL }));
                    }
                }

                // Starts the scan asynchronously, then waits on the returned handle in 10 ms
                // steps, so the calling thread stays blocked until the scan ends.
                var handle = objWyBus.ListDevicesAsync(null, scans.ToArray());
                while (!handle.WaitOne(10, true)) ;

                // Every port that has at least one measuring device becomes a configured serial
                // port. Distinct merges duplicates, so three devices on one port yield one entry,
                // and the result replaces Config.WyBus.SerialPorts and is saved.
                var urls = objWyBus
                    .AvailableMeasuringDevices
                    .ConvertAll(dev => dev.Interface.URL);
                Config.WyBus.SerialPorts = urls.Distinct().ToList();
                Config.Save();

                info.Close();
                info.Dispose();
                info = null;
            }
            catch (Exception ex)
            {
                var e = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, e);
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }

        /// <summary>
        /// Unterbricht die aktuelle Suche nach Messgeräten
        /// </summary>
        public void CancelSearchDevices()
        {
            // Does nothing when neither search flag is set.
            if (!blnIsSearchingDevices && !blnIsSearchingWyBusDevices) return;
            try
            {
                CTrace.TraceStartMethod();
                CTrace.TraceInformation("WyBus Device Scan Cancel!");
                // The flags are cleared before objWyBus.Cancel so that the known-devices loop in
                // SearchInclinometer stops at its next check.
                blnIsSearchingDevices = false;
                blnIsSearchingWyBusDevices = false;
                objWyBus.Cancel();
                CTrace.TraceInformation("WyBus Cancel Succeeded!");
                // Unlike Cancel, this also sets and announces the CancelingSearchDevices state. It
                // does not switch back to Idle itself.
                state = enmDeviceManagerState.CancelingSearchDevices;
                if (DeviceManagerStateChanged != null)
                    DeviceManagerStateChanged(this, state);
            }
            catch (Exception ex)
            {
                CTrace.TraceWarning("WyBus Device Scan Cancel failed! Error:" + ex.Message);
                ErrorEventArguments e = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, e);
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }

        /// <summary>
        /// Unterbricht den Messvorgang. Ist für die Aktion Connect/Disconnect gedacht.
        /// </summary>
        public void Cancel()
        {
            try
            {
                CTrace.TraceStartMethod();
                CTrace.TraceInformation("WyBus Cancel!");
                // Same steps as CancelSearchDevices, but without the early return and without
                // changing or announcing the state.
                blnIsSearchingDevices = false;
                blnIsSearchingWyBusDevices = false;
                objWyBus.Cancel();
                CTrace.TraceInformation("WyBus Cancel Succeeded!");
            }
            catch (Exception ex)
            {
                CTrace.TraceWarning("WyBus Cancel failed! Error:" + ex.Message);
                ErrorEventArguments e = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, e);
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }

        /// <summary>
        /// Startet die Suche nach angeschlossenen Messgeräten
        /// </summary>
        public async void SearchDevices(bool knownDevicesOnly)
        {
            // Prevents overlapping searches. Because the method is async void, callers get no task
            // to wait on, and exceptions only reach the catch below.
            if (IsSearchingDevices) return;
            try
            {
                CTrace.TraceStartMethod();
                // The state is announced and both flags are set before any work, so
                // IsSearchingDevices stays true for the whole run.
                blnKnownDevicesOnly = knownDevicesOnly;
                SetDeviceManagerState(enmDeviceManagerState.SearchingDevices);
                blnIsSearchingDevices = true;
                blnIsSearchingWyBusDevices = true;

                #region Entferne alle verfügbaren Messgeräte
                // Disposes and clears the device, available and known lists, plus the selection.
                // The known list is static and shared by all managers. Display devices are left
                // alone.
                foreach (CMeasurementDevice matchingMeasDev in objMeasurementDevices)
                {
                    matchingMeasDev.Dispose();
                }
                objMeasurementDevices.Clear();
                foreach (CMeasurementDevice matchingMeasDev in objAvailableMeasurementDevices)
                {
                    matchingMeasDev.Dispose();
                }
                objAvailableMeasurementDevices.Clear();
                foreach (CMeasurementDevice knownMeasDevice in objKnownMeasurementDevices)
                {
                    knownMeasDevice.Dispose();
                }
                objKnownMeasurementDevices.Clear();
                objSelectedDevices.Clear();
                #endregion

                #region alle Devices die in der Available_Devices.xml sind, aus dieser Liste entfernen
                // Reads each device from the available file and deletes it again by name.
                // DeleteXmlNode reloads and saves the file once per device, so a file with n nodes
                // is rewritten n times.
                doc = new XmlDocument();
                doc.Load(strAvailableDevicesFileName);

                XmlNodeList measurementDevices = doc.SelectNodes(strProductName + "/measurement_device");
                foreach (XmlNode dev in measurementDevices)
                {
                    CMeasurementDevice md = ReadXml(dev, this);
                    DeleteXmlNode(strAvailableDevicesFileName, md);
                }
                #endregion

                #region Setup Terminal and Idle Devices
                // Fixed keyboard pseudo-devices: a master and two followers on X, one device each
                // for Y, Z, D and Laser, and a REF copy of each of these except Laser. Name equals
                // SerialNumber, so lookups by name find them.
                CTerminalInput objInputDeviceXAxisMaster = new CTerminalInput(this, enmDeviceAxis.X)
                { SerialNumber = "X", Name = "X" };
                CTerminalInput objInputDeviceXAxisFollower1 = new CTerminalInput(this, enmDeviceAxis.X)
                { SerialNumber = "X F1", Name = "X F1" };
                CTerminalInput objInputDeviceXAxisFollower2 = new CTerminalInput(this, enmDeviceAxis.X)
                { SerialNumber = "X F2", Name = "X F2" };
                CTerminalInput objInputDeviceYAxisMaster = new CTerminalInput(this, enmDeviceAxis.Y)
                { SerialNumber = "Y", Name = "Y" };
                CTerminalInput objInputDeviceZAxisMaster = new CTerminalInput(this, enmDeviceAxis.Z)
                { SerialNumber = "Z", Name = "Z" };
                CTerminalInput objInputDeviceDAxisMaster = new CTerminalInput(this, enmDeviceAxis.D)
                { SerialNumber = "D", Name = "D" };
                CTerminalInput objInputDeviceLaser = new CTerminalInput(this, enmDeviceAxis.Laser)
                { SerialNumber = "Laser", Name = "Laser" };
                CTerminalInput objInputDeviceXAxisMasterRef = new CTerminalInput(this, enmDeviceAxis.X)
                { SerialNumber = "REF X", Name = "REF X" };
                CTerminalInput objInputDeviceXAxisFollower1Ref = new CTerminalInput(this, enmDeviceAxis.X)
                { SerialNumber = "REF X F1", Name = "REF X F1" };
                CTerminalInput objInputDeviceXAxisFollower2Ref = new CTerminalInput(this, enmDeviceAxis.X)
                { SerialNumber = "REF X F2", Name = "REF X F2" };
                CTerminalInput objInputDeviceYAxisMasterRef = new CTerminalInput(this, enmDeviceAxis.Y)
                { SerialNumber = "REF Y", Name = "REF Y" };
                CTerminalInput objInputDeviceZAxisMasterRef = new CTerminalInput(this, enmDeviceAxis.Z)
                { SerialNumber = "REF Z", Name = "REF Z" };
                CTerminalInput objInputDeviceDAxisMasterRef = new CTerminalInput(this, enmDeviceAxis.D)
                { SerialNumber = "REF D", Name = "REF D" };
                // Both idle devices share the same translated name, so a lookup by name such as
                // GetMeasurementDevice returns the X one, which is added first.
                CIdle objIdleDeviceXAxis = new CIdle(this, enmDeviceAxis.X)
                { SerialNumber = Translation.txt_idle, Name = Translation.txt_idle };
                CIdle objIdleDeviceYAxis = new CIdle(this, enmDeviceAxis.Y)
                { SerialNumber = Translation.txt_idle, Name = Translation.txt_idle };

                // These 15 entries start objMeasurementDevices. Devices found during the search
                // are appended after them.
                objMeasurementDevices.Add(objInputDeviceXAxisMaster);
                objMeasurementDevices.Add(objInputDeviceXAxisFollower1);
                objMeasurementDevices.Add(objInputDeviceXAxisFollower2);
                objMeasurementDevices.Add(objInputDeviceYAxisMaster);
                objMeasurementDevices.Add(objInputDeviceZAxisMaster);
                objMeasurementDevices.Add(objInputDeviceDAxisMaster);
                objMeasurementDevices.Add(objInputDeviceLaser);
                objMeasurementDevices.Add(objInputDeviceXAxisMasterRef);
                objMeasurementDevices.Add(objInputDeviceXAxisFollower1Ref);
                objMeasurementDevices.Add(objInputDeviceXAxisFollower2Ref);
                objMeasurementDevices.Add(objInputDeviceYAxisMasterRef);
                objMeasurementDevices.Add(objInputDeviceZAxisMasterRef);
                objMeasurementDevices.Add(objInputDeviceDAxisMasterRef);
                objMeasurementDevices.Add(objIdleDeviceXAxis);
                objMeasurementDevices.Add(objIdleDeviceYAxis);
                #endregion

                // Reloads the known devices from the file, then also adds the pseudo-devices to
                // the known list in memory. They are not written to the file here.
                ReadMeasurementDevices(strKnownDevicesFileName);
                objKnownMeasurementDevices.AddRange(objMeasurementDevices);
                // Every known device starts as not active, except keyboard and idle ones. The
                // found-device handler and SearchDevicesThread set found devices back to active.
                foreach (var md in objKnownMeasurementDevices)
                {
                    if (md.MeasurementDeviceType == enmMeasurementDeviceType.TerminalInput ||
                        md.MeasurementDeviceType == enmMeasurementDeviceType.Idle)
                        md.DeviceStates = Translation.txt_active;
                    else md.DeviceStates = Translation.txt_not_active;
                }
                // Rebuilds Config.WyBus.Devices from the known hardware devices, using the proxy
                // ParentURL when set and the device URL otherwise, without duplicates. Two devices
                // behind the same proxy add one entry. A known-only search adds exactly these
                // URLs.
                Config.WyBus.Devices.Clear();
                foreach (var knownDevice in
                    objKnownMeasurementDevices.Where(p =>
                        p.MeasurementDeviceType != enmMeasurementDeviceType.Idle &
                        p.MeasurementDeviceType != enmMeasurementDeviceType.TerminalInput).ToList())

                {
                    if (knownDevice.ParentURL != "")
                    {
                        if (!Config.WyBus.Devices.Contains(knownDevice.ParentURL))
                            Config.WyBus.Devices.Add(knownDevice.ParentURL);
                    }
                    else if (knownDevice.URL != "")
                    {
                        if (!Config.WyBus.Devices.Contains(knownDevice.URL))
                            Config.WyBus.Devices.Add(knownDevice.URL);
                    }
                }
                Config.Save();
                // The scan runs on a thread-pool thread. Nothing follows the await, so the end of
                // the search is signalled through searchFinished and SearchingDevicesCompleted,
                // not through this method.
                await Task.Run(() =>
                {
                    SearchDevicesThread(knownDevicesOnly);
                });
            }
            catch (Exception ex)
            {
                // Resets both flags and returns to Idle, so a new search can start after a failure
                // in the preparation steps.
                CTrace.TraceWarning("Search devices failed! Error:" + ex.Message);
                blnIsSearchingDevices = false;
                blnIsSearchingWyBusDevices = false;
                SetDeviceManagerState(enmDeviceManagerState.Idle);
                ErrorEventArguments e = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, e);
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }

        /// <summary>
        /// Signal end of devices search.
        /// </summary>
        public void searchFinished()
        {
            // Returns early while either flag is set. SearchInclinometer finishes the bus half
            // synchronously first, so in SearchDevicesThread the call after the optical pass is
            // the one that raises the event.
            if (blnIsSearchingDevices || blnIsSearchingWyBusDevices) return;

            if (SearchingDevicesCompleted != null)
                SearchingDevicesCompleted(this, objMeasurementDevices);
            SetDeviceManagerState(enmDeviceManagerState.Idle);
            blnIsSearchingWyBusDevices = false;
        }

        /// <summary>
        /// Searches for Measurement Devices
        /// </summary>
        private void SearchDevicesThread(object knownDevicesOnly)
        {
            try
            {
                CTrace.TraceStartMethod();
                // Stops the port watcher so that port changes cannot remove devices during the
                // search. The watcher is started again at the end of the try block.
                objSerialPortWatcher.Stop();

                #region Suchen von Inclinometern
                // The argument arrives as object and is unboxed here; anything other than a bool
                // throws InvalidCastException.
                SearchInclinometer((bool)knownDevicesOnly);
                #endregion

                #region Suchen von Laser-Controllern
                // Optical devices are appended to the device list whether they are known or not.
                // Each is then marked new: unknown names go to the available list, and known ones
                // only switch the matching known entry to active.
                var opticalDevices = objOpticalDevices.ListDevices(this);
                objMeasurementDevices.AddRange(opticalDevices);
                foreach (var OpticalDevice in opticalDevices)
                {
                    OpticalDevice.DeviceStates = Translation.txt_new;
                    // An empty name is replaced by SerialNumberWithAxis before the lookup, so
                    // stored lasers are matched by that name.
                    if (OpticalDevice.Name == String.Empty) OpticalDevice.Name = OpticalDevice.SerialNumberWithAxis;
                    var match = objKnownMeasurementDevices.Find(p => p.Name == OpticalDevice.Name);
                    if (match == null) objAvailableMeasurementDevices.Add(OpticalDevice);
                    else
                    {
                        match.DeviceStates = Translation.txt_active;
                    }
                }
                #endregion

                // Marks this half as done. Once SearchInclinometer has reached
                // OnWyBusDeviceScanCompleted, the bus flag is already false, so this call raises
                // the completion event.
                blnIsSearchingDevices = false;
                if (!blnIsSearchingWyBusDevices)
                    searchFinished();
                
                objSerialPortWatcher.Start();
            }
            catch (System.Threading.ThreadAbortException ab)
            {
                CTrace.TraceInformation(ab.Message);
            }
            catch (Exception ex)
            {
                ErrorEventArguments e = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, e);
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }

        /// <summary>
        /// Erstellt das InputDevice - design now from <see cref="Config.WyBus.InterfaceDevices"/>,
        /// <see cref="CMeasurementDevice.IsDisplayDevice"/> und <see cref="Config.WyBus.InterfaceFreeDevices"/>
        /// </summary>
        /// <param name="device">Either a <see cref="WyBusMeasuringDevice"/> or a single <see cref="WyBusDevice"/></param>
        /// <returns></returns>
        private List<CInclinometer> newInclinometer(WyBusDevice device)
        {
            // Messgerät mit Messgerätbase
            if (device.IsMeasuringDevice)
            {
                // Returns an empty list for devices that are not measuring devices or that match
                // none of the three rules below.
                var inc = new CInclinometer(device, this);
                // enthält das gefundene Device den CalsariaDeviceType
                // dann ist es ein InputDevice
                if (Config.WyBus.InterfaceDevices.Contains(inc.CalsariaDeviceType))
                {
                    // For interface device types, the result holds the device itself plus every
                    // available measuring device with the same serial number, compared
                    // case-insensitively.
                    var result = new List<CInclinometer>();
                    result.Add(inc);
                    foreach (WyBusMeasuringDevice matchingDevice in objWyBus.AvailableMeasuringDevices)
                    {
                        if (matchingDevice.SerialNumber.ToLower() == inc.SerialNumber.ToLower()) // Found one of three axis
                        {
                            var incMatch = new CInclinometer(matchingDevice, this);
                            result.Add(incMatch);
                        }
                    }
                    return result;
                }
                else if (device.IsDisplayDevice)
                {
                    // Display devices and interface-free types are returned on their own.
                    return new List<CInclinometer> { inc };
                }
                else if (Config.WyBus.InterfaceFreeDevices.Contains(inc.CalsariaDeviceType))
                {
                    return new List<CInclinometer> { inc };
                }
            }
            return new List<CInclinometer>();
        }

        private void OnWyBusKeyPressed(WyBus.WyBus wyBus, WyBusKeyType keyType, string keyValue)
        {
            // Every key press on a bus device is reported as a zapper event with the same fixed
            // arguments. The key type and key value are not passed on.
            if (ZapperStateChanged != null)
                ZapperStateChanged(this, new SZapperStateEventArgs(true, false));
            return;
        }

        /// <summary>
        /// Gets the progress of the WyBus device search.
        /// Raises the <see cref="SearchingDevicesProgressUpdate"/> event.
        /// </summary>
        /// <param name="progress">the current progress</param>
        private void OnWyBusSearchProgressUpdate(int progress)
        {
            if (SearchingDevicesProgressUpdate != null)
            {
                // Negative progress is clamped to 0 before SearchingDevicesProgressUpdate is
                // raised. For example, -5 is reported as 0, and larger values pass through
                // unchanged.
                int value = progress;
                if (value < 0) value = 0;
                SearchingDevicesProgressUpdate(this, value);
            }
        }

        /// <summary>
        /// Eventhandler für einen gefundenen Messbus
        /// </summary>
        /// <param name="wyBus">das WyBus-Objekt welches das Gerät gefunden hat</param>
        /// <param name="device">das Messgerät</param>
        /// <param name="newDevice"></param>
        public void OnWyBusDeviceFoundAlways(WyBus.WyBus wyBus, WyBusDevice device, bool newDevice)
        {
            try
            {
                CTrace.TraceStartMethod();
                CTrace.TraceInformation("WyBus device found. (" + device.SerialNumber + ")");

                // Holds the static lock, so this callback and OnWyBusDeviceScanCompleted never
                // update the lists and XML files at the same time.
                lock (obj)
                {
                    // Device gefunden, erstelle ein neues Messgerät
                    if (device.IsMeasuringDevice && device.IsInclinationDevice)
                    {
                        // Only inclination measuring devices are handled; other devices reported
                        // by the bus are ignored here.
                        CInclinometer objInclinometer = new CInclinometer(device, this);

                        #region Display
                        // Display devices only go into objDisplayDevices, once per name, and are
                        // never written to XML.
                        if (objInclinometer.IsDisplayDevice)
                        {
                            CTrace.TraceInformation("Found device is Display device (" + objInclinometer.SerialNumber + ")");

                            // Device not yet in List than add
                            if (objDisplayDevices.Find(md => md.Name == objInclinometer.Name) == null)
                            {
                                objDisplayDevices.Add(objInclinometer);
                            }
                        }
                        #endregion
                        #region Messgeräte
                        else
                        {
                            // Under one specific product name, Clino2000 devices get a
                            // not-supported suffix on their name. That changed name is the one
                            // compared in the known and available lookups below.
                            CTrace.TraceInformation("Found device is measuring device (" + objInclinometer.SerialNumber + ")");

                            // not supported blueclino devices
                            if (objInclinometer.DeviceTypeName == enmCalsariaDeviceType.Clino2000.ToString() && strProductName == "calsariaSPEC")
                                objInclinometer.Name = objInclinometer.Name + @" (" + Translation.txt_not_supported + ")";

                            objInclinometer.DeleteText = Translation.txt_delete;
                            objInclinometer.SelectText = Translation.txt_select;

                            // store address
                            objInclinometer.WyBusAddress = device.Address;
                            // The bus address and interface name are stored on the device, so they
                            // can be copied into a matching known entry below.
                            if (device.Interface != null)
                                objInclinometer.InterfaceURL = device.Interface.Name;

                            // Matching is by name only. A device whose name is already known
                            // updates that known entry instead of being added as new.
                            if (KnownMeasurementDevices.Select(p => p.Name).ToList().Contains(objInclinometer.Name))
                            {
                                CTrace.TraceInformation("Found device is a known device.");
                                objInclinometer.DeviceStates = Translation.txt_active;
                                // The known entry is marked active and takes the current address
                                // and interface before its node is rewritten.
                                var knownMD = objKnownMeasurementDevices.Find(p => p.Name == objInclinometer.Name);
                                knownMD.DeviceStates = Translation.txt_active;
                                knownMD.InterfaceURL = objInclinometer.InterfaceURL;
                                knownMD.WyBusAddress = objInclinometer.WyBusAddress;
                                var changed = false;
                                // Deleting the node here and writing it again below replaces the
                                // stored entry, because WriteXml always appends.
                                DeleteXmlNode(strKnownDevicesFileName, knownMD);
                                // A changed proxy parent updates both ParentURL and URL; otherwise
                                // only a different URL is copied. WriteXml then refreshes both
                                // again from the live bus device with the same name.
                                if (device.ParentDevice != null && device.ParentDevice.IsProxyDevice
                                    && device.ParentDevice.URL != knownMD.ParentURL)
                                {
                                    knownMD.ParentURL = device.ParentDevice.URL;
                                    knownMD.URL = device.URL;
                                    changed = true;
                                }

                                if (!changed && device.URL != knownMD.URL)
                                    knownMD.URL = device.URL;

                                WriteXml(strKnownDevicesFileName, knownMD);
                            }
                            else
                            {
                                // New devices are marked active and written to the available file
                                // once per name. WriteXml also adds them to the available list,
                                // and that list is what the Find checks on later callbacks.
                                objInclinometer.DeviceStates = Translation.txt_active;
                                if (objAvailableMeasurementDevices.Find(p => p.Name == objInclinometer.Name) == null)
                                    WriteXml(strAvailableDevicesFileName, objInclinometer);
                            }

                            // InputMessgerät: erstelle ein neues CInputDevice und melde es dem Mainform
                            if (Config.WyBus.InterfaceFreeDevices.Contains(objInclinometer.CalsariaDeviceType))
                            {
                                // Interface-free types are added to objMeasurementDevices
                                // directly, once per name.
                                if (objMeasurementDevices.Find(p => p.Name == objInclinometer.Name) == null)
                                    objMeasurementDevices.Add(objInclinometer);

                                // Announces SearchingDevices again after each device so listeners
                                // can refresh their lists. The stored state is not changed.
                                if (DeviceManagerStateChanged != null)
                                    DeviceManagerStateChanged(this, enmDeviceManagerState.SearchingDevices);
                            }
                            else if (objInclinometer.WyBusDeviceObj.ParentDevice != null)
                            {
                                // For a device behind a parent, the parent is looked up among the
                                // available bus devices. The device is only added when the
                                // parent's ChannelType is one of Config.WyBus.InterfaceDevices,
                                // compared as int. Devices with no parent that are not
                                // interface-free are not added.
                                WyBusDevice parent = objWyBus.AvailableDevices
                                    .FirstOrDefault(wd => wd.Equals(objInclinometer.WyBusDeviceObj.ParentDevice));
                                if (Config.WyBus.InterfaceDevices.Cast<int>().Contains((int)parent.ChannelType)
                                    && objMeasurementDevices.Find(p => p.Name == objInclinometer.Name) == null)
                                    objMeasurementDevices.Add(objInclinometer);
                                if (DeviceManagerStateChanged != null)
                                    DeviceManagerStateChanged(this, enmDeviceManagerState.SearchingDevices);
                            }
                        }
                        #endregion
                    }

                }

            }
            catch (Exception ex)
            {
                // Errors are traced and the callback returns, so handling of later devices goes
                // on.
                ErrorEventArguments e = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, e);
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }

        /// <summary>
        /// Eventhandler für beendeten Suchvorgang
        /// </summary>
        /// <param name="availableDevices"></param>
        private void OnWyBusDeviceScanCompleted(List<WyBusDevice> availableDevices)
        {
            CTrace.TraceInformation("WyBus device scan completed.");
            try
            {
                CTrace.TraceStartMethod();
                lock (obj)
                {
                    #region Update Parent Devices
                    // Gives every bus-backed device a CInclinometer wrapper for its bus parent.
                    // Devices without a WyBusDeviceObj keep their ParentDevice.
                    foreach (CMeasurementDevice md in objMeasurementDevices)
                    {
                        if (md.WyBusDeviceObj != null)
                            md.ParentDevice = new CInclinometer(md.WyBusDeviceObj.ParentDevice, this);
                    }
                    #endregion

                    // The names are copied into a separate list first. In the loop, DeleteXmlNode
                    // removes the device from the known list and WriteXml adds it back, so
                    // iterating the known list directly would change it during enumeration.
                    var knownDevices = objKnownMeasurementDevices
                        .Where(p => p.MeasurementDeviceType != enmMeasurementDeviceType.TerminalInput &&
                            p.MeasurementDeviceType != enmMeasurementDeviceType.Idle)
                            .Select(p => p.Name).ToList();
                    for (var ikd = 0; ikd < knownDevices.Count; ikd++)
                    {
                        var knownDeviceName = knownDevices[ikd];
                        // A known hardware device whose name is not in objMeasurementDevices is
                        // rewritten as not active. For example, with known names A and B and only
                        // A added, B's node is deleted, its state set to not active, and the node
                        // written again.
                        if (objMeasurementDevices.Find(p => p.Name == knownDeviceName) == null)
                        {
                            // set known device to not active
                            var md = objKnownMeasurementDevices.Find(p => p.Name == knownDeviceName);
                            DeleteXmlNode(strKnownDevicesFileName, md);
                            md.DeviceStates = Translation.txt_not_active;
                            WriteXml(strKnownDevicesFileName, md);
                        }
                    }
                }
                // Clears the ranges, so the next search builds the defaults from
                // Config.WyBus.SerialPorts again unless SetScanRanges is called.
                scanRanges.Clear();
                // Clears the bus flag. searchFinished then returns early while SearchDevicesThread
                // still holds blnIsSearchingDevices.
                blnIsSearchingWyBusDevices = false;
                searchFinished();
            }
            catch (InvalidOperationException ex)
            {
                // Only InvalidOperationException is caught here and shown to the user as an error.
                // Other exceptions reach the handler in SearchInclinometer.
                ErrorEventArguments e = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, e);
                CException.ShowErrorMessage(e);
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }

        /// <summary>
        /// Sucht nach angeschlossenen Inclinometer per MIT5-Protokoll und EmScan-Protokoll
        /// </summary>
        private void SearchInclinometer(bool knownDevicesOnly)
        {
            try
            {
                CTrace.TraceStartMethod();
                string hwManufacturerAndModel = CMts.GetHardwareManufacturerAndModel();

                // Default ranges are built only when none were set. They form one group for each
                // port in Config.WyBus.SerialPorts that WyBus returns as an interface, and ports
                // it does not return are skipped.
                if (scanRanges.Count == 0)
                {
                    foreach (string strPortName in Config.WyBus.SerialPorts)
                    {
                        CTrace.TraceInformation("Search on serial port: " + strPortName);
                        var port = this.WyBus.GetInterface(strPortName);
                        if (port != null)
                        {
                            // Ports other than LPT and GPRS also get a LEGACY_CONVERTER range for
                            // addresses 1 to 8. The remaining ranges use the configured standard
                            // or extended address limits.
                            if (port.PortType != WyBusSerialPortType.LPT && port.PortType != WyBusSerialPortType.COM_GPRS)
                            {
                                // searching for measurement device using com port - protocol not supported for file devices (lpt & gprs)
                                scanRanges.Add(new ScanRange(1, 8, WyBusProtocolType.LEGACY_CONVERTER, new [] { strPortName }));
                            }
                            scanRanges.Add(new ScanRange(Config.WyBus.MinAddressStd, Config.WyBus.MaxAddressStd, WyBusProtocolType.DYNAMIC_LEVELMETER, new [] { strPortName }));
                            scanRanges.Add(new ScanRange(Config.WyBus.MinAddressStd, Config.WyBus.MaxAddressStd, WyBusProtocolType.DYNAMIC_CLINOMETER, new [] { strPortName }));

                            scanRanges.Add(new ScanRange(Config.WyBus.MinAddressStd, Config.WyBus.MaxAddressStd, WyBusProtocolType.MIT5_LONG, new [] { strPortName }));
                            scanRanges.Add(new ScanRange(Config.WyBus.MinAddressExt, Config.WyBus.MaxAddressExt, WyBusProtocolType.FIVE_BYTE_SYNC, new [] { strPortName }));

                            // This must be the last scan range
                            scanRanges.Add(new ScanRange(Config.WyBus.MinAddressStd, Config.WyBus.MaxAddressStd, WyBusProtocolType.LEVEMETER_2000, new [] { strPortName }));
                        }
                    }
                }
                // A known-only search adds each URL from Config.WyBus.Devices one at a time. It
                // stops early as soon as a cancel clears blnIsSearchingWyBusDevices.
                if (knownDevicesOnly)
                {
                    CTrace.TraceInformation("Search known devices");
                    foreach (string devUrl in Config.WyBus.Devices)
                    {
                        if (!blnIsSearchingWyBusDevices) break;
                        
                        AddDevice(devUrl);
                    }

                    // Both branches end with the scan-completed step, even after a cancel. That
                    // step clears the bus flag and marks missing known devices not active.
                    OnWyBusDeviceScanCompleted(objWyBus.AvailableDevices);
                }
                else
                {
                    CTrace.TraceInformation("Search all devices");
                    // Runs the full scan over all ranges, then treats the scan as completed.
                    objWyBus.ListDevices(this.scanRanges.ToArray());
                    OnWyBusDeviceScanCompleted(objWyBus.AvailableDevices);
                }
            }
            catch (Exception ex)
            {
                ErrorEventArguments e = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, e);
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }

        /// <summary>
        /// Adds a known device to the <see cref="objWyBus"/> without scan range.
        /// </summary>
        /// <param name="devUrl">The search path of the device.</param>
        private void AddDevice(string devUrl)
        {
            try
            {
                CTrace.TraceStartMethod();
                CTrace.TraceInformation("Add Device with URL: " + devUrl);
                // Only WyBusException is caught, so a known URL that cannot be added is logged and
                // the loop moves on to the next one. Other exceptions reach SearchInclinometer's
                // handler and end the loop.
                objWyBus.AddDevice(devUrl);
            }
            catch (WyBusException ex)
            {
                CTrace.TraceWarning("Add Device failed!");
                ErrorEventArguments e = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, e);
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }

        /// <summary>
        /// Setzt die ausgewählten Messgeräte
        /// </summary>
        /// <param name="objMeasurementDevicesToSelect">CMeasurementDevices-Liste die auswählt werden soll</param>
        /// <param name="lstStrDisplayDevicesToSelect">Liste von <see cref="String"/> um welche Displays am Bus es sich handelt</param>
        public void SelectDevices(List<CMeasurementDevice> objMeasurementDevicesToSelect, List<String> lstStrDisplayDevicesToSelect)
        {
            try
            {
                CTrace.TraceStartMethod(new object[] { objMeasurementDevices });
                // Replaces the selection: the list is cleared, then each given device is bound to
                // the bus measuring device with the same name and set up for sampling.
                objSelectedDevices.Clear();
                foreach (CMeasurementDevice md in objMeasurementDevicesToSelect)
                {
                    // A device with no bus counterpart gets null, which only logs a warning.
                    // StartSampling later refuses to start while any selected inclinometer still
                    // has null here.
                    md.WyBusDeviceObj = objWyBus.GetMeasuringDevice(md.Name);
                    md.IsSelected = true;
                    md.DeviceManager = this;
                    // Each device takes the value of Config.Measuring.ScatterLimit at selection
                    // time, so a later change only applies after another SelectDevices call.
                    md.ScatterLimit = Config.Measuring.ScatterLimit;
                    if (md.WyBusDeviceObj == null)
                        CTrace.TraceWarning("WyBusDevice was set to NULL! (" + md.SerialNumber + ")");
                    else if (md.WyBusDeviceObj.ParentDevice != null)
                        md.ParentDevice = new CInclinometer(md.WyBusDeviceObj.ParentDevice, this);
                    objSelectedDevices.Add(md);

                }
            }
            catch (Exception ex)
            {
                ErrorEventArguments e = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, e);
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }

        /// <summary>
        /// Meldet das Trennen der Eingabemessgeräte
        /// </summary>
        private void DisconnectDevicesThread()
        {
            try
            {
                CTrace.TraceInformation("Disconnecting devices");
                // Raises DisconnectingDevices and then, in finally, Idle, so listeners see the
                // return to Idle even if the first handler throws. The stored state field is not
                // changed.
                if (DeviceManagerStateChanged != null)
                    DeviceManagerStateChanged(this, enmDeviceManagerState.DisconnectingDevices);
            }
            finally
            {
                if (DeviceManagerStateChanged != null)
                    DeviceManagerStateChanged(this, enmDeviceManagerState.Idle);
                CTrace.TraceInformation("Devices disconnected");
            }
        }

        /// <summary>
        /// Wartet auf das Ende der Suche nach Messgeräten
        /// </summary>
        public void WaitUntilSearchingDevicesFinished(FInfo objInfo)
        {
            CTrace.TraceStartMethod(new object[] { objInfo });

            if (objInfo != null)
                objInfo.SetInfo(Translation.msg_searching_measurement_devices);
            // Polls every 20 ms and pumps the message loop with DoEvents so the UI keeps working.
            // Other UI events can therefore run re-entrantly while this waits, and it returns only
            // after both search flags are cleared.
            while (IsSearchingDevices)
            {
                Thread.Sleep(20);
                Application.DoEvents();
            }
            CTrace.TraceEndMethod();
        }

        /// <summary>
        /// Liefert eine Liste der verwendeten <see cref="enmCalsariaDeviceType"/>
        /// an einem seriellen Port.
        /// </summary>
        /// <param name="strSerialPortName"></param>
        /// <returns></returns>
        private List<enmCalsariaDeviceType> GetSerialPortDeviceTypes(string strSerialPortName)
        {
            // Compares port names case-insensitively and returns each device type once. For
            // example, two devices of the same type on COM3 and com3 yield one entry.
            return objMeasurementDevices.FindAll(delegate(CMeasurementDevice md)
            {
                return md.SerialPortName.ToLower() == strSerialPortName.ToLower();
            }).Select(md => md.CalsariaDeviceType).Distinct().ToList();
        }

        /// <summary>
        /// Startet eine Messung
        /// </summary>
        public bool StartSampling()
        {
            try
            {
                // Returns false and does nothing when sampling is already running.
                if (blnIsSampling) return false;
                CTrace.TraceStartMethod();
                objSerialPortWatcher.Stop();

                // Only selected inclinometers are sampled over the bus. If there are none, this
                // block is skipped and only the laser sampling and the polling thread start.
                List<CMeasurementDevice> incl = SelectedDevices.FindAll(md => md.MeasurementDeviceType == enmMeasurementDeviceType.Inclinometer);
                if (incl.Count > 0)
                {
                    // GateTime is configured in milliseconds, and MemoryTimeSpan is copied through
                    // its ticks. Angle values are always requested, and Temperature is added as a
                    // flag when temperature sampling is on.
                    TimeSpan gateTime = TimeSpan.FromMilliseconds(Config.WyBus.GateTime);
                    TimeSpan memTimeSpan = TimeSpan.FromTicks(Config.WyBus.MemoryTimeSpan.Ticks);
                    WyBusValueType valueTypes = WyBusValueType.Angle;
                    if (Config.Measuring.IsTemperatureSamplingOn)
                        valueTypes |= WyBusValueType.Temperature;
                    // A single selected inclinometer without a bus object ends the start with
                    // false before any sampling starts.
                    if (incl.FindAll(incDev => incDev.WyBusDeviceObj == null).Count > 0)
                    {
                        CTrace.TraceWarning("No devices with WyBusDeviceObj found!");
                        return false;
                    }

                    try
                    {
                        CTrace.TraceInformation("Start sampling");
                        // Only devices whose bus object is a measuring device are passed on, cast
                        // to WyBusMeasuringDevice.
                        var devices = incl
                            .FindAll(incDev => incDev.MeasurementDeviceType == enmMeasurementDeviceType.Inclinometer
                                && incDev.WyBusDeviceObj.IsMeasuringDevice)
                            .ConvertAll(incDev => (WyBusMeasuringDevice)incDev.WyBusDeviceObj);
                        objWyBus.StartSampling(valueTypes, gateTime, memTimeSpan, devices.ToArray());
                        CTrace.TraceInformation("Start Sampling succeeded!");
                    }
                    catch (WyBusException ex)
                    {
                        // A WyBus failure is reported through ProcessingError and returns false.
                        // In that case neither laser sampling nor the polling thread is started.
                        CTrace.TraceWarning("Start Sampling failed! Error:" + ex.Message);
                        if (ProcessingError != null)
                            ProcessingError(this, new ProcessingErrorArguments(Translation.err_start_sampling_failed, MessageBoxIcon.Error));
                        return false;
                    }
                    blnIsSampling = true;
                }

                // Laser Sampling
                try
                {
                    // Laser sampling only starts when optical devices exist, and it calls
                    // WaitForPreheatingLaser first. A failure there is only traced and does not
                    // stop the start.
                    if (objOpticalDevices.MeasurementDevices.Count > 0)
                    {
                        objOpticalDevices.WaitForPreheatingLaser();
                        objOpticalDevices.StartSampling();
                    }
                }
                catch (Exception ex)
                {
                    CTrace.TraceWarning("Start sampling laser failed!");
                    ErrorEventArguments e = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                    CTrace.TraceException(this, e);
                }
                // The polling thread starts whether or not any device was started above.
                StartContinuousReading();
                blnIsSampling = true;
                SetDeviceManagerState(enmDeviceManagerState.Sampling);
                Application.DoEvents();
                return true;
            }
            catch (Exception ex)
            {
                ErrorEventArguments e = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, e);
                // Any other error switches back to Idle and returns false.
                SetDeviceManagerState(enmDeviceManagerState.Idle);
                return false;
            }
            finally
            {
                CTrace.TraceEndMethod();

            }
        }

        /// <summary>
        /// Unterbricht die aktuelle Messung
        /// </summary>
        public void StopSampling()
        {
            try
            {
                CTrace.TraceStartMethod();
                // Nothing happens when sampling is not running; the finally block still ends the
                // trace.
                if (!blnIsSampling) return;
                try
                {
                    // If the bus stop throws, the error is reported through ProcessingError and
                    // the rest of the stop sequence below still runs.
                    objWyBus.StopSampling();
                    CTrace.TraceInformation("Stop Sampling succeeded!");
                    blnIsSampling = false;
                    StopContinuousReading();
                }
                catch (Exception)
                {
                    if (ProcessingError != null)
                        ProcessingError(this, new ProcessingErrorArguments(Translation.err_stop_sampling_failed, MessageBoxIcon.Error));
                }
                // Called again so the polling thread also ends when the bus stop failed. A second
                // call only aborts a thread that is still Running or in WaitSleepJoin, and
                // otherwise just clears the flag.
                StopContinuousReading();
                objOpticalDevices.StopSampling();
                blnIsSampling = false;
                SetDeviceManagerState(enmDeviceManagerState.Idle);
                // Starts the port watcher again, which StartSampling had stopped.
                objSerialPortWatcher.Start();
            }
            catch (ThreadAbortException)
            {
                // A thread abort that arrives during the stop is cancelled with ResetAbort, so the
                // calling thread keeps running.
                Thread.ResetAbort();
            }
            catch (Exception ex)
            {
                CTrace.TraceWarning("Stop Sampling failed! Error:" + ex.Message);
                ErrorEventArguments e = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, e);
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }

        /// <summary>
        /// Start Thread for continuous reading from WyBus
        /// </summary>
        public virtual void StartContinuousReading()
        {
            CTrace.TraceInformation("Starting continuous reading thread ");
            // The flag is set before the thread starts, so the loop condition is true on its first
            // check.
            IsContinuousReading = true;
            trdContinuousReading = new Thread(ContinuousReadingThread);
            trdContinuousReading.Name = "coninuos_reading";
            // Runs in the background with the caller's UI culture and an STA apartment. As a
            // background thread it does not keep the process alive on exit.
            trdContinuousReading.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
            trdContinuousReading.IsBackground = true;
            trdContinuousReading.SetApartmentState(ApartmentState.STA);
            trdContinuousReading.Start();
            CTrace.TraceInformation("Continuous reading thread started");
        }

        /// <summary>
        /// Stops the continuous reading's thread
        /// </summary>
        public virtual void StopContinuousReading()
        {
            // Thread abbrechen
            if (trdContinuousReading != null &&
                    (trdContinuousReading.ThreadState == ThreadState.Running ||
                    trdContinuousReading.ThreadState == ThreadState.WaitSleepJoin))
                trdContinuousReading.Abort();

            // Clearing the flag also ends a thread that was not aborted, at its next loop check.
            IsContinuousReading = false;
        }

        /// <summary>
        /// Holds the thread most recently started by StartContinuousReading; StopContinuousReading
        /// reads it to decide whether to abort.
        /// </summary>
        protected Thread trdContinuousReading;

        /// <summary>
        /// Thread Funktion für die Anzeige der Winkel
        /// </summary>
        protected void ContinuousReadingThread()
        {
            // Roughly every 150 ms, calls UpdateValues with the shared zapper flag for each
            // selected device that is still waiting for a stable value. Devices that are already
            // stable are skipped.
            while (IsContinuousReading)
            {
                foreach (CMeasurementDevice md in objSelectedDevices)
                {
                    if (md.StableValueState == enmStableValueState.WaitingForStableValue)
                        md.UpdateValues(blnZapperState);
                    Application.DoEvents();
                }
                Thread.Sleep(150);
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Wertet den aktuell übergebenen <see cref="enmDeviceManagerState"/> aus und ruft die entsprechenden Events auf
        /// </summary>
        /// <param name="state">der in die Methode übergebne <see cref="enmDeviceManagerState"/></param>
        private void SetDeviceManagerState(enmDeviceManagerState state)
        {
            // Unlike the State setter, this stores the state and raises DeviceManagerStateChanged
            // at once on the calling thread. After a search, that thread can be the thread-pool
            // thread running SearchDevicesThread.
            this.state = state;
            if (DeviceManagerStateChanged != null)
                DeviceManagerStateChanged(this, state);
        }

        /// <summary>
        /// Liefert das aktuell am System angeschlossene Messgerät
        /// </summary>
        /// <param name="strDeviceName">der Name des Messgerätes nach welchem gesucht wird</param>
        /// <returns>das gefundene Messgerät</returns>
        public CMeasurementDevice GetMeasurementDevice(string strDeviceName)
        {
            // Returns the first device whose name matches exactly, case-sensitive, or null.
            return objMeasurementDevices.Find(delegate(CMeasurementDevice md) { return md.Name == strDeviceName; });
        }

        /// <summary>
        /// Aktualisiert die Schnittstellen und entfernt Messgeräte,
        /// deren Schnittstelle nicht mehr vorhanden ist.
        /// </summary>
        private void OnSerialPortListChanged()
        {
            // Refreshes the interface list first, then removes every bus-backed device whose
            // interface is no longer available. Devices without a bus object are kept.
            objWyBus.ListInterfaces();
            // FindAll builds new lists, so removing from objMeasurementDevices inside the loop
            // does not disturb the enumeration.
            foreach (var md in objMeasurementDevices.FindAll(p => p.WyBusDeviceObj != null)
                .FindAll(p => !objWyBus.AvailableInterfaces.Contains(p.WyBusDeviceObj.Interface)))
            {
                objMeasurementDevices.Remove(md);
            }
            if (SerialPortListChanged != null)
                SerialPortListChanged(this, new EventArgs());

        }

        public enmMeasurementFailedAction WaitForStableValue(Form frmParent)
        {
            // Overload that leaves the info box enabled.
            return WaitForStableValue(frmParent, false);
        }

        public enmMeasurementFailedAction WaitForStableValue(Form frmParent, bool blnSupressInfoBox)
        {
            try
            {
                CTrace.TraceStartMethod(new object[] { frmParent, blnSupressInfoBox });
                // The info box is closed again right away, before the stability check below.
                // blnSupressInfoBox only controls whether Show is called.
                FInfo info = new FInfo(Translation.msg_waiting_for_stable_value);
                if (!blnSupressInfoBox)
                    info.Show();
                info.Close();
                info.Dispose();

                // This local list hides the field of the same name and holds the selected devices
                // that are not in StableValue state. If there are any, the modal scatter-limit
                // dialog decides the action; otherwise the method waits 200 ms and returns None.
                List<CMeasurementDevice> objMeasurementDevices = SelectedDevices.FindAll(d => d.StableValueState != enmStableValueState.StableValue);
                if (objMeasurementDevices.Count > 0)
                {
                    FScatterLimitExceededEx frmScatterLimitExceededDialog = new FScatterLimitExceededEx(objMeasurementDevices, this);
                    frmScatterLimitExceededDialog.ShowDialog(frmParent);
                    enmMeasurementFailedAction action = frmScatterLimitExceededDialog.Action;
                    frmScatterLimitExceededDialog.Close();
                    frmScatterLimitExceededDialog.Dispose();
                    // The dialog's Action is read before Close and Dispose, then returned to the
                    // caller.
                    return action;
                }

                Application.DoEvents();
                Thread.Sleep(200);
                return enmMeasurementFailedAction.None;
            }
            catch (Exception ex)
            {
                ErrorEventArguments e = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, e);
                // Errors also return None, the same value as the normal case where every device is
                // stable.
                return enmMeasurementFailedAction.None;
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }

        public void DettachEvents(object objTarget)
        {
            CTrace.TraceStartMethod(new object[] { objTarget });
            // ProcessingError, ZapperStateChanged and DeviceManagerStateChanged only lose handlers
            // whose target is that exact object. The two search events lose every handler whose
            // target has the same type, so other instances of that class are detached as well.
            // GetInvocationList returns an array, so the -= inside each loop does not disturb the
            // iteration.
            if (ProcessingError != null)
                foreach (var oListener in ProcessingError.GetInvocationList())
                    if (oListener.Target == objTarget)
                        ProcessingError -= (ProcessingErrorHandler)oListener;
            if (ZapperStateChanged != null)
                foreach (var oListener in ZapperStateChanged.GetInvocationList())
                    if (oListener.Target == objTarget)
                        ZapperStateChanged -= (ZapperStateChangedHandler)oListener;
            if (SearchingDevicesCompleted != null)
                foreach (var oListener in SearchingDevicesCompleted.GetInvocationList())
                    if (oListener.Target.GetType() == objTarget.GetType())
                        SearchingDevicesCompleted -= (SearchingDevicesCompletedHandler)oListener;
            if (SearchingDevicesProgressUpdate != null)
                foreach (var oListener in SearchingDevicesProgressUpdate.GetInvocationList())
                    if (oListener.Target.GetType() == objTarget.GetType())
                        SearchingDevicesProgressUpdate -= (SearchingDevicesProgressUpdateHandler)oListener;
            if (DeviceManagerStateChanged != null)
                foreach (var oListener in DeviceManagerStateChanged.GetInvocationList())
                    if (oListener.Target == objTarget)
                        DeviceManagerStateChanged -= (DeviceManagerStateChangedHandler)oListener;
            CTrace.TraceEndMethod();
        }

        /// <summary>
        /// Beendet den Messvorgang beim Laser und löscht
        /// die Verbindung mit den verwendeten COM-PORTS
        /// </summary>
        public void Dispose()
        {
            try
            {
                // Deletes the available-devices file first; the known file is kept. Sampling is
                // then stopped before the devices are disposed.
                System.IO.File.Delete(strAvailableDevicesFileName);
                if (IsSampling) StopSampling();

                foreach (CMeasurementDevice md in objMeasurementDevices)
                    if (md != null)
                        md.Dispose();
                // Falls wir im SearchXxx-Modus das Programm schliessen
                if (objWyBus != null && DeviceManagerStateChanged != null)
                    DeviceManagerStateChanged(this, enmDeviceManagerState.DisconnectingDevices);
                // The optical manager and the port watcher are disposed after the device list.
                if (objOpticalDevices != null)
                    objOpticalDevices.Dispose();
                if (objSerialPortWatcher != null)
                    objSerialPortWatcher.Dispose();

            }
            catch (ThreadAbortException ta)
            {
                // Hier darf NICHT abgebrochen werden
                ErrorEventArguments e = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ta);
                CTrace.TraceException(this, e);
            }
            catch (Exception ex)
            {
                ErrorEventArguments e = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, e);
            }
            // Forces a garbage collection after cleanup, also when cleanup failed.
            System.GC.Collect();
        }

        #region "Event Definitions"

        // Liefert die Fehler bei der Aufbereitung der empfangenen Analysedaten
        public event ProcessingErrorHandler ProcessingError;
        // Wird aufgerufen falls der Wert des Zappers geändert wird
        public event ZapperStateChangedHandler ZapperStateChanged;
        // Wird aufgerufen wenn die Suche nach Messgeräten beendet wird
        public event SearchingDevicesCompletedHandler SearchingDevicesCompleted;
        // Meldet der UI den ProgressStatus der Suche der Messgeräte gemeldet 
        public event SearchingDevicesProgressUpdateHandler SearchingDevicesProgressUpdate;
        // Wird gefeuert falls sich der Zustand des MeasurementDeviceManagers geändert hat
        public event DeviceManagerStateChangedHandler DeviceManagerStateChanged;
        // Wird getriggert sobald sich die Liste der verfügbaren seriellen Ports ändert
        public event EventHandler SerialPortListChanged;
        #endregion

        #region "Optical Events"

        /// <summary>
        /// Eventhandler Methode der Optischen Laser,
        /// setzt den empfangenen Winkel am Messgerät
        /// </summary>
        /// <param name="sender">das <see cref="object"/> welches den neuen Winkel bereit stellt</param>
        /// <param name="dblAngle">der Winkel</param>
        /// <param name="dtTimeStamp">der Zeitstempel</param>
        private void objAutoColimator_NewAngleAvailable(object sender, double dblAngle, DateTime dtTimeStamp)
        {
            // The sender must be a CMeasurementDevice; the cast throws for any other type before
            // the null check is reached.
            CMeasurementDevice md = (CMeasurementDevice)sender;
            if (md != null)
            {
                // The age is measured against local time. For example, with a maximum age of 2 s,
                // an angle 1.5 s old is stored and one 3 s old becomes NaN.
                TimeSpan age = DateTime.Now - dtTimeStamp;
                md.CurrentAngle = age < tsMaxAllowedAngleAge ? dblAngle : double.NaN;
                Application.DoEvents();
            }
        }

        private void objOpticalDevices_ZapperStateChanged(object sender, SZapperStateEventArgs e)
        {
            // The incoming arguments are not passed on; they are replaced by the same fixed
            // arguments that OnWyBusKeyPressed sends.
            if (ZapperStateChanged != null)
                this.ZapperStateChanged(this, new SZapperStateEventArgs(true, false));
        }
        #endregion

        void objWyBus_OnAngleReceived(WyBus.WyBus wyBus, WyBusMeasuringDevice device, WyBusValue value)
        {
            // Matches by calling device.Equals on each entry's WyBusDeviceObj, so entries without
            // a bus object never match.
            CMeasurementDevice match = objMeasurementDevices.FirstOrDefault(dev => device.Equals(dev.WyBusDeviceObj));
            if (match != null)
            {
                // Bus timestamps are compared against UtcNow, while the optical handlers use local
                // Now. An angle older than tsMaxAllowedAngleAge is stored as NaN, and the
                // overrange and underrange flags are copied whatever the age.
                TimeSpan age = DateTime.UtcNow - value.TimeStamp;
                match.CurrentAngle = age < tsMaxAllowedAngleAge ? value.Value : double.NaN;
                match.IsInOverrange = value.Overrange;
                match.IsInUnderrange = value.Underrange;
            }
        }

        void objOpticalDevices_NewAngleAvailable(object sender, double dblAngle, DateTime dtTimeStamp)
        {
            // The sender is looked up in objMeasurementDevices, so a laser only receives angles
            // once SearchDevicesThread has added it.
            CMeasurementDevice md = objMeasurementDevices.FirstOrDefault(m => m.Equals(sender));
            if (md != null)
            {
                TimeSpan age = DateTime.Now - dtTimeStamp;
                md.CurrentAngle = age < tsMaxAllowedAngleAge ? dblAngle : double.NaN;
            }
        }

        void objSerialPortWatcher_SerialPortsChanged(object sender, EventArgs e)
        {
            // Forwards the watcher's event unchanged. The watcher is stopped during searches and
            // sampling, so this handler does not run then.
            OnSerialPortListChanged();
        }
    }
}
