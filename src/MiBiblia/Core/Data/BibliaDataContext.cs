/*
 * Opens the Bible database through the platform's IBD service and makes sure its testament, book,
 * chapter and verse tables exist when a context is built.
 */
using SQLite;
using Valmedex.Core.OS;
using Valmedex.DatosLocales.Core.Data;
using MiBiblia.Core.Model;
using MiBiblia.Core.OS;

namespace MiBiblia.Core.Data
{
    public class BibliaDataContext : SQLiteDataContext
    {
        public BibliaDataContext() : base()
        {
            // Runs on every construction, and the first use of db here opens the connection.
            CreateTables();
        }

        protected override string NombreBD => "ES_Jerusalem_3.bible";

        /// <summary>
        /// The connection is requested once and cached in _db, so later calls reuse it.
        /// </summary>
        protected override SQLiteConnection db => _db ?? (_db = DependencyService.Get<IBD>().ObtenerConexionDeBaseDatos(NombreBD));

        protected override SQLiteAsyncConnection dbAsync => _dbAsync ?? (_dbAsync = DependencyService.Get<IBD>().ObtenerConexionDeBaseDatosAsync(NombreBD));


        protected override void CreateTables()
        {
            db.CreateTable<Testamento>();
            db.CreateTable<Libro>();
            db.CreateTable<Capitulo>();
            db.CreateTable<Versiculo>();
        }
        /// <summary>
        /// Being async void, callers cannot await it, so the tables may not exist yet when it
        /// returns.
        /// </summary>
        protected override async void CreateTablesAsync()
        {
            await dbAsync.CreateTableAsync<Testamento>();
            await dbAsync.CreateTableAsync<Libro>();
            await dbAsync.CreateTableAsync<Capitulo>();
            await dbAsync.CreateTableAsync<Versiculo>();
        }
    }
}
