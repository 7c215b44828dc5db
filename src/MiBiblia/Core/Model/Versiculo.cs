/*
 * Maps one row of the Versiculos SQLite table, keyed by the verse abbreviation and linked to its
 * chapter through AbreviaturaCapitulo. It also finds the book that owns the verse by joining
 * Libros, Capitulos and Versiculos on their abbreviations, either synchronously or asynchronously.
 */
using MiBiblia.Core.Data;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SQLite;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace MiBiblia.Core.Model
{
    [Table("Versiculos")]
    public class Versiculo : INotifyPropertyChanged
    {
        [PrimaryKey, MaxLength(11)]
        public string Abreviatura { get; set; }
        [Indexed, MaxLength(8)]
        public string AbreviaturaCapitulo { get; set; }
        public int Numero { get; set; }
        [Indexed]
        public string Texto { get; set; }
        bool seleccionado = false;
        /// <summary>
        /// Marked Ignore, so this flag is never stored; it is the only property that raises
        /// PropertyChanged.
        /// </summary>
        [Ignore]
        public bool Seleccionado
        {
            get { return seleccionado; }
            set { Set(ref seleccionado, value); }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Assigns and notifies every time, even when the value is unchanged; CallerMemberName
        /// supplies the calling property's name.
        /// </summary>
        private void Set<T>(ref T field, T newValue = default(T), [CallerMemberName] string propertyName = null)
        {
            field = newValue;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Each parameterless overload creates a new BibliaDataContext per call.
        /// </summary>
        public Libro Libro()
        {
            return Libro(new BibliaDataContext());
        }
        public Libro Libro(BibliaDataContext dtx)
        {
            // Returns null when no chain of verse, chapter and book rows matches this
            // abbreviation.
            return dtx.Query<Libro>("Select l.* from Libros l Inner Join Capitulos c On l.Abreviatura = c.AbreviaturaLibro Inner Join Versiculos v On c.Abreviatura = v.AbreviaturaCapitulo Where v.Abreviatura = ?", Abreviatura).FirstOrDefault();
        }
        public async Task<Libro> LibroAsync()
        {
            return await LibroAsync(new BibliaDataContext());
        }
        public async Task<Libro> LibroAsync(BibliaDataContext dtx)
        {
            List<Libro> l = await dtx.QueryAsync<Libro>("Select l.* from Libros l Inner Join Capitulos c On l.Abreviatura = c.AbreviaturaLibro Inner Join Versiculos v On c.Abreviatura = v.AbreviaturaCapitulo Where v.Abreviatura = ?", Abreviatura);
            return l.FirstOrDefault();
        }
    }
}
