using System;
using System.ComponentModel;
using SQLite;
using System.Runtime.CompilerServices;

namespace MiBiblia.Core.Model
{
    [Table("Capitulos")]
    public class Capitulo : INotifyPropertyChanged
    {
        /// <summary>
        /// Contiene la abreviatura del capitulo
        /// </summary>

        [PrimaryKey, MaxLength(8)]
        public String Abreviatura { get; set; }

        /// <summary>
        /// Contiene la abreviatua del libro al que pertenece el 
        /// capítulo.
        /// </summary>
        [MaxLength(5), Indexed]
        public String AbreviaturaLibro { get; set; }

        public int Numero { get; set; }

        /// <summary>
        /// Selection is not saved to the table because of [Ignore], so it is lost on each reload.
        /// </summary>
        bool seleccionado;
        /// <summary>
        /// Propiedad que indica si el capítulo fue seleccionado 
        /// por el usuario.
        /// </summary>
		[Ignore]
        public bool Seleccionado
        {
            get { return seleccionado; }
            // CallerMemberName fills in "Seleccionado" as the name sent to listeners.
            set { Set(ref seleccionado, value); }
        }

		public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        ///     Asigna el nuevo valor y notifica el cambio de la propiedad.
		/// </summary> 
        void Set<T>(ref T field, T newValue = default(T), [CallerMemberName] string propertyName = null)
        {
            // Raises PropertyChanged on every assignment, even when the new value equals the old
            // one.
            field = newValue;
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            
        }
    }
}
