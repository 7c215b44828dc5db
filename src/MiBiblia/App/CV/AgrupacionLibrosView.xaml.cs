/*
 * Shows one Division as a titled group of books in a Xamarin.Forms view. Setting Division writes
 * its Nombre into the title label and loads its Libros into the libros child, passing along the
 * open-book command and an accent color value. The accent starts from ColorAcentoInicial and
 * passes through ColorAcentoFinal, which keeps whatever value loading leaves behind.
 * ColorAcentoInicial and AbrirLibroCommand must be set before Division, because loading reads
 * their values at that moment.
 */
using MiBiblia.App.Core.Model;
using MiBiblia.App.Extensions;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MiBiblia.App.CV
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AgrupacionLibrosView : ContentView
    {
        #region Bindables
        /// <summary>
        /// The default is 1. Each change also copies the new value into ColorAcentoFinal, so the
        /// next load starts from it.
        /// </summary>
        public static readonly BindableProperty ColorAcentoInicialProperty =
        BindableProperty.Create("ColorAcentoInicial", typeof(short), typeof(AgrupacionLibrosView), (short)1, propertyChanged: (bindable, oldValue, newValue) =>
        {
            var control = (AgrupacionLibrosView)bindable;
            control.ColorAcentoInicial = (short)newValue;
            control.ColorAcentoFinal = control.ColorAcentoInicial;
        });

        public static readonly BindableProperty ColorAcentoFinalProperty =
        BindableProperty.Create("ColorAcentoFinal", typeof(short), typeof(AgrupacionLibrosView), (short)1, propertyChanged: (bindable, oldValue, newValue) =>
        {
            var control = (AgrupacionLibrosView)bindable;
            control.ColorAcentoFinal = (short)newValue;
        });

        /// <summary>
        /// A change loads at once, using the accent and command already set at that time.
        /// </summary>
        public static readonly BindableProperty DivisionProperty = BindableProperty.Create("Division", typeof(Division), typeof(AgrupacionLibrosView), null, propertyChanged: (bindable, oldValue, newValue) =>
        {
            var control = (AgrupacionLibrosView)bindable;
            control.Division = (Division)newValue;
            control.tituloDivision.Text = control.Division.Nombre;
            control.MostrarLibros();
        });

        public static readonly BindableProperty AbrirLibroCommandProperty =
        BindableProperty.Create("AbrirLibroCommand", typeof(ICommand), typeof(AgrupacionLibrosView), null, propertyChanged: (bindable, oldValue, newValue) =>
        {
            var control = (AgrupacionLibrosView)bindable;
            control.AbrirLibroCommand = (ICommand)newValue;
        });
        #endregion
        #region Properties
        public short ColorAcentoInicial
        {
            get { return (short)GetValue(ColorAcentoInicialProperty); }
            set { SetValue(ColorAcentoInicialProperty, value); }
        }

        public short ColorAcentoFinal
        {
            get { return (short)GetValue(ColorAcentoFinalProperty); }
            set { SetValue(ColorAcentoFinalProperty, value); }
        }

        public Division Division
        {
            get { return (Division)GetValue(DivisionProperty); }
            set { SetValue(DivisionProperty, value); }
        }

        /// <summary>
        /// Copies ColorAcentoFinal into a local so CargarLibros can change it by reference, then
        /// writes the result back so bindings on ColorAcentoFinal see the value left after loading.
        /// </summary>
        void MostrarLibros()
        {
            short color = ColorAcentoFinal;
            libros.CargarLibros(Division.Libros, AbrirLibroCommand, ref color);
            ColorAcentoFinal = color;
        }

        public ICommand AbrirLibroCommand
        {
            get { return (ICommand)GetValue(AbrirLibroCommandProperty); }
            set { SetValue(AbrirLibroCommandProperty, value); }
        }
        #endregion
        #region Constructor
        /// <summary>
        /// InitializeComponent builds tituloDivision and libros, which the Division handler uses.
        /// </summary>
        public AgrupacionLibrosView()
        {
            InitializeComponent();
        }
        #endregion
    }
}
