// Stand-in for SQL Server Compact (System.Data.SqlServerCe): SqlCeTransaction over a SQLite transaction.
using System;
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeTransaction : DbTransaction
    {
        private SqlCeConnection cn;
        private SqliteTransaction trnSqlite;
        private IsolationLevel isolationLevel;

        internal SqlCeTransaction(SqlCeConnection cn, IsolationLevel isolationLevel, SqliteTransaction trnSqlite)
        {
            this.cn = cn;
            this.isolationLevel = isolationLevel;
            this.trnSqlite = trnSqlite;
        }

        internal bool IsActive { get { return trnSqlite != null; } }

        internal SqliteTransaction Inner { get { return trnSqlite; } }

        public new SqlCeConnection Connection { get { return cn; } }

        protected override DbConnection DbConnection { get { return cn; } }

        public override IsolationLevel IsolationLevel { get { return isolationLevel; } }

        public override void Commit()
        {
            Commit(CommitMode.Deferred);
        }

        /// <summary>SQLite writes every commit through to the file, whatever the mode.</summary>
        public void Commit(CommitMode mode)
        {
            if (trnSqlite == null) { throw new InvalidOperationException("The transaction has already ended."); }
            trnSqlite.Commit();
            End();
        }

        public override void Rollback()
        {
            if (trnSqlite == null) { throw new InvalidOperationException("The transaction has already ended."); }
            trnSqlite.Rollback();
            End();
        }

        private void End()
        {
            trnSqlite.Dispose();
            trnSqlite = null;
            if (cn != null && cn.trnCurrent == this) { cn.trnCurrent = null; }
        }

        protected override void Dispose(bool disposing)
        {
            // An open transaction that is disposed is rolled back.
            if (disposing && trnSqlite != null)
            {
                try { trnSqlite.Rollback(); } catch (Exception) { }
                End();
            }
            base.Dispose(disposing);
        }
    }
}
