/*
 * Keeps an observable list of symbols for the rates page, holding only those that the rates view
 * settings mark as visible, taken from the trade manager's full symbol collection. The constructor
 * subscribes to changes in that collection and in the settings, and Dispose detaches both
 * handlers. The list starts empty and fills from symbol additions or a settings change.
 * DoOpenPosition opens the matching new-position page for a chosen symbol.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Collections.Specialized;
using System.Collections.ObjectModel;

using Xamarin.Forms;
using Acr.UserDialogs;
using DradaRex.Trade;
using DradaRex.Trade.Models;
using DradaRex.BO.Localization;

namespace DradaRex.BO
{
    public class RatesPageViewModel : IDisposable
    {
        ObservableCollection<SymbolBase> _visibleSymbolModels;

        public RatesPageViewModel()
        {
            _visibleSymbolModels = new ObservableCollection<SymbolBase>();

            App.Controller.TradeManager.AllSymbols.CollectionChanged += AllSymbols_CollectionChanged;
            App.Settings.RatesViewSettings.PropertyChanged += RatesViewSettings_PropertyChanged;
        }

        public ObservableCollection<SymbolBase> Symbols
        {
            get { return _visibleSymbolModels; }
        }

        /// <summary>
        /// Binary symbols need instrument and expiration info first, fetched behind a loading
        /// overlay, while forex symbols open their page at once. Other SymbolBase types are
        /// ignored.
        /// </summary>
        public void DoOpenPosition(INavigation navigation, SymbolBase symbol)
        {
            if (symbol is BinarySymbol binarySymbol)
            {
                App.Controller.UserDialogService.ShowLoading(LocaleStrings.GEN_LoadingData, null);
                App.Controller.TradeManager.RequestBinaryInstrumentInfoAndBinaryExpirationInfo(symbol.Symbol, (instrument, expirations, error) =>
                {
                    App.Controller.UserDialogService.HideLoading();

                    if (error == null)
                    {
                        var model = new PositionOpenPageViewModel(binarySymbol, expirations);
                        navigation.PushAsync(new PositionOpenPage(model));
                    }
                    else
                    {
                        App.ShowErrorMessage(Utils.GetErrorDescription(error.ErrorCode));
                    }
                });
            }
            else if (symbol is Symbol forexSymbol)
            {
                var model = new PositionForexOpenPageViewModel(forexSymbol);
                navigation.PushAsync(new PositionForexOpenPage(model));
            }
        }


        /// <summary>
        /// Added visible symbols go at the end of the list, not at their settings position.
        /// Removals apply only when a symbol with the same name is listed. Reset clears the list
        /// without refilling it, and other actions are ignored.
        /// </summary>
        void AllSymbols_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    {
                        foreach (var s in e.NewItems.OfType<SymbolBase>())
                        {
                            if (App.Settings.RatesViewSettings.IsSymbolVisible(s.Symbol))
                            {
                                _visibleSymbolModels.Add(s);
                            }
                        }
                        break;
                    }
                case NotifyCollectionChangedAction.Remove:
                    {
                        foreach (var item in e.OldItems.OfType<SymbolBase>())
                        {
                            if (_visibleSymbolModels.Any(sm => sm.Symbol == item.Symbol))
                            {
                                _visibleSymbolModels.Remove(item);
                            }
                        }
                        break;
                    }
                case NotifyCollectionChangedAction.Reset:
                    {
                        _visibleSymbolModels.Clear();
                        break;
                    }
            }
        }

        /// <summary>
        /// Any settings property change triggers a full resync. Hidden entries are removed first,
        /// iterating over a copy because the list changes during the loop. Then each visible symbol
        /// not yet listed is inserted at its settings index, clamped to the end of the list.
        /// </summary>
        void RatesViewSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            foreach (var s in _visibleSymbolModels.ToArray())
            {
                if (!App.Settings.RatesViewSettings.IsSymbolVisible(s.Symbol))
                {
                    _visibleSymbolModels.Remove(s);
                }
            }

            for (int i = 0, count = App.Settings.RatesViewSettings.VisibleSymbols.Length; i < count; i++)
            {
                var symbol = App.Settings.RatesViewSettings.VisibleSymbols[i];
                if (_visibleSymbolModels.Any(sm => sm.Symbol == symbol))
                {
                    continue;
                }

                var st = App.Controller.TradeManager.FindSymbol(symbol);
                if (st == null)
                {
                    continue;
                }

                // With settings [A, B, C] and list [A, C], B is inserted at index 1, giving [A, B,
                // C]. With an empty list and only C known, C's index 2 is clamped to 0.
                var index = i < _visibleSymbolModels.Count ? i : _visibleSymbolModels.Count;
                _visibleSymbolModels.Insert(index, st);

            }
        }

        public void Dispose()
        {
            App.Controller.TradeManager.AllSymbols.CollectionChanged -= AllSymbols_CollectionChanged;
            App.Settings.RatesViewSettings.PropertyChanged -= RatesViewSettings_PropertyChanged;
        }
    }
}
