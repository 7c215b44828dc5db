/*
 * Bindable visibility flags for the six reading sections of the daily summary, each raising a
 * change notification through Set. The first reading, psalm, second reading and gospel start
 * visible, while reflection and meditatio start hidden. ResumenDiarioViewModel resets all six from
 * which texts a loaded Lectura holds.
 */
using GalaSoft.MvvmLight;

namespace MiBiblia.App.Core.ViewsModel.Model
{
    public class LecturasVisibilidad : ObservableObject
    {
        /// <summary>
        /// Starts true, so these sections show before any reading has loaded.
        /// </summary>
        private bool primera = true;
        private bool salmo = true;
        private bool segunda = true;
        private bool evangelio = true;
        private bool refelxion;
        private bool meditatio;
        public bool Primera
        {
            get => primera;
            set
            {
                Set(ref primera, value);
            }
        }

        public bool Salmo
        {
            get => salmo;
            set
            {
                Set(ref salmo, value);
            }
        }

        public bool Segunda
        {
            get => segunda;
            set
            {
                Set(ref segunda, value);
            }
        }

        public bool Evangelio
        {
            get => evangelio;
            set
            {
                Set(ref evangelio, value);
            }
        }

        public bool Reflexion
        {
            get => refelxion;
            set
            {
                Set(ref refelxion, value);
            }
        }

        public bool Meditatio
        {
            get => meditatio;
            set
            {
                Set(ref meditatio, value);
            }
        }
    }
}
