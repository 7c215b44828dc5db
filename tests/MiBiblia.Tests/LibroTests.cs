/*
 * Opens Génesis from the Old Testament page and checks the chapter page. It covers chapter markers
 * and their wrapping, and marking and unmarking verses by tapping their opening words. Copying and
 * sharing send the marked verses in verse order with their citation, and reading aloud can be
 * stopped. EnGenesis puts the two opening commands first, so Pantallas[2] is the book page and
 * each later command adds one screen.
 */
using System.Linq;
using Xunit;

namespace MiBiblia.Tests
{
    public class LibroTests
    {
        /// <summary>
        /// Verse 1 as the page prints it, number first.
        /// </summary>
        const string Gn1 = "1 Al comienzo, antes de la primera mañana, todo estaba en quietud.";

        static Salida EnGenesis(params string[] ordenes)
        {
            using var telefono = new Telefono().ConServicio();
            return telefono.Usar(new[] { "swipe right", "tap Génesis" }.Concat(ordenes).ToArray());
        }

        [Fact]
        public void J4_AbrirUnLibroMuestraSusCapitulosConElPrimeroActivo()
        {
            var pantalla = EnGenesis().Ultima;

            Assert.StartsWith("──── LibroPage", pantalla);
            Assert.Contains("\n● 1\n2\n3\nGénesis 1 [share.png]\n" + Gn1 + "\n2 El pastor", pantalla);
            // With no verse marked, the copy button is hidden.
            Assert.DoesNotContain("[copy.png]", pantalla);
        }

        [Fact]
        public void J5_ElCapituloCambiaYDaLaVueltaEnAmbosExtremos()
        {
            // Screens 3 to 7 show chapters 2, 3, then 1 after next wraps round. A right swipe
            // wraps back to 3, and a left swipe goes on to 1.
            var salida = EnGenesis("tap 2", "tap next", "tap next", "swipe right", "swipe left");

            Assert.Contains("\n1\n● 2\n3\nGénesis 2 ", salida.Pantallas[3]);
            Assert.Contains("\n1\n2\n● 3\nGénesis 3 ", salida.Pantallas[4]);
            Assert.Contains("\n● 1\n2\n3\nGénesis 1 ", salida.Pantallas[5]);
            Assert.Contains("\n1\n2\n● 3\nGénesis 3 ", salida.Pantallas[6]);
            Assert.Contains("\n● 1\n2\n3\nGénesis 1 ", salida.Pantallas[7]);
        }

        [Fact]
        public void J6_TocarVersiculosLosMarcaYMuestraElBotonDeCopiar()
        {
            // Taps mark verse 1, then verse 2, then unmark both in the same order. The fifth tap
            // marks verse 2 again, and next drops that mark on the new chapter.
            var salida = EnGenesis("tap Al comienzo", "tap El pastor", "tap Al comienzo", "tap El pastor", "tap El pastor", "tap next");

            Assert.Contains("Génesis 1 [copy.png] [share.png]\n▌Main " + Gn1, salida.Pantallas[3]);
            Assert.Contains("\n▌Main 2 El pastor", salida.Pantallas[4]);
            Assert.Contains("\n" + Gn1 + "\n▌Main 2 El pastor", salida.Pantallas[5]);
            Assert.Contains("Génesis 1 [share.png]\n" + Gn1 + "\n2 El pastor", salida.Pantallas[6]);
            // A new chapter starts with nothing selected.
            Assert.Contains("Génesis 2 [share.png]\n1 Sembraron", salida.Pantallas[8]);
        }

        [Fact]
        public void J7_CopiarLleváLosVersiculosEnOrdenConSuCita()
        {
            var salida = EnGenesis("tap Quien escucha", "tap Al comienzo", "tap El pastor", "tap copy");

            // Verses tapped as 3, 1, 2 are copied as 1, 2, 3, each with a leading space, followed
            // by the range citation and the #MiBiblia tag. A notice then confirms the copy.
            Assert.Contains("» portapapeles:  Al comienzo, antes de la primera mañana, todo estaba en quietud.\n"
                + " El pastor contó sus ovejas junto al pozo antes del anochecer.\n"
                + " Quien escucha con paciencia encuentra consejo para el camino. - Gn 1,1-3\n\n#MiBiblia\n» aviso: Copiado", salida.Texto);
        }

        [Fact]
        public void LaCitaDeUnSoloVersiculoNoLlevaRango()
        {
            var salida = EnGenesis("tap El pastor", "tap copy");

            Assert.Contains("» portapapeles:  El pastor contó sus ovejas junto al pozo antes del anochecer. - Gn 1,2\n\n#MiBiblia", salida.Texto);
        }

        [Fact]
        public void J8_CompartirSinSeleccionLlevaElCapituloEntero()
        {
            // The first share, with nothing marked, sends the whole chapter cited 1-4. After verse
            // 3 is marked, only that verse goes.
            var salida = EnGenesis("tap share", "tap Quien escucha", "tap share");

            Assert.Contains("» compartir (Mi Biblia):  Al comienzo", salida.Texto);
            Assert.Contains(" El río crecido no detuvo a los que caminaban juntos. - Gn 1,1-4\n\n#MiBiblia", salida.Texto);
            Assert.Contains("» compartir (Mi Biblia):  Quien escucha con paciencia encuentra consejo para el camino. - Gn 1,3\n", salida.Texto);
        }

        [Fact]
        public void J9_LeerEnVozAltaSinCitaYDetenerlo()
        {
            // Screens: 4 after play, 5 after stop, 7 after the wait. The spoken text has 62
            // characters, so the speech lasts 62 × 60 = 3720 ms and ends by itself.
            var salida = EnGenesis("tap El pastor", "tap play", "tap stop", "tap play", "wait 6");

            // Only the verse text is spoken, with its leading space, and with no citation.
            Assert.Contains("» voz:  El pastor contó sus ovejas junto al pozo antes del anochecer.\n──── LibroPage", salida.Texto);
            Assert.Contains("\n[stop.png]\n", salida.Pantallas[4]);
            Assert.Contains("» voz: detenida", salida.Texto);
            Assert.Contains("\n[play.png]\n", salida.Pantallas[5]);
            // Speech that ends by itself brings the play button back.
            Assert.Contains("» voz: terminada\n──── LibroPage", salida.Texto);
            Assert.Contains("\n[play.png]\n", salida.Pantallas[7]);
        }
    }
}
