/*
 * Drives the page that closes a forex position, with a chart and a close-volume prompt. The
 * constructor builds the info, stop-loss and take-profit rows and five chart series: bid and ask
 * ticks plus open-price, stop-loss and take-profit lines. The level lines stay transparent until a
 * value is set. PageAppearing loads cached ticks and subscribes to live ticks, and
 * PageDisappearing or Dispose removes that subscription. The user edits the volume through a
 * prompt, and ForexCloseCommand validates it before sending a close request at the current bid or
 * ask. On success the navigation stack is popped to its root.
 */
using Acr.UserDialogs;
using DradaRex.BO.Controls;
using DradaRex.BO.Localization;
using DradaRex.Core;
using DradaRex.Trade.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;

namespace DradaRex.BO
{
    public class PositionForexClosePageViewModel : Trade.Models.ModelBase, IDisposable
    {
        private Symbol _forexSymbol;
        private ForexPosition _tradeItem;
        private ObservableCollection<PositionOpenParam> _params;
        private HorizontalLineSeries _pendingLineSeries;
        private HorizontalLineSeries _slLineSeries;
        private HorizontalLineSeries _tpLineSeries;
        private TicksSeries _bidTicksSeries;
        private TicksSeries _askTicksSeries;

        public PositionForexClosePageViewModel(ForexPosition tradeItem, Symbol symbol)
        {
            _forexSymbol = symbol;
            _tradeItem = tradeItem;

            _params = new ObservableCollection<PositionOpenParam>();
            _bidTicksSeries = new TicksSeries(true, new ChartLineStyle() { ShowAlways = true, LineThickness = 1, LineColor = Color.Blue, HeaderFontSize = 14, HeaderStyle = ChartLineStyle.HeaderDrawStyle.None, ValueStyle = ChartLineStyle.ValueDrawStyle.OutsideGrid });
            _askTicksSeries = new TicksSeries(false, new ChartLineStyle() { ShowAlways = true, LineThickness = 1, LineColor = Color.Red, HeaderFontSize = 14, HeaderStyle = ChartLineStyle.HeaderDrawStyle.None, ValueStyle = ChartLineStyle.ValueDrawStyle.OutsideGrid });
            // A Transparent LineColor marks a line as not yet shown, and
            // ProcessSingleTapOnPositionParam checks for it before giving the line a theme color.
            _pendingLineSeries = new HorizontalLineSeries(new ChartLineStyle() { Header = tradeItem.Command.GetCommandText().ToUpper(), ShowAlways = false, LineThickness = 1, LineColor = Color.Transparent, HeaderFontSize = 14, HeaderStyle = ChartLineStyle.HeaderDrawStyle.AboveLineAtLeft, ValueStyle = ChartLineStyle.ValueDrawStyle.AboveLineAtRight });
            _slLineSeries = new HorizontalLineSeries(new ChartLineStyle() { Header = LocaleStrings.GEN_SL, ShowAlways = false, LineThickness = 1, LineColor = Color.Transparent, HeaderFontSize = 14, HeaderStyle = ChartLineStyle.HeaderDrawStyle.AboveLineAtLeft, ValueStyle = ChartLineStyle.ValueDrawStyle.AboveLineAtRight });
            _tpLineSeries = new HorizontalLineSeries(new ChartLineStyle() { Header = LocaleStrings.GEN_TP, ShowAlways = false, LineThickness = 1, LineColor = Color.Transparent, HeaderFontSize = 14, HeaderStyle = ChartLineStyle.HeaderDrawStyle.AboveLineAtLeft, ValueStyle = ChartLineStyle.ValueDrawStyle.AboveLineAtRight });

            decimal sl = 0, tp = 0;
            ForexPosition forexPos = _tradeItem as ForexPosition;
            if (forexPos != null)
            {
                _params.Add(new PositionOpenParam(PositionOpenParamType.Info, LocaleStrings.GEN_OpenPrice + ":", _tradeItem.OpenPriceText, null));

                var pendingStyle = _pendingLineSeries.GetLineStyle();
                pendingStyle.ShowAlways = true;
                pendingStyle.LineColor = App.Theme.OpenPriceLineColor;
                // The open-price line is always made visible at the position's open price.
                _pendingLineSeries.SetValue(forexPos.OpenPrice);
                _pendingLineSeries.SetLineStyle(pendingStyle);

                sl = forexPos.StopLoss;
                tp = forexPos.TakeProfit;
            }

            _params.Add(new PositionOpenParam(PositionOpenParamType.StopLoss, LocaleStrings.GEN_StopLoss + ":", sl, _forexSymbol.PriceFormat));
            _params.Add(new PositionOpenParam(PositionOpenParamType.TakeProfit, LocaleStrings.GEN_TakeProfit + ":", tp, _forexSymbol.PriceFormat));
            // Zero means no level is set, so only nonzero stop-loss and take-profit values get a
            // line. A diff of 0 draws the line at the stored value without shifting it.
            if (sl != decimal.Zero)
            {
                ProcessSingleTapOnPositionParam(GetPositionOpenParam(PositionOpenParamType.StopLoss), 0);
            }
            if (tp != decimal.Zero)
            {
                ProcessSingleTapOnPositionParam(GetPositionOpenParam(PositionOpenParamType.TakeProfit), 0);
            }

            // By default the whole position is closed.
            CloseVolume = _tradeItem.Volume;

            // The command parameter must be a Page, because CloseForexTradeItem casts it to read
            // its Navigation.
            ForexCloseCommand = new Command((page) => CloseForexTradeItem(page));
        }

        public void PageAppearing()
        {
            // Both tick series are seeded from the same cached tick list for this symbol.
            List<TickEventArgs> barTicks = App.Controller.TradeManager.TicksCache.GetTicks(_tradeItem.Symbol);
            _bidTicksSeries.SetSeriesData(barTicks);
            _askTicksSeries.SetSeriesData(barTicks);

            // Each call adds a handler, so two appearances without a disappearance in between
            // would process every tick twice.
            App.Controller.TradeManager.Tick += TradeManager_Tick;
        }

        public void PageDisappearing()
        {
            App.Controller.TradeManager.Tick -= TradeManager_Tick;
        }

        private void TradeManager_Tick(object sender, DradaRex.Core.TickEventArgs e)
        {
            // Ticks for other symbols are ignored.
            if (e.Symbol == _forexSymbol.Symbol)
            {
                _bidTicksSeries.ProcessTick(e);
                _askTicksSeries.ProcessTick(e);
            }
        }

        public decimal CloseVolume { get; set; }

        public string CloseVolumeText
        {
            // N2 gives two decimals with culture-specific separators: 0.5 becomes "0.50", and 1000
            // becomes "1,000.00" in an English culture.
            get { return CloseVolume.ToString("N2"); }
        }

        public TradeItem TradeItem { get { return _tradeItem; } }

        public string Symbol
        {
            get { return _forexSymbol.Symbol; }
        }

        public int PricePrecision
        {
            get { return (int)_forexSymbol.Precision; }
        }

        public ChartSeries[] ChartSeries
        {
            // A new array is built on each read, with the tick series first and the level lines
            // after them.
            get { return new ChartSeries[] { _bidTicksSeries, _askTicksSeries, _pendingLineSeries, _slLineSeries, _tpLineSeries }; }
        }

        public Command ForexCloseCommand { get; private set; }

        public void ChangeCloseVolume()
        {
            var promptConfig = new PromptConfig();
            promptConfig.Title = LocaleStrings.GEN_Volume;
            // The prompt is prefilled with the current formatted volume.
            promptConfig.Text = CloseVolumeText;
            promptConfig.OkText = LocaleStrings.GEN_OK;
            promptConfig.CancelText = LocaleStrings.GEN_Cancel;
            promptConfig.InputType = InputType.DecimalNumber;
            promptConfig.OnAction = (result) =>
                {
                    if (result.Ok)
                    {
                        // Only an OK result is applied, so cancelling leaves the volume unchanged.
                        ChangeCloseVolume(result.Text);
                    }
                };
            App.Controller.UserDialogService.Prompt(promptConfig);
        }

        private void CloseForexTradeItem(object page)
        {
            var navigation = ((Page)page).Navigation;

            decimal closeVolume;
            // The close request parses the formatted text rather than CloseVolume, so it uses the
            // two-decimal value. The value must lie between 0.01 and the position's volume: for a
            // 0.50 position, "0.75" is rejected.
            if (decimal.TryParse(CloseVolumeText, out closeVolume) && closeVolume >= 0.01m && closeVolume <= _tradeItem.Volume)
            {
                // A sell is closed at Ask and a buy at Bid, read at the moment of the request.
                decimal closePrice = (_tradeItem.Command == TradeCommand.Sell) ? _forexSymbol.Ask : _forexSymbol.Bid;
                // The loading indicator is hidden first in the callback on both success and error.
                App.Controller.UserDialogService.ShowLoading();
                App.Controller.TradeManager.RequestCloseOrder(_tradeItem.Id, closeVolume, closePrice, (positionNew, dealId, error) =>
                {
                    App.Controller.UserDialogService.HideLoading();
                    if (error == null)
                    {
                        App.Controller.UserDialogService.Toast(string.Format(LocaleStrings.MSG_PositionClosed, _tradeItem.Id));
                        // Success pops every page down to the navigation root, not just this page.
                        navigation.PopToRootAsync();
                    }
                    else
                    {
                        App.ShowErrorMessage(error.GetErrorDescription());
                    }
                });
            }
            else
            {
                App.ShowErrorMessage(LocaleStrings.ERR_InvalidVolume);
            }
        }

        private PositionOpenParam GetPositionOpenParam(PositionOpenParamType paramType)
        {
            // Returns the first row of the given type, or null if there is none.
            return _params.FirstOrDefault(p => p.Type == paramType);
        }

        private void ProcessSingleTapOnPositionParam(object positionParam, decimal diff)
        {
            PositionOpenParam positionOpenParam = positionParam as PositionOpenParam;
            if (positionOpenParam != null)
            {
                // Value must hold a boxed decimal, or the unboxing cast throws. This holds for the
                // stop-loss and take-profit rows, which are built from decimals.
                decimal value = (decimal)positionOpenParam.Value;
                if (value == 0)
                {
                    // An unset level starts from the current Bid before the offset is applied.
                    value = _forexSymbol.Bid;
                }

                // The diff is counted in points: with a value of 1.10000, a Point of 0.00001 and a
                // diff of 5, the result is 1.10005.
                value += diff * _forexSymbol.Point;

                if (positionOpenParam.Type == PositionOpenParamType.StopLoss)
                {
                    var lineStyle = _slLineSeries.GetLineStyle();
                    // On first use the line gets its theme color and is shown. After that, only
                    // its value moves.
                    if (lineStyle.LineColor == Color.Transparent)
                    {
                        lineStyle.ShowAlways = true;
                        lineStyle.LineColor = App.Theme.StopLossLineColor;
                        _slLineSeries.SetValue(value);
                        _slLineSeries.SetLineStyle(lineStyle);
                    }
                    else
                    {
                        _slLineSeries.SetValue(value);
                    }
                }
                else if (positionOpenParam.Type == PositionOpenParamType.TakeProfit)
                {
                    var lineStyle = _tpLineSeries.GetLineStyle();
                    if (lineStyle.LineColor == Color.Transparent)
                    {
                        lineStyle.ShowAlways = true;
                        lineStyle.LineColor = App.Theme.TakeProfitLineColor;
                        _tpLineSeries.SetValue(value);
                        _tpLineSeries.SetLineStyle(lineStyle);
                    }
                    else
                    {
                        _tpLineSeries.SetValue(value);
                    }
                }
                else if (positionOpenParam.Type == PositionOpenParamType.PendingPrice)
                {
                    // The pending-price row is handled the same way, with the open-price line
                    // color.
                    var lineStyle = _pendingLineSeries.GetLineStyle();
                    if (lineStyle.LineColor == Color.Transparent)
                    {
                        lineStyle.ShowAlways = true;
                        lineStyle.LineColor = App.Theme.OpenPriceLineColor;
                        _pendingLineSeries.SetValue(value);
                        _pendingLineSeries.SetLineStyle(lineStyle);
                    }
                    else
                    {
                        _pendingLineSeries.SetValue(value);
                    }
                }

                // The adjusted value is written back, so repeated calls build on the previous
                // level.
                positionOpenParam.Value = value;
            }
        }

        private void ChangeCloseVolume(string value)
        {
            decimal closeVolume;
            if (decimal.TryParse(value, out closeVolume))
            {
                // The input is rounded before the range check: "0.004" becomes 0.00 and is
                // rejected, and "0.015" rounds to even as 0.02.
                closeVolume = Math.Round(closeVolume, 2);
                if (closeVolume >= 0.01m && closeVolume <= _tradeItem.Volume)
                {
                    CloseVolume = closeVolume;
                    // CloseVolumeText is derived from CloseVolume, so both need a notification.
                    OnPropertyChanged(nameof(CloseVolume));
                    OnPropertyChanged(nameof(CloseVolumeText));
                    return;
                }
            }

            // Unparsable or out-of-range input leaves CloseVolume unchanged and shows an error.
            App.ShowErrorMessage(LocaleStrings.MSG_WrongVolume);
        }

        public void Dispose()
        {
            // Removing a handler that is not attached has no effect, so Dispose can follow
            // PageDisappearing.
            App.Controller.TradeManager.Tick -= TradeManager_Tick;
        }
    }
}
