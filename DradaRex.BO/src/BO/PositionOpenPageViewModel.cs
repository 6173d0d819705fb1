/*
 * Backs the page for opening a binary option on one symbol. It builds the list of order parameters
 * the page shows, and lets the user change each one through action sheets or prompts. It keeps
 * three chart series fed: candles and a bid line from live ticks, and a line at the pending open
 * price. On buy or sell it sends a market, pending or roller open request, then replaces itself on
 * the navigation stack with the page of the created item and stores the chosen settings per
 * symbol. PageAppearing and PageDisappearing must be called in pairs so the tick handler is
 * attached only while the page is shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;
using DradaRex.Core;
using DradaRex.Trade;
using DradaRex.Trade.Models;
using DradaRex.BO.Controls;
using Acr.UserDialogs;
using B = DradaRex.Trade.Models;
using BOL = DradaRex.BO.Localization;

namespace DradaRex.BO
{
	public class PositionOpenPageViewModel : ModelBase, IDisposable
    {
        /// <summary>
        /// Order mode picked through the OrderType parameter; it decides which request
        /// OpenBinaryPosition sends, whether the pending price line is visible and whether the two
        /// balance parameters are in the list.
        /// </summary>
        private enum OpenOrderType
        {
            Market,
            Pending,
            Roller
        }

        private BinarySymbol _binarySymbol;
        private BinaryGameType _gameType;
        private OpenOrderType _openOrderType;
        private HistoryPeriod _period;
        /// <summary>
        /// Rows shown by the page, in this order: order type, game type (only when more than one is
        /// enabled), expiration and investment, with max and min balance appended only in Roller
        /// mode; every lookup goes by PositionOpenParamType, not by index, because the game type
        /// row may be absent.
        /// </summary>
        private ObservableCollection<PositionOpenParam> _params;
        private IEnumerable<BinaryExpirationInfo> _expirations;
        private HorizontalLineSeries _pendingLineSeries;
        private HorizontalLineSeries _bidLineSeries;
        private OhlcSeries _ohlcSeries;
        private string _buttonBuyText;
        private string _buttonSellText;
        /// <summary>
        /// Non-null only while a long press is repeating price steps; StopChangePendingOpenPrice
        /// disposes it and sets it back to null.
        /// </summary>
        private Timer _timerChangePendingOpenPrice;

        /// <summary>
        /// Held outside _params and added to it only in Roller mode, so values the user typed
        /// survive switching to another order type and back.
        /// </summary>
        private PositionOpenParam _paramMaxBalance;
        private PositionOpenParam _paramMinBalance;

        public PositionOpenPageViewModel(BinarySymbol symbol, IEnumerable<BinaryExpirationInfo> expirations)
        {
            _binarySymbol = symbol;
            _expirations = expirations;
            _period = HistoryPeriod.M5;
            _openOrderType = OpenOrderType.Market;

            _params = new ObservableCollection<PositionOpenParam>();

            var gameTypes = new List<BinaryGameType>();
            if (_binarySymbol.InstrumentInfo.EnabledCommands.Contains(TradeCommand.UP))
                gameTypes.Add(BinaryGameType.UpDown);
            if (_binarySymbol.InstrumentInfo.EnabledCommands.Contains(TradeCommand.EVEN))
                gameTypes.Add(BinaryGameType.EvenOdd);
            if (_binarySymbol.InstrumentInfo.EnabledCommands.Contains(TradeCommand.BIG))
                gameTypes.Add(BinaryGameType.BigSmall);

            _params.Add(new PositionOpenParam(PositionOpenParamType.OrderType, $"{BOL.LocaleStrings.GEN_OrderType}:", BOL.LocaleStrings.GEN_MarketOrder, null));
            if(gameTypes.Count > 1)
                _params.Add(new PositionOpenParam(PositionOpenParamType.GameType, $"{BOL.LocaleStrings.GEN_OptionType}:", null, null));
            _params.Add(new PositionOpenParam(PositionOpenParamType.Expiration, $"{BOL.LocaleStrings.GEN_Expiry}:", null, null));
            _params.Add(new PositionOpenParam(PositionOpenParamType.Investment, $"{BOL.LocaleStrings.GEN_Investment}:", null, App.Controller.TradeManager.MoneyFormat));
            // Defaults are the account balance plus or minus 1000, rounded, with a floor of 0.01;
            // for a balance of 250.40 the max is 1250 and the min is Round(-749.60) = -750, which
            // is raised to 0.01.
            _paramMaxBalance = new PositionOpenParam(PositionOpenParamType.MaxBalance, $"{BOL.LocaleStrings.GEN_MaxBalance}:", Math.Max(0.01m, Math.Round(App.Controller.TradeManager.Account.Balance + 1000m)), null);
            _paramMinBalance = new PositionOpenParam(PositionOpenParamType.MinBalance, $"{BOL.LocaleStrings.GEN_MinBalance}:", Math.Max(0.01m, Math.Round(App.Controller.TradeManager.Account.Balance - 1000m)), null);

            // Stored choices for this symbol, or null when nothing was saved or the saved text
            // cannot be parsed.
            var lastData = this.LoadPositionOpenLastData(symbol.Symbol);
            if (lastData != null)
            {
                // A stored game type no longer enabled for the instrument falls back to UpDown; an
                // expiration period no longer offered gives null, which ChangeExpiration replaces
                // with the first expiration.
                this.ChangeGameType(gameTypes.Contains(lastData.GameType) ? lastData.GameType : BinaryGameType.UpDown);
                this.ChangeExpiration(expirations.FirstOrDefault(exp => exp.PeriodSeconds == lastData.PeriodSeconds));
                this.ChangeInvestment(lastData.Investment);
            }
            else
            {
                // ChangeInvestment must run after ChangeExpiration: the payout is the investment
                // times ProfitPercent, which only ChangeExpiration sets, and while the investment
                // row is still null GetInvestment returns 0, so the payout computed inside
                // ChangeExpiration is 0 until this call.
                this.ChangeGameType(gameTypes.Count > 0 ? gameTypes.First() : BinaryGameType.UpDown);
                this.ChangeExpiration(expirations.FirstOrDefault());
                this.ChangeInvestment(10);
            }

            _ohlcSeries = new OhlcSeries();
            _bidLineSeries = new HorizontalLineSeries(new ChartLineStyle
            {
                ShowAlways = true,
                LineThickness = 1,
                LineColor = Color.LightGray,
                HeaderFontSize = 14,
                HeaderStyle = ChartLineStyle.HeaderDrawStyle.None,
                ValueStyle = ChartLineStyle.ValueDrawStyle.OutsideGrid
            });
            // Starts the bid line at the cached last tick so it shows before the first live tick
            // arrives.
            _bidLineSeries.SetValue(App.Controller.TradeManager.TicksCache.GetLastTick(_binarySymbol.Symbol).Bid);
            // Hidden (transparent, not always shown) until SwitchOrderType selects Pending and
            // restyles it.
            _pendingLineSeries = new HorizontalLineSeries(new ChartLineStyle
            {
                ShowAlways = false,
                LineThickness = 1,
                LineColor = Color.Transparent,
                HeaderFontSize = 14,
                HeaderStyle = ChartLineStyle.HeaderDrawStyle.None,
                ValueStyle = ChartLineStyle.ValueDrawStyle.AboveLineAtRight
            });

            this.SelectPeriodCommand = new Command(() => this.DoSelectPeriod());
            // The command parameter must be the Page; OpenBinaryPosition casts it to take its
            // Navigation.
            this.BuyCommand = new Command(page => this.OpenBinaryPosition(true, page));
            this.SellCommand = new Command(page => this.OpenBinaryPosition(false, page));
        }

        public void PageAppearing()
        {
            // Paired with the unsubscribe in PageDisappearing and Dispose; the chart history is
            // reloaded on every appearance.
            App.Controller.TradeManager.Tick += TradeManager_Tick;
            this.RequestChartQuotations();
        }

        public void PageDisappearing()
        {
            App.Controller.TradeManager.Tick -= TradeManager_Tick;
        }

        /// <summary>
        /// Ticks for other symbols are ignored; a matching tick updates the current candle and
        /// moves the bid line.
        /// </summary>
        private void TradeManager_Tick(object sender, TickEventArgs e)
        {
            if (e.Symbol == _binarySymbol.Symbol)
            {
                _ohlcSeries.ProcessTick(e.Bid, e.Ask, e.Time);
                _bidLineSeries.SetValue(e.Bid);
            }
        }

        #region Properties

        public string Symbol { get { return _binarySymbol.Symbol; } }

        public bool EnabledPendingOrders { get { return _binarySymbol.InstrumentInfo.EnabledPendingOrders; } }

        public int PricePrecision { get { return (int)_binarySymbol.Precision; } }

        /// <summary>
        /// A new array on each read, in drawing order: candles, bid line, pending line.
        /// </summary>
        public ChartSeries[] ChartSeries { get { return new ChartSeries[] { _ohlcSeries, _bidLineSeries, _pendingLineSeries }; } }

        public ObservableCollection<PositionOpenParam> Params { get { return _params; } }

        public int ParamsCount { get { return _params.Count; } }

        public bool IsPendingOrder { get; private set; }

        public decimal PendingOpenPrice { get; private set; }

        public decimal ProfitPercent { get; private set; }

        public decimal Payout { get; private set; }

        public string OrderTypeText
        {
            get
            {
                switch (_openOrderType)
                {
                    case OpenOrderType.Market:
                        return BOL.LocaleStrings.GEN_MarketOrder;
                    case OpenOrderType.Pending:
                        return BOL.LocaleStrings.GEN_PendingOrder;
                    case OpenOrderType.Roller:
                        return BOL.LocaleStrings.GEN_PositionsRoller;
                    default:
                        return _openOrderType.ToString();
                }
            }
        }

        /// <summary>
        /// Formatted with the symbol's PriceFormat, so the shown digits follow the instrument.
        /// </summary>
        public string PendingOpenPriceText { get { return PendingOpenPrice.ToString(_binarySymbol.PriceFormat); } }

        public string ButtonBuyText { get { return _buttonBuyText; } }

        public string ButtonSellText { get { return _buttonSellText; } }

        public HistoryPeriod Period
        {
            get { return _period; }
            // Setting the period raises the change and requests 50 bars of history for the new
            // period.
            set
            {
                _period = value;
                this.OnPropertyChanged("Period");
                this.RequestChartQuotations();
            }
        }

        public Command SelectPeriodCommand { get; private set; }

        public Command BuyCommand { get; private set; }

        public Command SellCommand { get; private set; }

        public Command SwitchOrderTypeCommand { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// Shows the editor that fits the tapped row: an action sheet for order type, game type,
        /// expiration and investment, or a decimal prompt for the two balances, which leaves
        /// actionSheetConfig null so the last line shows nothing more. Only choices the instrument
        /// or server enables are offered, and on iOS the sheet gets a title. Rows of any other type
        /// do nothing.
        /// </summary>
        public async void DoChangeParamValue(PositionOpenParam param)
        {
            ActionSheetConfig actionSheetConfig = null;
            if (param.Type == PositionOpenParamType.GameType)
            {
                actionSheetConfig = new ActionSheetConfig();
                if (_binarySymbol.InstrumentInfo.EnabledCommands.Contains(TradeCommand.UP))
                    actionSheetConfig.Add($"{BOL.LocaleStrings.GEN_UP}/{BOL.LocaleStrings.GEN_DOWN}", () => this.ChangeGameType(BinaryGameType.UpDown), null);
                if (_binarySymbol.InstrumentInfo.EnabledCommands.Contains(TradeCommand.EVEN))
                    actionSheetConfig.Add($"{BOL.LocaleStrings.GEN_EVEN}/{BOL.LocaleStrings.GEN_ODD}", () => this.ChangeGameType(BinaryGameType.EvenOdd), null);
                if (_binarySymbol.InstrumentInfo.EnabledCommands.Contains(TradeCommand.BIG))
                    actionSheetConfig.Add($"{BOL.LocaleStrings.GEN_BIG}/{BOL.LocaleStrings.GEN_SMALL}", () => this.ChangeGameType(BinaryGameType.BigSmall), null);
                if (Device.RuntimePlatform == Device.iOS) actionSheetConfig.SetTitle(BOL.LocaleStrings.GEN_OptionType);
            }
            else if (param.Type == PositionOpenParamType.OrderType)
            {
                actionSheetConfig = new ActionSheetConfig();
                actionSheetConfig.Add(BOL.LocaleStrings.GEN_MarketOrder, () => this.SwitchOrderType(OpenOrderType.Market), null);
                if (this.EnabledPendingOrders) actionSheetConfig.Add(BOL.LocaleStrings.GEN_PendingOrder, () => this.SwitchOrderType(OpenOrderType.Pending), null);
                if (App.Server.AllowRollers) actionSheetConfig.Add(BOL.LocaleStrings.GEN_PositionsRoller, () => this.SwitchOrderType(OpenOrderType.Roller), null);
                if (Device.RuntimePlatform == Device.iOS) actionSheetConfig.SetTitle(BOL.LocaleStrings.GEN_OrderType);
            }
            else if (param.Type == PositionOpenParamType.Expiration)
            {
                actionSheetConfig = new ActionSheetConfig();
                // Each loop iteration has its own expiration variable, so every action captures
                // the expiration it is labelled with.
                foreach (var expiration in _expirations)
                    actionSheetConfig.Add(Utils.GetPeriodDescription(expiration.PeriodSeconds), () => this.ChangeExpiration(expiration));
                if (Device.RuntimePlatform == Device.iOS) actionSheetConfig.SetTitle(BOL.LocaleStrings.GEN_Expiry);
            }
            else if (param.Type == PositionOpenParamType.Investment)
            {
                actionSheetConfig = new ActionSheetConfig();
                // The server list is a comma-separated string; when it is empty the built-in list
                // is used, and entries that do not parse with the invariant culture are left out,
                // so "10,abc,20" gives two choices plus Custom.
                foreach (var investStr in (string.IsNullOrEmpty(App.Server.Investments) ? "10,20,30,40,50,100,200,500" : App.Server.Investments).Split(','))
                {
                    decimal investment;
                    // investment is declared inside the loop, so each action keeps the amount of
                    // its own entry.
                    if (decimal.TryParse(investStr, NumberStyles.Number, CultureInfo.InvariantCulture, out investment))
                        actionSheetConfig.Add(investStr, () => this.ChangeInvestment(investment));
                }
                actionSheetConfig.Add(BOL.LocaleStrings.GEN_Custom, () => this.ChangeCustomInvestment());
                if (Device.RuntimePlatform == Device.iOS) actionSheetConfig.SetTitle(BOL.LocaleStrings.GEN_Investment);
            }
            else if (param.Type == PositionOpenParamType.MaxBalance)
            {
                // The balance prompts write through ChangeMaxBalance or ChangeMinBalance only when
                // the user confirms; cancel leaves the value as it was.
                var promptConfig = new PromptConfig();
                promptConfig.Title = BOL.LocaleStrings.GEN_MaxBalance;
                promptConfig.OkText = BOL.LocaleStrings.GEN_OK;
                promptConfig.CancelText = BOL.LocaleStrings.GEN_Cancel;
                promptConfig.InputType = InputType.DecimalNumber;
                promptConfig.OnAction = result => { if (result.Ok) this.ChangeMaxBalance(result.Text); };
                App.Controller.UserDialogService.Prompt(promptConfig);
            }
            else if (param.Type == PositionOpenParamType.MinBalance)
            {
                var promptConfig = new PromptConfig();
                promptConfig.Title = BOL.LocaleStrings.GEN_MinBalance;
                promptConfig.OkText = BOL.LocaleStrings.GEN_OK;
                promptConfig.CancelText = BOL.LocaleStrings.GEN_Cancel;
                promptConfig.InputType = InputType.DecimalNumber;
                promptConfig.OnAction = result => { if (result.Ok) this.ChangeMinBalance(result.Text); };
                App.Controller.UserDialogService.Prompt(promptConfig);
            }

            if (actionSheetConfig != null) App.Controller.UserDialogService.ActionSheet(actionSheetConfig);
        }

        /// <summary>
        /// Each choice goes through the Period setter, which also reloads the chart history.
        /// </summary>
        private void DoSelectPeriod()
        {
            var actionSheetConfig = new ActionSheetConfig();
            actionSheetConfig.Add("M1", () => this.Period = HistoryPeriod.M1);
            actionSheetConfig.Add("M5", () => this.Period = HistoryPeriod.M5);
            actionSheetConfig.Add("M15", () => this.Period = HistoryPeriod.M15);
            actionSheetConfig.Add("M30", () => this.Period = HistoryPeriod.M30);
            actionSheetConfig.Add("H1", () => this.Period = HistoryPeriod.H1);
            actionSheetConfig.Add("H4", () => this.Period = HistoryPeriod.H4);
            actionSheetConfig.Add("D1", () => this.Period = HistoryPeriod.D1);
            actionSheetConfig.Add("W1", () => this.Period = HistoryPeriod.W1);
            actionSheetConfig.Add("MN", () => this.Period = HistoryPeriod.MN);
            App.Controller.UserDialogService.ActionSheet(actionSheetConfig);
        }

        /// <summary>
        /// Maps the game type and the pressed side to a trade command (buy side UP, EVEN or BIG;
        /// sell side DOWN, ODD or SMALL), then sends the request for the current order mode. On
        /// success the settings are stored for the symbol and the opening page is replaced by the
        /// page of the new item; on failure an error message is shown.
        /// </summary>
        private void OpenBinaryPosition(bool buy, object page)
        {
            var cmd = TradeCommand.UP;
            // Navigation is taken before the request so the reply callback can still push and
            // remove pages.
            var navigation = ((Page)page).Navigation;
            switch (_gameType)
            {
                case BinaryGameType.UpDown:
                    cmd = buy ? TradeCommand.UP : TradeCommand.DOWN;
                    break;
                case BinaryGameType.EvenOdd:
                    cmd = buy ? TradeCommand.EVEN : TradeCommand.ODD;
                    break;
                case BinaryGameType.BigSmall:
                    cmd = buy ? TradeCommand.BIG : TradeCommand.SMALL;
                    break;
            }

            switch (_openOrderType)
            {
                case OpenOrderType.Market:
                    App.Controller.UserDialogService.ShowLoading(string.Empty);
                    // The callback reads investment and expiration again when the reply arrives,
                    // so the stored settings are the values current at that time.
                    App.Controller.TradeManager.RequestBinaryOpenPosition(cmd, _binarySymbol.Symbol, this.GetInvestment(), this.GetPeriodSeconds(),
                        (position, error) =>
                        {
                            App.Controller.UserDialogService.HideLoading();
                            if (error == null)
                            {
                                this.SavePositionOpenLastData(position.Symbol, _gameType, this.GetInvestment(), this.GetPeriodSeconds());
                                this.SwitchToPositionPage(position, navigation);
                            }
                            else App.ShowErrorMessage(Utils.GetErrorDescription(error));
                        });
                    break;
                // Rejects a pending price too close to the symbol price: with price 1.10000,
                // pending 1.10020 and Multiply 100000 the distance rounds to 20, and with
                // LimitStopLevel 30 the result 20 - 30 is negative, so the error is shown and no
                // request is sent; a distance equal to the level passes.
                case OpenOrderType.Pending:
                    // проверяем StopLevel
                    if ((long)Math.Round(Math.Abs(_binarySymbol.Price - this.PendingOpenPrice) * _binarySymbol.Multiply) - _binarySymbol.InstrumentInfo.LimitStopLevel < 0)
                    {
                        App.ShowErrorMessage(string.Format(BOL.LocaleStrings.MSG_ExecutionPriceLimitLevel, _binarySymbol.InstrumentInfo.LimitStopLevel));
                        break;
                    }
                    App.Controller.UserDialogService.ShowLoading(string.Empty);
                    App.Controller.TradeManager.RequestBinaryOpenPendingOrder(cmd, _binarySymbol.Symbol, this.GetInvestment(), this.GetPeriodSeconds(), this.PendingOpenPrice,
                        (pendingOrder, error) =>
                        {
                            App.Controller.UserDialogService.HideLoading();
                            if (error == null)
                            {
                                this.SavePositionOpenLastData(pendingOrder.Symbol, _gameType, this.GetInvestment(), this.GetPeriodSeconds());
                                this.SwitchToPositionPage(pendingOrder, navigation);
                            }
                            else App.ShowErrorMessage(Utils.GetErrorDescription(error));
                        });
                    break;
                case OpenOrderType.Roller:
                    // The balance values are always decimals, set by the constructor or by
                    // ChangeMaxBalance and ChangeMinBalance, so the casts hold; this path shows no
                    // loading dialog.
                    decimal minBalance = (decimal)_paramMinBalance.Value;
                    decimal maxBalance = (decimal)_paramMaxBalance.Value;
                    App.Controller.TradeManager.RequestBinaryOpenPositionRoller(cmd, _binarySymbol.Symbol, this.GetInvestment(), this.GetPeriodSeconds(), minBalance, maxBalance,
                        error =>
                        {
                            if (error == null)
                            {
                                // The reply carries only an error, so the new roller is taken as
                                // the last one in the trade manager's list; if that list is empty
                                // nothing happens.
                                var roller = App.Controller.TradeManager.BinaryPositionRollers.LastOrDefault();
                                if (roller != null)
                                {
                                    this.SavePositionOpenLastData(roller.Symbol, _gameType, this.GetInvestment(), this.GetPeriodSeconds());
                                    this.SwitchToPositionRollerPage(roller, navigation);
                                }
                            }
                            else App.ShowErrorMessage(Utils.GetErrorDescription(error));
                        });
                    break;
            }
        }

        /// <summary>
        /// Updates the order type row text, the pending line and the balance rows, then raises the
        /// four dependent property changes so bindings refresh together.
        /// </summary>
        private void SwitchOrderType(OpenOrderType orderType)
        {
            var param = _params.FirstOrDefault(p => p.Type == PositionOpenParamType.OrderType);
            if (param != null)
            {
                switch (orderType)
                {
                    case OpenOrderType.Market:
                        param.Value = BOL.LocaleStrings.GEN_MarketOrder;
                        break;
                    case OpenOrderType.Pending:
                        param.Value = BOL.LocaleStrings.GEN_PendingOrder;
                        break;
                    case OpenOrderType.Roller:
                        param.Value = BOL.LocaleStrings.GEN_PositionsRoller;
                        break;
                }
            }
            _openOrderType = orderType;
            this.IsPendingOrder = (_openOrderType == OpenOrderType.Pending);
            if (this.IsPendingOrder)
            {
                // Entering Pending mode always restarts the price from the last cached bid and
                // shows the line there in the theme's open price colour.
                this.PendingOpenPrice = App.Controller.TradeManager.TicksCache.GetLastTick(_binarySymbol.Symbol).Bid;
                var lineStyle = _pendingLineSeries.GetLineStyle();
                lineStyle.ShowAlways = true;
                lineStyle.LineColor = App.Theme.OpenPriceLineColor;
                _pendingLineSeries.SetValue(this.PendingOpenPrice);
                _pendingLineSeries.SetLineStyle(lineStyle);
            }
            else
            {
                // Leaving Pending only hides the line; PendingOpenPrice keeps its last value until
                // Pending is chosen again and resets it.
                var lineStyle = _pendingLineSeries.GetLineStyle();
                lineStyle.ShowAlways = false;
                lineStyle.LineColor = Color.Transparent;
                _pendingLineSeries.SetLineStyle(lineStyle);
            }

            // Contains checks keep the balance rows from being added twice when Roller is chosen
            // again.
            if (_openOrderType == OpenOrderType.Roller)
            {
                if (!_params.Contains(_paramMaxBalance))
                    _params.Add(_paramMaxBalance);
                if (!_params.Contains(_paramMinBalance))
                    _params.Add(_paramMinBalance);
            }
            else
            {
                // Remove is a no-op when the rows are not in the list, so this is safe for any
                // non-Roller switch.
                _params.Remove(_paramMaxBalance);
                _params.Remove(_paramMinBalance);
            }
            this.OnPropertyChanged("OrderTypeText");
            this.OnPropertyChanged("IsPendingOrder");
            this.OnPropertyChanged("PendingOpenPrice");
            this.OnPropertyChanged("PendingOpenPriceText");
        }

        /// <summary>
        /// diff is a step count in points, parsed with the current culture; null or unparsable
        /// input changes nothing. With diff "-1" and Point 0.00001, a price of 1.10020 becomes
        /// 1.10019 and the line moves with it.
        /// </summary>
        public void ChangePendingOpenPrice(object diff)
        {
            decimal decimalDiff;
            if (diff != null && Decimal.TryParse(diff.ToString(), out decimalDiff))
            {
                this.PendingOpenPrice = PendingOpenPrice + decimalDiff * _binarySymbol.Point;
                _pendingLineSeries.SetValue(this.PendingOpenPrice);
                this.OnPropertyChanged(nameof(this.PendingOpenPrice));
                this.OnPropertyChanged(nameof(PendingOpenPriceText));
            }
        }

        /// <summary>
        /// Only one repeating timer is kept; a second long press while one runs is ignored until
        /// StopChangePendingOpenPrice clears it.
        /// </summary>
        public void ChangePendingOpenPriceByLongPress(object diff)
        {
            if (_timerChangePendingOpenPrice == null)
            {
                // diff is handed to the timer as its state and passed on to each step.
                _timerChangePendingOpenPrice = new Timer(ChangePendingOpenPriceByTimer, diff, 0, 200, false);
            }
        }

        public void StopChangePendingOpenPrice()
        {
            if (_timerChangePendingOpenPrice != null)
            {
                _timerChangePendingOpenPrice.Dispose();
                _timerChangePendingOpenPrice = null;
            }
        }

        /// <summary>
        /// Each timer step runs on the main thread through Device.BeginInvokeOnMainThread, where
        /// the bound properties and the chart line are updated.
        /// </summary>
        private void ChangePendingOpenPriceByTimer(object state)
        {
            Device.BeginInvokeOnMainThread(() => this.ChangePendingOpenPrice(state));
        }

        private void SwitchToPositionPage(TradeItem tradeItem, INavigation navigation)
        {
            // Captured before the push so it refers to the opening page, not the page being
            // pushed.
            var topPage = navigation.NavigationStack.Last();
            navigation.PushAsync(new PositionViewPage(new PositionViewPageViewModel(tradeItem)));
            // кусок лютого костылища, чтобы после закрытия окна позиции сразу переходить к списку позиций, а не к окну создания
            navigation.RemovePage(topPage);
        }

        private void SwitchToPositionRollerPage(BinaryPositionRoller roller, INavigation navigation)
        {
            // The roller page replaces the opening page, so going back from the roller page does
            // not return here; pushed first, while this page's navigation still reaches the stack.
            var topPage = navigation.NavigationStack.Last();
            navigation.PushAsync(new PositionRollerViewPage(new PositionRollerViewPageViewModel(roller)));
            navigation.RemovePage(topPage);
        }

        /// <summary>
        /// Sets the game type used by OpenBinaryPosition and the two button captions; the game type
        /// row is updated only when it exists, that is when more than one game type is enabled.
        /// </summary>
        private void ChangeGameType(BinaryGameType gameType)
        {
            var param = _params.FirstOrDefault(p => p.Type == PositionOpenParamType.GameType);
            if (param != null)
            {
                param.Value = gameType;
            }
            _gameType = gameType;
            switch (gameType)
            {
                case BinaryGameType.UpDown:
                    _buttonBuyText = BOL.LocaleStrings.GEN_UP;
                    _buttonSellText = BOL.LocaleStrings.GEN_DOWN;
                    break;
                case BinaryGameType.BigSmall:
                    _buttonBuyText = BOL.LocaleStrings.GEN_BIG;
                    _buttonSellText = BOL.LocaleStrings.GEN_SMALL;
                    break;
                case BinaryGameType.EvenOdd:
                    _buttonBuyText = BOL.LocaleStrings.GEN_EVEN;
                    _buttonSellText = BOL.LocaleStrings.GEN_ODD;
                    break;
            }

            this.OnPropertyChanged("ButtonBuyText");
            this.OnPropertyChanged("ButtonSellText");
        }

        /// <summary>
        /// A null expiration falls back to the first available one; when there are none the row is
        /// set to null, ProfitPercent and Payout keep their old values and GetPeriodSeconds returns
        /// 0.
        /// </summary>
        private void ChangeExpiration(BinaryExpirationInfo expiration)
        {
            if (expiration == null) expiration = _expirations.FirstOrDefault();

            var param = _params.FirstOrDefault(p => p.Type == PositionOpenParamType.Expiration);
            if (param != null)
            {
                param.Value = expiration;
            }
            if (expiration != null)
            {
                // The expiration holds a fraction, shown as a percentage: 0.8 gives ProfitPercent
                // 80, and with an investment of 10 the payout is 10 * 80 / 100 = 8.
                this.ProfitPercent = expiration.ProfitPercent * 100;
                this.Payout = this.GetInvestment() * this.ProfitPercent / 100;
                this.OnPropertyChanged(nameof(this.ProfitPercent));
                this.OnPropertyChanged(nameof(this.Payout));
            }
        }

        private void ChangeInvestment(decimal investment)
        {
            var param = _params.FirstOrDefault(p => p.Type == PositionOpenParamType.Investment);
            if (param != null)
            {
                param.Value = investment;
            }

            // Payout uses the passed amount directly, not the row, so it is right even when the
            // investment row is missing.
            this.Payout = investment * this.ProfitPercent / 100;
            this.OnPropertyChanged(nameof(this.Payout));
        }

        /// <summary>
        /// Parses text with the current culture and accepts only amounts at or above the
        /// instrument's MinVolume; anything else shows an error and keeps the previous amount.
        /// </summary>
        private void ChangeInvestment(string value)
        {
            decimal investment;
            if (Decimal.TryParse(value, out investment) && investment >= _binarySymbol.InstrumentInfo.MinVolume)
            {
                this.ChangeInvestment(investment);
            }
            else
            {
                App.ShowErrorMessage(BOL.LocaleStrings.MSG_WrongInvestment);
            }
        }

        private void ChangeCustomInvestment()
        {
            var config = new PromptConfig();
            config.Title = BOL.LocaleStrings.GEN_Investment;
            config.OkText = BOL.LocaleStrings.GEN_OK;
            config.CancelText = BOL.LocaleStrings.GEN_Cancel;
            config.InputType = InputType.DecimalNumber;
            config.OnAction = result => { if (result.Ok) this.ChangeInvestment(result.Text); };
            // The prompt is shown from a background task 250 ms after the Custom action returns,
            // not from inside the action-sheet callback.
            Task.Factory.StartNew(() =>
            {
                Task.Delay(250).Wait();
                App.Controller.UserDialogService.Prompt(config);
            });
        }

        /// <summary>
        /// Accepts any parsed value of at least 0.01; ChangeMinBalance applies the same rule to the
        /// other row.
        /// </summary>
        private void ChangeMaxBalance(string value)
        {
            decimal val;
            if (Decimal.TryParse(value, out val) && val >= 0.01m)
            {
                _paramMaxBalance.Value = val;
            }
            else
            {
                App.ShowErrorMessage(BOL.LocaleStrings.MSG_WrongBalanceValue);
            }
        }

        private void ChangeMinBalance(string value)
        {
            decimal val;
            if (Decimal.TryParse(value, out val) && val >= 0.01m)
            {
                _paramMinBalance.Value = val;
            }
            else
            {
                App.ShowErrorMessage(BOL.LocaleStrings.MSG_WrongBalanceValue);
            }
        }

        /// <summary>
        /// Returns the raw fraction of the selected expiration (0.8, not 80), or 0 when no
        /// expiration is set.
        /// </summary>
        private decimal GetProfitPercent()
        {
            var param = _params.FirstOrDefault(p => p.Type == PositionOpenParamType.Expiration);
            if (param != null && param.Value != null) return ((BinaryExpirationInfo)param.Value).ProfitPercent;
            return 0;
        }

        /// <summary>
        /// Returns 0 when no expiration is set; that 0 is what the open requests then receive.
        /// </summary>
        private long GetPeriodSeconds()
        {
            var param = _params.FirstOrDefault(p => p.Type == PositionOpenParamType.Expiration);
            if (param != null && param.Value != null) return ((BinaryExpirationInfo)param.Value).PeriodSeconds;
            return 0;
        }

        /// <summary>
        /// The investment row's Value is always set as a decimal by ChangeInvestment, so the cast
        /// holds; 0 when the row or value is missing.
        /// </summary>
        private decimal GetInvestment()
        {
            var param = _params.FirstOrDefault(p => p.Type == PositionOpenParamType.Investment);
            if (param != null && param.Value != null) return (decimal)param.Value;
            return 0;
        }

        /// <summary>
        /// Reads the text stored under the symbol name, in the form "UpDown;10;300". A value that
        /// does not split into exactly three parts, or any parse exception, gives null, so the
        /// caller falls back to defaults.
        /// </summary>
        private PositionOpenLastData LoadPositionOpenLastData(string symbol)
        {
            var settingsStorage = DependencyService.Get<ISettingsStorage>(DependencyFetchTarget.GlobalInstance);
            if (settingsStorage != null)
            {
                var settingsValue = settingsStorage.GetValue(symbol);
                if (settingsValue != null)
                {
                    try
                    {
                        var parts = settingsValue.Split(';');
                        if (parts.Length == 3)
                        {
                            return new PositionOpenLastData
                            {
                                GameType = (BinaryGameType)Enum.Parse(typeof(BinaryGameType), parts[0]),
                                Investment = Decimal.Parse(parts[1]),
                                PeriodSeconds = long.Parse(parts[2])
                            };
                        }
                    }
                    catch { }
                }
            }
            return null;
        }

        private void SavePositionOpenLastData(string symbol, BinaryGameType gameType, decimal investment, long periodSeconds)
        {
            var settingsStorage = DependencyService.Get<ISettingsStorage>(DependencyFetchTarget.GlobalInstance);
            if (settingsStorage != null)
            {
                // Writes the same three-part text that LoadPositionOpenLastData reads back, with
                // the decimal formatted and later parsed in the current culture.
                var settingsValue = $"{gameType};{investment};{periodSeconds}";
                settingsStorage.SetValue(symbol, settingsValue);
            }
        }

        private void RequestChartQuotations()
        {
            // Asks for the last 50 bars of the selected period; a reply without quotations leaves
            // the candles unchanged and the error is not shown.
            App.Controller.TradeManager.RequestQuotationHistory(_binarySymbol.Symbol, _period, 50,
                (quotations, error) =>
                {
                    if (quotations != null)
                        _ohlcSeries.SetSeriesData(_period, quotations);
                });
        }

        #endregion

        /// <summary>
        /// Detaches the tick handler as PageDisappearing does, so a disposed model stops receiving
        /// ticks even if the page never disappeared.
        /// </summary>
        public void Dispose()
        {
            App.Controller.TradeManager.Tick -= TradeManager_Tick;
        }
    }
}
