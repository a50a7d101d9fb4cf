using System;
using System.Collections.Generic;
using System.Linq;

using System.Configuration;
using System.Windows.Forms;
using System.IO;

namespace Calsaria.Mts.Database
{
    public class Config
    {
        //Constants
        private const string C_CONNECTION_SECTION = "connection";
        private static System.Configuration.Configuration objConfig;
        private static CfgConnectionSection objConnection;
        private static string strConfigFile;
        private static string strBackupConfigFile;

        public static CfgConnectionSection Connection
        {
            get { return objConnection; }
            set { objConnection = value; }
        }

        /// <summary>
        /// This construtor is run once per instance of the entire application
        /// </summary>
        static Config()
        {
            string strConfigDirectory = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\";
            strConfigDirectory = strConfigDirectory + Application.CompanyName + @"\";
            strConfigDirectory = strConfigDirectory + Application.ProductName + @"\config\";
            if (!Directory.Exists(strConfigDirectory))
            {
                Directory.CreateDirectory(strConfigDirectory);
            }

            string strPreviousConfigFile = strConfigDirectory + "Calsaria.Mts.Database.xml";
            strConfigFile = strConfigDirectory + "Calsaria.Mts.Database_V" + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString() + ".xml";
            strBackupConfigFile = strConfigDirectory + "Calsaria.Mts.Database_V" + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString() + ".backup.xml";

            // let's get the next highest version
            string strVersionNumber = GetMostRecentVersion(strConfigDirectory);
            // if there is a more recent version
            if (strVersionNumber != string.Empty && strVersionNumber != "0.0.0.0")
            {
                strPreviousConfigFile = strConfigDirectory + "Calsaria.Mts.Database_V" + strVersionNumber + ".xml";
            }


            // File map through which the configuration is loaded
            ExeConfigurationFileMap fmap;

            // copy the previous version file to the current version file

            try
            {
                if (File.Exists(strPreviousConfigFile) && (!File.Exists(strConfigFile)))
                {
                    File.Copy(strPreviousConfigFile, strConfigFile);
                }
            }
            catch (System.IO.IOException ex)
            {
                ErrorEventArguments er = new ErrorEventArguments(System.Reflection.MethodInfo.GetCurrentMethod(), ex);
                CTrace.TraceException(null, er);                
            }

            fmap = new ExeConfigurationFileMap();

            // change the mapping to use to the current configuration
            fmap.ExeConfigFilename = strConfigFile;

            // open the configuration with the file map
            try
            {
                objConfig = ConfigurationManager.OpenMappedExeConfiguration(fmap, ConfigurationUserLevel.None);
            }
            catch (System.Exception ex)
            {
                // this configuration can go funny!
                ErrorEventArguments er = new ErrorEventArguments(System.Reflection.MethodInfo.GetCurrentMethod(), ex);
                CTrace.TraceException(null, er);

                // we will only support one backup
                File.Delete(strConfigFile);

                try
                {
                    if (File.Exists(strBackupConfigFile))
                    {
                        File.Copy(strBackupConfigFile, strConfigFile, true);
                    }
                }
                catch (System.IO.IOException exio)
                {
                    er = new ErrorEventArguments(System.Reflection.MethodInfo.GetCurrentMethod(), exio);
                    CTrace.TraceException(null, er);  
                }

                try
                {
                    objConfig = ConfigurationManager.OpenMappedExeConfiguration(fmap, ConfigurationUserLevel.None);
                }
                catch (System.Exception erc)
                {
                    er = new ErrorEventArguments(System.Reflection.MethodInfo.GetCurrentMethod(), erc);
                    CTrace.TraceException(null, er);

                    // cleanup and regenerate the configuration
                    File.Delete(strConfigFile);
                    File.Delete(strBackupConfigFile);

                    // recall because the files were deleted! We should have a default file now
                    objConfig = ConfigurationManager.OpenMappedExeConfiguration(fmap, ConfigurationUserLevel.None);
                }
            }

            // populate the section to this moment 
            objConnection = (CfgConnectionSection)objConfig.GetSection(C_CONNECTION_SECTION);

            if (objConnection == null)
            {
                // If none was specified in this instance,
                // create a default section with whatever hard-coded
                // defaults you want.
                objConnection = new CfgConnectionSection();

                // Add the empty new section it so that it is persisted
                // only the first time the section is created.
                objConfig.Sections.Add(C_CONNECTION_SECTION, objConnection);
                objConfig.Save(ConfigurationSaveMode.Modified);
            }
        }

        public static string GetMostRecentVersion(string strConfigDirectory)
        {
            string strReturn = "0.0.0.0";

            List<string> lstVersions = new List<string>();

            try
            {
                List<string> lstConfigFileNames = new List<string>();
                // depending on the process from what we are starting off, if we are a resource db then the config file starts with another prefix
                if (Application.ProductVersion.StartsWith("70"))
                {
                    lstConfigFileNames = Directory.GetFiles(strConfigDirectory).Where(p => p.Contains("Calsaria.Mts.Database_V70") && !p.ToLower().Contains(".backup")).ToList();
                }
                else
                {
                    lstConfigFileNames = Directory.GetFiles(strConfigDirectory).Where(p => p.Contains("Calsaria.Mts.Database_V2") && !p.ToLower().Contains(".backup")).ToList();
                }

                for (int i = 0; i < lstConfigFileNames.Count; i++)
                {
                    // expecting "Calsaria.Mts.Database_V2.6.0.0.xml"
                    // then extract the version
                    string strFileOnly = lstConfigFileNames[i].Split('\\').Last();
                    // now we have "Calsaria.Mts.Database_V2.6.0.0"
                    strFileOnly = strFileOnly.Split('_').Last();
                    // now we have "V2.6.0.0"
                    strFileOnly = strFileOnly.Replace("V", "").Replace(".xml", "");
                    // now we have our version 2.6.0.0
                    lstVersions.Add(strFileOnly);
                }

                for (int i = 0; i < lstVersions.Count; i++)
                {
                    string[] strVersionSplit = lstVersions[i].Split('.');
                    if (strVersionSplit.Any(s => { int iPart; return !int.TryParse(s, out iPart); }))
                    {
                        // not a version number, ignore this file
                        continue;
                    }
                    string[] strReturnSplit = strReturn.Split('.');

                    for (int j = 0; j < Math.Min(strVersionSplit.Length, strReturnSplit.Length); j++)
                    {
                        if (System.Convert.ToInt32(strVersionSplit[j]) > System.Convert.ToInt32(strReturnSplit[j]))
                        {
                            strReturn = lstVersions[i];
                            break;
                        }
                        else if (System.Convert.ToInt32(strVersionSplit[j]) == System.Convert.ToInt32(strReturnSplit[j]))
                        {
                            // skip and look at the next value
                        }
                        else
                        {
                            // it is less than the max therefore we do not carry onwards
                            break;
                        }
                    }
                }

            }
            catch (System.IO.IOException ex)
            {
                ErrorEventArguments er = new ErrorEventArguments(System.Reflection.MethodInfo.GetCurrentMethod(), ex);
                CTrace.TraceException(null, er);                     
            }

            return strReturn;
        }
        /// <summary>
        /// Save our changed made to the configuration
        /// </summary>
        public static void Save()
        {
            Save(ConfigurationSaveMode.Modified);
        }

        /// <summary>
        /// Save our changed made to the configuration
        /// </summary>
        public static void Save(ConfigurationSaveMode configurationSaveMode)
        {
            if (configurationSaveMode == ConfigurationSaveMode.Full)
            {
                objConnection.SectionInformation.ForceSave = true;
            }
            objConfig.Save(configurationSaveMode);

            if (configurationSaveMode == ConfigurationSaveMode.Full)
            {
                objConnection.SectionInformation.ForceSave = false;
            }

            try
            {
                File.Copy(strConfigFile, strBackupConfigFile, true);
            }
            catch (System.IO.IOException ex)
            {
                ErrorEventArguments er = new ErrorEventArguments(System.Reflection.MethodInfo.GetCurrentMethod(), ex);
                CTrace.TraceException(null, er);                         
            }
        }
    }

    /// <summary>
    /// For reading and saving settings of configuration
    /// </summary>
    public class CfgConnectionSection : ConfigurationSection
    {
        public CfgConnectionSection()
        {
        }

        [ConfigurationProperty("database_file_name",
                DefaultValue = "calsariaSPEC.sdf", IsRequired = false)]
        public string DatabaseFileName
        {
            get { return Convert.ToString(this["database_file_name"]); }
            set { this["database_file_name"] = value; }
        }

        [ConfigurationProperty("max_database_size",
                DefaultValue = "512", IsRequired = false)]
        public Int16 MaxDatabaseSize
        {
            get { return Convert.ToInt16(this["max_database_size"]); }
            set { this["max_database_size"] = value; }
        }
    }
}
