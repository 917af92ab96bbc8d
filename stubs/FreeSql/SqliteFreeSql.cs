// Stand-in for FreeSql (not served by any registry here): IFreeSql, ISelect<T> and
// IInsertOrUpdate<T> on SQLite; each query opens its own connection.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading.Tasks;
using Microsoft.Data.Sqlite;

namespace FreeSql
{
    internal class SqliteFreeSql : IFreeSql
    {
        private readonly string _connectionString;

        public SqliteFreeSql(string connectionString)
        {
            _connectionString = connectionString;
        }

        public ISelect<T> Select<T>() where T : class => new SqliteSelect<T>(this);

        public IInsertOrUpdate<T> InsertOrUpdate<T>() where T : class => new SqliteInsertOrUpdate<T>(this);

        /// <summary>
        /// Runs the SQL on a new connection with the values bound as @p0, @p1, ...
        /// </summary>
        public TResult Execute<TResult>(string sql, IList<object> values, Func<SqliteCommand, TResult> run)
        {
            using var connection = new SqliteConnection(_connectionString);
            connection.Open();
            using var command = connection.CreateCommand();
            command.CommandText = sql;
            for (int i = 0; i < values.Count; i++)
            {
                command.Parameters.AddWithValue("@p" + i, values[i]);
            }
            return run(command);
        }

        public void Dispose()
        {
            // Lets go of the pooled connections, and so of the file.
            using var connection = new SqliteConnection(_connectionString);
            SqliteConnection.ClearPool(connection);
        }

        /// <summary>
        /// The public properties of the type, which are the table's columns.
        /// </summary>
        public static PropertyInfo[] Columns(Type type) => type.GetProperties(BindingFlags.Public | BindingFlags.Instance);
    }

    internal class SqliteSelect<T> : ISelect<T> where T : class
    {
        private readonly SqliteFreeSql _orm;
        private readonly List<LambdaExpression> _wheres = new List<LambdaExpression>();
        private readonly List<string> _orders = new List<string>();
        /// <summary>
        /// The table is always the class name, and the columns are always the public property
        /// names. FreeSql's Table and Column attributes, which can rename them, are not read here.
        /// </summary>
        private string _source = typeof(T).Name;
        private string _limit;

        public SqliteSelect(SqliteFreeSql orm)
        {
            _orm = orm;
        }

        public ISelect<T> Where(Expression<Func<T, bool>> exp)
        {
            _wheres.Add(exp);
            return this;
        }

        public ISelect<T> WithSql(string sql)
        {
            _source = "(" + sql + ") AS a";
            return this;
        }

        public ISelect<T> OrderByDescending<TMember>(Expression<Func<T, TMember>> column)
        {
            Expression body = column.Body;
            while (body is UnaryExpression u && (u.NodeType == ExpressionType.Convert || u.NodeType == ExpressionType.ConvertChecked))
            {
                body = u.Operand;
            }
            // Only a property of the row itself can be ordered by, and anything else throws.
            // FreeSql also translates computed expressions in OrderByDescending.
            if (!(body is MemberExpression m && m.Expression is ParameterExpression))
            {
                throw new NotSupportedException("Order by " + column.Body);
            }
            _orders.Add(m.Member.Name + " DESC");
            return this;
        }

        public ISelect<T> Page(int pageNumber, int pageSize)
        {
            _limit = " LIMIT " + pageSize + " OFFSET " + (pageNumber - 1) * pageSize;
            return this;
        }

        public string ToSql() => Build(AllColumns(typeof(T)), true, null);

        public List<T> ToList() => Read<T>(AllColumns(typeof(T)));

        public Task<List<T>> ToListAsync() => Task.Run(ToList);

        public List<TDto> ToList<TDto>(string fields) => Read<TDto>(fields);

        public long Count()
        {
            var values = new List<object>();
            string sql = Build("COUNT(1)", false, values);
            return _orm.Execute(sql, values, c => Convert.ToInt64(c.ExecuteScalar()));
        }

        public Task<long> CountAsync() => Task.Run(Count);

        private static string AllColumns(Type type) => string.Join(", ", SqliteFreeSql.Columns(type).Select(p => p.Name));

        /// <summary>
        /// The SELECT; values go into the list as parameters, or are written as literals when it is null.
        /// </summary>
        private string Build(string fields, bool orderAndPage, List<object> values)
        {
            string sql = "SELECT " + fields + " FROM " + _source;
            if (_wheres.Count > 0)
            {
                sql += " WHERE " + string.Join(" AND ", _wheres.Select(w => SqliteExpression.Translate(w, values)));
            }
            if (orderAndPage)
            {
                if (_orders.Count > 0)
                {
                    sql += " ORDER BY " + string.Join(", ", _orders);
                }
                sql += _limit;
            }
            return sql;
        }

        private List<TDto> Read<TDto>(string fields)
        {
            var values = new List<object>();
            string sql = Build(fields, true, values);
            return _orm.Execute(sql, values, c =>
            {
                var list = new List<TDto>();
                using var reader = c.ExecuteReader();
                var properties = new PropertyInfo[reader.FieldCount];
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    properties[i] = typeof(TDto).GetProperty(reader.GetName(i), BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                }
                while (reader.Read())
                {
                    TDto row = Activator.CreateInstance<TDto>();
                    for (int i = 0; i < properties.Length; i++)
                    {
                        properties[i]?.SetValue(row, SqliteExpression.FromDb(reader.GetValue(i), properties[i].PropertyType));
                    }
                    list.Add(row);
                }
                return list;
            });
        }
    }

    internal class SqliteInsertOrUpdate<T> : IInsertOrUpdate<T> where T : class
    {
        private readonly SqliteFreeSql _orm;
        private readonly List<T> _sources = new List<T>();

        public SqliteInsertOrUpdate(SqliteFreeSql orm)
        {
            _orm = orm;
        }

        public IInsertOrUpdate<T> SetSource(T source)
        {
            _sources.Add(source);
            return this;
        }

        public int ExecuteAffrows()
        {
            PropertyInfo[] columns = SqliteFreeSql.Columns(typeof(T));
            string sql = "INSERT OR REPLACE INTO " + typeof(T).Name + " (" + string.Join(", ", columns.Select(p => p.Name))
                + ") VALUES (" + string.Join(", ", columns.Select((p, i) => "@p" + i)) + ")";
            int affected = 0;
            foreach (T source in _sources)
            {
                object[] values = columns.Select(p => SqliteExpression.ToDb(p.GetValue(source))).ToArray();
                affected += _orm.Execute(sql, values, c => c.ExecuteNonQuery());
            }
            return affected;
        }
    }
}
