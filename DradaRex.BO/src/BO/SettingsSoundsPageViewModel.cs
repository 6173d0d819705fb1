/*
 * Presents three sound toggles (timer, win and loss), each seeded from the sound settings. Their
 * states are copied back when the view model is disposed, so edits are saved only at that point.
 */
using DradaRex.BO.Localization;
using DradaRex.Trade.Models;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace DradaRex.BO
{
    public class SoundSetting
    {
        public SoundType SoundType { get; set; }
        public string SoundName { get; set; }
        /// <summary>
        /// Bound to the page's toggle; Dispose reads it back.
        /// </summary>
        public bool IsEnabled { get; set; }
    }

    public class SettingsSoundsPageViewModel : IDisposable
    {
        private ObservableCollection<SoundSetting> _soundsViewSettings;

        public SettingsSoundsPageViewModel()
        {
            _soundsViewSettings = new ObservableCollection<SoundSetting>();

            _soundsViewSettings.Add(new SoundSetting() { SoundType = SoundType.TickTock, SoundName = LocaleStrings.GEN_SoundTimer, IsEnabled = App.Settings.SoundsSettings.PlayTimer });
            _soundsViewSettings.Add(new SoundSetting() { SoundType = SoundType.Win, SoundName = LocaleStrings.GEN_SoundWin, IsEnabled = App.Settings.SoundsSettings.PlayWin });
            _soundsViewSettings.Add(new SoundSetting() { SoundType = SoundType.Loss, SoundName = LocaleStrings.GEN_SoundLoss, IsEnabled = App.Settings.SoundsSettings.PlayLoss });
        }

        public ObservableCollection<SoundSetting> SoundsSettings { get { return _soundsViewSettings; } }

        /// <summary>
        /// Finds rows by sound type rather than by position. First throws when no row matches, and
        /// the constructor adds exactly one row for each of the three types.
        /// </summary>
        public void Dispose()
        {
            App.Settings.SoundsSettings.PlayTimer = _soundsViewSettings.First(s => s.SoundType == SoundType.TickTock).IsEnabled;
            App.Settings.SoundsSettings.PlayWin = _soundsViewSettings.First(s => s.SoundType == SoundType.Win).IsEnabled;
            App.Settings.SoundsSettings.PlayLoss = _soundsViewSettings.First(s => s.SoundType == SoundType.Loss).IsEnabled;
        }
    }
}
