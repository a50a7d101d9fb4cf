/*
 * Holds the general settings section: whether to search for a laser, the angle unit, the angle
 * unit formats a user can pick from, and the format in use. Each property reads and writes the
 * base section's value store under its attribute name. The type converters turn the string
 * defaults into lists and format objects.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using Calsaria.Support.Units;

namespace Calsaria.Mts.Devices
{
    public class CfgGeneralSettings : ConfigurationSection
    {
        [ConfigurationProperty("search_for_laser", DefaultValue = true, IsRequired = false)]
        public Boolean SearchForLaser
        {
            get
            {
                return true;
            }
            set
            {
                this["search_for_laser"] = value;
            }
        }

        /// <summary>
        /// The default names an AngleUnit member as a string, which is converted to the enum.
        /// </summary>
        [ConfigurationProperty("angle_unit", DefaultValue = "MilliMeterPerMeter", IsRequired = false)]
        public AngleUnit AngleUnit
        {
            get
            {
                return (AngleUnit)this["angle_unit"];
            }
            set
            {
                this["angle_unit"] = value;
            }
        }


        /// <summary>
        /// Seven entries separated by "|", each with three ";"-separated fields, parsed by
        /// UnitFormatListTypeConverter.
        /// </summary>
        [ConfigurationProperty("selectable_angle_unit_formats", DefaultValue = "1;0;true|1;1;true|1;2;true|1;3;true|1;4;true|1;5;true|1;6;true", IsRequired = false)]
        [TypeConverter(typeof(UnitFormatListTypeConverter))]
        public List<UnitFormatSettings> SelectableAngleUnitFormats
        {
            get
            {
                return (List<UnitFormatSettings>)this["selectable_angle_unit_formats"];
            }
            set
            {
                this["selectable_angle_unit_formats"] = value;
            }
        }


        [ConfigurationProperty("angle_unit_format", DefaultValue = "1;3;true", IsRequired = false)]
        [TypeConverter(typeof(UnitFormatTypeConverter))]
        public UnitFormatSettings AngleUnitFormat
        {
            get
            {
                return (UnitFormatSettings)this["angle_unit_format"];
            }
            set
            {
                this["angle_unit_format"] = value;
            }
        }
    }
}
