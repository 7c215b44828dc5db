/*
 * View model for the search screen: it holds the filter text, the status message, the results and
 * three flags that pick which panel is shown. BuscarCommand searches in steps: verses first, then
 * book names only when no verse matched, then a web search page only when no book matched. At each
 * step exactly one of VerVersiculos, VerLibros and VerNavegador is true. The other two commands
 * navigate to the book page with the chosen item. Every setter goes through Set, so bindings see
 * each change.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using MiBiblia.App.Core.BL;
using MiBiblia.Core.Model;
using Newtonsoft.Json.Linq;
using Valmedex.Core.ViewsModel;
using Valmedex.Core.OS;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net;
using Xamarin.Essentials;

namespace MiBiblia.App.Core.ViewsModel
{
    public class BusquedaViewModel : ViewModelBase
    {
        #region Fields

        private string filtro;
        private string status;
        /// <summary>
        /// True only while BuscarCommand runs.
        /// </summary>
        private bool isSearching = false;
        private string url;
        private List<Libro> libros;
        private ObservableCollection<Versiculo> versiculos = new ObservableCollection<Versiculo>();
        /// <summary>
        /// The verse panel starts visible, before any search.
        /// </summary>
        private bool verVersiculos = true;
        private bool verLibros = false;
        private bool verNavegador = false;
        private RelayCommand buscarCommand;
        private RelayCommand<Libro> abrirLibroCommand;
        private RelayCommand<Versiculo> abrirVersiuloCommand;
        #endregion

        #region Propiedades

        /// <summary>
        /// One Búsquedas instance serves every search; it keeps no state.
        /// </summary>
        private Búsquedas Busquedas { get; } = new Búsquedas();
        public string Filtro
        {
            get => filtro;
            set => Set(ref filtro, value);
        }
        public string Status
        {
            get => status;
            set => Set(ref status, value);
        }
        public bool IsSearchig
        {
            get => isSearching;
            set => Set(ref isSearching, value);
        }
        public string URL
        {
            get => url;
            set => Set(ref url, value);
        }
        public List<Libro> Libros
        {
            get => libros;
            set => Set(ref libros, value);
        }
        public ObservableCollection<Versiculo> Versiculos
        {
            get => versiculos;
            set => Set(ref versiculos, value);
        }
        public bool VerVersiculos
        {
            get => verVersiculos;
            set => Set(ref verVersiculos, value);
        }
        public bool VerLibros
        {
            get => verLibros;
            set => Set(ref verLibros, value);
        }
        public bool VerNavegador
        {
            get => verNavegador;
            set => Set(ref verNavegador, value);
        }
        #endregion

        #region Comandos

        public RelayCommand BuscarCommand
        {
            get
            {
                // Created on first read and cached, so bindings always get the same command.
                return buscarCommand
                    ?? (buscarCommand = new RelayCommand(
                    async () =>
                    {
                        IsSearchig = true;
                        VerNavegador = false;
                        VerLibros = false;
                        // Cleared in place rather than replaced, so a bound list keeps the same
                        // collection.
                        Versiculos.Clear();
                        VerVersiculos = true;
                        Status = "Buscando versículos...";

                        // The status callback shows text from the search. The results callback
                        // appends each verse and shows the count, so 1 gives "1 Versículo
                        // encontrado" and 3 gives "3 versículos encontrados".
                        await Busquedas.BuscarVersiculos(filtro, (status) =>
                        {
                            Status = status;
                        },
                        (resultadosParciales) =>
                        {
                            foreach (var item in resultadosParciales)
                                Versiculos.Add(item);
                            Status = Versiculos.Count == 1
                                    ? "1 Versículo encontrado"
                                    : $"{Versiculos.Count} versículos encontrados";
                        });
                        // Only an empty verse result moves on to the book search.
                        if (Versiculos.Count == 0)
                        {
                            VerVersiculos = false;
                            VerLibros = true;
                            Status = "Buscando libros...";
                            // Searches for book names containing the filter, ignoring case.
                            Libros = await Busquedas.BuscarLibros(Filtro);
                            Status = Libros.Count == 1
                                     ? "1 Libro encontrado"
                                     : $"{Libros.Count} libros encontrados";
                            if (Libros.Count == 0)
                            {
                                VerLibros = false;
                                VerNavegador = true;
                                Status = "Buscando en internet...";
                                // UrlEncode turns spaces into '+', so "amor fraterno" enters the
                                // query as "amor+fraterno" after the fixed prefix.
                                var filtroEncoded = "Biblia+ " + WebUtility.UrlEncode(Filtro);
                                // Reached only when both the verse and book searches came back
                                // empty.
                                URL = $"https://www.bing.com/search?q={filtroEncoded}";
                            }
                        }
                        // Cleared only after all steps, so the busy state also covers the book and
                        // web steps.
                        IsSearchig = false;
                    },
                    () =>
                    {
                        return true;
                    }));
            }
        }
        public RelayCommand<Libro> AbrirLibroCommand
        {
            get
            {
                return abrirLibroCommand
                    ?? (abrirLibroCommand = new RelayCommand<Libro>(
                    async (Libro l) =>
                    {
                        // Navigates to the page keyed "Libro", passing the chosen book as the
                        // parameter.
                        await DependencyService.Get<INavigationService>().NavigateTo("Libro", l);
                    },
                    (Libro l) =>
                    {
                        return true;
                    }));
            }
        }
        public RelayCommand<Versiculo> AbrirVersiculoCommand
        {
            get
            {
                return abrirVersiuloCommand
                    ?? (abrirVersiuloCommand = new RelayCommand<Versiculo>(
                    async (Versiculo versiculo) =>
                    {
                        // Uses the same "Libro" page key as AbrirLibroCommand but passes a
                        // Versiculo, so that page receives either type.
                        await DependencyService.Get<INavigationService>().NavigateTo("Libro", versiculo);
                    },
                    (Versiculo versiculo) =>
                    {
                        return true;
                    }));
            }
        }
        #endregion
    }
}
