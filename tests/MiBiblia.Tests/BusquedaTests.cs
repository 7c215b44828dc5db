/*
 * Drives the search page through the app and checks the printed screens. Typed words are matched
 * against verses first, then against book names, and failing both a web search is opened. Found
 * verses and books can be opened, and the menu buttons work from every page. Pantallas[0] is the
 * first screen, and each command adds one more.
 */
using Xunit;

namespace MiBiblia.Tests
{
    public class BusquedaTests
    {
        /// <summary>
        /// Each call builds its own phone with the readings service running, so no app data or port
        /// is shared between tests; the phone is disposed once the app has quit.
        /// </summary>
        static Salida Buscar(params string[] ordenes)
        {
            using var telefono = new Telefono().ConServicio();
            return telefono.Usar(ordenes);
        }

        [Fact]
        public void J10_LaBusquedaListaLosVersiculosConSuAbreviatura()
        {
            // Screens: 1 after tap search, 3 after the first enter with luz, and the last after
            // tap search.png, which runs the second search for quietud.
            var salida = Buscar("tap search", "type luz", "enter", "type quietud", "tap search.png");

            Assert.StartsWith("──── BusquedaPage", salida.Pantallas[1]);
            Assert.Contains("\n9 versículos encontrados\nGn 3,3 Cantaron de noche y la luz de las antorchas llenó la plaza.\n"
                + "Lv 1,1 La luz de la mañana", salida.Pantallas[3]);
            // A single match uses the singular, capitalised label.
            Assert.EndsWith("\n1 Versículo encontrado\nGn 1,1 Al comienzo, antes de la primera mañana, todo estaba en quietud.", salida.Ultima);
        }

        [Fact]
        public void J11_SinVersiculosBuscaEnLosNombresDeLosLibrosYAbreElTocado()
        {
            // ías matches no verse, so the results are books. Their colours count from the first
            // result, not from the testament page, where Isaías is ColorAccent6.
            var salida = Buscar("tap search", "type ías", "enter", "type corintios", "enter", "tap 1 Corintios");

            Assert.Contains("\n2 libros encontrados\n▌ColorAccent1 ▌ColorAccent1 Isaías ▌ColorAccent1\n▌ColorAccent2 ▌ColorAccent2 Jeremías", salida.Pantallas[3]);
            Assert.Contains("\n1 Libro encontrado\n▌ColorAccent1 ▌ColorAccent1 1 Corintios ▌ColorAccent1", salida.Pantallas[5]);
            Assert.StartsWith("──── LibroPage", salida.Ultima);
            // Tapping the book opens it at chapter 1, which is the active marker.
            Assert.Contains("\n● 1\n2\n1 Corintios 1 [share.png]\n", salida.Ultima);
        }

        [Fact]
        public void J12_SinLibrosBuscaEnInternet()
        {
            var pantalla = Buscar("tap search", "type arca perdida", "enter").Ultima;

            // Neither verses nor books match, so the page shows a searching line and a web view
            // whose query begins with Biblia.
            Assert.EndsWith("\nBuscando en internet...\n[web: https://www.bing.com/search?q=Biblia+ arca+perdida]", pantalla);
        }

        [Fact]
        public void J13_TocarUnVersiculoEncontradoAbreSuCapituloConElSeleccionado()
        {
            var pantalla = Buscar("tap search", "type luz", "enter", "tap Gn 3,3").Ultima;

            Assert.StartsWith("──── LibroPage", pantalla);
            // Verse 3 arrives marked, which is why the copy button shows beside share.
            Assert.Contains("\n1\n2\n● 3\nGénesis 3 [copy.png] [share.png]\n", pantalla);
            Assert.Contains("\n2 La palabra amable calma la discusión más dura.\n▌Main 3 Cantaron de noche", pantalla);
        }

        [Fact]
        public void UnaBusquedaVaciaNoCierraLaAplicacion()
        {
            // An enter with nothing typed lists all 90 verses instead of ending the app. The zero
            // exit code shows the process was not ended by an error.
            var salida = Buscar("tap search", "enter", "type luz", "enter");

            Assert.Contains("\n90 versículos encontrados\n", salida.Pantallas[2]);
            Assert.Contains("\n9 versículos encontrados\n", salida.Ultima);
            Assert.Equal(0, salida.Codigo);
        }

        [Fact]
        public void J18_ElMenuVuelveBuscaYVaAlInicioDesdeCadaPagina()
        {
            // Swipe right on the web results goes back inside the web view. After that, back
            // returns to Éxodo and the logo to the carousel on ATPage. From the readings page,
            // search and back return to LecturasPage.
            var salida = Buscar("swipe right", "tap Éxodo", "tap search", "type zzz", "enter", "swipe right",
                "tap back.png", "tap logo.png", "swipe left", "tap Sal 2", "tap search", "tap back", "tap logo");

            Assert.StartsWith("──── BusquedaPage", salida.Pantallas[3]);
            Assert.Contains("» web: atrás\n──── BusquedaPage", salida.Texto);
            Assert.StartsWith("──── LibroPage", salida.Pantallas[7]);
            Assert.Contains("\nÉxodo 1 [share.png]\n", salida.Pantallas[7]);
            Assert.StartsWith("──── MainPage › ATPage", salida.Pantallas[8]);
            Assert.StartsWith("──── LecturasPage", salida.Pantallas[10]);
            Assert.StartsWith("──── BusquedaPage", salida.Pantallas[11]);
            Assert.StartsWith("──── LecturasPage", salida.Pantallas[12]);
            Assert.StartsWith("──── MainPage", salida.Ultima);
        }
    }
}
