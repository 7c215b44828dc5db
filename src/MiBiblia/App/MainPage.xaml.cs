/*
 * Builds the main carousel page: it loads the XAML, makes the carousel infinite, hides navigation,
 * and then, each time the page appears, shows the second child and sets the status bar color from
 * the Main resource.
 */
using MiBiblia.App.Views;
using Valmedex.Core.OS;
using Valmedex.Xamarin.Extensions;
using Xamarin.Forms;

namespace MiBiblia.App
{
    public partial class MainPage : CarouselPage
    {
        public MainPage()
        {
            InitializeComponent();
            this.SetCarouselInfinite(null);
            Valmedex.Core.OS.DependencyService.Get<IOS>().HideNavigation(true);
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Needs at least two children, or indexing throws.
            CurrentPage = Children[1];
            Valmedex.Core.OS.DependencyService.Get<IOS>().SetStatusBarColor(((Color)Application.Current.Resources["Main"]).GetHexString());
        }
    }
}
