using GalaSoft.MvvmLight;
using MiBiblia.App.Core.ViewsModel;
using MiBiblia.App.CV;
using MiBiblia.Core.Model;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using MiBiblia.App.Extensions;

namespace MiBiblia.App.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BusquedaPage : ContentPage
    {
        public BusquedaPage()
        {
            // Must run first: the XAML sets BindingContext to a new BusquedaViewModel, so
            // ViewModel is null until InitializeComponent returns.
            InitializeComponent();

            ViewModel.PropertyChanged += (s, e) =>
            {
                switch (e.PropertyName)
                {
                    case nameof(ViewModel.Libros):
                        libros.CargarLibros(ViewModel.Libros, ViewModel.AbrirLibroCommand);
                        break;
                }
            };

            // Only additions are rendered; any change that leaves the collection empty clears all
            // views, so a reset or removal with items remaining leaves stale rows and adds none.
            ViewModel.Versiculos.CollectionChanged += (s, e) =>
            {
                if (ViewModel.Versiculos.Count == 0)
                {
                    versiculos.Children.Clear();
                    return;
                }

                // NewItems is null for a removal or a reset, which then adds nothing.
                foreach (Versiculo versiculo in e.NewItems ?? new Versiculo[0])
                {
                    VersiculoView versiculoView = new VersiculoView
                    {
                        Versiculo = versiculo,
                        MostrarAbreviatura = true,
                        Seleccionable = false,
                        Command = ViewModel.AbrirVersiculoCommand,
                        CommandParameter = versiculo
                    };

                    versiculos.Children.Add(versiculoView);
                }
            };
        }

        void webSearch_Swiped(object sender, SwipedEventArgs e)
        {
            // The swipe recognizer sits on the page's root grid, so a right swipe anywhere steps
            // the web view back.
            webSearch.GoBack();
        }

        private BusquedaViewModel ViewModel =>
            BindingContext as BusquedaViewModel;
    }
}
