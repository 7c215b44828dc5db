/*
 * SQLite mapping for a testament, keyed by a one-character id, with a name of up to 20 characters.
 */
using SQLite;

namespace MiBiblia.Core.Model
{
    [Table("Testamentos")]
    public class Testamento
    {
        [PrimaryKey,MaxLength(1)]
        public string Id { get; set; }
        [MaxLength(20)]
        public string Nombre { get; set; }
    }
}
