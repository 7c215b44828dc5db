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
        /// <summary>Hands the text to the speech engine; stopping it through the token is reported.</summary>
        public static Task SpeakAsync(string text, CancellationToken cancelToken = default)
        {
            Console.WriteLine($"» voz: {text}");
            cancelToken.Register(() => Console.WriteLine("» voz: detenida"));
            return Task.CompletedTask;
        }
    }
}
