/*
 * Applies configuration edits carried in embedded update resources whose version is newer than the
 * one the connected database reports. GetUpdateFiles picks resources whose names contain
 * "sql_update_", turns each into a CDatabaseUpdate, orders them by version and keeps only those
 * above the database version. ProcessConfigUpdates then reads each kept resource as XML and hands
 * every write_config_attribute entry to WriteConfigAttribute, which sets one attribute in an XML
 * file under the shared config directory. GetUpdateFiles and WriteConfigAttribute trace their
 * exceptions through CTrace instead of throwing them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;

using Calsaria.Mts.Database.Properties;

namespace Calsaria.Mts.Database
{
    /// <summary>
    /// Updates the config file. When we update databases we can assume that a software version has occured.
    /// We create a new config file.
    /// </summary>
    public class CConfigUpdater
    {
        /// <summary>
        /// Returns a collection of updates that should be processed for the current database version
        /// </summary>
        /// <returns></returns>
        private List<CDatabaseUpdate> GetUpdateFiles()
        {
            try
            {
                List<string> strlResourceFileNames = CMts.GetFileResourceNames(Resources.ResourceManager);
                // Matching is by substring, and CDatabaseUpdate reads the version from the text
                // after the last underscore, so sql_update_12 gives version 12.
                List<string> strlUpdateResourceFileNames = strlResourceFileNames.FindAll((string s) => { return s.Contains("sql_update_"); });
                List<CDatabaseUpdate> lstScriptUpdateFilenames = new List<CDatabaseUpdate>();
                foreach (string strUpdateResourceFileName in strlUpdateResourceFileNames)
                {
                    lstScriptUpdateFilenames.Add(new CDatabaseUpdate(strUpdateResourceFileName));
                }
                // Ascending order means updates are applied oldest first, so a later update's
                // value for the same attribute overwrites an earlier one.
                lstScriptUpdateFilenames = lstScriptUpdateFilenames.OrderBy((CDatabaseUpdate duf) => { return duf.Version; }).ToList();

                CDatabase cdb = new CDatabase();
                if (!cdb.OpenConnection())
                {
                    // Without a connection the current version is unknown, so no updates are
                    // returned rather than all of them.
                    return new List<CDatabaseUpdate>();
                }

                int? intScriptVersion = cdb.GetDatabaseVersion();

                // A null version keeps every update; otherwise only strictly newer ones stay, e.g.
                // with database version 10, update 12 is kept and update 10 is dropped.
                if (intScriptVersion != null)
                {
                    lstScriptUpdateFilenames = lstScriptUpdateFilenames.FindAll((CDatabaseUpdate du) => { return du.Version > (int)intScriptVersion; });
                }

                cdb.Dispose();
                cdb = null;

                return lstScriptUpdateFilenames;
            }
            catch (System.Exception ex)
            {
                CTrace.TraceException(this, new ErrorEventArguments(System.Reflection.MethodInfo.GetCurrentMethod(), ex));
                return new List<CDatabaseUpdate>();
            }
        }

        /// <summary>
        /// Process the config updates that return the list of updates
        /// </summary>
        public void ProcessConfigUpdates()
        {
            List<CDatabaseUpdate> lstScriptUpdateFilenames = GetUpdateFiles();

            CConfigUpdater ccv = new CConfigUpdater();

            // The base is CommonApplicationData\company\product\config\, and each update's
            // file_name is appended to it.
            string strConfigDb = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + @"\";
            strConfigDb = strConfigDb + System.Windows.Forms.Application.CompanyName + @"\";
            strConfigDb = strConfigDb + System.Windows.Forms.Application.ProductName + @"\config\";
            if (!System.IO.Directory.Exists(strConfigDb))
            {
                System.IO.Directory.CreateDirectory(strConfigDb);
            }

            foreach (CDatabaseUpdate d in lstScriptUpdateFilenames)
            {
                XmlDocument xmlConfig = new System.Xml.XmlDocument();
                xmlConfig.LoadXml(Resources.ResourceManager.GetString(d.ResourceName));

                // Each node needs file_name, path, attribute_name and attribute_value children; a
                // missing one throws out of this method.
                foreach (XmlNode xmlConfigUpdateNode in xmlConfig.SelectNodes("calsaria_spec_update/config_command/write_config_attribute"))
                {
                    if (xmlConfigUpdateNode.Name == "write_config_attribute")
                    {
                        string strFileName = strConfigDb + xmlConfigUpdateNode["file_name"].InnerText;
                        string strpath = xmlConfigUpdateNode["path"].InnerText;
                        string strAttributeName = xmlConfigUpdateNode["attribute_name"].InnerText;
                        string strAttributeValue = xmlConfigUpdateNode["attribute_value"].InnerText;

                        ccv.WriteConfigAttribute(strFileName, strpath, strAttributeName, strAttributeValue);
                    }
                }
            }
            ccv.Dispose();
            ccv = null;
        }

        /// <summary>
        /// Returns false when the file is missing or an exception was traced; if the XPath matches
        /// no node, the file is left untouched and true is still returned.
        /// </summary>
        public bool WriteConfigAttribute(string strConfigFile, string strConfigPath, string strAttributName, string strValue)
        {
            try
            {
                if (!System.IO.File.Exists(strConfigFile))
                {
                    return false;
                }
                XmlDocument xmlConfig = new System.Xml.XmlDocument();
                xmlConfig.Load(strConfigFile);

                // Only the first matching node is changed when the path matches several.
                XmlNode node = xmlConfig.SelectSingleNode(strConfigPath);

                if (node != null)
                {
                    XmlAttribute xmlCopyFlag = node.Attributes[strAttributName];
                    // An absent attribute is created and appended, so one call both adds and
                    // updates.
                    if (xmlCopyFlag == null)
                    {
                        xmlCopyFlag = xmlConfig.CreateAttribute(strAttributName);
                        node.Attributes.Append(xmlCopyFlag);
                    }
                    xmlCopyFlag.InnerText = strValue;
                    xmlConfig.Save(strConfigFile);
                }
                xmlConfig = null;
                return true;
            }
            catch (System.Exception ex)
            {
                CTrace.TraceException(this, new ErrorEventArguments(System.Reflection.MethodInfo.GetCurrentMethod(), ex));
                return false;
            }
        }

        public void Dispose()
        {
        }
    }
}
