// Stand-in for Xamarin.Forms' Android platform (Xamarin.Forms.Platform.Android): Forms.Init gives
// Xamarin.Forms what a platform gives it, and FormsAppCompatActivity hosts the Application. There is
// no native view: sizes come from the font sizes below, and the text host (Anfitrion) shows the pages.
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static void Init(global::Android.Content.Context activity, global::Android.OS.Bundle bundle)
        {
            var hilo = SynchronizationContext.Current as global::Android.Host.HiloPrincipal
                ?? throw new InvalidOperationException("Forms.Init must run on the main thread.");
            Device.PlatformServices = new Platform.Android.ServiciosDePlataforma(hilo);
            Device.Info = new Platform.Android.InformacionDeDispositivo();
            DependencyService.Register<ISystemResourcesProvider, Platform.Android.RecursosDelSistema>();
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : global::Android.App.Activity
    {
        public static int TabLayoutResource { get; set; }

        public static int ToolbarResource { get; set; }

        internal Application Aplicacion { get; private set; }

        protected void LoadApplication(Application application)
        {
            // Only keeps the application: no platform or renderers are made for its main page,
            // unlike Xamarin.Forms, which shows that page in the activity.
            Aplicacion = application ?? throw new ArgumentNullException(nameof(application));
        }

        protected override void OnStart() => Aplicacion?.SendStart();
    }

    class InformacionDeDispositivo : DeviceInfo
    {
        public override Size PixelScreenSize => ScaledScreenSize;
        public override Size ScaledScreenSize => new Size(global::Android.Host.Anfitrion.Ancho, global::Android.Host.Anfitrion.Alto);
        public override double ScalingFactor => 1;
    }

    public class RecursosDelSistema : ISystemResourcesProvider
    {
        /// <summary>
        /// An empty dictionary here, while the Android platform fills it with the device styles
        /// such as TitleStyle and BodyStyle.
        /// </summary>
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    class Reloj : Ticker
    {
        Timer timer;
        protected override void EnableTimer() =>
            timer = new Timer(_ => Device.BeginInvokeOnMainThread(() => SendSignals()), null, 16, 16);
        protected override void DisableTimer() => timer?.Dispose();
    }

    class ServiciosDePlataforma : IPlatformServices
    {
        readonly global::Android.Host.HiloPrincipal hilo;

        public ServiciosDePlataforma(global::Android.Host.HiloPrincipal hilo) => this.hilo = hilo;

        public bool IsInvokeRequired => !hilo.EsActual;

        /// <summary>
        /// Always Light here, while Android follows the system's dark theme setting.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public string RuntimePlatform => Device.Android;

        public void BeginInvokeOnMainThread(Action action) => hilo.Post(_ => action(), null);

        public Ticker CreateTicker() => new Reloj();

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input) =>
            string.Concat(MD5.HashData(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));

        /// <summary>
        /// Every name gives Color.Default here, while Android looks the name up among its system
        /// colours.
        /// </summary>
        public Color GetNamedColor(string name) => Color.Default;

        /// <summary>Android's text sizes in scaled pixels.</summary>
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
        {
            NamedSize.Micro => 10,
            NamedSize.Small => 14,
            NamedSize.Medium => 17,
            NamedSize.Large => 22,
            NamedSize.Body => 16,
            NamedSize.Header => 96,
            NamedSize.Title => 24,
            NamedSize.Subtitle => 16,
            NamedSize.Caption => 12,
            _ => 14,
        };

        public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) =>
            await new HttpClient().GetStreamAsync(uri, cancellationToken);

        /// <summary>
        /// Throws here, while Xamarin.Forms on Android returns the app's isolated storage.
        /// </summary>
        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();

        public void OpenUriAction(Uri uri) => Console.WriteLine($"» navegador: {uri}");

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => BeginInvokeOnMainThread(() =>
            {
                if (!callback())
                    timer.Dispose();
            }), null, interval, interval);
        }

        public void QuitApplication() => global::Android.Host.Anfitrion.Actividad?.Finish();

        /// <summary>
        /// What a native view would measure: text at half its font size a character and 1.2 times
        /// it a line, wrapped to the width it is given; images and other native views a 24 pixel
        /// square; entries and web views as wide as they may be.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            double ancho = double.IsInfinity(widthConstraint) ? global::Android.Host.Anfitrion.Ancho : widthConstraint;
            switch (view)
            {
                case Label label:
                    var texto = global::Android.Host.Anfitrion.TextoDe(label);
                    var tamaño = label.FontSize > 0 ? label.FontSize : 14;
                    var anchoTexto = texto.Length * tamaño / 2;
                    var lineas = label.LineBreakMode == LineBreakMode.WordWrap || label.LineBreakMode == LineBreakMode.CharacterWrap
                        ? Math.Max(1, Math.Ceiling(anchoTexto / Math.Max(1, ancho)))
                        : 1;
                    if (label.MaxLines > 0)
                        lineas = Math.Min(lineas, label.MaxLines);
                    return new SizeRequest(new Size(Math.Min(anchoTexto, ancho), lineas * tamaño * 1.2));
                case Entry entry:
                    return new SizeRequest(new Size(ancho, entry.FontSize * 2.5));
                case WebView _:
                    return new SizeRequest(new Size(ancho, double.IsInfinity(heightConstraint) ? global::Android.Host.Anfitrion.Alto : heightConstraint));
                default:
                    return new SizeRequest(new Size(24, 24));
            }
        }
    }
}
