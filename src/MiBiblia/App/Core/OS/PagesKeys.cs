/*
 * Constant string keys that identify pages; Inicio maps to the key "MainPage" rather than to its
 * own name.
 */
namespace MiBiblia.App.Core.OS
{
    public struct PagesKeys
    {
        public const string Inicio = "MainPage";

        public const string Lecturas = "Lecturas";

        public const string Libro = "Libro";

        public const string Buscar = "Buscar";
    }
}
