/*
 * Shows the day's readings as a swipeable carousel of pages bound to a ResumenDiarioViewModel. The
 * constructor hides the navigation bar and sets the status bar color from the "ColorAccent1" app
 * resource. It then recolors the status bar on each page change and opens the page named by a
 * short code.
 */
using MiBiblia.App.Core.ViewsModel;
using Valmedex.Core.OS;
using Valmedex.Xamarin.Extensions;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DependencyService = Valmedex.Core.OS.DependencyService;

namespace MiBiblia.App.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LecturasPage : CarouselPage
    {
        public LecturasPage(string lecturaSeleccionada = "")
        {
            InitializeComponent();

            // Whenever Lecturas is reported changed, the pages whose text is empty are removed, so
            // the carousel keeps only sections with content.
            VM.PropertyChanged += (s, e) =>
            {
                switch (e.PropertyName)
                {
                    case nameof(VM.Lecturas):
                        if (string.IsNullOrEmpty(VM.Lecturas.S_lectura))
                            Children.Remove(segundaLectura);

                        if (string.IsNullOrEmpty(VM.Lecturas.Reflexion))
                            Children.Remove(reflexión);

                        if (string.IsNullOrEmpty(VM.Lecturas.Meditatio))
                            Children.Remove(meditatio);

                        break;
                }
            };

            this.SetCarouselInfinite();

            DependencyService.Get<IOS>().SetStatusBarColor(((Color)Application.Current.Resources["ColorAccent1"]).GetHexString());
            DependencyService.Get<IOS>().HideNavigation(true);

            CurrentPageChanged += (s, e) =>
            {
                // Each page's content must be a Grid whose first child is a MenuView, because the
                // status bar takes that menu's active color.
                var content = CurrentPage.Content as Grid;
                var menuView = content.Children.First() as MiBiblia.App.CV.MenuView;
                DependencyService.Get<IOS>().SetStatusBarColor(menuView.ActiveColor.GetHexString());
            };

            // Codes pick the start page by position, for example "Sal" opens the second child. An
            // empty or unknown code leaves the default page.
            switch (lecturaSeleccionada)
            {
                case "PL":
                    this.CurrentPage = Children[0];
                    break;
                case "Sal":
                    this.CurrentPage = Children[1];
                    break;
                case "SL":
                    this.CurrentPage = Children[2];
                    break;
                case "Ev":
                    this.CurrentPage = Children[3];
                    break;
            }
        }

        /// <summary>
        /// Null when the binding context is not a ResumenDiarioViewModel.
        /// </summary>
        private ResumenDiarioViewModel VM => this.BindingContext as ResumenDiarioViewModel;
    }
}
