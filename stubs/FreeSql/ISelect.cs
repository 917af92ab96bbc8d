// Stand-in for FreeSql (not served by any registry here): only the members that this program
// calls, running on SQLite through Microsoft.Data.Sqlite.
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace FreeSql
{
    /// <summary>
    /// A query being built; each call changes this query and returns it.
    /// </summary>
    public interface ISelect<T> where T : class
    {
        /// <summary>
        /// Several calls combine with AND.
        /// </summary>
        ISelect<T> Where(Expression<Func<T, bool>> exp);

        /// <summary>
        /// The given SQL becomes the source of the query.
        /// </summary>
        ISelect<T> WithSql(string sql);

        ISelect<T> OrderByDescending<TMember>(Expression<Func<T, TMember>> column);

        /// <summary>
        /// The page, counting from 1.
        /// </summary>
        ISelect<T> Page(int pageNumber, int pageSize);

        /// <summary>
        /// The whole SELECT with its values written as SQL literals.
        /// </summary>
        string ToSql();

        List<T> ToList();

        Task<List<T>> ToListAsync();

        /// <summary>
        /// Selects the given comma-separated columns and fills a TDto per row by name.
        /// </summary>
        List<TDto> ToList<TDto>(string fields);

        /// <summary>
        /// The count of the rows that match, whatever the order and page.
        /// </summary>
        long Count();

        Task<long> CountAsync();
    }

    public interface IInsertOrUpdate<T> where T : class
    {
        IInsertOrUpdate<T> SetSource(T source);

        int ExecuteAffrows();
    }
}
