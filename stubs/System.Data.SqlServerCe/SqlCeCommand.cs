// Stand-in for SQL Server Compact (System.Data.SqlServerCe): SqlCeCommand, run by SQLite after the T-SQL forms are rewritten.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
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
        /// Rewrites the T-SQL forms the callers and the delivered scripts use that SQLite spells
        /// otherwise: INSERT without INTO, DELETE without FROM, @@IDENTITY, text joined with +
        /// (names or quoted text in brackets), a number written against the next keyword
        /// ("= 5ORDER BY"), int IDENTITY(1,1) PRIMARY KEY, GETDATE(), NEWID(), 0x.. binary
        /// literals, and an ORDER BY name that stands for a column of the select list.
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
            return BindOrderBy(sb.ToString());
        }

        private static string RewriteCode(string str)
        {
            str = Regex.Replace(str, @"\bINSERT\s+(?!INTO\b)(?=[\[\w])", "INSERT INTO ", RegexOptions.IgnoreCase);
            str = Regex.Replace(str, @"\bDELETE\s+(?!FROM\b)(?=[\[\w])", "DELETE FROM ", RegexOptions.IgnoreCase);
            str = Regex.Replace(str, @"@@IDENTITY\b", "last_insert_rowid()", RegexOptions.IgnoreCase);
            str = Regex.Replace(str, @"(?<![\w.])(\d+)(?=(ORDER|AND|OR|GROUP|WHERE|UNION)\b)", "$1 ", RegexOptions.IgnoreCase);
            str = Regex.Replace(str, @"\bint\s+IDENTITY\s*\(\s*1\s*,\s*1\s*\)\s+PRIMARY\s+KEY\b", "INTEGER PRIMARY KEY AUTOINCREMENT", RegexOptions.IgnoreCase);
            str = Regex.Replace(str, @"\bGETDATE\s*\(\s*\)", "(datetime('now', 'localtime'))", RegexOptions.IgnoreCase);
            // a random GUID in the text form a Guid reads: 8-4-4-4-12 hexadecimal digits, version 4
            str = Regex.Replace(str, @"\bNEWID\s*\(\s*\)", "(lower(hex(randomblob(4)) || '-' || hex(randomblob(2)) || '-4' || substr(hex(randomblob(2)), 2) || '-' || "
                + "substr('89ab', 1 + (random() & 3), 1) || substr(hex(randomblob(2)), 2) || '-' || hex(randomblob(6))))", RegexOptions.IgnoreCase);
            str = Regex.Replace(str, @"\b0x([0-9A-Fa-f]+)\b", "X'$1'");
            return str;
        }

        private static readonly Regex rxOutputName = new Regex(@"(?:\bAS\s+|^(?:\[?\w+\]?\.)*)\[?(\w+)\]?$", RegexOptions.IgnoreCase);

        /// <summary>
        /// SQL Server Compact binds a bare name in the ORDER BY of a query to the column of that
        /// name in the select list ("SELECT t.id, u.name FROM t JOIN u ... ORDER BY id"); SQLite
        /// binds it to the tables and finds it ambiguous. Such a name is written as the position of
        /// its select-list column. A select list with * is left as it is.
        /// </summary>
        private static string BindOrderBy(string str)
        {
            if (!Regex.IsMatch(str, @"^\s*SELECT\b", RegexOptions.IgnoreCase)) { return str; }
            // quoted text is blanked out, so that only the query's own brackets, commas and
            // keywords are found
            string strMasked = rxLiteral.Replace(str, m => new string('_', m.Length));
            List<int> lstSelectList = new List<int>();
            int intFrom = -1, intOrderBy = -1, intDepth = 0;
            for (int i = 0; i < strMasked.Length; i++)
            {
                char c = strMasked[i];
                if (c == '(') { intDepth++; }
                else if (c == ')') { intDepth--; }
                else if (intDepth == 0 && c == ',' && intFrom < 0) { lstSelectList.Add(i); }
                else if (intDepth == 0 && intFrom < 0 && IsKeywordAt(strMasked, i, "FROM")) { intFrom = i; }
                else if (intDepth == 0 && IsKeywordAt(strMasked, i, "ORDER")) { intOrderBy = i; }
            }
            if (intFrom < 0 || intOrderBy < 0) { return str; }
            Match mSelect = Regex.Match(strMasked, @"^\s*SELECT\s+(?:DISTINCT\s+)?", RegexOptions.IgnoreCase);
            List<string> lstNames = new List<string>();
            int intStart = mSelect.Length;
            lstSelectList.Add(intFrom);
            foreach (int intEnd in lstSelectList)
            {
                string strItem = str.Substring(intStart, intEnd - intStart).Trim();
                if (strItem.EndsWith("*")) { return str; }
                Match m = rxOutputName.Match(strItem);
                lstNames.Add(m.Success ? m.Groups[1].Value : null);
                intStart = intEnd + 1;
            }
            Match mOrderBy = Regex.Match(str.Substring(intOrderBy), @"^ORDER\s+BY\s+", RegexOptions.IgnoreCase);
            if (!mOrderBy.Success) { return str; }
            int intTerms = intOrderBy + mOrderBy.Length;
            string strTerms = Regex.Replace(str.Substring(intTerms), @"(?<=^|,)(\s*)\[?(\w+)\]?(?=\s*(?:ASC\b|DESC\b)?\s*(?:,|$))", m =>
            {
                List<int> lstFound = Enumerable.Range(0, lstNames.Count).Where(i => string.Equals(lstNames[i], m.Groups[2].Value, StringComparison.OrdinalIgnoreCase)).ToList();
                return lstFound.Count == 1 ? m.Groups[1].Value + (lstFound[0] + 1).ToString() : m.Value;
            }, RegexOptions.IgnoreCase);
            return str.Substring(0, intTerms) + strTerms;
        }

        private static bool IsKeywordAt(string str, int i, string strKeyword)
        {
            return string.Compare(str, i, strKeyword, 0, strKeyword.Length, StringComparison.OrdinalIgnoreCase) == 0
                && (i == 0 || !(char.IsLetterOrDigit(str[i - 1]) || str[i - 1] == '_'))
                && (i + strKeyword.Length == str.Length || !(char.IsLetterOrDigit(str[i + strKeyword.Length]) || str[i + strKeyword.Length] == '_'));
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
