// Stand-in for SQL Server Compact (System.Data.SqlServerCe): SqlCeTransaction over a SQLite transaction;
// a transaction begun inside another one on the same connection is a SQLite SAVEPOINT.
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
        private SqlCeTransaction trnParent;
        private string strSavepoint;
        private bool blnEnded;
        private IsolationLevel isolationLevel;

        internal SqlCeTransaction(SqlCeConnection cn, IsolationLevel isolationLevel, SqliteTransaction trnSqlite)
        {
            this.cn = cn;
            this.isolationLevel = isolationLevel;
            this.trnSqlite = trnSqlite;
        }

        /// <summary>A nested transaction: a savepoint inside the enclosing one.</summary>
        internal SqlCeTransaction(SqlCeConnection cn, IsolationLevel isolationLevel, SqlCeTransaction trnParent)
        {
            this.cn = cn;
            this.isolationLevel = isolationLevel;
            this.trnParent = trnParent;
            strSavepoint = "sqlce_nested_" + Depth;
            Execute("SAVEPOINT " + strSavepoint);
        }

        internal SqlCeTransaction Parent { get { return trnParent; } }

        private int Depth { get { return trnParent == null ? 0 : trnParent.Depth + 1; } }

        /// <summary>Ending a transaction also ends the transactions nested in it.</summary>
        internal bool IsActive { get { return !blnEnded && (trnParent == null || trnParent.IsActive); } }

        /// <summary>The SQLite transaction the commands run in: the outermost one's.</summary>
        internal SqliteTransaction Inner { get { return trnParent == null ? trnSqlite : trnParent.Inner; } }

        public new SqlCeConnection Connection { get { return cn; } }

        protected override DbConnection DbConnection { get { return cn; } }

        public override IsolationLevel IsolationLevel { get { return isolationLevel; } }

        public override void Commit()
        {
            Commit(CommitMode.Deferred);
        }

        /// <summary>SQLite writes every commit through to the file, whatever the mode; a nested commit releases its savepoint into the enclosing transaction.</summary>
        public void Commit(CommitMode mode)
        {
            if (!IsActive) { throw new InvalidOperationException("The transaction has already ended."); }
            if (trnParent == null) { trnSqlite.Commit(); }
            else { Execute("RELEASE " + strSavepoint); }
            End();
        }

        public override void Rollback()
        {
            if (!IsActive) { throw new InvalidOperationException("The transaction has already ended."); }
            if (trnParent == null) { trnSqlite.Rollback(); }
            else { Execute("ROLLBACK TO " + strSavepoint + "; RELEASE " + strSavepoint); }
            End();
        }

        private void Execute(string strSql)
        {
            using (SqliteCommand cmd = new SqliteCommand(strSql, cn.Inner))
            {
                cmd.Transaction = Inner;
                cmd.ExecuteNonQuery();
            }
        }

        private void End()
        {
            blnEnded = true;
            if (trnSqlite != null) { trnSqlite.Dispose(); trnSqlite = null; }
            // the connection's current transaction goes back to the one enclosing this one
            if (cn != null)
            {
                for (SqlCeTransaction trn = cn.trnCurrent; trn != null; trn = trn.trnParent)
                {
                    if (trn == this) { cn.trnCurrent = trnParent; break; }
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // An open transaction that is disposed is rolled back.
            if (disposing && IsActive)
            {
                try { Rollback(); } catch (Exception) { End(); }
            }
            base.Dispose(disposing);
        }
    }
}
