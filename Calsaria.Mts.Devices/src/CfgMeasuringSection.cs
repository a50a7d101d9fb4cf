/*
 * Holds measuring options as optional attributes of a configuration section. These cover limits
 * and a time-out for detecting a stable reading, temperature sampling, angle integration and age
 * limits, a scatter limit with its failure action, and automatic repetition settings. Each
 * property reads and writes the base indexer under its attribute name and casts to its declared
 * type. The attribute's DefaultValue is used when the file lacks that attribute.
 */
#region ' Using Directives '

using System;

using System.Configuration;

using Calsaria.Mts.Controls;
using Calsaria.Mts.Database;
using Calsaria.Support;
using Calsaria.Support.Units;

#endregion

namespace Calsaria.Mts.Devices
{
    public class CfgMeasuringSection : ConfigurationSection
    {
        #region ' Fields '
        #endregion
        #region ' Constructors '

        public CfgMeasuringSection()
        {

        }
        #endregion
        #region ' Properties '
        [ConfigurationProperty("autodetect_stable_value", IsRequired = false, DefaultValue = true)]
        public bool AutoDetectStableValue
        {
            get { return (bool)this["autodetect_stable_value"]; }
            set { this["autodetect_stable_value"] = value; }
        }
        /// <summary>
        /// The stability limits default to 0.0000005 (5e-7) for deviation and error and 0.0000002
        /// (2e-7) for slope, all written as double literals.
        /// </summary>
        [ConfigurationProperty("autodetect_stable_value_max_deviation", IsRequired = false, DefaultValue = 0.0000005)]
        public double AutoDetectStableValueMaxDeviation
        {
            get { return (double)this["autodetect_stable_value_max_deviation"]; }
            set { this["autodetect_stable_value_max_deviation"] = value; }
        }
        [ConfigurationProperty("autodetect_stable_value_max_error", IsRequired = false, DefaultValue = 0.0000005)]
        public double AutoDetectStableValueMaxError
        {
            get { return (double)this["autodetect_stable_value_max_error"]; }
            set { this["autodetect_stable_value_max_error"] = value; }
        }
        [ConfigurationProperty("autodetect_stable_value_max_slope", IsRequired = false, DefaultValue = 0.00000020)]
        public double AutoDetectStableValueMaxSlope
        {
            get { return (double)this["autodetect_stable_value_max_slope"]; }
            set { this["autodetect_stable_value_max_slope"] = value; }
        }
        /// <summary>
        /// TimeSpan defaults are strings parsed as hours:minutes:seconds, so "00:00:10" gives a
        /// ten-second time-out; angle integration defaults to five seconds and the allowed angle
        /// age to three.
        /// </summary>
        [ConfigurationProperty("autodetect_stable_value_time_out", IsRequired = false, DefaultValue = "00:00:10")]
        public TimeSpan AutodetectStableValueTimeOut
        {
            get { return (TimeSpan)this["autodetect_stable_value_time_out"]; }
            set { this["autodetect_stable_value_time_out"] = value; }
        }

        [ConfigurationProperty("is_temperature_sampling_on", IsRequired = false, DefaultValue = false)]
        public bool IsTemperatureSamplingOn
        {
            get { return (bool)this["is_temperature_sampling_on"]; }
            set { this["is_temperature_sampling_on"] = value; }
        }

        [ConfigurationProperty("angle_integration_time_span", IsRequired = false, DefaultValue = "00:00:05")]
        public TimeSpan AngleIntegrationTimeSpan
        {
            get { return (TimeSpan)this["angle_integration_time_span"]; }
            set { this["angle_integration_time_span"] = value; }
        }

        [ConfigurationProperty("max_allowed_angle_age", IsRequired = false, DefaultValue = "00:00:03")]
        public TimeSpan MaxAllowedAngleAge
        {
            get { return (TimeSpan)this["max_allowed_angle_age"]; }
            set { this["max_allowed_angle_age"] = value; }
        }

        /// <summary>
        /// This bool default is written as the string "true"; the configuration system converts
        /// string defaults with the property type's converter, so it acts like a typed true, as do
        /// the other string defaults below.
        /// </summary>
        [ConfigurationProperty("use_scatter_limit", IsRequired = false, DefaultValue = "true")]
        public bool UseScatterLimit
        {
            get { return (bool)this["use_scatter_limit"]; }
            set { this["use_scatter_limit"] = value; }
        }

        [ConfigurationProperty("scatter_limit", IsRequired = false, DefaultValue = 0.000001)]
        public double ScatterLimit
        {
            get { return (double)this["scatter_limit"]; }
            set { this["scatter_limit"] = value; }
        }

        /// <summary>
        /// Read from the file by enum member name; RepeatMeasurement is used when the attribute is
        /// absent.
        /// </summary>
        [ConfigurationProperty("scatter_limit_default_action", IsRequired = false, DefaultValue = enmMeasurementFailedAction.RepeatMeasurement)]
        public enmMeasurementFailedAction ScatterLimitDefaultAction
        {
            get { return (enmMeasurementFailedAction)this["scatter_limit_default_action"]; }
            set { this["scatter_limit_default_action"] = value; }
        }

        /// <summary>
        /// Stored as short, so a configured value must fit -32768 to 32767 or conversion fails; the
        /// default text "1" gives 1.
        /// </summary>
        [ConfigurationProperty("automatic_measurement_repetitions", IsRequired = false, DefaultValue = "1")]
        public short AutomaticMeasurementRepetitions
        {
            // The getter unboxes straight to short, which works because the configuration system
            // stores the converted value with the property's declared type.
            get { return (short)this["automatic_measurement_repetitions"]; }
            set { this["automatic_measurement_repetitions"] = value; }
        }

        /// <summary>
        /// The delay defaults to 10 as a short; no unit is attached to it here.
        /// </summary>
        [ConfigurationProperty("automatic_measurement_delay_time", IsRequired = false, DefaultValue = "10")]
        public short AutomaticMeasurementDelayTime
        {
            get { return (short)this["automatic_measurement_delay_time"]; }
            set { this["automatic_measurement_delay_time"] = value; }
        }

        [ConfigurationProperty("read_values_from_display_device", IsRequired = false, DefaultValue = "false")]
        public bool ReadValuesFromDisplayDevice
        {
            get { return (bool)this["read_values_from_display_device"]; }
            set { this["read_values_from_display_device"] = value; }
        }
        #endregion
        #region ' Methods '

        #endregion
    }
}
