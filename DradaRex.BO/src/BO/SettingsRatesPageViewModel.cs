/*
 * Lets the user toggle which trading symbols the rates view shows. Rows are built from all known
 * symbols, each with its current visibility. Only Dispose writes the checked symbols back to the
 * settings, so changes take effect when the view model is disposed.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace DradaRex.BO
{
    public class SymbolViewSettings
    {
        public string Symbol { get; set; }
        public bool IsVisible { get; set; }
    }

    public class SettingsRatesPageViewModel : IDisposable
    {
        private ObservableCollection<SymbolViewSettings> _symbolsViewSettings;

        public SettingsRatesPageViewModel()
        {
            _symbolsViewSettings = new ObservableCollection<SymbolViewSettings>();
            
            foreach (string s in App.Controller.TradeManager.AllSymbols.Select(s => s.Symbol))
            {
                _symbolsViewSettings.Add(new SymbolViewSettings() { Symbol = s, IsVisible = App.Settings.RatesViewSettings.IsSymbolVisible(s) });
            }
        }

        public ObservableCollection<SymbolViewSettings> SymbolsViewSettings { get { return _symbolsViewSettings; } }

        public void Dispose()
        {
            // Keeps the symbol order built in the constructor and leaves out unchecked rows.
            string[] visible = _symbolsViewSettings.Where(vs => vs.IsVisible).Select(vs => vs.Symbol).ToArray();

            App.Settings.RatesViewSettings.VisibleSymbols = visible;
        }
    }
}
