using MiBiblia.App.Core.Data;
using MiBiblia.App.Core.LecturaDiaria.Model;
using System;
using System.Threading.Tasks;
using TormeZo.Core.Services;

namespace MiBiblia.App.Core.BL
{
    /// <summary>
    /// Today's readings: from the local readings database, else from the readings service, stored
    /// there for next time.
    /// </summary>
    public class LecturasBL
    {
        public async Task<Lectura> ObtenerDeHoy()
        {
            // The view models start this in their constructors, before their pages subscribe to
            // them; yielding first keeps a quick database answer from arriving before that.
            await Task.Yield();
            var dtx = new LecturasDataContext();
            var hoy = DateTime.Today.ToString("yyyy-MM-dd");
            var lectura = await dtx.AsQueryableAsync<Lectura>()
                .Where(l => l.Fecha == hoy)
                .FirstOrDefaultAsync();
            if (lectura == null)
            {
                lectura = (await new LecturaService().ObtenerLecturasDeHoy()).response;
                await dtx.InsertOrReplaceAsync(lectura);
            }
            return lectura;
        }
    }
}
