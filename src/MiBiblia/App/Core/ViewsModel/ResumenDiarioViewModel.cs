/*
 * View model for the daily readings summary. Construction starts CargarLecturasDeHoyCommand, which
 * awaits today's Lectura from LecturasBL and assigns it to Lecturas. That setter then sets each
 * section's visibility flag from whether its text is present. Voice asks for text to speak through
 * its PrepareText event, which PrepararTexto answers by swapping a section code for that section's
 * text. The remaining commands navigate to the readings page, share a link built from the
 * reading's date and open the readings website.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using MiBiblia.App.Core.BL;
using MiBiblia.App.Core.LecturaDiaria.Model;
using MiBiblia.App.Core.ViewsModel.Model;
using Valmedex.Core.ViewsModel;
using Valmedex.Core.OS;
using System;

namespace MiBiblia.App.Core.ViewsModel
{
    public class ResumenDiarioViewModel : ViewModelBase
    {
        #region Fields

        private Lectura lecturas;
        private LecturasVisibilidad lecturasVisibilidad = new LecturasVisibilidad();
        private RelayCommand cargarLecturasDeHoyCommand;
        private RelayCommand<String> verLecturasCommand;
        private RelayCommand shareCommand;
        private RelayCommand abrirTormeZoCommand;
        /// <summary>
        /// Text-to-speech view model; its PrepareText event is wired in the constructor.
        /// </summary>
        private VoiceViewModel voice = new VoiceViewModel();
        #endregion

        #region Propiedades

        public Lectura Lecturas
        {
            get => lecturas;
            // Expects a non-null Lectura, because the flags read its fields right after Set.
            set
            {
                Set(ref lecturas, value);
                // A flag is true only when the matching text is non-empty; for example, a Lectura
                // with no S_lectura hides the second reading.
                LecturasVisibilidad.Primera = !string.IsNullOrEmpty(Lecturas.P_lectura);
                LecturasVisibilidad.Salmo = !string.IsNullOrEmpty(Lecturas.Salmo);
                LecturasVisibilidad.Segunda = !string.IsNullOrEmpty(Lecturas.S_lectura);
                LecturasVisibilidad.Evangelio = !string.IsNullOrEmpty(Lecturas.Evangelio);
                LecturasVisibilidad.Reflexion = !string.IsNullOrEmpty(Lecturas.Reflexion);
                LecturasVisibilidad.Meditatio = !string.IsNullOrEmpty(Lecturas.Meditatio);
                // The flags change on the same instance, so this extra notification tells bindings
                // on the LecturasVisibilidad path to refresh.
                RaisePropertyChanged(() => LecturasVisibilidad);
            }
        }
        public LecturasVisibilidad LecturasVisibilidad 
        {
            get => lecturasVisibilidad;
            set
            {
                Set(ref lecturasVisibilidad, value);
            }
        }
        public VoiceViewModel Voice
        {
            get => voice;
            set => Set(ref voice, value);
        }
        #endregion

        #region Comandos


        public RelayCommand CargarLecturasDeHoyCommand
        {
            get
            {
                return cargarLecturasDeHoyCommand
                    ?? (cargarLecturasDeHoyCommand = new RelayCommand(
                    async () =>
                    {
                        // Runs asynchronously, so Lecturas may be set after the constructor has
                        // returned.
                        Lecturas = await new LecturasBL().ObtenerDeHoy();
                    },
                    () =>
                    {
                        return true;
                    }));
            }
        }
        public RelayCommand<string> VerLecturasCommand
        {
            get
            {
                return verLecturasCommand
                    ?? (verLecturasCommand = new RelayCommand<string>(
                    async (string parameter) =>
                    {
                        // Passes the string parameter to the page keyed "Lecturas".
                        await DependencyService.Get<INavigationService>().NavigateTo("Lecturas", parameter);
                    },
                    (string parameter) =>
                    {
                        return true;
                    }));
            }
        }
        public RelayCommand ShareCommand
        {
            get
            {
                return shareCommand
                    ?? (shareCommand = new RelayCommand(
                    async () =>
                    {
                        // The shared link carries Lecturas.Fecha in its query, so a reading must
                        // be loaded first.
                        await DependencyService.Get<IShare>().ShareUri($"https://www.lecturas-liturgicas.example/liturgia/?i={Lecturas.Fecha}", "Lecturas Litúrgicas");
                    },
                    () =>
                    {
                        return true;
                    }));
            }
        }
        public RelayCommand AbrirTormeZoCommand
        {
            get
            {
                return abrirTormeZoCommand
                    ?? (abrirTormeZoCommand = new RelayCommand(
                    async () =>
                    {
                        await DependencyService.Get<IShare>().OpenUri("https://www.lecturas-liturgicas.example");
                    },
                    () =>
                    {
                        return true;
                    }));
            }
        }
        #endregion

        public ResumenDiarioViewModel()
        {
            // Skipped in design mode, so no readings load there.
            if (!IsInDesignMode)
                CargarLecturasDeHoyCommand.Execute(null);

            // The handler is attached after the load starts; it reads Lecturas only when Voice
            // raises the event.
            Voice.PrepareText += PrepararTexto;
        }

        /// <summary>
        /// Takes a section code by reference and overwrites it with that section's text, and an
        /// unknown code becomes an empty string. For example, "Ev" becomes Lecturas.Evangelio.
        /// </summary>
        private void PrepararTexto(ref string parameter)
        {
            var text = string.Empty;
            switch (parameter)
            {
                case TipoLectura.Primera:
                    text = Lecturas.P_lectura;
                    break;
                case TipoLectura.Salmo:
                    // The psalm is spoken from Salmo_r, a different field from the Salmo text
                    // checked for visibility.
                    text = Lecturas.Salmo_r;
                    break;
                case TipoLectura.Segunda:
                    text = Lecturas.S_lectura;
                    break;
                case TipoLectura.Evangelio:
                    text = Lecturas.Evangelio;
                    break;
                case TipoLectura.Reflexión:
                    text = Lecturas.Reflexion;
                    break;
                case TipoLectura.Meditatio:
                    // Meditatio joins three fields into one spoken text, each under its own
                    // heading.
                    text = $"Meditatio: {Lecturas.Meditatio}.Oratio: {Lecturas.Oratio}.Actio: {Lecturas.Actio}.";
                    break;
                default:
                    break;
            }
            parameter = text;

        }

        /// <summary>
        /// Constant codes matched by PrepararTexto; const strings can serve as case labels.
        /// </summary>
        private struct TipoLectura 
        {
            public const string Primera = "PL";
            public const string Salmo = "Sal";
            public const string Segunda = "SL";
            public const string Evangelio = "Ev";
            public const string Reflexión = "Ref";
            public const string Meditatio = "Med";
        }
    }
}
