/*
 * Configuration section for general settings: the user interface and print languages, whether the
 * operating system language is used, the report font and whether the user chose it, and the
 * licence protection type. Each property reads and writes the section indexer under its attribute
 * name, so the attribute name and the indexer key must stay identical. Config loads this section
 * under "general_settings", and CLicence writes ProtectionType after each check.
 */
using System;

namespace Calsaria.Mts.App;

using System.Configuration;
using Calsaria.Mts.Measurement;
using Calsaria.Support.Licence;

public class CfgGeneralSettings : ConfigurationSection
{

  #region constructor

  public CfgGeneralSettings()
    : base()
  {
  }

  #endregion

  //-------------------------------------------------------------------------------------------------------------------

  #region public properties

  [ConfigurationProperty("use_operating_system_language", DefaultValue = "true", IsRequired = false)]
  public Boolean UseOperatingSystemLanguage
  {
    // A direct cast, which relies on the configuration framework converting the string default
    // "true" to the Boolean property type.
    get { return (Boolean)this["use_operating_system_language"]; }
    set { this["use_operating_system_language"] = value; }
  }

  [ConfigurationProperty("language", DefaultValue = "en", IsRequired = false)]
  public String Language
  {
    get { return Convert.ToString(this["language"]); }
    set { this["language"] = value; }
  }

  [ConfigurationProperty("print_language", DefaultValue = "en", IsRequired = false)]
  public String PrintLanguage
  {
    get { return Convert.ToString(this["print_language"]); }
    set { this["print_language"] = value; }
  }

  /// <summary>
  /// Defaults to None. CLicence overwrites this with the protection type it finds and then saves
  /// the configuration.
  /// </summary>
  [ConfigurationProperty("protection_type", DefaultValue = ProtectionType.None, IsRequired = false)]
  public ProtectionType ProtectionType
  {
    get { return (ProtectionType)this["protection_type"]; }
    set { this["protection_type"] = value; }
  }

  //-------------------------------------------------------------------------------------------------------------------

  [ConfigurationProperty("report_font", DefaultValue = "Calibri", IsRequired = false)]
  public String ReportFont
  {
    get { return Convert.ToString(this["report_font"]); }
    set { this["report_font"] = value; }
  }

  [ConfigurationProperty("is_font_set_by_user", DefaultValue = "false", IsRequired = false)]
  public bool IsFontSetByUser
  {
    get { return (Boolean)this["is_font_set_by_user"]; }
    set { this["is_font_set_by_user"] = value; }
  }

  #endregion

} // end of class
