/*
 * Defines the SQLite record for one reading entry, stored in the Lecturas table with Id as primary
 * key and an index on Fecha. Each column is a string property whose setter passes the incoming
 * value through HTMLText, stores the result through Set, and then notifies bindings through
 * PropertyChanged. Two computed properties combine stored fields into display labels. They raise
 * no change event of their own, so a binding on them is not told when their source fields change.
 */
using SQLite;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace MiBiblia.App.Core.LecturaDiaria.Model
{
    [Table("Lecturas")]
    public class Lectura : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields, one for each persisted property below. Only the property setters write
        /// them, so every change goes through Set and raises a notification.
        /// </summary>
        private string id;
        private string tiempo_liturgico;
        private string p_lectura_titulo;
        private string p_lectura_cita;
        private string p_lectura;
        private string meditatio;
        private string oratio;
        private string actio;
        private string salmo_cita;
        private string salmo_u;
        private string salmo_r;
        private string s_lectura_titulo;
        private string s_lectura_cita;
        private string s_lectura;
        private string evangelio_titulo;
        private string evangelio_cita;
        private string evangelio;
        private string reflexion;
        private string oracion_titulo;
        private string oracion;
        private string ciclo;
        private string semana_ordinario;
        private string tiempo;
        private string salterio;
        private string anio;
        private string tomo;
        private string colorhtml;
        private string top_color;
        private string color;
        private string dia;
        private string salmo;
        private string fecha;
        /// <summary>
        /// Distinct from tiempo. DatosTiempo reads this field through Tiempo_, not Tiempo.
        /// </summary>
        private string tiempo_;

        [PrimaryKey]
        public string Id { get => id; set => Set(ref id, value.HTMLText()); }
        public string Tiempo_liturgico { get => tiempo_liturgico; set => Set(ref tiempo_liturgico, value.HTMLText()); }
        public string P_lectura_titulo { get => p_lectura_titulo; set => Set(ref p_lectura_titulo, value.HTMLText()); }
        public string P_lectura_cita { get => p_lectura_cita; set => Set(ref p_lectura_cita, value.HTMLText()); }
        public string P_lectura { get => p_lectura; set => Set(ref p_lectura, value.HTMLText()); }
        public string Meditatio { get => meditatio; set => Set(ref meditatio, value.HTMLText()); }
        public string Oratio { get => oratio; set => Set(ref oratio, value.HTMLText()); }
        public string Actio { get => actio; set => Set(ref actio, value.HTMLText()); }
        public string Salmo_cita { get => salmo_cita; set => Set(ref salmo_cita, value.HTMLText()); }
        public string Salmo_u { get => salmo_u; set => Set(ref salmo_u, value.HTMLText()); }
        public string Salmo_r { get => salmo_r; set => Set(ref salmo_r, value.HTMLText()); }
        public string S_lectura_titulo { get => s_lectura_titulo; set => Set(ref s_lectura_titulo, value.HTMLText()); }
        public string S_lectura_cita { get => s_lectura_cita; set => Set(ref s_lectura_cita, value.HTMLText()); }
        public string S_lectura { get => s_lectura; set => Set(ref s_lectura, value.HTMLText()); }
        public string Evangelio_titulo { get => evangelio_titulo; set => Set(ref evangelio_titulo, value.HTMLText()); }
        public string Evangelio_cita { get => evangelio_cita; set => Set(ref evangelio_cita, value.HTMLText()); }
        public string Evangelio { get => evangelio; set => Set(ref evangelio, value.HTMLText()); }
        public string Reflexion { get => reflexion; set => Set(ref reflexion, value.HTMLText()); }
        public string Oracion_titulo { get => oracion_titulo; set => Set(ref oracion_titulo, value.HTMLText()); }
        public string Oracion { get => oracion; set => Set(ref oracion, value.HTMLText()); }
        public string Ciclo { get => ciclo; set => Set(ref ciclo, value.HTMLText()); }
        public string Semana_ordinario { get => semana_ordinario; set => Set(ref semana_ordinario, value.HTMLText()); }
        public string Tiempo { get => tiempo; set => Set(ref tiempo, value.HTMLText()); }
        public string Salterio { get => salterio; set => Set(ref salterio, value.HTMLText()); }
        public string Anio { get => anio; set => Set(ref anio, value.HTMLText()); }
        public string Tomo { get => tomo; set => Set(ref tomo, value.HTMLText()); }
        public string Colorhtml { get => colorhtml; set => Set(ref colorhtml, value.HTMLText()); }
        public string Top_color { get => top_color; set => Set(ref top_color, value.HTMLText()); }
        public string Color { get => color; set => Set(ref color, value.HTMLText()); }
        public string Dia { get => dia; set => Set(ref dia, value.HTMLText()); }
        public string Salmo { get => salmo; set => Set(ref salmo, value.HTMLText()); }
        [Indexed]
        public string Fecha { get => fecha; set => Set(ref fecha, value.HTMLText()); }
        public string Tiempo_ { get => tiempo_; set => Set(ref tiempo_, value.HTMLText()); }

        /// <summary>
        /// Combines two stored fields into a label. For example, Semana_ordinario "XV" and Tiempo_
        /// "Ordinario" give "XV Semana del Tiempo Ordinario". A null field becomes an empty gap in
        /// the text.
        /// </summary>
        public string DatosTiempo => $"{Semana_ordinario} Semana del Tiempo {Tiempo_}";
        /// <summary>
        /// For example, Salterio "II" gives "II Semana del Salterio".
        /// </summary>
        public string DatosSalterio => $"{Salterio} Semana del Salterio";


        public event PropertyChangedEventHandler PropertyChanged;
        // This method is called by the Set accessor of each property.  
        // The CallerMemberName attribute that is applied to the optional propertyName  
        // parameter causes the property name of the caller to be substituted as an argument.  
        private void Set<T>(ref T field, T newValue, [CallerMemberName] string propertyName = null)  
            { field = newValue;
              // Fires after the field is assigned, so handlers read the new value. It fires on
              // every assignment, even when the value is unchanged. The null-conditional call
              // skips the event when nothing is subscribed.
              PropertyChanged?.Invoke(this,new PropertyChangedEventArgs(propertyName));
            }

        /// <summary>
        /// Keeps its constructor argument in a private field and exposes no members that read it.
        /// </summary>
        internal class Titulo
        {
            private string v;

            public Titulo(string v)
            {
                this.v = v;
            }
        }
    }
}
