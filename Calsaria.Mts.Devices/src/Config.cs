/*
 * Keeps one shared System.Configuration object for the device library and exposes its typed
 * sections as static properties. The static constructor calls the parameterless Load. Load builds
 * a per-version file path under the common application data folder and, when that file is missing,
 * seeds it from the newest earlier version. It then opens the file through a chain of backup-based
 * recovery steps and adds any missing section with default values. Save writes the open
 * configuration back and then refreshes the backup copy, while Load(String) points the same fields
 * at another file and GetMostRecentVersion picks the version used for seeding.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Calsaria.Mts.Devices
{
    /// <summary>
    /// Process-wide settings store, loaded once by the static constructor from a
    /// per-assembly-version XML file with a backup copy next to it.
    /// </summary>
    public static class Config
    {
        #region Constants

        /// <summary>
        /// XML element names of the sections. GetSection looks each section up by this name, so
        /// renaming a constant makes Load treat that section as absent and add a fresh default one
        /// under the new name.
        /// </summary>
        private const String C_GENERAL_SETTINGS = "general_settings";
        private const String C_WYBUS_SECTION_NAME = "wybus";
        private const String C_RECENT_DEVICES = "recent_devices";
        private const String C_MEASURING = "measuring";
        private const String C_MEASUREMENT_DEVICE_MONITOR = "measurement_device_monitor";
        private const String C_MEASUREMENT_DEVICE_MONITOR_GROUP = "measurement_device_monitor_group";
        private const String C_LASER_KEY_SIGHT = "laser_key_sight";
        #endregion Constants

        #region Attributes

        /// <summary>
        /// Configuration opened by the latest Load call. Save writes through it, and each section
        /// field below holds a section read from it or added to it.
        /// </summary>
        private static Configuration objConfig;
        private static CfgGeneralSettings objGeneralSettings;
        private static CfgWyBusSection objWyBus;
        private static CfgRecentDevicesSection objRecentDevices;
        private static CfgMeasuringSection objMeasuring;
        private static CfgMeasurementDeviceMonitorSection objMeasurementDeviceMonitor;
        private static CfgMeasurementDeviceMonitorGroupSection objMeasurementDeviceMonitorGroup;
        private static CfgLaserKeySight objLaserKeySight;
        /// <summary>
        /// Full paths set only by the parameterless Load. Save copies the first file onto the
        /// second after every save, and Load(String) leaves both fields unchanged.
        /// </summary>
        private static String strConfigFile;
        private static String strBackupConfigFile;

        #endregion Attributes


        #region Properties

        /// <summary>
        /// Each getter returns the section cached by Load. The static constructor runs Load before
        /// any static member is used, so a getter sees a loaded section unless loading threw. The
        /// setters replace only the cached reference.
        /// </summary>
        public static CfgGeneralSettings GeneralSettings
        {
            get { return objGeneralSettings; }
            set { objGeneralSettings = value; }
        }
        public static CfgWyBusSection WyBus
        {
            get { return objWyBus; }
            set { objWyBus = value; }
        }
        
        public static CfgRecentDevicesSection RecentDevices
        {
            get { return objRecentDevices; }
            set { objRecentDevices = value; }
        }

        public static CfgMeasuringSection Measuring
        {
            get { return objMeasuring; }
            set { objMeasuring = value; }
        }

        public static CfgMeasurementDeviceMonitorSection MeasurementDeviceMonitor
        {
            get { return objMeasurementDeviceMonitor; }
            set { objMeasurementDeviceMonitor = value; }
        }

        public static CfgMeasurementDeviceMonitorGroupSection MeasurementDeviceMonitorGroup
        {
            get { return objMeasurementDeviceMonitorGroup; }
            set { objMeasurementDeviceMonitorGroup = value; }
        }

        public static CfgLaserKeySight LaserKeySight
        {
            get { return objLaserKeySight; }
            set { objLaserKeySight = value; }
        }
        #endregion Properties

        #region Constructors
        /// <summary>
        /// Any exception from Load propagates as a TypeInitializationException on first use of
        /// Config.
        /// </summary>
        static Config()
        {
            // Runs once per process; later explicit calls to either Load overload replace
            // objConfig and every section field again.
            Load();
        }
        #endregion Constructors

        #region Public Methods

        #region Save
        public static void Save()
        {
            // Modified writes only the values that changed since the configuration was opened or
            // last saved.
            Save(ConfigurationSaveMode.Modified);
        }

        public static void Save(ConfigurationSaveMode configurationSaveMode)
        {
            // Force every section to save
            if (configurationSaveMode == ConfigurationSaveMode.Full)
            {
                // ForceSave makes the configuration write a section even when nothing in it
                // changed, so a Full save emits these sections completely.
                objGeneralSettings.SectionInformation.ForceSave = true;
                objWyBus.SectionInformation.ForceSave = true;
                objRecentDevices.SectionInformation.ForceSave = true;
                objMeasuring.SectionInformation.ForceSave = true;
                objMeasurementDeviceMonitorGroup.SectionInformation.ForceSave = true;
                objMeasurementDeviceMonitor.SectionInformation.ForceSave = true;
            }

            // Save the config
            objConfig.Save(configurationSaveMode);

            // No longer force every section to save
            if (configurationSaveMode == ConfigurationSaveMode.Full)
            {
                // Clearing the flags keeps later Modified saves from rewriting unchanged sections.
                // If objConfig.Save throws, the exception leaves the method, so this reset and the
                // backup copy below are skipped.
                objGeneralSettings.SectionInformation.ForceSave = false;
                objWyBus.SectionInformation.ForceSave = false;
                objRecentDevices.SectionInformation.ForceSave = false;
                objMeasuring.SectionInformation.ForceSave = false;
                objMeasurementDeviceMonitorGroup.SectionInformation.ForceSave = false;
                objMeasurementDeviceMonitor.SectionInformation.ForceSave = false;
            }
            // The backup is taken only after the save returned, so it mirrors a file that was
            // written without error. An IOException here is traced, and the method still returns
            // normally.
            try
            {
                // store a copy
                File.Copy(strConfigFile, strBackupConfigFile, true);
            }
            catch (IOException ex)
            {
                ErrorEventArguments errorEventArguments = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(null, errorEventArguments);
            }
        }
        #endregion Save

        #region Load
        public static void Load()
        {
            String strConfigFileDirectory;
            String strVersionedConfigFile;
            String strMostRecentVersion;

            // Files live under CommonApplicationData\Company\Product\config, shared by all users;
            // the directory is created on first run.
            strConfigFileDirectory = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\";
            // The folder names come from Application.CompanyName and Application.ProductName, so
            // different products that use this library keep separate config directories.
            strConfigFileDirectory = strConfigFileDirectory + Application.CompanyName + "\\";
            strConfigFileDirectory = strConfigFileDirectory + Application.ProductName + "\\config\\";

            if (!Directory.Exists(strConfigFileDirectory))
            {
                Directory.CreateDirectory(strConfigFileDirectory);
            }

            // Fallback seed source: an unversioned file in the same directory. It is used only
            // when no versioned file is found.
            strVersionedConfigFile = strConfigFileDirectory + "Calsaria.Mts.Devices.xml";
            // Each assembly version has its own file, for example
            // Calsaria.Mts.Devices_V2.1.0.0.xml, together with a .backup.xml copy.
            strConfigFile = strConfigFileDirectory + "Calsaria.Mts.Devices_V" + Assembly.GetExecutingAssembly().GetName().Version.ToString() + ".xml";
            strBackupConfigFile = strConfigFileDirectory + "Calsaria.Mts.Devices_V" + Assembly.GetExecutingAssembly().GetName().Version.ToString() + ".backup.xml";

            strMostRecentVersion = GetMostRecentVersion(strConfigFileDirectory);
            // If the newest version equals the running one, seed and target are the same path, so
            // the copy below is skipped because the target already exists.
            if (strMostRecentVersion != String.Empty && strMostRecentVersion != "0.0.0.0")
            {
                strVersionedConfigFile = strConfigFileDirectory + "Calsaria.Mts.Devices_V" + strMostRecentVersion + ".xml";
            }

            try
            {
                // When this version has no file yet, the newest existing file is copied, carrying
                // settings over an upgrade; an existing file is never overwritten.
                if (File.Exists(strVersionedConfigFile) && !File.Exists(strConfigFile))
                {
                    // The copy does not overwrite. An IOException, such as when the file appears
                    // between the check and the copy, is traced, and loading continues with
                    // whatever file is present.
                    File.Copy(strVersionedConfigFile, strConfigFile);
                }
            }
            catch (IOException ex)
            {
                ErrorEventArguments errorEventArguments = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(null, errorEventArguments);
            }

            ExeConfigurationFileMap objFileMap = new ExeConfigurationFileMap();
            // ExeConfigFilename makes OpenMappedExeConfiguration read this file instead of the
            // application's own .config file.
            objFileMap.ExeConfigFilename = strConfigFile;

            try
            {
                // Recovery runs in order: the current file is opened; on failure it is deleted and
                // restored from backup; on a second failure both files are deleted and an empty
                // configuration is opened.
                objConfig = ConfigurationManager.OpenMappedExeConfiguration(objFileMap, ConfigurationUserLevel.None);
            }
            catch (System.Exception ex1)
            {
                ErrorEventArguments errorEventArguments = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex1);
                CTrace.TraceException(null, errorEventArguments);

                // Removing the unreadable file first means that, when no backup exists, the next
                // open starts from no file instead of failing again on the same content.
                File.Delete(strConfigFile);

                try
                {
                    // Try to reload the backup file
                    if (File.Exists(strBackupConfigFile))
                    {
                        // The backup is copied onto the current path. If the copy raises an
                        // IOException, it is traced and the next open runs against whatever file
                        // is there.
                        File.Copy(strBackupConfigFile, strConfigFile, true);
                    }
                }
                catch (IOException ex2)
                {
                    errorEventArguments = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex2);
                    CTrace.TraceException(null, errorEventArguments);
                }

                try
                {
                    // Second attempt, now reading the restored backup, or no file at all if no
                    // backup existed.
                    objConfig = ConfigurationManager.OpenMappedExeConfiguration(objFileMap, ConfigurationUserLevel.None);
                } catch (System.Exception ex2)
                {
                    // Delete backup file
                    errorEventArguments = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex2);
                    CTrace.TraceException(null, errorEventArguments);
                    // With both files deleted, the third open finds no file and yields an empty
                    // configuration, which the section checks below then fill with defaults. This
                    // third open is outside any try, so an exception from it leaves Load.
                    File.Delete(strConfigFile);
                    File.Delete(strBackupConfigFile);

                    // Reload everything
                    objConfig = ConfigurationManager.OpenMappedExeConfiguration(objFileMap, ConfigurationUserLevel.None);
                }
            }

            // Each missing section is added with defaults and saved at once, so a new or recovered
            // file ends up with all seven sections.
            objGeneralSettings = (CfgGeneralSettings)objConfig.GetSection(C_GENERAL_SETTINGS);
            // GetSection returns null when the file has no section of this name. If the file
            // declares the name with another section type, the cast throws InvalidCastException.
            if (objGeneralSettings == null)
            {
                objGeneralSettings = new CfgGeneralSettings();
                objConfig.Sections.Add(C_GENERAL_SETTINGS, objGeneralSettings);
                // Each added section is written at once with Full mode, so the file on disk gains
                // it even if no later Save happens. An empty configuration therefore goes through
                // seven consecutive saves, one per section.
                objConfig.Save(ConfigurationSaveMode.Full);
            }
            objWyBus = (CfgWyBusSection)objConfig.GetSection(C_WYBUS_SECTION_NAME);
            if (objWyBus == null)
            {
                objWyBus = new CfgWyBusSection();
                objConfig.Sections.Add(C_WYBUS_SECTION_NAME, objWyBus);
                objConfig.Save(ConfigurationSaveMode.Full);
            }

            objRecentDevices = (CfgRecentDevicesSection)objConfig.GetSection(C_RECENT_DEVICES);
            if (objRecentDevices == null)
            {
                objRecentDevices = new CfgRecentDevicesSection();
                objConfig.Sections.Add(C_RECENT_DEVICES, objRecentDevices);
                objConfig.Save(ConfigurationSaveMode.Full);
            }

            objMeasuring = (CfgMeasuringSection)objConfig.GetSection(C_MEASURING);
            if (objMeasuring == null)
            {
                objMeasuring = new CfgMeasuringSection();
                objConfig.Sections.Add(C_MEASURING, objMeasuring);
                objConfig.Save(ConfigurationSaveMode.Full);
            }

            objMeasurementDeviceMonitor = (CfgMeasurementDeviceMonitorSection)objConfig.GetSection(C_MEASUREMENT_DEVICE_MONITOR);
            if (objMeasurementDeviceMonitor == null)
            {
                objMeasurementDeviceMonitor = new CfgMeasurementDeviceMonitorSection();
                objConfig.Sections.Add(C_MEASUREMENT_DEVICE_MONITOR, objMeasurementDeviceMonitor);
                objConfig.Save(ConfigurationSaveMode.Full);
            }

            objMeasurementDeviceMonitorGroup = (CfgMeasurementDeviceMonitorGroupSection)objConfig.GetSection(C_MEASUREMENT_DEVICE_MONITOR_GROUP);
            if (objMeasurementDeviceMonitorGroup == null)
            {
                objMeasurementDeviceMonitorGroup = new CfgMeasurementDeviceMonitorGroupSection();
                objConfig.Sections.Add(C_MEASUREMENT_DEVICE_MONITOR_GROUP, objMeasurementDeviceMonitorGroup);
                objConfig.Save(ConfigurationSaveMode.Full);
            }

            objLaserKeySight = (CfgLaserKeySight)objConfig.GetSection(C_LASER_KEY_SIGHT);
            if (objLaserKeySight == null)
            {
                objLaserKeySight = new CfgLaserKeySight();
                objConfig.Sections.Add(C_LASER_KEY_SIGHT, objLaserKeySight);
                objConfig.Save(ConfigurationSaveMode.Full);
            }
        }

        /// <summary>
        /// Loads an explicit file without the backup or recovery steps; if opening fails, the
        /// previous objConfig is reused, or a NullReferenceException follows when none exists yet.
        /// </summary>
        public static void Load(String strConfigFile)
        {
            // The parameter hides the static strConfigFile field. Save therefore keeps copying the
            // file chosen by the parameterless Load to its backup path, not the file opened here.
            ExeConfigurationFileMap objFileMap = new ExeConfigurationFileMap();
            objFileMap.ExeConfigFilename = strConfigFile;

            try
            {
                objConfig = ConfigurationManager.OpenMappedExeConfiguration(objFileMap, ConfigurationUserLevel.None);
            }
            catch (System.Exception ex1)
            {
                ErrorEventArguments errorEventArguments = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex1);
                CTrace.TraceException(null, errorEventArguments);
            }

            // Missing sections are added and saved into the explicit file, so loading a file that
            // lacks some sections changes that file on disk.
            objGeneralSettings = (CfgGeneralSettings)objConfig.GetSection(C_GENERAL_SETTINGS);
            if (objGeneralSettings == null)
            {
                objGeneralSettings = new CfgGeneralSettings();
                objConfig.Sections.Add(C_GENERAL_SETTINGS, objGeneralSettings);
                objConfig.Save(ConfigurationSaveMode.Full);
            }
            objWyBus = (CfgWyBusSection)objConfig.GetSection(C_WYBUS_SECTION_NAME);
            if (objWyBus == null)
            {
                objWyBus = new CfgWyBusSection();
                objConfig.Sections.Add(C_WYBUS_SECTION_NAME, objWyBus);
                objConfig.Save(ConfigurationSaveMode.Full);
            }

            objRecentDevices = (CfgRecentDevicesSection)objConfig.GetSection(C_RECENT_DEVICES);
            if (objRecentDevices == null)
            {
                objRecentDevices = new CfgRecentDevicesSection();
                objConfig.Sections.Add(C_RECENT_DEVICES, objRecentDevices);
                objConfig.Save(ConfigurationSaveMode.Full);
            }

            objMeasuring = (CfgMeasuringSection)objConfig.GetSection(C_MEASURING);
            if (objMeasuring == null)
            {
                objMeasuring = new CfgMeasuringSection();
                objConfig.Sections.Add(C_MEASURING, objMeasuring);
                objConfig.Save(ConfigurationSaveMode.Full);
            }

            objMeasurementDeviceMonitor = (CfgMeasurementDeviceMonitorSection)objConfig.GetSection(C_MEASUREMENT_DEVICE_MONITOR);
            if (objMeasurementDeviceMonitor == null)
            {
                objMeasurementDeviceMonitor = new CfgMeasurementDeviceMonitorSection();
                objConfig.Sections.Add(C_MEASUREMENT_DEVICE_MONITOR, objMeasurementDeviceMonitor);
                objConfig.Save(ConfigurationSaveMode.Full);
            }

            objMeasurementDeviceMonitorGroup = (CfgMeasurementDeviceMonitorGroupSection)objConfig.GetSection(C_MEASUREMENT_DEVICE_MONITOR_GROUP);
            if (objMeasurementDeviceMonitorGroup == null)
            {
                objMeasurementDeviceMonitorGroup = new CfgMeasurementDeviceMonitorGroupSection();
                objConfig.Sections.Add(C_MEASUREMENT_DEVICE_MONITOR_GROUP, objMeasurementDeviceMonitorGroup);
                objConfig.Save(ConfigurationSaveMode.Full);
            }

            objLaserKeySight = (CfgLaserKeySight)objConfig.GetSection(C_LASER_KEY_SIGHT);
            if (objLaserKeySight == null)
            {
                objLaserKeySight = new CfgLaserKeySight();
                objConfig.Sections.Add(C_LASER_KEY_SIGHT, objLaserKeySight);
                objConfig.Save(ConfigurationSaveMode.Full);
            }
        }

        /// <summary>
        /// Finds the most recent version of the devices configuration file
        /// </summary>
        /// <param name="strConfigDirectory">Directory holding the configuration files</param>
        /// <returns>The most recent version found</returns>
        public static String GetMostRecentVersion(String strConfigDirectory)
        {
            String strStringVersion = "0.0.0.0";
            List<String> mostRecentVersion = new List<string>();
            try
            {
                // Product versions that begin with "70" and all other product versions search
                // disjoint file-name prefixes, so each kind of product seeds only from its own
                // files.
                List<String> files = new List<string>();
                // Products with version 70 consider only V70 files, while all other products
                // consider only V2 files; backup files are excluded in both cases.
                if (Application.ProductVersion.StartsWith("70"))
                {
                    // The name check is case-sensitive, while the ".backup" check lowercases the
                    // path first, so backup files are excluded whatever their casing.
                    files = Directory.GetFiles(strConfigDirectory).Where(p => p.Contains("Calsaria.Mts.Devices_V70") && (p.ToLower().Contains(".backup") == false)).ToList();
                } else {
                    files = Directory.GetFiles(strConfigDirectory).Where(p => p.Contains("Calsaria.Mts.Devices_V2") && (p.ToLower().Contains(".backup") == false)).ToList();
                }
                for (int i = 0; i < files.Count; i++)
                {
                    String versionString = files[i].Split('\\').Last();
                    versionString = versionString.Split('_').Last();
                    versionString = versionString.Replace("V", "").Replace(".xml", "");
                    if (versionString.Split('.').All(s => { int n; return int.TryParse(s, out n); }))
                    {
                        mostRecentVersion.Add(versionString);
                    }
                }

                // Collected all version strings.
                for (int i = 0; i < mostRecentVersion.Count; i++)
                {
                    var version = mostRecentVersion[i].Split('.');
                    var mostRecent = strStringVersion.Split('.');

                    for (int j = 0; j < Math.Min(version.Length, mostRecent.Length); j++)
                    {
                        // Only version strings whose parts are all numeric were collected above.
                        if (Convert.ToInt32(version[j]) > Convert.ToInt32(mostRecent[j]))
                        {
                            strStringVersion = mostRecentVersion[i];
                            break;
                        }
                        else if (Convert.ToInt32(version[j]) == Convert.ToInt32(mostRecent[j]))
                        {
                            // A tie moves on to the next part. If every compared part ties, the
                            // loop ends without replacing the current best.
                            continue;
                        }
                        else
                        {
                            break;
                        }
                    }
                }
            }
            catch (IOException ex)
            {
                ErrorEventArguments errorEventArguments = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(null, errorEventArguments);
            }
            // The string is returned exactly as it was parsed from the file name, so Load can
            // rebuild the seed file name by putting it between "_V" and ".xml".
            return strStringVersion;
        }
        #endregion Load

        #endregion Public Methods
    }
}
