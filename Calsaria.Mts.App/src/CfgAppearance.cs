/*
 * Configuration section with one appearance flag, which controls whether figure names appear in
 * the figure selector and defaults to false. Config reads and saves it under the "appearance"
 * section name.
 */
using System;

namespace Calsaria.Mts.App;

using System.Configuration;

public class CfgAppearance : ConfigurationSection
{

  #region constructor

  public CfgAppearance()
    : base()
  {
  }

  #endregion

  #region public properties

  //-------------------------------------------------------------------------------------------------------------------

  [ConfigurationProperty("show_figure_names_in_figure_selector", DefaultValue = "false", IsRequired = false)]
  public Boolean ShowFigureNamesInFigureSelector
  {
    // Convert.ToBoolean accepts the stored value whether it arrives as a Boolean or as its string
    // form.
    get { return Convert.ToBoolean(this["show_figure_names_in_figure_selector"]); }
    set { this["show_figure_names_in_figure_selector"] = value; }
  }

  #endregion

} // end of class
