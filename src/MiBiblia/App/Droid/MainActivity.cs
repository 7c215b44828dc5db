/*
 * Starts the Android app as a portrait-only Xamarin.Forms activity that replaces the splash theme
 * once created. It registers the platform database and OS services, initializes Xamarin.Essentials
 * and Forms, then loads the shared App. It also installs a process-wide handler that reports
 * unhandled exceptions to App Center and sends a timestamped log through IShare.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using MiBiblia.App.Droid.OS;
using MiBiblia.Core.OS;
using Valmedex.Core.OS;
using System;
using Xamarin.Essentials;

namespace MiBiblia.App.Droid
{
    [Activity(Label = "Mi Biblia", Icon = "@mipmap/icon", Theme = "@style/Theme.Splash", MainLauncher = true, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation, ScreenOrientation = ScreenOrientation.Portrait, AlwaysRetainTaskState = true)]
    public class MainActivity : Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            // Forwards permission results so Xamarin.Essentials permission requests can complete.
            Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);

            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        protected override void OnCreate(Bundle bundle)
        {
            // Tab and toolbar layouts are assigned before base.OnCreate runs.
            Xamarin.Forms.Platform.Android.FormsAppCompatActivity.TabLayoutResource = Resource.Layout.Tabbar;
            Xamarin.Forms.Platform.Android.FormsAppCompatActivity.ToolbarResource = Resource.Layout.Toolbar;

            base.OnCreate(bundle);

            //Actualizar Theme de la aplicación despues de cargar asegurandose que es AppCompat
            SetTheme(Resource.Style.MainTheme);

            // These registrations come before LoadApplication, so App can resolve IBD and IOS
            // while it starts.
            DependencyService.Register<global::MiBiblia.App.Droid.OS.BD, IBD>();
            DependencyService.Register<global::MiBiblia.App.Droid.OS.OS, IOS>();
            MiBiblia.App.Droid.OS.OS.Activity = this;

            Platform.Init(this, bundle);
            Xamarin.Forms.Forms.Init(this, bundle);
            LoadApplication(new App());

            // The handler is attached only after LoadApplication, so it does not cover exceptions
            // thrown earlier in OnCreate.
            AppDomain.CurrentDomain.UnhandledException += (s, e) =>
            {
                var exception = e.ExceptionObject as Exception;
                Microsoft.AppCenter.Crashes.Crashes.TrackError(exception);
                var mensaje = string.Empty;
                // When there is an inner exception, only that inner exception is logged, prefixed
                // with the local time.
                if (exception.InnerException == null)
                {
                    mensaje = exception.ToString();
                }
                else mensaje = exception.InnerException.ToString();
                DependencyService.Get<IShare>().EnviarLog($"{DateTime.Now}-{mensaje}");
            };
        }
    }
}
