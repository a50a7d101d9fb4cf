// Stand-in for SQL Server Compact (System.Data.SqlServerCe): SqlCeDataAdapter, filling tables through SqlCeCommand.
using System;
using System.Data;
using System.Data.Common;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeDataAdapter : DbDataAdapter
    {
        public SqlCeDataAdapter() { }

        public SqlCeDataAdapter(SqlCeCommand cmSelect)
        {
            SelectCommand = cmSelect;
        }

        public SqlCeDataAdapter(string strSelect, SqlCeConnection cn)
        {
            SelectCommand = new SqlCeCommand(strSelect, cn);
        }

        public new SqlCeCommand SelectCommand
        {
            get { return (SqlCeCommand)base.SelectCommand; }
            set { base.SelectCommand = value; }
        }
    }
}
