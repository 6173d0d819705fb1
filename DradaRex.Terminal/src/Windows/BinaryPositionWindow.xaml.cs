/*
 * A WPF window for opening a binary-option position on one symbol and then following it until it
 * settles. The BinarySymbol overloads of Show and ShowDialog start in open mode: asynchronous
 * TradeManager requests fill the expiration and game-type lists, and the tick chart is seeded from
 * the tick cache and then fed live ticks. The BinaryPosition overloads, and a successful
 * OpenPosition callback, switch the same window to view mode through SwitchToViewPosition. Whether
 * _position is null decides the mode. TradeManager.Tick keeps _currentPrice current, and a 250 ms
 * timer redraws the countdown, close-now offer and profit until the position leaves the Opened
 * status.
 */
using DradaRex.Core;
using DradaRex.Terminal.Controls;
using DradaRex.Terminal.Controllers;
using DradaRex.Terminal.Localization;
using DradaRex.Terminal.Model;
using DradaRex.Terminal.Model.Settings;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Threading;

namespace DradaRex.Terminal.Windows
{
    /// <summary>
    /// Interaction logic for BinaryPositionWindow.xaml
    /// </summary>
    public partial class BinaryPositionWindow : Window
    {
        /// <summary>
        /// Set by every Show and ShowDialog overload before anything else runs; TradeManager_Tick
        /// filters ticks by its Symbol and GetPositionWinState reads its Precision.
        /// </summary>
        private SymbolBase _symbol;
        /// <summary>
        /// Null while the window is in open mode; TradeManager_Tick and RefreshUI_Tick both branch
        /// on it, and it is assigned either by the BinaryPosition overloads or by the OpenPosition
        /// callback.
        /// </summary>
        private BinaryPosition _position;
        /// <summary>
        /// Last bid received for _symbol; it starts at 0 and is only set by ticks that arrive after
        /// construction, so win-state checks compare against it, not against a freshly fetched
        /// price.
        /// </summary>
        private decimal _currentPrice;
        /// <summary>
        /// Drives the view-mode refresh; it is only started in SwitchToViewPosition and stops
        /// itself once the position is no longer Opened.
        /// </summary>
        private DispatcherTimer _refreshTimerUI;

        public BinaryPositionWindow()
        {
            InitializeComponent();

            // The interval of 250 ms means the countdown and profit display update four times a
            // second; the timer is not started here.
            _refreshTimerUI = new DispatcherTimer();
            _refreshTimerUI.Tick += RefreshUI_Tick;
            _refreshTimerUI.Interval = new TimeSpan(0, 0, 0, 0, 250);

            // Stays hidden unless InitializeInstrument finds more than one enabled game type.
            comboboxBinaryGameType.Visibility = Visibility.Collapsed;
            // Preset amounts only; the text is still editable, and comboboxInvestment_TextChanged
            // validates whatever is typed.
            comboboxInvestment.Items.Add("5");
            comboboxInvestment.Items.Add("25");
            comboboxInvestment.Items.Add("50");
            comboboxInvestment.Items.Add("100");
            comboboxInvestment.Items.Add("500");
            comboboxInvestment.Items.Add("1000");
            // The trade buttons remain disabled until the expiration list has arrived and the
            // investment text is a positive number.
            EnableTradeButton(buttonUp, false);
            EnableTradeButton(buttonDown, false);

            // Subscribed for the window's whole life and removed in OnClosed, so ticks reach
            // TradeManager_Tick in both modes.
            TradeManager.Instance.Tick += TradeManager_Tick;
        }

        /// <summary>
        /// Open mode as a modal dialog: the three initialisers fire their requests before the
        /// window is shown, and their callbacks fill the controls later.
        /// </summary>
        public bool? ShowDialog(BinarySymbol symbol)
        {
            _symbol = symbol;
            textblockAsset.Text = symbol.Symbol;
            gridOpenBinaryPosition.DataContext = symbol;
            InitializeExpirations();
            InitializeInstrument();
            InitializeTickChart();

            // Only the investment can be restored here; the saved expiration and game type are
            // restored inside the request callbacks, because those lists are empty until the
            // replies arrive.
            BinaryPositionSettings lastSettings = SettingsController.Instance.BinaryPositionWindowSettings.GetLastPositionSettings(_symbol.Symbol);
            if (lastSettings != null)
            {
                comboboxInvestment.Text = lastSettings.Investment.ToString();
            }

            return ShowDialog();
        }

        /// <summary>
        /// View mode for an existing position: no expiration, instrument or chart requests are
        /// made, and since TradeManager_Tick only feeds the chart while _position is null, the
        /// chart stays empty here.
        /// </summary>
        public bool? ShowDialog(BinaryPosition position)
        {
            _symbol = TradeManager.Instance.FindSymbol(position.Symbol);
            _position = position;
            textblockAsset.Text = position.Symbol;

            SwitchToViewPosition();

            return ShowDialog();
        }

        /// <summary>
        /// Modeless counterpart of ShowDialog(BinarySymbol), with the same initialisation steps.
        /// </summary>
        public void Show(BinarySymbol symbol)
        {
            _symbol = symbol;
            textblockAsset.Text = symbol.Symbol;
            gridOpenBinaryPosition.DataContext = symbol;
            InitializeExpirations();
            InitializeInstrument();
            InitializeTickChart();

            BinaryPositionSettings lastSettings = SettingsController.Instance.BinaryPositionWindowSettings.GetLastPositionSettings(_symbol.Symbol);
            if (lastSettings != null)
            {
                comboboxInvestment.Text = lastSettings.Investment.ToString();
            }

            Show();
        }

        /// <summary>
        /// Modeless counterpart of ShowDialog(BinaryPosition).
        /// </summary>
        public void Show(BinaryPosition position)
        {
            _symbol = TradeManager.Instance.FindSymbol(position.Symbol);
            _position = position;
            textblockAsset.Text = position.Symbol;

            SwitchToViewPosition();

            Show();
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);

            // Stopping the timer and unsubscribing means the TradeManager singleton's event no
            // longer references this window after it closes.
            _refreshTimerUI.Stop();
            TradeManager.Instance.Tick -= TradeManager_Tick;
        }

        /// <summary>
        /// Asks for the symbol's expiration choices; the reply fills comboboxExpiration, enables
        /// investing and trading, and restores the saved expiration when it still exists.
        /// </summary>
        private void InitializeExpirations()
        {
            TradeManager.Instance.RequestBinaryExpirationInfo(_symbol.Symbol,
                (expirations, error) =>
                {
                    // Replies that arrive while the window is not loaded, for example after it was
                    // closed, are discarded without touching any control.
                    if (!IsLoaded) return;

                    if (error == null)
                    {
                        foreach (BinaryExpirationInfo exp in expirations)
                        {
                            comboboxExpiration.Items.Add(exp);
                        }
                        // Selecting the first entry raises comboboxExpiration_SelectionChanged,
                        // which fills in the payout percent and the payout value.
                        comboboxExpiration.SelectedIndex = 0;

                        comboboxInvestment.IsEnabled = true;
                        EnableTradeButton(buttonUp, true);
                        EnableTradeButton(buttonDown, true);

                        BinaryPositionSettings lastSettings = SettingsController.Instance.BinaryPositionWindowSettings.GetLastPositionSettings(_symbol.Symbol);
                        if (lastSettings != null)
                        {
                            // Matching is by PeriodSeconds: with a saved value of 60 the 60-second
                            // entry is selected, and without a match the first entry stays
                            // selected.
                            BinaryExpirationInfo matchingExpiration = expirations.FirstOrDefault(exp => exp.PeriodSeconds == lastSettings.PeriodSeconds);
                            if (matchingExpiration != null)
                            {
                                comboboxExpiration.SelectedItem = matchingExpiration;
                            }
                        }
                    }
                    else
                    {
                        SetStatus(error.Message);
                    }
                });
        }

        /// <summary>
        /// Offers one game type per enabled opening command, checked in the order UpDown (Call),
        /// BigSmall (High) and EvenOdd (Even), so the first enabled one becomes the default.
        /// </summary>
        private void InitializeInstrument()
        {
            TradeManager.Instance.RequestBinaryInstrumentInfo(_symbol.Symbol,
                (instrument, error) =>
                {
                    if (!IsLoaded) return;

                    if (error == null)
                    {
                        if (instrument.EnabledCommands.Contains(TradeCommand.CallBinaryPosition))
                        {
                            comboboxBinaryGameType.Items.Add(BinaryGameType.UpDown);
                        }
                        if (instrument.EnabledCommands.Contains(TradeCommand.HighBinaryPosition))
                        {
                            comboboxBinaryGameType.Items.Add(BinaryGameType.BigSmall);
                        }
                        if (instrument.EnabledCommands.Contains(TradeCommand.EvenBinaryPosition))
                        {
                            comboboxBinaryGameType.Items.Add(BinaryGameType.EvenOdd);
                        }

                        if (comboboxBinaryGameType.Items.Count > 0)
                        {
                            comboboxBinaryGameType.SelectedIndex = 0;

                            // The saved game type overrides the default chosen on the line above.
                            BinaryPositionSettings lastSettings = SettingsController.Instance.BinaryPositionWindowSettings.GetLastPositionSettings(_symbol.Symbol);
                            if (lastSettings != null)
                            {
                                comboboxBinaryGameType.SelectedItem = lastSettings.GameType;
                            }

                            // With a single available type the combo stays hidden and the buttons
                            // simply use the selected type.
                            if (comboboxBinaryGameType.Items.Count > 1)
                            {
                                comboboxBinaryGameType.Visibility = Visibility.Visible;
                            }
                        }
                    }
                    else
                    {
                        SetStatus(error.Message);
                    }
                });
        }

        /// <summary>
        /// Seeds the chart with the cached ticks for the symbol, using the symbol's precision for
        /// value labels; later ticks come from TradeManager_Tick.
        /// </summary>
        private void InitializeTickChart()
        {
            tickChart.ValuesPrecision = (int)_symbol.Precision;
            List<TickEventArgs> ticks = TradeManager.Instance.TicksCache.GetTicks(_symbol.Symbol);
            if (ticks != null)
            {
                foreach (TickEventArgs tick in ticks)
                {
                    tickChart.AddValue((double)tick.Bid, (double)tick.Ask);
                }
                // The axis is adjusted only when the cache held more ticks than the chart's
                // MaxValuesCount.
                if (ticks.Count > tickChart.MaxValuesCount)
                {
                    tickChart.AdjustAxis();
                }
            }
        }

        /// <summary>
        /// Falls back to UpDown while nothing is selected, for example before the instrument reply
        /// arrives or when no game type was enabled.
        /// </summary>
        private BinaryGameType GetCurrentBinaryGameType()
        {
            if (comboboxBinaryGameType.SelectedItem == null)
            {
                return BinaryGameType.UpDown;
            }
            else
            {
                return (BinaryGameType)comboboxBinaryGameType.SelectedItem;
            }
        }

        private void TradeManager_Tick(object sender, TickEventArgs e)
        {
            // Ticks for every symbol arrive here, so those for other symbols are ignored.
            if (e.Symbol == _symbol.Symbol)
            {
                // The bid is stored in both modes, because view mode judges the win state against
                // it.
                _currentPrice = e.Bid;

                if (_position == null)
                {
                    tickChart.AddValue((double)e.Bid, (double)e.Ask);
                }
            }
        }

        /// <summary>
        /// In view mode, shows the countdown and live result while the position is Opened, then
        /// freezes the final result once the status changes.
        /// </summary>
        private void RefreshUI_Tick(object sender, EventArgs e)
        {
            if (_position != null)
            {
                if (_position.Status == BinaryPositionStatus.Opened)
                {
                    // Server time is estimated as local time plus the position's ServerTimeDiff,
                    // so the countdown follows the server's expiry instant.
                    DateTime serverTime = DateTime.Now + _position.ServerTimeDiff;
                    double seconds = (_position.ExpiryTime - serverTime).TotalSeconds;
                    if (seconds >= 0)
                    {
                        // The progress counts elapsed time: with TotalSeconds 60 and 15 seconds
                        // left, CurrentSeconds becomes 45. After expiry, with seconds negative,
                        // nothing is redrawn but the timer keeps running until the status changes.
                        roundProgress.CurrentSeconds = roundProgress.TotalSeconds - seconds;
                        UpdateCloseNowButtonContent();
                        UpdateProfitContent();
                    }
                }
                else
                {
                    // Any status other than Opened is final, so the timer stops and the result is
                    // drawn once.
                    _refreshTimerUI.Stop();
                    if (_position.Status == BinaryPositionStatus.PaidOut)
                    {
                        textblockPayout.Foreground = Brushes.Green;
                        // Net result is Payout minus Volume: a payout of 180 on 100 shows 80.00,
                        // and a payout of 0 shows -100.00.
                        textblockPayout.Text = (_position.Payout - _position.Volume).ToString("N2");
                        textblockCurrentPrice.Foreground = Brushes.Green;
                        roundProgress.Text = _position.Status.ToString();
                        roundProgress.TextForeground = Brushes.Green;
                    }
                    else if (_position.Status == BinaryPositionStatus.NotPaidOut)
                    {
                        textblockPayout.Foreground = Brushes.Red;
                        textblockPayout.Text = (_position.Payout - _position.Volume).ToString("N2");
                        textblockCurrentPrice.Foreground = Brushes.Red;
                        roundProgress.Text = _position.Status.ToString();
                        roundProgress.TextForeground = Brushes.Red;
                    }
                    else
                    {
                        textblockPayout.Foreground = Brushes.Black;
                        textblockPayout.Text = (_position.Payout - _position.Volume).ToString("N2");
                        textblockCurrentPrice.Foreground = Brushes.Black;
                        roundProgress.Text = _position.Status.ToString();
                        roundProgress.TextForeground = Brushes.Black;
                    }
                    buttonClosePosition.Visibility = Visibility.Collapsed;
                    textblockWinLoss.Visibility = Visibility.Collapsed;
                }
            }
        }

        // Обработчик события изменения типа игры.
        private void comboboxBinaryGameType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Relabels both buttons for the chosen game type; each left/right pair matches the
            // commands that buttonUp_Click and buttonDown_Click send.
            BinaryGameType currentGameType = GetCurrentBinaryGameType();
            switch (currentGameType)
            {
                case BinaryGameType.UpDown:
                    buttonUp.Content = Strings.GEN_Up;
                    buttonDown.Content = Strings.GEN_Down;
                    break;
                case BinaryGameType.EvenOdd:
                    buttonUp.Content = Strings.GEN_Even;
                    buttonDown.Content = Strings.GEN_Odd;
                    break;
                case BinaryGameType.BigSmall:
                    buttonUp.Content = Strings.GEN_Big;
                    buttonDown.Content = Strings.GEN_Small;
                    break;
            }
        }

        // Обработчик события изменения объема инвестиции.
        private void comboboxInvestment_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Trading is allowed only for a positive number and only once expirations have loaded;
            // the payout preview is refreshed on every edit.
            decimal investment;
            if (!decimal.TryParse(comboboxInvestment.Text, out investment) || investment <= 0)
            {
                EnableTradeButton(buttonUp, false);
                EnableTradeButton(buttonDown, false);
            }
            else
            {
                EnableTradeButton(buttonUp, comboboxExpiration.Items.Count > 0);
                EnableTradeButton(buttonDown, comboboxExpiration.Items.Count > 0);
            }

            UpdatePayout();
        }

        // Обработчик события изменения момента экспирации.
        private void comboboxExpiration_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            BinaryExpirationInfo selectedItem = comboboxExpiration.SelectedItem as BinaryExpirationInfo;
            if (selectedItem != null)
            {
                // ProfitPercent is a fraction, so 0.8 is shown as 80.
                textblockPayoutPercent.Text = (selectedItem.ProfitPercent * 100).ToString("N0");
                UpdatePayout();
            }
        }

        private void buttonUp_Click(object sender, RoutedEventArgs e)
        {
            // The up button sends Call, Even or High, depending on the game type.
            BinaryGameType currentGameType = GetCurrentBinaryGameType();
            switch (currentGameType)
            {
                case BinaryGameType.UpDown:
                    OpenPosition(TradeCommand.CallBinaryPosition);
                    break;
                case BinaryGameType.EvenOdd:
                    OpenPosition(TradeCommand.EvenBinaryPosition);
                    break;
                case BinaryGameType.BigSmall:
                    OpenPosition(TradeCommand.HighBinaryPosition);
                    break;
            }
        }

        private void buttonDown_Click(object sender, RoutedEventArgs e)
        {
            // The down button sends Put, Odd or Low, the opposite side of each pair.
            BinaryGameType currentGameType = GetCurrentBinaryGameType();
            switch (currentGameType)
            {
                case BinaryGameType.UpDown:
                    OpenPosition(TradeCommand.PutBinaryPosition);
                    break;
                case BinaryGameType.EvenOdd:
                    OpenPosition(TradeCommand.OddBinaryPosition);
                    break;
                case BinaryGameType.BigSmall:
                    OpenPosition(TradeCommand.LowBinaryPosition);
                    break;
            }
        }

        // Обработчик нажатия кнопки принудительного закрытия позиции.
        private void buttonClosePosition_Click(object sender, RoutedEventArgs e)
        {
            // Disabled to block repeated requests; the next refresh tick of
            // UpdateCloseNowButtonContent sets IsEnabled again when the close mode and amounts
            // allow it.
            buttonClosePosition.IsEnabled = false;
            TradeManager.Instance.RequestBinaryClosePosition(_position.Id,
                (error) =>
                {
                    if (!IsLoaded) return;

                    if (error != null)
                    {
                        SetStatus(error.Message);
                    }
                });
        }

        /// <summary>
        /// Validates the inputs, locks the open-mode controls and asks the server to open the
        /// position; on success the window remembers the choices and switches to view mode.
        /// </summary>
        private void OpenPosition(TradeCommand command)
        {
            decimal investment;
            // Only parsing is checked here; non-positive amounts are already kept out because the
            // trade buttons are disabled for them.
            if (!decimal.TryParse(comboboxInvestment.Text, out investment))
            {
                MessageBox.Show("Investment must be a number.", Strings.GEN_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            BinaryExpirationInfo expiration = comboboxExpiration.SelectedItem as BinaryExpirationInfo;
            if (expiration == null)
            {
                MessageBox.Show("Wrong value of expiration.", Strings.GEN_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            // Every input is locked before the request so that the game type, amount and
            // expiration cannot change while it is pending; the callback reads the game type again
            // when it saves settings.
            EnableTradeButton(buttonUp, false);
            EnableTradeButton(buttonDown, false);

            comboboxBinaryGameType.IsEnabled = false;
            comboboxExpiration.IsEnabled = false;
            comboboxInvestment.IsEnabled = false;

            TradeManager.Instance.RequestBinaryOpenPosition(command, _symbol.Symbol, investment, expiration.PeriodSeconds, 0, 0,
                (position, error) =>
                {
                    // A reply that arrives after the window has closed is ignored, and no settings
                    // are saved.
                    if (!IsLoaded) return;

                    if (error == null)
                    {
                        _position = position;

                        // Запоминаем параметры на случай следующего открытия позиции.
                        SettingsController.Instance.BinaryPositionWindowSettings.SetLastPositionSettings(_symbol.Symbol, GetCurrentBinaryGameType(), investment, expiration.PeriodSeconds);

                        // Переключаемся на отображение позиции.
                        SwitchToViewPosition();
                    }
                    else
                    {
                        SetStatus(error.Message);
                    }
                });
        }

        /// <summary>
        /// The text colour follows the enabled state: white when enabled, gray when disabled.
        /// </summary>
        private void EnableTradeButton(Button button, bool enabled)
        {
            button.IsEnabled = enabled;
            button.Foreground = enabled ? Brushes.White : Brushes.Gray;
        }

        /// <summary>
        /// Previews the gross payout as investment × (1 + percent): 100 at 0.8 shows 180.00. With
        /// no expiration selected the percent is 0 and the investment itself is shown, and an
        /// invalid amount shows "-".
        /// </summary>
        private void UpdatePayout()
        {
            decimal investment;
            if (decimal.TryParse(comboboxInvestment.Text, out investment) && investment > 0)
            {
                BinaryExpirationInfo selectedItem = comboboxExpiration.SelectedItem as BinaryExpirationInfo;
                decimal percent = selectedItem != null ? selectedItem.ProfitPercent : 0;
                textblockPayoutValue.Text = (investment * (1 + percent)).ToString("N2");
            }
            else
            {
                textblockPayoutValue.Text = "-";
            }
        }

        /// <summary>
        /// Shows server errors from every request callback in the status line.
        /// </summary>
        private void SetStatus(string message)
        {
            textblockStatus.Text = message;
            textblockStatus.Visibility = Visibility.Visible;
        }

        private void ClearStatus()
        {
            textblockStatus.Text = string.Empty;
            textblockStatus.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Hides the open-mode row and inputs, gives the view row all the height, binds the view
        /// grid to _position and starts the refresh timer; _position must already be set.
        /// </summary>
        private void SwitchToViewPosition()
        {
            rowOpenBinaryPosition.Height = new GridLength(0);
            rowViewBinaryPosition.Height = new GridLength(1, GridUnitType.Star);

            comboboxBinaryGameType.Visibility = Visibility.Collapsed;
            textblockInvestment.Visibility = Visibility.Collapsed;
            comboboxInvestment.Visibility = Visibility.Collapsed;
            textblockExpiry.Visibility = Visibility.Collapsed;
            comboboxExpiration.Visibility = Visibility.Collapsed;

            // Moves the status text to the right in view mode.
            textblockStatus.Margin = new Thickness(340, 0, 0, 0);
            textblockStatus.TextAlignment = TextAlignment.Right;

            // Full lifetime of the position in seconds, for example 60. CurrentSeconds starts at
            // the total until the first timer tick sets the real elapsed time.
            roundProgress.TotalSeconds = (int)(_position.ExpiryTime - _position.OpenTime).TotalSeconds;
            roundProgress.CurrentSeconds = roundProgress.TotalSeconds;

            gridViewBinaryPosition.DataContext = _position;

            _refreshTimerUI.Start();
        }

        /// <summary>
        /// Decides whether manual early close is offered and what it would cost or return, based on
        /// the close mode, the freeze window and elapsed time.
        /// </summary>
        private void UpdateCloseNowButtonContent()
        {
            DateTime serverTime = DateTime.Now + _position.ServerTimeDiff;

            // For a 60-second position with FreezeTimeSeconds 10, the offer is hidden during the
            // first 10 seconds and the last 10 seconds. The check is skipped when manual close is
            // disabled or the freeze time is 0.
            if (_position.ManualCloseMode != BinaryPositionManualCloseMode.Disabled && _position.FreezeTimeSeconds > 0)
            {
                if (((serverTime - _position.OpenTime).TotalSeconds < _position.FreezeTimeSeconds) ||
                    ((_position.ExpiryTime - serverTime).TotalSeconds < _position.FreezeTimeSeconds))
                {
                    buttonClosePosition.Visibility = Visibility.Collapsed;
                    textblockWinLoss.Visibility = Visibility.Collapsed;
                    return;
                }
            }

            if (_position.ManualCloseMode == BinaryPositionManualCloseMode.FixedLoss)
            {
                buttonClosePosition.Visibility = Visibility.Visible;
                textblockWinLoss.Visibility = Visibility.Visible;

                // Fixed mode always shows the commission as a loss: a volume of 100 at 0.1 shows
                // 10.00.
                decimal loss = _position.Volume * _position.ManualCloseCommissionPercent;
                buttonClosePosition.IsEnabled = true;
                textblockWinLoss.Text = string.Format("{0}: {1:N2}", Strings.POS_StatusLoss, loss);
                textblockWinLoss.Foreground = Brushes.Red;
            }
            else if (_position.ManualCloseMode == BinaryPositionManualCloseMode.FloatingLoss)
            {
                buttonClosePosition.Visibility = Visibility.Visible;
                textblockWinLoss.Visibility = Visibility.Visible;

                TimeSpan total = _position.ExpiryTime - _position.OpenTime;
                // Despite the name, this is the time elapsed since opening, so proportion is the
                // elapsed fraction of the lifetime, for example 0.5 halfway.
                TimeSpan remain = serverTime - _position.OpenTime;
                decimal proportion = (decimal)(remain.TotalMilliseconds / total.TotalMilliseconds);

                // Judged by the same rules as the payout display; a tie with the open price
                // counts as no win.
                bool positionWin = GetPositionWinState() == true;
                if (positionWin)
                {
                    // Accrued win minus commission: 100 × 0.8 × 0.5 − 100 × 0.1 = 30. A negative
                    // amount disables closing and blanks the text.
                    decimal winnings = _position.Volume * _position.ProfitPercent * proportion;
                    winnings -= _position.Volume * _position.ManualCloseCommissionPercent;
                    if (winnings < 0)
                    {
                        buttonClosePosition.IsEnabled = false;
                        textblockWinLoss.Text = string.Empty;
                    }
                    else
                    {
                        buttonClosePosition.IsEnabled = true;
                        textblockWinLoss.Text = string.Format("{0}: {1:N2}", Strings.POS_StatusWin, winnings);
                        textblockWinLoss.Foreground = Brushes.Green;
                    }
                }
                else
                {
                    // The maximum loss is the volume minus what LossPercent returns: 100 − 100 ×
                    // 0.05 = 95. The early-close loss is that scaled by elapsed time plus
                    // commission, 95 × 0.5 + 10 = 57.5, and closing is refused once this would
                    // exceed 95.
                    decimal orderLoss = _position.Volume - _position.Volume * _position.LossPercent;
                    decimal loss = orderLoss * proportion + _position.Volume * _position.ManualCloseCommissionPercent;
                    if (loss > orderLoss)
                    {
                        buttonClosePosition.IsEnabled = false;
                        textblockWinLoss.Text = string.Empty;
                    }
                    else
                    {
                        buttonClosePosition.IsEnabled = true;
                        textblockWinLoss.Text = string.Format("{0}: {1:N2}", Strings.POS_StatusLoss, loss);
                        textblockWinLoss.Foreground = Brushes.Red;
                    }
                }
            }
        }

        /// <summary>
        /// Resets the display to a neutral 0.00 in black, then colours it by win state; a tie
        /// (null) keeps the neutral look.
        /// </summary>
        private void UpdateProfitContent()
        {
            textblockCurrentPrice.Foreground = Brushes.Black;
            textblockPayout.Foreground = Brushes.Black;
            textblockPayout.Text = "0.00";

            bool? positionWon = GetPositionWinState();
            if (positionWon == true)
            {
                textblockCurrentPrice.Foreground = Brushes.Green;
                textblockPayout.Foreground = Brushes.Green;
                // A winning position shows its profit, 100 × 0.8 = 80.00.
                textblockPayout.Text = (_position.Volume * _position.ProfitPercent).ToString("N2");
            }
            else if (positionWon == false)
            {
                textblockCurrentPrice.Foreground = Brushes.Red;
                textblockPayout.Foreground = Brushes.Red;
                // A losing position shows the net loss, 100 × 0.05 − 100 = -95.00.
                textblockPayout.Text = (_position.Volume * _position.LossPercent - _position.Volume).ToString("N2");
            }
        }

        /// <summary>
        /// True or false says whether the position would win at _currentPrice; null means an exact
        /// tie for Call/Put or a command not handled here.
        /// </summary>
        private bool? GetPositionWinState()
        {
            // Call wins above the open price and Put below it; an equal price falls through to
            // return null.
            if (_position.Command == TradeCommand.CallBinaryPosition)
            {
                if (_currentPrice > _position.OpenPrice)
                {
                    return true;
                }
                else if (_currentPrice < _position.OpenPrice)
                {
                    return false;
                }
            }
            else if (_position.Command == TradeCommand.PutBinaryPosition)
            {
                if (_currentPrice < _position.OpenPrice)
                {
                    return true;
                }
                else if (_currentPrice > _position.OpenPrice)
                {
                    return false;
                }
            }
            else if (_position.Command == TradeCommand.HighBinaryPosition)
            {
                // Reads the digit at the last shown decimal place: with Precision 5, 1.23457 ×
                // 10^4 = 12345.7, the fraction 0.7 × 10 gives 7, so High (5–9) wins and Low (0–4)
                // loses.
                decimal delim = (decimal)Math.Pow(10, _symbol.Precision - 1);
                decimal price = _currentPrice * delim;
                int lastDigit = (int)((price - (int)price) * 10);
                if (lastDigit >= 5)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else if (_position.Command == TradeCommand.LowBinaryPosition)
            {
                decimal delim = (decimal)Math.Pow(10, _symbol.Precision - 1);
                decimal price = _currentPrice * delim;
                int lastDigit = (int)((price - (int)price) * 10);
                if (lastDigit < 5)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else if (_position.Command == TradeCommand.EvenBinaryPosition)
            {
                // Even and Odd test the price scaled to an integer at full precision: 1.23457 ×
                // 10^5 = 123457, which is odd.
                decimal delim = (decimal)Math.Pow(10, _symbol.Precision);
                int price = (int)(_currentPrice * delim);
                if (price % 2 == 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else if (_position.Command == TradeCommand.OddBinaryPosition)
            {
                decimal delim = (decimal)Math.Pow(10, _symbol.Precision);
                int price = (int)(_currentPrice * delim);
                if (price % 2 != 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return null;
        }
    }
}
