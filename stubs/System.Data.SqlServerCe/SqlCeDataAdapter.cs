// Stand-in for SQL Server Compact (System.Data.SqlServerCe): SqlCeDataAdapter, filling tables through SqlCeCommand.
using System;
using System.Data;
using System.Data.Common;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeDataAdapter : DbDataAdapter
    {
        public SqlCeDataAdapter(SqlCeCommand cmSelect)
        {
            SelectCommand = cmSelect;
        }
    }
}
