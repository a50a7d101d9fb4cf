/*
 * Holds the WyBus settings section. It covers serial ports and device lists, trace and address
 * resolution switches, standard and extended address ranges, gate time, memory span, device type
 * lists, a protocol number and a search cancel flag. Each property reads and writes the base
 * section's value store under its attribute name. All attributes are optional, so a missing one
 * yields its default. The lists are split from and joined into attribute text by the type
 * converters named on them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;

namespace Calsaria.Mts.Devices
{
    public class CfgWyBusSection : ConfigurationSection
    {
        #region Properties
        /// <summary>
        /// Converted to and from the attribute text by StringListTypeConverter.
        /// </summary>
        [TypeConverter(typeof(StringListTypeConverter))]
        [ConfigurationProperty("serial_ports", DefaultValue = "", IsRequired = false)]
        public List<String> SerialPorts
        {
            get
            {
                return (List<String>)this["serial_ports"];
            }
            set
            {
                // Setters change only this in-memory section; the value is written to the file
                // only when the owning Configuration is saved.
                this["serial_ports"] = value;
            }
        }

        /// <summary>
        /// Device entries use the same string list conversion as the serial ports.
        /// </summary>
        [TypeConverter(typeof(StringListTypeConverter))]
        [ConfigurationProperty("devices", DefaultValue = "", IsRequired = false)]
        public List<String> Devices
        {
            get
            {
                return (List<String>)this["devices"];
            }
            set
            {
                this["devices"] = value;
            }
        }

        /// <summary>
        /// Both switches are plain Booleans; by default tracing is off and address resolution is
        /// on.
        /// </summary>
        [ConfigurationProperty("is_wybus_trace_on", DefaultValue = false, IsRequired = false)]
        public Boolean IsWybusTraceOn
        {
            get
            {
                return (Boolean)this["is_wybus_trace_on"];
            }
            set
            {
                this["is_wybus_trace_on"] = value;
            }
        }

        [ConfigurationProperty("is_address_resolution_on", DefaultValue = true, IsRequired = false)]
        public Boolean IsAddressResolutionOn
        {
            get
            {
                return (Boolean)this["is_address_resolution_on"];
            }
            set
            {
                this["is_address_resolution_on"] = value;
            }
        }

        /// <summary>
        /// Byte defaults are written as (byte) so their type matches the property's type; a plain
        /// int literal would be rejected as a default of another type. By default the extended
        /// range is 100 to 120.
        /// </summary>
        [ConfigurationProperty("min_address_ext", DefaultValue = (byte)100, IsRequired = false)]
        public byte MinAddressExt
        {
            get
            {
                return (byte)this["min_address_ext"];
            }
            set
            {
                this["min_address_ext"] = value;
            }
        }

        [ConfigurationProperty("max_address_ext", DefaultValue = (byte)120, IsRequired = false)]
        public byte MaxAddressExt
        {
            get
            {
                return (byte)this["max_address_ext"];
            }
            set
            {
                this["max_address_ext"] = value;
            }
        }

        /// <summary>
        /// By default the standard range is 1 to 45, below the extended range's 100 to 120.
        /// </summary>
        [ConfigurationProperty("min_address", DefaultValue = (byte)1, IsRequired = false)]
        public byte MinAddressStd
        {
            get
            {
                return (byte)this["min_address"];
            }
            set
            {
                this["min_address"] = value;
            }
        }

        [ConfigurationProperty("max_address", DefaultValue = (byte)45, IsRequired = false)]
        public byte MaxAddressStd
        {
            get
            {
                return (byte)this["max_address"];
            }
            set
            {
                this["max_address"] = value;
            }
        }

        /// <summary>
        /// The default is the string "100", which is converted to an int when the section is built.
        /// </summary>
        [ConfigurationProperty("gate_time", DefaultValue = "100", IsRequired = false)]
        public int GateTime
        {
            get
            {
                return (int)this["gate_time"];
            }
            set
            {
                this["gate_time"] = value;
            }
        }

        /// <summary>
        /// "00:00:30" parses as a TimeSpan of 30 seconds.
        /// </summary>
        [ConfigurationProperty("memory_time_span", DefaultValue = "00:00:30", IsRequired = false)]
        public TimeSpan MemoryTimeSpan
        {
            get
            {
                return (TimeSpan)this["memory_time_span"];
            }
            set
            {
                this["memory_time_span"] = value;
            }
        }

        /// <summary>
        /// The string default "false" converts to the Boolean false.
        /// </summary>
        [ConfigurationProperty("show_only_connectable_devices", DefaultValue = "false", IsRequired = false)]
        public Boolean ShowOnlyConnectableDevices
        {
            get
            {
                return (Boolean)this["show_only_connectable_devices"];
            }
            set
            {
                this["show_only_connectable_devices"] = value;
            }
        }

        /// <summary>
        /// Holds enmCalsariaDeviceType values as numbers separated by ";". The default "0" gives a
        /// one-element list, not an empty one.
        /// </summary>
        [ConfigurationProperty("interface_free_devices", DefaultValue = "0", IsRequired = false)]
        [TypeConverter(typeof(CEnumListTypeConverter))]
        public List<enmCalsariaDeviceType> InterfaceFreeDevices
        {
            get
            {
                return (List<enmCalsariaDeviceType>)this["interface_free_devices"];
            }
            set
            {
                this["interface_free_devices"] = value;
            }
        }

        /// <summary>
        /// Six device type numbers separated by ";", each converted to enmCalsariaDeviceType by
        /// CEnumListTypeConverter.
        /// </summary>
        [ConfigurationProperty("interface_devices", DefaultValue = "9;10;11;17;19;21", IsRequired = false)]
        [TypeConverter(typeof(CEnumListTypeConverter))]
        public List<enmCalsariaDeviceType> InterfaceDevices
        {
            get
            {
                return (List<enmCalsariaDeviceType>)this["interface_devices"];
            }
            set
            {
                this["interface_devices"] = value;
            }
        }

        /// <summary>
        /// Stored as a byte like the addresses, with a default of 0.
        /// </summary>
        [ConfigurationProperty("selected_protocol", DefaultValue = (byte)0, IsRequired = false)]
        public byte SelectedProtocol
        {
            get
            {
                return (byte)this["selected_protocol"];
            }
            set
            {
                this["selected_protocol"] = value;
            }
        }

        /// <summary>
        /// Kept in the section like the other settings, so it reads false unless it is set or
        /// configured otherwise.
        /// </summary>
        [ConfigurationProperty("cancel_serial_port_search", DefaultValue = false, IsRequired = false)]
        public Boolean CancelSerialPortSearch
        {
            get
            {
                return (Boolean)this["cancel_serial_port_search"];
            }
            set
            {
                this["cancel_serial_port_search"] = value;
            }
        }
        #endregion Properties
    }
}
