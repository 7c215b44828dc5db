/*
 * Loads the Old and New Testament book lists as ordered divisions, each holding its books.
 * CargarTestamento reads divisions for a testament code from the divisions database, ordered by
 * Secuencia. For each division it reads the Agrupaciones rows that link it to book abbreviations
 * and looks each abbreviation up in the separate Bible database.
 */
using GalaSoft.MvvmLight;
using MiBiblia.App.Core.Data;
using MiBiblia.App.Core.Model;
using MiBiblia.Core.Data;
using MiBiblia.Core.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MiBiblia.App.Core.BL
{
    public class ListadoDeLibros : ObservableObject
    {
        private List<Division> antigoTestamento;
        private List<Division> nuevoTestamento;
        public List<Division> AntiguoTestamento
        {
            get => antigoTestamento;
            set => Set(ref antigoTestamento, value);
        }

        public List<Division> NuevoTestamento
        {
            get => nuevoTestamento;
            set => Set(ref nuevoTestamento, value);
        }

        public async Task<List<Division>> CargarAntiguoTestamento()
        {
            // The property is set before returning, so bound views update and the caller gets the
            // same list.
            AntiguoTestamento = await CargarTestamento("A");
            return AntiguoTestamento;
        }
        public async Task<List<Division>> CargarNuevoTestamento()
        {
            NuevoTestamento = await CargarTestamento("N");
            return NuevoTestamento;
        }

        private async Task<List<Core.Model.Division>> CargarTestamento(string testamento)
        {
            var dtxDiv = new DivisionesDataContext();
            var divisiones = await dtxDiv.AsQueryableAsync<Core.Model.Division>()
                        .Where(d => d.IdTestamento == testamento)
                        .OrderBy(d => d.Secuencia)
                        .ToListAsync();
            var dtxBiblia = new BibliaDataContext();

            foreach (var div in divisiones)
            {
                // Queries run one after another: one for the division's groupings, then one per
                // book abbreviation.
                var agrupaciones = await dtxDiv.AsQueryableAsync<Core.Model.Agrupacion>()
                    .Where(a => a.IdDivision == div.Id)
                    .ToListAsync();
                var libros = new List<Libro>();
                foreach(var a in agrupaciones)
                {
                    var libro = await dtxBiblia.AsQueryableAsync<Libro>()
                        .Where(l => l.Abreviatura == a.Abreviatura)
                        .FirstOrDefaultAsync();
                    // Abbreviations with no matching book in the Bible database are skipped.
                    if(libro != null)
                        libros.Add(libro);
                }
                
                // Books are ordered by their own Secuencia, not by grouping row order; Libros is
                // an ignored column, so this list lives only in memory.
                div.Libros.AddRange(libros.OrderBy(l => l.Secuencia));
            }
            return divisiones;
        }
    }
}
