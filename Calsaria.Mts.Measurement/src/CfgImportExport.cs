/*
 * Configuration section holding an optional database backup path, which is empty by default.
 */
using System;
using System.Configuration;
using System.Xml;
using System.ComponentModel;

namespace Calsaria.Mts.Measurement
{
    public class CfgImportExport : ConfigurationSection
    {

        public CfgImportExport() { }

        [ConfigurationProperty("database_backup_path", DefaultValue = "", IsRequired = false)]
        public String DatabaseBackupPath
        {
            get { return Convert.ToString(this["database_backup_path"]); }
            set { this["database_backup_path"] = (String)value; }
        }

        /// <summary>
        /// Any exception raised while reading the section's XML is swallowed, so a malformed
        /// section does not stop configuration loading.
        /// </summary>
        protected override void DeserializeElement(XmlReader reader, bool serializeCollectionKey)
        {
            try
            {
                base.DeserializeElement(reader, serializeCollectionKey);
            }
            catch { }
        }
    }
}
