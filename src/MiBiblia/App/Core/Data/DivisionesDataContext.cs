/*
 * SQLite context for the divisions database, holding the Division and Agrupacion tables. Sync and
 * async connections come lazily from the IBD service on first use and are cached. The constructor
 * creates the tables at once, which opens the sync connection.
 */
using MiBiblia.App.Core.Model;
using MiBiblia.Core.OS;
using Valmedex.DatosLocales.Core.Data;
using Valmedex.Core.OS;
using System;
using SQLite;

namespace MiBiblia.App.Core.Data
{
    public class DivisionesDataContext : SQLiteDataContext
    {
        public DivisionesDataContext()
        {
            CreateTables();
        }
        protected override string NombreBD => "ES_Jerusalem_1.div";
        protected override SQLiteConnection db => _db
            ?? (_db = DependencyService.Get<IBD>().ObtenerConexionDeBaseDatos(NombreBD));

        protected override SQLiteAsyncConnection dbAsync => _dbAsync
            ?? (_dbAsync = DependencyService.Get<IBD>().ObtenerConexionDeBaseDatosAsync(NombreBD));

        protected override void CreateTables()
        {
            db.CreateTable<Core.Model.Division>();
            db.CreateTable<Core.Model.Agrupacion>();
        }

        protected override async void CreateTablesAsync()
        {
            // Creates the two tables in order, awaiting each.
            await dbAsync.CreateTableAsync<Core.Model.Division>();
            await dbAsync.CreateTableAsync<Core.Model.Agrupacion>();
        }
    }
}
