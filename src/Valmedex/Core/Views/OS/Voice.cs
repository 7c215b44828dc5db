/*
 * Wraps Xamarin.Essentials text-to-speech so only one utterance runs at a time: a new request
 * cancels the one in progress. A cancellation token source marks whether speech is active, and
 * listeners get StartedSpeaking before and StopedSpeaking after each utterance.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Valmedex.Core.OS;
using Xamarin.Essentials;

namespace Valmedex.Core.Views.OS
{
    public class Voice : IVoice
    {
        public event EventHandler StartedSpeaking;
        public event EventHandler StopedSpeaking;

        /// <summary>
        /// True only while a token exists and is not cancelled; StopSpeak cancels without clearing
        /// the token, so cancelling alone makes this false.
        /// </summary>
        public bool IsSpeaking => cancelTocken?.IsCancellationRequested == false;

        public async Task Speach(string text)
        {
            if (IsSpeaking)
            {
                cancelTocken.Cancel();
            }

            var tocken = cancelTocken = new CancellationTokenSource();
            StartedSpeaking?.Invoke(this, new EventArgs());
            await TextToSpeech.SpeakAsync(text, cancelTocken.Token);
            // Speech that ends by itself drops its token, so IsSpeaking turns false; a newer
            // call's token is left alone.
            if (cancelTocken == tocken)
                cancelTocken = null;

            StopedSpeaking?.Invoke(this, new EventArgs());
        }

        CancellationTokenSource cancelTocken;

        public void StopSpeak()
        {
            cancelTocken?.Cancel();
            StopedSpeaking?.Invoke(this, new EventArgs());
        }
    }
}
