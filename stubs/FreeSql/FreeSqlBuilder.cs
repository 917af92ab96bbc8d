// Stand-in for FreeSql (not served by any registry here): the builder that opens an IFreeSql on
// a SQLite file through Microsoft.Data.Sqlite.
namespace FreeSql
{
    public enum DataType
    {
        Sqlite
    }

    public class FreeSqlBuilder
    {
        private string _connectionString;

        /// <summary>
        /// The connection string goes as it is to Microsoft.Data.Sqlite (e.g. "Data Source=x.db;Mode=ReadOnly").
        /// </summary>
        public FreeSqlBuilder UseConnectionString(DataType dataType, string connectionString)
        {
            _connectionString = connectionString;
            return this;
        }

        public IFreeSql Build()
        {
            return new SqliteFreeSql(_connectionString);
        }
    }
}
