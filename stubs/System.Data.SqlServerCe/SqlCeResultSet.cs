// Stand-in for SQL Server Compact (System.Data.SqlServerCe): SqlCeResultSet, a scrollable, updatable cursor over one table of the SQLite file.
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public class SqlCeResultSet : SqlCeDataReader
    {
        private readonly SqlCeConnection cn;
        private readonly string strTable;
        private readonly ResultSetOptions options;
        private bool blnRowsLoaded;
        private bool blnHasRows;
        private readonly string strSelect;
        private readonly HashSet<int> setChanged = new HashSet<int>();

        internal SqlCeResultSet(SqlCeCommand cm, ResultSetOptions options)
            : base(null)
        {
            this.cn = cm.Connection;
            this.options = options;
            if (cm.CommandType == CommandType.TableDirect)
            {
                strTable = cm.CommandText.Trim().Trim('[', ']');
                // a table cursor reads its rows only when it is scrolled
                dt = SqlCeData.Load(cm, true);
                using (SqliteCommand cmd = cm.CreateSqliteCommand())
                {
                    cmd.CommandText = "SELECT EXISTS(SELECT 1 FROM " + SqlCeCommand.QuoteName(strTable) + ")";
                    blnHasRows = Convert.ToInt64(cmd.ExecuteScalar()) != 0;
                }
                strSelect = cm.CommandText;
            }
            else
            {
                Match m = Regex.Match(cm.CommandText, @"\bFROM\s+\[?(\w+)\]?", RegexOptions.IgnoreCase);
                strTable = m.Success ? m.Groups[1].Value : null;
                dt = SqlCeData.Load(cm, false);
                blnRowsLoaded = true;
            }
        }

        private void EnsureRows()
        {
            if (blnRowsLoaded) { return; }
            SqlCeCommand cm = new SqlCeCommand(strSelect, cn);
            cm.CommandType = CommandType.TableDirect;
            DataTable dtRows = SqlCeData.Load(cm, false);
            foreach (DataRow dr in dtRows.Rows) { dt.ImportRow(dr); }
            blnRowsLoaded = true;
        }

        public override bool HasRows { get { return blnRowsLoaded ? dt.Rows.Count > 0 : blnHasRows; } }

        private bool Updatable { get { return (options & ResultSetOptions.Updatable) != 0; } }

        public override bool Read()
        {
            EnsureRows();
            setChanged.Clear();
            return base.Read();
        }

        public bool ReadFirst()
        {
            EnsureRows();
            setChanged.Clear();
            intRow = 0;
            return dt.Rows.Count > 0;
        }

        #region write the current row
        private void CheckUpdatable()
        {
            if (!Updatable) { throw new InvalidOperationException("The result set is not updatable."); }
            if (strTable == null) { throw new InvalidOperationException("The result set reads no single table."); }
        }

        public void SetValue(int ordinal, object value)
        {
            CheckUpdatable();
            CurrentRow[ordinal] = SqlCeData.ToType(value, dt.Columns[ordinal].DataType);
            setChanged.Add(ordinal);
        }

        public void SetBoolean(int ordinal, bool value) { SetValue(ordinal, value); }
        public void SetByte(int ordinal, byte value) { SetValue(ordinal, value); }
        public void SetInt16(int ordinal, short value) { SetValue(ordinal, value); }
        public void SetInt32(int ordinal, int value) { SetValue(ordinal, value); }
        public void SetInt64(int ordinal, long value) { SetValue(ordinal, value); }
        public void SetDouble(int ordinal, double value) { SetValue(ordinal, value); }
        public void SetDecimal(int ordinal, decimal value) { SetValue(ordinal, value); }
        public void SetString(int ordinal, string value) { SetValue(ordinal, value); }
        public void SetDateTime(int ordinal, DateTime value) { SetValue(ordinal, value); }

        public void SetBytes(int ordinal, long fieldOffset, byte[] buffer, int bufferOffset, int length)
        {
            byte[] a = new byte[fieldOffset + length];
            if (fieldOffset > 0 && CurrentRow[ordinal] is byte[])
            {
                byte[] aOld = (byte[])CurrentRow[ordinal];
                Array.Copy(aOld, 0, a, 0, Math.Min(aOld.Length, fieldOffset));
            }
            if (buffer != null) { Array.Copy(buffer, bufferOffset, a, fieldOffset, length); }
            SetValue(ordinal, a);
        }

        /// <summary>Writes the values set on the current row to the table (the row is found by its id).</summary>
        public void Update()
        {
            if (setChanged.Count == 0) { return; }
            CheckUpdatable();
            // Unlike SQL Server Compact, which writes to the row under the cursor, this stub finds
            // the row to update by a column named id, matched on the value that column held when
            // the row was read, and throws when the table has no such column; only the columns set
            // since the last read or update are written.
            int intKey = dt.Columns.IndexOf("id");
            if (intKey < 0) { throw new InvalidOperationException("The table " + strTable + " has no id column."); }

            StringBuilder sb = new StringBuilder("UPDATE " + SqlCeCommand.QuoteName(strTable) + " SET ");
            using (SqliteCommand cmd = NewCommand())
            {
                int n = 0;
                foreach (int i in setChanged)
                {
                    if (n > 0) { sb.Append(", "); }
                    sb.Append(SqlCeCommand.QuoteName(dt.Columns[i].ColumnName)).Append(" = @p").Append(n);
                    cmd.Parameters.Add(new SqliteParameter("@p" + n, CurrentRow[i]));
                    n++;
                }
                sb.Append(" WHERE [id] = @key");
                cmd.Parameters.Add(new SqliteParameter("@key", CurrentRow[intKey, DataRowVersion.Original]));
                cmd.CommandText = sb.ToString();
                Execute(cmd);
            }
            CurrentRow.AcceptChanges();
            setChanged.Clear();
        }
        #endregion

        #region insert
        public SqlCeUpdatableRecord CreateRecord()
        {
            return new SqlCeUpdatableRecord(dt);
        }

        /// <summary>
        /// Inserts the record's values into the table and reads the new row back, with the values
        /// the table gave it (its id); the cursor then stands on that row, where the callers read it.
        /// </summary>
        public void Insert(SqlCeUpdatableRecord record, DbInsertOptions options)
        {
            CheckUpdatable();
            EnsureRows();
            StringBuilder sbColumns = new StringBuilder();
            StringBuilder sbValues = new StringBuilder();
            using (SqliteCommand cmd = NewCommand())
            {
                int n = 0;
                for (int i = 0; i < record.FieldCount; i++)
                {
                    if (!record.IsSet(i)) { continue; }
                    if (n > 0) { sbColumns.Append(", "); sbValues.Append(", "); }
                    sbColumns.Append(SqlCeCommand.QuoteName(dt.Columns[i].ColumnName));
                    sbValues.Append("@p").Append(n);
                    cmd.Parameters.Add(new SqliteParameter("@p" + n, record[i]));
                    n++;
                }
                cmd.CommandText = n == 0
                    ? "INSERT INTO " + SqlCeCommand.QuoteName(strTable) + " DEFAULT VALUES"
                    : "INSERT INTO " + SqlCeCommand.QuoteName(strTable) + " (" + sbColumns + ") VALUES (" + sbValues + ")";
                Execute(cmd);
            }

            SqlCeCommand cm = new SqlCeCommand("SELECT * FROM " + SqlCeCommand.QuoteName(strTable) + " WHERE rowid = last_insert_rowid()", cn);
            DataTable dtNew = SqlCeData.Load(cm, false);
            foreach (DataRow dr in dtNew.Rows) { dt.ImportRow(dr); }
            // The options argument is ignored here, and the cursor always moves onto the inserted
            // row; SQL Server Compact keeps the current position unless the options ask for the
            // inserted row.
            intRow = dt.Rows.Count - 1;
            setChanged.Clear();
        }
        #endregion

        private SqliteCommand NewCommand()
        {
            SqliteCommand cmd = new SqliteCommand(cn.Inner);
            if (cn.trnCurrent != null && cn.trnCurrent.IsActive) { cmd.Transaction = cn.trnCurrent.Inner; }
            return cmd;
        }

        private static void Execute(SqliteCommand cmd)
        {
            try
            {
                cmd.ExecuteNonQuery();
            }
            catch (SqliteException ex)
            {
                throw new SqlCeException(ex.Message, ex);
            }
        }
    }

    /// <summary>A row to insert into a result set, with the columns of that result set.</summary>
    public class SqlCeUpdatableRecord
    {
        private readonly DataTable dt;
        private readonly object[] aValues;
        private readonly bool[] aSet;

        internal SqlCeUpdatableRecord(DataTable dt)
        {
            this.dt = dt;
            aValues = new object[dt.Columns.Count];
            aSet = new bool[dt.Columns.Count];
            for (int i = 0; i < aValues.Length; i++) { aValues[i] = DBNull.Value; }
        }

        internal bool IsSet(int ordinal) { return aSet[ordinal]; }

        public int FieldCount { get { return aValues.Length; } }

        public int GetOrdinal(string name)
        {
            int i = dt.Columns.IndexOf(name);
            if (i < 0) { throw new IndexOutOfRangeException(name); }
            return i;
        }

        public object this[int ordinal]
        {
            get { return aValues[ordinal]; }
            set { SetValue(ordinal, value); }
        }

        public object this[string name]
        {
            get { return aValues[GetOrdinal(name)]; }
            set { SetValue(GetOrdinal(name), value); }
        }

        public void SetValue(int ordinal, object value)
        {
            aValues[ordinal] = SqlCeData.ToType(value, dt.Columns[ordinal].DataType);
            aSet[ordinal] = true;
        }

        public void SetBoolean(int ordinal, bool value) { SetValue(ordinal, value); }
        public void SetByte(int ordinal, byte value) { SetValue(ordinal, value); }
        public void SetInt16(int ordinal, short value) { SetValue(ordinal, value); }
        public void SetInt32(int ordinal, int value) { SetValue(ordinal, value); }
        public void SetDouble(int ordinal, double value) { SetValue(ordinal, value); }
        public void SetDecimal(int ordinal, decimal value) { SetValue(ordinal, value); }
        public void SetString(int ordinal, string value) { SetValue(ordinal, value); }
        public void SetDateTime(int ordinal, DateTime value) { SetValue(ordinal, value); }
    }
}
