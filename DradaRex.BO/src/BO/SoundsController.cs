/*
 * Plays the timer, win and loss sounds from audio files embedded in the assembly, keeping one
 * player per sound type. Players are created only for the sounds enabled in SoundsSettings when
 * the controller is constructed, so later setting changes take effect only with a new controller.
 * Play ignores sound types without a player, Stop pauses every playing sound, and Dispose releases
 * all players and empties the map.
 */
using System;
using System.Reflection;

using System.Collections.Generic;
using Plugin.SimpleAudioPlayer;

namespace DradaRex.BO
{
    internal class SoundsController
    {
        private Dictionary<SoundType, ISimpleAudioPlayer> _soundPlayers;

        public SoundsController()
        {
            _soundPlayers = new Dictionary<SoundType, ISimpleAudioPlayer>();
            Initialize();
        }

        private void Initialize()
        {
            // An exception abandons the remaining loads, while players already added stay in the
            // map.
            try
            {
                // load sounds
                var assembly = typeof(App).GetTypeInfo().Assembly;

                if (App.Settings.SoundsSettings.PlayTimer)
                {
                    _soundPlayers.Add(SoundType.TickTock, CrossSimpleAudioPlayer.CreateSimpleAudioPlayer());
                    _soundPlayers[SoundType.TickTock].Load(assembly.GetManifestResourceStream("DradaRex.BO.Sounds.ticktock.mp3"));
                }
                if (App.Settings.SoundsSettings.PlayWin)
                {
                    _soundPlayers.Add(SoundType.Win, CrossSimpleAudioPlayer.CreateSimpleAudioPlayer());
                    _soundPlayers[SoundType.Win].Load(assembly.GetManifestResourceStream("DradaRex.BO.Sounds.win.wav"));
                }
                if (App.Settings.SoundsSettings.PlayLoss)
                {
                    _soundPlayers.Add(SoundType.Loss, CrossSimpleAudioPlayer.CreateSimpleAudioPlayer());
                    _soundPlayers[SoundType.Loss].Load(assembly.GetManifestResourceStream("DradaRex.BO.Sounds.loss.wav"));
                }
            }
            catch (Exception)
            {
            }
        }

        public void Play(SoundType soundtype, bool loop)
        {
            ISimpleAudioPlayer player;
            if (_soundPlayers.TryGetValue(soundtype, out player)) // found
            {
                player.Loop = loop;
                player.Play();
            }
        }

        public void Stop()
        {
            foreach (var kv in _soundPlayers)
            {
                if (kv.Value.IsPlaying)
                {
                    // Pauses rather than stops; only Dispose calls Stop.
                    kv.Value.Pause();
                }
            }
        }
        
        public void Dispose()
        {
            foreach (var kv in _soundPlayers)
            {
                if (kv.Value.IsPlaying)
                {
                    kv.Value.Stop();
                }
                kv.Value.Dispose();
            }
            _soundPlayers.Clear();
        }
    }
}
