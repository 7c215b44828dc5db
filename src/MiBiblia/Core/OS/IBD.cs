/*
 * Contract for locating database files by name and opening sync or async sqlite-net connections to
 * them.
 */
using SQLite;

namespace MiBiblia.Core.OS
{
    public interface IBD
    {
        string ObtieneRutaDeBaseDatos(string nombreBD);

        SQLiteConnection ObtenerConexionDeBaseDatos(string nombreBD);

        SQLiteAsyncConnection ObtenerConexionDeBaseDatosAsync(string nombreBD);
    }
}
