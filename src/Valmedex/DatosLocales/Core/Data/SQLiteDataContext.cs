using SQLite;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Valmedex.DatosLocales.Core.Data
{
    /// <summary>
    /// Base of the local databases: each subclass names its file, opens its connections and
    /// creates its tables; queries and writes go through the members below.
    /// </summary>
    public abstract class SQLiteDataContext
    {
        protected SQLiteConnection _db;
        protected SQLiteAsyncConnection _dbAsync;

        protected abstract string NombreBD { get; }

        protected abstract SQLiteConnection db { get; }

        protected abstract SQLiteAsyncConnection dbAsync { get; }

        protected abstract void CreateTables();

        protected abstract void CreateTablesAsync();

        public List<T> Query<T>(string query, params object[] args) where T : new()
            => db.Query<T>(query, args);

        public Task<List<T>> QueryAsync<T>(string query, params object[] args) where T : new()
            => dbAsync.QueryAsync<T>(query, args);

        public TableQuery<T> AsQueryable<T>() where T : new()
            => db.Table<T>();

        public AsyncTableQuery<T> AsQueryableAsync<T>() where T : new()
            => dbAsync.Table<T>();

        /// <summary>
        /// Inserts the row, or replaces the one with the same primary key.
        /// </summary>
        public Task<int> InsertOrReplaceAsync(object item)
            => dbAsync.InsertOrReplaceAsync(item);
    }
}
