/*
 * Contract for speaking text, with start and stop events, a speaking flag and a call that stops
 * speech.
 */
using System;
using System.Threading.Tasks;

namespace Valmedex.Core.OS
{
    interface IVoice
    {
        event EventHandler StartedSpeaking;

        event EventHandler StopedSpeaking;

        Task Speach(string text);

        bool IsSpeaking { get; }

        void StopSpeak();
    }
}
