/*
 * Checks the daily summary and the readings pages against the local readings service, which
 * answers the same reading for every day. The summary shows shortened citations and drops an empty
 * second reading. HTML in the texts becomes plain text. A saved reading is used once the service
 * is off. The tests also cover opening a reading from its summary line, speaking it aloud and
 * sharing the day's link.
 */
using System;
using System.Linq;
using Xunit;

namespace MiBiblia.Tests
{
    public class LecturasTests
    {
        /// <summary>
        /// Overrides that empty the second reading's title, citation and text.
        /// </summary>
        static readonly (string, string)[] sinSegunda = { ("S_lectura_titulo", ""), ("S_lectura_cita", ""), ("S_lectura", "") };

        [Fact]
        public void J14_ElResumenMuestraLasLecturasDeHoyYSubeElEvangelioSinSegundaLectura()
        {
            using var conSegunda = new Telefono().ConServicio();
            // Both phones run at the same time, each with its own port and data folder.
            using var sinSegundaLectura = new Telefono().ConServicio(Telefono.Lectura(sinSegunda));

            // Summary lines alternate between citation first and citation last. When the second
            // reading is dropped, the gospel takes its place and its citation moves to the front.
            Assert.EndsWith("\n● Gn 1, 1-4 Texto de la primera lectura.\nResumen del salmo. ● Sal 2, 1-4\n"
                + "● Rm 1, 1-3 Texto de la segunda lectura.\nTexto del evangelio. ● Jn 1, 1-4", conSegunda.Usar().Ultima);
            Assert.EndsWith("\n● Gn 1, 1-4 Texto de la primera lectura.\nResumen del salmo. ● Sal 2, 1-4\n"
                + "● Jn 1, 1-4 Texto del evangelio.", sinSegundaLectura.Usar().Ultima);
        }

        [Fact]
        public void LasCitasSeAcortanConLaAbreviaturaDelLibroYHastaDiezCaracteres()
        {
            // Each citation becomes the book's abbreviation plus the rest, cut to ten characters
            // with an ellipsis. For example, Génesis 12, 1-20 gives Gn 12, 1-20, which is eleven
            // characters, so it becomes Gn 12, 1-2... and 1Co 3, 1-9, exactly ten, stays whole.
            using var telefono = new Telefono().ConServicio(Telefono.Lectura(("P_lectura_cita", "1 Corintios 3, 1-9"),
                ("Salmo_cita", "Salmos"), ("S_lectura_cita", "Génesis 12, 1-20"), ("Evangelio_cita", "Hechos 2, 1-11")));

            var pantalla = telefono.Usar().Ultima;

            // A numbered book keeps its number, and a book named alone still gets its abbreviation.
            Assert.Contains("\n● 1Co 3, 1-9 ", pantalla);
            // Salmos alone becomes Sal, keeping the space where the rest would go.
            Assert.Contains(" ● Sal \n", pantalla);
            Assert.Contains("\n● Gn 12, 1-2... ", pantalla);
            Assert.EndsWith(" ● Hec 2, 1-1...", pantalla);
        }

        [Fact]
        public void LaLecturaGuardadaSeUsaSinElServicio()
        {
            // Only the first reading's text differs from the default, so seeing it after the
            // service is off proves it came from what the first run stored.
            using var telefono = new Telefono().ConServicio(Telefono.Lectura(sinSegunda.Append(("P_lectura", "Lectura guardada.")).ToArray()));
            telefono.Usar();
            // Each Usar starts a new process in the same data folder, so the first run's saved
            // reading is there for the second.
            telefono.ApagarServicio();

            var salida = telefono.Usar("tap Jn 1");

            Assert.EndsWith("\n● Gn 1, 1-4 Lectura guardada.\nResumen del salmo. ● Sal 2, 1-4\n● Jn 1, 1-4 Texto del evangelio.", salida.Pantallas[0]);
            // With the second reading left out, the gospel is page three of five.
            Assert.StartsWith("──── LecturasPage › ContentPage (3/5)", salida.Ultima);
            Assert.Equal(0, salida.Codigo);
        }

        [Fact]
        public void ElHtmlDeLosTextosSeVuelveTextoPlano()
        {
            using var telefono = new Telefono().ConServicio(Telefono.Lectura(
                ("P_lectura", "Primera l&iacute;nea<br />segunda &laquo;l&iacute;nea&raquo;")));

            // Entities become their characters, and the br tag becomes Environment.NewLine.
            Assert.Contains("\n● Gn 1, 1-4 Primera línea" + Environment.NewLine + "segunda «línea»\n", telefono.Usar().Ultima);
        }

        [Fact]
        public void J15_TocarUnResumenAbreSuLecturaSinLasPaginasVaciasYLaBarraSigueElMenu()
        {
            using var telefono = new Telefono().ConServicio(Telefono.Lectura(
                ("S_lectura_titulo", ""), ("S_lectura_cita", ""), ("S_lectura", ""), ("Reflexion", "")));

            // The psalm summary opens page 2 of 4, two left swipes reach the last page, and back
            // returns to the summary. The status bar colour changes with each page.
            var salida = telefono.Usar("tap Sal 2", "swipe left", "swipe left", "back");

            Assert.StartsWith("──── LecturasPage › ContentPage (2/4) ────\nbarra de estado: #FF12CAC4 (ColorAccent2)", salida.Pantallas[1]);
            Assert.Contains("\n[back.png] Salmo [search.png] ● [logo.png]\nSalmo responsorial\nSalmo 2, 1-4\nR. Respuesta del salmo.\nTexto del salmo.\n", salida.Pantallas[1]);
            Assert.StartsWith("──── LecturasPage › ContentPage (3/4) ────\nbarra de estado: #FFF9BA80 (ColorAccent4)", salida.Pantallas[2]);
            Assert.Contains("\nEvangelio\nJuan 1, 1-4\nTexto del evangelio.\n", salida.Pantallas[2]);
            Assert.Contains("barra de estado: #FFFAAF3B (ColorAccent6)", salida.Pantallas[3]);
            Assert.Contains("\nMeditatio\nTexto de la meditatio.\nOratio\nTexto de la oratio.\nActio\nTexto de la actio.\n", salida.Pantallas[3]);
            // Back restores the summary with the Main colour.
            Assert.StartsWith("──── MainPage › ResumenDiarioPage (2/3) ────\nbarra de estado: #FF04C6F1 (Main)", salida.Ultima);
        }

        [Fact]
        public void J16_LeerUnaLecturaEnVozAltaYDetenerla()
        {
            using var telefono = new Telefono().ConServicio();

            // Screens: 1 gospel page, 2 after play, 3 after stop, 5 last page, 6 speaking it.
            var salida = telefono.Usar("tap Jn 1", "tap play", "tap stop", "swipe left", "swipe left", "tap play");

            Assert.Contains("» voz: Texto del evangelio.\n──── LecturasPage", salida.Texto);
            Assert.Contains("\n[stop.png]", salida.Pantallas[2]);
            Assert.Contains("» voz: detenida", salida.Texto);
            Assert.Contains("\n[play.png]", salida.Pantallas[3]);
            // The last page is spoken as each heading, a colon and its text, with one more period
            // after each text.
            Assert.Contains("» voz: Meditatio: Texto de la meditatio..Oratio: Texto de la oratio..Actio: Texto de la actio..", salida.Texto);
        }

        [Fact]
        public void J17_CompartirElEnlaceDelDiaYAbrirElSitioDeLecturas()
        {
            using var telefono = new Telefono().ConServicio();

            var salida = telefono.Usar("tap Gn 1", "tap share", "tap Lecturas Litúrgicas");

            // The link carries today's date in yyyy-MM-dd form, so the expected text is built at
            // run time.
            Assert.Contains($"» compartir (Lecturas Litúrgicas): https://www.lecturas-liturgicas.example/liturgia/?i={DateTime.Today:yyyy-MM-dd}", salida.Texto);
            Assert.Contains("» navegador: https://www.lecturas-liturgicas.example", salida.Texto);
        }
    }
}
