/*
 * Configuration section with flags for which measurement description inputs are compulsory, the
 * last user name, and saved table column settings. Each property reads and writes the base indexer
 * under its attribute name, so the key string in the accessors must match the one in its
 * ConfigurationProperty attribute. No attribute is required, and missing ones take their defaults.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.ComponentModel;

namespace Calsaria.Mts.Measurement
{
    public class CfgMeasurementDescriptionSection : ConfigurationSection
    {
        public CfgMeasurementDescriptionSection() { }

        [ConfigurationProperty("is_company_input_compulsory", DefaultValue = false, IsRequired = false)]
        public bool IsCompanyInputCompulsory
        {
            // The direct cast relies on the configuration system storing a Boolean under this key.
            get { return (Boolean)(this["is_company_input_compulsory"]); }
            set { this["is_company_input_compulsory"] = value; }
        }

        [ConfigurationProperty("is_customer_input_compulsory", DefaultValue = false, IsRequired = false)]
        public bool IsCustomerInputCompulsory
        {
            get { return (Boolean)(this["is_customer_input_compulsory"]); }
            set { this["is_customer_input_compulsory"] = value; }
        }

        [ConfigurationProperty("is_order_number_input_compulsory", DefaultValue = false, IsRequired = false)]
        public bool IsOrderNumberInputCompulsory
        {
            get { return (Boolean)(this["is_order_number_input_compulsory"]); }
            set { this["is_order_number_input_compulsory"] = value; }
        }

        [ConfigurationProperty("is_machine_type_input_compulsory", DefaultValue = false, IsRequired = false)]
        public bool IsMachineTypeInputCompulsory
        {
            get { return (Boolean)(this["is_machine_type_input_compulsory"]); }
            set { this["is_machine_type_input_compulsory"] = value; }
        }

        /// <summary>
        /// This is the only input that is compulsory by default.
        /// </summary>
        [ConfigurationProperty("is_serial_number_input_compulsory", DefaultValue = true, IsRequired = false)]
        public bool IsSerialNumberInputCompulsory
        {
            get { return (Boolean)(this["is_serial_number_input_compulsory"]); }
            set { this["is_serial_number_input_compulsory"] = value; }
        }

        [ConfigurationProperty("last_user", DefaultValue = "", IsRequired = false)]
        public String LastUser
        {
            // Convert.ToString returns an empty string for null, so this getter never returns
            // null.
            get { return Convert.ToString(this["last_user"]); }
            set { this["last_user"] = (String)value; }
        }



        /// <summary>
        /// The default holds 30 entries. Each ends in ';' and splits on '|' into a key, a running
        /// index from 0 to 29, the number 100, and True or False. Seven entries are True: name
        /// through machine_type, plus dimension. DataGridViewColumnTypeConverter turns the string
        /// into the list.
        /// </summary>
        [ConfigurationProperty("saved_measurement_table_column_settings", DefaultValue = "name|0|100|True|;description|1|100|True|;company|2|100|True|;customer|3|100|True|;order_number|4|100|True|;machine_type|5|100|True|;temperature_top_begin|6|100|False|;temperature_top_end|7|100|False|;temperature_bottom_begin|8|100|False|;temperature_bottom_end|9|100|False|;dimension|10|100|True|;material|11|100|False|;condition|12|100|False|;cost_centre|13|100|False|;installation_site|14|100|False|;certificate_number|15|100|False|;humidity_begin|16|100|False|;humidity_end|17|100|False|;creation_date|18|100|False|;date_time_begin|19|100|False|;date_time_end|20|100|False|;a1|21|100|False|;a2|22|100|False|;a3|23|100|False|;a4|24|100|False|;a5|25|100|False|;a6|26|100|False|;a7|27|100|False|;a8|28|100|False|;a9|29|100|False|;", IsRequired = false)]
        [TypeConverter(typeof(DataGridViewColumnTypeConverter))]
        public List<SColumnSettings> SavedMeasurementTableColumnsSettings
        {
            get { return (List<SColumnSettings>)(this["saved_measurement_table_column_settings"]); }
            set { this["saved_measurement_table_column_settings"] = (List<SColumnSettings>)value; }
        }
    }
}
