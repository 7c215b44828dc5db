/*
 * Lists the books of one testament and opens the one chosen. CargarTestamentoCommand replaces
 * Libros with the divisions loaded by ListadoDeLibros, and AbrirLibroCommand navigates to the
 * "Libro" screen with the chosen book as its parameter.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using MiBiblia.App.Core.BL;
using MiBiblia.App.Core.Model;
using MiBiblia.Core.Model;
using Valmedex.Core.OS;
using System.Collections.Generic;

namespace MiBiblia.App.Core.ViewsModel
{
    public class TestamentoViewModel : ViewModelBase
    {
        /// <summary>
        /// Starts empty, so bindings have a list before any testament loads.
        /// </summary>
        List<Division> libros = new List<Division>();

        public List<Division> Libros
        {
            get { return libros; }
            set { Set(ref libros, value); }
        }

        RelayCommand<string> cargarTestamentoCommand;
        public RelayCommand<string> CargarTestamentoCommand
        {
            get
            {
                return cargarTestamentoCommand ?? (cargarTestamentoCommand = new RelayCommand<string>(
                    async (testamento) =>
                    {
                        ListadoDeLibros listadoDeLibros = new ListadoDeLibros();

                        // Only "A" loads the Old Testament; any other value, null included, loads
                        // the New Testament.
                        Libros = testamento == "A"
                            ? await listadoDeLibros.CargarAntiguoTestamento()
                            : await listadoDeLibros.CargarNuevoTestamento();
                    },
                    (t) => true));
            }
        }

        RelayCommand<Libro> abrirLibroCommand;
        public RelayCommand<Libro> AbrirLibroCommand
        {
            get
            {
                return abrirLibroCommand ?? (abrirLibroCommand = new RelayCommand<Libro>(
                    async (l) =>
                    {
                        // The chosen book is passed as the navigation parameter to the "Libro"
                        // screen.
                        await DependencyService.Get<INavigationService>().NavigateTo("Libro", l);
                    },
                    (l) => true));
            }
        }
    }
}
