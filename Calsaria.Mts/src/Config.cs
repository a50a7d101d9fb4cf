/*
 * Loads and saves the program's configuration file under the common application data folder and
 * exposes its trace and general settings sections as static properties. The static constructor
 * opens the file and falls back to the backup copy when it cannot be opened. It then adds and
 * saves any missing section with its defaults. Save writes the file and then copies it over the
 * backup. CTrace reads Trace in its own static constructor, so the first trace call loads this
 * file.
 */
using System;
using System.Configuration;
using System.IO;
using System.Windows.Forms;

namespace Calsaria.Mts
{
    public class Config
    {
        private const string C_TRACE_SECTION = "trace";
        private const string C_GENERAL_SETTINGS = "general_settings";

        private static Configuration objConfig;
        
        private static CfgTraceSection objTrace;

        private static CfgGeneralSettings objGeneralSettings;

        private static string strConfigFile;
        private static string strBackupConfigFile;

        //---------------------------------------------------------------
        public static CfgTraceSection Trace
        {
            get { return objTrace; }
            set { objTrace = value; }
        }

        //---------------------------------------------------------------
        public static CfgGeneralSettings GeneralSettings
        {
            get { return objGeneralSettings; }
            set { objGeneralSettings = value; }
        }
        //---------------------------------------------------------------
        static Config()
        {
            // Folders
            string strCommonConfigFolder = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\";
            strCommonConfigFolder += Application.CompanyName+@"\";
            strCommonConfigFolder += Application.ProductName+@"\config\";
            if (Directory.Exists(strCommonConfigFolder) == false)
            {
                Directory.CreateDirectory(strCommonConfigFolder);
            }

            // Files
            strConfigFile = strCommonConfigFolder + "Calsaria.Mts.xml";
            // The backup sits in the same folder; every Save refreshes it, and it is read only
            // when the main file fails to open.
            strBackupConfigFile = strCommonConfigFolder + "Calsaria.Mts.Backup.xml";


            
            ExeConfigurationFileMap fileMap = new ExeConfigurationFileMap();
            fileMap.ExeConfigFilename = strConfigFile;
            try
            {
                // A malformed file makes this throw, which sends control to the recovery branch.
                Config.objConfig = ConfigurationManager.OpenMappedExeConfiguration(fileMap, ConfigurationUserLevel.None);
            }
            catch // Open file, but something is wrong. Therefore, delete and use backup
            {
                // The damaged file is deleted first, so if no backup exists the reopen below
                // starts from an empty configuration.
                File.Delete(strConfigFile);
                try
                {
                    try
                    {
                        if (File.Exists(strBackupConfigFile))
                        {
                            // overwrite is false because the target was just deleted.
                            File.Copy(strBackupConfigFile, strConfigFile, overwrite: false);
                        }
                    }
                    catch (IOException) // App should not break on a missing config file or incompatible versioning
                    {
                    }
                }
                finally
                {
                    // Runs even when the copy failed. If this second open throws too, the
                    // exception leaves the static constructor, and every later use of Config
                    // throws TypeInitializationException.
                    Config.objConfig = ConfigurationManager.OpenMappedExeConfiguration(fileMap, ConfigurationUserLevel.None);
                }
            }

            // Get General Settings Section
            Config.objGeneralSettings = (CfgGeneralSettings)Config.objConfig.GetSection(C_GENERAL_SETTINGS);
            // GetSection returns null when the file has no such section; a new section with
            // default values is added and written at once.
            if (Config.objGeneralSettings == null)
            {
                Config.objGeneralSettings = new CfgGeneralSettings();
                Config.objConfig.Sections.Add(C_GENERAL_SETTINGS, Config.objGeneralSettings);
                Config.objConfig.Save(ConfigurationSaveMode.Modified);
            }

            // Get Trace Settings Section
            Config.objTrace = (CfgTraceSection)Config.objConfig.GetSection(C_TRACE_SECTION);
            if (Config.objTrace == null)
            {
                Config.objTrace = new CfgTraceSection();
                Config.objConfig.Sections.Add(C_TRACE_SECTION, Config.objTrace);
                Config.objConfig.Save(ConfigurationSaveMode.Modified);
            }
        }
        //---------------------------------------------------------------
        public static void Save()
        {
            Save(ConfigurationSaveMode.Modified);
        }
        //---------------------------------------------------------------
        public static void Save(ConfigurationSaveMode configurationSaveMode)
        {
            // Do we need a full save after a convert?
            if (configurationSaveMode == ConfigurationSaveMode.Full)
            {
                // ForceSave makes a Full save write both sections even when unchanged; it is
                // cleared afterwards so later Modified saves skip untouched sections.
                Config.objTrace.SectionInformation.ForceSave = Config.objGeneralSettings.SectionInformation.ForceSave = true;
            }

            // Save new config file
            Config.objConfig.Save(configurationSaveMode);

            // Reset force flag to avoid an unnecessary save in the future.
            if (configurationSaveMode == ConfigurationSaveMode.Full)
            {
                Config.objTrace.SectionInformation.ForceSave = Config.objGeneralSettings.SectionInformation.ForceSave = false;
            }

            // Save backup file
            try
            {
                // Only IOException is caught, so a failed copy leaves the previous backup in place
                // while the main file is already saved.
                if (File.Exists(strBackupConfigFile) == false)
                {
                    File.Create(strBackupConfigFile).Dispose(); // Create a new one with one command, and forget it (dispose)
                }

                File.Copy(strConfigFile, strBackupConfigFile, overwrite: true);
            }
            catch (IOException) // App should not break on a missing config file or incompatible versioning
            {
            }
        }
        //---------------------------------------------------------------
    }// End of Config
}
