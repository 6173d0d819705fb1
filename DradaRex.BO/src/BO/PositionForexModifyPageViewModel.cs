/*
 * Backs a page that edits the stop loss, take profit and, for pending orders, the open price of an
 * existing forex trade item, then sends the change to the trade manager. The constructor builds
 * the entries in Params and five chart series: bid and ask tick lines, plus horizontal lines for
 * the open or pending price, stop loss and take profit. Taps, long presses and typed values all
 * pass through ProcessSingleTapOnPositionParam, which updates both an entry's Value and its chart
 * line, so the chart follows the entries. PageAppearing must run before live ticks reach the
 * chart, and PageDisappearing or Dispose detaches the tick handler. ModifyForexTradeItem reads the
 * entries back and pops the page once the server accepts the update.
 */
using System;
using System.Threading.Tasks;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Input;
using System.Collections.ObjectModel;
using DradaRex.Core;
using DradaRex.Trade;
using DradaRex.Trade.Models;
using DradaRex.BO.Controls;
using Xamarin.Forms;
using Acr.UserDialogs;

namespace DradaRex.BO
{
    /// <summary>
    /// Dispose only detaches this object from the trade manager's Tick event.
    /// </summary>
    public class PositionForexModifyPageViewModel : ModelBase, IDisposable
    {
        private Symbol _forexSymbol;
        private TradeItem _tradeItem;
        /// <summary>
        /// Holds the rows shown by the page. The getters look entries up by Type with
        /// FirstOrDefault, so only the first entry of each type is used.
        /// </summary>
        private ObservableCollection<PositionOpenParam> _params;
        /// <summary>
        /// The horizontal lines start transparent with ShowAlways false. Later code treats a
        /// transparent colour as the sign that a line is not yet shown.
        /// </summary>
        private HorizontalLineSeries _pendingLineSeries;
        private HorizontalLineSeries _slLineSeries;
        private HorizontalLineSeries _tpLineSeries;
        /// <summary>
        /// Both tick series get the same tick data and events. They differ only in the first
        /// constructor argument (true or false) and in colour (blue or red).
        /// </summary>
        private TicksSeries _bidTicksSeries;
        private TicksSeries _askTicksSeries;
        /// <summary>
        /// Non-null only while a long press is repeating a step, so at most one timer exists at a
        /// time.
        /// </summary>
        private Timer _timerChangeParam;
        
        public PositionForexModifyPageViewModel(TradeItem tradeItem, Symbol symbol)
        {
            _forexSymbol = symbol;
            _tradeItem = tradeItem;
            _params = new ObservableCollection<PositionOpenParam>();

            _bidTicksSeries = new TicksSeries(true, new ChartLineStyle { ShowAlways = true, LineThickness = 1, LineColor = Color.Blue,
                HeaderFontSize = 14, HeaderStyle = ChartLineStyle.HeaderDrawStyle.None, ValueStyle = ChartLineStyle.ValueDrawStyle.OutsideGrid });
            _askTicksSeries = new TicksSeries(false, new ChartLineStyle { ShowAlways = true, LineThickness = 1, LineColor = Color.Red,
                HeaderFontSize = 14, HeaderStyle = ChartLineStyle.HeaderDrawStyle.None, ValueStyle = ChartLineStyle.ValueDrawStyle.OutsideGrid });
            _pendingLineSeries = new HorizontalLineSeries(new ChartLineStyle { Header = Utils.GetCommandText(tradeItem.Command).ToUpper(), ShowAlways = false, LineThickness = 1, LineColor = Color.Transparent,
                    HeaderFontSize = 14, HeaderStyle = ChartLineStyle.HeaderDrawStyle.AboveLineAtLeft, ValueStyle = ChartLineStyle.ValueDrawStyle.AboveLineAtRight });
            _slLineSeries = new HorizontalLineSeries(new ChartLineStyle { Header = Localization.LocaleStrings.GEN_SL, ShowAlways = false, LineThickness = 1, LineColor = Color.Transparent,
                    HeaderFontSize = 14, HeaderStyle = ChartLineStyle.HeaderDrawStyle.AboveLineAtLeft, ValueStyle = ChartLineStyle.ValueDrawStyle.AboveLineAtRight });
            _tpLineSeries = new HorizontalLineSeries(new ChartLineStyle { Header = Localization.LocaleStrings.GEN_TP, ShowAlways = false, LineThickness = 1, LineColor = Color.Transparent,
                    HeaderFontSize = 14, HeaderStyle = ChartLineStyle.HeaderDrawStyle.AboveLineAtLeft, ValueStyle = ChartLineStyle.ValueDrawStyle.AboveLineAtRight });

            // Zero stands for no stop loss or take profit, and it keeps the matching line hidden
            // below.
            decimal stopLoss = 0, takeProfit = 0;
            var forexPosition = _tradeItem as ForexPosition;
            if (forexPosition != null)
            {
                // For an open position the open price is only shown as Info text and cannot be
                // edited here.
                _params.Add(new PositionOpenParam(PositionOpenParamType.Info, Localization.LocaleStrings.GEN_OpenPrice + ":", _tradeItem.OpenPriceText));

                ChartLineStyle slStyle = _pendingLineSeries.GetLineStyle();
                slStyle.ShowAlways = true;
                slStyle.LineColor = App.Theme.OpenPriceLineColor;
                // The open price line is placed and coloured directly, because positions have no
                // PendingPrice entry to drive it through a tap.
                _pendingLineSeries.SetValue(forexPosition.OpenPrice);
                _pendingLineSeries.SetLineStyle(slStyle);
                

                stopLoss = forexPosition.StopLoss;
                takeProfit = forexPosition.TakeProfit;
            }
            else
            {
                var forexPendingOrder = _tradeItem as ForexPendingOrder;
                if (forexPendingOrder != null)
                {
                    // For a pending order the open price is editable. The diff-0 tap draws its
                    // line; if the order's price were 0, the tap would replace it with the current
                    // Bid.
                    _params.Add(new PositionOpenParam(PositionOpenParamType.PendingPrice, Localization.LocaleStrings.GEN_OpenPrice + ":", forexPendingOrder.OpenPrice, _forexSymbol.PriceFormat));
                    ProcessSingleTapOnPositionParam(GetPositionOpenParam(PositionOpenParamType.PendingPrice), 0);

                    stopLoss = forexPendingOrder.StopLoss;
                    takeProfit = forexPendingOrder.TakeProfit;
                }
            }

            _params.Add(new PositionOpenParam(PositionOpenParamType.StopLoss, Localization.LocaleStrings.GEN_StopLoss + ":", stopLoss, _forexSymbol.PriceFormat));
            _params.Add(new PositionOpenParam(PositionOpenParamType.TakeProfit, Localization.LocaleStrings.GEN_TakeProfit + ":", takeProfit, _forexSymbol.PriceFormat));

            // Only non-zero levels get a diff-0 tap, which colours and places their line. Tapping
            // a zero level would turn it into the current Bid.
            if (stopLoss != 0)
            {
                ProcessSingleTapOnPositionParam(GetPositionOpenParam(PositionOpenParamType.StopLoss), 0);
            }
            if (takeProfit != 0)
            {
                ProcessSingleTapOnPositionParam(GetPositionOpenParam(PositionOpenParamType.TakeProfit), 0);
            }

            // The command parameter must be the Page, whose Navigation is used to leave after a
            // successful update.
            ForexModifyCommand = new Command<object>((page) => ModifyForexTradeItem(page));

            SingleTapParamClearCommand = new Command<object>((param) => ProcessClearPositionParam(param));
            SingleTapParamChangeCommand = new Command<object>((param) => ProcessChangePositionParam(param));
            // Each tap steps the value by one symbol Point. The long-press versions repeat the
            // same step from a timer until the matching unpress command fires.
            SingleTapParamIncreaseCommand = new Command<object>((param) => ProcessSingleTapOnPositionParam(param, 1));
            SingleTapParamDecreaseCommand = new Command<object>((param) => ProcessSingleTapOnPositionParam(param, -1));

            LongPressParamIncreaseCommand = new Command<object>((param) => ProcessLongPressOnPositionParam(param, 1));
            LongPressParamDecreaseCommand = new Command<object>((param) => ProcessLongPressOnPositionParam(param, -1));

            UnPressParamIncreaseCommand = new Command<object>((param) => ProcessUnpressOnPositionParam(param, 1));
            UnPressParamDecreaseCommand = new Command<object>((param) => ProcessUnpressOnPositionParam(param, -1));
        }

        public void PageAppearing()
        {
            // Seeds both tick series with cached ticks before subscribing, so the chart shows
            // history before the first live tick.
            List<TickEventArgs> ticks = App.Controller.TradeManager.TicksCache.GetTicks(_tradeItem.Symbol);
            _bidTicksSeries.SetSeriesData(ticks);
            _askTicksSeries.SetSeriesData(ticks);

            App.Controller.TradeManager.Tick += TradeManager_Tick;
        }

        public void PageDisappearing()
        {
            // Pairs with PageAppearing; without it the handler keeps receiving ticks after the
            // page is gone.
            App.Controller.TradeManager.Tick -= TradeManager_Tick;
        }

        private void TradeManager_Tick(object sender, TickEventArgs e)
        {
            // Tick events arrive for every symbol, and only those for this item's symbol feed the
            // two series.
            if (e.Symbol == _forexSymbol.Symbol)
            {
                _bidTicksSeries.ProcessTick(e);
                _askTicksSeries.ProcessTick(e);
            }
        }

        public TradeItem TradeItem
        {
            get { return _tradeItem; }
        }

        public string Symbol
        {
            get { return _forexSymbol.Symbol; }
        }

        public int PricePrecision
        {
            get { return (int) _forexSymbol.Precision; }
        }

        public ChartSeries[] ChartSeries
        {
            // A new array is built on each read, in fixed order: bid, ask, open or pending price,
            // stop loss, take profit.
            get { return  new ChartSeries[] { _bidTicksSeries, _askTicksSeries, _pendingLineSeries, _slLineSeries, _tpLineSeries }; }
        }

        public ObservableCollection<PositionOpenParam> Params
        {
            get { return _params; }
        }

        public int ParamsCount
        {
            get { return _params.Count; }
        }

        /// <summary>
        /// Entry commands other than unpress ignore any parameter that is not a PositionOpenParam.
        /// </summary>
        public Command ForexModifyCommand { get; private set; }
        public Command SingleTapParamIncreaseCommand { get; private set; }
        public Command SingleTapParamDecreaseCommand { get; private set; }
        public Command SingleTapParamClearCommand { get; private set; }
        public Command SingleTapParamChangeCommand { get; private set; }
        public Command LongPressParamIncreaseCommand { get; private set; }
        public Command LongPressParamDecreaseCommand { get; private set; }
        public Command UnPressParamIncreaseCommand { get; private set; }
        public Command UnPressParamDecreaseCommand { get; private set; }


        private void ModifyForexTradeItem(object page)
        {
            // Navigation is captured before the request so the asynchronous callback can pop the
            // page.
            INavigation navigation = ((Page) page).Navigation;

            decimal stopLoss = GetStopLoss();
            decimal takeProfit = GetTakeProfit();
            var forexPosition = _tradeItem as ForexPosition;
            if (forexPosition != null)
            {
                // Loading is shown before the request and hidden in the callback on both outcomes.
                // On failure the error text is shown and the page stays open.
                App.Controller.UserDialogService.ShowLoading(string.Empty);

                App.Controller.TradeManager.RequestUpdatePosition(forexPosition.Id, stopLoss, takeProfit, 0,
                    (positionNew, dealId, error) =>
                    {
                        App.Controller.UserDialogService.HideLoading();

                        if (error == null)
                        {
                            SwitchToTradeItemViewPage(navigation);
                        }
                        else
                        {
                            App.ShowErrorMessage(Utils.GetErrorDescription(error));
                        }
                    });
            }
            else
            {
                var forexPendingOrder = _tradeItem as ForexPendingOrder;
                if (forexPendingOrder != null)
                {
                    // Only pending orders send a price. Command, symbol and volume are passed back
                    // unchanged from the order.
                    decimal pendingPrice = GetPendingPrice();

                    App.Controller.UserDialogService.ShowLoading(string.Empty);

                    App.Controller.TradeManager.RequestUpdatePendingOrder(forexPendingOrder.Id, forexPendingOrder.Command, forexPendingOrder.Symbol, forexPendingOrder.Volume, pendingPrice,
                        stopLoss, takeProfit, 0, null,
                        (pendingOrderNew, dealId, error) =>
                        {
                            App.Controller.UserDialogService.HideLoading();

                            if (error == null)
                            {
                                SwitchToTradeItemViewPage(navigation);
                            }
                            else
                            {
                                App.ShowErrorMessage(Utils.GetErrorDescription(error));
                            }
                        });
                }
            }
        }

        private PositionOpenParam GetPositionOpenParam(PositionOpenParamType paramType)
        {
            // Returns null if no entry has that type, for example PendingPrice on an open
            // position.
            return _params.FirstOrDefault(p => p.Type == paramType);
        }

        private void ProcessClearPositionParam(object positionParam)
        {
            var param = positionParam as PositionOpenParam;
            if (param != null)
            {
                // Clearing sets the level to 0 and makes its line transparent again, so the next
                // tap re-colours it. The pending price entry has no clear branch.
                if (param.Type == PositionOpenParamType.StopLoss)
                {
                    param.Value = 0m;

                    ChartLineStyle style = _slLineSeries.GetLineStyle();
                    style.ShowAlways = false;
                    style.LineColor = Color.Transparent;
                    _slLineSeries.SetLineStyle(style);
                }
                else if (param.Type == PositionOpenParamType.TakeProfit)
                {
                    param.Value = 0m;
                    ChartLineStyle style = _tpLineSeries.GetLineStyle();
                    style.ShowAlways = false;
                    style.LineColor = Color.Transparent;
                    _tpLineSeries.SetLineStyle(style);
                }
            }
        }

        private void ProcessChangePositionParam(object positionParam)
        {
            var param = positionParam as PositionOpenParam;
            if (param != null)
            {
                // Info entries are not editable, so only the three price types open a prompt.
                if (param.Type == PositionOpenParamType.StopLoss ||
                    param.Type == PositionOpenParamType.TakeProfit ||
                    param.Type == PositionOpenParamType.PendingPrice)
                {
                    // The prompt title is the entry name without its trailing colon, and the input
                    // starts with the current value text. On OK the typed text goes to
                    // ChangePositionParam.
                    var config = new PromptConfig
                    {
                        Title = param.Name.TrimEnd(':'),
                        Text = param.ValueText,
                        OkText = Localization.LocaleStrings.GEN_OK,
                        CancelText = Localization.LocaleStrings.GEN_Cancel,
                        InputType = InputType.DecimalNumber,
                        OnAction = result =>
                        {
                            if (result.Ok)
                            {
                                ChangePositionParam(param, result.Text);
                            }
                        }
                    };
                    App.Controller.UserDialogService.Prompt(config);
                }
            }
        }

        private void ProcessSingleTapOnPositionParam(object positionParam, decimal diff)
        {
            var param = positionParam as PositionOpenParam;
            if (param != null)
            {
                // Zero means the level is unset, so the step starts from the current Bid. Example:
                // Bid 1.10250, Point 0.00001 and diff 1 give 1.10251. Diff 0 with a stored 1.09500
                // keeps 1.09500 and only syncs the line.
                decimal currentValue = (decimal)param.Value;
                if (currentValue == 0)
                    currentValue = _forexSymbol.Bid;

                decimal newValue = currentValue + diff * _forexSymbol.Point;
                if (param.Type == PositionOpenParamType.StopLoss)
                {
                    ChartLineStyle style = _slLineSeries.GetLineStyle();
                    // A transparent line has never been shown or was cleared, so it gets its theme
                    // colour, value and ShowAlways together. Otherwise only its value moves.
                    if (style.LineColor == Color.Transparent)
                    {
                        style.ShowAlways = true;
                        style.LineColor = App.Theme.StopLossLineColor;
                        _slLineSeries.SetValue(newValue);
                        _slLineSeries.SetLineStyle(style);
                    }
                    else
                    {
                        _slLineSeries.SetValue(newValue);
                    }
                }
                else if (param.Type == PositionOpenParamType.TakeProfit)
                {
                    ChartLineStyle style = _tpLineSeries.GetLineStyle();
                    if (style.LineColor == Color.Transparent)
                    {
                        style.ShowAlways = true;
                        style.LineColor = App.Theme.TakeProfitLineColor;
                        _tpLineSeries.SetValue(newValue);
                        _tpLineSeries.SetLineStyle(style);
                    }
                    else
                    {
                        _tpLineSeries.SetValue(newValue);
                    }
                }
                else if (param.Type == PositionOpenParamType.PendingPrice)
                {
                    ChartLineStyle style = _pendingLineSeries.GetLineStyle();
                    if (style.LineColor == Color.Transparent)
                    {
                        style.ShowAlways = true;
                        style.LineColor = App.Theme.OpenPriceLineColor;
                        _pendingLineSeries.SetValue(newValue);
                        _pendingLineSeries.SetLineStyle(style);
                    }
                    else
                    {
                        _pendingLineSeries.SetValue(newValue);
                    }
                }
                // Storing the value last keeps the entry and its chart line on the same number
                // after every tap.
                param.Value = newValue;
            }
        }

        private void ProcessLongPressOnPositionParam(object positionParam, decimal diff)
        {
            if (positionParam is PositionOpenParam)
            {
                // A long press while a timer is already running is ignored, even for another
                // entry.
                if (_timerChangeParam == null)
                {
                    // Each timer callback receives the entry and the signed step through a
                    // ChangeParam state object.
                    _timerChangeParam = new Timer(ChangePositionParamByTimer,
                        new ChangeParam { Param = positionParam, Diff = diff }, 0, 200, false);
                }
            }
        }

        private void ProcessUnpressOnPositionParam(object positionParam, decimal diff)
        {
            // Stops any running timer, whichever entry or direction started it; the arguments are
            // not read.
            if (_timerChangeParam != null)
            {
                _timerChangeParam.Dispose();
                _timerChangeParam = null;
            }
        }

        void ChangePositionParam(PositionOpenParam param, string valueText)
        {
            decimal value;
            // Decimal.TryParse reads the text in the current culture's number format. Only
            // positive numbers pass: 0 is rejected, so a level can be unset only through the clear
            // command.
            if (Decimal.TryParse(valueText, out value) && value > 0)
            {
                param.Value = value;
                // The diff-0 tap moves the chart line to the typed value without changing that
                // value.
                ProcessSingleTapOnPositionParam(param, 0);
            }
            else
            {
                App.ShowErrorMessage(Localization.LocaleStrings.MSG_WrongValue);
            }
        }

        private void ChangePositionParamByTimer(Object state)
        {
            var change = state as ChangeParam;
            if (change != null)
            {
                // The step is marshalled to the main thread, so bound entries and chart series are
                // only touched there.
                Device.BeginInvokeOnMainThread(() => { ProcessSingleTapOnPositionParam(change.Param, change.Diff); });
            }
        }

        /// <summary>
        /// Carries the entry and the signed step from the long-press handler to each timer
        /// callback.
        /// </summary>
        private class ChangeParam
        {
            public Object Param;
            public decimal Diff;
        }

        private void SwitchToTradeItemViewPage(INavigation navigation)
        {
            // Returns to the previous page; the returned task is not awaited.
            navigation.PopAsync();
        }

        private void ChangeVolume(decimal volume)
        {
            // Does nothing when Params has no Volume entry.
            var param = _params.FirstOrDefault(p => p.Type == PositionOpenParamType.Volume);
            if (param != null)
                param.Value = volume;
        }

        private void ChangeVolume(string value)
        {
            decimal volume;
            // The limit is strict: 0.01 is rejected and 0.02 is accepted.
            if (Decimal.TryParse(value, out volume) && volume > 0.01m)
            {
                ChangeVolume(volume);
            }
            else
            {
                App.ShowErrorMessage(Localization.LocaleStrings.MSG_WrongInvestment);
            }
        }

        private void ChangeCustomVolume()
        {
            var config = new PromptConfig
            {
                Title = Localization.LocaleStrings.GEN_Investment,
                OkText = Localization.LocaleStrings.GEN_OK,
                CancelText = Localization.LocaleStrings.GEN_Cancel,
                OnAction = result =>
                {
                    if (result.Ok)
                    {
                        ChangeVolume(result.Text);
                    }
                }
            };
            // The prompt is raised from a background task after a 250 ms wait, not directly from
            // the caller.
            Task.Factory.StartNew(() =>
            {
                Task.Delay(250).Wait();
                App.Controller.UserDialogService.Prompt(config);
            });
        }

        private decimal GetPendingPrice()
        {
            var param = GetPositionOpenParam(PositionOpenParamType.PendingPrice);
            // Each getter returns 0 when its entry is missing or its Value is null. For stop loss
            // and take profit, 0 is the same value the clear command stores.
            if (param != null && param.Value != null)
                return (decimal) param.Value;

            return 0;
        }

        private decimal GetVolume()
        {
            var param = GetPositionOpenParam(PositionOpenParamType.Volume);
            if (param != null && param.Value != null)
                return (decimal)param.Value;

            return 0;
        }

        private decimal GetStopLoss()
        {
            var param = GetPositionOpenParam(PositionOpenParamType.StopLoss);
            if (param != null && param.Value != null)
                return (decimal)param.Value;

            return 0;
        }

        private decimal GetTakeProfit()
        {
            var param = GetPositionOpenParam(PositionOpenParamType.TakeProfit);
            if (param != null && param.Value != null)
                return (decimal)param.Value;

            return 0;
        }

        public void Dispose()
        {
            // Detaches the same handler as PageDisappearing. Removing a handler that is not
            // attached leaves a .NET event unchanged, so calling both is harmless.
            App.Controller.TradeManager.Tick -= TradeManager_Tick;
        }
    }
}
