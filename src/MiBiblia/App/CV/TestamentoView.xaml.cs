/*
 * Shows a list of book divisions as a column of AgrupacionLibrosView children inside the
 * divisiones container, rebuilding that column whenever Libros changes. Each child gets the view's
 * current book-opening command and a starting accent color index that continues from the previous
 * child. AbrirLibroCommand is copied to children only during a rebuild, so it should be set before
 * Libros for the children to receive it.
 */
using MiBiblia.App.Core.Model;
using System.Collections.Generic;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MiBiblia.App.CV
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TestamentoView : ContentView
    {
        public static readonly BindableProperty LibrosProperty =
            BindableProperty.Create(nameof(Libros),
                typeof(List<Core.Model.Division>),
                typeof(TestamentoView),
                default(List<Core.Model.Division>),
                BindingMode.OneWay,
                propertyChanged: (bindable, oldValue, newValue) =>
                {
                    var control = (TestamentoView)bindable;
                    control.Libros = (List<Core.Model.Division>)newValue;
                    // Views for the new list replace any already in divisiones; a null list leaves
                    // none.
                    control.MostrarLibros();
                });

        public TestamentoView()
        {
            InitializeComponent();
        }

        public List<Core.Model.Division> Libros
        {
            get => (List<Core.Model.Division>)GetValue(LibrosProperty);
            set => SetValue(LibrosProperty, value);
        }

        void MostrarLibros()
        {
            // The first group starts at accent index 1; each later group starts where the previous
            // one ended.
            var colorIni = (short)1;
            divisiones.Children.Clear();
            foreach (var division in Libros ?? new List<Core.Model.Division>())
            {
                AgrupacionLibrosView vista = new AgrupacionLibrosView();

                vista.ColorAcentoInicial = colorIni;
                // Children keep the command they got here, because a later change to
                // AbrirLibroCommand does not rebuild them.
                vista.AbrirLibroCommand = AbrirLibroCommand;
                vista.Division = division;
                // Post-increment: the next group starts at this view's ColorAcentoFinal as it was
                // read, and this view's own ColorAcentoFinal is then raised by one. It is read
                // after Division is assigned.
                colorIni = vista.ColorAcentoFinal++;
                divisiones.Children.Add(vista);
            }
        }

        public static readonly BindableProperty AbrirLibroCommandProperty =
            BindableProperty.Create(nameof(AbrirLibroCommand),
                typeof(ICommand),
                typeof(TestamentoView),
                default(ICommand),
                BindingMode.OneWay,
                propertyChanged: (bindable, oldValue, newValue) =>
                {
                    var control = (TestamentoView)bindable;
                    // Unlike Libros, a new command only updates this property and leaves existing
                    // children unchanged.
                    control.AbrirLibroCommand = (ICommand)newValue;
                });

        public ICommand AbrirLibroCommand
        {
            get => (ICommand)GetValue(AbrirLibroCommandProperty);
            set => SetValue(AbrirLibroCommandProperty, value);
        }
    }
}
