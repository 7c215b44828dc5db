/*
 * Exposes speech as bindable commands over the IVoice service from DependencyService. The
 * service's start and stop events copy its speaking state into IsSpeaking. SpeakCommand is enabled
 * only while idle and StopSpeakCommand only while speaking.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Valmedex.Core.OS;

namespace Valmedex.Core.ViewsModel
{
    public class VoiceViewModel : ViewModelBase
    {
        /// <summary>
        /// Resolved when the view model is built, so an IVoice mapping or instance must already be
        /// registered, or construction throws.
        /// </summary>
        private IVoice service = DependencyService.Get<IVoice>();
        private bool isSpeaking;
        public PrepareTextDelegate PrepareText;

        public VoiceViewModel()
        {
            var handle = new System.EventHandler((s, e) => IsSpeaking = service.IsSpeaking);
            service.StartedSpeaking += handle;
            service.StopedSpeaking += handle;
        }

        public bool IsSpeaking
        {
            get => isSpeaking;

            set
            {
                Set(ref isSpeaking, value);
                // Both commands' enabled states depend on this flag, so both are re-queried on
                // every change.
                SpeakCommand.RaiseCanExecuteChanged();
                StopSpeakCommand.RaiseCanExecuteChanged();
            }
        }

        private RelayCommand<string> speakCommand;

        /// <summary>
        /// Gets the SpeakCommand.
        /// </summary>
        public RelayCommand<string> SpeakCommand
        {
            get
            {
                return speakCommand
                    ?? (speakCommand = new RelayCommand<string>(async (text) =>
                    {
                        // The hook takes the text by reference and may replace it; with no hook
                        // set, the command parameter is spoken unchanged.
                        PrepareText?.Invoke(ref text);
                        await service.Speach(text);
                    }, (s) => !IsSpeaking));
            }
        }

        public delegate void PrepareTextDelegate(ref string text);

        private RelayCommand stopSpeakCommand;

        /// <summary>
        /// Gets the StopSpeakCommand.
        /// </summary>
        public RelayCommand StopSpeakCommand
        {
            get
            {
                return stopSpeakCommand
                    ?? (stopSpeakCommand = new RelayCommand(() =>
                    {
                        service.StopSpeak();
                    }, () => IsSpeaking));
            }
        }
    }
}
