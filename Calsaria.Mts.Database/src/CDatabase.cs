/*
 * Wraps one SQL Server Compact connection and an optional transaction for a local database file,
 * and creates and upgrades that file. At run time the constructors set the file path and size
 * limit from Config, then run a loose update script from the working directory if one exists.
 * Callers open with OpenConnection, which first calls CheckDatabase and so creates the folder,
 * file and schema when they are absent. They then run statements through the query helpers, which
 * share the cn and trn fields, and close with CloseConnection or Dispose. UpdateDatabase applies
 * embedded "sql_update_" scripts newer than the stored version, each in its own transaction,
 * through a CUpdateScriptProcessor built on this instance. The query helpers trace exceptions and
 * report failure as false or null instead of throwing.
 */
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Calsaria.Mts.Database.Properties;
using System.ComponentModel;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data.SqlServerCe;

namespace Calsaria.Mts.Database
{
    /// <summary>
    /// The connection and transaction fields are marked NonSerialized, so a deserialized copy
    /// starts with no connection and must call OpenConnection again.
    /// </summary>
    [Serializable]
    public class CDatabase : CMts
    {
        #region Private Fields
        /// <summary>
        /// Full path of the .sdf file. It stays empty unless a constructor runs at run time.
        /// GetConnectionString, CheckDatabase and the backup naming in UpdateDatabase all read it.
        /// </summary>
        private string strDatabaseFile = "";
        private object objTag;
        /// <summary>
        /// Written into the connection string as Max Database Size, which SQL Server Compact reads
        /// in megabytes. The 512 default only survives when the object is built at design time.
        /// </summary>
        private short shtMaxDatabaseSize = 512;
        [NonSerialized]
        private SqlCeConnection cn = null;
        /// <summary>
        /// The open transaction, if any. Only ExecuteNonQuery, GetDatabaseData and GetScalarLong
        /// attach it to the commands they build.
        /// </summary>
        [NonSerialized]
        private SqlCeTransaction trn = null;
        /// <summary>
        /// Static, so setting ProgramVersion on any instance changes it for all of them. The new
        /// modifier hides the ProgramVersion inherited from CMts.
        /// </summary>
        private static Version verProgramVersion = new Version(1, 0, 0, 0);
        #endregion
        /// <summary>
        /// Gets or sets the version of the program.
        /// </summary>
        /// <value>The version of the program.</value>
        public static new Version ProgramVersion
        {
            get { return verProgramVersion; }
            set { verProgramVersion = value; }
        }

        #region Public Properties
        /// <summary>
        /// Browsable(false) keeps these members out of a property grid. The setter replaces the
        /// connection that CloseConnection will later close and dispose.
        /// </summary>
        [Browsable(false)]
        public SqlCeConnection Connection
        {
            get { return cn; }
            set { cn = value; }
        }
        [Browsable(false)]
        public SqlCeTransaction Transaction
        {
            get { return trn; }
            set { trn = value; }
        }
        /// <summary>
        /// Gets or sets the database path.
        /// </summary>
        /// <value>The database path.</value>
        [Browsable(false)]
        public string DatabasePath
        {
            get { return strDatabaseFile; }
            set { strDatabaseFile = value; }
        }
        /// <summary>
        /// Holds any caller object. No code in this class reads it.
        /// </summary>
        [Browsable(false), Bindable(true)]
        public object Tag { get { return objTag; } set { objTag = value; } }
        #endregion
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="CDatabase"/> class.
        /// </summary>
        public CDatabase()
        {
            // The usage mode is design time when the class is hosted in a designer. This check
            // keeps the designer from reading Config or touching the file system and the database.
            if (LicenseManager.UsageMode == LicenseUsageMode.Runtime)
            {
                // get the database file 
                strDatabaseFile = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData)
                        + @"\" + Application.CompanyName
                        + @"\" + Application.ProductName
                        + @"\database"
                        + @"\" + Config.Connection.DatabaseFileName;
                // Replaces the 512 default before any connection string is built.
                shtMaxDatabaseSize = Config.Connection.MaxDatabaseSize;

                // Must come after the path is set, because this call opens a connection to that
                // file. If the file is missing, the call creates it and its schema.
                ProcessLocalDatabaseUpdateFile();


            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CDatabase"/> class.
        /// </summary>
        /// <param name="strDatabaseFile">The database file.</param>
        public CDatabase(string strDatabaseFile)
        {
            // this code is bounded with the local database
            if (LicenseManager.UsageMode == LicenseUsageMode.Runtime)
            {
                // set database file name and path
                this.strDatabaseFile = strDatabaseFile;
                // The caller supplies the path, but the size limit still comes from Config.
                shtMaxDatabaseSize = Config.Connection.MaxDatabaseSize;

                // Runs against the file given to this constructor, so a pending working-directory
                // script is applied to that database.
                ProcessLocalDatabaseUpdateFile();
            }
        }
        #endregion

        private void fsw_Created(object sender, FileSystemEventArgs e)
        {
            MessageBox.Show("Created!");
        }

        /// <summary>
        /// Gets the database file.
        /// </summary>
        /// <value>The database file.</value>
        public static string DatabaseFile
        {
            get
            {
                // Recomputed on each read from the same pieces as the default constructor, so no
                // instance is needed to know where the file lives.
                return System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData)
                        + @"\" + Application.CompanyName
                        + @"\" + Application.ProductName
                        + @"\database"
                        + @"\" + Config.Connection.DatabaseFileName;
            }
        }

        #region OpenConnectionString / CloseConnection
        /// <summary>
        /// Oeffnet die Verbindug zu der Datenbank
        /// </summary>
        public bool OpenConnection()
        {
            // The connection can only open after CheckDatabase has made sure the folder and file
            // exist. When CheckDatabase has to create the file, CreateDatabase calls back into
            // this method. By then the file exists, so that inner call does not create it again.
            try
            {
                CTrace.TraceStartMethod();

                // check for database
                if (!CheckDatabase()) { return false; }

                // get database connection string
                string strConnection = GetConnectionString();

                // connection open
                cn = new SqlCeConnection(strConnection);
                // Opens a new connection object each time. The previous value of cn is
                // overwritten.
                cn.Open();

                // A transaction left over from an earlier connection is discarded, so commands on
                // the new connection are not given a stale transaction.
                if (trn != null)
                {
                    trn.Dispose();
                    trn = null;
                }
                return true;
            }
            catch (Exception ex)
            {
                ErrorEventArguments errE = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, errE);

                // Any failure while building or opening the connection shows the rights message
                // and returns false. CheckDatabase catches and reports its own failures.
                MessageBox.Show(Translation.msg_please_check_the_rights, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                return false;
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }
        /// <summary>
        /// Beendet die Verbindung zu der Datenbank
        /// </summary>
        public bool CloseConnection()
        {
            // close database connection
            if (cn != null)
            {
                // connection ist open
                if (cn.State == ConnectionState.Open)
                {
                    // Close is called only when the connection is open, but Dispose runs in every
                    // case.
                    cn.Close();
                }

                // destroy connection
                cn.Dispose();
                // Clearing cn makes a repeated call, including the one from Dispose, skip this
                // block and just return true.
                cn = null;

                // destroy transaction
                if (trn != null)
                {
                    // The transaction is released after its connection. When cn is already null,
                    // trn is left as it is.
                    trn.Dispose();
                }
                trn = null;
            }

            return true;
        }

        /// <summary>
        /// Gets the database version.
        /// </summary>
        /// <returns></returns>
        public static int DatabaseVersion()
        {
            // create the db object
            CDatabase db = new CDatabase();

            // open database
            if (!db.OpenConnection()) { return 0; }
            // get the version
            int? intVersion = db.GetDatabaseVersion();
            // close database
            db.CloseConnection();
            // dispose db object
            db.Dispose();
            // Dispose calls CloseConnection again, which does nothing now that cn is null.
            db = null;

            // return database version
            if (intVersion != null) { return (int)intVersion; }
            // Returns 0 when the connection fails or the version query fails. It also returns 0
            // when the version table is empty, because GetScalarInt turns a null scalar into 0.
            return 0;
        }
        #endregion

        #region Transaction Control
        /// <summary>
        /// Begins the transaction.
        /// </summary>
        /// <returns></returns>
        public bool BeginTransaction()
        {
            // Needs an open connection. If cn is null the exception is not caught here. Uses
            // ReadCommitted isolation.
            trn = cn.BeginTransaction(IsolationLevel.ReadCommitted);
            return true;
        }

        /// <summary>
        /// Commits the transaction.
        /// </summary>
        /// <returns></returns>
        public bool CommitTransaction()
        {
            // CommitMode.Immediate writes the committed changes to the file during the commit call
            // rather than later. Requires an earlier BeginTransaction.
            trn.Commit(CommitMode.Immediate);
            trn.Dispose();
            trn = null;
            return true;
        }

        /// <summary>
        /// Rolls the back transaction.
        /// </summary>
        /// <returns></returns>
        public bool RollBackTransaction()
        {
            // Requires an active transaction. The transaction is then disposed and cleared, so the
            // next statements run without one until BeginTransaction is called again.
            trn.Rollback();
            trn.Dispose();
            trn = null;
            return true;
        }

        #endregion

        /// <summary>
        /// Gets the connection string.
        /// </summary>
        /// <returns></returns>
        private string GetConnectionString()
        {
            try
            {
                CTrace.TraceStartMethod();

                // The path is wrapped in single quotes so folder names with spaces stay intact. A
                // size of 512 ends the string with "Max Database Size=512;".
                return "Data Source='" + strDatabaseFile + @"';"
                            + @"Password=" + @";"
                            + @"Max Database Size=" + shtMaxDatabaseSize.ToString() + @";";
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }
        /// <summary>
        /// Checks the database for permission and file.
        /// </summary>
        /// <returns></returns>
        public bool CheckDatabase()
        {
            // Must run before any connection is opened, because SQL Server Compact cannot open a
            // file that does not exist.
            try
            {
                CTrace.TraceStartMethod();

                // check database sub folder
                if (!Directory.Exists(Path.GetDirectoryName(strDatabaseFile)))
                {
                    // CreateDirectory also creates every missing parent folder on the path.
                    Directory.CreateDirectory(Path.GetDirectoryName(strDatabaseFile));
                }

                // check database file 
                if (!File.Exists(strDatabaseFile))
                {
                    // create database
                    CreateDatabase();
                }

                // When CreateDatabase has run, it leaves the connection closed, so the calling
                // OpenConnection can then open its own connection.
                return true;
            }
            catch (Exception ex)
            {
                ErrorEventArguments errE = new ErrorEventArguments(System.Reflection.MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, errE);
                MessageBox.Show(Translation.msg_please_check_the_rights, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                return false;
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }

        #region Update Datenbank
        public bool UpdateDatabase()
        {
            try
            {
                // Collects the names of the embedded resources whose names contain "sql_update_".
                // Each of these holds one update script.
                List<string> lst = CMts.GetFileResourceNames(Resources.ResourceManager).FindAll(s => s.Contains("sql_update_"));

                List<CDatabaseUpdate> lstDUF = new List<CDatabaseUpdate>();

                foreach (string s in lst)
                {
                    // Each name is wrapped in a CDatabaseUpdate, which supplies the Version used
                    // for sorting and the ResourceName used for loading.
                    lstDUF.Add(new CDatabaseUpdate(s));
                }

                // Sorted in ascending order so scripts run oldest first, since each one may depend
                // on the changes of the one before.
                lstDUF = lstDUF.OrderBy(duf => duf.Version).ToList();
                // open database
                if (!OpenConnection()) { return false; }
                // Get the Version and check it
                int? intDatabaseVersion = GetDatabaseVersion();

                // If the version cannot be read, no script runs and the method just closes the
                // connection.
                if (intDatabaseVersion != null)
                {
                    // Keeps only the scripts newer than the database. For example, with stored
                    // version 3 and scripts 1 to 5, scripts 4 and 5 run in that order.
                    lstDUF = lstDUF.FindAll(du => du.Version > intDatabaseVersion);
                    if (lstDUF.Count() > 0 && File.Exists(strDatabaseFile))
                    {
                        // make a database backup
                        try
                        {

                            // Example: "x.sdf" becomes "x_backup.sdf". The copy overwrites an
                            // older backup. It is made only when at least one script will run, and
                            // a failed copy is only traced, so the update still goes ahead.
                            string strBackupdbFile = strDatabaseFile.Replace(".sdf", "_backup.sdf");
                            File.Copy(strDatabaseFile, strBackupdbFile, true);
                        }
                        catch (Exception ex)
                        {
                            ErrorEventArguments errE = new ErrorEventArguments(System.Reflection.MethodBase.GetCurrentMethod(), ex);
                            CTrace.TraceException(this, errE);
                            CTrace.TraceWarning("Create Backup Failed!");
                        }
                    }

                    // The processor is given this instance, so its statements run on this
                    // connection and inside the transactions started below.
                    CUpdateScriptProcessor uf = new CUpdateScriptProcessor(this);

                    // process the first update script again for database version 1
                    if (intDatabaseVersion == 1)
                    {
                        // For a database at version 1, the first update script runs once more,
                        // outside any transaction, before the loop. Its result is not checked.
                        uf.ProcessScript(Resources.sql_update_001);
                    }

                    foreach (CDatabaseUpdate duf in lstDUF)
                    {
                        // Each script gets its own transaction, so scripts that committed earlier
                        // stay applied when a later one fails.
                        BeginTransaction();
                        string strResource = Resources.ResourceManager.GetString(duf.ResourceName);
                        if (uf.ProcessScript(strResource))
                        {
                            CommitTransaction();
                        }
                        else
                        {
                            // The first failing script is rolled back and the method returns at
                            // once, so no later script is attempted.
                            return RollBackTransaction();
                        }
                    }
                    uf.Dispose();
                }
                // Reached when every selected script committed or when the version was unreadable.
                // Returns CloseConnection's result, which is always true.
                return CloseConnection();
            }
            catch (Exception ex)
            {
                ErrorEventArguments errE = new ErrorEventArguments(System.Reflection.MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, errE);

                // Exceptions from opening, reading resources, beginning or committing a
                // transaction all land here. They show the update failure message and return
                // false.
                MessageBox.Show(Translation.msg_update_database_failed, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                return false;
            }
        }
        #endregion
        #region Initialisieren der Datenbank (Create Database Skeleton)

        /// <summary>
        /// Creates the database.
        /// </summary>
        /// <returns></returns>
        private bool CreateDatabase()
        {
            // create the database 
            SqlCeEngine en = new SqlCeEngine(GetConnectionString());
            // Creates an empty file from the same connection string, so the size limit applies
            // from the start.
            en.CreateDatabase();
            en.Dispose();

            // initialise update engine
            // The processor runs on this instance's connection, so the schema lands in
            // strDatabaseFile; disposing it closes that connection again.
            OpenConnection();
            CUpdateScriptProcessor uf = new CUpdateScriptProcessor(this);

            // Runs the base schema script on the new file. The seed data below depends on the
            // tables it creates.
            uf.ProcessScript(Resources.SQL_0001);

            uf.Dispose();

            // The seed scripts run through cn, so it has to be open again. The CheckDatabase call
            // inside OpenConnection now finds the file and does not create it a second time.
            OpenConnection();

                // ************ table templates *****************
                ProcessSqlScript(Resources.insert_fig_templates);

                // ************ figure templates *****************
                ProcessSqlScript(Resources.insert_fig_line);
                // The seed scripts run without a transaction. A failing statement is only traced
                // by ExecuteNonQuery, and the statements and scripts after it still run.
                ProcessSqlScript(Resources.insert_fig_parallels_with_2_lines);
                ProcessSqlScript(Resources.insert_fig_parallels_with_3_lines);
                ProcessSqlScript(Resources.insert_fig_parallels_with_4_lines);
                ProcessSqlScript(Resources.insert_fig_line_with_twist);
                ProcessSqlScript(Resources.insert_fig_parallels_with_twist_with_2_lines);
                ProcessSqlScript(Resources.insert_fig_parallels_with_twist_with_3_lines);
                ProcessSqlScript(Resources.insert_fig_parallels_with_twist_with_4_lines);
                ProcessSqlScript(Resources.insert_fig_measuring_beam_with_support_points);
            // 1000
                ProcessSqlScript(Resources.insert_fig_grid_calsaria);
                ProcessSqlScript(Resources.insert_fig_grid_union_jack);
                ProcessSqlScript(Resources.insert_fig_circle);
                ProcessSqlScript(Resources.insert_fig_squareness_outer_angle);
                ProcessSqlScript(Resources.insert_fig_squareness_inner_angle);
                ProcessSqlScript(Resources.insert_fig_guideway_horizontal_single);
                ProcessSqlScript(Resources.insert_fig_guideway_vertical_single);
                ProcessSqlScript(Resources.insert_fig_guideway_horizontal);
                ProcessSqlScript(Resources.insert_fig_guideway_vertical_incl_x);
                ProcessSqlScript(Resources.insert_fig_guideway_vertical_one_above_another);
                ProcessSqlScript(Resources.insert_fig_squareness_calsaria_scs_angle);
                ProcessSqlScript(Resources.insert_fig_parallels_vertical_side_by_side);
                ProcessSqlScript(Resources.insert_fig_parallels_vertical_opposite_inner);
                ProcessSqlScript(Resources.insert_fig_circle_with_twist);
                ProcessSqlScript(Resources.insert_fig_rme_pitch_and_roll);

            // 2000
                ProcessSqlScript(Resources.insert_fig_coplanarity_2_circles);
                ProcessSqlScript(Resources.insert_fig_coplanarity_2_grids);
                ProcessSqlScript(Resources.insert_fig_coplanarity_3_grids);
                ProcessSqlScript(Resources.insert_fig_coplanarity_4_grids);
                ProcessSqlScript(Resources.insert_fig_coplanarity_5_grids);
                ProcessSqlScript(Resources.insert_fig_coplanarity_6_grids);

            // ************ table report definition *****************
            ProcessSqlScript(Resources.insert_report_definitions);

            // Closes the connection so that OpenConnection, which led here through CheckDatabase,
            // can open its own connection. Returns true whatever the seed scripts did.
            CloseConnection();
            return true;
        }

        public void ProcessSqlScript(string strScript)
        {
            CTrace.TraceStartMethod(strScript);
            // Splitting is purely textual, so a ';' inside a quoted value also ends a statement.
            // RemoveEmptyEntries drops the empty pieces between adjacent semicolons.
            string[] aszStatements = strScript.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

            foreach (string str in aszStatements)
            {
                // Only pieces that are exactly one line break are skipped. Example: "A;\r\nB;\r\n"
                // splits into "A", "\r\nB" and "\r\n", and only the first two run. The connection
                // must already be open.
                if (str != "\r\n")
                {
                    // execute and wait for and of the command
                    ExecuteNonQuery(str);
                }
            }
            CTrace.TraceEndMethod();
        }

        /// <summary>
        /// Processes the local update file.
        /// </summary>
        private void ProcessLocalDatabaseUpdateFile()
        {
            try
            {
                // create database update script name
                string strFileName = Directory.GetCurrentDirectory() + "\\calsariaSPEC_database_update.SQL";

                // exists the database update script file ?
                if (File.Exists(strFileName))
                {
                    // Opening here may first create the database, so the loose script always runs
                    // against an existing schema.
                    OpenConnection();
                    // exec the script
                    ProcessSqlScript(File.ReadAllText(strFileName));
                    // The file is deleted after its statements have run, so each file is applied
                    // only once. Failed statements are only traced and do not prevent the
                    // deletion.
                    File.Delete(strFileName);
                    CloseConnection();
                }
            }
            catch (Exception ex)
            {
                // Exceptions are only traced, so a bad update file never makes the constructors
                // fail.
                ErrorEventArguments errE = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, errE);
            }
        }

        #endregion
        #region Allgemeine Datenbankfunktionen

        public DataTable GetDatabaseData(string strSQL, string strTableName)
        {
            // Same as the three-argument overload with an empty parameter list.
            return GetDatabaseData(strSQL, new List<SqlCeParameter>(), strTableName);
        }

        /// <summary>
        /// Gets the database data.
        /// </summary>
        /// <param name="strSQL">The string SQL.</param>
        /// <returns></returns>
        public DataTable GetDatabaseData(string strSQL, List<SqlCeParameter> lstParameters, string strTableName)
        {
            CTrace.TraceStartMethod(strSQL, lstParameters, strTableName);

            // The command is given the current transaction, so reads can see uncommitted changes
            // made inside it.
            SqlCeCommand cm = new SqlCeCommand(strSQL, cn, trn);
            cm.CommandType = CommandType.Text;

            SqlCeDataAdapter da = new SqlCeDataAdapter(cm);
            DataTable dt = new DataTable(strTableName);

            // add all parameters to the command
            foreach (SqlCeParameter prm in lstParameters) { cm.Parameters.Add(prm); }

            try
            {
                // Fill loads every row of the result into the new DataTable, which is named after
                // strTableName.
                da.Fill(dt);
                return dt;
            }
            catch (Exception ex)
            {
                ErrorEventArguments errE = new ErrorEventArguments(System.Reflection.MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, errE);
                // Returns null on failure, so callers must check for null before reading Rows.
                return null;
            }
            finally
            {
                // dispose command
                cm.Dispose();
                cm = null;
                // dispose data adapter
                da.Dispose();
                da = null;

                CTrace.TraceEndMethod();
            }
        }

        /// <summary>
        /// Get a <see cref="SqlCeResultSet"/>.
        /// </summary>
        /// <param name="strSQL"></param>
        /// <param name="commandType"></param>
        /// <returns></returns>
        public SqlCeResultSet GetSqlCeResultSet(string strSQL, CommandType commandType)
        {
            return GetSqlCeResultSet(strSQL, commandType, null);
        }


        public SqlCeResultSet GetSqlCeResultSet(string strSQL, CommandType commandType, string strIndexName)
        {
            // This command is not given the current transaction.
            SqlCeCommand cm = new SqlCeCommand(strSQL, cn);
            cm.CommandType = commandType;
            // IndexName only matters for TableDirect commands, where it picks the index that sets
            // row order. The two-argument overload passes null.
            cm.IndexName = strIndexName;
            try
            {
                // Scrollable and Updatable let the caller move freely through the rows and change
                // them in place. The caller owns the returned result set and must dispose it.
                SqlCeResultSet res = cm.ExecuteResultSet(System.Data.SqlServerCe.ResultSetOptions.Scrollable | System.Data.SqlServerCe.ResultSetOptions.Updatable);
                return res;
            }
            catch (Exception ex)
            {
                ErrorEventArguments errE = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, errE);
                return null;
            }
            finally
            {
                // dispose command
                cm.Dispose();
                cm = null;
            }
        }

        /// <summary>
        /// Gets the first row from the<see cref="DataTable"/>. 
        /// </summary>
        /// <param name="dt"></param>
        /// <returns>The fist <see cref="DataRow"/> of the <see cref="DataTable"/>.</returns>
        public DataRow GetFirstTableRow(DataTable dt)
        {
            // Defaults to disposing the table after the first row is taken.
            return GetFirstTableRow(dt, true);
        }


        /// <summary>
        /// Gets the first row from the <see cref="DataTable"/>.
        /// </summary>
        /// <param name="dt"><see cref="DataTable"/> with the data rows.</param>
        /// <param name="blnDisposeTable">TRUE- if you want to dispose the table after you get the 
        /// first row, FALSE if not.</param>
        /// <returns>The first row of the table as an <see cref="DataRow"/>.
        ///</returns>
        public DataRow GetFirstTableRow(DataTable dt, bool blnDisposeTable)
        {
            try
            {
                CTrace.TraceStartMethod(dt, blnDisposeTable);

                // A null table, which GetDatabaseData returns on failure, gives null, just as an
                // empty table does below.
                if (dt == null)
                {
                    return null;

                }
                if (dt.Rows.Count == 0)
                {
                    return null;
                }

                DataRow dr = dt.Rows[0];

                if (blnDisposeTable)
                {
                    // Disposing the table does not remove its rows, so the returned row keeps its
                    // values.
                    dt.Dispose();
                    dt = null;
                }

                return dr;
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }
        #endregion

        #region ExecuteNonQuery / ExecuteScalar

        /// <summary>
        /// Führt einen SQL-Befehl ohne Rückgabewert aus
        /// </summary>
        /// <param name="strSQL"></param>
        /// <returns></returns>
        public bool ExecuteNonQuery(string strSQL)
        {
            // Runs the statement with no parameters through the main overload.
            return ExecuteNonQuery(strSQL, new List<SqlCeParameter>());
        }

        /// <summary>
        /// Führt einen SQL-Befehl ohne Rückgabe eines Wertes aus.
        /// </summary>
        /// <param name="strSQL">SQL-Statement</param>
        /// <param name="lstParameters">Liste mit Parametern</param>
        /// <returns></returns>
        public bool ExecuteNonQuery(string strSQL, List<SqlCeParameter> lstParameters)
        {
            CTrace.TraceStartMethod(strSQL);

            // remove all empty lines
            strSQL = strSQL.Replace("\r\n\r\n", "");

            // The command is given the current transaction, so the scripts run by UpdateDatabase
            // through this method share the script's transaction.
            SqlCeCommand cm = new SqlCeCommand(strSQL, cn, trn);
            cm.CommandType = CommandType.Text;

            // add all parameters to the command
            foreach (SqlCeParameter prm in lstParameters) { cm.Parameters.Add(prm); }

            try
            {
                cm.ExecuteNonQuery();
                return true;
            }
            catch (SqlCeException ex)
            {
                ErrorEventArguments errE = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, errE);
                return false;
            }
            catch (Exception ex)
            {
                ErrorEventArguments errE = new ErrorEventArguments(MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, errE);
                return false;
            }
            finally
            {
                // Clears the parameters before disposing the command, so the same SqlCeParameter
                // objects can be added to another command later.
                cm.Parameters.Clear();
                cm.Dispose();
                cm = null;
                CTrace.TraceEndMethod();
            }
        }
        /// <summary>
        /// Führt einen SQL-Befehl aus und gibt die ID die neuen Dataframe zurück.
        /// </summary>
        /// <param name="strSQL"></param>
        /// <returns></returns>
        public int? ExecuteInsertCommand(string strSQL)
        {
            CTrace.TraceStartMethod(strSQL);
            // This command is not given the current transaction.
            SqlCeCommand cm = new SqlCeCommand(strSQL, cn);
            cm.CommandType = CommandType.Text;

            try
            {
                // GetIdentity then reads @@IDENTITY on the same connection, which gives the
                // identity value this insert generated. If GetScalarLong returns null, the int
                // cast in GetIdentity throws, this catch handles it, and the method returns null
                // as well.
                cm.ExecuteNonQuery();
                // get primary key id from database
                return GetIdentity();
            }

            catch (Exception ex)
            {
                ErrorEventArguments errE = new ErrorEventArguments(System.Reflection.MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, errE);

                return null;

            }
            finally
            {
                cm.Dispose();
                cm = null;
                CTrace.TraceEndMethod();
            }
        }

        /// <summary>
        /// Updates the database table.
        /// </summary>
        /// <param name="strSQL">The database SQL statement.</param>
        /// <returns>The count of rows, which was changed.</returns>
        public int? ExecuteUpdateCommand(string strSQL)
        {
            CTrace.TraceStartMethod(strSQL);

            SqlCeCommand cm = new SqlCeCommand(strSQL, cn);
            cm.CommandType = CommandType.Text;


            try
            {
                // Returns the number of affected rows. A statement that matches nothing gives 0,
                // while a failure gives null.
                return cm.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                ErrorEventArguments errE = new ErrorEventArguments(System.Reflection.MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, errE);

                return null;
            }

            finally
            {
                cm.Dispose();
                cm = null;
                CTrace.TraceEndMethod();
            }
        }

        #endregion

        #region ExecuteScalar

        /// <summary>
        /// Gets the scalar integer value for the SQL command.
        /// </summary>
        /// <param name="strSQL"></param>
        /// <returns></returns>
        public long? GetScalarLong(string strSQL)
        {
            CTrace.TraceStartMethod(strSQL);

            // This is the only scalar helper that attaches the current transaction to its command.
            SqlCeCommand cm = new SqlCeCommand(strSQL, cn, trn);
            cm.CommandType = CommandType.Text;

            try
            {
                // ExecuteScalar returns null when there are no rows, and Convert.ToInt64 turns
                // that into 0. A NULL first column comes back as DBNull, which makes the
                // conversion throw, so the method returns null.
                return Convert.ToInt64(cm.ExecuteScalar());

            }
            catch (Exception ex)
            {
                ErrorEventArguments errE = new ErrorEventArguments(System.Reflection.MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, errE);
                return null;
            }
            finally
            {
                cm.Dispose();
                cm = null;
                CTrace.TraceEndMethod();
            }
        }

        /// <summary>
        /// Gets the scalar integer value for the SQL command.
        /// </summary>
        /// <param name="strSQL"></param>
        /// <returns></returns>
        public int? GetScalarInt(string strSQL)
        {
            // Runs the query with no parameters through the main overload.
            return GetScalarInt(strSQL, new List<SqlCeParameter>());
        }

        /// <summary>
        /// Gets the scalar integer value for the SQL command.
        /// </summary>
        /// <param name="strSQL"></param>
        /// <returns></returns>
        public int? GetScalarInt(string strSQL, List<SqlCeParameter> lstParameters)
        {
            CTrace.TraceStartMethod(strSQL);

            // This command is not given the current transaction.
            SqlCeCommand cm = new SqlCeCommand(strSQL, cn);
            cm.CommandType = CommandType.Text;

            // add all parameters to the command
            foreach (SqlCeParameter prm in lstParameters) { cm.Parameters.Add(prm); }

            try
            {
                // Conversion works as in GetScalarLong, with 0 for no rows. A value outside the
                // int range throws and gives null.
                return Convert.ToInt32(cm.ExecuteScalar());

            }
            catch (Exception ex)
            {
                ErrorEventArguments errE = new ErrorEventArguments(System.Reflection.MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, errE);
                return null;
            }
            finally
            {
                // Detaches the parameters so the caller can add them to another command later.
                cm.Parameters.Clear();
                cm.Dispose();
                cm = null;
                CTrace.TraceEndMethod();
            }
        }

        /// <summary>
        /// Liefert den letzten Primaerschluesselwert
        /// </summary>
        /// <returns></returns>
        public int GetIdentity()
        {
            string strSQL = "SELECT @@IDENTITY";
            // The cast throws when GetScalarLong returns null. The caller has to handle that, as
            // ExecuteInsertCommand does.
            return (int)GetScalarLong(strSQL);
        }
        /// <summary>
        /// Gets the database version.
        /// </summary>
        /// <returns></returns>
        public int? GetDatabaseVersion()
        {
            try
            {
                CTrace.TraceStartMethod();

                string strSQL = "SELECT version FROM database_version";
                // Reads the version from the first row of database_version. A missing table gives
                // null, because GetScalarInt catches the error, while an empty table gives 0.
                return GetScalarInt(strSQL);
            }
            catch (Exception ex)
            {
                ErrorEventArguments errE = new ErrorEventArguments(System.Reflection.MethodBase.GetCurrentMethod(), ex);
                CTrace.TraceException(this, errE);
                return null;
            }
            finally
            {
                CTrace.TraceEndMethod();
            }
        }

        private bool SetDatabaseVersion(int intVersion)
        {
            string strSQL = "UPDATE database_version SET ";
            strSQL += "version=" + intVersion.ToString() + ",";
            strSQL += "version_formatted='" + intVersion.ToString("0000") + "'";

            return ExecuteNonQuery(strSQL);

        }


        #endregion

        protected byte ToSqlCeBool(Boolean blnValue)
        {
            // Turns a bool into 1 or 0 as a byte, the form used for the database's bit columns.
            return (byte)(blnValue ? 1 : 0);
        }

        public void WriteXml()
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "XML (*.xml)|*.xml";

            // When the dialog is cancelled, nothing is written.
            if (sfd.ShowDialog() == DialogResult.OK) { WriteXml(sfd.FileName); }
        }

        public void WriteXml(string strFileName)
        {


            XmlWriterSettings s = new XmlWriterSettings();
            s.Indent = true;
            // Entitize writes line breaks in text as character references, so they survive reading
            // the file back in.
            s.NewLineHandling = System.Xml.NewLineHandling.Entitize;
            // FileMode.Create replaces any existing file. FileShare.ReadWrite lets other processes
            // open the file while it is being written.
            FileStream fstr = new FileStream(strFileName, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
            XmlWriter w = XmlWriter.Create(fstr, s);
            // Goes through the virtual overloads, so a derived class that overrides them decides
            // the XML content.
            WriteXml(w);


            // The XML writer is flushed before the stream, so its buffered output reaches the
            // stream before the file is closed.
            w.Flush();
            fstr.Flush();

            w.Close();
            w = null;

            fstr.Close();
            fstr.Dispose();

        }

        /// <summary>
        /// Uses "figure" as the start element name unless a derived class overrides this method.
        /// </summary>
        public virtual void WriteXml(XmlWriter xw)
        {
            WriteXml(xw, "figure");
        }

        public virtual void WriteXml(XmlWriter xw, string strStartElementName)
        {
           
        }

        /// <summary>
        /// Dispose of the database object.
        /// </summary>
        public virtual void Dispose()
        {
            // close database connection
            CloseConnection();
        }
    }
}
