/*
 * Implements the app's clipboard interface by passing text to the Xamarin.Essentials clipboard.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace Valmedex.Core.Views.OS
{
    public class Clipboard : Valmedex.Core.OS.IClipboard
    {
        public async Task CopyText(string text)
        {
            await global::Xamarin.Essentials.Clipboard.SetTextAsync(text);
        }
    }
}
