/*
 * Contract for platform UI tweaks: system bar colours, navigation bar visibility and short toast
 * messages.
 */
namespace Valmedex.Core.OS
{
    public interface IOS
    {
        void SetStatusBarColor(string color);
        void HideNavigation(bool show);
        void ShowToast(string text);
    }
}
