/*
 * Code-behind for a chapter view that exposes bindable properties for the chapter, its verses, the
 * selected verses, a selectable flag and two commands. Each property's change callback stores the
 * new value and pushes it onto a named child control: the chapter number label, the verse list's
 * items source and selection mode, or a gesture recognizer's command. The verse list uses this
 * view as its binding context, so its items come from Versiculos. Turning selectability on or off
 * clears VersiculosSeleccionados and attaches or detaches a handler that flips each verse's
 * Seleccionado flag as verses enter and leave the selection.
 */
using MiBiblia.Core.Model;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MiBiblia.App.CV {

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LibroView {

        public static readonly BindableProperty CapituloProperty = BindableProperty.Create(
            "Capitulo",
            typeof(Capitulo),
            typeof(LibroView),
            null,
            BindingMode.OneWay,
            propertyChanged: (bindable, oldValue, newValue) => {
                var view = (LibroView)bindable;

                view.Capitulo = (Capitulo)newValue;
                // Expects a non-null chapter, because Numero is read without a check.
                view.numeroCapitulo.Text = view.Capitulo.Numero.ToString();
            });
        public static readonly BindableProperty VersiculosProperty = BindableProperty.Create(
            "Versiculos",
            typeof(List<Versiculo>),
            typeof(LibroView),
            null,
            BindingMode.OneWay,
            propertyChanged: (bindable, oldValue, newValue) => {
                var view = (LibroView)bindable;

                view.Versiculos = (List<Versiculo>)newValue;
                // The path names this view's own Versiculos property, which resolves because the
                // constructor makes this view the list's binding context.
                view.versiculos.SetBinding(ItemsView.ItemsSourceProperty, nameof(Versiculos), BindingMode.TwoWay);
            });
        public static readonly BindableProperty VersiculosSeleccionadosProperty = BindableProperty.Create(
            "VersiculosSeleccionados",
            typeof(List<Versiculo>),
            typeof(LibroView),
            null,
            BindingMode.OneWay,
            propertyChanged: (bindable, oldValue, newValue) => {
                var view = (LibroView)bindable;

                view.VersiculosSeleccionados = (List<Versiculo>)newValue;
            });
        public static readonly BindableProperty IsVersiculosSeleccionablesProperty = BindableProperty.Create(
            "IsVersiculosSeleccionables",
            typeof(bool),
            typeof(LibroView),
            false,
            BindingMode.OneWay,
            propertyChanged: (bindable, oldValue, newValue) => {
                var view = (LibroView)bindable;

                view.IsVersiculosSeleccionables = (bool)newValue;
                // Multiple lets several verses be picked at once, while None turns selection off
                // entirely.
                view.versiculos.SelectionMode = view.IsVersiculosSeleccionables ? SelectionMode.Multiple : SelectionMode.None;
                // Runs on every switch in either direction and empties the bound list in place
                // rather than replacing it; a null list is skipped.
                view.VersiculosSeleccionados?.Clear();

                if (!view.IsVersiculosSeleccionables) {
                    // Selection syncs with VersiculosSeleccionados only in multiple mode; turning
                    // it off detaches the handler so later taps cannot write into it.
                    view.versiculos.SelectionChanged -= view.Versiculos_SelectionChanged;
                }
                else {
                    // The change callback runs only when the value actually differs, so the
                    // handler is attached once per switch to true and is not stacked.
                    view.versiculos.SelectionChanged += view.Versiculos_SelectionChanged;
                }
            });
        public static readonly BindableProperty ShareCommandProperty = BindableProperty.Create(
            "ShareCommand",
            typeof(ICommand),
            typeof(LibroView),
            null,
            BindingMode.OneWay,
            propertyChanged: (bindable, oldValue, newValue) => {
                var view = (LibroView)bindable;

                view.ShareCommand = (ICommand)newValue;
                // A null command leaves the share gesture with no action.
                view.shareGesture.Command = view.ShareCommand;
            });
        public static readonly BindableProperty CopyCommandProperty = BindableProperty.Create(
            "CopyCommand",
            typeof(ICommand),
            typeof(LibroView),
            null,
            BindingMode.OneWay,
            propertyChanged: (bindable, oldValue, newValue) => {
                var view = (LibroView)bindable;

                view.CopyCommand = (ICommand)newValue;
                // A null command leaves the copy gesture with no action.
                view.copyGesture.Command = view.CopyCommand;
            });

        public Capitulo Capitulo {
            get => (Capitulo)GetValue(CapituloProperty);
            set => SetValue(CapituloProperty, value);
        }
        public List<Versiculo> Versiculos {
            get => (List<Versiculo>)GetValue(VersiculosProperty);
            set => SetValue(VersiculosProperty, value);
        }
        public List<Versiculo> VersiculosSeleccionados {
            get => (List<Versiculo>)GetValue(VersiculosSeleccionadosProperty);
            set => SetValue(VersiculosSeleccionadosProperty, value);
        }
        public bool IsVersiculosSeleccionables {
            get => (bool)GetValue(IsVersiculosSeleccionablesProperty);
            set => SetValue(IsVersiculosSeleccionablesProperty, value);
        }
        public ICommand ShareCommand {
            get => (ICommand)GetValue(ShareCommandProperty);
            set => SetValue(ShareCommandProperty, value);
        }
        public ICommand CopyCommand {
            get => (ICommand)GetValue(CopyCommandProperty);
            set => SetValue(CopyCommandProperty, value);
        }

        public LibroView() {
            InitializeComponent();
            // This must be set before any Versiculos change, because the items source binding
            // resolves against it.
            versiculos.BindingContext = this;
            // Only the left margin changes, to the negative of the default label font size,
            // pulling the frame left by one text size; with a size of 14 the left margin becomes
            // -14.
            frame.Margin = new Thickness(Device.GetNamedSize(NamedSize.Default, typeof(Label)) * -1, frame.Margin.Top, frame.Margin.Right, frame.Margin.Bottom);
        }

        /// <summary>
        /// The list's selection holds plain objects, so it reaches VersiculosSeleccionados through
        /// each verse's Seleccionado, which the screen's view model follows.
        /// </summary>
        void Versiculos_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            // Only the difference between the two selections is touched: going from {1, 2} to {2,
            // 3} sets verse 1 false and verse 3 true, and leaves verse 2 as it was.
            foreach (Versiculo versiculo in e.PreviousSelection.Except(e.CurrentSelection))
                versiculo.Seleccionado = false;
            foreach (Versiculo versiculo in e.CurrentSelection.Except(e.PreviousSelection))
                versiculo.Seleccionado = true;
        }

    }
}
