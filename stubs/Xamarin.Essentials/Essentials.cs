// Stand-in for Xamarin.Essentials (the served package has no device to talk to here): only the
// members the app calls. Each feature prints what it was asked, on a line that begins with "»",
// for the text host; the clipboard keeps its text.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Platform
    {
        public static void Init(Android.App.Activity activity, Android.OS.Bundle bundle) { }

        public static void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults) { }
    }

    public class FeatureNotSupportedException : NotSupportedException { }

    public static class Clipboard
    {
        static string texto;

        public static Task SetTextAsync(string text)
        {
            texto = text;
            Console.WriteLine($"» portapapeles: {text}");
            return Task.CompletedTask;
        }
    }

    public class ShareTextRequest
    {
        public string Text { get; set; }
        public string Uri { get; set; }
        public string Title { get; set; }
    }

    public static class Share
    {
        public static Task RequestAsync(ShareTextRequest request)
        {
            Console.WriteLine($"» compartir ({request.Title}): {request.Text}{request.Uri}");
            return Task.CompletedTask;
        }
    }

    public enum BrowserLaunchMode { SystemPreferred, External }

    public static class Browser
    {
        public static Task OpenAsync(string uri, BrowserLaunchMode launchMode)
        {
            Console.WriteLine($"» navegador: {uri}");
            return Task.CompletedTask;
        }
    }

    public class EmailMessage
    {
        public string Subject { get; set; }
        public string Body { get; set; }
        public List<string> To { get; set; }
    }

    public static class Email
    {
        public static Task ComposeAsync(EmailMessage message)
        {
            Console.WriteLine($"» correo para {string.Join(", ", message.To)}: {message.Subject}: {message.Body}");
            return Task.CompletedTask;
        }
    }

    public static class TextToSpeech
    {
        /// <summary>
        /// Speaks the text for as long as a voice takes to say it (60 ms a character), or until the
        /// token stops it; both ends are reported. The host shows the screen and takes commands
        /// meanwhile, so the wait is not counted as work of the app's.
        /// </summary>
        public static async Task SpeakAsync(string text, CancellationToken cancelToken = default)
        {
            Console.WriteLine($"» voz: {text}");
            var hilo = SynchronizationContext.Current;
            hilo?.OperationCompleted();
            try
            {
                await Task.Delay(text.Length * 60, cancelToken);
                Console.WriteLine("» voz: terminada");
            }
            catch (TaskCanceledException)
            {
                Console.WriteLine("» voz: detenida");
            }
            finally
            {
                hilo?.OperationStarted();
            }
        }
    }
}
