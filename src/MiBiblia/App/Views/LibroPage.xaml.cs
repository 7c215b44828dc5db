/*
 * Shows a book page whose chapter and verse display follows the view model: property changes for
 * the active chapter and verses are copied into the libro view, and the chapter column is sized
 * from the platform's large label font whenever the page resizes. VM reads BindingContext, so
 * these subscriptions run only after InitializeComponent.
 */
using MiBiblia.App.Core.ViewsModel;
using MiBiblia.Core.Model;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Valmedex.Xamarin.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MiBiblia.App.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LibroPage : ContentPage
    {
        SKColor mainColor = ((Color)Application.Current.Resources["Main"]).ToSKColor();

        public LibroPage(Libro libro = null, Versiculo versiculo = null)
        {
            InitializeComponent();

            SizeChanged += (s, e) =>
             {
                 var fontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label));
                 capitulosColumn.Width = fontSize * 2;
                 // The top margin is 2.5 font sizes and the bottom margin matches the navigation
                 // view, so its height is read at each resize; with fontSize 20 the column is 40
                 // wide and starts 50 down.
                 capitulos.Margin = new Thickness(0, fontSize * 2.5, 0, navegacionView.Height);
             };

            VM.PropertyChanged += (s, e) =>
            {
                switch (e.PropertyName)
                {
                    case nameof(VM.CapituloActivo):
                        libroView.Capitulo = VM.CapituloActivo;
                        break;
                    case nameof(VM.VersiculosActivos):
                        libroView.Versiculos = VM.VersiculosActivos;
                        break;
                }
            };

            // A verse takes precedence over the book; otherwise the book, possibly null, is
            // assigned directly.
            if (versiculo != null)
            {
                VM.CargarDelVersiculoCommand.Execute(versiculo);
            }
            else
            {
                VM.Libro = libro;
            }
        }

        LibroViewModel VM => BindingContext as LibroViewModel;

        protected override void OnAppearing()
        {
            base.OnAppearing();

            Valmedex.Core.OS.DependencyService.Get<Valmedex.Core.OS.IOS>().SetStatusBarColor(((Color)Application.Current.Resources["Main"]).GetHexString());
        }
        void CapituloSKCanvasView_PaintSurface(object sender, SKPaintSurfaceEventArgs e)
        {
            // Hidden canvases skip drawing entirely.
            if (!(sender as SKCanvasView).IsVisible)
                return;

            var info = e.Info;
            var surface = e.Surface;
            var canvas = surface.Canvas;

            canvas.Clear();

            using var paint = new SKPaint
            {
                Color = mainColor
            };

            // Integer division: a height of 41 gives radius 20, so the circle touches the top and
            // is centred horizontally.
            var radio = info.Height / 2;

            canvas.DrawCircle(info.Width / 2, radio, radio, paint);
        }
    }
}
