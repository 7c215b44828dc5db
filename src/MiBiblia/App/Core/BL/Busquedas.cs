using MiBiblia.Core.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MiBiblia.Core.Model;
using MiBiblia.Core.OS;

namespace MiBiblia.App.Core.BL
{
    public class Búsquedas
    {
        /// <summary>
        /// Shortens a typed reference to at most 10 characters plus "..." for display; null or
        /// empty comes back unchanged.
        /// </summary>
        public string BuscarAbreviatura(string cadena)
        {
            if (string.IsNullOrEmpty(cadena))
                return cadena;
            var libro = string.Empty;
            var capitulo = string.Empty;
            var versiculo = string.Empty;
            var abreviatura = string.Empty;
            var charactersOfCadena = cadena.ToCharArray();
            // The first digit splits the book name from the chapter; FirstOrDefault gives '\0'
            // when there is none.
            var letter2Find = charactersOfCadena.FirstOrDefault(c => char.IsDigit(c));
            var isFinded = char.IsDigit(letter2Find);
            if (isFinded)
            {
                // Example: "Juan 3:16" splits on '3', so libro is "Juan" and capitulo "3:16".
                var strings = cadena.Split(letter2Find);
                libro = strings.First().TrimEnd();
                var dtx = new BibliaDataContext();
                abreviatura = dtx.AsQueryable<Libro>()
                    .Where(l => l.Nombre.StartsWith(libro))
                    .Select(l => l.Abreviatura)
                    .FirstOrDefault();
                // Always true here, because the digit was found in cadena.
                if (cadena.IndexOf(letter2Find) >= 0)
                {
                    capitulo = cadena.Substring(cadena.IndexOf(letter2Find));
                }
            }

            string result;
            try
            {
                var l = libro;
                // Without a stored abbreviation, up to the first three letters of the name are
                // used.
                if (libro.Length > 3)
                    l = libro.Substring(0, 3);
                result = string.IsNullOrEmpty(abreviatura)
                    ? $"{l} {capitulo}"
                    : $"{abreviatura} {capitulo}";
            }
            catch 
            {
                result = cadena;
            }
            // Example: "Gén 12:1-20" is 11 characters and becomes "Gén 12:1-2...".
            if (result.Length > 10)
                return result.Substring(0, 10) + "...";
            return result;
        }
        public async Task<List<Libro>> BuscarLibros(string filtro)
        {
            var dtx = new BibliaDataContext();
            var result = await dtx.AsQueryableAsync<Libro>()
                .Where(l => l.Nombre.ToLower().Contains(filtro.ToLower()))
                .ToListAsync();
            return result;
        }
        public async Task<List<Versiculo>> BuscarVersiculos(string filtro, Action<string> status, Action<List<Versiculo>> resultadosParciales)
        {
            var dtx = new BibliaDataContext();
            var res = new List<Versiculo>();
            // LIKE with the filter between wildcards; the filter is passed as a parameter, not
            // spliced into the SQL.
            var versiculos = await dtx.QueryAsync<Versiculo>("Select * from Versiculos where Texto like ?", "%" + filtro + "%");
            // All matches arrive in one batch before the method returns.
            resultadosParciales?.Invoke(versiculos);
            res.AddRange(versiculos);
            return res;
        }
    }
}
