/*
 * Builds short passage labels and runs book and verse searches against the Bible database.
 * BuscarAbreviatura splits typed text into a book part and a chapter part, replaces the book part
 * with its stored abbreviation and caps the label length. The search methods each open their own
 * BibliaDataContext, so nothing is kept between calls.
 */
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
        public string BuscarAbreviatura(string cadena)
        {
            // Null or empty input is returned unchanged, with no database access.
            if (string.IsNullOrEmpty(cadena))
                return cadena;
            var libro = string.Empty;
            var capitulo = string.Empty;
            var abreviatura = string.Empty;
            var charactersOfCadena = cadena.ToCharArray();
            // The first digit after the first character splits the book name from the chapter, so
            // a numbered book such as "1 Corintios" keeps its number; FindIndex gives -1 when
            // there is none, and then the whole text is the book.
            var letter2Find = Array.FindIndex(charactersOfCadena, 1, c => char.IsDigit(c));
            var isFinded = letter2Find > 0;
            // Example: "Juan 3:16" splits at '3', so libro is "Juan" and capitulo "3:16".
            libro = (isFinded ? cadena.Substring(0, letter2Find) : cadena).TrimEnd();
            var dtx = new BibliaDataContext();
            // Takes the first book whose name starts with the book part; with no OrderBy, which
            // match wins follows the database order.
            abreviatura = dtx.AsQueryable<Libro>()
                .Where(l => l.Nombre.StartsWith(libro))
                .Select(l => l.Abreviatura)
                .FirstOrDefault();
            if (isFinded)
            {
                capitulo = cadena.Substring(letter2Find);
            }

            string result;
            try
            {
                var l = libro;
                // Without an abbreviation the label keeps up to three letters, so "Juan 3:16"
                // gives "Jua 3:16".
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
            // Longer labels are cut: "Lam 3:22-23" (11 characters) becomes "Lam 3:22-2...".
            if (result.Length > 10)
                return result.Substring(0, 10) + "...";
            return result;
        }
        public async Task<List<Libro>> BuscarLibros(string filtro)
        {
            var dtx = new BibliaDataContext();
            return await dtx.AsQueryableAsync<Libro>()
                .Where(l => l.Nombre.ToLower().Contains(filtro.ToLower()))
                .ToListAsync();
        }
        public async Task<List<Versiculo>> BuscarVersiculos(string filtro, Action<string> status, Action<List<Versiculo>> resultadosParciales)
        {
            var dtx = new BibliaDataContext();
            var res = new List<Versiculo>();
            // Wrapping the bound filter in % makes LIKE match it anywhere in the verse text.
            var versiculos = await dtx.QueryAsync<Versiculo>("Select * from Versiculos where Texto like ?", "%" + filtro + "%");
            // The full result goes to the callback once and is also returned.
            resultadosParciales?.Invoke(versiculos);
            res.AddRange(versiculos);
            return res;
        }
    }
}
