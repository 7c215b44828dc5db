/*
 * Implements the app's sharing interface on Xamarin.Essentials. It shares text or a link through
 * the system share sheet, opens a link in the system-preferred browser, and starts an email that
 * carries an error report.
 */
using Xamarin.Essentials;

using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System;

namespace Valmedex.Core.Views.OS
{
    public class Share : Valmedex.Core.OS.IShare
    {
        public async Task ShareText(string text, string title)
        {
            await global::Xamarin.Essentials.Share.RequestAsync(new ShareTextRequest { Text = text, Title = title });
        }

        public async Task ShareUri(string uri, string title)
        {
            await global::Xamarin.Essentials.Share.RequestAsync(new ShareTextRequest { Uri = uri, Title = title });
        }

        public async Task OpenUri(string uri)
        {
            await global::Xamarin.Essentials.Browser.OpenAsync(uri, BrowserLaunchMode.SystemPreferred);
        }

        /// <summary>
        /// Addresses the mail to one fixed recipient with a fixed subject; the body is the report
        /// with a label in front.
        /// </summary>
        public Task EnviarLog(string reporte)
        {
            List<string> ListaDeCorreos = new List<string>();
            ListaDeCorreos.Add("reportes@correo.example");

            StringBuilder mensaje = new StringBuilder();
            mensaje.Append("Repore Mi Biblia: " + reporte);
            string stringMsg = mensaje.ToString();

            try
            {
                var message = new EmailMessage
                {
                    Subject = "Reporte de Exception",
                    Body = stringMsg,
                    To = ListaDeCorreos                    
                };
                // The compose task is not awaited, so the method returns a completed task at once.
                // Only exceptions thrown while starting the call reach the handlers below, which
                // catch and ignore them.
                _ = global::Xamarin.Essentials.Email.ComposeAsync(message);
            }
            catch (FeatureNotSupportedException)
            {
                
            }
            catch (Exception)
            {
               
            }

            return Task.CompletedTask;
        }
    }
}
