/*
 * Stores display options for a measurement device monitor as optional attributes of a
 * configuration section: colours for the device type, serial number and angle fields, plus chart
 * settings. Each option is read through the base indexer and cast to its property type. Reading
 * goes through DeserializeElement, which discards any error, and the two unrecognized-content
 * hooks keep the base behaviour. A second section type with no properties sits alongside.
 */
#region ' Using Directives '
using System;
using Calsaria.Mts.Controls;
using System.Configuration;
using Calsaria.Mts.Database;
using Calsaria.Support;
using System.Drawing;
using System.Xml;
#endregion

namespace Calsaria.Mts.Devices
{
    public class CfgMeasurementDeviceMonitorSection : ConfigurationSection
    {
        #region ' Constructors '

        public CfgMeasurementDeviceMonitorSection()
        {

        }
        #region ' Properties '
        /// <summary>
        /// Colour defaults are strings that the configuration system converts with the Color type
        /// converter, so "160,160,160" becomes red, green and blue of 160 each and "Black" becomes
        /// a named colour; values in the file use the same text forms.
        /// </summary>
        [ConfigurationProperty("device_type_backcolor", IsRequired = false, DefaultValue = "160,160,160")]
        public Color DeviceTypeBackColor
        {
            get { return (Color)this["device_type_backcolor"]; }
            set { this["device_type_backcolor"] = value; }
        }
        [ConfigurationProperty("device_type_forecolor", IsRequired = false, DefaultValue = "Black")]
        public Color DeviceTypeForeColor
        {
            get { return (Color)this["device_type_forecolor"]; }
            set { this["device_type_forecolor"] = value; }
        }
        [ConfigurationProperty("serial_number_backcolor", IsRequired = false, DefaultValue = "160,160,160")]
        public Color SerialNumberBackColor
        {
            get { return (Color)this["serial_number_backcolor"]; }
            set { this["serial_number_backcolor"] = value; }
        }
        [ConfigurationProperty("serial_number_forecolor", IsRequired = false, DefaultValue = "Black")]
        public Color SerialNumberForeColor
        {
            get { return (Color)this["serial_number_forecolor"]; }
            set { this["serial_number_forecolor"] = value; }
        }
        [ConfigurationProperty("angle_backcolor", IsRequired = false, DefaultValue = "Black")]
        public Color AngleBackColor
        {
            get { return (Color)this["angle_backcolor"]; }
            set { this["angle_backcolor"] = value; }
        }

        [ConfigurationProperty("angle_forecolor", IsRequired = false, DefaultValue = "White")]
        public Color AngleForeColor
        {
            get { return (Color)this["angle_forecolor"]; }
            set { this["angle_forecolor"] = value; }
        }
        [ConfigurationProperty("show_chart", IsRequired = false, DefaultValue = true)]
        public bool ShowChart
        {
            get { return (bool)this["show_chart"]; }
            set { this["show_chart"] = value; }
        }
        /// <summary>
        /// The default "00:00:05" is parsed as a TimeSpan of five seconds.
        /// </summary>
        [ConfigurationProperty("chart_time_span", IsRequired = false, DefaultValue = "00:00:05")]
        public TimeSpan ChartTimeSpan
        {
            get { return (TimeSpan)this["chart_time_span"]; }
            set { this["chart_time_span"] = value; }
        }
        [ConfigurationProperty("is_chart_min_max_auto_value", IsRequired = false, DefaultValue = false)]
        public bool IsChartMinMaxYAutoValue
        {
            get { return (bool)this["is_chart_min_max_auto_value"]; }
            set { this["is_chart_min_max_auto_value"] = value; }
        }
        /// <summary>
        /// The Y-axis bounds are whole numbers, -5 and 5 by default; a fractional value in the file
        /// cannot be converted to int.
        /// </summary>
        [ConfigurationProperty("chart_min_value_y_axis", IsRequired = false, DefaultValue = -5)]
        public int ChartMinValueYAxis
        {
            get { return (int)this["chart_min_value_y_axis"]; }
            set { this["chart_min_value_y_axis"] = value; }
        }
        [ConfigurationProperty("chart_max_value_y_axis", IsRequired = false, DefaultValue = 5)]
        public int ChartMaxValueYAxis
        {
            get { return (int)this["chart_max_value_y_axis"]; }
            set { this["chart_max_value_y_axis"] = value; }
        }

        /// <summary>
        /// Any exception from the base reading, such as an unconvertible value or an unrecognized
        /// attribute, is caught and dropped, so loading this section does not fail here; properties
        /// not set by then return their defaults.
        /// </summary>
        protected override void DeserializeElement(XmlReader reader, bool serializeCollectionKey)
        {
            try
            {
                base.DeserializeElement(reader, serializeCollectionKey);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Returning the base result keeps the default rule that an unknown attribute or element is
        /// an error; that error is raised inside DeserializeElement above and is discarded there.
        /// </summary>
        protected override bool OnDeserializeUnrecognizedAttribute(string name, string value)
        {
            return base.OnDeserializeUnrecognizedAttribute(name, value);
        }

        protected override bool OnDeserializeUnrecognizedElement(string elementName, XmlReader reader)
        {
            return base.OnDeserializeUnrecognizedElement(elementName, reader);
        }
        #endregion
        #endregion
        #region ' Methods '

        #endregion
    }
    /// <summary>
    /// Declares no configuration properties, so it reads only as an empty section, with all
    /// handling left to the ConfigurationSection base.
    /// </summary>
    public class CfgMeasurementDeviceMonitorGroupSection : ConfigurationSection
    {
        #region ' Constructors '
        public CfgMeasurementDeviceMonitorGroupSection()
        {

        }
        #region ' Properties '

        #endregion
        #region ' Methods '

        #endregion
        #endregion
    }
}
