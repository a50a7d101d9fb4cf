/*
 * Holds four optional laser settings in a configuration section. Each property reads and writes
 * the base indexer under its attribute name and casts the stored object back to its declared type.
 * An attribute missing from the file yields the DefaultValue given beside it.
 */
#region ' Using Directives '

using System.Configuration;
using Calsaria.Support;
#endregion


namespace Calsaria.Mts.Devices
{
    public class CfgLaserKeySight : ConfigurationSection
    {
        #region ' Constructors '
        public CfgLaserKeySight()
        {

        }
        #region ' Properties '

        [ConfigurationProperty("wave_length", IsRequired = false, DefaultValue = 632.991354)]
        public double WaveLength
        {
            get { return (double)this["wave_length"]; }
            set { this["wave_length"] = value; }
        }
        [ConfigurationProperty("scale_factor", IsRequired = false, DefaultValue = 1.0)]
        public double ScaleFactor
        {
            get { return (double)this["scale_factor"]; }
            set { this["scale_factor"] = value; }
        }

        [ConfigurationProperty("arm_length", IsRequired = false, DefaultValue = 32.61)]
        public double ArmLength
        {
            get { return (double)this["arm_length"]; }
            set { this["arm_length"] = value; }
        }

        /// <summary>
        /// The attribute text is turned into an enmSign by the configuration system, and
        /// enmSign.Minus is used when the attribute is missing.
        /// </summary>
        [ConfigurationProperty("sign", IsRequired = false, DefaultValue = enmSign.Minus)]
        public enmSign Sign
        {
            get { return (enmSign)this["sign"]; }
            set { this["sign"] = value; }
        }
        #endregion
        #endregion
    }
}
