/*
 * Links a division Id to one book abbreviation of up to five characters.
 */
using GalaSoft.MvvmLight;
using SQLite;
using Xamarin.Essentials;

namespace MiBiblia.App.Core.Model
{
    [Table("Agrupaciones")]
    public class Agrupacion
    {
        public string IdDivision { get; set; }
        [MaxLength(5)]
        public string Abreviatura { get; set; }
    }
}
