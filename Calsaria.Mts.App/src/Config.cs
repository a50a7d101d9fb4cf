/*
 * Loads the application's XML configuration once, in the static constructor, and exposes its four
 * sections as static properties. The file name carries the executing assembly's version. When a
 * new version first runs, the newest earlier file of the same product family is copied forward. A
 * load that fails falls back to a backup copy and then to defaults. Missing sections are created
 * and saved at once, and Save writes the file before refreshing its backup.
 */
namespace Calsaria.Mts.App;

using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Calsaria.Mts.Measurement;

public class Config
{

  #region consts

  /// <summary>
  /// Section names as they appear in the XML file. Renaming one makes existing files look as if the
  /// section is missing, so a new section with defaults would be created.
  /// </summary>
  private const string C_GENERAL_SETTINGS = "general_settings";
  private const string C_PROCESS_FLOW     = "process_flow";
  private const string C_APPEARANCE       = "appearance";
  private const string C_LAST_SETTINGS    = "last_settings";

  #endregion

  #region private properties

  private static Configuration objConfig;

  private static CfgGeneralSettings objGeneralSettings;
  private static CfgProcessFlow objProcessFlow;
  private static CfgAppearance objAppearance;
  private static CfgLastSettings objLastSettings;

  /// <summary>
  /// Path of the file for the running assembly version, with the version after "_V". The backup
  /// path adds ".backup" before ".xml".
  /// </summary>
  private static String strConfigFile;
  private static string strBackupConfigFile;

  #endregion

  #region public properties

  public static CfgGeneralSettings GeneralSettings
  {
    get { return objGeneralSettings; }
    set { objGeneralSettings = value; }
  }

  public static CfgProcessFlow ProcessFlow
  {
    get { return objProcessFlow; }
    set { objProcessFlow = value; }
  }

  public static CfgAppearance Appearance
  {
    get { return objAppearance; }
    set { objAppearance = value; }
  }

  public static CfgLastSettings LastSettings
  {
    get { return objLastSettings; }
    set { objLastSettings = value; }
  }

  #endregion

  #region constructor

  /// <summary>
  /// Runs on first use of Config, so any settings access can trigger directory creation, file
  /// copies and saves.
  /// </summary>
  static Config()
  {
    objGeneralSettings = null;
    objProcessFlow     = null;
    objAppearance      = null;
    objLastSettings    = null;

    //Find the most recent config file version
    String strConfigDirectory = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\";
    strConfigDirectory += Application.CompanyName + "\\";
    strConfigDirectory += Application.ProductName + "\\config\\";

    if (!Directory.Exists(strConfigDirectory))
      Directory.CreateDirectory(strConfigDirectory);

    // Source to copy from when no versioned earlier file is found: an unversioned file in the same
    // directory.
    String strConfigFileNoUpgrade = strConfigDirectory + "Calsaria.Mts.App.xml";

    strConfigFile = strConfigDirectory + "Calsaria.Mts.App_V" + Assembly.GetExecutingAssembly().GetName().Version.ToString() + ".xml";
    strBackupConfigFile = strConfigDirectory + "Calsaria.Mts.App_V" + Assembly.GetExecutingAssembly().GetName().Version.ToString() + ".backup.xml";

    var strMostRecentConfigFileVersion = GetMostRecentVersion(strConfigDirectory);

    if (strMostRecentConfigFileVersion != String.Empty && strMostRecentConfigFileVersion != "0.0.0.0")
    {
      strConfigFileNoUpgrade = strConfigDirectory + "Calsaria.Mts.App_V" + strMostRecentConfigFileVersion + ".xml";
    }

    //Copy config file of the most recent version to new version
    ExeConfigurationFileMap configurationFileMap;
    try
    {
      // Copies only when the running version has no file yet, so an existing file for this version
      // is never replaced. The source can be newer than the running version if a later version ran
      // here before.
      if (File.Exists(strConfigFileNoUpgrade) && (!File.Exists(strConfigFile)))
      {
        File.Copy(strConfigFileNoUpgrade, strConfigFile);
      }
    }
    catch (IOException ex)
    {
      ErrorEventArguments cea = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
      CTrace.TraceException(null, cea);
    }

    //Open the configuration file
    configurationFileMap = new ExeConfigurationFileMap();
    configurationFileMap.ExeConfigFilename = strConfigFile;

    try
    {
      // Opening a mapped configuration for a file that does not exist gives an empty
      // configuration, so this catch is reached only for a file that exists but cannot be loaded.
      objConfig = ConfigurationManager.OpenMappedExeConfiguration(configurationFileMap, ConfigurationUserLevel.None);
    }
    catch (Exception ex)
    {
      ErrorEventArguments cea = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
      CTrace.TraceException(null, cea);

      //Delete config file that could not be loaded and try to restore the backup config file
      System.IO.File.Delete(strConfigFile);

      try
      {
        if (File.Exists(strBackupConfigFile))
        {
          File.Copy(strBackupConfigFile, strConfigFile, true);
        }
      }
      catch (IOException ioe)
      {
        cea = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ioe);
        CTrace.TraceException(null, cea);
      }

      try
      {
        // Second attempt, which reads the restored backup or, if there was no backup, finds no
        // file and starts empty.
        objConfig = ConfigurationManager.OpenMappedExeConfiguration(configurationFileMap, ConfigurationUserLevel.None);
      }
      catch (Exception ex2)
      {
        //Delete both config files, now it should work with the default settings
        cea = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex2);
        CTrace.TraceException(null, cea);

        File.Delete(strConfigFile);
        File.Delete(strBackupConfigFile);

        // With both files deleted, this open starts from an empty configuration. An exception here
        // is not caught in this constructor.
        objConfig = ConfigurationManager.OpenMappedExeConfiguration(configurationFileMap, ConfigurationUserLevel.None);
      }
    }

    // Get the configuration sections now
    objGeneralSettings = (CfgGeneralSettings)objConfig.GetSection(C_GENERAL_SETTINGS);
    if (objGeneralSettings == null)
    {
      objGeneralSettings = new CfgGeneralSettings();
      objConfig.Sections.Add(C_GENERAL_SETTINGS, objGeneralSettings);
      objGeneralSettings.SectionInformation.ForceDeclaration(true);
      objConfig.Save(ConfigurationSaveMode.Full);
    }

    objProcessFlow = (CfgProcessFlow)objConfig.GetSection(C_PROCESS_FLOW);
    if (objProcessFlow == null)
    {
      objProcessFlow = new CfgProcessFlow();
      objConfig.Sections.Add(C_PROCESS_FLOW, objProcessFlow);
      objConfig.Save(ConfigurationSaveMode.Full);
    }

    objAppearance = (CfgAppearance)objConfig.GetSection(C_APPEARANCE);
    if (objAppearance == null)
    {
      objAppearance = new CfgAppearance();
      objConfig.Sections.Add(C_APPEARANCE, objAppearance);
      objConfig.Save(ConfigurationSaveMode.Full);
    }

    objLastSettings = (CfgLastSettings)objConfig.GetSection(C_LAST_SETTINGS);
    if (objLastSettings == null)
    {
      objLastSettings = new CfgLastSettings();
      objConfig.Sections.Add(C_LAST_SETTINGS, objLastSettings);
      objConfig.Save(ConfigurationSaveMode.Full);
    }
  }

  #endregion

  #region public methods

  /// <summary>
  /// Get the most recent config file version of the application, which is 2.x or 70.x depending on the product version
  /// </summary>
  /// <param name="strConfigDirectory">path of config directory</param>
  /// <returns>Version name being part of the filename, e.g. Calsaria.Mts.App_V70.0.3040.0.xml => "70.0.3040.0"</returns>
  public static string GetMostRecentVersion(String strConfigDirectory)
  {
    String strMostRecentConfigFileVersion = "0.0.0.0";

    var lstStrVersions = new List<String>();

    try
    {
      var lstStrConfigFiles = new List<string>();

      //Keep config file if application version is starting with 70
      if (Application.ProductVersion.StartsWith("70"))
        lstStrConfigFiles = Directory.GetFiles(strConfigDirectory).Where(p => p.Contains("Calsaria.Mts.App_V70") && !p.ToLower().Contains(".backup")).ToList();
      else
        lstStrConfigFiles = Directory.GetFiles(strConfigDirectory).Where(p => p.Contains("Calsaria.Mts.App_V2") && !p.ToLower().Contains(".backup")).ToList();

      for (int i = 0; i < lstStrConfigFiles.Count; i++)
      {
        // Example: ...\Calsaria.Mts.App_V70.0.3040.0.xml gives "V70.0.3040.0.xml", then
        // "70.0.3040.0".
        var strConfigFileVersion = lstStrConfigFiles[i].Split('\\').Last();
        strConfigFileVersion = strConfigFileVersion.Split('_').Last();
        strConfigFileVersion = strConfigFileVersion.Replace("V", "").Replace(".xml", "");
        // Skips names such as V70.0.3040.0.old.xml, whose parts are not all integers, so the
        // Convert.ToInt32 calls below cannot fail on format.
        if (strConfigFileVersion.Split('.').All(s => int.TryParse(s, out _)))
          lstStrVersions.Add(strConfigFileVersion);
      }

      //Find most recent application version and compare it with this application version
      for (int i = 0; i < lstStrVersions.Count; i++)
      {
        var strLstVersion = lstStrVersions[i].Split('.');
        var strVersion = strMostRecentConfigFileVersion.Split('.');
        for (int j = 0; j < Math.Min(strLstVersion.Length, strVersion.Length); j++)
        {
          // Only versions whose parts are all numeric were added to the list above.
          if (Convert.ToInt32(strLstVersion[j]) > Convert.ToInt32(strVersion[j]))
          {
            strMostRecentConfigFileVersion = lstStrVersions[i];
            break;
          }
          else if (Convert.ToInt32(strLstVersion[j]) == Convert.ToInt32(strVersion[j]))
          {
            continue;
          }
          else
            break;
        }
      }
    }
    catch (IOException ex)
    {
      ErrorEventArguments cea = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
      CTrace.TraceException(null, cea);
    }

    return strMostRecentConfigFileVersion;
  }

  #endregion

  #region public methods

  /// <summary>
  /// Modified mode writes only values that have changed.
  /// </summary>
  public static void Save()
  {
    Save(ConfigurationSaveMode.Modified);
  }

  /// <summary>
  /// In Full mode, ForceSave is set on the general-settings and process-flow sections so they are
  /// written even when unchanged, then reset afterwards. The other sections rely on the save mode
  /// alone.
  /// </summary>
  public static void Save(ConfigurationSaveMode configurationSaveMode)
  {
    if (configurationSaveMode == ConfigurationSaveMode.Full)
    {
      objGeneralSettings.SectionInformation.ForceSave = objProcessFlow.SectionInformation.ForceSave = true;
    }
    // Save the configuration file.
    objConfig.Save(configurationSaveMode);

    if (configurationSaveMode == ConfigurationSaveMode.Full)
    {
      objGeneralSettings.SectionInformation.ForceSave = objProcessFlow.SectionInformation.ForceSave = false;
    }

    //Backup config file
    try
    {
      File.Copy(strConfigFile, strBackupConfigFile, true);
    }
    catch (IOException ex)
    {
      ErrorEventArguments cea = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
      CTrace.TraceException(null, cea);
    }
  }

  #endregion

} // end of class
