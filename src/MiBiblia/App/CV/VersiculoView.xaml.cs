/*
 * Shows one verse, taken from the Versiculo model, as a tappable view whose bound properties set
 * what it displays and how it reacts. Setting Versiculo makes that verse the BindingContext, so
 * the XAML bindings and the tap handler read it. MostrarAbreviatura rebinds the identifier span
 * between two paths on that context. A tap may flip the verse's selection and then runs the
 * supplied command.
 */
using System;
using System.Windows.Input;

using MiBiblia.Core.Model;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MiBiblia.App.CV
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VersiculoView : ContentView
    {
        /// <summary>
        /// When a verse is assigned, it also becomes the BindingContext, so every XAML binding in
        /// this view resolves against that verse.
        /// </summary>
        public static readonly BindableProperty VersiculoProperty = BindableProperty.Create(nameof(Versiculo), typeof(Versiculo), typeof(VersiculoView), null, BindingMode.OneWay,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                var vi = bindable as VersiculoView;
                vi.Versiculo = (Versiculo)newValue;
                vi.BindingContext = vi.Versiculo;
            }
        );

        public static readonly BindableProperty MostrarAbreviaturaProperty = BindableProperty.Create(nameof(MostrarAbreviatura), typeof(bool), typeof(VersiculoView), false, BindingMode.OneWay,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                var vi = bindable as VersiculoView;
                vi.MostrarAbreviatura = (bool)newValue;
                // True binds the identifier span to the verse's Abreviatura, false to its Numero;
                // both paths are read from the current BindingContext.
                if (vi.MostrarAbreviatura)
                    vi.identificador.SetBinding(Span.TextProperty, "Abreviatura");
                else
                    vi.identificador.SetBinding(Span.TextProperty, "Numero");
            }
        );

        /// <summary>
        /// Defaults to true, so a tap toggles selection unless a caller turns this off.
        /// </summary>
        public static readonly BindableProperty SeleccionableProperty = BindableProperty.Create(nameof(Seleccionable), typeof(bool), typeof(VersiculoView), true, BindingMode.OneWay,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                var vi = bindable as VersiculoView;
                vi.Seleccionable = (bool)newValue;
            }
        );

        /// <summary>
        /// Runs on every tap, whether or not Seleccionable is set.
        /// </summary>
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(VersiculoView), null, BindingMode.OneWay,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                var vi = bindable as VersiculoView;
                vi.Command = (ICommand)newValue;
            }
        );

        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(VersiculoView), null, BindingMode.OneWay,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                var vi = bindable as VersiculoView;
                vi.CommandParameter = newValue;
            }
        );

        public VersiculoView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Null when the BindingContext is not a Versiculo.
        /// </summary>
        private Versiculo VM => BindingContext as Versiculo;

        public Versiculo Versiculo
        {
            get => (Versiculo)GetValue(VersiculoProperty);
            set => SetValue(VersiculoProperty, value);
        }

        public bool MostrarAbreviatura
        {
            get => (bool)GetValue(MostrarAbreviaturaProperty);
            set => SetValue(MostrarAbreviaturaProperty, value);
        }

        public bool Seleccionable
        {
            get => (bool)GetValue(SeleccionableProperty);
            set => SetValue(SeleccionableProperty, value);
        }

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }

        private void VersiculoView_Tapped(object sender, EventArgs e)
        {
            if (Seleccionable)
            {
                // Flips the selection flag on the verse model itself rather than on this view, so
                // other views bound to the same verse see the change.
                VM.Seleccionado = !VM.Seleccionado;
            }

            // Runs after the toggle, so the command sees the verse's updated selection state;
            // nothing happens when Command is null.
            Command?.Execute(CommandParameter);
        }
    }
}
