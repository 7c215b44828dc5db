using MiBiblia.App.Core.LecturaDiaria.Model;
using Valmedex.Core.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;

namespace TormeZo.Core.Services
{
    /// <summary>
    /// Client for the daily-readings web service; all requests are relative to this base address,
    /// which the MIBIBLIA_LECTURAS_URL environment variable replaces when it is set.
    /// </summary>
    public class LecturaService : WebApiClient
    {
        public LecturaService() : base(Environment.GetEnvironmentVariable("MIBIBLIA_LECTURAS_URL") ?? "https://www.lecturas.example/webservice/", "/")
        {
        }

        /// <summary>
        /// Returns only the first reading the service lists, or null when the list is empty.
        /// </summary>
        public async Task<(HttpStatusCode status, Lectura response)> ObtenerLecturasDeHoy()
        {
            var response = await CallGetAsync<List<Lectura>>("liturgia_semana_json2.php");
            return (response.status, response.response.FirstOrDefault());
        }
    }
}
