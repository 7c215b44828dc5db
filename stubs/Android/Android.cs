// Stand-in for the Android API (Mono.Android): only the members that the app's Android head calls.
// It holds the window state that the text host prints, and writes the toasts it is asked for.
using System;
using System.IO;

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.Property)]
    public class GeneratedEnumAttribute : Attribute { }

    public static class ResourceIdManager
    {
        public static void UpdateIdValues() { }
    }
}

namespace Android.OS
{
    public class Bundle { }

    public enum BuildVersionCodes { Lollipop = 21, Q = 29 }

    public static class Build
    {
        public static class VERSION
        {
            /// <summary>
            /// The level is fixed at Q (29) here, while Android reports the API level of the device
            /// it runs on.
            /// </summary>
            public static BuildVersionCodes SdkInt => BuildVersionCodes.Q;
        }
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges { Orientation = 0x80, ScreenSize = 0x400 }

    public enum ScreenOrientation { Portrait = 1 }

    public enum Permission { Denied = -1, Granted = 0 }
}

namespace Android.Content.Res
{
    /// <summary>The APK's assets: the Assets folder copied beside the app.</summary>
    public class AssetManager
    {
        public Stream Open(string fileName) =>
            File.OpenRead(Path.Combine(AppContext.BaseDirectory, "Assets", fileName));
    }
}

namespace Android.Content
{
    public class Context
    {
        public Res.AssetManager Assets { get; } = new Res.AssetManager();
    }
}

namespace Android.Graphics
{
    public struct Color
    {
        public Color(int argb) { ToArgb = argb; }

        public int ToArgb { get; }

        /// <summary>Takes #RRGGBB or #AARRGGBB, as Android does; anything else throws.</summary>
        public static Color ParseColor(string colorString)
        {
            // Colour names such as "red" are rejected here, while Android's parseColor also
            // accepts a short list of them.
            if (colorString == null || colorString[0] != '#' || (colorString.Length != 7 && colorString.Length != 9))
                throw new ArgumentException("Unknown color");
            var valor = Convert.ToUInt32(colorString.Substring(1), 16);
            if (colorString.Length == 7)
                valor |= 0xFF000000;
            return new Color(unchecked((int)valor));
        }

        public override string ToString() => $"#{ToArgb:X8}";
    }
}

namespace Android.Views
{
    [Flags]
    public enum SystemUiFlags { HideNavigation = 2, ImmersiveSticky = 4096 }

    [Flags]
    public enum StatusBarVisibility { Visible = 0 }

    public class View
    {
        public StatusBarVisibility SystemUiVisibility { get; set; }
    }

    public class Window
    {
        public View DecorView { get; } = new View();

        public Graphics.Color? StatusBarColor { get; private set; }

        public Graphics.Color? NavigationBarColor { get; private set; }

        public void SetStatusBarColor(Graphics.Color color) => StatusBarColor = color;

        public void SetNavigationBarColor(Graphics.Color color) => NavigationBarColor = color;
    }
}

namespace Android.Widget
{
    public enum ToastLength { Short = 0 }

    public class Toast
    {
        private string texto;

        /// <summary>
        /// The context and the duration are ignored, and Show writes the text to standard output
        /// instead of drawing a toast.
        /// </summary>
        public static Toast MakeText(Content.Context context, string text, ToastLength duration) =>
            new Toast { texto = text };

        public void Show() => Console.WriteLine($"» aviso: {texto}");
    }
}

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public Content.PM.ConfigChanges ConfigurationChanges { get; set; }
        public Content.PM.ScreenOrientation ScreenOrientation { get; set; }
        public bool AlwaysRetainTaskState { get; set; }
    }

    public class Application : Content.Context
    {
        public static Content.Context Context { get; } = new Application();
    }

    public class Activity : Content.Context
    {
        public Views.Window Window { get; } = new Views.Window();

        public int Theme { get; private set; }

        public void SetTheme(int resId) => Theme = resId;

        public bool IsFinishing { get; private set; }

        /// <summary>
        /// Only the flag is set here: no onPause, onStop or onDestroy follows, as it would on
        /// Android.
        /// </summary>
        public void Finish() => IsFinishing = true;

        protected virtual void OnCreate(OS.Bundle savedInstanceState) { }

        protected virtual void OnStart() { }

        protected virtual void OnResume() { }

        public virtual void OnBackPressed() => Finish();

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [Runtime.GeneratedEnum] Content.PM.Permission[] grantResults) { }

        /// <summary>What the system does to start the activity: onCreate, onStart, onResume.</summary>
        internal void Lanzar()
        {
            OnCreate(null);
            OnStart();
            OnResume();
        }
    }
}
