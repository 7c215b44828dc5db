/*
 * SQLite mapping for a book, keyed by an abbreviation of up to five characters, holding a
 * one-character testament id.
 */
using SQLite;

namespace MiBiblia.Core.Model
{
    [Table("Libros")]
    public class Libro
    {
        [MaxLength(1)]
        public string IdTestamento { get; set; }
        [PrimaryKey, MaxLength(5)]
        public string Abreviatura { get; set; }
        [Indexed]
        public string Nombre { get; set; }
        public short Secuencia { get; set; }
    }
}
