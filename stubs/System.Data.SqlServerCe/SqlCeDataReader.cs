// Stand-in for SQL Server Compact (System.Data.SqlServerCe): SqlCeDataReader, a forward reader over rows read from SQLite.
using System;
using System.Collections;
using System.Data;
using System.Data.Common;

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// Serves the rows of a DataTable handed over whole; SqlCeCommand passes the result of
    /// SqlCeData.Load, so the SQLite statement is already closed before the first Read. intRow
    /// walks the rows from -1, and the getters read the current row through CurrentRow, most of
    /// them converting the stored value with Convert.
    /// </summary>
    public class SqlCeDataReader : DbDataReader
    {
        protected DataTable dt;
        protected int intRow = -1;
        private bool blnClosed;

        internal SqlCeDataReader(DataTable dt)
        {
            this.dt = dt;
        }

        protected DataRow CurrentRow
        {
            get
            {
                if (intRow < 0 || intRow >= dt.Rows.Count) { throw new InvalidOperationException("No data exists for the row/column."); }
                return dt.Rows[intRow];
            }
        }

        public override int Depth { get { return 0; } }
        public override int FieldCount { get { return dt.Columns.Count; } }
        public override bool HasRows { get { return dt.Rows.Count > 0; } }
        public override bool IsClosed { get { return blnClosed; } }
        public override int RecordsAffected { get { return -1; } }
        public override object this[int ordinal] { get { return GetValue(ordinal); } }
        public override object this[string name] { get { return GetValue(GetOrdinal(name)); } }

        public override void Close() { blnClosed = true; }
        public override bool NextResult() { return false; }

        public override bool Read()
        {
            if (intRow < dt.Rows.Count) { intRow++; }
            return intRow < dt.Rows.Count;
        }

        public override int GetOrdinal(string name)
        {
            int i = dt.Columns.IndexOf(name);
            if (i < 0) { throw new IndexOutOfRangeException(name); }
            return i;
        }

        public override string GetName(int ordinal) { return dt.Columns[ordinal].ColumnName; }
        public override Type GetFieldType(int ordinal) { return dt.Columns[ordinal].DataType; }
        /// <summary>
        /// Gives the .NET type name, such as Int32, unlike SQL Server Compact, which gives the
        /// column's SQL type name, such as int or nvarchar.
        /// </summary>
        public override string GetDataTypeName(int ordinal) { return dt.Columns[ordinal].DataType.Name; }
        public override object GetValue(int ordinal) { return CurrentRow[ordinal]; }

        public override int GetValues(object[] values)
        {
            int n = Math.Min(values.Length, FieldCount);
            for (int i = 0; i < n; i++) { values[i] = GetValue(i); }
            return n;
        }

        public override bool IsDBNull(int ordinal) { return GetValue(ordinal) is DBNull; }
        public override bool GetBoolean(int ordinal) { return Convert.ToBoolean(GetValue(ordinal)); }
        public override byte GetByte(int ordinal) { return Convert.ToByte(GetValue(ordinal)); }
        public override char GetChar(int ordinal) { return Convert.ToChar(GetValue(ordinal)); }
        public override DateTime GetDateTime(int ordinal) { return Convert.ToDateTime(GetValue(ordinal)); }
        public override decimal GetDecimal(int ordinal) { return Convert.ToDecimal(GetValue(ordinal)); }
        public override double GetDouble(int ordinal) { return Convert.ToDouble(GetValue(ordinal)); }
        public override float GetFloat(int ordinal) { return Convert.ToSingle(GetValue(ordinal)); }
        public override Guid GetGuid(int ordinal) { return (Guid)GetValue(ordinal); }
        public override short GetInt16(int ordinal) { return Convert.ToInt16(GetValue(ordinal)); }
        public override int GetInt32(int ordinal) { return Convert.ToInt32(GetValue(ordinal)); }
        public override long GetInt64(int ordinal) { return Convert.ToInt64(GetValue(ordinal)); }
        public override string GetString(int ordinal) { return Convert.ToString(GetValue(ordinal)); }

        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length)
        {
            byte[] a = (byte[])GetValue(ordinal);
            if (buffer == null) { return a.Length; }
            int n = (int)Math.Max(0, Math.Min(length, a.Length - dataOffset));
            Array.Copy(a, dataOffset, buffer, bufferOffset, n);
            return n;
        }

        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length)
        {
            string s = GetString(ordinal);
            if (buffer == null) { return s.Length; }
            int n = (int)Math.Max(0, Math.Min(length, s.Length - dataOffset));
            s.CopyTo((int)dataOffset, buffer, bufferOffset, n);
            return n;
        }

        public override DataTable GetSchemaTable()
        {
            using (DataTableReader r = dt.CreateDataReader()) { return r.GetSchemaTable(); }
        }

        public override IEnumerator GetEnumerator() { return new DbEnumerator(this); }
    }
}
