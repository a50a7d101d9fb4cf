// Stand-in for SQL Server Compact (System.Data.SqlServerCe): the error raised by the engine.
using System;
using System.Data.Common;

namespace System.Data.SqlServerCe
{
    [Serializable]
    public class SqlCeException : DbException
    {
        public SqlCeException(string strMessage) : base(strMessage) { }

        public SqlCeException(string strMessage, Exception exInner) : base(strMessage, exInner) { }
    }
}
