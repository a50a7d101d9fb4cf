// Stand-in for SQL Server Compact (System.Data.SqlServerCe): the option enums the code passes.
using System;

namespace System.Data.SqlServerCe
{
    /// <summary>How a transaction commit is flushed; SQLite always writes the commit through.</summary>
    public enum CommitMode
    {
        Deferred = 0,
        Immediate = 1
    }

    /// <summary>Options for a result set.</summary>
    [Flags]
    public enum ResultSetOptions
    {
        Updatable = 1,
        Scrollable = 2
    }

    /// <summary>Where the cursor stands after SqlCeResultSet.Insert.</summary>
    public enum DbInsertOptions
    {
        PositionOnInsertedRow = 0,
        KeepCurrentPosition = 1
    }
}
