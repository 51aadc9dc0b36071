// Stand-in for Plugin.SimpleAudioPlayer: the phone has no speaker, so a player loads and "plays" without sound.
using System;
using System.IO;

namespace Plugin.SimpleAudioPlayer
{
    public interface ISimpleAudioPlayer : IDisposable
    {
        bool Load(string fileName);
        bool Load(Stream audioStream);
        void Play();
        void Stop();
        bool IsPlaying { get; }
    }

    public static class CrossSimpleAudioPlayer
    {
        static readonly Lazy<ISimpleAudioPlayer> _current = new Lazy<ISimpleAudioPlayer>(CreateSimpleAudioPlayer);
        public static ISimpleAudioPlayer Current => _current.Value;
        public static ISimpleAudioPlayer CreateSimpleAudioPlayer() => new SilentPlayer();

        sealed class SilentPlayer : ISimpleAudioPlayer
        {
            bool _loaded;
            public bool Load(string fileName) => _loaded = !string.IsNullOrEmpty(fileName);
            public bool Load(Stream audioStream) => _loaded = audioStream != null;
            public void Play() { }
            public void Stop() { }
            public bool IsPlaying => false;
            public void Dispose() { _loaded = false; }
        }
    }
}
