/*
 * Configuration section with two switches for raising direction-changed events, off for the
 * measurement device and on for the reference device by default.
 */
using System;
using System.Configuration;
using System.ComponentModel;


namespace Calsaria.Mts.Measurement
{
    public class CfgProcessFlowSection : ConfigurationSection
    {
        public CfgProcessFlowSection() { }

        /// <summary>
        /// With IsRequired = true, the configuration system reports an error when this attribute is
        /// missing from the section.
        /// </summary>
        [ConfigurationProperty("fire_measurement_device_direction_changed_event", DefaultValue = false, IsRequired = true)]
        public bool FireMeasurementDeviceDirectionChangedEvent
        {
            get { return Convert.ToBoolean(this["fire_measurement_device_direction_changed_event"]); }
            set { this["fire_measurement_device_direction_changed_event"] = value; }
        }

        [ConfigurationProperty("fire_reference_device_direction_changed_event", DefaultValue = true, IsRequired = true)]
        public bool FireReferenceDeviceDirectionChangedEvent
        {
            get { return Convert.ToBoolean(this["fire_reference_device_direction_changed_event"]); }
            set { this["fire_reference_device_direction_changed_event"] = value; }
        }

       
    }
}
