// Stand-in for SQL Server Compact (System.Data.SqlServerCe): reads SQLite rows into tables typed as SQL Server Compact types them.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// Turns a command's SQLite results into a fully loaded DataTable. Load runs the rewritten text
    /// and reads every row raw. It types each column from its declared SQLite type through
    /// TypeOfDeclared, or from its first non-null value when the column is an expression. It then
    /// converts each stored value with ToType before adding the rows. SqlCeCommand's scalar and
    /// reader calls both go through Load.
    /// </summary>
    internal static class SqlCeData
    {
        /// <summary>The .NET type for a declared column type, or null for an expression.</summary>
        internal static Type TypeOfDeclared(string strDeclared)
        {
            if (string.IsNullOrEmpty(strDeclared)) { return null; }
            string str = strDeclared.Trim().ToLowerInvariant();
            int intParen = str.IndexOf('(');
            if (intParen >= 0) { str = str.Substring(0, intParen).Trim(); }
            switch (str)
            {
                // an IDENTITY column is declared INTEGER PRIMARY KEY in SQLite; SQL Server Compact gives it as int
                case "integer":
                case "int": return typeof(int);
                case "tinyint": return typeof(byte);
                case "smallint": return typeof(short);
                case "bigint": return typeof(long);
                case "bit": return typeof(bool);
                case "float":
                // A real column reads as double here, unlike SQL Server Compact, which gives real
                // as Single.
                case "real":
                case "double": return typeof(double);
                case "numeric":
                case "decimal":
                case "money": return typeof(decimal);
                case "nvarchar":
                case "nchar":
                case "ntext":
                case "varchar":
                case "char":
                case "text": return typeof(string);
                case "datetime": return typeof(DateTime);
                case "image":
                case "varbinary":
                case "binary":
                case "blob":
                case "rowversion": return typeof(byte[]);
                case "uniqueidentifier": return typeof(Guid);
                default: return null;
            }
        }

        internal static object ToType(object objValue, Type type)
        {
            if (objValue == null || objValue is DBNull) { return DBNull.Value; }
            if (type == null || type == typeof(object) || type.IsInstanceOfType(objValue)) { return objValue; }
            CultureInfo ci = CultureInfo.InvariantCulture;
            try
            {
                if (type == typeof(bool))
                {
                    if (objValue is string) { string s = ((string)objValue).Trim(); return s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase); }
                    return Convert.ToInt64(objValue, ci) != 0;
                }
                if (type == typeof(DateTime))
                {
                    if (objValue is string) { return DateTime.Parse((string)objValue, ci); }
                    return Convert.ToDateTime(objValue, ci);
                }
                if (type == typeof(Guid))
                {
                    return objValue is byte[] ? new Guid((byte[])objValue) : new Guid(objValue.ToString());
                }
                if (type == typeof(byte[]))
                {
                    return objValue is string ? System.Text.Encoding.UTF8.GetBytes((string)objValue) : objValue;
                }
                if (type == typeof(string)) { return Convert.ToString(objValue, ci); }
                return Convert.ChangeType(objValue, type, ci);
            }
            catch (Exception)
            {
                return DBNull.Value;
            }
        }

        private static object ReadRaw(SqliteDataReader dr, int i)
        {
            try
            {
                return dr.GetValue(i);
            }
            catch (Exception)
            {
                return dr.IsDBNull(i) ? (object)DBNull.Value : dr.GetString(i);
            }
        }

        /// <summary>Runs the command and reads every row, so no SQLite statement stays open.</summary>
        internal static DataTable Load(SqlCeCommand cm, bool blnSchemaOnly)
        {
            string strSql = cm.SqliteText;
            // only a table-direct command asks for the columns alone
            if (blnSchemaOnly) { strSql = strSql + " LIMIT 0"; }
            using (SqliteCommand cmd = cm.CreateSqliteCommand())
            {
                cmd.CommandText = strSql;
                try
                {
                    using (SqliteDataReader dr = cmd.ExecuteReader())
                    {
                        int intCount = dr.FieldCount;
                        Type[] aType = new Type[intCount];
                        string[] aName = new string[intCount];
                        for (int i = 0; i < intCount; i++)
                        {
                            aName[i] = dr.GetName(i);
                            string strDeclared = null;
                            try { strDeclared = dr.GetDataTypeName(i); } catch (Exception) { }
                            aType[i] = TypeOfDeclared(strDeclared);
                        }
                        List<object[]> lstRows = new List<object[]>();
                        while (dr.Read())
                        {
                            object[] aValues = new object[intCount];
                            for (int i = 0; i < intCount; i++) { aValues[i] = ReadRaw(dr, i); }
                            lstRows.Add(aValues);
                        }

                        DataTable dt = new DataTable();
                        dt.Locale = CultureInfo.InvariantCulture;
                        for (int i = 0; i < intCount; i++)
                        {
                            Type type = aType[i];
                            if (type == null)
                            {
                                // an expression column takes the type of its first value
                                foreach (object[] a in lstRows)
                                {
                                    if (!(a[i] is DBNull) && a[i] != null) { type = a[i].GetType(); break; }
                                }
                                if (type == null) { type = typeof(object); }
                                aType[i] = type;
                            }
                            string strName = aName[i];
                            // a repeated name is numbered, as a data adapter does
                            for (int n = 1; dt.Columns.Contains(strName); n++) { strName = aName[i] + n.ToString(); }
                            dt.Columns.Add(strName, type);
                        }
                        dt.BeginLoadData();
                        foreach (object[] a in lstRows)
                        {
                            for (int i = 0; i < intCount; i++) { a[i] = ToType(a[i], aType[i]); }
                            dt.Rows.Add(a);
                        }
                        dt.EndLoadData();
                        dt.AcceptChanges();
                        dr.Close();
                        return dt;
                    }
                }
                catch (SqliteException ex)
                {
                    throw new SqlCeException(ex.Message, ex);
                }
            }
        }
    }
}
