/*
 * Keeps this program's settings in an XML file under the common application data folder, with one
 * file per assembly version plus a backup copy of it. On load, Config picks the newest matching
 * versioned file, copies it forward under the current version's name if that name is still
 * missing, and opens it through ConfigurationManager. If the file cannot be opened it falls back
 * to the backup, and then to an empty file. Each of the six sections is then read or, when absent,
 * created with defaults and written at once. CfgLineElement and CfgGeneralSettings are section
 * content: line styles per step state, and unit and format choices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Configuration;
using System.Drawing;
using System.Reflection;
using Calsaria.Support.Units;
using System.ComponentModel;
using System.IO;
using System.IO.IsolatedStorage;
using System.Windows.Forms;

namespace Calsaria.Mts.Measurement
{
  /// <summary>
  ///
  /// </summary>
  public static class Config                            // Calsaria.Mts.Measurement
  {
    #region private constant

    /// <summary></summary>
    private const string C_GENERAL_SETTINGS = "general_settings";
    /// <summary></summary>
    private const string C_MEASUREMENT_LAYOUT_PREVIEW_SECTION_NAME = "measurement_layout_preview";
    /// <summary></summary>
    private const string C_MEASUREMENT_DESCRIPTION = "gui_measurement_description";
    /// <summary></summary>
    private const string C_PROCESS_FLOW = "process_flow";
    /// <summary></summary>
    private const string C_MEASUREMENT_PROPOSAL = "measurement_proposal";
    /// <summary></summary>
    private const string C_IMPORT_EXPORT = "import_export";

    #endregion

    #region private readonly

    /// <summary></summary>
    private static Configuration objConfig;

    #endregion

    #region private variable

    /// <summary></summary>
    private static CfgGeneralSettings objGeneralSettings;

    /// <summary></summary>
    private static CfgMeasurementLayoutSection objMeasurementLayout;

    /// <summary></summary>
    private static CfgMeasurementDescriptionSection objMeasurementDescription;
    /// <summary></summary>
    private static CfgProcessFlowSection objProcessFlow;
    /// <summary></summary>
    private static CfgMeasurementProposal objMeasurementProposal;
    /// <summary></summary>
    private static CfgImportExport objImportExport;

    /// <summary></summary>
    private static string strConfigFile;

    /// <summary></summary>
    private static string strBackupConfigFile;

    #endregion

    #region public property

    /// <summary></summary>
    public static CfgGeneralSettings GeneralSettings
    {
      get { return objGeneralSettings; }
      // The setter only swaps the cached reference, as do the other section setters below. It does
      // not add the object to the opened configuration, and objConfig.Save writes the section
      // instances held in that configuration.
      set { objGeneralSettings = value; }
    }

    /// <summary></summary>
    public static CfgMeasurementLayoutSection MeasurementLayout
    {
      get { return objMeasurementLayout; }
      set { objMeasurementLayout = value; }
    }

    /// <summary></summary>
    public static CfgMeasurementDescriptionSection MeasurementDescription
    {
      get { return objMeasurementDescription; }
      set { objMeasurementDescription = value; }
    }

    /// <summary></summary>
    public static CfgProcessFlowSection ProcessFlow
    {
      get { return objProcessFlow; }
      set { objProcessFlow = value; }
    }

    /// <summary></summary>
    public static CfgMeasurementProposal MeasurementProposal
    {
      get { return objMeasurementProposal; }
      set { objMeasurementProposal = value; }
    }

    /// <summary></summary>
    public static CfgImportExport ImportExport
    {
      get { return objImportExport; }
      set { objImportExport = value; }
    }

    #endregion

    #region Constructors /////////////////////////////////////////////////////

    /// <summary>
    /// Static constructor, loads the configuration
    /// </summary>
    static Config()
    {
      // Because Load runs here, the first touch of any member (a property, Save or Load(string))
      // opens the default versioned file. If an exception escapes Load, it surfaces as a
      // TypeInitializationException and the class cannot be used for the rest of the run.
      Load();
    }

    #endregion

    #region Save and Load

    /// <summary>Save Values</summary>
    public static void Save()
    {
      // Modified mode writes only values that differ from what was loaded. Use the overload with
      // Full to write every section's values.
      Save(ConfigurationSaveMode.Modified);
    }

    /// <summary>Save Values</summary>
    public static void Save(ConfigurationSaveMode configurationSaveMode)
    {
      // Full mode needs ForceSave on the sections so that their values are written even when they
      // match defaults.
      if (configurationSaveMode == ConfigurationSaveMode.Full)
      {
        // Bugfix Value need to be saved to Section otherwise Section is ignored
        SectionInformation objGeneralSettingsSectionInformation = objGeneralSettings.SectionInformation;
        SectionInformation objMeasurementLayoutSectionInformation = objMeasurementLayout.SectionInformation;

        // The chained assignment sets ForceSave on the general, layout, description and process
        // flow sections only. The proposal and import/export sections are written under the normal
        // Full-mode rules.
        objGeneralSettingsSectionInformation.ForceSave = objMeasurementLayoutSectionInformation.ForceSave = objMeasurementDescription.SectionInformation.ForceSave = objProcessFlow.SectionInformation.ForceSave = true;
      }

      // The write goes to the file that objConfig was opened from. After Load(string), that is the
      // file passed there.
      objConfig.Save(configurationSaveMode);

      if (configurationSaveMode == ConfigurationSaveMode.Full)
      {
        // Bugfix must be reset otherwise there is alway a full save
        SectionInformation objGeneralSettingsSectionInformation = objGeneralSettings.SectionInformation;
        SectionInformation objMeasurementLayoutSectionInformation = objMeasurementLayout.SectionInformation;

        // The flags are cleared right after the write. If they stayed set, every later Modified
        // save would still write these sections in full.
        objGeneralSettingsSectionInformation.ForceSave = objMeasurementLayoutSectionInformation.ForceSave = objMeasurementDescription.SectionInformation.ForceSave = objProcessFlow.SectionInformation.ForceSave = false;
      }

      try
      {
        // The backup is overwritten with the file just saved, so it mirrors the last successful
        // Save. The copy source is always the versioned path set by the parameterless Load.
        File.Copy(strConfigFile, strBackupConfigFile, true);
      }
      catch (IOException objIOException)
      {
        ErrorEventArguments objErrorEventArguments =
          new ErrorEventArguments(MethodBase.GetCurrentMethod(), objIOException);
        // A failed backup copy is only traced. Save still returns normally, and the previous
        // backup stays as it was.
        CTrace.TraceException(null, objErrorEventArguments);
      }
    }

    /// <summary>read Values from config</summary>
    public static void Load()
    {
      // Config directory in the common application data:
      //%ProgramData%\<company>\<product>\config
      string strConfigDirectory =
        System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + @"\";
      // The path becomes <CommonApplicationData>\<CompanyName>\<ProductName>\config\, and
      // Application supplies the company and product names.
      strConfigDirectory += Application.CompanyName + @"\";
      strConfigDirectory += Application.ProductName + @"\" + "config" + @"\";

      //if Directory in ProgramData not extis create one
      if (!Directory.Exists(strConfigDirectory))
      {
        // CreateDirectory builds every missing folder along the path, so a fresh machine gets the
        // whole chain.
        Directory.CreateDirectory(strConfigDirectory);
      }

      // Solution and path of first start file in config directory
      string strOriginalConfigFile = strConfigDirectory + @"Calsaria.Mts.Measurement" + ".xml";

      // Solution and path of config file including the current version number
      strConfigFile = strConfigDirectory + @"Calsaria.Mts.Measurement" + "_V" +
                      Assembly.GetExecutingAssembly().GetName().Version.ToString() + ".xml";

      // Get the most recent version of the config
      string strRecentVersion = GetMostRecentVersion(strConfigDirectory);

      // take the most recent file
      if (strRecentVersion != string.Empty && strRecentVersion != "0.0.0.0")
      {
        strOriginalConfigFile = strConfigDirectory + @"Calsaria.Mts.Measurement" +
                  "_V" + strRecentVersion + ".xml";
      }

      // Copy and paste Config if not extist
      try
      {
        // A file that already exists for the current version is never overwritten. If the newest
        // version found is the current one, source and target are the same file, and the copy is
        // skipped.
        if ((File.Exists(strOriginalConfigFile)) && !File.Exists(strConfigFile))
        {
          File.Copy(strOriginalConfigFile, strConfigFile);
        }
      }
      catch (IOException objIOException)
      {
        // A failed copy is traced and loading goes on. The open below then works on whatever file
        // exists under the current version's name.
        ErrorEventArguments objErrorEventArguments =
          new ErrorEventArguments(MethodBase.GetCurrentMethod(), objIOException);
        CTrace.TraceException(null, objErrorEventArguments);
      }

      // Solution and path of the backup file
      strBackupConfigFile = strConfigDirectory + @"Calsaria.Mts.Measurement" + "_V" +
                            Assembly.GetExecutingAssembly().GetName().Version.ToString() + ".backup.xml";
      // The file map lets ConfigurationManager treat an arbitrary XML file as an executable
      // configuration file.
      ExeConfigurationFileMap objFileMap = new ExeConfigurationFileMap();
      objFileMap.ExeConfigFilename = strConfigFile;
      try
      {
        // This is the first attempt. It fails when the file exists but cannot be parsed as a
        // configuration file.
        objConfig = ConfigurationManager.OpenMappedExeConfiguration(objFileMap, ConfigurationUserLevel.None);
      }
      catch (Exception objException)
      {
        ErrorEventArguments objErrorEventArguments =
          new ErrorEventArguments(MethodBase.GetCurrentMethod(), objException);
        // After the failure is traced, the unreadable file is deleted so that the backup can take
        // its place.
        CTrace.TraceException(null, objErrorEventArguments);

        // Original File is faulty delete it
        File.Delete(strConfigFile);

        try
        {
          // Make a copy of the backup and restore it
          if (File.Exists(strBackupConfigFile))
          {
            // The backup has the same version in its name, so restoring it never mixes in settings
            // from another version.
            File.Copy(strBackupConfigFile, strConfigFile);
          }
        }
        catch (IOException objIOException)
        {
          objErrorEventArguments =
            new ErrorEventArguments(MethodBase.GetCurrentMethod(), objIOException);
          CTrace.TraceException(null, objErrorEventArguments);
        }

        try
        {
          // This is the second attempt, on the restored backup. If no backup existed, the
          // current-version file was deleted above.
          objConfig = ConfigurationManager.OpenMappedExeConfiguration(objFileMap, ConfigurationUserLevel.None);
        }
        catch (Exception objException2)
        {
          objErrorEventArguments =
            new ErrorEventArguments(MethodBase.GetCurrentMethod(), objException2);
          CTrace.TraceException(null, objErrorEventArguments);

          // Backup is faulty delete it
          File.Delete(strConfigFile);
          // With both files gone, the open below has no file to read. The section checks that
          // follow then add defaults for every section.
          File.Delete(strBackupConfigFile);

          // Generate a default Config
          objConfig = ConfigurationManager.OpenMappedExeConfiguration(objFileMap, ConfigurationUserLevel.None);
        }
      }

      // GetSection returns null when the file has no such section, which is the case for a fresh
      // or regenerated file.
      objGeneralSettings = (CfgGeneralSettings)objConfig.GetSection(C_GENERAL_SETTINGS);
      if (objGeneralSettings == null)
      {
        objGeneralSettings = new CfgGeneralSettings();
        objConfig.Sections.Add(C_GENERAL_SETTINGS, objGeneralSettings);
        // Each missing section triggers its own Full save straight on objConfig. These saves
        // bypass Config.Save, so they do not refresh the backup copy.
        objConfig.Save(ConfigurationSaveMode.Full);
      }

      objMeasurementLayout = (CfgMeasurementLayoutSection)objConfig.GetSection(C_MEASUREMENT_LAYOUT_PREVIEW_SECTION_NAME);
      if (objMeasurementLayout == null)
      {
        // Arguments come in pairs of thickness and colour, for normal, focused, sub-focused and
        // hovered drawing. Here the not-measured step is drawn 2 wide in red, and focused 3 wide
        // in blue.
        objMeasurementLayout = new CfgMeasurementLayoutSection();

        // default values are here since default value doesn't work with colors
        objMeasurementLayout.NotMeasuredStep = new CfgLineElement(2, Color.Red, 3, Color.Blue, 6, Color.Blue, 6, Color.Blue);
        // The next step uses orange tones, widening from 2 to 3, 4 and 6 as the line goes from
        // normal to focused, sub-focused and hovered.
        objMeasurementLayout.NextStep = new CfgLineElement(2, Color.Orange, 3, Color.Orange, 4, Color.DarkOrange, 6, Color.Orange);
        objMeasurementLayout.MeasuredStep = new CfgLineElement(2, Color.Green, 3, Color.Green, 4, Color.Green, 6, Color.Green);
        // The disabled step uses light gray for normal and focused, and dark gray for sub-focused
        // and hovered.
        objMeasurementLayout.DisabledStep = new CfgLineElement(2, Color.LightGray, 3, Color.LightGray, 4, Color.DarkGray, 6, Color.DarkGray);

        objConfig.Sections.Add(C_MEASUREMENT_LAYOUT_PREVIEW_SECTION_NAME, objMeasurementLayout);
        // The section is saved immediately, so these colours end up in the file. The element's own
        // attribute defaults are not used for them.
        objConfig.Save(ConfigurationSaveMode.Full);
      }

      objMeasurementDescription = (CfgMeasurementDescriptionSection)objConfig.GetSection(C_MEASUREMENT_DESCRIPTION);
      if (objMeasurementDescription == null)
      {
        objMeasurementDescription = new CfgMeasurementDescriptionSection();
        objConfig.Sections.Add(C_MEASUREMENT_DESCRIPTION, objMeasurementDescription);
        objConfig.Save(ConfigurationSaveMode.Full);
      }

      objProcessFlow = (CfgProcessFlowSection)objConfig.GetSection(C_PROCESS_FLOW);
      if (objProcessFlow == null)
      {
        objProcessFlow = new CfgProcessFlowSection();
        objConfig.Sections.Add(C_PROCESS_FLOW, objProcessFlow);
        objConfig.Save(ConfigurationSaveMode.Full);
      }
      // The proposal and import/export sections use the default constructor, so their values come
      // from their own attribute defaults.
      objMeasurementProposal = (CfgMeasurementProposal)objConfig.GetSection(C_MEASUREMENT_PROPOSAL);
      if (objMeasurementProposal == null)
      {
        objMeasurementProposal = new CfgMeasurementProposal();
        objConfig.Sections.Add(C_MEASUREMENT_PROPOSAL, objMeasurementProposal);
        objConfig.Save(ConfigurationSaveMode.Full);
      }

      objImportExport = (CfgImportExport)objConfig.GetSection(C_IMPORT_EXPORT);
      if (objImportExport == null)
      {
        objImportExport = new CfgImportExport();
        objConfig.Sections.Add(C_IMPORT_EXPORT, objImportExport);
        // Once this block has run, all six cached section fields refer to sections held in
        // objConfig.
        objConfig.Save(ConfigurationSaveMode.Full);
        
      }
    }

    /// <summary>read Values from config</summary>
    public static void Load(string strConfigFile)
    {
      // Config File
      ExeConfigurationFileMap objFileMap = new ExeConfigurationFileMap();
      // The parameter hides the static field of the same name. The paths Save uses for its backup
      // copy therefore stay the ones set by the parameterless Load.
      objFileMap.ExeConfigFilename = strConfigFile;
      try
      {
        // No backup recovery happens here. The given file is either opened as it stands or left
        // aside.
        objConfig = ConfigurationManager.OpenMappedExeConfiguration(objFileMap, ConfigurationUserLevel.None);
      }
      catch (Exception objException)
      {
        ErrorEventArguments objErrorEventArguments =
          new ErrorEventArguments(MethodBase.GetCurrentMethod(), objException);
        // After a failure objConfig keeps its previous value, because the static constructor
        // already ran the parameterless Load. The sections below are then read again from that
        // earlier configuration.
        CTrace.TraceException(null, objErrorEventArguments);
      }

      // The same section steps as in Load follow. A given file that lacks a section gets it added
      // with defaults and is written back at once.
      objGeneralSettings = (CfgGeneralSettings)objConfig.GetSection(C_GENERAL_SETTINGS);
      if (objGeneralSettings == null)
      {
        objGeneralSettings = new CfgGeneralSettings();
        objConfig.Sections.Add(C_GENERAL_SETTINGS, objGeneralSettings);
        objConfig.Save(ConfigurationSaveMode.Full);
      }

      objMeasurementLayout = (CfgMeasurementLayoutSection)objConfig.GetSection(C_MEASUREMENT_LAYOUT_PREVIEW_SECTION_NAME);
      if (objMeasurementLayout == null)
      {
        // The layout defaults are the same as in Load. The two copies must be kept in step, or a
        // new file gets different line styles depending on which Load created it.
        objMeasurementLayout = new CfgMeasurementLayoutSection();

        // default values are here since default value doesn't work with colors
        objMeasurementLayout.NotMeasuredStep = new CfgLineElement(2, Color.Red, 3, Color.Blue, 6, Color.Blue, 6, Color.Blue);
        objMeasurementLayout.NextStep = new CfgLineElement(2, Color.Orange, 3, Color.Orange, 4, Color.DarkOrange, 6, Color.Orange);
        objMeasurementLayout.MeasuredStep = new CfgLineElement(2, Color.Green, 3, Color.Green, 4, Color.Green, 6, Color.Green);
        objMeasurementLayout.DisabledStep = new CfgLineElement(2, Color.LightGray, 3, Color.LightGray, 4, Color.DarkGray, 6, Color.DarkGray);

        objConfig.Sections.Add(C_MEASUREMENT_LAYOUT_PREVIEW_SECTION_NAME, objMeasurementLayout);
        objConfig.Save(ConfigurationSaveMode.Full);
      }

      objMeasurementDescription = (CfgMeasurementDescriptionSection)objConfig.GetSection(C_MEASUREMENT_DESCRIPTION);
      if (objMeasurementDescription == null)
      {
        objMeasurementDescription = new CfgMeasurementDescriptionSection();
        objConfig.Sections.Add(C_MEASUREMENT_DESCRIPTION, objMeasurementDescription);
        objConfig.Save(ConfigurationSaveMode.Full);
      }

      objProcessFlow = (CfgProcessFlowSection)objConfig.GetSection(C_PROCESS_FLOW);
      if (objProcessFlow == null)
      {
        objProcessFlow = new CfgProcessFlowSection();
        objConfig.Sections.Add(C_PROCESS_FLOW, objProcessFlow);
        objConfig.Save(ConfigurationSaveMode.Full);
      }
      objMeasurementProposal = (CfgMeasurementProposal)objConfig.GetSection(C_MEASUREMENT_PROPOSAL);
      if (objMeasurementProposal == null)
      {
        objMeasurementProposal = new CfgMeasurementProposal();
        objConfig.Sections.Add(C_MEASUREMENT_PROPOSAL, objMeasurementProposal);
        objConfig.Save(ConfigurationSaveMode.Full);
      }

      objImportExport = (CfgImportExport)objConfig.GetSection(C_IMPORT_EXPORT);
      if (objImportExport == null)
      {
        objImportExport = new CfgImportExport();
        objConfig.Sections.Add(C_IMPORT_EXPORT, objImportExport);
        // As in Load, every cached section field now refers to the configuration just opened.
        objConfig.Save(ConfigurationSaveMode.Full);

      }

    }

    /// <summary>
    /// Metode wird verwendet um die Neuste version
    /// der Config zu finden.
    /// </summary>
    /// <returns>Version der Neusten Config</returns>
    public static string GetMostRecentVersion(string strConfigDirectory)
    {
      // Zuletzt erkannte version
      String strHighestVersion = "0.0.0.0";

      // Working list of versions that were extracted from names of config files.
      List<string> listOfNames = new List<string>();

      try
      {
        // List of all files found in the selected directory, which are probably config files, 
        // because they have a specific naming pattern.
        List<string> listOfConfigFilesInDirectory = new List<string>();

        // The filter depends on the product version. One starting with "70" matches only files
        // named with _V70, and any other matches only files named with _V2. Backup files are
        // excluded with a case-insensitive check on ".backup".
        if (Application.ProductVersion.StartsWith("70"))
        {
          // For version 7.0 take the V70 config files
          listOfConfigFilesInDirectory = Directory.GetFiles(strConfigDirectory)
          .Where(p => p.Contains("Calsaria.Mts.Measurement_V70") && !p.ToLower().Contains(".backup"))
          .ToList();
        }
        else
        {
          // The filter matches any file name containing the prefix, so the current version's own
          // file is a candidate too.
          listOfConfigFilesInDirectory = Directory.GetFiles(strConfigDirectory)
          .Where(p => p.Contains("Calsaria.Mts.Measurement_V2") && !p.ToLower().Contains(".backup"))
          .ToList();
        }          

        // Take every config file, restrict the name to something meaningful (only the version 
        // number without any prefixes or suffixes),
        // eventually and add it to the list of names for next step.
        for (int i = 0; i < listOfConfigFilesInDirectory.Count; i++)
        {
          // Directory.GetFiles returns full paths, so the name has to be cut out before parsing.
          string strFileWithCurretntPath = listOfConfigFilesInDirectory[i];

          // Files contain their total path with \ or /, so first take only the filename portion.
          string strFileWithCurrentName = strFileWithCurretntPath.Split('\\').Last();
          // Names may contain _ characters, so here take only the version number without any prefixes matching them.
          strFileWithCurrentName = strFileWithCurrentName.Split('_').Last();

          // Trim away some unwanted parts, which should not go into the list of file names.
          strFileWithCurrentName = strFileWithCurrentName.Replace("V", "").Replace(".xml", "");

          listOfNames.Add(strFileWithCurrentName);
        }

        // Take every single name of the extraced ones and compare them decimal-by-decimal with the currently highest name.
        // The name is a version number in the format 2.6.0.0, which means its sub-numbers must be compared, not the 
        // full name as a string.
        for (int i = 0; i < listOfNames.Count; i++)
        {
          // Take a name and split it into its 4 decimals.
          string[] strSplitNameFromList = listOfNames[i].Split('.');
          // A name with a part that is not a number, such as a copied file, is no version and is
          // skipped.
          if (strSplitNameFromList.Any(s => { int intPart; return !int.TryParse(s, out intPart); }))
          {
            // Any part that fails int.TryParse, including an empty part, drops the whole name.
            // This keeps Convert.ToInt32 below from throwing.
            continue;
          }
          // Also split the currently highest version number.
          string[] strSplitHighestName = strHighestVersion.Split('.');

          for (int j = 0; j < Math.Min(strSplitNameFromList.Length, strSplitHighestName.Length); j++)
          {
            // If the current checked version number name is higher than the highest version number name in current moment:
            if(Convert.ToInt32(strSplitNameFromList[j]) > Convert.ToInt32(strSplitHighestName[j]))
            {
              // Take this name as highest version.
              strHighestVersion = listOfNames[i];
              // Set mask to stop further lookings into that same name in the future (otherwise regressions come will detected),
              // since the highest version number of that name is now found.
              break;
            }
            // If it is not the case, i.e. numbers are equal: continue comparison with next sub-number from the name.
            else if(Convert.ToInt32(strSplitNameFromList[j]) == Convert.ToInt32(strSplitHighestName[j]))
            {
              // Equal parts give no decision, so the next part decides. If all compared parts are
              // equal, the current highest is kept.
              continue;
            }
            else
            {
              break;
            }
          }
        }
      }
      catch (IOException objIOException)
      {
        ErrorEventArguments objErrorEventArguments =
          new ErrorEventArguments(MethodBase.GetCurrentMethod(), objIOException);
        CTrace.TraceException(null, objErrorEventArguments);
      }

      // The result is a bare version string without prefix or extension. Load puts it back into
      // the _V<version>.xml file name.
      return strHighestVersion;
    }

    #endregion
  }

  /// <summary>
  /// For a line
  /// </summary>
  public class CfgLineElement : System.Configuration.ConfigurationElement
  {
    /// <summary>
    /// Empty
    /// </summary>
    public CfgLineElement() : base() { }
    /// <summary>
    /// Parameterized Constructor
    /// </summary>
    /// <param name="fltLineThickness"></param>
    /// <param name="clrLineColor"></param>
    /// <param name="fltLineThicknessFocused"></param>
    /// <param name="clrLineColorFocused"></param>
    /// <param name="fltLineThicknessSubFocused"></param>
    /// <param name="clrLineColorSubFocused"></param>
    /// <param name="fltLineThicknessHovered"></param>
    /// <param name="clrLineColorHovered"></param>
    public CfgLineElement(float fltLineThickness, Color clrLineColor,
      float fltLineThicknessFocused, Color clrLineColorFocused,
      float fltLineThicknessSubFocused, Color clrLineColorSubFocused,
      float fltLineThicknessHovered, Color clrLineColorHovered)
    {
      // The indexer keys match the ConfigurationProperty names below, so these values are stored
      // and saved under those attributes.
      this["line_thickness"] = fltLineThickness;
      this["line_color"] = clrLineColor;
      this["line_thickness_focused"] = fltLineThicknessFocused;
      this["line_color_focused"] = clrLineColorFocused;
      this["line_thickness_sub_focused"] = fltLineThicknessSubFocused;
      this["line_color_sub_focused"] = clrLineColorSubFocused;
      this["line_thickness_hovered"] = fltLineThicknessHovered;
      this["line_color_hovered"] = clrLineColorHovered;
    }

    /// <summary>Line Thickness</summary>
    [ConfigurationProperty("line_thickness", DefaultValue = "2", IsRequired = false)]
    public float LineThickness
    {
      // The stored value is unboxed straight to float. The string defaults are converted to the
      // property type by the configuration system.
      get { return (float)(this["line_thickness"]); }
      set { this["line_thickness"] = value; }
    }

    /// <summary>Line Color</summary>
    [ConfigurationProperty("line_color", DefaultValue = "Black", IsRequired = false)]
    public Color LineColor
    {
      // Colours are stored under their names. The "Black" default is converted to a Color when the
      // attribute is missing.
      get { return (Color)(this["line_color"]); }
      set { this["line_color"] = value; }
    }

    /// <summary>Line Thickness when Focused</summary>
    [ConfigurationProperty("line_thickness_focused", DefaultValue = "3", IsRequired = false)]
    public float LineThicknessFocused
    {
      get { return (float)(this["line_thickness_focused"]); }
      set { this["line_thickness_focused"] = value; }
    }

    /// <summary>Line Color when Focused</summary>
    [ConfigurationProperty("line_color_focused", DefaultValue = "Black", IsRequired = false)]
    public Color LineColorFocused
    {
      get { return (Color)(this["line_color_focused"]); }
      set { this["line_color_focused"] = value; }
    }

    /// <summary>Line Thickness when Sub Focused</summary>
    [ConfigurationProperty("line_thickness_sub_focused", DefaultValue = "3", IsRequired = false)]
    public float LineThicknessSubFocused
    {
      get { return (float)(this["line_thickness_sub_focused"]); }
      set { this["line_thickness_sub_focused"] = value; }
    }

    /// <summary>Line Color when Sub Focused</summary>
    [ConfigurationProperty("line_color_sub_focused", DefaultValue = "Violet", IsRequired = false)]
    public Color LineColorSubFocused
    {
      get { return (Color)(this["line_color_sub_focused"]); }
      set { this["line_color_sub_focused"] = value; }
    }

    /// <summary>Line Thickness when Hovered</summary>
    [ConfigurationProperty("line_thickness_hovered", DefaultValue = "5", IsRequired = false)]
    public float LineThicknessHovered
    {
      get { return (float)(this["line_thickness_hovered"]); }
      set { this["line_thickness_hovered"] = value; }
    }

    /// <summary>Line Color when Hovered</summary>
    [ConfigurationProperty("line_color_hovered", DefaultValue = "Blue", IsRequired = false)]
    public Color LineColorHovered
    {
      get { return (Color)(this["line_color_hovered"]); }
      set { this["line_color_hovered"] = value; }
    }
  }

  /// <summary>
  /// allgemeine Einstellungen.
  /// </summary>
  public class CfgGeneralSettings : System.Configuration.ConfigurationSection
  {
    #region Properties

    #region Length Unit

    /// <summary>
    /// The default is given as an enum member name and converted to LengthUnit.
    /// </summary>
    [ConfigurationPropertyAttribute("length_unit", DefaultValue = "Millimeter", IsRequired = false)]
    public Calsaria.Support.Units.LengthUnit LengthUnit
    {
      get { return (Calsaria.Support.Units.LengthUnit)this["length_unit"]; }
      set { this["length_unit"] = value; }
    }

    /// <summary>
    /// The default lists seven entries separated by '|', in the same three-field form as the
    /// single-format defaults below. The entries differ only in the second field, which runs from 0
    /// to 6.
    /// </summary>
    [ConfigurationPropertyAttribute("selectable_length_unit_formats", DefaultValue = "1;0;true|" +
                                                                                      "1;1;true|" +
                                                                                      "1;2;true|" +
                                                                                      "1;3;true|" +
                                                                                      "1;4;true|" +
                                                                                      "1;5;true|" +
                                                                                      "1;6;true", IsRequired = false)]
    [TypeConverter(typeof(UnitFormatListTypeConverter))]
    public List<UnitFormatSettings> SelectableLengthUnitFormats
    {
      // UnitFormatListTypeConverter converts between the stored string and the list. Values put in
      // through the setter must be converted back by it on save.
      get { return (List<Calsaria.Support.Units.UnitFormatSettings>)this["selectable_length_unit_formats"]; }
      set { this["selectable_length_unit_formats"] = value; }
    }

    /// <summary>
    /// The default, "1;0;true", is the first entry of the selectable length formats above.
    /// </summary>
    [ConfigurationPropertyAttribute("length_unit_format", DefaultValue = "1;0;true", IsRequired = false)]
    [TypeConverter(typeof(UnitFormatTypeConverter))]
    public UnitFormatSettings LengthUnitFormat
    {
      get { return (Calsaria.Support.Units.UnitFormatSettings)this["length_unit_format"]; }
      set { this["length_unit_format"] = value; }
    }

    #endregion

    #region Assessment Unit

    /// <summary>
    /// The assessment unit uses the same LengthUnit type as the length unit, with a smaller
    /// default.
    /// </summary>
    [ConfigurationPropertyAttribute("assessment_unit", DefaultValue = "Micrometer", IsRequired = false)]
    public LengthUnit AssessmentUnit
    {
      get { return (LengthUnit)this["assessment_unit"]; }
      set { this["assessment_unit"] = value; }
    }

    /// <summary>
    /// The assessment formats list has the same default as the length formats, but the two are
    /// separate attributes in the file.
    /// </summary>
    [ConfigurationPropertyAttribute("selectable_assessment_unit_formats", DefaultValue = "1;0;true|" +
                                                                                         "1;1;true|" +
                                                                                         "1;2;true|" +
                                                                                         "1;3;true|" +
                                                                                         "1;4;true|" +
                                                                                         "1;5;true|" +
                                                                                         "1;6;true", IsRequired = false)]
    [TypeConverter(typeof(UnitFormatListTypeConverter))]
    public List<UnitFormatSettings> SelectableAssessmenthUnitFormats
    {
      get { return (List<UnitFormatSettings>)this["selectable_assessment_unit_formats"]; }
      set { this["selectable_assessment_unit_formats"] = value; }
    }

    /// <summary>
    /// The default, "1;2;true", is the third entry of the selectable assessment formats.
    /// </summary>
    [ConfigurationPropertyAttribute("assessment_unit_format", DefaultValue = "1;2;true", IsRequired = false)]
    [TypeConverter(typeof(UnitFormatTypeConverter))]
    public UnitFormatSettings AssessmenthUnitFormat
    {
      get { return (UnitFormatSettings)this["assessment_unit_format"]; }
      set { this["assessment_unit_format"] = value; }
    }

    #endregion

    #region MeasureAllFigures

    /// <summary>
    /// Boolean defaults are given as strings and converted to bool, like the other typed defaults.
    /// </summary>
    [ConfigurationPropertyAttribute("measure_all_figures", DefaultValue = "false", IsRequired = false)]
    public bool MeasureAllFigures
    {
      get { return (bool)this["measure_all_figures"]; }
      set { this["measure_all_figures"] = value; }
    }

    #endregion

    #region FlatnessStandard

    /// <summary>
    /// Here the default is an enum value itself, not a string, unlike the other enum-typed
    /// properties.
    /// </summary>
    [ConfigurationPropertyAttribute("flatness_standard", DefaultValue = enmFlatnessStandard.DIN_ISO, IsRequired = false)]
    public enmFlatnessStandard FlatnessStandard
    {
      get { return (enmFlatnessStandard)this["flatness_standard"]; }
      set { this["flatness_standard"] = value; }
    }

    #endregion

    #region ManualInstrumentalAngularError

    /// <summary>
    /// The three manual-input flags, this one and the two after it, all default to true.
    /// </summary>
    [ConfigurationPropertyAttribute("manual_instrumental_angular_error", DefaultValue = "true", IsRequired = false)]
    public bool ManualInstrumentalAngularError
    {
      get { return (bool)this["manual_instrumental_angular_error"]; }
      set { this["manual_instrumental_angular_error"] = value; }
    }

    #endregion

    #region ManualInstrumentalParallelismError

    [ConfigurationPropertyAttribute("manual_instrumental_parallelism_error", DefaultValue = "true", IsRequired = false)]
    public bool ManualInstrumentalParallelismError
    {
      get { return (bool)this["manual_instrumental_parallelism_error"]; }
      set { this["manual_instrumental_parallelism_error"] = value; }
    }
    #endregion

    #region ManualHeightDifference

    [ConfigurationPropertyAttribute("manual_height_difference", DefaultValue = "true", IsRequired = false)]
    public bool ManualHeightDifference
    {
      get { return (bool)this["manual_height_difference"]; }
      set { this["manual_height_difference"] = value; }
    }
    #endregion

    #region LastSelectedAssessmentMode

    [ConfigurationPropertyAttribute("last_selected_assessment_mode", DefaultValue = "", IsRequired = false)]
    public string LastSelectedAssessmentMode
    {
      // Convert.ToString returns a string even when the stored value is null.
      get { return Convert.ToString(this["last_selected_assessment_mode"]); }
      set { this["last_selected_assessment_mode"] = value; }
    }

    #endregion
    #region CsvLengthUnit

    /// <summary>
    /// The CSV length unit is separate from the display length unit, so the two can differ.
    /// </summary>
    [ConfigurationPropertyAttribute("csv_length_unit", DefaultValue = "Millimeter", IsRequired = false)]
    public LengthUnit CsvLengthUnit
    {
      get { return (LengthUnit)this["csv_length_unit"]; }
      set { this["csv_length_unit"] = value; }
    }

    #endregion

    #region AngleUnit

    // the one global angle unit is a setting of the devices part, which the program reads
    public AngleUnit AngleUnit
    {
      // This property has no ConfigurationProperty attribute, so it is not stored in this section.
      // It reads and writes the devices part's general settings.
      get { return Devices.Config.GeneralSettings.AngleUnit; }
      set { Devices.Config.GeneralSettings.AngleUnit = value; }
    }

    /// <summary>
    /// The angle format, like the angle unit, is held in Devices.Config. Saving this section does
    /// not include it.
    /// </summary>
    public UnitFormatSettings AngleUnitFormat
    {
      get { return Devices.Config.GeneralSettings.AngleUnitFormat; }
      set { Devices.Config.GeneralSettings.AngleUnitFormat = value; }
    }

    /// <summary>
    /// The angle-typed CSV settings each default to Radian, independently of the global angle unit
    /// above.
    /// </summary>
    [ConfigurationPropertyAttribute("csv_measurement_direction_unit", DefaultValue = "Radian", IsRequired = false)]
    public AngleUnit CsvMeasurementDirectionUnit
    {
      get { return (AngleUnit)this["csv_measurement_direction_unit"]; }
      set { this["csv_measurement_direction_unit"] = value; }
    }

    [ConfigurationPropertyAttribute("csv_angle_unit", DefaultValue = "Radian", IsRequired = false)]
    public AngleUnit CsvAngleUnit
    {
      get { return (AngleUnit)this["csv_angle_unit"]; }
      set { this["csv_angle_unit"] = value; }
    }

    #endregion

    #region CsvLengthUnit

    /// <summary>
    /// The special CSV export has its own length unit, apart from the CSV length unit above.
    /// </summary>
    [ConfigurationPropertyAttribute("special_csv_length_unit", DefaultValue = "Millimeter", IsRequired = false)]
    public LengthUnit SpecialCsvLengthUnit
    {
      get { return (LengthUnit)this["special_csv_length_unit"]; }
      set { this["special_csv_length_unit"] = value; }
    }

    #endregion

    #region AngleUnit

    /// <summary>
    /// The special CSV angle unit defaults to MicroMeterPerMeter, while the plain CSV angle
    /// settings default to Radian.
    /// </summary>
    [ConfigurationPropertyAttribute("special_csv_angle_unit", DefaultValue = "MicroMeterPerMeter", IsRequired = false)]
    public AngleUnit SpecialCsvAngleUnit
    {
      get { return (AngleUnit)this["special_csv_angle_unit"]; }
      set { this["special_csv_angle_unit"] = value; }
    }

    #endregion
    #endregion

  }
}
