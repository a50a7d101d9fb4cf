/*
 * An empty configuration section that Config adds under general_settings when it is missing.
 */
using System.Configuration;

namespace Calsaria.Mts
{
    public class CfgGeneralSettings : ConfigurationSection
    {
        public CfgGeneralSettings()
        {
        }
    }// End of CfgGeneralSettings
}
