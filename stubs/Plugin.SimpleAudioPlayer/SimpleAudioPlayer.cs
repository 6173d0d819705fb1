// Stand-in for the Xam.Plugin.SimpleAudioPlayer package (not served): there is no sound device
// here, so a player keeps the loaded sound and prints what it plays.
using System;
using System.IO;

namespace Plugin.SimpleAudioPlayer
{
    public interface ISimpleAudioPlayer : IDisposable
    {
        bool Load(Stream audioStream);
        void Play();
        void Pause();
        void Stop();
        bool Loop { get; set; }
        bool IsPlaying { get; }
    }

    public static class CrossSimpleAudioPlayer
    {
        public static ISimpleAudioPlayer CreateSimpleAudioPlayer()
        {
            return new ConsoleAudioPlayer();
        }
    }

    /// <summary>With nothing to play it out, a sound stays playing until Pause or Stop.</summary>
    internal class ConsoleAudioPlayer : ISimpleAudioPlayer
    {
        private byte[] _sound;

        public bool Loop { get; set; }
        public bool IsPlaying { get; private set; }

        /// <summary>Reads the whole stream; false when it holds nothing to play.</summary>
        public bool Load(Stream audioStream)
        {
            Stop();
            var buffer = new MemoryStream();
            audioStream.CopyTo(buffer);
            _sound = buffer.Length > 0 ? buffer.ToArray() : null;
            return _sound != null;
        }

        public void Play()
        {
            if (_sound == null)
                return;
            IsPlaying = true;
            Console.WriteLine($"[sound] playing {_sound.Length} bytes{(Loop ? ", looped" : "")}");
        }

        public void Pause()
        {
            IsPlaying = false;
        }

        public void Stop()
        {
            IsPlaying = false;
        }

        public void Dispose()
        {
            Stop();
            _sound = null;
        }
    }
}
