// Stand-in for SQL Server Compact (System.Data.SqlServerCe): SqlCeParameter and SqlCeParameterCollection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// Holds a parameter's name, value and declared SqlDbType. SqlCeCommand binds each parameter to
    /// SQLite through BindName, which adds an @ when the name has no prefix. It also uses
    /// BindValue, which converts the value to the declared type only once a type has been set, and
    /// otherwise passes the value on with enums as long. SqlCeParameterCollection keeps the
    /// parameters in a list, in the order they were added.
    /// </summary>
    public sealed class SqlCeParameter : DbParameter
    {
        private string strName = "";
        private object objValue;
        private SqlDbType sqlDbType = SqlDbType.NVarChar;
        private bool blnTypeSet;
        private int intSize;

        public SqlCeParameter() { }

        public SqlCeParameter(string strName, SqlDbType sqlDbType)
        {
            this.strName = strName;
            SqlDbType = sqlDbType;
        }

        public SqlCeParameter(string strName, SqlDbType sqlDbType, int intSize) : this(strName, sqlDbType)
        {
            this.intSize = intSize;
        }

        /// <summary>
        /// Stays NVarChar until set, whatever Value holds, unlike SQL Server Compact, which infers
        /// the type from the value assigned.
        /// </summary>
        public SqlDbType SqlDbType
        {
            get { return sqlDbType; }
            set { sqlDbType = value; blnTypeSet = true; }
        }

        public override DbType DbType
        {
            get
            {
                switch (sqlDbType)
                {
                    case SqlDbType.TinyInt: return DbType.Byte;
                    case SqlDbType.SmallInt: return DbType.Int16;
                    case SqlDbType.Int: return DbType.Int32;
                    case SqlDbType.BigInt: return DbType.Int64;
                    case SqlDbType.Bit: return DbType.Boolean;
                    case SqlDbType.Float: return DbType.Double;
                    case SqlDbType.Real: return DbType.Single;
                    case SqlDbType.Decimal:
                    case SqlDbType.Money: return DbType.Decimal;
                    case SqlDbType.DateTime: return DbType.DateTime;
                    case SqlDbType.Image:
                    case SqlDbType.VarBinary:
                    case SqlDbType.Binary: return DbType.Binary;
                    case SqlDbType.UniqueIdentifier: return DbType.Guid;
                    default: return DbType.String;
                }
            }
            set
            {
                switch (value)
                {
                    case DbType.Byte: SqlDbType = SqlDbType.TinyInt; break;
                    case DbType.Int16: SqlDbType = SqlDbType.SmallInt; break;
                    case DbType.Int32: SqlDbType = SqlDbType.Int; break;
                    case DbType.Int64: SqlDbType = SqlDbType.BigInt; break;
                    case DbType.Boolean: SqlDbType = SqlDbType.Bit; break;
                    case DbType.Double: SqlDbType = SqlDbType.Float; break;
                    case DbType.Single: SqlDbType = SqlDbType.Real; break;
                    case DbType.Decimal: SqlDbType = SqlDbType.Decimal; break;
                    case DbType.DateTime: SqlDbType = SqlDbType.DateTime; break;
                    case DbType.Binary: SqlDbType = SqlDbType.Image; break;
                    case DbType.Guid: SqlDbType = SqlDbType.UniqueIdentifier; break;
                    default: SqlDbType = SqlDbType.NVarChar; break;
                }
            }
        }

        public override void ResetDbType()
        {
            sqlDbType = SqlDbType.NVarChar;
            blnTypeSet = false;
        }

        public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;
        public override bool IsNullable { get; set; }
        public override string ParameterName { get { return strName; } set { strName = value; } }
        public override int Size { get { return intSize; } set { intSize = value; } }
        public override string SourceColumn { get; set; } = "";
        public override bool SourceColumnNullMapping { get; set; }
        public override DataRowVersion SourceVersion { get; set; } = DataRowVersion.Current;
        public override object Value { get { return objValue; } set { objValue = value; } }

        /// <summary>The name as SQLite binds it (with its @ prefix).</summary>
        internal string BindName
        {
            get { return (strName.StartsWith("@") || strName.StartsWith(":") || strName.StartsWith("$")) ? strName : "@" + strName; }
        }

        /// <summary>The value converted to the declared type, as SQL Server Compact would store it.</summary>
        internal object BindValue
        {
            get
            {
                if (objValue == null || objValue is DBNull) { return DBNull.Value; }
                if (!blnTypeSet)
                {
                    return objValue is Enum ? (object)Convert.ToInt64(objValue, CultureInfo.InvariantCulture) : objValue;
                }
                CultureInfo ci = CultureInfo.InvariantCulture;
                switch (sqlDbType)
                {
                    case SqlDbType.TinyInt: return Convert.ToByte(objValue, ci);
                    case SqlDbType.SmallInt: return Convert.ToInt16(objValue, ci);
                    case SqlDbType.Int: return Convert.ToInt32(objValue, ci);
                    case SqlDbType.BigInt: return Convert.ToInt64(objValue, ci);
                    case SqlDbType.Bit: return Convert.ToBoolean(objValue, ci);
                    case SqlDbType.Float:
                    case SqlDbType.Real: return Convert.ToDouble(objValue, ci);
                    case SqlDbType.Decimal:
                    case SqlDbType.Money: return Convert.ToDecimal(objValue, ci);
                    case SqlDbType.DateTime: return Convert.ToDateTime(objValue, ci);
                    case SqlDbType.NVarChar:
                    case SqlDbType.NChar:
                    case SqlDbType.NText:
                    case SqlDbType.VarChar:
                    case SqlDbType.Char:
                    case SqlDbType.Text: return Convert.ToString(objValue, ci);
                    default: return objValue;
                }
            }
        }
    }

    public sealed class SqlCeParameterCollection : DbParameterCollection
    {
        private readonly List<SqlCeParameter> lst = new List<SqlCeParameter>();

        public SqlCeParameter Add(SqlCeParameter prm)
        {
            lst.Add(prm);
            return prm;
        }

        public override int Add(object value)
        {
            lst.Add((SqlCeParameter)value);
            return lst.Count - 1;
        }

        public override void AddRange(Array values)
        {
            foreach (object o in values) { Add(o); }
        }

        public override void Clear() { lst.Clear(); }
        public override bool Contains(object value) { return lst.Contains(value as SqlCeParameter); }
        public override bool Contains(string value) { return IndexOf(value) >= 0; }
        public override void CopyTo(Array array, int index) { ((ICollection)lst).CopyTo(array, index); }
        public override int Count { get { return lst.Count; } }
        public override IEnumerator GetEnumerator() { return lst.GetEnumerator(); }
        public override int IndexOf(object value) { return lst.IndexOf(value as SqlCeParameter); }

        public override int IndexOf(string parameterName)
        {
            string strBare = parameterName.TrimStart('@');
            return lst.FindIndex(p => string.Equals(p.ParameterName.TrimStart('@'), strBare, StringComparison.OrdinalIgnoreCase));
        }

        public override void Insert(int index, object value) { lst.Insert(index, (SqlCeParameter)value); }
        public override bool IsFixedSize { get { return false; } }
        public override bool IsReadOnly { get { return false; } }
        public override bool IsSynchronized { get { return false; } }
        public override void Remove(object value) { lst.Remove(value as SqlCeParameter); }
        public override void RemoveAt(int index) { lst.RemoveAt(index); }
        public override void RemoveAt(string parameterName) { lst.RemoveAt(IndexOf(parameterName)); }
        public override object SyncRoot { get { return lst; } }
        protected override DbParameter GetParameter(int index) { return lst[index]; }
        protected override DbParameter GetParameter(string parameterName) { return lst[IndexOf(parameterName)]; }
        protected override void SetParameter(int index, DbParameter value) { lst[index] = (SqlCeParameter)value; }
        protected override void SetParameter(string parameterName, DbParameter value) { lst[IndexOf(parameterName)] = (SqlCeParameter)value; }
    }
}
