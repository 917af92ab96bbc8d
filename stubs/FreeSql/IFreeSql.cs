// Stand-in for FreeSql (not served by any registry here): only the members that this program
// calls, running on SQLite through Microsoft.Data.Sqlite.
using System;

namespace FreeSql
{
    public interface IFreeSql : IDisposable
    {
        /// <summary>
        /// A query over the table named after T, whose columns are named after T's properties.
        /// </summary>
        ISelect<T> Select<T>() where T : class;

        /// <summary>
        /// Inserts rows, or replaces the rows with the same primary key.
        /// </summary>
        IInsertOrUpdate<T> InsertOrUpdate<T>() where T : class;
    }
}
