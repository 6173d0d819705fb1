/*
 * Backs a page that shows one trade item (a binary position or pending order, or a forex position
 * or pending order) over a live tick chart with open price, stop-loss and take-profit lines. The
 * constructor builds the five chart series and the four commands. PageAppearing loads cached
 * ticks, draws the lines and subscribes to the trade manager's events, and PageDisappearing undoes
 * that through Dispose, so the two are meant to be called in pairs. For a live binary position a
 * timer keeps recomputing, on the main thread, the seconds left and whether and for how much the
 * position can be closed early. Trade-manager events feed new ticks to the chart, swap a binary
 * pending order for the position it becomes, and play the win or loss sound once when a binary
 * position settles.
 */
using System;

using Xamarin.Forms;
using Acr.UserDialogs;
using DradaRex.Core;
using DradaRex.Trade;
using DradaRex.Trade.Models;

using Res = DradaRex.BO.Localization.LocaleStrings;
using DradaRex.BO.Controls;

namespace DradaRex.BO
{
    public class PositionViewPageViewModel : ModelBase, IDisposable
    {
        /// <summary>
        /// The item shown. It is replaced only in TradeManager_TradeItemAdded, when a binary
        /// pending order becomes a position with the same Id, and every Is... property and handler
        /// reads whichever item is held at that moment.
        /// </summary>
        TradeItem _tradeItem;

        DradaRex.Trade.Timer _timer = null;
        /// <summary>
        /// Set while a binary close request is in flight. UpdateCanCloseState uses it to hide the
        /// loading overlay once the position stops being LIVE; the request's own callback clears it
        /// only on error.
        /// </summary>
        private bool _isClosing = false;

        /// <summary>
        /// Makes the win/loss sound play at most once. It is set true up front when the page opens
        /// on an already settled position, so a later update plays nothing.
        /// </summary>
        private bool _isFinalSoundPlayed = false;

        /// <summary>
        /// Only builds the chart series and commands. Nothing is subscribed and no timer runs until
        /// PageAppearing.
        /// </summary>
        public PositionViewPageViewModel(TradeItem tradeItem)
        {
            _tradeItem = tradeItem;

            // The two tick series share one style apart from colour. The series built with true is
            // stored as the bid series and drawn in blue; the one built with false is the ask
            // series, in red.
            var ticksSeriesHeaderStyle = new ChartLineStyle()
            {
                ShowAlways = true,
                LineThickness = 1,
                LineColor = Color.Blue,
                HeaderFontSize = 14,
                HeaderStyle = ChartLineStyle.HeaderDrawStyle.None,
                ValueStyle = ChartLineStyle.ValueDrawStyle.OutsideGrid,
            };
            _bidTicksSeries = new TicksSeries(true, ticksSeriesHeaderStyle);

            ticksSeriesHeaderStyle = new ChartLineStyle()
            {
                ShowAlways = true,
                LineThickness = 1,
                LineColor = Color.Red,
                HeaderFontSize = 14,
                HeaderStyle = ChartLineStyle.HeaderDrawStyle.None,
                ValueStyle = ChartLineStyle.ValueDrawStyle.OutsideGrid,
            };
            _askTicksSeries = new TicksSeries(false, ticksSeriesHeaderStyle);

            // The open, SL and TP lines start transparent and not always shown.
            // UpdateChartLineValue gives each a theme colour and makes it visible once it has a
            // non-zero value. The open line's header is the item's command text in upper case.
            var lineHeaderStyle = new ChartLineStyle()
            {
                Header = Utils.GetCommandText(tradeItem.Command).ToUpper(),
                ShowAlways = false,
                LineThickness = 1,
                LineColor = Color.Transparent,
                HeaderFontSize = 14,
                HeaderStyle = ChartLineStyle.HeaderDrawStyle.AboveLineAtLeft,
                ValueStyle = ChartLineStyle.ValueDrawStyle.AboveLineAtRight,
            };
            _openpriceLineSeries = new HorizontalLineSeries(lineHeaderStyle);

            lineHeaderStyle = new ChartLineStyle()
            {
                Header = Res.GEN_SL,
                ShowAlways = false,
                LineThickness = 1,
                LineColor = Color.Transparent,
                HeaderFontSize = 14,
                HeaderStyle = ChartLineStyle.HeaderDrawStyle.AboveLineAtLeft,
                ValueStyle = ChartLineStyle.ValueDrawStyle.AboveLineAtRight,
            };
            _slLineSeries = new HorizontalLineSeries(lineHeaderStyle);

            lineHeaderStyle = new ChartLineStyle()
            {
                Header = Res.GEN_TP,
                ShowAlways = false,
                LineThickness = 1,
                LineColor = Color.Transparent,
                HeaderFontSize = 14,
                HeaderStyle = ChartLineStyle.HeaderDrawStyle.AboveLineAtLeft,
                ValueStyle = ChartLineStyle.ValueDrawStyle.AboveLineAtRight,
            };
            _tpLineSeries = new HorizontalLineSeries(lineHeaderStyle);

            // Each command receives the page as its parameter, and the handlers cast it to Page to
            // use its Navigation.
            this.CloseCommand = new Command((page) => this.CloseBinaryPosition(page));
            this.DeleteCommand = new Command((page) => this.DeletePendingOrder(page));

            this.ForexCloseCommand = new Command((page) => this.CloseForexPosition(page));
            this.ForexModifyCommand = new Command((page) => this.ModifyForexPosition(page));
        }

        public void PageAppearing()
        {
            // A fresh sound controller is created on every appearance because Dispose, run from
            // PageDisappearing, disposes and clears the previous one.
            _soundsController = new SoundsController();

            var position = _tradeItem as BinaryPosition;
            if (position != null)
            {
                if (position.Status == BinaryPositionStatus.LIVE)
                {
                    // The timer drives UpdatePositionState. Tick-tock starts here and is stopped
                    // in TradeManager_TradeItemUpdated on the first update that finds the status
                    // no longer LIVE.
                    _timer = new DradaRex.Trade.Timer(UpdatePositionState, null, 0, 500, false);

                    _soundsController.Play(SoundType.TickTock, true);
                }
                else
                {
                    // An already settled position gets no timer and no tick-tock. Marking the
                    // final sound as played keeps a later update from playing win or loss.
                    _isFinalSoundPlayed = true;
                    // A page shown again after the position settled drops the close it offered before.
                    this.UpdateCanCloseState();
                }
            }

            // Both series are filled from the same cached tick list for the item's symbol.
            var ticks = App.Controller.TradeManager.TicksCache.GetTicks(_tradeItem.Symbol);
            _bidTicksSeries.SetSeriesData(ticks);
            _askTicksSeries.SetSeriesData(ticks);

            // Zero stands for "not set". Binary items have no SL/TP, so both stay 0 and their
            // lines stay hidden, and a forex item without a stop or a target also leaves that line
            // hidden.
            decimal sl = 0;
            decimal tp = 0;

            var forexPosition = _tradeItem as ForexPosition;
            if (forexPosition != null)
            {
                sl = forexPosition.StopLoss;
                tp = forexPosition.TakeProfit;
            }
            else
            {
                var forexPendingOrder = _tradeItem as ForexPendingOrder;
                if (forexPendingOrder != null)
                {
                    sl = forexPendingOrder.StopLoss;
                    tp = forexPendingOrder.TakeProfit;
                }
            }


            // UpdateChartLineValue ignores a zero OpenPrice, so an item without an open price
            // shows no open line.
            UpdateChartLineValue("OpenPrice", _tradeItem.OpenPrice);

            if (sl != 0)
            {
                UpdateChartLineValue("SL", sl);
            }

            if (tp != 0)
            {
                UpdateChartLineValue("TP", tp);
            }

            // Dispose removes exactly these four handlers. Calling PageAppearing twice without
            // PageDisappearing in between would attach each handler twice, and it would then run
            // twice per event.
            App.Controller.TradeManager.Tick += TradeManager_Tick;
            App.Controller.TradeManager.TradeItemAdded += TradeManager_TradeItemAdded;
            App.Controller.TradeManager.TradeItemUpdated += TradeManager_TradeItemUpdated;
            App.Controller.TradeManager.TradeItemRemoved += TradeManager_TradeItemRemoved;
        }

        /// <summary>
        /// Releases everything PageAppearing set up. A later PageAppearing rebuilds the sound
        /// controller, timer and subscriptions.
        /// </summary>
        public void PageDisappearing()
        {
            Dispose();
        }

        #region FORM

        public Command CloseCommand { get; private set; }
        public Command DeleteCommand { get; private set; }

        public Command ForexCloseCommand { get; private set; }
        public Command ForexModifyCommand { get; private set; }

        public TradeItem TradeItem
        {
            get { return _tradeItem; }
        }

        public bool IsBinaryPosition
        {
            get { return _tradeItem is BinaryPosition; }
        }

        public bool IsBinaryPendingOrder
        {
            get { return _tradeItem is BinaryPendingOrder; }
        }

        public bool IsForexPosition
        {
            get { return _tradeItem is ForexPosition; }
        }

        public bool IsForexPendingOrder
        {
            get { return _tradeItem is ForexPendingOrder; }
        }

        public bool IsForexTradeItem
        {
            get { return _tradeItem is ForexPosition || _tradeItem is ForexPendingOrder; }
        }

        /// <summary>
        /// Both values are written only by UpdateCanCloseState, which raises OnPropertyChanged for
        /// them because these auto-properties notify nothing by themselves.
        /// </summary>
        public bool CanClosePosition { get; private set; }
        public decimal CloseNowProfit { get; private set; }

        /// <summary>
        /// Looked up on every read; 0 when the trade manager does not know the symbol.
        /// </summary>
        public int PricePrecision
        {
            get
            {
                var symbol = App.Controller.TradeManager.FindSymbol(_tradeItem.Symbol);
                return symbol != null ? (int)symbol.Precision : 0;
            }
        }

        #endregion

        #region EVENT HANDLERS

        void TradeManager_Tick(object sender, TickEventArgs e)
        {
            // Ticks for other symbols are ignored, and both series receive every matching tick.
            if (e.Symbol == _tradeItem.Symbol)
            {
                _bidTicksSeries.ProcessTick(e);
                _askTicksSeries.ProcessTick(e);
            }
        }

        /// <summary>
        /// Handles a binary pending order that has been filled: an added BinaryPosition with the
        /// same Id replaces the held order and gets its own timer. The three property changes let
        /// bindings switch from the pending-order view to the position view.
        /// </summary>
        void TradeManager_TradeItemAdded(object sender, TradeItemEventArgs e)
        {
            if (this.IsBinaryPendingOrder &&
                e.TradeItem.Id == _tradeItem.Id &&
                e.TradeItem is BinaryPosition)
            {
                _tradeItem = e.TradeItem as BinaryPosition;

                _timer = new DradaRex.Trade.Timer(UpdatePositionState, null, 0, 500, false);

                OnPropertyChanged("TradeItem");
                OnPropertyChanged("IsBinaryPosition");
                OnPropertyChanged("IsBinaryPendingOrder");
            }
        }

        void TradeManager_TradeItemUpdated(object sender, TradeItemEventArgs e)
        {
            // Status and SL/TP are read from the held _tradeItem, not from e.TradeItem; only the
            // Id of the event's item is used.
            if (e.TradeItem.Id == _tradeItem.Id)
            {
                var sl = 0M;
                var tp = 0M;

                var position = _tradeItem as BinaryPosition;
                if (position != null)
                {
                    // Runs once, on the first update that finds the position no longer LIVE. It
                    // stops tick-tock and plays Win or Loss; any other settled status stops the
                    // sound and plays nothing.
                    if (!_isFinalSoundPlayed && position.Status != BinaryPositionStatus.LIVE)
                    {
                        _soundsController.Stop();

                        _isFinalSoundPlayed = true;
                        if (position.Status == BinaryPositionStatus.WIN)
                        {
                            _soundsController.Play(SoundType.Win, false);
                        }
                        
                        if (position.Status == BinaryPositionStatus.LOSS)
                        {
                            _soundsController.Play(SoundType.Loss, false);
                        }
                    }
                }
                else
                {
                    var forexPosition = _tradeItem as ForexPosition;
                    if (forexPosition != null)
                    {
                        sl = forexPosition.StopLoss;
                        tp = forexPosition.TakeProfit;
                    }
                    else
                    {
                        var forexPendingOrder = _tradeItem as ForexPendingOrder;
                        if (forexPendingOrder != null)
                        {
                            sl = forexPendingOrder.StopLoss;
                            tp = forexPendingOrder.TakeProfit;
                        }
                    }
                }

                // Always applied. A binary position, whose sl and tp stay 0, or a forex item whose
                // stop or target was cleared hides that line, and a new non-zero value moves the
                // line and shows it.
                UpdateChartLineValue("SL", sl);
                UpdateChartLineValue("TP", tp);
            }
        }

        void TradeManager_TradeItemRemoved(object sender, TradeItemEventArgs e)
        {
        }

        #endregion

        #region PRIVATE

        /// <summary>
        /// Each case reads the line's current style, sets its visibility and colour, and stores the
        /// style back; the value is set only when non-zero. For OpenPrice a zero leaves the line as
        /// it is, while for SL and TP a zero hides the line but keeps its old value. Any other name
        /// does nothing.
        /// </summary>
        void UpdateChartLineValue(string lineName, decimal value)
        {
            switch (lineName)
            {
                case "OpenPrice":
                    {
                        if (value != 0)
                        {
                            var ls = _openpriceLineSeries.GetLineStyle();
                            ls.ShowAlways = true;
                            ls.LineColor = App.Theme.OpenPriceLineColor;
                            _openpriceLineSeries.SetValue(value);
                            _openpriceLineSeries.SetLineStyle(ls);
                        }
                        
                        break;
                    }
                case "SL":
                    {
                        if (value != 0)
                        {
                            var ls = _slLineSeries.GetLineStyle();
                            ls.ShowAlways = true;
                            ls.LineColor = App.Theme.StopLossLineColor;
                            _slLineSeries.SetValue(value);
                            _slLineSeries.SetLineStyle(ls);
                        }
                        else
                        {
                            var ls = _slLineSeries.GetLineStyle();
                            ls.ShowAlways = false;
                            ls.LineColor = Color.Transparent;
                            _slLineSeries.SetLineStyle(ls);
                        }
                        break;
                    }
                case "TP":
                    {
                        if (value != 0)
                        {
                            var ls = _tpLineSeries.GetLineStyle();
                            ls.ShowAlways = true;
                            ls.LineColor = App.Theme.TakeProfitLineColor;
                            _tpLineSeries.SetValue(value);
                            _tpLineSeries.SetLineStyle(ls);
                        }
                        else
                        {
                            var ls = _tpLineSeries.GetLineStyle();
                            ls.ShowAlways = false;
                            ls.LineColor = Color.Transparent;
                            _tpLineSeries.SetLineStyle(ls);
                        }
                        break;
                    }
            }
        }

        void UpdatePositionState(object state)
        {
            // Both helpers cast _tradeItem straight to BinaryPosition and would throw for any
            // other item, so they are skipped unless the item is a binary position. Their work is
            // posted to the main thread because it raises property changes bound to the page.
            if (!(_tradeItem is BinaryPosition))
            {
                return;
            }

            Device.BeginInvokeOnMainThread(() =>
            {
                this.UpdatePositionLeftSeconds();
                this.UpdateCanCloseState();
            });
        }

        void UpdatePositionLeftSeconds()
        {
            var position = (BinaryPosition)_tradeItem;

            if (position.Status == BinaryPositionStatus.LIVE)
            {
                // The local clock shifted by ServerTimeDiff gives server time, so expiry is
                // compared on the server's clock.
                var timeNow = DateTime.Now + position.ServerTimeDiff;

                // Rounded to whole seconds: expiry 12:00:10 with server time 12:00:07.6 gives 2.4,
                // stored as 2. After expiry the result is negative and the last stored count is
                // left unchanged.
                var remainderSeconds = (int)Math.Round((position.ExpiryTime - timeNow).TotalSeconds);
                if (remainderSeconds >= 0)
                {
                    position.UpdateLeftSeconds(remainderSeconds);
                }
            }
        }

        /// <summary>
        /// Decides whether a live binary position may be closed early and what that close would
        /// yield; a negative CloseNowProfit is a cost. Once the position is no longer LIVE, closing
        /// is switched off.
        /// </summary>
        void UpdateCanCloseState()
        {
            var position = (BinaryPosition)_tradeItem;

            if (position.Status == BinaryPositionStatus.LIVE)
            {
                var timeClose = DateTime.Now + position.ServerTimeDiff;

                // The freeze window applies only when manual close is enabled and
                // FreezeTimeSeconds is positive. With a 5 s freeze, open at 12:00:00 and expiry at
                // 12:01:00, closing is refused before 12:00:05 and after 12:00:55, and
                // CloseNowProfit keeps its previous value.
                if (position.ManualCloseMode != BinaryPositionManualCloseMode.Disabled && position.FreezeTimeSeconds > 0)
                {
                    if ((timeClose - position.OpenTime).TotalSeconds < position.FreezeTimeSeconds ||
                    (position.ExpiryTime - timeClose).TotalSeconds < position.FreezeTimeSeconds)
                    {
                        this.CanClosePosition = false;
                        OnPropertyChanged("CanClosePosition");

                        return;
                    }
                }

                // Static mode charges a flat commission and always allows closing: volume 100 at
                // commission 0.02 gives CloseNowProfit -2. The percent fields are multiplied in
                // directly as fractions. In Disabled mode neither branch runs, so both properties
                // keep their last values.
                if (position.ManualCloseMode == BinaryPositionManualCloseMode.Static)
                {
                    var commission = position.Volume * position.ManualCloseCommissionPercent;

                    this.CanClosePosition = true;
                    this.CloseNowProfit = -commission;

                    OnPropertyChanged("CanClosePosition");
                    OnPropertyChanged("CloseNowProfit");
                }
                else if (position.ManualCloseMode == BinaryPositionManualCloseMode.Dynamic)
                {
                    // The share of the position's lifetime already elapsed: a position opened 60 s
                    // before expiry and now 30 s in gives 0.5. It is cast to decimal so it can mix
                    // with the decimal money fields.
                    var expiryProgress = (decimal)((timeClose - position.OpenTime).TotalMilliseconds /
                         (position.ExpiryTime - position.OpenTime).TotalMilliseconds);

                    // Winning: the profit is earned pro rata, minus commission. Volume 100,
                    // ProfitPercent 0.8, progress 0.5 and commission 0.02 give 40 - 2 = 38, which
                    // is closable. A negative result is still published, but closing is refused.
                    if (position.GetWinState() == true)
                    {
                        var cp = position.Volume * position.ProfitPercent * expiryProgress;
                        cp = cp - position.Volume * position.ManualCloseCommissionPercent;

                        if (cp < 0)
                        {
                            this.CanClosePosition = false;
                            this.CloseNowProfit = cp;
                        }
                        else
                        {
                            this.CanClosePosition = true;
                            this.CloseNowProfit = cp;
                        }
                    }
                    else
                    {
                        // Losing: cv is what would remain after a full loss, and cp grows with
                        // elapsed time plus commission. Volume 100, LossPercent 0.9, progress 0.5
                        // and commission 0.02 give cv 10 and cp 5 + 2 = 7, closable with
                        // CloseNowProfit -7. With LossPercent 1.0, cv is 0 and any commission
                        // makes cp exceed it, so closing is refused.
                        var cv = position.Volume - position.Volume * position.LossPercent;
                        var cp = cv * expiryProgress + position.Volume * position.ManualCloseCommissionPercent;

                        if (cp > cv)
                        {
                            this.CanClosePosition = false;
                            this.CloseNowProfit = -cp;
                        }
                        else
                        {
                            this.CanClosePosition = true;
                            this.CloseNowProfit = -cp;
                        }
                    }

                    OnPropertyChanged("CanClosePosition");
                    OnPropertyChanged("CloseNowProfit");
                }
            }
            else
            {
                // The close callback in CloseBinaryPosition acts only on error, so after a
                // successful close the loading overlay is hidden here, on the first timer pass
                // after the position leaves LIVE.
                if (_isClosing)
                {
                    _isClosing = false;
                    App.Controller.UserDialogService.HideLoading();
                }

                this.CanClosePosition = false;
                OnPropertyChanged("CanClosePosition");
            }
        }

        /// <summary>
        /// Acts only on a binary position while CanClosePosition is true. The overlay shown here
        /// stays up until the position settles (see UpdateCanCloseState) or the request reports an
        /// error.
        /// </summary>
        void CloseBinaryPosition(object page)
        {
            var navigation = ((Page)page).Navigation;

            var binaryPosition = _tradeItem as BinaryPosition;
            if (binaryPosition != null)
            {
                if (this.CanClosePosition)
                {
                    _isClosing = true;
                    App.Controller.UserDialogService.ShowLoading(string.Empty, null);

                    App.Controller.TradeManager.RequestBinaryClosePosition(binaryPosition.Id, (error) =>
                    {
                        if (error != null)
                        {
                            _isClosing = false;
                            App.Controller.UserDialogService.HideLoading();
                            App.ShowErrorMessage(Utils.GetErrorDescription(error));
                        }
                    });
                }
            }
        }

        /// <summary>
        /// The overlay is hidden whatever the outcome. On success a toast shows the order Id and
        /// this page is popped.
        /// </summary>
        void DeletePendingOrder(object page)
        {
            var navigation = ((Page)page).Navigation;

            var pendingOrder = _tradeItem as BinaryPendingOrder;
            if (pendingOrder != null)
            {
                App.Controller.UserDialogService.ShowLoading(string.Empty, null);

                App.Controller.TradeManager.RequestBinaryRemovePendingOrder(pendingOrder.Id, (error) =>
                {
                    App.Controller.UserDialogService.HideLoading();

                    if (error == null)
                    {
                        App.Controller.UserDialogService.Toast(string.Format(Res.MSG_PendingOrderDeleted, pendingOrder.Id), null);

                        navigation.PopAsync();
                    }
                    else
                    {
                        App.ShowErrorMessage(Utils.GetErrorDescription(error));
                    }
                });
            }
        }

        /// <summary>
        /// A forex pending order is removed in place, and the page is popped on success. A forex
        /// position instead opens the close page, which needs the symbol as a forex Symbol, so
        /// nothing happens when the lookup fails or returns another symbol type.
        /// </summary>
        void CloseForexPosition(object page)
        {
            var navigation = ((Page)page).Navigation;

            if (_tradeItem is ForexPendingOrder)
            {
                App.Controller.UserDialogService.ShowLoading(string.Empty, null);
                App.Controller.TradeManager.RequestRemovePendingOrder(_tradeItem.Id, (pendingOrder, dealId, error) =>
                {
                    App.Controller.UserDialogService.HideLoading();

                    if (error == null)
                    {
                        App.Controller.UserDialogService.Toast(string.Format(Res.MSG_PendingOrderDeleted, _tradeItem.Id), null);
                        navigation.PopAsync();
                    }
                    else
                    {
                        App.ShowErrorMessage(Utils.GetErrorDescription(error));
                    }
                });
            }
            else
            {
                var p = _tradeItem as ForexPosition;
                if (p != null)
                {
                    var s = App.Controller.TradeManager.FindSymbol(_tradeItem.Symbol) as Symbol;
                    if (s != null)
                    {
                        navigation.PushAsync(new PositionForexClosePage(new PositionForexClosePageViewModel(p, s)));
                    }
                }
            }
        }

        /// <summary>
        /// Opens the modify page for either a forex position or a forex pending order; binary items
        /// and unknown symbols are ignored.
        /// </summary>
        void ModifyForexPosition(object page)
        {
            var navigation = ((Page)page).Navigation;

            var s = App.Controller.TradeManager.FindSymbol(_tradeItem.Symbol) as Symbol;
            if (this.IsForexTradeItem && s != null)
            {
                navigation.PushAsync(new PositionForexModifyPage(new PositionForexModifyPageViewModel(_tradeItem, s)));
            }
        }

        #endregion

        #region CHART

        TicksSeries _bidTicksSeries;
        TicksSeries _askTicksSeries;
        HorizontalLineSeries _openpriceLineSeries;
        HorizontalLineSeries _slLineSeries;
        HorizontalLineSeries _tpLineSeries;

        /// <summary>
        /// Builds a new array on every read, always holding the same five series instances in the
        /// same order: bid, ask, open price, SL, TP.
        /// </summary>
        public ChartSeries[] ChartSeries
        {
            get
            {
                return new ChartSeries[]
                {
                    _bidTicksSeries,
                    _askTicksSeries,
                    _openpriceLineSeries,
                    _slLineSeries,
                    _tpLineSeries
                };
            }
        }

        #endregion

        #region IDisposable

        /// <summary>
        /// Created in PageAppearing and released in Dispose; null before the first appearance and
        /// after disposal.
        /// </summary>
        SoundsController _soundsController = null;

        /// <summary>
        /// Removing a handler that is not attached does nothing, so Dispose may run more than once
        /// or before PageAppearing. Exceptions from disposing the sound controller or the timer are
        /// swallowed, and the nulled fields make a repeat call skip them.
        /// </summary>
        public void Dispose()
        {
            App.Controller.TradeManager.Tick -= TradeManager_Tick;
            App.Controller.TradeManager.TradeItemAdded -= TradeManager_TradeItemAdded;
            App.Controller.TradeManager.TradeItemUpdated -= TradeManager_TradeItemUpdated;
            App.Controller.TradeManager.TradeItemRemoved -= TradeManager_TradeItemRemoved;

            try
            {
                _soundsController?.Dispose();
                _soundsController = null;
                _timer?.Dispose();
                _timer = null;
            }
            catch
            {
            }
        }

        #endregion
    }
}
