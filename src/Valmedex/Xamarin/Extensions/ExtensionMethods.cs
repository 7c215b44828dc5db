/*
 * Formats a colour as #AARRGGBB, alpha first. Each 0–1 channel is scaled to 0–255 and truncated,
 * so 0.5 gives 127, written as 7F.
 */
using Xamarin.Forms;

namespace Valmedex.Xamarin.Extensions
{
    public static class ExtensionMethods
    {
        public static string GetHexString(this Color color)
        {
            int r = (int)(color.R * 255);
            int g = (int)(color.G * 255);
            int b = (int)(color.B * 255);
            int a = (int)(color.A * 255);
            return string.Format("#{0:X2}{1:X2}{2:X2}{3:X2}", a, r, g, b);
        }
    }
}
