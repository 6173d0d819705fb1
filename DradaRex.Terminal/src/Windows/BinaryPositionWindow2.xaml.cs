/*
 * Runs a WPF window where the user picks a binary game type, an expiration and an investment for
 * one symbol, opens a position through TradeManager, and then follows that position until it is
 * settled. Entry mode works like this: the Show or ShowDialog overloads that take a symbol start
 * two asynchronous requests. Their callbacks fill the expiration and game-type combos and enable
 * the trade buttons. Ticks from TradeManager.Tick feed the entry charts and _currentPrice. When an
 * open request succeeds, or when a position is passed in directly, the window switches to its view
 * mode. From then on a 250 ms DispatcherTimer redraws the countdown, the current profit and the
 * close-now button from _position and _currentPrice. Closing the window stops that timer and
 * unsubscribes from TradeManager.Tick.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

using DradaRex.Core;
using DradaRex.Terminal.Model;
using DradaRex.Terminal.Controls;
using DradaRex.Terminal.Controllers;
using DradaRex.Terminal.Localization;
using DradaRex.Terminal.Windows;
using DradaRex.Terminal.Model.Settings;

namespace DradaRex.Terminal.Windows
{
    public partial class BinaryPositionWindow2: Window
    {
        #region Private Data Members

        /// <summary>
        /// Every Show and ShowDialog overload assigns this before anything else. The position
        /// overloads look it up with TradeManager.FindSymbol. Almost every later method reads
        /// Symbol, Point, Multiply, Precision or PriceFormat from it.
        /// </summary>
        private SymbolBase _symbol;
        /// <summary>
        /// Stays null while a new trade is being entered. It is set either by the position
        /// overloads or by the callback in OpenPosition. Once it is non-null, TradeManager_Tick
        /// routes ticks to tickChart3 instead of the entry charts, and RefreshUI_Tick starts
        /// displaying it.
        /// </summary>
        private BinaryPosition _position;
        /// <summary>
        /// Holds the last Bid received for _symbol and stays 0 until the first matching tick
        /// arrives. GetPositionWinState and the range-offset check in OpenPosition compare prices
        /// against it.
        /// </summary>
        private decimal _currentPrice;
        /// <summary>
        /// Accumulates every expiration returned by the server for the symbol. The combo never
        /// binds to it directly; it binds to the filtered view below.
        /// </summary>
        private ObservableCollection<BinaryExpirationInfo> _binaryExpirations;
        /// <summary>
        /// Wraps _binaryExpirations with FilterExpirations, so the combo lists only expirations
        /// matching the current game type. Any change of game type needs Refresh for the filter to
        /// run again.
        /// </summary>
        private ListCollectionView _binaryExpirationsView;
        /// <summary>
        /// Runs only in position-view mode. SwitchToViewPosition starts it, and it is stopped once
        /// the position leaves LIVE or when the window closes.
        /// </summary>
        private DispatcherTimer _refreshTimerUI;

        #endregion

        #region Constructor

        /// <summary>
        /// Builds the filtered expiration view, the refresh timer, the preset investments and the
        /// disabled trade buttons. It also subscribes to TradeManager.Tick, so the window receives
        /// ticks from construction on, before any Show call, until OnClosed removes the handler.
        /// </summary>
        public BinaryPositionWindow2()
        {
            // Must run first, because every statement after it touches controls declared in the
            // XAML.
            this.InitializeComponent();

            // Binary Expirations
            _binaryExpirations = new ObservableCollection<BinaryExpirationInfo>();
            // The combo's ItemsSource is the view rather than the collection, so FilterExpirations
            // decides which expirations the user can pick.
            _binaryExpirationsView = new ListCollectionView(_binaryExpirations);
            _binaryExpirationsView.Filter = FilterExpirations;
            this.comboboxExpiration.ItemsSource = _binaryExpirationsView;

            // Refresh Timer
            _refreshTimerUI = new DispatcherTimer();
            // A DispatcherTimer raises Tick on the dispatcher thread that created it, so
            // RefreshUI_Tick can update controls directly. With 250 ms it fires four times per
            // second.
            _refreshTimerUI.Tick += RefreshUI_Tick;
            _refreshTimerUI.Interval = new TimeSpan(0, 0, 0, 0, 250);

            // BinaryGameTypes
            this.comboboxBinaryGameType.Visibility = Visibility.Collapsed;
            // The position panel stays hidden until SwitchToViewPosition shows it. The game-type
            // combo stays collapsed until InitializeInstrument finds more than one supported type.
            this.gridViewBinaryPosition.Visibility = Visibility.Hidden;

            // Investments
            this.comboboxInvestment.Items.Add("0.001");
            this.comboboxInvestment.Items.Add("0.005");
            this.comboboxInvestment.Items.Add("0.010");
            this.comboboxInvestment.Items.Add("0.020");
            this.comboboxInvestment.Items.Add("0.030");
            this.comboboxInvestment.Items.Add("0.040");
            this.comboboxInvestment.Items.Add("0.050");

            // Disable Trade Buttons
            this.EnableTradeButton(this.buttonUp, false);
            this.EnableTradeButton(this.buttonDown, false);

            // Listen trade events
            TradeManager.Instance.Tick += TradeManager_Tick;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Opens the window modally in entry mode. The expiration and instrument requests are
        /// started before base.ShowDialog blocks. Each of their callbacks returns without doing
        /// anything if the window is not loaded when it runs.
        /// </summary>
        public bool? ShowDialog(BinarySymbol symbol)
        {
            _symbol = symbol;
            this.textblockAsset.Text = symbol.Symbol;

            //-------------------------

            this.InitializeExpirations();
            // Supplies the game types. Selecting one triggers
            // comboboxBinaryGameType_SelectionChanged, which refilters the expirations fetched
            // above.
            this.InitializeInstrument();
            this.InitializeTickChart();

            // Initialize Range Limits
            this.updownPriceMin.FormatString = _symbol.PriceFormat;
            // Makes the price spinners step by exactly one price point and format values with the
            // symbol's own price format.
            this.updownPriceMin.Increment = _symbol.Point;

            this.updownPriceMax.FormatString = _symbol.PriceFormat;
            this.updownPriceMax.Increment = _symbol.Point;

            // Initialize Default Values
            BinaryPositionSettings lastSettings = SettingsController.Instance.BinaryPositionWindowSettings.GetLastPositionSettings(_symbol.Symbol);
            // Restores the investment saved by the OpenPosition callback for the last position
            // opened on this symbol. Nothing is restored when no such position was saved.
            if (lastSettings != null)
            {
                this.comboboxInvestment.Text = lastSettings.Investment.ToString();
            }

            //-------------------------

            return base.ShowDialog();
        }

        /// <summary>
        /// Opens the window modally in view mode for an existing position. No expiration or
        /// instrument data is requested, because the entry controls stay hidden.
        /// </summary>
        public bool? ShowDialog(BinaryPosition position)
        {
            _symbol = TradeManager.Instance.FindSymbol(position.Symbol);
            _position = position;
            this.textblockAsset.Text = position.Symbol;

            //-------------------------

            this.SwitchToViewPosition();
            // Draws the position's ticks and its price lines on tickChart3. SwitchToViewPosition
            // above has already started the refresh timer.
            this.InitializeTickChartPosition();

            //-------------------------

            return base.ShowDialog();
        }

        /// <summary>
        /// Same setup as the modal symbol overload, but base.Show returns at once, so the caller
        /// continues while the requests are still pending.
        /// </summary>
        public void Show(BinarySymbol symbol)
        {
            _symbol = symbol;
            this.textblockAsset.Text = symbol.Symbol;

            //-------------------------

            this.InitializeExpirations();
            this.InitializeInstrument();
            this.InitializeTickChart();

            // Initialize Range Limits
            this.updownPriceMin.FormatString = _symbol.PriceFormat;
            this.updownPriceMin.Increment = _symbol.Point;

            this.updownPriceMax.FormatString = _symbol.PriceFormat;
            this.updownPriceMax.Increment = _symbol.Point;

            // Initialize Default Values
            BinaryPositionSettings lastSettings = SettingsController.Instance.BinaryPositionWindowSettings.GetLastPositionSettings(_symbol.Symbol);
            if (lastSettings != null)
            {
                this.comboboxInvestment.Text = lastSettings.Investment.ToString();
            }

            //-------------------------

            base.Show();
        }

        /// <summary>
        /// Non-modal counterpart of the modal position overload; the setup steps are identical.
        /// </summary>
        public void Show(BinaryPosition position)
        {
            _symbol = TradeManager.Instance.FindSymbol(position.Symbol);
            _position = position;
            this.textblockAsset.Text = position.Symbol;

            //-------------------------

            this.SwitchToViewPosition();
            this.InitializeTickChartPosition();

            //-------------------------

            base.Show();
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Stops the refresh timer and removes the TradeManager.Tick handler, so the TradeManager
        /// instance stops calling into a closed window. It then activates Owner, which requires an
        /// Owner to have been assigned before the window was shown.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);

            // Stop Refresh Timer
            _refreshTimerUI.Stop();

            // Stop Listen trade events
            TradeManager.Instance.Tick -= TradeManager_Tick;

            // Activate Owner
            this.Owner.Activate();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// When the selected game type is Range, only range expirations pass. Any other type passes
        /// only non-range ones, and that includes having no selection at all, because
        /// GetCurrentBinaryGameType falls back to UpDown.
        /// </summary>
        private bool FilterExpirations(object obj)
        {
            BinaryExpirationInfo exp = (BinaryExpirationInfo)obj;
            BinaryGameType currentGameType = this.GetCurrentBinaryGameType();
            if (currentGameType == BinaryGameType.Range)
            {
                return exp.IsRangeExpiration;
            }
            else
            {
                return !exp.IsRangeExpiration;
            }
        }

        private void InitializeExpirations()
        {
            // The callback fills the expiration list, unlocks the entry controls and restores the
            // last used period, or shows the server error in the status line.
            TradeManager.Instance.RequestBinaryExpirationInfo(_symbol.Symbol, delegate(BinaryExpirationInfo[] expirations, ErrorEventArgs error)
            {
                if (!this.IsLoaded)
                {
                    return;
                }

                if (error == null)
                {
                    // Appends rather than replaces. Refresh then reapplies the filter for
                    // whichever game type is selected at this moment.
                    Utils.AddRange(_binaryExpirations, expirations);
                    _binaryExpirationsView.Refresh();

                    // Picks the first visible expiration. Restoring a saved period may replace
                    // this selection just below.
                    this.comboboxExpiration.SelectedIndex = 0;

                    // Up and Down are enabled here regardless of the investment text.
                    // comboboxInvestment_TextChanged evaluates the amount again when the text
                    // changes.
                    this.comboboxInvestment.IsEnabled = true;
                    this.EnableTradeButton(this.buttonUp, true);
                    this.EnableTradeButton(this.buttonDown, true);

                    // Initialize Default Values
                    BinaryPositionSettings lastSettings = SettingsController.Instance.BinaryPositionWindowSettings.GetLastPositionSettings(_symbol.Symbol);
                    if (lastSettings != null)
                    {
                        // Matches on PeriodSeconds because that is what SetLastPositionSettings
                        // stores. The search covers the unfiltered array, so the chosen item can
                        // be one the current filter hides.
                        BinaryExpirationInfo defaulteExpiration = expirations.FirstOrDefault(exp => exp.PeriodSeconds == lastSettings.PeriodSeconds);
                        if (defaulteExpiration != null)
                        {
                            this.comboboxExpiration.SelectedItem = defaulteExpiration;
                        }
                    }
                }
                else
                {
                    this.SetStatus(error.Message);
                }
            });
        }

        private void InitializeInstrument()
        {
            TradeManager.Instance.RequestBinaryInstrumentInfo(_symbol.Symbol, delegate(BinaryInstrumentInfo instrument, ErrorEventArgs error)
            {
                if (!this.IsLoaded)
                {
                    return;
                }

                if (error == null)
                {
                    // Game types are added in a fixed order (UpDown, BigSmall, EvenOdd, Range),
                    // each only when its first command is enabled. For example, EnabledCommands
                    // containing UP, DOWN and RANGE yields UpDown then Range, and the combo
                    // becomes visible.
                    if (instrument.EnabledCommands.Contains(TradeCommand.UP))
                    {
                        this.comboboxBinaryGameType.Items.Add(BinaryGameType.UpDown);
                    }

                    if (instrument.EnabledCommands.Contains(TradeCommand.BIG))
                    {
                        this.comboboxBinaryGameType.Items.Add(BinaryGameType.BigSmall);
                    }

                    if (instrument.EnabledCommands.Contains(TradeCommand.EVEN))
                    {
                        this.comboboxBinaryGameType.Items.Add(BinaryGameType.EvenOdd);
                    }

                    if (instrument.EnabledCommands.Contains(TradeCommand.RANGE))
                    {
                        this.comboboxBinaryGameType.Items.Add(BinaryGameType.Range);
                    }

                    // With no supported type nothing is selected, and GetCurrentBinaryGameType
                    // keeps returning UpDown. With exactly one type it is still selected, even
                    // though the combo stays collapsed.
                    if (this.comboboxBinaryGameType.Items.Count > 0)
                    {
                        this.comboboxBinaryGameType.SelectedIndex = 0;

                        // Initialize Default Values
                        BinaryPositionSettings lastSettings = SettingsController.Instance.BinaryPositionWindowSettings.GetLastPositionSettings(_symbol.Symbol);
                        // Overrides the first-item default with the game type of the last position
                        // opened on this symbol.
                        if (lastSettings != null)
                        {
                            this.comboboxBinaryGameType.SelectedItem = lastSettings.GameType;
                        }

                        // Hide game type selection combo if only one type is supported
                        if (this.comboboxBinaryGameType.Items.Count > 1)
                        {
                            this.comboboxBinaryGameType.Visibility = Visibility.Visible;
                        }
                    }
                }
                else
                {
                    SetStatus(error.Message);
                }
            });
        }

        private void InitializeTickChart()
        {
            // Only the precision of tickChart3 is set here. Its values come later, from
            // InitializeTickChartPosition and from live ticks.
            tickChart1.ValuesPrecision = (int)_symbol.Precision;
            tickChart2.ValuesPrecision = (int)_symbol.Precision;
            tickChart3.ValuesPrecision = (int)_symbol.Precision;

            // Replays ticks cached before this window opened, so both entry charts start with
            // history instead of being empty.
            List<TickEventArgs> cachedTicks = TradeManager.Instance.TicksCache.GetTicks(_symbol.Symbol);
            if (cachedTicks != null)
            {
                foreach (TickEventArgs tick in cachedTicks)
                {
                    this.tickChart1.AddValue((double)tick.Bid, (double)tick.Ask);
                    this.tickChart2.AddValue((double)tick.Bid, (double)tick.Ask);
                }

                // AdjustAxis is called only when the cache holds more ticks than the chart's
                // MaxValuesCount.
                if (cachedTicks.Count > tickChart1.MaxValuesCount)
                {
                    tickChart1.AdjustAxis();
                }

                if (cachedTicks.Count > tickChart2.MaxValuesCount)
                {
                    tickChart2.AdjustAxis();
                }
            }
        }

        private void InitializeTickChartPosition()
        {
            // A LIVE position gets the cached tick history. A settled position gets a single point
            // at CurrentPrice, used for both bid and ask, because no more ticks will be drawn for
            // it.
            tickChart3.ValuesPrecision = (int)_symbol.Precision;

            // Add Ticks
            if (_position.Status == BinaryPositionStatus.LIVE)
            {
                // Add saved ticks
                List<TickEventArgs> cachedTicks = TradeManager.Instance.TicksCache.GetTicks(_symbol.Symbol);
                // The cache is read for _symbol, so a freshly opened position shows the same
                // history the entry charts had.
                if (cachedTicks != null)
                {
                    foreach (TickEventArgs tick in cachedTicks)
                    {
                        this.tickChart3.AddValue((double)tick.Bid, (double)tick.Ask);
                    }
                }
            }
            else
            {
                // A settled position is drawn as one value at its CurrentPrice.
                tickChart3.AddValue((double)_position.CurrentPrice, (double)_position.CurrentPrice);
            }

            // Add Horizontal Lines

            // Open Price
            if (_position.Command == TradeCommand.RANGE)
            {
                // Range Min Price
                TickChart.HorizontalLine lineMin = new TickChart.HorizontalLine()
                {
                    ShowAlways = true,
                    Stroke = Brushes.Green,
                    StrokeThickness = 1,
                    Value = (double)_position.RangePriceMin,
                    ValueFontSize = 12,
                    ValueDrawStyle = TickChart.HorizontalLineValueDrawStyle.BelowLineAtRight,
                    Header = Strings.POS_MinPrice,
                    HeaderFontSize = 12,
                    HeaderDrawStyle = TickChart.HorizontalLineHeaderDrawStyle.BelowLineAtLeft
                };

                // Range Max Price
                TickChart.HorizontalLine lineMax = new TickChart.HorizontalLine()
                {
                    ShowAlways = true,
                    Stroke = Brushes.Green,
                    StrokeThickness = 1,
                    Value = (double)_position.RangePriceMax,
                    ValueFontSize = 12,
                    ValueDrawStyle = TickChart.HorizontalLineValueDrawStyle.AboveLineAtRight,
                    Header = Strings.POS_MaxPrice,
                    HeaderFontSize = 12,
                    HeaderDrawStyle = TickChart.HorizontalLineHeaderDrawStyle.AboveLineAtLeft
                };

                // When min and max coincide the range is a single predicted price. The max line is
                // relabelled, and the min line's value and header are hidden so two overlapping
                // labels are not drawn.
                if (_position.RangePriceMin == _position.RangePriceMax)
                {
                    lineMax.Header = Strings.GEN_PredictedPrice;
                    lineMin.ValueDrawStyle = TickChart.HorizontalLineValueDrawStyle.None;
                    lineMin.HeaderDrawStyle = TickChart.HorizontalLineHeaderDrawStyle.None;
                }

                // Min is added before max. The entry chart's range lines in SwitchToRangeView use
                // the same order.
                this.tickChart3.HorizontalLines.Add(lineMin);
                this.tickChart3.HorizontalLines.Add(lineMax);
                this.tickChart3.AdjustAxis();
            }
            else
            {
                // Open Price
                TickChart.HorizontalLine lineOpen = new TickChart.HorizontalLine()
                {
                    ShowAlways = true,
                    Stroke = Brushes.Green,
                    StrokeThickness = 1,
                    Value = (double)_position.OpenPrice,
                    ValueFontSize = 12,
                    ValueDrawStyle = TickChart.HorizontalLineValueDrawStyle.AboveLineAtRight,
                    Header = _position.Command.ToString().ToUpper(),
                    HeaderFontSize = 12,
                    HeaderDrawStyle = TickChart.HorizontalLineHeaderDrawStyle.AboveLineAtLeft
                };

                // For every non-range command, one line marks the open price, labelled with the
                // command name in upper case (for example "UP").
                this.tickChart3.HorizontalLines.Add(lineOpen);
                this.tickChart3.AdjustAxis();
            }
        }

        private BinaryGameType GetCurrentBinaryGameType()
        {
            // Before instrument info arrives, or when it supports no game type, nothing is
            // selected, and callers are given UpDown.
            if (this.comboboxBinaryGameType.SelectedItem == null)
            {
                return BinaryGameType.UpDown;
            }

            return (BinaryGameType)this.comboboxBinaryGameType.SelectedItem;
        }

        #endregion

        #region EventHandlers

        private void TradeManager_Tick(object sender, TickEventArgs e)
        {
            // TradeManager raises Tick for every symbol, so ticks for other symbols are ignored
            // here.
            if (e.Symbol == _symbol.Symbol)
            {
                // Only the bid is kept. Win/loss checks and the range offset use it as the current
                // price.
                _currentPrice = e.Bid;

                // With no position, ticks feed the two entry charts. Once a position exists, ticks
                // reach its chart only while it is LIVE.
                if (_position == null)
                {
                    // Add bid & ask values to tick charts
                    this.tickChart1.AddValue((double)e.Bid, (double)e.Ask);
                    this.tickChart2.AddValue((double)e.Bid, (double)e.Ask);

                    // Initialize range values
                    if (this.GetCurrentBinaryGameType() == BinaryGameType.Range &&
                        this.tickChart2.HorizontalLines[0].Value == 0)
                    {
                        // A min line still at 0 means the range prices have never been set. Range
                        // mode is entered only through SwitchToRangeView, which creates both
                        // lines, so index 0 exists here. Once the chart holds a tick,
                        // InitializeRangeValues can place the default range around it.
                        this.InitializeRangeValues();
                    }
                }
                else if (_position.Status == BinaryPositionStatus.LIVE)
                {
                    // Add bet values to tick chart
                    this.tickChart3.AddValue((double)e.Bid, (double)e.Ask);
                }
            }
        }

        private void RefreshUI_Tick(object sender, EventArgs e)
        {
            // In entry mode nothing is refreshed. The timer is only started once a position
            // exists.
            if (_position != null)
            {
                if (_position.Status == BinaryPositionStatus.LIVE)
                {
                    // The position's ServerTimeDiff is added to local time to estimate server
                    // time, because ExpiryTime and OpenTime are compared in server time.
                    DateTime estimatedServerTime = DateTime.Now + _position.ServerTimeDiff;
                    double expirationLeftSeconds = (_position.ExpiryTime - estimatedServerTime).TotalSeconds;
                    // After expiry the display is frozen until the status leaves LIVE, and the
                    // next branch then shows the final result.
                    if (expirationLeftSeconds >= 0)
                    {
                        // Example: a position expiring 60 s after open with 20 s left gives
                        // CurrentSeconds 60 - 20 = 40.
                        this.roundProgress.CurrentSeconds = this.roundProgress.TotalSeconds - expirationLeftSeconds;

                        this.UpdateCloseNowButtonContent();
                        this.UpdateProfitContent();
                    }
                }
                else
                {
                    // The settled result is drawn once, and then the timer is stopped so the final
                    // values stay as they are.
                    _refreshTimerUI.Stop();

                    // WIN is shown green and LOSS red. Any other non-LIVE status is shown black.
                    this.textblockPayout.Foreground = (_position.Status == BinaryPositionStatus.WIN) ? Brushes.Green :
                            ((_position.Status == BinaryPositionStatus.LOSS) ? Brushes.Red : Brushes.Black);
                    // Net result is payout minus stake. Example: volume 0.01 and payout 0.0185
                    // show 0.00850000; a payout of 0 shows -0.01000000.
                    this.textblockPayout.Text = (_position.Payout - _position.Volume).ToString("N8");
                    this.textblockCurrentPrice.Foreground = this.textblockPayout.Foreground;

                    this.roundProgress.Text = _position.Status.ToString();
                    this.roundProgress.TextForeground = this.textblockPayout.Foreground;

                    this.buttonClosePosition.Visibility = Visibility.Collapsed;
                    this.textblockWinLoss.Visibility = Visibility.Collapsed;
                }
            }
        }

        private void comboboxBinaryGameType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Up/Down, Even/Odd and Big/Small share the same two buttons with new labels, and
            // buttonUp_Click and buttonDown_Click map them to commands. Range switches to its own
            // panel and buy button.
            switch (this.GetCurrentBinaryGameType())
            {
                case BinaryGameType.UpDown:
                    this.buttonUp.Content = Strings.GEN_Up;
                    this.buttonDown.Content = Strings.GEN_Down;
                    this.SwitchToUpDownView();
                    break;

                case BinaryGameType.EvenOdd:
                    this.buttonUp.Content = Strings.GEN_Even;
                    this.buttonDown.Content = Strings.GEN_Odd;
                    this.SwitchToUpDownView();
                    break;

                case BinaryGameType.BigSmall:
                    this.buttonUp.Content = Strings.GEN_Big;
                    this.buttonDown.Content = Strings.GEN_Small;
                    this.SwitchToUpDownView();
                    break;

                case BinaryGameType.Range:
                    this.SwitchToRangeView();
                    break;
            }
        }

        private void comboboxInvestment_TextChanged(object sender, TextChangedEventArgs e)
        {
            decimal investment;
            // The buttons are enabled only for a positive number and at least one item in the
            // expiration combo. UpdatePayout then refreshes the payout texts for the new amount.
            if (decimal.TryParse(this.comboboxInvestment.Text, out investment) && investment > 0)
            {
                this.EnableTradeButton(this.buttonUp, (this.comboboxExpiration.Items.Count > 0));
                this.EnableTradeButton(this.buttonDown, (this.comboboxExpiration.Items.Count > 0));
                this.EnableTradeButton(this.buttonBuyRange, (this.comboboxExpiration.Items.Count > 0));
            }
            else
            {
                this.EnableTradeButton(this.buttonUp, false);
                this.EnableTradeButton(this.buttonDown, false);
                this.EnableTradeButton(this.buttonBuyRange, false);
            }

            this.UpdatePayout();
        }

        private void comboboxExpiration_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Null when the filtered list is empty or nothing is selected. In that case both
            // payout percentages are reset to "0".
            BinaryExpirationInfo expiration = this.comboboxExpiration.SelectedItem as BinaryExpirationInfo;
            if (expiration != null)
            {
                if (expiration.IsRangeExpiration)
                {
                    // Calls the min handler directly to move the min line and to clamp max into
                    // the new expiration's width limits. The handler does not read its arguments,
                    // so nulls are passed.
                    this.updownPriceMin_ValueChanged(null, null);

                    // Initialize min & max precent titles for range game
                    if (expiration.RangeMin == 0 && expiration.RangeMax == 0)
                    {
                        // RangeMin and RangeMax both 0 allow only a zero-width range, that is one
                        // predicted price. The labels are changed the same way as in
                        // InitializeTickChartPosition. Range expirations are only visible after
                        // SwitchToRangeView, which creates these two lines.
                        this.tickChart2.HorizontalLines[1].Header = Strings.GEN_PredictedPrice;
                        this.tickChart2.HorizontalLines[0].ValueDrawStyle = TickChart.HorizontalLineValueDrawStyle.None;
                        this.tickChart2.HorizontalLines[0].HeaderDrawStyle = TickChart.HorizontalLineHeaderDrawStyle.None;
                    }
                    else
                    {
                        this.tickChart2.HorizontalLines[1].Header = Strings.POS_MaxPrice;
                        this.tickChart2.HorizontalLines[0].ValueDrawStyle = TickChart.HorizontalLineValueDrawStyle.BelowLineAtRight;
                        this.tickChart2.HorizontalLines[0].HeaderDrawStyle = TickChart.HorizontalLineHeaderDrawStyle.BelowLineAtLeft;
                    }
                    // Forces a new layout pass so the changed header and label styles appear.
                    tickChart2.InvalidateMeasure();
                }

                // The payout percentage depends on the expiration, and for ranges also on the
                // current width.
                this.UpdatePayout();
            }
            else
            {
                // Only the percentage texts are reset. The payout value texts keep whatever
                // UpdatePayout wrote last.
                this.textblockPayoutPercent.Text = "0";
                this.textblockPayoutPercent2.Text = "0";
            }
        }

        // Binary Up Down View

        private void buttonUp_Click(object sender, RoutedEventArgs e)
        {
            // Range is not handled here because it has a separate buy button. Any other game type
            // leaves the click without effect.
            switch (this.GetCurrentBinaryGameType())
            {
                case BinaryGameType.UpDown:
                    this.OpenPosition(TradeCommand.UP);
                    break;

                case BinaryGameType.EvenOdd:
                    this.OpenPosition(TradeCommand.EVEN);
                    break;

                case BinaryGameType.BigSmall:
                    this.OpenPosition(TradeCommand.BIG);
                    break;
            }
        }

        private void buttonDown_Click(object sender, RoutedEventArgs e)
        {
            // The mirror of buttonUp_Click, sending the opposite command of each pair.
            switch (this.GetCurrentBinaryGameType())
            {
                case BinaryGameType.UpDown:
                    this.OpenPosition(TradeCommand.DOWN);
                    break;

                case BinaryGameType.EvenOdd:
                    this.OpenPosition(TradeCommand.ODD);
                    break;

                case BinaryGameType.BigSmall:
                    this.OpenPosition(TradeCommand.SMALL);
                    break;
            }
        }

        // Binary Range View

        private void buttonBuyRange_Click(object sender, RoutedEventArgs e)
        {
            // Every range check (expiration kind, width, offset) is done inside OpenPosition.
            this.OpenPosition(TradeCommand.RANGE);
        }

        // View Binary Position

        private void buttonClosePosition_Click(object sender, RoutedEventArgs e)
        {
            // Disabled right away to block repeated clicks while the request is pending. On a LIVE
            // position, the next timer pass through UpdateCloseNowButtonContent may enable it
            // again.
            this.buttonClosePosition.IsEnabled = false;
            TradeManager.Instance.RequestBinaryClosePosition(_position.Id, delegate(ErrorEventArgs error)
            {
                if (!this.IsLoaded)
                {
                    return;
                }

                // Success needs no handling here. The new status reaches the timer through
                // _position, and RefreshUI_Tick then shows the final result.
                if (error != null)
                {
                    this.SetStatus(error.Message);
                }
            });
        }

        private void updownPriceMax_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // The lines exist only once SwitchToRangeView has run. Index 1 is the max line.
            if (this.tickChart2.HorizontalLines.Count > 0)
            {
                this.tickChart2.HorizontalLines[1].Value = (double)updownPriceMax.Value.Value;
                this.tickChart2.AdjustAxis();

                this.UpdatePayout();
            }

            // Check Limits
            BinaryExpirationInfo expiration = this.comboboxExpiration.SelectedItem as BinaryExpirationInfo;
            if (expiration != null && expiration.IsRangeExpiration)
            {
                // The width is counted in whole points by scaling both prices with Multiply.
                // Example with Multiply 10000: max 1.2050 and min 1.2045 give 12050 - 12045 = 5.
                int rangeSize = (int)Math.Round(updownPriceMax.Value.Value * _symbol.Multiply) - (int)Math.Round(updownPriceMin.Value.Value * _symbol.Multiply);
                // The max the user just set is kept, and min is moved to meet the limit. Example
                // with Point 0.0001 and RangeMin 10: min becomes 1.2050 - 10 × 0.0001 = 1.2040.
                if (rangeSize < expiration.RangeMin)
                {
                    this.updownPriceMin.Value = updownPriceMax.Value.Value - (expiration.RangeMin * _symbol.Point);
                }

                if (rangeSize > expiration.RangeMax)
                {
                    this.updownPriceMin.Value = updownPriceMax.Value.Value - (expiration.RangeMax * _symbol.Point);
                }
            }
        }

        private void updownPriceMin_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Index 0 is the min line, as created in SwitchToRangeView.
            if (this.tickChart2.HorizontalLines.Count > 0)
            {
                this.tickChart2.HorizontalLines[0].Value = (double)updownPriceMin.Value.Value;
                this.tickChart2.AdjustAxis();

                this.UpdatePayout();
            }

            // Check Limits
            BinaryExpirationInfo expiration = this.comboboxExpiration.SelectedItem as BinaryExpirationInfo;
            if (expiration != null && expiration.IsRangeExpiration)
            {
                // The mirror of the max handler: the min the user just set is kept, and max is
                // moved to stay within RangeMin..RangeMax points above it.
                int rangeSize = (int)Math.Round(this.updownPriceMax.Value.Value * _symbol.Multiply) - (int)Math.Round(this.updownPriceMin.Value.Value * _symbol.Multiply);
                if (rangeSize < expiration.RangeMin)
                {
                    this.updownPriceMax.Value = updownPriceMin.Value.Value + (expiration.RangeMin * _symbol.Point);
                }

                if (rangeSize > expiration.RangeMax)
                {
                    this.updownPriceMax.Value = updownPriceMin.Value.Value + (expiration.RangeMax * _symbol.Point);
                }
            }
        }

        #endregion

        private void OpenPosition(TradeCommand command)
        {
            // Validation

            decimal investment;
            // A non-numeric amount is rejected with a message box, and no request is sent.
            if (!decimal.TryParse(this.comboboxInvestment.Text, out investment))
            {
                MessageBox.Show(Strings.MSG_InvestmentMustBeNumber, Strings.GEN_Error, MessageBoxButton.OK, MessageBoxImage.Stop);
                return;
            }

            // The amount is sent rounded to 8 decimals. Example: 0.0123456789 becomes 0.01234568,
            // and the same value is saved to settings.
            investment = Math.Round(investment, 8);

            // Null when no expiration is selected. That happens, for example, while the expiration
            // request is still pending or after the filter has left the list empty.
            BinaryExpirationInfo expiration = this.comboboxExpiration.SelectedItem as BinaryExpirationInfo;
            if (expiration == null)
            {
                MessageBox.Show(Strings.MSG_WrongValueOfExpiration, Strings.GEN_Error, MessageBoxButton.OK, MessageBoxImage.Stop);
                return;
            }

            decimal priceMin = 0;
            decimal priceMax = 0;
            // Only range orders send prices. All other commands go out with priceMin and priceMax
            // still at 0.
            if (command == TradeCommand.RANGE)
            {
                if (!expiration.IsRangeExpiration)
                {
                    MessageBox.Show(Strings.MSG_WrongValueOfExpiration, Strings.GEN_Error, MessageBoxButton.OK, MessageBoxImage.Stop);
                    return;
                }

                if (this.updownPriceMin.Value == null)
                {
                    MessageBox.Show(Strings.MSG_WrongMinimumPrice, Strings.GEN_Error, MessageBoxButton.OK, MessageBoxImage.Stop);
                    return;
                }
                if (this.updownPriceMax.Value == null)
                {
                    MessageBox.Show(Strings.MSG_WrongMaximumPrice, Strings.GEN_Error, MessageBoxButton.OK, MessageBoxImage.Stop);
                    return;
                }

                // Both spinners were checked for null just above, so .Value is safe to read here.
                priceMin = this.updownPriceMin.Value.Value;
                priceMax = this.updownPriceMax.Value.Value;
                // Same point arithmetic as the ValueChanged handlers. A negative width means min
                // is above max, and it is rejected along with widths below RangeMin.
                int rangeSize = (int)Math.Round(priceMax * _symbol.Multiply) - (int)Math.Round(priceMin * _symbol.Multiply);

                if (rangeSize < 0 || rangeSize < expiration.RangeMin)
                {
                    string message = string.Format(Strings.MSG_WrongRange_MinimumRangeIs, expiration.RangeMin);
                    MessageBox.Show(message, Strings.GEN_Error, MessageBoxButton.OK, MessageBoxImage.Stop);
                    return;
                }
                if (rangeSize > expiration.RangeMax)
                {
                    string message = string.Format(Strings.MSG_WrongRange_MaximumRangeIs, expiration.RangeMax);
                    MessageBox.Show(message, Strings.GEN_Error, MessageBoxButton.OK, MessageBoxImage.Stop);
                    return;
                }

                // Validate Range Ofsset
                int rangeOffset = 0;
                // The offset is the gap in points between the current price and the nearer side of
                // the range. Example with Multiply 10000 and current price 1.2000: min 1.1980 and
                // max 1.1990 give (1.2000 - 1.1990) × 10000 = 10. A range straddling the price,
                // such as 1.1995..1.2005, gives -5, which is below any non-negative RangeOffset.
                if (priceMin >= _currentPrice)
                {
                    rangeOffset = (int)Math.Round((priceMin - _currentPrice) * _symbol.Multiply);
                }
                else
                {
                    rangeOffset = (int)Math.Round((_currentPrice - priceMax) * _symbol.Multiply);
                }

                // The range must start at least RangeOffset points away from the current price.
                if (rangeOffset < expiration.RangeOffset)
                {
                    string message = string.Format(Strings.MSG_WrongRange_MinimumOffsetIs, expiration.RangeOffset);
                    MessageBox.Show(message, Strings.GEN_Error, MessageBoxButton.OK, MessageBoxImage.Stop);
                    return;
                }
            }

            // Disable New Position Controls
            this.EnableTradeButton(this.buttonUp, false);
            // All entry controls are locked once validation passes, so the order sent cannot be
            // changed while the request is pending.
            this.EnableTradeButton(this.buttonDown, false);
            this.EnableTradeButton(this.buttonBuyRange, false);
            this.comboboxBinaryGameType.IsEnabled = false;
            this.comboboxExpiration.IsEnabled = false;
            this.comboboxInvestment.IsEnabled = false;
            this.updownPriceMin.IsEnabled = false;
            this.updownPriceMax.IsEnabled = false;

            // Open Position
            TradeManager.Instance.RequestBinaryOpenPosition(command, _symbol.Symbol, investment,
                expiration.PeriodSeconds,
                priceMin, priceMax, delegate(BinaryPosition position, ErrorEventArgs error)
                {
                    // Dropped without action if the window is no longer loaded by the time the
                    // server answers.
                    if (!this.IsLoaded)
                    {
                        return;
                    }

                    if (error == null)
                    {
                        // Setting _position redirects later ticks to tickChart3. It also makes the
                        // timer handlers active once SwitchToViewPosition starts the timer.
                        _position = position;

                        // Save basic settings
                        SettingsController.Instance.BinaryPositionWindowSettings.SetLastPositionSettings(_symbol.Symbol,
                                this.GetCurrentBinaryGameType(), investment, expiration.PeriodSeconds);

                        // Game type, amount and period are saved before this point, so the next
                        // window for this symbol opens with the same choices.
                        this.SwitchToViewPosition();
                        this.InitializeTickChartPosition();
                    }
                    else
                    {
                        this.SetStatus(error.Message);
                    }
                });
        }

        /// <summary>
        /// The foreground is changed together with IsEnabled, so a disabled button also looks grey.
        /// </summary>
        private void EnableTradeButton(Button button, bool enabled)
        {
            button.IsEnabled = enabled;
            button.Foreground = (enabled) ? Brushes.White : Brushes.Gray;
        }

        private void UpdatePayout()
        {
            decimal investment;
            // Uses the same parse and 8-decimal rounding as OpenPosition, so the displayed payout
            // matches what would be sent.
            if (decimal.TryParse(this.comboboxInvestment.Text, out investment) && investment > 0)
            {
                investment = Math.Round(investment, 8);

                BinaryExpirationInfo expiration = this.comboboxExpiration.SelectedItem as BinaryExpirationInfo;
                // The percent is a fraction, for example 0.85. It falls to 0 when nothing is
                // selected or the range width is invalid.
                decimal payoutPercent = (expiration != null) ? GetPayoutPercent(expiration) : 0;

                // Example: percent 0.85 is shown as "85". With investment 0.01 the payout value is
                // 0.01 × 1.85 = 0.01850000.
                this.textblockPayoutPercent.Text = (payoutPercent * 100).ToString("N0");
                this.textblockPayoutPercent2.Text = this.textblockPayoutPercent.Text;
                this.textblockPayoutValue.Text = (investment * (1 + payoutPercent)).ToString("N8");
                this.textblockPayoutValue2.Text = this.textblockPayoutValue.Text;
            }
            else
            {
                // An invalid amount shows "-" for the values but leaves the percentage texts
                // unchanged.
                this.textblockPayoutValue.Text = "-";
                this.textblockPayoutValue2.Text = this.textblockPayoutValue.Text;
            }
        }

        /// <summary>
        /// Returns the payout as a fraction of the stake. For a range expiration it depends on the
        /// chosen width; for any other expiration it is fixed.
        /// </summary>
        private decimal GetPayoutPercent(BinaryExpirationInfo expiration)
        {
            if (expiration == null)
            {
                return 0;
            }

            // Null spinner values and widths outside RangeMin..RangeMax give 0, which UpdatePayout
            // shows as 0%.
            if (expiration.IsRangeExpiration)
            {
                if (this.updownPriceMin.Value == null || this.updownPriceMax.Value == null)
                {
                    return 0;
                }

                int rangeMin = (int)Math.Round(updownPriceMin.Value.Value * _symbol.Multiply);
                int rangeMax = (int)Math.Round(updownPriceMax.Value.Value * _symbol.Multiply);
                int rangeSize = rangeMax - rangeMin;

                if (rangeSize < 0 || rangeSize < expiration.RangeMin ||
                    rangeSize > expiration.RangeMax)
                {
                    return 0;
                }

                // When RangeMin equals RangeMax there is one allowed width, and returning here
                // also avoids dividing by zero below.
                if (expiration.RangeMax == expiration.RangeMin)
                {
                    return expiration.RangeMinPercent;
                }

                // The percentage falls linearly from RangeMinPercent at the narrowest width to
                // RangeMaxPercent at the widest. Example: RangeMin 10, RangeMax 50 and percents
                // 3.00 and 0.50 give k = 2.50 / 40 = 0.0625. A width of 30 then gives 3.00 -
                // 0.0625 × 20 = 1.75, rounded to 2 places.
                decimal k = (expiration.RangeMinPercent - expiration.RangeMaxPercent) / (expiration.RangeMax - expiration.RangeMin);
                decimal payoutPercent = expiration.RangeMinPercent - (k * (rangeSize - expiration.RangeMin));
                return Math.Round(payoutPercent, 2);
            }
            else
            {
                // Non-range expirations carry a fixed ProfitPercent.
                return expiration.ProfitPercent;
            }
        }

        /// <summary>
        /// Makes the status line visible as well, because it may be collapsed.
        /// </summary>
        private void SetStatus(string message)
        {
            this.textblockStatus.Text = message;
            this.textblockStatus.Visibility = Visibility.Visible;
        }

        private void ClearStatus()
        {
            this.textblockStatus.Text = string.Empty;
            this.textblockStatus.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Shows the range panel, creates the two range lines on first use, places default prices
        /// if they are still unset, and refilters the expirations to range ones while keeping the
        /// selected period when possible.
        /// </summary>
        private void SwitchToRangeView()
        {
            this.gridOpenBinaryPosition.Visibility = Visibility.Hidden;
            this.gridOpenRangeBinaryPosition.Visibility = Visibility.Visible;

            // Create price lines if needed
            if (this.tickChart2.HorizontalLines.Count == 0)
            {
                // Min goes in at index 0 and max at index 1. The ValueChanged handlers, the tick
                // handler and the expiration handler all index the lines this way.
                TickChart.HorizontalLine lineMin = new TickChart.HorizontalLine()
                {
                    ShowAlways = true,
                    Stroke = Brushes.Green,
                    StrokeThickness = 1,
                    Value = 0,
                    ValueFontSize = 12,
                    ValueDrawStyle = TickChart.HorizontalLineValueDrawStyle.BelowLineAtRight,
                    Header = Strings.POS_MinPrice,
                    HeaderFontSize = 12,
                    HeaderDrawStyle = TickChart.HorizontalLineHeaderDrawStyle.BelowLineAtLeft
                };

                TickChart.HorizontalLine lineMax = new TickChart.HorizontalLine()
                {
                    ShowAlways = true,
                    Stroke = Brushes.Green,
                    StrokeThickness = 1,
                    Value = 0,
                    ValueFontSize = 12,
                    ValueDrawStyle = TickChart.HorizontalLineValueDrawStyle.AboveLineAtRight,
                    Header = Strings.POS_MaxPrice,
                    HeaderFontSize = 12,
                    HeaderDrawStyle = TickChart.HorizontalLineHeaderDrawStyle.AboveLineAtLeft
                };

                this.tickChart2.HorizontalLines.Add(lineMin);
                this.tickChart2.HorizontalLines.Add(lineMax);
            }

            // Both lines start at 0, so 0 is the marker for range values never set. Without chart
            // data InitializeRangeValues leaves them unset, and the tick handler tries again on
            // the next tick.
            if (this.tickChart2.HorizontalLines[0].Value == 0)
            {
                this.InitializeRangeValues();
            }

            // Filter expirations
            BinaryExpirationInfo prevSelectedExpirationlExpiration = this.comboboxExpiration.SelectedItem as BinaryExpirationInfo;
            // The period is saved before Refresh, because the refilter can remove the selected
            // item from the view.
            long prevSelectedPeriod = (prevSelectedExpirationlExpiration != null) ? prevSelectedExpirationlExpiration.PeriodSeconds : 0;

            _binaryExpirationsView.Refresh();

            // The same period is reselected in the new filtered list if one exists. Example: a
            // 60-second UpDown expiration switches to a 60-second range expiration; otherwise the
            // first entry is selected.
            BinaryExpirationInfo defaultSelectedExpirationlExpiration = _binaryExpirationsView.Cast<BinaryExpirationInfo>().FirstOrDefault(exp => exp.PeriodSeconds == prevSelectedPeriod);
            if (defaultSelectedExpirationlExpiration != null)
            {
                this.comboboxExpiration.SelectedItem = defaultSelectedExpirationlExpiration;
            }
            else
            {
                this.comboboxExpiration.SelectedIndex = 0;
            }

            //---------------------------

            this.EnableTradeButton(this.buttonBuyRange, (_binaryExpirationsView.Count > 0));
        }

        /// <summary>
        /// Places a default range of 10 points, starting 5 points above the chart's MaxValue, which
        /// serves as the current price here. Example with Point 0.0001 and MaxValue 1.2000: max
        /// becomes 1.2015 and min 1.2005.
        /// </summary>
        private void InitializeRangeValues()
        {
            // MaxValue is 0 while tickChart2 holds no values. The guard then leaves the spinners
            // untouched.
            decimal currentPrice = (decimal)tickChart2.MaxValue;
            if (currentPrice > 0)
            {
                this.updownPriceMax.Value = currentPrice + (_symbol.Point * 15);
                this.updownPriceMin.Value = currentPrice + (_symbol.Point * 5);
            }
        }

        /// <summary>
        /// Shows the Up/Down panel and refilters the expirations to non-range ones. The selected
        /// period is kept exactly as in SwitchToRangeView.
        /// </summary>
        private void SwitchToUpDownView()
        {
            this.gridOpenBinaryPosition.Visibility = Visibility.Visible;
            this.gridOpenRangeBinaryPosition.Visibility = Visibility.Hidden;

            //---------------------------

            BinaryExpirationInfo prevSelectedExpirationlExpiration = this.comboboxExpiration.SelectedItem as BinaryExpirationInfo;
            long prevSelectedPeriod = (prevSelectedExpirationlExpiration != null) ? prevSelectedExpirationlExpiration.PeriodSeconds : 0;

            // Refresh is needed here, because coming back from Range must restore the non-range
            // expirations.
            _binaryExpirationsView.Refresh();

            BinaryExpirationInfo defaultSelectedExpirationlExpiration = _binaryExpirationsView.Cast<BinaryExpirationInfo>().FirstOrDefault(exp => exp.PeriodSeconds == prevSelectedPeriod);
            if (defaultSelectedExpirationlExpiration != null)
            {
                this.comboboxExpiration.SelectedItem = defaultSelectedExpirationlExpiration;
            }
            else
            {
                this.comboboxExpiration.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Hides every entry control, turns the position panel on, and starts the refresh timer
        /// that drives the view from here on.
        /// </summary>
        private void SwitchToViewPosition()
        {
            this.gridOpenBinaryPosition.Visibility = Visibility.Hidden;
            this.gridOpenRangeBinaryPosition.Visibility = Visibility.Hidden;
            this.gridViewBinaryPosition.Visibility = Visibility.Visible;

            // The entry combos are collapsed instead of disabled. With no position they stay
            // reachable, and the status text is moved right into the freed space.
            this.comboboxBinaryGameType.Visibility = Visibility.Collapsed;
            this.textblockInvestment.Visibility = Visibility.Collapsed;
            this.comboboxInvestment.Visibility = Visibility.Collapsed;
            this.textblockExpiry.Visibility = Visibility.Collapsed;
            this.comboboxExpiration.Visibility = Visibility.Collapsed;
            this.textblockStatus.Margin = new Thickness(340, 0, 0, 0);
            this.textblockStatus.TextAlignment = TextAlignment.Right;

            // Initialize Timer
            this.roundProgress.TotalSeconds = (int)(_position.ExpiryTime - _position.OpenTime).TotalSeconds;
            // The countdown starts full. Example: an expiry 60 s after open gives TotalSeconds 60,
            // and RefreshUI_Tick lowers it from the remaining time.
            this.roundProgress.CurrentSeconds = this.roundProgress.TotalSeconds;
            // The position panel's bindings read from the position object itself.
            this.gridViewBinaryPosition.DataContext = _position;
            // The timer starts last, once TotalSeconds is set, because RefreshUI_Tick computes
            // from it.
            _refreshTimerUI.Start();
        }

        /// <summary>
        /// Decides visibility, enabled state and text of the close-now button and its win/loss
        /// label, based on the position's ManualCloseMode and estimated server time.
        /// </summary>
        private void UpdateCloseNowButtonContent()
        {
            DateTime estimatedServerTime = DateTime.Now + _position.ServerTimeDiff;

            // While manual close is available, the button is hidden during the first and the last
            // FreezeTimeSeconds of the position. Example: freeze 10 s with expiry 60 s after open
            // shows it only from 10 s to 50 s after open.
            if ((_position.ManualCloseMode != BinaryPositionManualCloseMode.Disabled) && (_position.FreezeTimeSeconds > 0))
            {
                TimeSpan durationSinceOpenTime = estimatedServerTime - _position.OpenTime;
                if ((durationSinceOpenTime.TotalSeconds < _position.FreezeTimeSeconds) ||
                    ((_position.ExpiryTime - estimatedServerTime).TotalSeconds < _position.FreezeTimeSeconds))
                {
                    buttonClosePosition.Visibility = Visibility.Collapsed;
                    textblockWinLoss.Visibility = Visibility.Collapsed;

                    return;
                }
            }

            // Static mode always offers closing, for a fixed fee. Example: volume 10 and
            // ManualCloseCommissionPercent 0.05 show a loss of 0.50.
            if (_position.ManualCloseMode == BinaryPositionManualCloseMode.Static)
            {
                buttonClosePosition.Visibility = Visibility.Visible;
                textblockWinLoss.Visibility = Visibility.Visible;

                decimal winLoss = _position.Volume * _position.ManualCloseCommissionPercent;
                buttonClosePosition.IsEnabled = true;
                textblockWinLoss.Text = string.Format("{0}: {1:N2}", Strings.POS_StatusLoss, winLoss);
                textblockWinLoss.Foreground = Brushes.Red;
            }
            else if (_position.ManualCloseMode == BinaryPositionManualCloseMode.Dynamic)
            {
                buttonClosePosition.Visibility = Visibility.Visible;
                textblockWinLoss.Visibility = Visibility.Visible;

                // Calculate verify parameter
                TimeSpan durationSinceOpenTime = estimatedServerTime - _position.OpenTime;
                // This is the elapsed share of the position's lifetime, from 0 at open to 1 at
                // expiry. Example: 30 s into a 60-second position gives 0.5.
                decimal calculatedVerifyParameter = (decimal)(durationSinceOpenTime.TotalMilliseconds / (_position.ExpiryTime - _position.OpenTime).TotalMilliseconds);

                // Calculate currency position 'win' value, by the same rules as the payout
                // display; a tie with the open price counts as no win.
                bool isCurrencyPositionWin = GetPositionWinState() == true;

                if (isCurrencyPositionWin)
                {
                    // The profit builds up in proportion to elapsed time, and the commission is
                    // then subtracted. Example: volume 10, ProfitPercent 0.8, share 0.5 and
                    // commission 0.05 give 4.0 - 0.5 = 3.5.
                    decimal currentProfit = _position.Volume * _position.ProfitPercent * calculatedVerifyParameter;
                    currentProfit -= _position.Volume * _position.ManualCloseCommissionPercent;

                    // Closing is offered only if the commission would not turn the accrued profit
                    // negative.
                    if (currentProfit < 0)
                    {
                        buttonClosePosition.IsEnabled = false;
                        textblockWinLoss.Text = string.Empty;
                    }
                    else
                    {
                        buttonClosePosition.IsEnabled = true;
                        textblockWinLoss.Text = string.Format("{0}: {1:N2}", Strings.POS_StatusWin, currentProfit);
                        textblockWinLoss.Foreground = Brushes.Green;
                    }
                }
                else
                {
                    // currentLoss is the stake not returned by LossPercent. Example: volume 10
                    // with LossPercent 0.1 gives 9.
                    decimal currentLoss = _position.Volume - (_position.Volume * _position.LossPercent);
                    // The cost builds up with elapsed time, and the fee is added. Example: 9 × 0.5
                    // + 10 × 0.05 = 5.0, which is not above 9, so the button is enabled and the
                    // label shows 5.00.
                    decimal currentPositionCost = (currentLoss * calculatedVerifyParameter) + (_position.Volume * _position.ManualCloseCommissionPercent);

                    if (currentPositionCost > currentLoss)
                    {
                        buttonClosePosition.IsEnabled = false;
                        textblockWinLoss.Text = string.Empty;
                    }
                    else
                    {
                        buttonClosePosition.IsEnabled = true;
                        textblockWinLoss.Text = string.Format("{0}: {1:N2}", Strings.POS_StatusLoss, currentPositionCost);
                        textblockWinLoss.Foreground = Brushes.Red;
                    }
                }
            }
        }

        /// <summary>
        /// Colours the current price and the payout by GetPositionWinState and fills in the amount
        /// won or lost.
        /// </summary>
        private void UpdateProfitContent()
        {
            // Reset color
            this.textblockCurrentPrice.Foreground = Brushes.Black;
            // The reset means a null state, such as a tie for UP or DOWN, leaves both texts black
            // with 0.00000000.
            this.textblockPayout.Foreground = Brushes.Black;
            this.textblockPayout.Text = (0.0M).ToString("N8");

            // Update Profit content based on current price
            bool? positionWinState = this.GetPositionWinState();
            if (positionWinState == true)
            {
                this.textblockCurrentPrice.Foreground = Brushes.Green;
                this.textblockPayout.Foreground = Brushes.Green;
                this.textblockPayout.Text = (_position.Volume * _position.ProfitPercent).ToString("N8");
            }
            else if (positionWinState == false)
            {
                this.textblockCurrentPrice.Foreground = Brushes.Red;
                this.textblockPayout.Foreground = Brushes.Red;
                // A loss shows the returned share minus the stake. Example: volume 10 and
                // LossPercent 0.1 give 1 - 10 = -9.00000000.
                this.textblockPayout.Text = ((_position.Volume * _position.LossPercent) - _position.Volume).ToString("N8");
            }
        }

        /// <summary>
        /// Compares _currentPrice with the position's terms: true for a win, false for a loss. It
        /// returns null for an UP or DOWN price equal to the open price, and for any command not
        /// handled below. A RANGE position wins when the price lies inside the range, both bounds
        /// included.
        /// </summary>
        private bool? GetPositionWinState()
        {
            bool? positionWinState = null;

            if (_position.Command == TradeCommand.UP)
            {
                // Up
                if (_currentPrice > _position.OpenPrice)
                {
                    positionWinState = true;
                }
                else if (_currentPrice < _position.OpenPrice)
                {
                    positionWinState = false;
                }
            }
            else if (_position.Command == TradeCommand.DOWN)
            {
                // Down
                if (_currentPrice < _position.OpenPrice)
                {
                    positionWinState = true;
                }
                else if (_currentPrice > _position.OpenPrice)
                {
                    positionWinState = false;
                }
            }
            else if (_position.Command == TradeCommand.BIG)
            {
                // Big
                decimal largeNumber = (decimal)Math.Pow(10, _symbol.Precision - 1);
                // Shifts the price so its last digit at the symbol's precision becomes the first
                // fractional digit. Example with Precision 5: 1.23457 × 10^4 = 12345.7.
                decimal largeNumberPrice = _currentPrice * largeNumber;
                // The fractional part times 10 isolates that digit. In the example 0.7 × 10 = 7,
                // which is 5 or more, so BIG wins.
                int leastSignificantDigit = (int)((largeNumberPrice - (int)largeNumberPrice) * 10);

                if (leastSignificantDigit >= 5)
                {
                    positionWinState = true;
                }
                else
                {
                    positionWinState = false;
                }
            }
            else if (_position.Command == TradeCommand.SMALL)
            {
                // Small
                decimal largeNumber = (decimal)Math.Pow(10, _symbol.Precision - 1);
                // Uses the same digit extraction as BIG with the opposite test. SMALL wins for
                // digits 0 to 4.
                decimal largeNumberPrice = _currentPrice * largeNumber;
                int leastSignificantDigit = (int)((largeNumberPrice - (int)largeNumberPrice) * 10);

                if (leastSignificantDigit < 5)
                {
                    positionWinState = true;
                }
                else
                {
                    positionWinState = false;
                }
            }
            else if (_position.Command == TradeCommand.EVEN)
            {
                // Even
                decimal multiple = (decimal)Math.Pow(10, _symbol.Precision);
                // Scales the price to an integer at the symbol's precision and tests its parity.
                // Example with Precision 5: 1.23457 gives 123457, which is odd, so EVEN loses.
                int currentPriceInt = (int)(_currentPrice * multiple);

                if ((currentPriceInt % 2) == 0)
                {
                    positionWinState = true;
                }
                else
                {
                    positionWinState = false;
                }
            }
            else if (_position.Command == TradeCommand.ODD)
            {
                // Odd
                decimal multiple = (decimal)Math.Pow(10, _symbol.Precision);
                // Uses the same scaling as EVEN. A nonzero remainder means ODD wins, so 123457 is
                // a win here.
                int currentPriceInt = (int)(_currentPrice * multiple);

                if ((currentPriceInt % 2) != 0)
                {
                    positionWinState = true;
                }
                else
                {
                    positionWinState = false;
                }
            }
            else if (_position.Command == TradeCommand.RANGE)
            {
                // Range
                positionWinState = _currentPrice >= _position.RangePriceMin && _currentPrice <= _position.RangePriceMax;
            }

            // Callers treat null as neutral: UpdateProfitContent leaves the black zero display,
            // and UpdateCloseNowButtonContent takes the losing branch.
            return positionWinState;
        }
    }
}
