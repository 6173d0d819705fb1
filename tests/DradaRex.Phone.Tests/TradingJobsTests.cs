/*
 * Drives the trading pages of the running app: symbols on the rates tab, the option, pending order
 * and roller pages, the positions tab and the close and modify pages. Each test logs in as demo,
 * whose account starts at 10,000.00, trades through taps and dialog answers, and ends by waiting
 * on the account page, which refreshes from the server, for the balance or margin the trades must
 * produce. Custom and Count read the printed output under its lock, and Money reads figures off a
 * drawing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using L = DradaRex.BO.Localization.LocaleStrings;

namespace DradaRex.Phone.Tests
{
    /// <summary>
    /// The trading jobs of the phone app on the phone stand-in against the local server, driven by
    /// taps on its pages as a user would; the account page (the server's account) shows the result.
    /// </summary>
    public sealed class TradingJobsTests : IDisposable
    {
        // Stored sound settings: the app has no page that reaches them.
        readonly PhoneAppTests _app = new PhoneAppTests("<UISettings><Sounds><PlayTimer>true</PlayTimer><PlayWin>true</PlayWin><PlayLoss>true</PlayLoss></Sounds></UISettings>");

        /// <summary>Opens the custom entry of a list (its last choice) and types the value into the prompt that follows.</summary>
        void Custom(string text, string choice, string value)
        {
            int prompts = 0;
            // The condition assigns the count and always holds, so WaitFor only takes the number
            // of prompt lines printed so far under the output lock.
            _app.WaitFor(l => (prompts = Count(l, "[prompt]")) >= 0, "");
            _app.Tap(text, choice);
            // Then waits for a prompt beyond that count: with two printed before, a third.
            _app.WaitFor(l => Count(l, "[prompt]") > prompts, "prompt");
            // Prompts are answered as "1 " followed by the value.
            _app.Send("1 " + value);
        }

        /// <summary>
        /// Lines may be null (the end of the output stream adds one), so they are skipped.
        /// </summary>
        static int Count(List<string> lines, string start) => lines.Count(l => l != null && l.StartsWith(start));

        /// <summary>
        /// Takes the number on the line after "label:", signed, with thousands commas:
        /// "Balance:\n10,000.00" gives 10000.00. With no such line the empty match fails to parse,
        /// and so does the test.
        /// </summary>
        static decimal Money(string screen, string label) =>
            decimal.Parse(Regex.Match(screen, Regex.Escape(label) + @":\n(-?[\d,.]+)").Groups[1].Value, NumberStyles.Number, CultureInfo.InvariantCulture);

        void LogIn()
        {
            _app.LogIn("demo", "demo123");
            _app.Show("*tab* " + L.GEN_Rates, "EURUSD", "AUDUSD");
        }

        /// <summary>The binary symbol's open page from the rates tab.</summary>
        void OpenBinary()
        {
            _app.Show("*tab* " + L.GEN_Rates, "AUDUSD");
            _app.Tap("AUDUSD");
            _app.Show("== AUDUSD ==", L.GEN_OptionType);
        }

        /// <summary>Waits until the account page of the side menu (the server's account, refreshed every few seconds) shows it.</summary>
        void Account(Func<string, bool> shows)
        {
            _app.Show("] menu");
            _app.Tap("menu");
            _app.Show("[" + L.GEN_Account + "]");
            _app.Tap("[" + L.GEN_Account + "]");
            // Free margin marks the account page as drawn; the condition is retried for up to 30
            // seconds while the page refreshes.
            _app.ShowUntil(s => s.Contains(L.GEN_FreeMargin) && shows(s));
        }

        [Fact]
        public void RatesListForexAndBinarySymbolsLiveOpenTheirTradePagesAndKeepTheChosenSymbols()
        {
            LogIn();
            // Keeps the EURUSD row as first drawn; the wait below passes once its prices have
            // changed.
            string row = _app.Screen.Split('\n').First(l => l.Contains("EURUSD"));
            _app.Show("EURUSD", "GBPUSD", "USDJPY", "AUDUSD", "EURJPY", "USDCHF");
            _app.ShowUntil(s => !s.Contains(row));
            _app.Tap("EURUSD");
            _app.Show("== EURUSD ==", "[" + L.GEN_BUY + "]", "[" + L.GEN_SELL + "]");
            _app.Send("back");
            OpenBinary();
            _app.Send("back");

            _app.Show("(Edit)");
            _app.Tap("(Edit)");
            _app.Show("GBPUSD", "switch on");
            // The item after the GBPUSD row is its switch; back leaves the edit list.
            _app.Send("tap " + (int.Parse(PhoneAppTests.Item(_app.Screen, "GBPUSD")) + 1), "back");
            _app.ShowUntil(s => s.Contains("EURUSD") && s.Contains("*tab*") && !s.Contains("GBPUSD"));

            // Logged out and in again, the rates list is read back from the phone's storage.
            _app.Show("] menu");
            _app.Tap("menu");
            _app.Show("[" + L.GEN_Logout + "]");
            _app.Tap("[" + L.GEN_Logout + "]");
            _app.Show("demo", "127.0.0.1");
            _app.Send("tap " + (int.Parse(PhoneAppTests.Item(_app.Screen, "demo")) + 2));
            _app.ShowUntil(s => s.Contains("EURUSD") && s.Contains("USDCHF") && !s.Contains("GBPUSD"));
        }

        [Fact]
        public void BinaryOptionOpensWithTheServersKindsExpiriesAndLimitsAsMarketOrPendingOrder()
        {
            LogIn();
            OpenBinary();
            // Answer 3 of the option type dialog is expected to be BIG/SMALL; the printed dialog
            // lists the kinds by number.
            _app.Tap(L.GEN_OptionType, "3");
            _app.Printed($"3. {L.GEN_BIG}/{L.GEN_SMALL}");
            _app.Printed($"2. {L.GEN_EVEN}/{L.GEN_ODD}");
            _app.Show("[" + L.GEN_BIG + "]", "[" + L.GEN_SMALL + "]");
            _app.Tap(L.GEN_Expiry, "2");
            // The expiry list must offer 5м as its third choice; choice 2 gives 60с with an 80%
            // payout.
            _app.Printed("3. 5м");
            _app.Show(L.GEN_Expiry + ": | 60с", "80%");
            // Choice 9 is the custom entry; 0.5 is refused with a message, 20 accepted.
            Custom(L.GEN_Investment, "9", "0.5");
            _app.Printed(L.MSG_WrongInvestment);
            Custom(L.GEN_Investment, "9", "20");
            // 16.00 is 80% of the 20 invested.
            _app.Show(L.GEN_Investment + ": | 20", "16.00");
            _app.Tap("[" + L.GEN_SMALL + "]");
            _app.Show("AUDUSD  " + L.GEN_SMALL + "  20.00", "[" + L.GEN_ClosePosition + "]");
            _app.Send("back");

            // A pending order far above the price, so it stays pending.
            OpenBinary();
            _app.Tap(L.GEN_OrderType, "2");
            _app.Show(L.GEN_ExecutionPrice, "ArrowUp2.png");
            // 1000 taps on the up arrow raise the execution price far enough that the order stays
            // pending.
            _app.Send(Enumerable.Repeat("tap " + PhoneAppTests.Item(_app.Screen, "ArrowUp2.png"), 1000).ToArray());
            _app.Tap("[" + L.GEN_BIG + "]");
            _app.Show("AUDUSD  " + L.GEN_BIG, "[" + L.GEN_Delete + "]");

            // The 60 s option still runs; the pending order holds no money.
            Account(s => Money(s, L.GEN_Balance) == 9980m);
        }

        [Fact]
        public void PositionsListBinaryPositionsAndPendingOrdersWithTotalsAndCountdownUntilTheResultLeaves()
        {
            LogIn();
            OpenBinary();
            // Choice 2 gives EVEN/ODD; the option takes the 10.00 stake the positions row checks.
            _app.Tap(L.GEN_OptionType, "2");
            _app.Show("[" + L.GEN_EVEN + "]");
            _app.Tap("[" + L.GEN_EVEN + "]");
            _app.Show("[" + L.GEN_ClosePosition + "]");
            _app.Send("back");
            OpenBinary();
            _app.Tap(L.GEN_OrderType, "2");
            _app.Show("ArrowDown2.png");
            // Down-arrow taps move the pending ODD order's price far below, so it stays pending.
            _app.Send(Enumerable.Repeat("tap " + PhoneAppTests.Item(_app.Screen, "ArrowDown2.png"), 1000).ToArray());
            _app.Tap("[" + L.GEN_ODD + "]");
            _app.Show("[" + L.GEN_Delete + "]");

            _app.Show("tab " + L.GEN_Positions);
            _app.Tap("tab " + L.GEN_Positions);
            // A positions row: group 1 is the profit, group 2 the countdown's digit out of 5s, and
            // any text after the countdown is the result.
            string row = @"\| #\d+ \| AUDUSD  " + L.GEN_EVEN + @"  10\.00 \| (-?[\d.]+) \| \((\d)/5s\) ";
            // A newline right after the countdown means the option still runs; its 10.00 stake
            // shows in the investments total and the pending order is listed.
            _app.ShowUntil(s => Regex.IsMatch(s, row + "\n") && s.Contains(L.GEN_Investments + ":\n10.00") && s.Contains(L.GEN_PendingOrder));
            Match settled = Regex.Match(_app.ShowUntil(s => Regex.IsMatch(s, row + "[^\n]")), row + "(.+)");
            // A win pays 7.50 on the 10.00 stake and a loss loses the stake, e.g. a LOSS row must
            // show -10.
            decimal profit = settled.Groups[3].Value == L.GEN_WIN ? 7.5m : -10m;
            Assert.Equal(profit, decimal.Parse(settled.Groups[1].Value, CultureInfo.InvariantCulture));
            // The settled row must then leave the list within 90 seconds while the pending order
            // stays.
            _app.ShowUntil(s => !Regex.IsMatch(s, row) && s.Contains(L.GEN_PendingOrder), 90);

            // Only the settled option's result moves the balance from 10,000.
            Account(s => Money(s, L.GEN_Balance) == 10000m + profit);
        }

        [Fact]
        public void PositionViewShowsTicksClosesEarlyDeletesPendingLeadsToForexPagesAndSoundsTheResult()
        {
            LogIn();
            OpenBinary();
            _app.Tap(L.GEN_OptionType, "2");
            _app.Show("[" + L.GEN_ODD + "]");
            _app.Tap("[" + L.GEN_ODD + "]");
            // The position view draws a chart, a seconds countdown and the close position field.
            _app.Show("(canvas", " s\n", L.GEN_ClosePosition + ":");
            // With the sound settings stored at start, a looped sound is printed when the option
            // opens and another on its result.
            _app.Printed("[sound] playing 417 bytes, looped");
            string result = _app.ShowUntil(s => s.Contains(L.GEN_WIN) || s.Contains(L.GEN_LOSS)).Contains(L.GEN_WIN) ? L.GEN_WIN : L.GEN_LOSS;
            _app.Printed("[sound] playing 44 bytes");
            decimal profit = result == L.GEN_WIN ? 7.5m : -10m;
            _app.Send("back");

            // A 300 s option closed early: the server keeps 10% of the stake, a loss.
            OpenBinary();
            _app.Tap(L.GEN_OptionType, "2");
            _app.Tap(L.GEN_Expiry, "3");
            _app.Show(L.GEN_Expiry + ": | 5м");
            _app.Tap("[" + L.GEN_EVEN + "]");
            // -1.00 is that 10% of the 10.00 stake.
            _app.Show("[" + L.GEN_ClosePosition + "]", "-1.00");
            _app.Tap("[" + L.GEN_ClosePosition + "]");
            _app.Show(L.GEN_LOSS, "[" + L.GEN_ClosePosition + "] (disabled)");
            // Printed would pass on the first result's sound, so the lines are counted up to two.
            _app.WaitFor(l => Count(l, "[sound] playing 44 bytes") == 2, "loss sound");
            _app.Send("back");

            OpenBinary();
            _app.Tap(L.GEN_OrderType, "2");
            _app.Show("ArrowDown2.png");
            _app.Send(Enumerable.Repeat("tap " + PhoneAppTests.Item(_app.Screen, "ArrowDown2.png"), 1000).ToArray());
            _app.Tap("[" + L.GEN_EVEN + "]");
            _app.Show("[" + L.GEN_Delete + "]");
            _app.Tap("[" + L.GEN_Delete + "]");
            _app.Printed(L.MSG_PendingOrderDeleted);

            _app.Show("*tab* " + L.GEN_Rates, "EURUSD");
            _app.Tap("EURUSD");
            _app.Show("[" + L.GEN_BUY + "]");
            _app.Tap("[" + L.GEN_BUY + "]");
            _app.Show("EURUSD  " + L.GEN_BUY.ToUpper(), "[" + L.GEN_Modify + "]");
            _app.Tap("[" + L.GEN_Modify + "]");
            _app.Show(L.GEN_OpenPrice + ": |", "[" + L.GEN_Modify + "]");
            _app.Send("back");
            _app.Show("[" + L.GEN_ClosePosition + "]", L.GEN_Profit);
            _app.Tap("[" + L.GEN_ClosePosition + "]");
            // The close page is only opened; the EURUSD position stays open and the check below
            // reads balance, not equity.
            _app.Show(L.GEN_CloseVolume);

            // Balance is 10,000 plus the first option's 7.50 or -10 less the early close's 1.00,
            // e.g. 10006.50 after a win.
            Account(s => Money(s, L.GEN_Balance) == 10000m + profit - 1m);
        }

        [Fact]
        public void RollerStartedOpensItsDetailThatCountsItsPositionsAndStopsIt()
        {
            LogIn();
            OpenBinary();
            // Choice 3 of order type is expected to be the roller, with its minimum balance field,
            // and expiry choice 1 is 5с.
            _app.Tap(L.GEN_OrderType, "3");
            _app.Tap(L.GEN_Expiry, "1");
            _app.Show(L.GEN_MinBalance, L.GEN_Expiry + ": | 5с");
            _app.Tap("[" + L.GEN_UP + "]");
            _app.Show("== " + L.GEN_PositionsRoller + " ==", "[" + L.GEN_Stop + "]", "AUDUSD", "5с", "10.00");
            // Waits until the roller has opened at least two positions, counted 2 to 9 on its
            // detail page.
            _app.Screen = _app.ShowUntil(s => Regex.IsMatch(s, L.GEN_PositionsCount + @":\n[2-9]"));
            _app.Tap("[" + L.GEN_Stop + "]");

            // Once the last option has settled, the account holds the listed results.
            _app.Show("(Edit)", "tab " + L.GEN_Positions);
            _app.Tap("tab " + L.GEN_Positions);
            // A row ending right after "/5s) " is a running option; once none is left, the
            // positions' total profit is read.
            string positions = _app.ShowUntil(s => s.Contains(L.GEN_Investments) && !Regex.IsMatch(s, @"/5s\) \n"), 30);
            // Every settled roller option adds to the balance, so it must equal 10,000 plus that
            // total.
            Account(s => Money(s, L.GEN_Balance) == 10000m + Money(positions, L.GEN_Profit));
        }

        [Fact]
        public void ForexOpenSendsAMarketAndAPendingOrderWithVolumeStopsAndPrice()
        {
            LogIn();
            _app.Tap("EURUSD");
            _app.Show("== EURUSD ==", L.GEN_StopLoss);
            _app.Tap(L.GEN_Volume, "2");
            _app.Show(L.GEN_Volume + ": | 0.20");
            // The stop loss and take profit inputs are four items after their label lines, each
            // tap followed by its "1 value" answer.
            _app.Send("tap " + (int.Parse(PhoneAppTests.Item(_app.Screen, L.GEN_StopLoss)) + 4), "1 1.01",
                "tap " + (int.Parse(PhoneAppTests.Item(_app.Screen, L.GEN_TakeProfit)) + 4), "1 1.2");
            _app.Show("1.01000", "1.20000");
            _app.Tap("[" + L.GEN_BUY + "]");
            _app.Show("EURUSD  " + L.GEN_BUY.ToUpper() + "  0.20", "[" + L.GEN_Modify + "]");
            _app.Send("back");

            _app.Show("(Edit)", "EURUSD");
            _app.Tap("EURUSD");
            _app.Show("== EURUSD ==", L.GEN_StopLoss);
            _app.Tap(L.GEN_OrderType, "2");
            _app.Show(L.GEN_OpenPrice + ":");
            // The open price input is three items after its label line.
            _app.Send("tap " + (int.Parse(PhoneAppTests.Item(_app.Screen, L.GEN_OpenPrice)) + 3), "1 1.2");
            _app.Show("1.20000", "[SELL LIMIT]");
            _app.Tap("[SELL LIMIT]");
            _app.Show("EURUSD  SELL LIMIT  0.20", "[" + L.GEN_Modify + "]");

            // Open trades take margin, so free margin must be below balance.
            Account(s => Money(s, L.GEN_FreeMargin) < Money(s, L.GEN_Balance));
        }

        [Fact]
        public void ForexCloseTakesPartOfThePositionThenTheRest()
        {
            LogIn();
            _app.Tap("EURUSD");
            _app.Show("== EURUSD ==", L.GEN_StopLoss);
            _app.Tap(L.GEN_Volume, "3");
            _app.Show(L.GEN_Volume + ": | 0.30");
            _app.Tap("[" + L.GEN_BUY + "]");
            _app.Show("[" + L.GEN_ClosePosition + "]");
            _app.Tap("[" + L.GEN_ClosePosition + "]");
            _app.Show(L.GEN_CloseVolume, "0.30");
            // Tapping the 0.30 volume and answering "1 0.1" sets the close volume to 0.10, leaving
            // 0.20.
            _app.Tap("0.30", "1 0.1");
            _app.Show(L.GEN_CloseVolume + ":\n[", "0.10");
            _app.Tap("[" + L.GEN_ClosePosition + "]");
            _app.Printed(L.MSG_PositionClosed);

            _app.Show("tab " + L.GEN_Positions);
            _app.Tap("tab " + L.GEN_Positions);
            // The positions tab totals the volume left, 0.20 from 0.30 less 0.10.
            _app.Show(L.GEN_VolumeLots + ":\n0.20", "EURUSD  " + L.GEN_BUY.ToUpper() + "  0.20");
            _app.Tap("EURUSD");
            _app.Show("[" + L.GEN_ClosePosition + "]");
            _app.Tap("[" + L.GEN_ClosePosition + "]");
            _app.Show(L.GEN_CloseVolume, "0.20");
            _app.Tap("[" + L.GEN_ClosePosition + "]");
            _app.Show(L.GEN_VolumeLots + ":\n0.00", L.MSG_PositionsListIsEmpty);

            Account(s => Money(s, L.GEN_Balance) == Money(s, L.GEN_Equity));
        }

        [Fact]
        public void ForexModifyChangesStopsOfAPositionAndThePriceOfAPendingOrder()
        {
            LogIn();
            _app.Tap("EURUSD");
            _app.Show("== EURUSD ==", L.GEN_StopLoss);
            _app.Tap("[" + L.GEN_BUY + "]");
            _app.Show("[" + L.GEN_Modify + "]");
            _app.Tap("[" + L.GEN_Modify + "]");
            _app.Show(L.GEN_StopLoss, L.GEN_TakeProfit);
            _app.Send("tap " + (int.Parse(PhoneAppTests.Item(_app.Screen, L.GEN_StopLoss)) + 4), "1 1.02",
                "tap " + (int.Parse(PhoneAppTests.Item(_app.Screen, L.GEN_TakeProfit)) + 4), "1 1.3");
            _app.Show("1.02000", "1.30000");
            // Modify sends the stops and returns to the position view with its close button;
            // opening Modify again must show them kept.
            _app.Tap("[" + L.GEN_Modify + "]");
            _app.Show("[" + L.GEN_ClosePosition + "]");
            _app.Tap("[" + L.GEN_Modify + "]");
            _app.Show("1.02000", "1.30000");
            _app.Send("back");
            _app.Show("[" + L.GEN_ClosePosition + "]");
            _app.Send("back");
            _app.Show("*tab* " + L.GEN_Rates, "(Edit)");
            _app.Tap("EURUSD");
            _app.Show("== EURUSD ==", L.GEN_StopLoss);
            _app.Tap(L.GEN_OrderType, "2");
            _app.Show(L.GEN_OpenPrice + ":");
            // 1.05 makes a BUY LIMIT order, later moved to 1.04.
            _app.Send("tap " + (int.Parse(PhoneAppTests.Item(_app.Screen, L.GEN_OpenPrice)) + 3), "1 1.05");
            _app.Show("[BUY LIMIT]");
            _app.Tap("[BUY LIMIT]");
            _app.Show("BUY LIMIT", "[" + L.GEN_Modify + "]");
            _app.Tap("[" + L.GEN_Modify + "]");
            _app.Show(L.GEN_OpenPrice + ":", "1.05000");
            _app.Send("tap " + (int.Parse(PhoneAppTests.Item(_app.Screen, L.GEN_OpenPrice)) + 3), "1 1.04");
            _app.Show("1.04000");
            _app.Tap("[" + L.GEN_Modify + "]");
            _app.Show("[" + L.GEN_ClosePosition + "]");
            _app.Tap("[" + L.GEN_Modify + "]");
            _app.Show(L.GEN_OpenPrice + ":", "1.04000");
        }

        public void Dispose() => _app.Dispose();
    }
}
