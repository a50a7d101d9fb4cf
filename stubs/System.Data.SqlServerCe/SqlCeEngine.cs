// Stand-in for SQL Server Compact (System.Data.SqlServerCe): SqlCeEngine creates the database file (a SQLite file).
using System;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public class SqlCeEngine : IDisposable
    {
        private readonly string strConnectionString;

        public SqlCeEngine(string strConnectionString)
        {
            this.strConnectionString = strConnectionString;
        }

        /// <summary>Creates an empty database file; fails if the file is already there.</summary>
        public void CreateDatabase()
        {
            string strFile = SqlCeConnection.GetDataSource(strConnectionString);
            if (string.IsNullOrEmpty(strFile)) { throw new SqlCeException("The connection string names no data source."); }
            if (File.Exists(strFile)) { throw new SqlCeException("The database file already exists: " + strFile); }
            try
            {
                SqliteConnection.CreateFile(strFile);
            }
            catch (Exception ex)
            {
                throw new SqlCeException(ex.Message, ex);
            }
        }

        public void Dispose() { }
    }
}
