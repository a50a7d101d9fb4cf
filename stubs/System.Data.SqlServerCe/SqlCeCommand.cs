// Stand-in for SQL Server Compact (System.Data.SqlServerCe): SqlCeCommand, run by SQLite after the T-SQL forms are rewritten.
using System;
using System.Data;
using System.Data.Common;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeCommand : DbCommand
    {
        private string strCommandText = "";
        private SqlCeConnection cn;
        private SqlCeTransaction trn;
        private readonly SqlCeParameterCollection prms = new SqlCeParameterCollection();

        public SqlCeCommand(string strCommandText, SqlCeConnection cn)
        {
            this.strCommandText = strCommandText;
            this.cn = cn;
        }

        public SqlCeCommand(string strCommandText, SqlCeConnection cn, SqlCeTransaction trn) : this(strCommandText, cn)
        {
            this.trn = trn;
        }

        public override string CommandText { get { return strCommandText; } set { strCommandText = value; } }
        public override int CommandTimeout { get; set; }
        public override CommandType CommandType { get; set; } = CommandType.Text;
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }

        /// <summary>The index a table-direct cursor is ordered by; SQLite keeps rows in key order anyway.</summary>
        public string IndexName { get; set; }

        public new SqlCeConnection Connection { get { return cn; } set { cn = value; } }
        public new SqlCeTransaction Transaction { get { return trn; } set { trn = value; } }
        public new SqlCeParameterCollection Parameters { get { return prms; } }

        protected override DbConnection DbConnection { get { return cn; } set { cn = (SqlCeConnection)value; } }
        protected override DbParameterCollection DbParameterCollection { get { return prms; } }
        protected override DbTransaction DbTransaction { get { return trn; } set { trn = (SqlCeTransaction)value; } }

        public override void Cancel() { }
        public override void Prepare() { }

        protected override DbParameter CreateDbParameter() { return new SqlCeParameter(); }

        /// <summary>The SQLite text of the command: a table name for TableDirect, else the rewritten T-SQL.</summary>
        internal string SqliteText
        {
            get
            {
                if (CommandType == CommandType.TableDirect) { return "SELECT * FROM " + QuoteName(strCommandText.Trim()); }
                return RewriteSql(strCommandText);
            }
        }

        internal static string QuoteName(string strName)
        {
            return "[" + strName.Trim('[', ']') + "]";
        }

        private static readonly Regex rxConcat = new Regex(@"\(\s*(?:'(?:[^']|'')*'|[A-Za-z_][\w.]*)(?:\s*\+\s*(?:'(?:[^']|'')*'|[A-Za-z_][\w.]*))+\s*\)");
        private static readonly Regex rxLiteral = new Regex(@"'(?:[^']|'')*'");

        /// <summary>
        /// Rewrites the T-SQL forms the callers use that SQLite spells otherwise: INSERT without
        /// INTO, DELETE without FROM, @@IDENTITY, text joined with + (names or quoted text in
        /// brackets) and a number written against the next keyword ("= 5ORDER BY").
        /// </summary>
        internal static string RewriteSql(string strSql)
        {
            if (strSql == null) { return null; }
            string str = rxConcat.Replace(strSql, m =>
            {
                string strGroup = m.Value;
                bool blnText = strGroup.Contains("'") || Regex.IsMatch(rxLiteral.Replace(strGroup, ""), @"name\b", RegexOptions.IgnoreCase);
                return blnText ? Regex.Replace(strGroup, @"\+(?=(?:[^']*'[^']*')*[^']*$)", "||") : strGroup;
            });

            // the remaining forms are rewritten outside quoted text only
            StringBuilder sb = new StringBuilder();
            int intPos = 0;
            foreach (Match m in rxLiteral.Matches(str))
            {
                sb.Append(RewriteCode(str.Substring(intPos, m.Index - intPos))).Append(m.Value);
                intPos = m.Index + m.Length;
            }
            sb.Append(RewriteCode(str.Substring(intPos)));
            return sb.ToString();
        }

        private static string RewriteCode(string str)
        {
            str = Regex.Replace(str, @"\bINSERT\s+(?!INTO\b)(?=[\[\w])", "INSERT INTO ", RegexOptions.IgnoreCase);
            str = Regex.Replace(str, @"\bDELETE\s+(?!FROM\b)(?=[\[\w])", "DELETE FROM ", RegexOptions.IgnoreCase);
            str = Regex.Replace(str, @"@@IDENTITY\b", "last_insert_rowid()", RegexOptions.IgnoreCase);
            str = Regex.Replace(str, @"(?<![\w.])(\d+)(?=(ORDER|AND|OR|GROUP|WHERE|UNION)\b)", "$1 ", RegexOptions.IgnoreCase);
            return str;
        }

        internal SqliteCommand CreateSqliteCommand()
        {
            if (cn == null) { throw new InvalidOperationException("The command has no connection."); }
            SqliteCommand cmd = new SqliteCommand(SqliteText, cn.Inner);
            if (cn.trnCurrent != null && cn.trnCurrent.IsActive) { cmd.Transaction = cn.trnCurrent.Inner; }
            foreach (SqlCeParameter prm in prms)
            {
                cmd.Parameters.Add(new SqliteParameter(prm.BindName, prm.BindValue));
            }
            return cmd;
        }

        public override int ExecuteNonQuery()
        {
            using (SqliteCommand cmd = CreateSqliteCommand())
            {
                try
                {
                    return cmd.ExecuteNonQuery();
                }
                catch (SqliteException ex)
                {
                    throw new SqlCeException(ex.Message, ex);
                }
            }
        }

        public override object ExecuteScalar()
        {
            using (SqlCeDataReader dr = new SqlCeDataReader(SqlCeData.Load(this, false)))
            {
                if (dr.Read() && dr.FieldCount > 0) { return dr.GetValue(0); }
                return null;
            }
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            return new SqlCeDataReader(SqlCeData.Load(this, false));
        }

        /// <summary>Opens a result set; an updatable one writes back to the table the command reads.</summary>
        public SqlCeResultSet ExecuteResultSet(ResultSetOptions options)
        {
            return new SqlCeResultSet(this, options);
        }
    }
}
