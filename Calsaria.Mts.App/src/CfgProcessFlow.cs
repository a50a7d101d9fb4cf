/*
 * Configuration section for process-flow prompts. It stores whether to ask about saving a
 * measurement when a new one starts, and whether to show the used-devices hint, including on the
 * first step. Config loads it under "process_flow".
 */
using System;

namespace Calsaria.Mts.App;

using System.Configuration;
using Calsaria.Mts.Measurement;

public class CfgProcessFlow : ConfigurationSection
{

  #region constructor

  public CfgProcessFlow()
    : base()
  {
  }

  #endregion

  #region public properties

  [ConfigurationProperty("ask_for_saving_measurement_on_measurement_start", DefaultValue = "false", IsRequired = true)]
  public Boolean AskForSavingMeasurementOnMeasurementStart
  {
    // Convert.ToBoolean handles the stored value as either a Boolean or its string form.
    get { return Convert.ToBoolean(this["ask_for_saving_measurement_on_measurement_start"]); }
    set { this["ask_for_saving_measurement_on_measurement_start"] = value; }
  }

  [ConfigurationProperty("show_used_devices_hint", DefaultValue = "true", IsRequired = true)]
  public Boolean ShowUsedDevicesHint
  {
    get { return Convert.ToBoolean(this["show_used_devices_hint"]); }
    set { this["show_used_devices_hint"] = value; }
  }

  [ConfigurationProperty("show_used_devices_hint_on_first_step", DefaultValue = "false", IsRequired = true)]
  public Boolean ShowUsedDevicesHintOnFirstStep
  {
    get { return Convert.ToBoolean(this["show_used_devices_hint_on_first_step"]); }
    set { this["show_used_devices_hint_on_first_step"] = value; }
  }

  #endregion

} // end of class
