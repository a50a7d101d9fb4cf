// Stand-in for SQL Server Compact (System.Data.SqlServerCe): SqlCeConnection, a connection to a SQLite file.
using System;
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// Wraps a Mono.Data.Sqlite connection to the file named by the connection string's data
    /// source. Open checks that the file exists before opening SQLite, and commands reach the live
    /// SQLite connection through Inner. trnCurrent holds the innermost running transaction, which
    /// commands join; Close disposes the transactions from the outermost one.
    /// </summary>
    public sealed class SqlCeConnection : DbConnection
    {
        private string strConnectionString = "";
        private SqliteConnection cnSqlite;
        internal SqlCeTransaction trnCurrent;

        public SqlCeConnection(string strConnectionString)
        {
            this.strConnectionString = strConnectionString;
        }

        /// <summary>Reads the file from "Data Source='...'" (quotes optional).</summary>
        internal static string GetDataSource(string strConnectionString)
        {
            if (strConnectionString == null) { return null; }
            Match m = Regex.Match(strConnectionString, @"(?:Data Source|DataSource)\s*=\s*(?:'([^']*)'|""([^""]*)""|([^;]*))", RegexOptions.IgnoreCase);
            if (!m.Success) { return null; }
            string str = m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Value;
            return str.Trim();
        }

        internal SqliteConnection Inner
        {
            get
            {
                if (cnSqlite == null || cnSqlite.State != ConnectionState.Open) { throw new InvalidOperationException("The connection is not open."); }
                return cnSqlite;
            }
        }

        public override string ConnectionString
        {
            get { return strConnectionString; }
            set { strConnectionString = value; }
        }

        public override string Database { get { return DataSource; } }

        public override string DataSource { get { return GetDataSource(strConnectionString); } }

        /// <summary>
        /// A fixed "4.0" here, where SQL Server Compact reports the engine's full build version.
        /// </summary>
        public override string ServerVersion { get { return "4.0"; } }

        public override ConnectionState State
        {
            get { return cnSqlite == null ? ConnectionState.Closed : cnSqlite.State; }
        }

        public override void ChangeDatabase(string databaseName)
        {
            throw new NotSupportedException();
        }

        /// <summary>Opens the file; like SQL Server Compact it does not create a missing file.</summary>
        public override void Open()
        {
            string strFile = DataSource;
            if (string.IsNullOrEmpty(strFile) || !System.IO.File.Exists(strFile))
            {
                throw new SqlCeException("The database file cannot be found: " + strFile);
            }
            try
            {
                cnSqlite = new SqliteConnection("Data Source=" + strFile + ";Version=3;Pooling=False;BinaryGUID=False;");
                cnSqlite.Open();
            }
            catch (SqliteException ex)
            {
                cnSqlite = null;
                throw new SqlCeException(ex.Message, ex);
            }
        }

        public override void Close()
        {
            // the outermost open transaction is rolled back, and the nested ones with it
            if (trnCurrent != null)
            {
                SqlCeTransaction trnOuter = trnCurrent;
                while (trnOuter.Parent != null) { trnOuter = trnOuter.Parent; }
                trnOuter.Dispose();
                trnCurrent = null;
            }
            if (cnSqlite != null)
            {
                cnSqlite.Close();
                cnSqlite.Dispose();
                cnSqlite = null;
            }
        }

        public new SqlCeTransaction BeginTransaction()
        {
            return BeginTransaction(IsolationLevel.ReadCommitted);
        }

        public new SqlCeTransaction BeginTransaction(IsolationLevel isolationLevel)
        {
            return (SqlCeTransaction)BeginDbTransaction(isolationLevel);
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            // like SQL Server Compact, a transaction begun while another one runs nests inside it
            if (trnCurrent != null && trnCurrent.IsActive)
            {
                trnCurrent = new SqlCeTransaction(this, isolationLevel, trnCurrent);
            }
            else
            {
                trnCurrent = new SqlCeTransaction(this, isolationLevel, Inner.BeginTransaction());
            }
            return trnCurrent;
        }

        protected override DbCommand CreateDbCommand()
        {
            return new SqlCeCommand("", this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) { Close(); }
            base.Dispose(disposing);
        }
    }
}
