/*
 * Shows a book's spine as a view whose three bindable properties each push their new value onto
 * named XAML elements from their change callbacks. Setting Libro copies the book's Nombre into
 * Titulo, and Titulo's own callback then writes it into the titulo label, so binding Libro alone
 * fills the text. AccentColor paints dorso and both separators. Every callback reaches elements
 * created by InitializeComponent.
 */
using MiBiblia.Core.Model;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MiBiblia.App.CV {
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class LibroDorsoView : ContentView
	{
        public static readonly BindableProperty TituloProperty =
        BindableProperty.Create(
            propertyName: nameof(Titulo),
            returnType: typeof(string),
            declaringType: typeof(LibroDorsoView),
            defaultValue: default(string),
            defaultBindingMode: BindingMode.TwoWay,
            validateValue: null,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                var control = (LibroDorsoView)bindable;
                control.Titulo = (string)newValue;
                // The label text is assigned here rather than bound, so it changes only when this
                // callback runs.
                control.titulo.Text = control.Titulo;
            });

        public static readonly BindableProperty AccentColorProperty =
            BindableProperty.Create(
                propertyName: nameof(AccentColor),
                returnType: typeof(Color),
                declaringType: typeof(LibroDorsoView),
                defaultValue: default(Color),
                defaultBindingMode: BindingMode.TwoWay,
                validateValue: null,
                propertyChanged: (bindable, oldValue, newValue) =>
                {
                    var control = (LibroDorsoView)bindable;
                    control.AccentColor = (Color)newValue;
                    // One color drives all three elements. The callback fires only on a change, so
                    // until a color is set they keep whatever the XAML gives them.
                    control.dorso.BackgroundColor = control.AccentColor;
                    control.separadorInicial.BackgroundColor = control.AccentColor;
                    control.separadorFinal.BackgroundColor = control.AccentColor;
                });

        public static readonly BindableProperty LibroProperty =
            BindableProperty.Create(
                propertyName: nameof(Libro),
                returnType: typeof(Libro),
                declaringType: typeof(LibroDorsoView),
                defaultValue: default(Libro),
                defaultBindingMode: BindingMode.TwoWay,
                validateValue: null,
                propertyChanged: (bindable, oldValue, newValue) =>
                {
                    var control = (LibroDorsoView)bindable;
                    control.Libro = (Libro)newValue;
                    // A null Libro gives a null Titulo, which clears the label. With the TwoWay
                    // default, this derived title can also flow back to a source bound to Titulo.
                    control.Titulo = control.Libro?.Nombre;
                    
                });

        public string Titulo
        {
            get => (string)GetValue(TituloProperty);
            set => SetValue(TituloProperty, value);
        }

        public Color AccentColor
        {
            get => (Color)GetValue(AccentColorProperty);
            set => SetValue(AccentColorProperty, value);
        }

        public Libro Libro
        {
            get => (Libro)GetValue(LibroProperty);
            set => SetValue(LibroProperty, value);
        }

        public LibroDorsoView()
		{
			InitializeComponent ();
        }
    }
}
