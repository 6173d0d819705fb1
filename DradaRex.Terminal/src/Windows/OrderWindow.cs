/*
 * Drives a window that either places a new market or pending order for a chosen symbol, or edits,
 * closes or removes an existing position or pending order. Show(Symbol) and Show(TradeItem) pick
 * the mode: a null _tradeItem means a new order, otherwise the item's type decides which rows and
 * buttons appear. Symbol Bid changes, tick events and every input edit go through
 * UpdateOperationsButtons, which enables only the buttons whose prices and volume pass validation.
 * Each trade request first freezes the controls, then reports the callback's result in a message
 * box and closes the window.
 */
namespace DradaRex.Terminal.Windows {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using DradaRex.Core;
    using DradaRex.Terminal.Localization;
    using DradaRex.Terminal.Model;

    public partial class OrderWindow {
        /// <summary>
        /// Set by the instrument combo's selection change or by Show(TradeItem); while non-null and
        /// the combo picked it, its PropertyChanged is subscribed and must be detached before
        /// replacing it.
        /// </summary>
        private Symbol _symbol;
        /// <summary>
        /// Null in new-order mode; otherwise the position or pending order being edited, which
        /// UpdateOperationsButtons uses to choose the modify/close checks over the buy/sell checks.
        /// </summary>
        private TradeItem _tradeItem;

        /// <summary>
        /// Sets the new-order layout: the trailing-stop and both modify rows start with zero
        /// height, and Show(TradeItem) reopens the ones it needs.
        /// </summary>
        public OrderWindow() { InitializeComponent();
            Height = 330f;

            rowTrailingStop.Height = new GridLength(0f);
            rowModifyClosePosition.Height = new GridLength(0f);
            rowModifyDeletePendingOrder.Height = new GridLength(0f);

            // Expiry can only be edited when the account allows pending orders to expire.
            dateTimePickerExpiry.IsEnabled = TradeManager.Instance.Account.EnableExpirationPendingOrders;
            // The subscription is to a singleton, so OnClosed must remove it or the window stays
            // reachable and keeps receiving ticks.
            TradeManager.Instance.Tick += TradeManager_Tick;
        }

        /// <summary>
        /// Order type index 0 is a market order and index 1 a pending order; the rows, the
        /// open-price seeding and the validation branch all hinge on this.
        /// </summary>
        private bool IsPendingOrder => comboBoxOrderType.SelectedIndex == 1;

        private void OrderWindow_Loaded(object sender, RoutedEventArgs e) { }

        /// <summary>
        /// New-order entry point; _symbol is not assigned here but when the instrument combo raises
        /// its selection change.
        /// </summary>
        public void Show(Symbol symbol) {
            // ToList hands the combo its own list rather than the manager's collection.
            comboBoxInstrument.ItemsSource = TradeManager.Instance.Symbols.ToList();
            LayoutRoot.DataContext = symbol;
            Show();
        }

        /// <summary>
        /// Edit entry point; the title reads like "Position #42 Buy 1.00 EURUSD", with the type
        /// word taken from Strings.
        /// </summary>
        public void Show(TradeItem tradeItem) {
            Title = string.Format("{0} #{1} {2} {3:N2} {4}",
                tradeItem is Position
                    ? Strings.GEN_Position
                    : Strings.GEN_PendingOrder,
                tradeItem.Id,
                CustomEnumTypeConverter<TradeCommand>.GetDescription(tradeItem.Command),
                tradeItem.Volume,
                tradeItem.Symbol);

            comboBoxInstrument.ItemsSource = TradeManager.Instance.Symbols;
            // The instrument of an existing item cannot be changed.
            comboBoxInstrument.IsEnabled = false;
            // If the item's symbol is not found, or is not a Symbol, the window opens with
            // everything frozen so nothing can be sent.
            _symbol = TradeManager.Instance.FindSymbol(tradeItem.Symbol) as Symbol;
            if (_symbol == null) {
                FreezeControls();
            } else {
                LayoutRoot.DataContext = _symbol;
            }
            _tradeItem = tradeItem;
            // Order type and buy/sell rows are hidden because the item's command is fixed.
            rowOrderType.Height = new GridLength(0f);
            rowSellBuy.Height = new GridLength(0f);

            // Setting Maximum to the current volume lets the lot field only shrink, which is how a
            // partial close is requested.
            numericLots.Value = tradeItem.Volume;
            numericLots.Maximum = tradeItem.Volume;
            if (tradeItem is Position) {
                var position = tradeItem as Position;
                numericStopLoss.Value = position.StopLoss;
                numericTakeProfit.Value = position.TakeProfit;
                numericTrailingStop.Value = position.TrailingStop;

                // Positions get the Modify/Close row.
                rowModifyClosePosition.Height = new GridLength(30f);
            }

            if (tradeItem is PendingOrder) {
                // Selecting index 1 switches IsPendingOrder on, so validation takes the
                // pending-order branch and the open-price row shows.
                comboBoxOrderType.SelectedIndex = 1;

                var pendingOrder = tradeItem as PendingOrder;
                numericStopLoss.Value = pendingOrder.StopLoss;
                numericTakeProfit.Value = pendingOrder.TakeProfit;
                numericTrailingStop.Value = pendingOrder.TrailingStop;
                numericOpenPrice.Value = pendingOrder.OpenPrice;
                dateTimePickerExpiry.Value = pendingOrder.Expiration;

                // A pending order's volume cannot be edited here.
                numericLots.IsEnabled = false;

                rowPendingOrderDetails.Height = new GridLength(30f);
                rowModifyDeletePendingOrder.Height = new GridLength(30f);
            }

            Show();
        }

        /// <summary>
        /// Undoes the subscriptions made by the constructor and by the instrument selection, and
        /// releases the combo's item source before returning focus to the owner window.
        /// </summary>
        protected override void OnClosed(EventArgs e) {
            base.OnClosed(e);
            if (_symbol != null) {
                _symbol.PropertyChanged -= _symbol_PropertyChanged;
            }
            TradeManager.Instance.Tick -= TradeManager_Tick;
            comboBoxInstrument.ItemsSource = null;
            Owner.Activate();
        }

        /// <summary>
        /// Ticks for other symbols are ignored; only the selected symbol's bid/ask are appended to
        /// the chart.
        /// </summary>
        private void TradeManager_Tick(object sender, TickEventArgs e) {
            if (_symbol == null)
                return;

            if (e.Symbol == _symbol.Symbol)
                tickChart.AddValue((double) e.Bid, (double) e.Ask);
        }

        /// <summary>
        /// Moves the PropertyChanged subscription from the old symbol to the new one, so only the
        /// selected symbol's Bid updates refresh the buttons.
        /// </summary>
        private void comboBoxInstrument_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e) {
            if (_symbol != null) {
                _symbol.PropertyChanged -= _symbol_PropertyChanged;
            }

            if (comboBoxInstrument.SelectedItem == null)
                return;

            _symbol = (Symbol) comboBoxInstrument.SelectedItem;
            _symbol.PropertyChanged += _symbol_PropertyChanged;
            // A pending order's open price is seeded with the current rounded Bid.
            if (IsPendingOrder) {
                numericOpenPrice.Value = _symbol.RoundPrice(_symbol.Bid);
            }

            // The message shows the minimum distance in points that prices must keep from the
            // market.
            textBlockPriceMessage.Text = string.Format(Strings.MSG_PricesDiff, _symbol.InstrumentInfo.LimitStopLevel);

            UpdateContentSlTpButtons();
            InitializeTickChart();
        }

        /// <summary>
        /// Shows the open-price/expiry row only for pending orders and reseeds the open price from
        /// Bid whenever pending is selected.
        /// </summary>
        private void comboBoxOrderType_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e) {
            rowPendingOrderDetails.Height = new GridLength(comboBoxOrderType.SelectedIndex == 0 ? 0 : 30);
            if (IsPendingOrder && _symbol != null) {
                numericOpenPrice.Value = _symbol.RoundPrice(_symbol.Bid);
            }

            UpdateOperationsButtons();
        }

        /// <summary>
        /// A change that touches only Ask does not refresh anything here.
        /// </summary>
        private void _symbol_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
            if (e.PropertyName == "Bid") { // Only based on Bid, not on server events
                UpdateContentSlTpButtons();
                UpdateOperationsButtons();
            }
        }

        /// <summary>
        /// This and the following ValueChanged handlers re-run validation on every edit, so the
        /// action buttons always reflect the current inputs.
        /// </summary>
        private void numericLots_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e) {
            UpdateOperationsButtons();
        }

        private void numericStopLoss_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e) {
            UpdateOperationsButtons();
        }

        private void numericTakeProfit_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e) {
            UpdateOperationsButtons();
        }

        private void numericOpenPrice_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e) {
            UpdateOperationsButtons();
        }

        private void dateTimePickerExpiry_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e) {
            UpdateOperationsButtons();
        }

        /// <summary>
        /// Fills stop loss with the mid price shown on the button; the take-profit handler does the
        /// same.
        /// </summary>
        private void buttonSetStopLossPrice_Click(object sender, RoutedEventArgs e) {
            numericStopLoss.Value = GetAveragePrice();
        }

        private void buttonSetTakeProfitPrice_Click(object sender, RoutedEventArgs e) {
            numericTakeProfit.Value = GetAveragePrice();
        }

        /// <summary>
        /// Clears the chart, sets its decimal precision and replays cached ticks so the chart is
        /// not empty until the next live tick; a null cache list leaves it empty.
        /// </summary>
        private void InitializeTickChart() {
            tickChart.ClearValues();
            tickChart.ValuesPrecision = (int) _symbol.Precision;
            List<TickEventArgs> ticks = TradeManager.Instance.TicksCache.GetTicks(_symbol.Symbol);
            if (ticks != null) {
                foreach (var symbolInfo in ticks) {
                    tickChart.AddValue((double) symbolInfo.Bid, (double) symbolInfo.Ask);
                }
                // When more ticks were replayed than the chart keeps, the axis is recalculated.
                if (ticks.Count > tickChart.MaxValuesCount) { //re-adjust axis if required
                    tickChart.AdjustAxis();
                }
            }
        }

        /// <summary>
        /// Mid price rounded to the symbol's precision, then passed through RoundPrice; e.g. Bid
        /// 1.10003 and Ask 1.10011 at precision 5 give 1.10007. Returns 0 without a symbol.
        /// </summary>
        private decimal GetAveragePrice() {
            if (_symbol != null)
                return _symbol.RoundPrice(Math.Round((_symbol.Bid + _symbol.Ask) / 2, (int) _symbol.Precision));
            return 0;
        }

        /// <summary>
        /// Falls back to five decimals when no symbol is selected.
        /// </summary>
        private string GetPriceFormat() {
            if (_symbol != null)
                return _symbol.PriceFormat;
            return "N5";
        }

        /// <summary>
        /// A disabled stop-loss field means the controls are frozen, so the labels are left as they
        /// are.
        /// </summary>
        private void UpdateContentSlTpButtons() {
            if (!numericStopLoss.IsEnabled)
                return;

            decimal averagePrice = GetAveragePrice();
            buttonSetStopLossPrice.Content = averagePrice.ToString(GetPriceFormat());
            buttonSetTakeProfitPrice.Content = averagePrice.ToString(GetPriceFormat());
        }

        /// <summary>
        /// Dispatches validation by mode: no symbol does nothing, no trade item validates a new
        /// order, otherwise the pending-order or position checks run.
        /// </summary>
        private void UpdateOperationsButtons() {
            if (_symbol == null)
                return;

            if (_tradeItem == null) {
                UpdateBuySellButtons();
                return;
            }

            if (IsPendingOrder) {
                UpdateModifyPendingOrderButtons();
            } else {
                UpdateModifyClosePositionButtons();
            }
        }

        /// <summary>
        /// Starts from enabled market labels, then narrows. Missing inputs count as 0, and 0 for
        /// stop loss or take profit means none and skips the distance check.
        /// </summary>
        private void UpdateBuySellButtons() {
            buttonBuy.IsEnabled = true;
            buttonSell.IsEnabled = true;
            buttonBuy.Content = Strings.GEN_Buy;
            buttonSell.Content = Strings.GEN_Sell;

            var lots = numericLots.Value ?? 0;
            decimal stopLoss = numericStopLoss.Value ?? 0;
            decimal takeProfit = numericTakeProfit.Value ?? 0;
            decimal trailingStop = numericTrailingStop.Value ?? 0;
            // x is the minimum distance in price units; e.g. a level of 10 with a point of 0.0001
            // gives 0.0010.
            decimal x = _symbol.InstrumentInfo.LimitStopLevel * _symbol.Point;

            bool stopLossPrice = _symbol.ValidatePrice(stopLoss);
            bool takeProfitPrice = _symbol.ValidatePrice(takeProfit);
            bool trailingStopPrice = _symbol.ValidatePrice(trailingStop);
            bool validVolume = lots >= _symbol.InstrumentInfo.MinVolume && lots <= _symbol.InstrumentInfo.MaxVolume;
            // Volume must be a whole number of steps, compared after scaling by 100; with step
            // 0.1, lots 0.3 gives 30 % 10 = 0 (valid) while 0.15 gives 15 % 10 = 5 (invalid).
            validVolume &= lots * 100 % ( _symbol.InstrumentInfo.StepVolume * 100 ) == 0;

            if (IsPendingOrder) {
                bool priceValid = _symbol.ValidatePrice(numericOpenPrice.Value ?? 0);
                bool valid = validVolume && stopLossPrice && takeProfitPrice && trailingStopPrice && priceValid;

                // Both buttons stay disabled unless the open price lies at least x away from the
                // market on one side.
                buttonBuy.IsEnabled = false;
                buttonSell.IsEnabled = false;

                // With Ask 1.1000 and x 0.0010, an open price of 1.1010 or more makes the buttons
                // Buy Stop and Sell Limit.
                if (numericOpenPrice.Value >= _symbol.Ask + x && numericOpenPrice.Value != null) {
                    buttonBuy.IsEnabled = valid;
                    buttonSell.IsEnabled = valid;

                    buttonBuy.Content = Strings.GEN_BuyStop;
                    buttonSell.Content = Strings.GEN_SellLimit;
                }

                // With Bid 1.0998 and x 0.0010, an open price of 1.0988 or less makes them Buy
                // Limit and Sell Stop; a price between the two bands leaves both disabled, and if
                // both conditions hold this one wins.
                if (numericOpenPrice.Value <= _symbol.Bid - x && numericOpenPrice.Value != null) {
                    buttonBuy.IsEnabled = valid;
                    buttonSell.IsEnabled = valid;

                    buttonBuy.Content = Strings.GEN_BuyLimit;
                    buttonSell.Content = Strings.GEN_SellStop;
                }

                // A set expiry must still lie in the future for either button to stay enabled.
                if (buttonBuy.IsEnabled && dateTimePickerExpiry.Value.HasValue) {
                    buttonBuy.IsEnabled = dateTimePickerExpiry.Value.Value > DateTime.Now;
                    buttonSell.IsEnabled = dateTimePickerExpiry.Value.Value > DateTime.Now;
                }

            } else {
                // Market buys are checked against Ask: stop loss at least x below and take profit
                // at least x above.
                bool buyValid = stopLossPrice && takeProfitPrice && trailingStopPrice;
                buyValid &= stopLoss == 0 || stopLoss <= (_symbol.Ask - x);
                buyValid &= takeProfit == 0 || takeProfit >= (_symbol.Ask + x);

                // Market sells are checked against Bid with the directions reversed.
                bool sellValid = stopLossPrice && takeProfitPrice && trailingStopPrice;
                sellValid &= stopLoss == 0 || stopLoss >= (_symbol.Bid + x);
                sellValid &= takeProfit == 0 || takeProfit <= (_symbol.Bid - x);

                buttonBuy.IsEnabled = buyValid && validVolume;
                buttonSell.IsEnabled = sellValid && validVolume;
            }
        }

        /// <summary>
        /// Modify requires the lot field to still equal the position volume; Close is allowed for
        /// the full volume, or for a changed volume within limits and on a step, which requests a
        /// partial close.
        /// </summary>
        private void UpdateModifyClosePositionButtons() {
            decimal stopLoss = numericStopLoss.Value ?? 0;
            decimal takeProfit = numericTakeProfit.Value ?? 0;
            decimal trailingStop = numericTrailingStop.Value ?? 0;
            decimal x = _symbol.InstrumentInfo.LimitStopLevel * _symbol.Point;

            bool stopLossPrice = _symbol.ValidatePrice(stopLoss);
            bool takeProfitPrice = _symbol.ValidatePrice(takeProfit);
            bool trailingStopPrice = _symbol.ValidatePrice(trailingStop);

            bool valid = stopLossPrice && takeProfitPrice && trailingStopPrice &&
                         numericLots.Value == _tradeItem.Volume;

            bool validVolume = true;
            if (numericLots.Value != _tradeItem.Volume) {
                decimal lots = numericLots.Value ?? 0;
                validVolume = lots >= _symbol.InstrumentInfo.MinVolume && lots <= _symbol.InstrumentInfo.MaxVolume;
                validVolume &= lots * 100 % ( _symbol.InstrumentInfo.StepVolume * 100 ) == 0;
            }

            // Buy positions are measured from Ask; any other command is treated as a sell and
            // measured from Bid.
            if (_tradeItem.Command == TradeCommand.Buy) {
                decimal ask = _symbol.Ask;
                valid &= stopLoss == 0 || stopLoss <= ask - x;
                valid &= takeProfit == 0 || takeProfit >= ask + x;
            } else {
                decimal bid = _symbol.Bid;
                valid &= stopLoss == 0 || stopLoss >= bid + x;
                valid &= takeProfit == 0 || takeProfit <= bid - x;
            }

            buttonModifyPosition.IsEnabled = valid && validVolume;
            buttonClosePosition.IsEnabled = validVolume;
        }

        /// <summary>
        /// Stop loss and take profit are measured from the order's own open price, not the market;
        /// buy-stop and buy-limit orders need SL below and TP above it, all others the reverse.
        /// </summary>
        private void UpdateModifyPendingOrderButtons() {
            decimal stopLoss = numericStopLoss.Value ?? 0;
            decimal takeProfit = numericTakeProfit.Value ?? 0;
            decimal trailingStop = numericTrailingStop.Value ?? 0;
            decimal openPrice = numericOpenPrice.Value ?? 0;
            decimal x = _symbol.InstrumentInfo.LimitStopLevel * _symbol.Point;

            bool stopLossPrice = _symbol.ValidatePrice(stopLoss);
            bool takeProfitPrice = _symbol.ValidatePrice(takeProfit);
            bool trailingStopPrice = _symbol.ValidatePrice(trailingStop);
            bool openPricePrice = _symbol.ValidatePrice(openPrice);

            if (_tradeItem.Command == TradeCommand.BuyStop || _tradeItem.Command == TradeCommand.BuyLimit) {
                stopLossPrice &= stopLoss == 0 || stopLoss <= openPrice - x;
                takeProfitPrice &= takeProfit == 0 || takeProfit >= openPrice + x;
            } else {
                stopLossPrice &= stopLoss == 0 || stopLoss >= openPrice + x;
                takeProfitPrice &= takeProfit == 0 || takeProfit <= openPrice - x;
            }

            buttonModifyPendingOrder.IsEnabled = false;

            // Here the open price must be strictly more than x from the market, unlike new orders,
            // which accept exactly x; e.g. Ask 1.1000, x 0.0010 needs above 1.1010.
            if (openPrice > _symbol.Ask + x) {
                buttonModifyPendingOrder.IsEnabled = stopLossPrice && takeProfitPrice && trailingStopPrice && openPricePrice;
            }

            if (openPrice < _symbol.Bid - x) {
                buttonModifyPendingOrder.IsEnabled = stopLossPrice && takeProfitPrice && trailingStopPrice && openPricePrice;
            }

            // An expiry in the past disables the modify button.
            if (dateTimePickerExpiry.Value.HasValue && buttonModifyPendingOrder.IsEnabled) {
                buttonModifyPendingOrder.IsEnabled = dateTimePickerExpiry.Value.Value > DateTime.Now;
            }
        }

        /// <summary>
        /// Called before every request and when the symbol is missing: it detaches the Bid listener
        /// so price updates cannot re-enable buttons, and disables the inputs and actions while the
        /// request is pending.
        /// </summary>
        private void FreezeControls() {
            if (_symbol != null) {
                _symbol.PropertyChanged -= _symbol_PropertyChanged;
            }

            comboBoxInstrument.IsEnabled = false;
            comboBoxOrderType.IsEnabled = false;
            numericLots.IsEnabled = false;
            numericStopLoss.IsEnabled = false;
            numericTakeProfit.IsEnabled = false;
            numericTrailingStop.IsEnabled = false;
            buttonBuy.IsEnabled = false;
            buttonSell.IsEnabled = false;
            buttonClosePosition.IsEnabled = false;
            buttonModifyPosition.IsEnabled = false;
            buttonRemovePendingOrder.IsEnabled = false;
            buttonModifyPendingOrder.IsEnabled = false;
            buttonSetStopLossPrice.IsEnabled = false;
            buttonSetTakeProfitPrice.IsEnabled = false;
            // The bid/ask texts are set to fixed values, or cleared when there is no symbol.
            textBlockBid.Text = _symbol == null ? null : _symbol.Bid.ToString();
            textBlockAsk.Text = _symbol == null ? null : _symbol.Ask.ToString();

            // Fix for disabled state:
            textBlockBid.Foreground = textBlockBid.Foreground;
            textBlockAsk.Foreground = textBlockAsk.Foreground;
        }

        private void buttonSell_Click(object sender, RoutedEventArgs e) {
            OpenOrder(TradeCommand.Sell);
        }

        private void buttonBuy_Click(object sender, RoutedEventArgs e) {
            OpenOrder(TradeCommand.Buy);
        }

        /// <summary>
        /// Market orders use Bid for sells and Ask for buys; pending orders replace that with the
        /// entered open price. Inputs are read after freezing, and each callback closes the window
        /// after its message.
        /// </summary>
        private void OpenOrder(TradeCommand command) {
            if (_symbol == null)
                return;

            FreezeControls();

            string symbol = _symbol.Symbol;
            decimal lots = numericLots.Value ?? 0;
            decimal price = command == TradeCommand.Sell ? _symbol.Bid : _symbol.Ask;
            decimal stopLoss = numericStopLoss.Value ?? 0;
            decimal takeProfit = numericTakeProfit.Value ?? 0;
            decimal trailingStop = numericTrailingStop.Value ?? 0;

            if (IsPendingOrder) {
                price = numericOpenPrice.Value ?? 0;
                DateTime? expiration = null;
                if (dateTimePickerExpiry.Value != null) {
                    expiration = dateTimePickerExpiry.Value;
                    // SpecifyKind only relabels the picked time as UTC; the clock value is not
                    // converted.
                    expiration = DateTime.SpecifyKind(expiration.Value, DateTimeKind.Utc);
                }

                TradeManager.Instance.RequestPendingOrder(command, symbol, lots, price, stopLoss, takeProfit, trailingStop, null, expiration, null,
                    (pendingOrderInfo, dealerRequestId, failReason) => {
                        // If the window is no longer loaded when the reply arrives, no message is
                        // shown and it is not closed again.
                        if (!IsLoaded) return;

                        if (failReason != null) {
                            App.ShowMessageBox(this, string.Format(Strings.MSG_PendingOrderFailed, failReason));
                        } else {
                            string msg = string.Format(Strings.MSG_PendingOrderCreated, pendingOrderInfo.Id,
                                CustomEnumTypeConverter<TradeCommand>.GetDescription(pendingOrderInfo.Command),
                                pendingOrderInfo.Volume,
                                pendingOrderInfo.Symbol,
                                pendingOrderInfo.OpenPrice.ToString(_symbol.PriceFormat));

                            App.ShowMessageBox(this, msg);
                        }

                        Close();
                    });
            } else {
                TradeManager.Instance.RequestOpenOrder(command, symbol, lots, price, stopLoss, takeProfit, trailingStop, null, null,
                    (positionInfo, dealerRequestId, failReason) => {
                        if (!IsLoaded) return;

                        if (failReason != null) {
                            App.ShowMessageBox(this, string.Format(Strings.MSG_OrderFailed, failReason));
                        } else {
                            string msg = string.Format(Strings.MSG_PositionOpened, positionInfo.Id,
                                CustomEnumTypeConverter<TradeCommand>.GetDescription(positionInfo.Command),
                                positionInfo.Volume,
                                positionInfo.Symbol,
                                positionInfo.OpenPrice.ToString(_symbol.PriceFormat));

                            App.ShowMessageBox(this, msg);
                        }

                        Close();
                    });
            }
        }

        /// <summary>
        /// Sends only stop loss, take profit and trailing stop; volume and price stay unchanged.
        /// </summary>
        private void buttonModifyPosition_Click(object sender, RoutedEventArgs e) {
            if (_tradeItem == null) return;

            FreezeControls();

            decimal stopLoss = numericStopLoss.Value ?? 0;
            decimal takeProfit = numericTakeProfit.Value ?? 0;
            decimal trailingStop = numericTrailingStop.Value ?? 0;

            TradeManager.Instance.RequestUpdatePosition(_tradeItem.Id, stopLoss, takeProfit, trailingStop, null,
                (positionInfo, dealerRequestId, failReason) => {
                    if (!IsLoaded) return;

                    if (failReason != null) {
                        App.ShowMessageBox(this, string.Format(Strings.MSG_ModifyPositionFailed, _tradeItem.Id, failReason));
                    } else {
                        App.ShowMessageBox(this, string.Format(Strings.MSG_PositionModified, positionInfo.Id));
                    }

                    Close();
                });
        }

        private void buttonClosePosition_Click(object sender, RoutedEventArgs e) {
            if (_tradeItem == null) return;

            FreezeControls();

            decimal lots = numericLots.Value ?? 0;
            // A sell position closes at Ask, any other at Bid.
            decimal price = _tradeItem.Command == TradeCommand.Sell ? _symbol.Ask : _symbol.Bid;
            // Volume and profit are captured before the request so the callback can work out what
            // a partial close took.
            decimal volumeBeforeClose = _tradeItem.Volume;
            decimal profitBeforeClose = ((Position) _tradeItem).Profit;

            CloseOrderHandler handler = (positionInfo, dealerRequestId, failReason) => {
                        if (!IsLoaded) return;

                        if (failReason != null) {
                            App.ShowMessageBox(this, string.Format(Strings.MSG_OrderFailed, failReason));
                        } else {
                            decimal closedVolume = positionInfo.Volume;
                            decimal closedProfit = positionInfo.Profit;
                            // When the returned volume differs, the difference is reported: 1.0
                            // before and 0.4 remaining gives a closed volume of 0.6, with profit
                            // computed the same way.
                            if (positionInfo.Volume != volumeBeforeClose) {
                                closedVolume = volumeBeforeClose - positionInfo.Volume;
                                closedProfit = profitBeforeClose - positionInfo.Profit;
                            }

                            string msg = string.Format(Strings.MSG_PositionClosed, positionInfo.Id,
                                CustomEnumTypeConverter<TradeCommand>.GetDescription(positionInfo.Command),
                                closedVolume,
                                positionInfo.Symbol,
                                positionInfo.OpenPrice.ToString(_symbol.PriceFormat),
                                closedProfit);

                            App.ShowMessageBox(this, msg);
                        }

                        Close();
                };

            // Sub-positions are closed through their own account id; all others use the plain
            // close request.
            if (_tradeItem is SubPosition) {
                TradeManager.Instance.RequestCloseSubOrder(((SubPosition) _tradeItem).AccountId, _tradeItem.Id, lots, price, null, handler);
                return;
            }

            TradeManager.Instance.RequestCloseOrder(_tradeItem.Id, lots, price, null, handler);
        }

        /// <summary>
        /// Sends the item's original command with the edited price, lots, SL/TP, trailing stop and
        /// expiry.
        /// </summary>
        private void buttonModifyPendingOrder_Click(object sender, RoutedEventArgs e) {
            if (_tradeItem == null) return;

            FreezeControls();

            string symbol = _symbol.Symbol;
            decimal lots = numericLots.Value ?? 0;
            decimal price = numericOpenPrice.Value ?? 0;
            decimal stopLoss = numericStopLoss.Value ?? 0;
            decimal takeProfit = numericTakeProfit.Value ?? 0;
            decimal trailingStop = numericTrailingStop.Value ?? 0;
            DateTime? expiration = null;

            if (dateTimePickerExpiry.Value != null) {
                expiration = dateTimePickerExpiry.Value.Value;
                expiration = DateTime.SpecifyKind(expiration.Value, DateTimeKind.Utc);
            }

            TradeManager.Instance.RequestUpdatePendingOrder(_tradeItem.Id, _tradeItem.Command, symbol, lots, price, stopLoss, takeProfit, trailingStop, expiration, null,
                (pendingOrderInfo, dealerRequestId, failReason) => {
                        if (!IsLoaded) return;

                        if (failReason != null) {
                            App.ShowMessageBox(this, string.Format(Strings.MSG_OrderFailed, failReason));
                        } else {
                            App.ShowMessageBox(this, string.Format(Strings.MSG_PendingOrderModified, pendingOrderInfo.Id));
                        }

                        Close();
                });
        }

        /// <summary>
        /// Messages use _tradeItem.Id, not the returned order info.
        /// </summary>
        private void buttonRemovePendingOrder_Click(object sender, RoutedEventArgs e) {
            if (_tradeItem == null) return;

            FreezeControls();

            TradeManager.Instance.RequestRemovePendingOrder(_tradeItem.Id, null,
                (pendingOrderInfo, dealerRequestId, failReason) => {
                        if (!IsLoaded) return;

                        if (failReason != null) {
                            App.ShowMessageBox(this, string.Format(Strings.MSG_RemovePendingOrderFailed, _tradeItem.Id, failReason));
                        } else {
                            App.ShowMessageBox(this, string.Format(Strings.MSG_PendingOrderRemoved, _tradeItem.Id));
                        }

                        Close();
                });
        }
    }
}
