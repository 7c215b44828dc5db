/*
 * Drives the reading screen for one book. Setting Libro loads its chapters from the data context
 * and activates the first one. Activating a chapter loads its verses and wires each verse's
 * selection changes into a running selection list. That list controls whether the copy button
 * shows and which text is shared, copied or handed to the voice view model; when nothing is
 * selected, the whole chapter is used. Libro must be set before a chapter is activated, because
 * CapituloActivo's setter loads verses straight away.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using MiBiblia.App.Core.BL;
using MiBiblia.Core.Data;
using MiBiblia.Core.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Valmedex.Core.OS;
using Valmedex.Core.ViewsModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;

namespace MiBiblia.App.Core.ViewsModel
{
    public class LibroViewModel : ViewModelBase
    {
        /// <summary>
        /// One data context serves every chapter, verse and book lookup this view model makes.
        /// </summary>
        private readonly BibliaDataContext dtx = new BibliaDataContext();

        private bool isShareVisible = true;
        private Libro libro;
        private List<Capitulo> capitulos;
        private Capitulo capituloActivo;
        private List<Versiculo> versiculosActivos;
        private Versiculo versiculoSeleccionado;
        private List<Versiculo> versiculosSeleccionados;

        private VoiceViewModel voice = new VoiceViewModel();

        private bool isCopyVisible = false;

        public LibroViewModel()
        {
            // Speech gets the selected verses, or the whole chapter, without the citation and
            // hashtag that sharing and copying add.
            Voice.PrepareText += (ref string text) => text = ObtenerTextoSeleccionado(false);
        }

        public Libro Libro
        {
            get { return libro; }
            set
            {
                Set(ref libro, value);
                // Loading chapters here means a new book always starts on its first chapter, and
                // that also resets the verse selection.
                CargarCapitulos();
            }
        }

        void CargarCapitulos()
        {
            // A null book leaves the previous chapters and verses in place.
            if (Libro == null) return;

            Capitulos = Libro.Capitulos(dtx);

            // Going through the property runs PrepararCapitulo for this chapter.
            CapituloActivo = Capitulos.FirstOrDefault();
        }

        void PrepararCapitulo()
        {
            // Clears the flag on every other chapter, so only the active one is marked selected.
            foreach (var item in Capitulos)
            {
                if (item.Seleccionado && item != CapituloActivo)
                {
                    item.Seleccionado = false;
                }
            }
            CapituloActivo.Seleccionado = true;

            VersiculoSeleccionado = null;
            // The selection belongs to one chapter, so it is emptied before the new chapter's
            // verses load, and the copy button goes with it.
            VersiculosSeleccionados.Clear();
            IsCopyVisible = false;

            VersiculosActivos = CapituloActivo.Versiculos(dtx);
            foreach (var item in VersiculosActivos)
            {
                // The handler adds verses in the order they are tapped, not by verse number, which
                // is why ObtenerTextoSeleccionado sorts them.
                item.PropertyChanged += (s, e) =>
                {
                    if (e.PropertyName == nameof(Versiculo.Seleccionado))
                    {
                        if (item.Seleccionado)
                        {
                            VersiculosSeleccionados.Add(item);
                        }
                        else
                        {
                            VersiculosSeleccionados.Remove(item);
                        }

                        // The list changes in place, so Set would see the same reference; raising
                        // the event by hand makes bindings refresh.
                        RaisePropertyChanged(nameof(VersiculosSeleccionados));

                        IsCopyVisible = VersiculosSeleccionados.Count > 0;
                    }
                };
            }
        }

        public List<Capitulo> Capitulos
        {
            // Created empty on first read, so loops and LINQ calls have a list before any book is
            // loaded.
            get { return capitulos ?? (capitulos = new List<Capitulo>()); }
            set { Set(ref capitulos, value); }
        }

        public Capitulo CapituloActivo
        {
            get { return capituloActivo; }
            set
            {
                Set(ref capituloActivo, value);
                PrepararCapitulo();
                // Set raises nothing when the same chapter is assigned again, but PrepararCapitulo
                // still reloads it; this explicit raise makes sure bindings hear about it.
                RaisePropertyChanged(nameof(CapituloActivo));
            }
        }

        public List<Versiculo> VersiculosActivos
        {
            get { return versiculosActivos; }
            private set { Set(ref versiculosActivos, value); }
        }

        public Versiculo VersiculoSeleccionado
        {
            get { return versiculoSeleccionado; }
            set { Set(ref versiculoSeleccionado, value); }
        }

        public List<Versiculo> VersiculosSeleccionados
        {
            get { return versiculosSeleccionados ?? (versiculosSeleccionados = new List<Versiculo>()); }
            private set { Set(ref versiculosSeleccionados, value); }
        }

        public bool IsCopyVisible
        {
            get { return isCopyVisible; }
            set { Set(ref isCopyVisible, value); }
        }

        public bool IsShareVisible
        {
            get { return isShareVisible; }
            set { Set(ref isShareVisible, value); }
        }

        public VoiceViewModel Voice
        {
            get { return voice; }
            set { Set(ref voice, value); }
        }

        RelayCommand siguienteCapítuloCommand;
        public RelayCommand SiguienteCapítuloCommand
        {
            get
            {
                return siguienteCapítuloCommand ?? (siguienteCapítuloCommand = new RelayCommand(
                    () =>
                    {
                        // Wraps around at the end. With 3 chapters, chapter 3 moves to chapter 1,
                        // and chapter 1 (index 0) moves to index 1.
                        if (Capitulos.Last() == CapituloActivo)
                        {
                            CapituloActivo = Capitulos.First();
                        }
                        else
                        {
                            CapituloActivo = Capitulos[Capitulos.IndexOf(CapituloActivo) + 1];
                        }
                    },
                    () => true));
            }
        }

        RelayCommand anteriorCapítuloCommand;
        public RelayCommand AnteriorCapítuloCommand
        {
            get
            {
                return anteriorCapítuloCommand ?? (anteriorCapítuloCommand = new RelayCommand(
                    () =>
                    {
                        // Wraps around at the start, so the first chapter moves to the last.
                        if (Capitulos.First() == CapituloActivo)
                        {
                            CapituloActivo = Capitulos.Last();
                        }
                        else
                        {
                            CapituloActivo = Capitulos[Capitulos.IndexOf(CapituloActivo) - 1];
                        }
                    },
                    () => true));
            }
        }

        RelayCommand<Capitulo> seleccionarCapituloCommand;
        public RelayCommand<Capitulo> SeleccionarCapituloCommand
        {
            get
            {
                return seleccionarCapituloCommand ?? (seleccionarCapituloCommand = new RelayCommand<Capitulo>(
                    (capitulo) =>
                    {
                        CapituloActivo = capitulo;
                    },
                    (capitulo) => true));
            }
        }

        RelayCommand shareCommand;
        public RelayCommand ShareCommand
        {
            get
            {
                return shareCommand ?? (shareCommand = new RelayCommand(
                    async () =>
                    {
                        // Shared text includes the citation and hashtag; the share service is
                        // looked up each time the command runs.
                        await DependencyService.Get<IShare>().ShareText(ObtenerTextoSeleccionado(), "Mi Biblia");
                    },
                    () => true));
            }
        }

        /// <summary>
        /// Takes the selected verses sorted by Numero, or all of the chapter's verses if none are
        /// selected. For example, with verses 5 and 3 selected in chapter 2 of a book abbreviated
        /// "Jn", they are ordered 3 then 5 and the citation " - Jn 2,3-5" is added; the range
        /// covers only the first and last numbers, even with gaps between them.
        /// </summary>
        string ObtenerTextoSeleccionado(bool conCita = true)
        {
            StringBuilder sb = new StringBuilder();

            List<Versiculo> versiculos;
            if (VersiculosSeleccionados.Count() > 0)
            {
                versiculos = VersiculosSeleccionados.OrderBy(v => v.Numero).ToList();
            }
            else
            {
                versiculos = VersiculosActivos;
            }

            foreach (var item in versiculos)
            {
                // A verse ending in a period or closing guillemet puts the next verse on a new
                // line.
                if (sb.ToString().EndsWith(".") || sb.ToString().EndsWith("»"))
                {
                    sb.Append(Environment.NewLine);
                }
                if (versiculos.IndexOf(item) == 0)
                {
                    // Capitalizes only the first character of the first verse; every verse, the
                    // first included, starts with a space.
                    sb.Append($" {item.Texto.First().ToString().ToUpper()}{item.Texto.Substring(1)}");
                }
                else
                {
                    sb.Append($" {item.Texto}");
                }
            }

            if (conCita)
            {
                sb.Append($" - {Libro.Abreviatura} {CapituloActivo.Numero},{versiculos.First().Numero}");
                // A single verse gives a citation with no range, such as "Jn 2,3".
                if (versiculos.Count > 1)
                {
                    sb.Append($"-{versiculos.Last().Numero}");
                }
                sb.Append($"{Environment.NewLine}{Environment.NewLine}#MiBiblia");
            }
            return sb.ToString();
        }

        RelayCommand clipboardCommand;
        public RelayCommand ClipboardCommand
        {
            get
            {
                return clipboardCommand ?? (clipboardCommand = new RelayCommand(
                    async () =>
                    {
                        await DependencyService.Get<IClipboard>().CopyText(ObtenerTextoSeleccionado());
                        // The toast shows only after the copy has been awaited.
                        DependencyService.Get<IOS>().ShowToast("Copiado");
                    },
                    () => true));
            }
        }

        RelayCommand<Versiculo> cargarDelVersiculoCommand;

        public RelayCommand<Versiculo> CargarDelVersiculoCommand
        {
            get
            {
                return cargarDelVersiculoCommand ?? (cargarDelVersiculoCommand = new RelayCommand<Versiculo>(
                    async (versiculo) =>
                    {
                        // Setting Libro first loads the chapters and activates chapter one; the
                        // verse's own chapter is then activated, replacing that.
                        Libro = await versiculo.LibroAsync(dtx);
                        // Chapters and verses are matched by Abreviatura, not by reference.
                        CapituloActivo = Capitulos.Where(c => c.Abreviatura == versiculo.AbreviaturaCapitulo).FirstOrDefault();
                        VersiculoSeleccionado = VersiculosActivos.Where(v => v.Abreviatura == versiculo.Abreviatura).FirstOrDefault();
                        // Setting Seleccionado runs the handler attached in PrepararCapitulo,
                        // which adds the verse to the selection and shows the copy button.
                        VersiculoSeleccionado.Seleccionado = true;
                    },
                    (versiculo) => true));
            }
        }
    }
}
