/*
 * Sets up the Xamarin.Forms app. It registers navigation, share, voice and clipboard services,
 * shows the main page inside a NavigationPage, and starts AppCenter analytics and crash reporting
 * on launch. The single NavigationService is bound to the root page's Navigation.
 */
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using MiBiblia.App.Views.OS;
using Valmedex.Core.OS;
using Valmedex.Core.Views.OS;
using Xamarin.Forms;
using DependencyService = Valmedex.Core.OS.DependencyService;

namespace MiBiblia.App {
    public partial class App : Application  {
        /// <summary>
        /// Shared instance registered as INavigationService, so resolved callers use whatever
        /// Navigation it was last given.
        /// </summary>
        NavigationService navigationService = new NavigationService();
        public App()
        {
            InitializeComponent();
            // Registered as this existing object, while the following lines register a type for an
            // interface.
            DependencyService.Register<INavigationService>(navigationService);
            DependencyService.Register<Share, IShare>();
            DependencyService.Register<Voice, IVoice>();
            DependencyService.Register<Valmedex.Core.Views.OS.Clipboard, IClipboard>();
            MainPage = new NavigationPage(new MainPage());


            // Must run after MainPage is assigned, so Navigation is the NavigationPage's stack.
            navigationService.Navigation = Application.Current.MainPage.Navigation;
        }

        protected override void OnStart() {
            AppCenter.Start("android={android-app-secret};" +
                    "ios={ios-app-secret}",
                  typeof(Analytics), typeof(Crashes));
        }


        protected override void OnSleep() { }

        protected override void OnResume()
        {
            // Rebinds on resume so the service follows the current MainPage's stack.
            navigationService.Navigation = Application.Current.MainPage.Navigation;
        }
    }
}
