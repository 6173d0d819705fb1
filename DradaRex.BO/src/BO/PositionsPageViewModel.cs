/*
 * Keeps the positions page's single list of binary and forex trade items, and its totals, in step
 * with the trade manager. The manager's added and removed events put items into the list and
 * adjust the totals. Positions also have their property changes watched, so that profit and forex
 * volume stay current. A timer posts countdown updates for live binary positions to the main
 * thread. Dispose must be called to detach every handler and the timer.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using DradaRex.Core;
using DradaRex.Trade.Models;

using Xamarin.Forms;

namespace DradaRex.BO
{
    public class PositionsPageViewModel : ModelBase, IDisposable
    {
        private ObservableCollection<TradeItem> _tradeItems;
        private decimal _totalInvestment;
        private decimal _totalVolume;
        private decimal _totalProfit;

        private DradaRex.Trade.Timer _timer;

        public PositionsPageViewModel()
            : base()
        {
            _tradeItems = new ObservableCollection<TradeItem>();
            _timer = new DradaRex.Trade.Timer(UpdatePositionsLeftSeconds, null, 0, 500, false);
            App.Controller.TradeManager.TradeItemAdded += TradeManager_TradeItemAdded;
            App.Controller.TradeManager.TradeItemRemoved += TradeManager_TradeItemRemoved;
        }

        private void TradeManager_TradeItemAdded(object sender, TradeItemEventArgs e)
        {
            // A binary position goes just before the first binary pending order in the list, or at
            // the end if there is none; for example, with [position A, order B] a new position C
            // gives [A, C, B]. Only positions are watched for property changes and counted in
            // totals: binary volume goes to TotalInvestment and forex volume to TotalVolume. Items
            // of any other type are ignored.
            if (e.TradeItem is BinaryPosition)
            {
                e.TradeItem.PropertyChanged += Position_PropertyChanged;
                bool inserted = false;
                for (int i = 0; i < _tradeItems.Count; i++)
                {
                    if (_tradeItems[i] is BinaryPendingOrder)
                    {
                        _tradeItems.Insert(i, e.TradeItem);
                        inserted = true;
                        break;
                    }
                }
                if (!inserted)
                {
                    _tradeItems.Add(e.TradeItem);
                }
                TotalInvestment += e.TradeItem.Volume;
                UpdateTotalProfit();
                OnPropertyChanged("ShowPositionsList");
            }
            else if (e.TradeItem is BinaryPendingOrder)
            {
                _tradeItems.Add(e.TradeItem);
                OnPropertyChanged("ShowPositionsList");
            }
            else if (e.TradeItem is ForexPosition)
            {
                e.TradeItem.PropertyChanged += Position_PropertyChanged;
                _tradeItems.Add(e.TradeItem);
                TotalVolume += e.TradeItem.Volume;
                UpdateTotalProfit();
                OnPropertyChanged("ShowPositionsList");
            }
            else if (e.TradeItem is ForexPendingOrder)
            {
                _tradeItems.Add(e.TradeItem);
                OnPropertyChanged("ShowPositionsList");
            }
        }

        private void TradeManager_TradeItemRemoved(object sender, TradeItemEventArgs e)
        {
            // Mirrors the add handler for the same four types. Forex volume is taken off as it is
            // now, which still matches the total because a Volume change resets TotalVolume to the
            // current sum.
            if (e.TradeItem is BinaryPosition)
            {
                e.TradeItem.PropertyChanged -= Position_PropertyChanged;
                _tradeItems.Remove(e.TradeItem);
                TotalInvestment -= e.TradeItem.Volume;
                UpdateTotalProfit();
                OnPropertyChanged("ShowPositionsList");
            }
            else if (e.TradeItem is BinaryPendingOrder)
            {
                _tradeItems.Remove(e.TradeItem);
                OnPropertyChanged("ShowPositionsList");
            }
            else if (e.TradeItem is ForexPosition)
            {
                e.TradeItem.PropertyChanged -= Position_PropertyChanged;
                _tradeItems.Remove(e.TradeItem);
                TotalVolume -= e.TradeItem.Volume;
                UpdateTotalProfit();
                OnPropertyChanged("ShowPositionsList");
            }
            else if (e.TradeItem is ForexPendingOrder)
            {
                _tradeItems.Remove(e.TradeItem);
                OnPropertyChanged("ShowPositionsList");
            }
        }

        private void Position_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // A profit change on any watched position recomputes the total over the whole list
            // instead of adjusting by a difference.
            if (e.PropertyName == "Profit")
            {
                UpdateTotalProfit();
            }
            // A partial close changes a forex position's volume in place; its row, drawn through a
            // converter, is put in again to show it.
            if (e.PropertyName == "Volume" && sender is ForexPosition position && _tradeItems.OfType<ForexPosition>().Sum(p => p.Volume) != TotalVolume)
            {
                // The condition skips this step when the sum already equals TotalVolume, so a
                // Volume change that leaves the total unchanged does nothing.
                TotalVolume = _tradeItems.OfType<ForexPosition>().Sum(p => p.Volume);
                // Removing and inserting at the same index keeps the row's place; a position at
                // index 2 goes back at index 2.
                int index = _tradeItems.IndexOf(position);
                _tradeItems.RemoveAt(index);
                _tradeItems.Insert(index, position);
            }
        }

        private void UpdatePositionsLeftSeconds(object state)
        {
            // An empty list posts nothing to the main thread.
            if (_tradeItems.Count > 0)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    // The list is read on the main thread, where trade items are added and removed,
                    // not on the timer's thread while it may change.
                    var binaryPositions = _tradeItems.OfType<BinaryPosition>().ToList();
                    foreach (var position in binaryPositions)
                    {
                        if (position.Status == BinaryPositionStatus.LIVE)
                        {
                            // Local time is shifted by the position's offset from server time
                            // before it is compared with expiry; an expiry 5.4 seconds away rounds
                            // to 5.
                            var curTime = DateTime.Now + position.ServerTimeDiff;
                            var leftSeconds = (int)Math.Round((position.ExpiryTime - curTime).TotalSeconds);
                            // Once expiry has passed the value is negative and no update is made,
                            // so a position is never given a negative count.
                            if (leftSeconds >= 0)
                            {
                                position.UpdateLeftSeconds(leftSeconds);
                            }
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Pending orders hold no profit here and are left out; with no positions the total is
        /// zero.
        /// </summary>
        private void UpdateTotalProfit()
        {
            var forexProfit = _tradeItems.OfType<ForexPosition>().Sum(p => p.Profit);
            var binaryProfit = _tradeItems.OfType<BinaryPosition>().Sum(p => p.Profit);
            TotalProfit = forexProfit + binaryProfit;
        }


        /// <summary>
        /// This one list holds every tracked item, forex items as well as binary ones.
        /// </summary>
        public ObservableCollection<TradeItem> BinaryTradeItems
        {
            get { return _tradeItems; }
        }

        /// <summary>
        /// Running sum of binary position volumes, changed only by the add and remove handlers.
        /// </summary>
        public decimal TotalInvestment
        {
            get { return _totalInvestment; }
            set
            {
                if (_totalInvestment != value)
                {
                    _totalInvestment = value;
                    OnPropertyChanged("TotalInvestment");
                }
            }
        }

        /// <summary>
        /// Running sum of forex position volumes, also reset to the list's sum when a forex
        /// position's Volume changes.
        /// </summary>
        public decimal TotalVolume
        {
            get { return _totalVolume; }
            set
            {
                if (_totalVolume != value)
                {
                    _totalVolume = value;
                    OnPropertyChanged("TotalVolume");
                }
            }
        }

        public decimal TotalProfit
        {
            get { return _totalProfit; }
            set
            {
                if (_totalProfit != value)
                {
                    _totalProfit = value;
                    OnPropertyChanged("TotalProfit");
                }
            }
        }

        public bool ShowPositionsList
        {
            get { return _tradeItems.Count > 0; }
        }

        public bool ForexTrading
        {
            get { return App.Server.ForexTrading; }
        }

        public bool BinaryTrading
        {
            get { return App.Server.BinaryTrading; }
        }

        public void DoViewPosition(TradeItem position, INavigation navigation)
        {
            if (Device.RuntimePlatform == Device.Android)
            {
                navigation.PushAsync(new PositionViewPage(new PositionViewPageViewModel(position)));
            }
            else
            {
                navigation.PushAsync(new PositionViewPage(new PositionViewPageViewModel(position)));
            }
        }

        public void Dispose()
        {
            App.Controller.TradeManager.TradeItemAdded -= TradeManager_TradeItemAdded;
            App.Controller.TradeManager.TradeItemRemoved -= TradeManager_TradeItemRemoved;
            // Each position still in the list was subscribed when it was added, so each is
            // unsubscribed here.
            foreach (var pos in _tradeItems.OfType<BinaryPosition>())
            {
                pos.PropertyChanged -= Position_PropertyChanged;
            }
            foreach (var pos in _tradeItems.OfType<ForexPosition>())
            {
                pos.PropertyChanged -= Position_PropertyChanged;
            }
            _timer.Dispose();
        }
    }
}
