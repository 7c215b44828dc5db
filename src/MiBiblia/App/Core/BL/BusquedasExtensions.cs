/*
 * Extension methods that load the chapters of a book and the verses of a chapter, each in a
 * synchronous and an asynchronous form. Chapters match when AbreviaturaLibro equals the book's
 * Abreviatura, and verses match when AbreviaturaCapitulo equals the chapter's Abreviatura; no
 * ordering is applied. Overloads without a context build a new BibliaDataContext per call, while
 * passing one lets a caller reuse a single context across several lookups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MiBiblia.Core.Data;
using MiBiblia.Core.Model;

namespace MiBiblia.App.Core.BL
{
    public static class BúsquedasExtensions
    {
        /// <summary>
        /// An abbreviation with no rows yields an empty list.
        /// </summary>
        public static List<Capitulo> Capitulos(this Libro libro, BibliaDataContext dtx)
            => dtx.AsQueryable<Capitulo>()
                .Where(c => c.AbreviaturaLibro == libro.Abreviatura)
                .ToList();
        public static List<Capitulo> Capitulos(this Libro libro)
            => libro.Capitulos(new BibliaDataContext());
        public static async Task<List<Capitulo>> CapitulosAsync(this Libro libro, BibliaDataContext dtx)
            => await dtx.AsQueryableAsync<Capitulo>()
                .Where(c => c.AbreviaturaLibro == libro.Abreviatura)
                .ToListAsync();
        public static async Task<List<Capitulo>> CapitulosAsync(this Libro libro)
            => await libro.CapitulosAsync(new BibliaDataContext());
        public static List<Versiculo> Versiculos(this Capitulo capitulo, BibliaDataContext dtx)
            => dtx.AsQueryable<Versiculo>()
                .Where(v => v.AbreviaturaCapitulo == capitulo.Abreviatura)
                .ToList();
        public static List<Versiculo> Versiculos(this Capitulo capitulo)
            => capitulo.Versiculos(new BibliaDataContext());
        public static async Task<List<Versiculo>> VersiculosAsync(this Capitulo capitulo, BibliaDataContext dtx)
            => await dtx.AsQueryableAsync<Versiculo>()
                .Where(v => v.AbreviaturaCapitulo == capitulo.Abreviatura)
                .ToListAsync();
        public static async Task<List<Versiculo>> VersiculosAsync(this Capitulo capitulo)
            => await capitulo.VersiculosAsync(new BibliaDataContext());

    }
}
