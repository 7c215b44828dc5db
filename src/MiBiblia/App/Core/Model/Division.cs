/*
 * A stored division of a testament, keyed by Id and ordered by Secuencia; Libros is not stored and
 * is filled in memory when lists load.
 */
using GalaSoft.MvvmLight;
using SQLite;
using System;
using System.Collections.Generic;

namespace MiBiblia.App.Core.Model
{
    [Table("Divisiones")]
    public class Division
    {
        [MaxLength(1)]
        public string IdTestamento { get; set; }
        [PrimaryKey]
        public string Id { get; set; }
        public string Nombre { get; set; }
        public Int16 Secuencia { get; set; }

        [Ignore]
        public List<MiBiblia.Core.Model.Libro> Libros { get; set; } = new List<MiBiblia.Core.Model.Libro>();
    }
}
