using Newtonsoft.Json;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace Valmedex.Core.Services
{
    /// <summary>
    /// Client of a JSON web API: each call goes to the base address, then the route, then the
    /// relative path.
    /// </summary>
    public class WebApiClient
    {
        private readonly HttpClient client = new HttpClient();
        private readonly string direccion;

        public WebApiClient(string direccionBase, string ruta)
        {
            direccion = direccionBase.TrimEnd('/') + ruta;
        }

        /// <summary>
        /// Returns the status and the answer read as T; an answer that is not a success gives
        /// T's default.
        /// </summary>
        protected async Task<(HttpStatusCode status, T response)> CallGetAsync<T>(string rutaRelativa)
        {
            using (var respuesta = await client.GetAsync(direccion + rutaRelativa))
            {
                if (!respuesta.IsSuccessStatusCode)
                    return (respuesta.StatusCode, default(T));
                var json = await respuesta.Content.ReadAsStringAsync();
                return (respuesta.StatusCode, JsonConvert.DeserializeObject<T>(json));
            }
        }
    }
}
