using System;
using System.Collections.Generic;
using System.Data;
using System.Xml;
using Calsaria.Mts.Database.Properties;

namespace Calsaria.Mts.Database
{
    public class CUpdateScriptProcessor
    {
        /// <summary>
        /// This field initializer creates a database object even when the other constructor
        /// replaces it.
        /// </summary>
        CDatabase db = new CDatabase();
        
        public CUpdateScriptProcessor()
        {
             // Opens the default database; used while creating a new database, where no caller
             // connection exists yet.
             db.OpenConnection();
        }

        public CUpdateScriptProcessor(CDatabase db)
        {
            // Shares the caller's connection and transaction, so commands run inside the caller's
            // update transaction.
            this.db = db;
        }

        public bool ProcessScript(string strScript)
        {
            try
            {
                // load the script into the xml reader
                XmlDocument xDoc = new XmlDocument();
                // The script must be XML with a calsaria_spec_update root; commands are read from
                // any database_command descendant.
                xDoc.LoadXml(strScript);

                // get all database sql nodes
                XmlNodeList lstDatabaseCommands = xDoc.SelectNodes("calsaria_spec_update//database_command");
                // process database commands
                // ProcessDatabaseCommands' result is returned here, so a failed SQL command causes
                // a rollback.
                return ProcessDatabaseCommands(lstDatabaseCommands);
                
            }
            catch (Exception ex) 
            {
                ErrorEventArguments errE = new ErrorEventArguments(System.Reflection.MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, errE);
                CException.ShowException(errE);
                return false;
            }

            
        }
        
        public List<string> GetSqlCommands(string strScriptSQL)
        {
           

                // load the script into the xml reader
                XmlDocument xDoc = new XmlDocument();
                xDoc.LoadXml(strScriptSQL);

                // get all database sql nodes
                XmlNodeList lstDatabaseCommands = xDoc.SelectNodes("calsaria_spec_update//database_command");
                List<string> lstComplete = new List<string>();


                foreach (XmlNode node in lstDatabaseCommands)
                {
                    string str = node.InnerText;
                    lstComplete.Add(str);

                }


           

                // return the database commands
                return lstComplete;
          
        }
        #region Datenbank Operationen (Datei Inhalt lesen, vergleichen)
        private bool ProcessDatabaseCommands(XmlNodeList lstDatabaseCommands)
        {
            bool blnResult = true;

            // process database command
            foreach (XmlNode nodeDatabaseCommand in lstDatabaseCommands)
            {
                XmlNode nodeCondition = nodeDatabaseCommand["conditions"];

                XmlNode nodeRecordNotExists = nodeCondition == null ? null : nodeCondition["record_not_exists"];
                XmlNode nodeRecordExists = nodeCondition == null ? null : nodeCondition["record_exists"];

                XmlNode nodeComment = nodeDatabaseCommand["comment"];
                XmlNodeList lstSqlCommands = nodeDatabaseCommand.SelectNodes("sql_command");

                string strSQLRecordNotExists = nodeRecordNotExists == null ? null : nodeRecordNotExists.InnerText;
                string strSQLRecordExists = nodeRecordExists == null ? null : nodeRecordExists.InnerText;
                string strComment = nodeComment == null ? null : nodeComment.InnerText;

                // determine if a database command has to be processed
                bool blnRecordNotExists = true;
                // The record_not_exists condition takes precedence: if both conditions are
                // present, record_exists is queried but ignored.
                if (strSQLRecordNotExists != null)
                {
                    DataTable dtNotExists = db.GetDatabaseData(strSQLRecordNotExists, "RecordNotExists");
                    // Throws if the condition query failed, since GetDatabaseData returns null
                    // then.
                    blnRecordNotExists = dtNotExists.Rows.Count == 0;
                    dtNotExists.Dispose();
                }

                // determine if a database command has to be processed
                bool blnRecordExists = false;
                if (strSQLRecordExists != null)
                {
                    DataTable dtExists = db.GetDatabaseData(strSQLRecordExists, "RecordExists");
                    blnRecordExists = dtExists.Rows.Count > 0;
                    dtExists.Dispose();
                }

                bool blnProcessCommand = true;

                // if not exists
                if (nodeRecordNotExists != null)
                {
                    blnProcessCommand = blnRecordNotExists;
                }
                else if (nodeRecordExists != null)
                {
                    blnProcessCommand = blnRecordExists;
                }
                else { blnProcessCommand = true; }

                // Nun alle Sql-- Commandos lesen und ausfuehren

                if (blnProcessCommand)
                {
                    foreach (XmlNode nodeSqlCommand in lstSqlCommands)
                    {
                        string strSqlCommand = nodeSqlCommand == null ? null : nodeSqlCommand.InnerText;

                        if (strSqlCommand != null)
                        {
                            CTrace.TraceInformation("Processing SQL :" + strSqlCommand);
                            // Any failed command makes the result false, even when later
                            // commands succeed.
                            if (!db.ExecuteNonQuery(strSqlCommand)) blnResult = false;
                        }
                    }
                }
            }

            return blnResult;
        }

        public void Dispose()
        {
            db.Dispose();
        }
        #endregion
    }
}
