/*
 * Configuration section that remembers the last measurement base type used for the longitudinal,
 * transversal and diagonal directions. Each value is optional and defaults to
 * enmMeasurementBaseType.Calsaria. The attribute keys say last_used while the properties say
 * LastSelected; the keys in the accessors must match the attribute names.
 */
using System.Configuration;
using System.ComponentModel;

namespace Calsaria.Mts.Measurement
{
    public class CfgMeasurementProposal : ConfigurationSection
    {
        public CfgMeasurementProposal() { }


        [ConfigurationProperty("last_used_measurement_base_type_longitudinal", DefaultValue = enmMeasurementBaseType.Calsaria, IsRequired = false)]
        public enmMeasurementBaseType LastSelectedMeasurementBaseTypeLongitudinal
        {
            // Casts the stored value back to the enum; the setter's cast has no effect because
            // value already has this type.
            get { return (enmMeasurementBaseType)(this["last_used_measurement_base_type_longitudinal"]); }
            set { this["last_used_measurement_base_type_longitudinal"] = (enmMeasurementBaseType)value; }
        }

        [ConfigurationProperty("last_used_measurement_base_type_transversal", DefaultValue = enmMeasurementBaseType.Calsaria, IsRequired = false)]
        public enmMeasurementBaseType LastSelectedMeasurementBaseTypeTransversal
        {
            get { return (enmMeasurementBaseType)(this["last_used_measurement_base_type_transversal"]); }
            set { this["last_used_measurement_base_type_transversal"] = (enmMeasurementBaseType)value; }
        }
        [ConfigurationProperty("last_used_measurement_base_type_diagonal", DefaultValue = enmMeasurementBaseType.Calsaria, IsRequired = false)]
        public enmMeasurementBaseType LastSelectedMeasurementBaseTypeDiagonal
        {
            get { return (enmMeasurementBaseType)(this["last_used_measurement_base_type_diagonal"]); }
            set { this["last_used_measurement_base_type_diagonal"] = (enmMeasurementBaseType)value; }
        }
    }
}
