// Stand-in for the daily-readings web service (liturgia_semana_json2.php) that LecturaService calls:
// a small HTTP server on 127.0.0.1 that answers the week's readings, from the day of the request on,
// as a JSON list whose fields are Lectura's. Each day takes the reading of the data file for its day
// of the week (the first entry is Sunday's), with its date as Fecha (yyyy-MM-dd) and Id (yyyyMMdd).
// Usage: Lecturas [port] [data file]; the port defaults to 5080, the file to lecturas.json.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace Lecturas
{
    public class ServidorDeLecturas : IDisposable
    {
        readonly HttpListener oyente = new HttpListener();
        readonly string archivo;

        public ServidorDeLecturas(int puerto, string archivo)
        {
            this.archivo = archivo;
            oyente.Prefixes.Add($"http://127.0.0.1:{puerto}/");
            oyente.Start();
            Task.Run(Atender);
        }

        public string Direccion => oyente.Prefixes.Single();

        /// <summary>Seven days of readings from the given day on.</summary>
        string Semana(DateTime desde)
        {
            var lecturas = JArray.Parse(File.ReadAllText(archivo));
            var semana = new JArray();
            for (int i = 0; i < 7; i++)
            {
                var dia = desde.Date.AddDays(i);
                var lectura = (JObject)lecturas[(int)dia.DayOfWeek % lecturas.Count].DeepClone();
                lectura["Id"] = dia.ToString("yyyyMMdd");
                lectura["Fecha"] = dia.ToString("yyyy-MM-dd");
                semana.Add(lectura);
            }
            return semana.ToString();
        }

        async Task Atender()
        {
            while (oyente.IsListening)
            {
                HttpListenerContext contexto;
                try { contexto = await oyente.GetContextAsync(); }
                catch (Exception) when (!oyente.IsListening) { return; }
                var respuesta = contexto.Response;
                byte[] cuerpo;
                if (contexto.Request.Url.AbsolutePath.EndsWith("/liturgia_semana_json2.php"))
                {
                    cuerpo = Encoding.UTF8.GetBytes(Semana(DateTime.Today));
                    respuesta.ContentType = "application/json; charset=utf-8";
                }
                else
                {
                    respuesta.StatusCode = 404;
                    cuerpo = Array.Empty<byte>();
                }
                Console.WriteLine($"{DateTime.Now:HH:mm:ss} GET {contexto.Request.Url.AbsolutePath} {respuesta.StatusCode}");
                await respuesta.OutputStream.WriteAsync(cuerpo);
                respuesta.Close();
            }
        }

        public void Dispose() => oyente.Close();

        static void Main(string[] args)
        {
            var puerto = args.Length > 0 ? int.Parse(args[0]) : 5080;
            var archivo = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "lecturas.json");
            using var servidor = new ServidorDeLecturas(puerto, archivo);
            Console.WriteLine($"Servicio de lecturas en {servidor.Direccion}");
            Task.Delay(-1).Wait();
        }
    }
}
