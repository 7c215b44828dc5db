/*
 * Android implementation of the status bar colour, navigation bar visibility and toast operations;
 * the first two act on the Activity held in a static property.
 */
using Android.OS;
using Android.App;
using Valmedex.Core.OS;
using MiBiblia.Core.OS;

namespace MiBiblia.App.Droid.OS
{
    public class OS : IOS
    {
        /// <summary>
        /// Must be set before SetStatusBarColor or HideNavigation runs; ShowToast uses the
        /// application context and does not need it.
        /// </summary>
        internal static Activity Activity { get; set; }

        public void SetStatusBarColor(string color)
        {
            // Below Lollipop (API 21) this does nothing; ParseColor throws on a string it cannot
            // read as a colour, and the same colour goes to both bars.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
            {
                Activity.Window.SetStatusBarColor(Android.Graphics.Color.ParseColor(color));
                Activity.Window.SetNavigationBarColor(Android.Graphics.Color.ParseColor(color));
            }
        }

        public void HideNavigation(bool show)
        {
            // Immersive mode: the navigation bar stays hidden until the user swipes from the edge.
            Activity.Window.DecorView.SystemUiVisibility = show
                ? (Android.Views.StatusBarVisibility)(Android.Views.SystemUiFlags.HideNavigation | Android.Views.SystemUiFlags.ImmersiveSticky)
                : Android.Views.StatusBarVisibility.Visible;
        }

        public void ShowToast(string text)
        {
            Android.Widget.Toast.MakeText(Android.App.Application.Context, text, Android.Widget.ToastLength.Short).Show();
        }
    }
}
