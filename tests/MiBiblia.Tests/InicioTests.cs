/*
 * Checks the app's start and its main carousel. The analytics and crash services start at launch.
 * The daily summary sits as the second of three pages, and the two testament pages show divisions
 * and colour-cycled books. The carousel wraps at both ends. With no readings service, an unhandled
 * error is reported and drafted as an email.
 */
using System.Linq;
using Xunit;

namespace MiBiblia.Tests
{
    public class InicioTests
    {
        [Fact]
        public void J1_AbreElResumenDiarioConLaBarraEnElColorMain()
        {
            using var telefono = new Telefono().ConServicio();
            // With no commands, the only screen is the first, shown before quit.
            var salida = telefono.Usar();

            Assert.Contains("» AppCenter iniciado: Analytics, Crashes", salida.Texto);
            Assert.StartsWith("──── MainPage › ResumenDiarioPage (2/3)", salida.Ultima);
            // The status bar takes the Main colour, and the navigation bar is hidden.
            Assert.Contains("barra de estado: #FF04C6F1 (Main); navegación oculta", salida.Ultima);
            // The middle indicator is the active one, matching (2/3).
            Assert.Contains("[pageIndicator.png] [pageIndicatorActive.png] [pageIndicator.png]", salida.Ultima);
            Assert.Equal(0, salida.Codigo);
        }

        [Fact]
        public void J2_ElAntiguoTestamentoMuestraSusDivisionesYLibrosConColoresQueSeRepiten()
        {
            using var telefono = new Telefono().ConServicio();
            var pantalla = telefono.Usar("swipe right").Ultima;

            Assert.StartsWith("──── MainPage › ATPage", pantalla);
            // Only the lines after the first four of the screen are compared, so the comparison
            // starts at the first division heading.
            var lineas = pantalla.Split('\n').Skip(4).ToArray();
            // Colours run ColorAccent1 to ColorAccent6 over the books in order across divisions,
            // so the seventh book, Jeremías, starts again at ColorAccent1.
            Assert.Equal(new[]
            {
                "Pentateuco",
                "▌ColorAccent1 ▌ColorAccent1 Génesis ▌ColorAccent1",
                "▌ColorAccent2 ▌ColorAccent2 Éxodo ▌ColorAccent2",
                "▌ColorAccent3 ▌ColorAccent3 Levítico ▌ColorAccent3",
                "Libros sapienciales",
                "▌ColorAccent4 ▌ColorAccent4 Salmos ▌ColorAccent4",
                "▌ColorAccent5 ▌ColorAccent5 Proverbios ▌ColorAccent5",
                "Profetas",
                "▌ColorAccent6 ▌ColorAccent6 Isaías ▌ColorAccent6",
                "▌ColorAccent1 ▌ColorAccent1 Jeremías ▌ColorAccent1",
            }, lineas);
        }

        [Fact]
        public void J3_ElNuevoTestamentoYElCarruselDaLaVuelta()
        {
            using var telefono = new Telefono().ConServicio();
            // From the summary, the first left swipe shows NTPage and the second wraps round to
            // ATPage. The third returns to the summary, then two right swipes pass ATPage and wrap
            // round to NTPage.
            var salida = telefono.Usar("swipe left", "swipe left", "swipe left", "swipe right", "swipe right");

            Assert.StartsWith("──── MainPage › NTPage", salida.Pantallas[1]);
            Assert.Contains("Evangelios\n▌ColorAccent1 ▌ColorAccent1 Mateo", salida.Pantallas[1]);
            Assert.Contains("Cartas\n▌ColorAccent4 ▌ColorAccent4 Romanos", salida.Pantallas[1]);
            Assert.StartsWith("──── MainPage › ATPage", salida.Pantallas[2]);
            Assert.StartsWith("──── MainPage › ResumenDiarioPage", salida.Pantallas[3]);
            Assert.StartsWith("──── MainPage › NTPage", salida.Pantallas[5]);
        }

        [Fact]
        public void J19_UnErrorSinManejarSeEnviaYSeRedactaComoCorreo()
        {
            // Without the readings service, loading today's readings fails after its await.
            using var telefono = new Telefono();
            // Without ConServicio, the reserved port is bound but not listening, so the app's
            // request is refused.
            var salida = telefono.Usar("swipe right");

            Assert.Contains("» Crashes: System.Net.Http.HttpRequestException", salida.Texto);
            // The report carries the inner exception, the socket's.
            Assert.Matches("» correo para reportes@correo.example: Reporte de Exception: Repore Mi Biblia: .*-System.Net.Sockets.SocketException", salida.Texto);
            // A nonzero exit code shows the app ended through the unhandled error.
            Assert.NotEqual(0, salida.Codigo);
        }
    }
}
