/*
 * Builds the state behind a screen for opening a forex market or pending order on one symbol. A
 * candle chart with horizontal lines for bid, open price, stop loss and take profit sits beside a
 * list of editable order parameters. Taps, long presses and prompts change parameter values, and
 * each change moves the matching chart line and can retitle the buy and sell buttons.
 * PageAppearing subscribes to ticks and loads 50 bars of history, and PageDisappearing or Dispose
 * unsubscribes. A buy or sell sends the request through the trade manager. On success it stores
 * the volume per symbol for next time and replaces this page with the position page.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Xamarin.Forms;

namespace DradaRex.BO
{
	public class PositionForexOpenPageViewModel : DradaRex.Trade.Models.ModelBase, IDisposable
	{
		/// <summary>
		/// Live symbol whose Bid, Ask, Point and stop level are read again at each use, so prices
		/// and limits follow the current quote.
		/// </summary>
		private DradaRex.Trade.Models.Symbol _forexSymbol;
		private OpenOrderType _openOrderType;
		private Core.HistoryPeriod _period;
		/// <summary>
		/// Ordered parameter rows bound to the view: OrderType, Volume, StopLoss, TakeProfit, with
		/// PendingPrice inserted at index 2 only in pending mode.
		/// </summary>
		private ObservableCollection<PositionOpenParam> _params;
		private HorizontalLineSeries _pendingLineSeries;
		private HorizontalLineSeries _bidLineSeries;
		private HorizontalLineSeries _slLineSeries;
		private HorizontalLineSeries _tpLineSeries;
		private OhlcSeries _ohlcSeries;
		private string _buttonBuyText;
		private string _buttonSellText;
		/// <summary>
		/// Kept outside the list in market mode so its value and position survive switching between
		/// market and pending.
		/// </summary>
		private PositionOpenParam _paramPendingPrice;
		/// <summary>
		/// Non-null only while a long press on a plus or minus button is held; it is released on
		/// unpress.
		/// </summary>
		private DradaRex.Trade.Timer _timerChangeParam;

		public PositionForexOpenPageViewModel(DradaRex.Trade.Models.Symbol symbol)
		{
			this._forexSymbol = symbol;
			this._period = Core.HistoryPeriod.M5;
			this._openOrderType = OpenOrderType.Market;
			this._params = new ObservableCollection<PositionOpenParam>();
			this._buttonBuyText = DradaRex.BO.Localization.LocaleStrings.GEN_BUY;
			this._buttonSellText = DradaRex.BO.Localization.LocaleStrings.GEN_SELL;

			// A StopLoss, TakeProfit or PendingPrice value of 0 means unset: that line stays
			// hidden and 0 is sent with the order.
			this._params.Add(new PositionOpenParam(PositionOpenParamType.OrderType, $"{Localization.LocaleStrings.GEN_OrderType}:", Localization.LocaleStrings.GEN_MarketOrder, null));
			this._params.Add(new PositionOpenParam(PositionOpenParamType.Volume, $"{Localization.LocaleStrings.GEN_Volume}:", null, "N2"));
			this._params.Add(new PositionOpenParam(PositionOpenParamType.StopLoss, $"{Localization.LocaleStrings.GEN_StopLoss}:", 0m, symbol.PriceFormat));
			this._params.Add(new PositionOpenParam(PositionOpenParamType.TakeProfit, $"{Localization.LocaleStrings.GEN_TakeProfit}:", 0m, symbol.PriceFormat));
			this._paramPendingPrice = new PositionOpenParam(PositionOpenParamType.PendingPrice, $"{Localization.LocaleStrings.GEN_OpenPrice}:", 0m, symbol.PriceFormat);

			// Restores the volume last used for this symbol, or falls back to 0.1 when nothing was
			// stored or the stored text failed to parse.
			var posParam = this.LoadPositionOpenLastData(symbol.Symbol);
			if (posParam != null)
				this.ChangeVolume(posParam.Investment);
			else
				this.ChangeVolume(0.1m);

			this._ohlcSeries = new OhlcSeries();
			this._bidLineSeries = new HorizontalLineSeries(new Controls.ChartLineStyle
			{
				ShowAlways = true,
				LineThickness = 1,
				LineColor = Xamarin.Forms.Color.LightGray,
				HeaderFontSize = 14,
				HeaderStyle = DradaRex.BO.Controls.ChartLineStyle.HeaderDrawStyle.None,
				ValueStyle = DradaRex.BO.Controls.ChartLineStyle.ValueDrawStyle.OutsideGrid,
			});
			// Seeds the bid line from the cached last tick so it shows before the first live tick
			// arrives.
			this._bidLineSeries.SetValue(App.Controller.TradeManager.TicksCache.GetLastTick(this._forexSymbol.Symbol).Bid);

			// The open price, SL and TP lines start transparent and hidden; the first tap or edit
			// on the matching parameter colours them and shows them.
			this._pendingLineSeries = new HorizontalLineSeries(new Controls.ChartLineStyle
			{
				Header = DradaRex.BO.Localization.LocaleStrings.GEN_OpenPrice,
				ShowAlways = false,
				LineThickness = 1,
				LineColor = Xamarin.Forms.Color.Transparent,
				HeaderFontSize = 14,
				HeaderStyle = DradaRex.BO.Controls.ChartLineStyle.HeaderDrawStyle.AboveLineAtLeft,
				ValueStyle = DradaRex.BO.Controls.ChartLineStyle.ValueDrawStyle.AboveLineAtRight,
			});
			this._slLineSeries = new HorizontalLineSeries(new Controls.ChartLineStyle
			{
				Header = DradaRex.BO.Localization.LocaleStrings.GEN_SL,
				ShowAlways = false,
				LineThickness = 1,
				LineColor = Xamarin.Forms.Color.Transparent,
				HeaderFontSize = 14,
				HeaderStyle = DradaRex.BO.Controls.ChartLineStyle.HeaderDrawStyle.AboveLineAtLeft,
				ValueStyle = DradaRex.BO.Controls.ChartLineStyle.ValueDrawStyle.AboveLineAtRight,
			});
			this._tpLineSeries = new HorizontalLineSeries(new Controls.ChartLineStyle
			{
				Header = DradaRex.BO.Localization.LocaleStrings.GEN_TP,
				ShowAlways = false,
				LineThickness = 1,
				LineColor = Xamarin.Forms.Color.Transparent,
				HeaderFontSize = 14,
				HeaderStyle = DradaRex.BO.Controls.ChartLineStyle.HeaderDrawStyle.AboveLineAtLeft,
				ValueStyle = DradaRex.BO.Controls.ChartLineStyle.ValueDrawStyle.AboveLineAtRight,
			});

			// Buy and sell take the page as their parameter so that navigation can be reached once
			// the order is placed.
			this.SelectPeriodCommand = new Command(() => this.DoSelectPeriod());
			this.BuyCommand = new Command(page => this.OpenForexPosition(true, page));
			this.SellCommand = new Command(page => this.OpenForexPosition(false, page));
			this.SingleTapParamClearCommand = new Command(param => this.ProcessClearPositionParam(param));
			this.SingleTapParamChangeCommand = new Command(param => this.ProcessChangePositionParam(param));
			this.SingleTapParamIncreaseCommand = new Command(param => this.ProcessSingleTapOnPositionParam(param, 1.0m));
			this.SingleTapParamDecreaseCommand = new Command(param => this.ProcessSingleTapOnPositionParam(param, -1.0m));
			this.LongPressParamIncreaseCommand = new Command(param => this.ProcessLongPressOnPositionParam(param, 1.0m));
			this.LongPressParamDecreaseCommand = new Command(param => this.ProcessLongPressOnPositionParam(param, -1.0m));
			this.UnPressParamIncreaseCommand = new Command(param => this.ProcessUnpressOnPositionParam(param, 1.0m));
			this.UnPressParamDecreaseCommand = new Command(param => this.ProcessUnpressOnPositionParam(param, -1.0m));
		}

		/// <summary>
		/// Pairs with PageDisappearing; each appearance also reloads the chart so candles missed
		/// while hidden are filled in.
		/// </summary>
		public void PageAppearing()
		{
			App.Controller.TradeManager.Tick += this.TradeManager_Tick;
			this.RequestChartQuotations();
		}

		public void PageDisappearing()
		{
			App.Controller.TradeManager.Tick -= this.TradeManager_Tick;
		}

		/// <summary>
		/// Ticks for other symbols are ignored; matching ticks extend the current candle and move
		/// the bid line.
		/// </summary>
		private void TradeManager_Tick(object sender, Core.TickEventArgs e)
		{
			if (e.Symbol == this._forexSymbol.Symbol)
			{
				this._ohlcSeries.ProcessTick(e.Bid, e.Ask, e.Time);
				this._bidLineSeries.SetValue(e.Bid);
			}
		}

		public string Symbol
		{
			get { return this._forexSymbol.Symbol; }
		}

		public bool EnabledPendingOrders
		{
			get { return true; }
		}

		public Int32 PricePrecision
		{
			get { return (Int32)this._forexSymbol.Precision; }
		}

		public Controls.ChartSeries[] ChartSeries
		{
			// Builds a new array on each read but always holds the same five series instances.
			get { return new Controls.ChartSeries[]
				{
					this._ohlcSeries,
					this._bidLineSeries,
					this._pendingLineSeries,
					this._slLineSeries,
					this._tpLineSeries,
				}; }
		}

		public ObservableCollection<PositionOpenParam> Params
		{
			get { return this._params; }
		}

		public int ParamsCount
		{
			get { return this._params.Count; }
		}

		public decimal ProfitPercent { get; private set; }

		public string ButtonBuyText
		{
			get { return this._buttonBuyText; }
		}

		public string ButtonSellText
		{
			get { return this._buttonSellText; }
		}

		public Core.HistoryPeriod Period
		{
			get { return this._period; }
			// Setting the period also reloads chart history for it, so every period picked from
			// the action sheet refreshes the candles.
			set { this._period = value; this.OnPropertyChanged("Period"); this.RequestChartQuotations(); }
		}

		public Command SelectPeriodCommand { get; private set; }
		public Command BuyCommand { get; private set; }
		public Command SellCommand { get; private set; }
		public Command SingleTapParamIncreaseCommand { get; private set; }
		public Command SingleTapParamDecreaseCommand { get; private set; }
		public Command SingleTapParamClearCommand { get; private set; }
		public Command SingleTapParamChangeCommand { get; private set; }
		public Command LongPressParamIncreaseCommand { get; private set; }
		public Command LongPressParamDecreaseCommand { get; private set; }
		public Command UnPressParamIncreaseCommand { get; private set; }
		public Command UnPressParamDecreaseCommand { get; private set; }

		/// <summary>
		/// Opens an action sheet only for the OrderType and Volume rows; other rows do nothing
		/// here.
		/// </summary>
		public async void DoChangeParamValue(PositionOpenParam param)
		{
			ActionSheetConfig actionConfig = null;

			if (param.Type == PositionOpenParamType.OrderType)
			{
				actionConfig = new ActionSheetConfig();
				actionConfig.Add(Localization.LocaleStrings.GEN_MarketOrder, () => this.SwitchOrderType(OpenOrderType.Market));
				if (this.EnabledPendingOrders)
					actionConfig.Add(Localization.LocaleStrings.GEN_PendingOrder, () => this.SwitchOrderType(OpenOrderType.Pending));
				if (Device.RuntimePlatform == Device.iOS)
					actionConfig.SetTitle(Localization.LocaleStrings.GEN_OrderType);
			}
			else if (param.Type == PositionOpenParamType.Volume)
			{
				actionConfig = new ActionSheetConfig();
				// Server volumes are a comma-separated list parsed with the invariant culture;
				// entries that fail to parse are left out of the sheet.
				var volumes = string.IsNullOrEmpty(App.Server.Volumes) ? "0.10,0.20,0.30,0.40,0.50,1.00,1.50,2.00" : App.Server.Volumes;
				foreach (var volumeItem in volumes.Split(new char[] { ',' }))
				{
					// Declared inside the loop body so each menu item's lambda captures its own
					// parsed volume rather than the last one.
					decimal volume;
					if (decimal.TryParse(volumeItem, System.Globalization.NumberStyles.Number, CultureInfo.InvariantCulture, out volume))
						actionConfig.Add(volume.ToString("N2"), () => this.ChangeVolume(volume));
				}

				actionConfig.Add(Localization.LocaleStrings.GEN_Custom, () => this.ChangeCustomVolume());
				if (Device.RuntimePlatform == Device.iOS)
					actionConfig.SetTitle(Localization.LocaleStrings.GEN_Volume);
			}

			if (actionConfig != null)
				App.Controller.UserDialogService.ActionSheet(actionConfig);
		}

		/// <summary>
		/// Each choice assigns Period, whose setter notifies the view and requests new history.
		/// </summary>
		private void DoSelectPeriod()
		{
			var actionConfig = new ActionSheetConfig();
			actionConfig.Add("M1", () => this.Period = Core.HistoryPeriod.M1);
			actionConfig.Add("M5", () => this.Period = Core.HistoryPeriod.M5);
			actionConfig.Add("M15", () => this.Period = Core.HistoryPeriod.M15);
			actionConfig.Add("M30", () => this.Period = Core.HistoryPeriod.M30);
			actionConfig.Add("H1", () => this.Period = Core.HistoryPeriod.H1);
			actionConfig.Add("H4", () => this.Period = Core.HistoryPeriod.H4);
			actionConfig.Add("D1", () => this.Period = Core.HistoryPeriod.D1);
			actionConfig.Add("W1", () => this.Period = Core.HistoryPeriod.W1);
			actionConfig.Add("MN", () => this.Period = Core.HistoryPeriod.MN);
			App.Controller.UserDialogService.ActionSheet(actionConfig);
		}

		/// <summary>
		/// The page argument must be a Page; its navigation is captured before the request so the
		/// callback can replace it.
		/// </summary>
		private void OpenForexPosition(bool buy, object page)
		{
			var navigation = ((Page)page).Navigation;
			var tradeCmd = buy ? Core.TradeCommand.Buy : Core.TradeCommand.Sell;
			var volume = this.GetVolume();
			var sl = this.GetStopLoss();
			var tp = this.GetTakeProfit();
			// Buy orders quote the Ask and sell orders the Bid; the pending branch measures the
			// distance to the stop level from this same price.
			var bidAskPrice = buy ? this._forexSymbol.Ask : this._forexSymbol.Bid;

			if (this._openOrderType == OpenOrderType.Market)
			{
				App.Controller.UserDialogService.ShowLoading(string.Empty);
				// The loading overlay stays up until the callback runs, whether it reports success
				// or an error.
				App.Controller.TradeManager.RequestOpenOrder(tradeCmd, this._forexSymbol.Symbol, volume, bidAskPrice, sl, tp, 0m, "", (position, dealId, error) =>
				{
					App.Controller.UserDialogService.HideLoading();
					if (error == null)
					{
						this.SavePositionOpenLastData(position.Symbol, volume);
						this.SwitchToPositionPage(position, navigation);
					}
					else
						App.ShowErrorMessage(Utils.GetErrorDescription(error));
				});
			}
			else if (this._openOrderType == OpenOrderType.Pending)
			{
				var pendingPrice = this.GetPendingPrice();
				// Distance between market and pending price in whole units of Multiply, minus the
				// stop level; for example Ask 1.10050, pending 1.10100, Multiply 100000 and stop
				// level 30 give 50 - 30 = 20, which passes, while 20 points away would give -10
				// and be refused.
				var differenceToMinLimit = (Int64)decimal.Round(Math.Abs(bidAskPrice - pendingPrice) * this._forexSymbol.Multiply) - this._forexSymbol.InstrumentInfo.LimitStopLevel;
				if (differenceToMinLimit < 0)
				{
					App.ShowErrorMessage(string.Format(Localization.LocaleStrings.MSG_ExecutionPriceLimitLevel, this._forexSymbol.InstrumentInfo.LimitStopLevel));
					return;
				}

				// The order kind follows the price as the buttons name it: above the market a buy stop
				// or sell limit, below it a buy limit or sell stop.
				tradeCmd = pendingPrice >= this._forexSymbol.Ask ? (buy ? Core.TradeCommand.BuyStop : Core.TradeCommand.SellLimit) : (buy ? Core.TradeCommand.BuyLimit : Core.TradeCommand.SellStop);
				App.Controller.UserDialogService.ShowLoading(string.Empty);
				App.Controller.TradeManager.RequestPendingOrder(tradeCmd, this._forexSymbol.Symbol, volume, pendingPrice, sl, tp, 0m, "", null, (pendingOrder, dealId, error) =>
				{
					App.Controller.UserDialogService.HideLoading();
					if (error == null)
					{
						this.SavePositionOpenLastData(pendingOrder.Symbol, volume);
						this.SwitchToPositionPage(pendingOrder, navigation);
					}
					else
						App.ShowErrorMessage(Utils.GetErrorDescription(error));
				});
			}
		}

		/// <summary>
		/// Returns null when the type is not in the list, as PendingPrice is in market mode.
		/// </summary>
		private PositionOpenParam GetPositionOpenParam(PositionOpenParamType paramType)
		{
			return this._params.FirstOrDefault(p => p.Type == paramType);
		}

		private void SwitchOrderType(OpenOrderType orderType)
		{
			var orderTypeParam = this.GetPositionOpenParam(PositionOpenParamType.OrderType);
			if (orderTypeParam == null)
				return;

			// Leaving when the type is unchanged keeps the insert and RemoveAt(2) below paired, so
			// the pending row is never added twice or a wrong row removed.
			if (this._openOrderType == orderType)
				return;

			this._openOrderType = orderType;

			switch (orderType)
			{
				case OpenOrderType.Market:
					orderTypeParam.Value = Localization.LocaleStrings.GEN_MarketOrder;
					break;

				case OpenOrderType.Pending:
					orderTypeParam.Value = Localization.LocaleStrings.GEN_PendingOrder;
					break;
			}

			if (this._openOrderType == OpenOrderType.Pending)
			{
				// A new pending price starts at the current Bid; the zero-diff call after the
				// insert shows the open price line there and retitles the buttons.
				this._paramPendingPrice.Value = this._forexSymbol.Bid;
				this._params.Insert(2, this._paramPendingPrice);
				this.ProcessSingleTapOnPositionParam(this._paramPendingPrice, 0);
				this.UpdateBuySellButtons();
			}
			else
			{
				// Index 2 holds the pending row because it was inserted there when pending mode
				// began.
				this._params.RemoveAt(2);

				var pendingStyle = this._pendingLineSeries.GetLineStyle();
				pendingStyle.ShowAlways = false;
				pendingStyle.LineColor = Xamarin.Forms.Color.Transparent;
				this._pendingLineSeries.SetLineStyle(pendingStyle);
				this._buttonBuyText = DradaRex.BO.Localization.LocaleStrings.GEN_BUY;
				this._buttonSellText = DradaRex.BO.Localization.LocaleStrings.GEN_SELL;
				this.OnPropertyChanged("ButtonBuyText");
				this.OnPropertyChanged("ButtonSellText");
			}
		}

		/// <summary>
		/// Clearing sets the value back to 0 (unset) and hides the line; only StopLoss and
		/// TakeProfit can be cleared.
		/// </summary>
		private void ProcessClearPositionParam(object positionParam)
		{
			var param = positionParam as PositionOpenParam;
			if (param != null)
			{
				if (param.Type == PositionOpenParamType.StopLoss)
				{
					param.Value = 0m;
					var lineStyle = this._slLineSeries.GetLineStyle();
					lineStyle.ShowAlways = false;
					lineStyle.LineColor = Xamarin.Forms.Color.Transparent;
					this._slLineSeries.SetLineStyle(lineStyle);
				}
				else if (param.Type == PositionOpenParamType.TakeProfit)
				{
					param.Value = 0m;
					var lineStyle = this._tpLineSeries.GetLineStyle();
					lineStyle.ShowAlways = false;
					lineStyle.LineColor = Xamarin.Forms.Color.Transparent;
					this._tpLineSeries.SetLineStyle(lineStyle);
				}
			}
		}

		private void ProcessChangePositionParam(object positionParam)
		{
			var param = positionParam as PositionOpenParam;
			if (param != null)
			{
				if (param.Type == PositionOpenParamType.StopLoss ||
					param.Type == PositionOpenParamType.TakeProfit ||
					param.Type == PositionOpenParamType.PendingPrice)
				{
					PromptConfig cfg = new PromptConfig();
					// The row label ends in a colon, which is trimmed for the prompt title.
					cfg.Title = param.Name.TrimEnd(':');
					cfg.Text = param.ValueText;
					cfg.OkText = DradaRex.BO.Localization.LocaleStrings.GEN_OK;
					cfg.CancelText = DradaRex.BO.Localization.LocaleStrings.GEN_Cancel;
					cfg.InputType = InputType.DecimalNumber;
					cfg.OnAction = (result) =>
					{
						if (result.Ok)
							this.ChangePositionParam(param, result.Text);
					};
					App.Controller.UserDialogService.Prompt(cfg);
				}
			}
		}

		/// <summary>
		/// Adds diff points to the value, starting from the current Bid when the value is 0; with
		/// Bid 1.10000, Point 0.00001 and an unset stop loss, one increase gives 1.10001. A diff of
		/// 0 only shows or moves the line.
		/// </summary>
		private void ProcessSingleTapOnPositionParam(object positionParam, decimal diff)
		{
			var param = positionParam as PositionOpenParam;
			if (param != null)
			{
				// Assumes Value holds a decimal, which is true for the three price rows this
				// method handles.
				var price = (decimal)param.Value;
				if (price == 0m)
					price = this._forexSymbol.Bid;
				price += (diff * this._forexSymbol.Point);
				if (param.Type == PositionOpenParamType.StopLoss)
				{
					var lineStyle = this._slLineSeries.GetLineStyle();
					if (lineStyle.LineColor == Xamarin.Forms.Color.Transparent)
					{
						lineStyle.ShowAlways = true;
						lineStyle.LineColor = App.Theme.StopLossLineColor;
						this._slLineSeries.SetValue(price);
						this._slLineSeries.SetLineStyle(lineStyle);
					}
					else
						this._slLineSeries.SetValue(price);
				}
				else if (param.Type == PositionOpenParamType.TakeProfit)
				{
					var lineStyle = this._tpLineSeries.GetLineStyle();
					if (lineStyle.LineColor == Xamarin.Forms.Color.Transparent)
					{
						lineStyle.ShowAlways = true;
						lineStyle.LineColor = App.Theme.TakeProfitLineColor;
						this._tpLineSeries.SetValue(price);
						this._tpLineSeries.SetLineStyle(lineStyle);
					}
					else
						this._tpLineSeries.SetValue(price);
				}
				else if (param.Type == PositionOpenParamType.PendingPrice)
				{
					var lineStyle = this._pendingLineSeries.GetLineStyle();
					if (lineStyle.LineColor == Xamarin.Forms.Color.Transparent)
					{
						lineStyle.ShowAlways = true;
						lineStyle.LineColor = App.Theme.OpenPriceLineColor;
						this._pendingLineSeries.SetValue(price);
						this._pendingLineSeries.SetLineStyle(lineStyle);
					}
					else
						this._pendingLineSeries.SetValue(price);

					// The captions follow the new price, so it is stored before they are worked out.
					param.Value = price;
					this.UpdateBuySellButtons();
				}
				param.Value = price;
			}
		}

		/// <summary>
		/// Starts a repeating step only if none is running, so a second long press before unpress
		/// does not start another timer.
		/// </summary>
		private void ProcessLongPressOnPositionParam(object positionParam, decimal diff)
		{
			if (positionParam is PositionOpenParam)
			{
				if (this._timerChangeParam == null)
				{
					// Each timer callback applies one step of the held button's diff through
					// ChangePositionParamByTimer.
					this._timerChangeParam = new Trade.Timer(this.ChangePositionParamByTimer, new ChangeParam { Param = positionParam, Diff = diff }, 0, 200, false);
				}
			}
		}

		/// <summary>
		/// Stops the repeat for either button; the arguments are not used.
		/// </summary>
		private void ProcessUnpressOnPositionParam(object positionParam, decimal diff)
		{
			if (this._timerChangeParam != null)
			{
				this._timerChangeParam.Dispose();
				this._timerChangeParam = null;
			}
		}
		/// <summary>
		/// Timer state: the parameter row being held and the signed step to apply on each tick.
		/// </summary>
		private class ChangeParam
		{
			public object Param;
			public decimal Diff;
		}

		private enum OpenOrderType
		{
			Market = 0,
			Pending = 1,
		}

		/// <summary>
		/// Parses with the current culture and accepts only values above 0; a valid value is stored
		/// and then applied with a zero step so its line and captions update.
		/// </summary>
		private void ChangePositionParam(PositionOpenParam param, string valueText)
		{
			decimal value;
			if (decimal.TryParse(valueText, out value) && value > 0m)
			{
				param.Value = value;
				this.ProcessSingleTapOnPositionParam(param, 0);
			}
			else
				App.ShowErrorMessage(Localization.LocaleStrings.MSG_WrongValue);
		}

		/// <summary>
		/// Timer callbacks are marshalled to the main thread before they touch bound values and
		/// chart series.
		/// </summary>
		private void ChangePositionParamByTimer(object state)
		{
			var change = state as ChangeParam;
			if (change != null)
				Device.BeginInvokeOnMainThread(() => this.ProcessSingleTapOnPositionParam(change.Param, change.Diff));
		}

		/// <summary>
		/// The current page is captured before the push and removed after it, so Back from the
		/// position page skips the order form.
		/// </summary>
		private void SwitchToPositionPage(DradaRex.Trade.Models.TradeItem tradeItem, INavigation navigation)
		{
			var lastPage = navigation.NavigationStack.Last();
			navigation.PushAsync(new PositionViewPage(new PositionViewPageViewModel(tradeItem)));
			navigation.RemovePage(lastPage);
		}

		private void ChangeVolume(decimal volume)
		{
			var volumeParam = this.Params.FirstOrDefault(p => p.Type == PositionOpenParamType.Volume);
			if (volumeParam != null)
				volumeParam.Value = volume;
		}

		/// <summary>
		/// Used by the custom volume prompt; values below 0.01 or unparsable text show an error and
		/// keep the old volume.
		/// </summary>
		private void ChangeVolume(string value)
		{
			decimal volume;
			if (decimal.TryParse(value, out volume) && volume >= 0.01m)
				this.ChangeVolume(volume);
			else
				App.ShowErrorMessage(DradaRex.BO.Localization.LocaleStrings.MSG_WrongVolume);
		}

		private void ChangeCustomVolume()
		{
			PromptConfig config = new PromptConfig();
			config.Title = Localization.LocaleStrings.GEN_Volume;
			config.OkText = DradaRex.BO.Localization.LocaleStrings.GEN_OK;
			config.CancelText = DradaRex.BO.Localization.LocaleStrings.GEN_Cancel;
			config.InputType = InputType.DecimalNumber;
			config.OnAction = (result) =>
			{
				if (result.Ok)
					this.ChangeVolume(result.Text);
			};

			// The prompt is shown 250 ms later from a background task, after the action sheet's
			// item handler has returned.
			Task.Factory.StartNew(() =>
			{
				Task.Delay(250).Wait();
				App.Controller.UserDialogService.Prompt(config);
			});
		}

		/// <summary>
		/// Returns 0 when the row is absent, which is always the case in market mode.
		/// </summary>
		private decimal GetPendingPrice()
		{
			var param = this.GetPositionOpenParam(PositionOpenParamType.PendingPrice);
			if (param != null && param.Value != null)
				return (decimal)param.Value;

			return 0m;
		}

		private decimal GetVolume()
		{
			var param = this.GetPositionOpenParam(PositionOpenParamType.Volume);
			if (param != null && param.Value != null)
				return (decimal)param.Value;

			return 0m;
		}

		private decimal GetStopLoss()
		{
			var param = this.GetPositionOpenParam(PositionOpenParamType.StopLoss);
			if (param != null && param.Value != null)
				return (decimal)param.Value;

			return 0m;
		}

		private decimal GetTakeProfit()
		{
			var param = this.GetPositionOpenParam(PositionOpenParamType.TakeProfit);
			if (param != null && param.Value != null)
				return (decimal)param.Value;

			return 0m;
		}

		/// <summary>
		/// Only retitles in pending mode; delta is the stop level in price. With Ask 1.10050, Bid
		/// 1.10000, stop level 30 and Point 0.00001, delta is 0.00030: a price of 1.10100 gives BUY
		/// STOP/SELL LIMIT, 1.09950 gives BUY LIMIT/SELL STOP, and 1.10020 leaves both captions
		/// empty.
		/// </summary>
		private void UpdateBuySellButtons()
		{
			var delta = this._forexSymbol.InstrumentInfo.LimitStopLevel * this._forexSymbol.Point;
			if (this._openOrderType == OpenOrderType.Pending)
			{
				this._buttonBuyText = string.Empty;
				this._buttonSellText = string.Empty;
				var openPrice = this.GetPendingPrice();
				if (openPrice >= this._forexSymbol.Ask + delta)
				{
					this._buttonBuyText = Localization.LocaleStrings.GEN_BuyStop.ToUpper();
					this._buttonSellText = Localization.LocaleStrings.GEN_SellLimit.ToUpper();
				}
				if (openPrice <= this._forexSymbol.Bid - delta)
				{
					this._buttonBuyText = Localization.LocaleStrings.GEN_BuyLimit.ToUpper();
					this._buttonSellText = Localization.LocaleStrings.GEN_SellStop.ToUpper();
				}
				this.OnPropertyChanged("ButtonBuyText");
				this.OnPropertyChanged("ButtonSellText");
			}
		}

		/// <summary>
		/// Reads "type;volume;period" stored under the symbol and uses only the volume; wrong field
		/// counts or parse errors give null.
		/// </summary>
		private PositionOpenLastData LoadPositionOpenLastData(string symbol)
		{
			var appSettings = DependencyService.Get<ISettingsStorage>();
			if (appSettings != null)
			{
				var posParams = appSettings.GetValue(symbol);
				if (posParams != null)
				{
					try
					{
						var values = posParams.Split(new[] { ';' });
						if (values.Length == 3)
						{
							return new PositionOpenLastData
							{
								GameType = DradaRex.Trade.Models.BinaryGameType.Simple,
								Investment = Decimal.Parse(values[1]),
								PeriodSeconds = Int64.Parse(values[2]),
							};
						}
					}
					catch { }
				}
			}
			return null;
		}

		private void SavePositionOpenLastData(string symbol, decimal volume)
		{
			var appSettings = DependencyService.Get<ISettingsStorage>();
			if (appSettings != null)
			{
				// Only the volume is meaningful here; the game type is fixed and the period is
				// always written as 0.
				var posParams = string.Format("{0};{1};{2}", DradaRex.Trade.Models.BinaryGameType.Simple, volume, 0);
				appSettings.SetValue(symbol, posParams);
			}
		}

		/// <summary>
		/// Asks for the last 50 bars of the current period; on an error the existing chart data is
		/// left unchanged.
		/// </summary>
		private void RequestChartQuotations()
		{
			App.Controller.TradeManager.RequestQuotationHistory(this._forexSymbol.Symbol, this._period, 50, (quotations, error) =>
			{
				if (quotations != null)
					this._ohlcSeries.SetSeriesData(this._period, quotations);
			});
		}

		/// <summary>
		/// Repeats the unsubscribe from PageDisappearing; removing a handler that is not attached
		/// has no effect, so calling both is harmless.
		/// </summary>
		public void Dispose()
		{
			App.Controller.TradeManager.Tick -= this.TradeManager_Tick;
		}
	}
}
