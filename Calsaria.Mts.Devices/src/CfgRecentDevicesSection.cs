/*
 * Keeps three lists of recently used device names (general, measurement and reference) as
 * attributes of a configuration section. The TypeConverter attribute on each property makes the
 * configuration system use StringListTypeConverter to turn the attribute text into a List<string>
 * and back.
 */
#region ' Using Directives '
using System.Collections.Generic;
using System.Configuration;
using System.ComponentModel;
using Calsaria.Mts.Database;
using Calsaria.Support;
#endregion

namespace Calsaria.Mts.Devices
{
    public class CfgRecentDevicesSection : ConfigurationSection
    {
        #region ' Fields '
        #endregion
        #region ' Constructors '

        public CfgRecentDevicesSection()
        {

        }
        #endregion
        #region ' Properties '
        [TypeConverter(typeof(StringListTypeConverter)), ConfigurationProperty("recent_devices", IsRequired = false, DefaultValue = "")]
        public List<string> Devices
        {
            // The getter returns the list object held by the section, so changes made to it in
            // place act on that stored instance.
            get { return (List<string>)this["recent_devices"]; }
            set { this["recent_devices"] = value; }
        }
        [TypeConverter(typeof(StringListTypeConverter)), ConfigurationProperty("recent_measurement_devices", IsRequired = false, DefaultValue = "")]
        public List<string> MeasurementDevices
        {
            get { return (List<string>)this["recent_measurement_devices"]; }
            set { this["recent_measurement_devices"] = value; }
        }

        [TypeConverter(typeof(StringListTypeConverter)), ConfigurationProperty("recent_reference_devices", IsRequired = false, DefaultValue = "")]
        public List<string> ReferenceDevices
        {
            get { return (List<string>)this["recent_reference_devices"]; }
            set { this["recent_reference_devices"] = value; }
        }
        #endregion
        #region ' Methods '

        #endregion
    }
}
