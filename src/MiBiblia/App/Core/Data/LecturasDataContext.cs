/*
 * SQLite context for the daily readings database, holding the Lectura table. Like the divisions
 * context, it gets its sync and async connections lazily from the IBD service and caches them. Its
 * constructor creates the table through the sync connection.
 */
using MiBiblia.App.Core.LecturaDiaria.Model;
using MiBiblia.App.Core.Model;
using MiBiblia.Core.OS;
using Valmedex.DatosLocales.Core.Data;
using Valmedex.Core.OS;
using System;
using Xamarin.Essentials;
using SQLite;

namespace MiBiblia.App.Core.Data
{
    public class LecturasDataContext : SQLiteDataContext
    {
        public LecturasDataContext()
        {
            CreateTables();
        }
        protected override string NombreBD => "ES_MX.lec";
        protected override SQLiteConnection db => _db
            ?? (_db = DependencyService.Get<IBD>().ObtenerConexionDeBaseDatos(NombreBD));

        protected override SQLiteAsyncConnection dbAsync => _dbAsync
            ?? (_dbAsync = DependencyService.Get<IBD>().ObtenerConexionDeBaseDatosAsync(NombreBD));

        protected override void CreateTables()
        {
            db.CreateTable<Lectura>();
        }

        protected override async void CreateTablesAsync()
        {
            await dbAsync.CreateTableAsync<Lectura>();
        }
    }
}
