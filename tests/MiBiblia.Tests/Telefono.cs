using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using Lecturas;
using Newtonsoft.Json.Linq;

namespace MiBiblia.Tests
{
    /// <summary>
    /// A phone with the app installed: each Usar starts the app on the Android host stand-in with
    /// the commands given, in the same app data folder, beside a readings service stand-in.
    /// </summary>
    public sealed class Telefono : IDisposable
    {
        static readonly string aplicacion = typeof(Telefono).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>()
            .Single(a => a.Key == "Aplicacion").Value;

        readonly string casa = Directory.CreateTempSubdirectory("mibiblia-").FullName;
        ServidorDeLecturas servicio;
        // The service's port, bound without listening until the service starts, so that no other
        // test takes it and, without the service, the app's request is refused.
        readonly Socket reserva = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        readonly int puerto;

        public Telefono()
        {
            reserva.Bind(new IPEndPoint(IPAddress.Loopback, 0));
            puerto = ((IPEndPoint)reserva.LocalEndPoint).Port;
        }

        /// <summary>A day's readings for every day of the week; a field set to null is left out.</summary>
        public static JObject Lectura(params (string campo, string valor)[] cambios)
        {
            var lectura = new JObject
            {
                ["P_lectura_titulo"] = "Primera lectura",
                ["P_lectura_cita"] = "Génesis 1, 1-4",
                ["P_lectura"] = "Texto de la primera lectura.",
                ["Salmo_cita"] = "Salmo 2, 1-4",
                ["Salmo_r"] = "R. Respuesta del salmo.",
                ["Salmo_u"] = "Resumen del salmo.",
                ["Salmo"] = "Texto del salmo.",
                ["S_lectura_titulo"] = "Segunda lectura",
                ["S_lectura_cita"] = "Romanos 1, 1-3",
                ["S_lectura"] = "Texto de la segunda lectura.",
                ["Evangelio_titulo"] = "Evangelio",
                ["Evangelio_cita"] = "Juan 1, 1-4",
                ["Evangelio"] = "Texto del evangelio.",
                ["Reflexion"] = "Texto de la reflexión.",
                ["Meditatio"] = "Texto de la meditatio.",
                ["Oratio"] = "Texto de la oratio.",
                ["Actio"] = "Texto de la actio.",
            };
            foreach (var (campo, valor) in cambios)
            {
                if (valor == null)
                    lectura.Remove(campo);
                else
                    lectura[campo] = valor;
            }
            return lectura;
        }

        /// <summary>Starts the readings service with this reading for every day.</summary>
        public Telefono ConServicio(JObject lectura = null)
        {
            var archivo = Path.Combine(casa, "lecturas.json");
            File.WriteAllText(archivo, new JArray(lectura ?? Lectura()).ToString());
            reserva.Close();
            servicio = new ServidorDeLecturas(puerto, archivo);
            return this;
        }

        public void ApagarServicio()
        {
            servicio?.Dispose();
            servicio = null;
        }

        /// <summary>Starts the app, gives it the commands, then quit, and returns what it printed.</summary>
        public Salida Usar(params string[] ordenes)
        {
            var inicio = new ProcessStartInfo("dotnet", $"\"{aplicacion}\"")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                WorkingDirectory = casa,
            };
            inicio.Environment["HOME"] = casa;
            inicio.Environment["MIBIBLIA_LECTURAS_URL"] = $"http://127.0.0.1:{puerto}/webservice/";
            using var proceso = Process.Start(inicio);
            var error = proceso.StandardError.ReadToEndAsync();
            foreach (var orden in ordenes.Append("quit"))
                proceso.StandardInput.WriteLine(orden);
            proceso.StandardInput.Close();
            var texto = proceso.StandardOutput.ReadToEndAsync();
            if (!proceso.WaitForExit(60000))
                proceso.Kill(true);
            proceso.WaitForExit();
            return new Salida(texto.Result, proceso.ExitCode, error.Result);
        }

        public void Dispose()
        {
            ApagarServicio();
            reserva.Dispose();
            Directory.Delete(casa, true);
        }
    }

    /// <summary>What the app printed, and its screens: the first, then one after each command.</summary>
    public class Salida
    {
        public Salida(string texto, int codigo, string error)
        {
            Texto = texto;
            Codigo = codigo;
            Error = error;
            var pantallas = new List<List<string>>();
            List<string> pantalla = null;
            foreach (var linea in texto.Split('\n').Select(l => l.TrimEnd('\r')))
            {
                if (linea.StartsWith("──── "))
                    pantallas.Add(pantalla = new List<string>());
                else if (linea.StartsWith("> "))
                    pantalla = null;
                pantalla?.Add(linea);
            }
            Pantallas = pantallas.Select(p => string.Join("\n", p).TrimEnd()).ToList();
        }

        public string Texto { get; }
        public int Codigo { get; }
        public string Error { get; }
        public List<string> Pantallas { get; }
        public string Ultima => Pantallas.Last();

        public override string ToString() => Texto + Error;
    }
}
