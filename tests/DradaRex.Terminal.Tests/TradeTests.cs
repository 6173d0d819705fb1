/*
 * Covers trading on a fresh demo account: market and pending orders, binary options, quote history
 * and a withdrawal. xUnit builds a new instance for each test, so the constructor gives every test
 * its own new demo login with a 10000 balance and one history operation. Results come back through
 * the callbacks Ui.Await waits on, and state that follows later is polled with Ui.Until.
 */
using System;
using System.Linq;
using DradaRex.Core;
using DradaRex.Terminal.Model;
using Xunit;

namespace DradaRex.Terminal.Tests
{
    /// <summary>The order, binary-option, chart and withdrawal jobs, through TradeManager as OrderWindow, BinaryPositionWindow2 and ChartViewModel and BalanceWithdrawWindow call it.</summary>
    public class TradeTests : IClassFixture<ServerFixture>
    {
        /// <summary>
        /// Each test instance logs in as a new demo account, so positions and balance never leak
        /// between tests.
        /// </summary>
        public TradeTests(ServerFixture fixture) { Ui.LoginAsNewDemo(fixture.Address); }

        [Fact]
        public void MarketOrderOpensAndCloses()
        {
            // The current ask is sent as the requested price of the buy.
            decimal ask = Ui.Run(() => ((Symbol)Ui.M.FindSymbol("EURUSD")).Ask);
            PositionInfo opened = Ui.Await<PositionInfo>((m, done) => m.RequestOpenOrder(TradeCommand.Buy, "EURUSD", 0.5m, ask, 0m, 0m, 0m, null, null, (p, d, f) => done(p)));
            Assert.True(Ui.Run(() => Ui.M.TradeItems.Any(ti => ti is Position && ti.Id == opened.Id)));

            string failure = Ui.Await<string>((m, done) => m.RequestCloseOrder(opened.Id, 0.5m, 0m, null, (p, d, f) => done(f)));
            Assert.Null(failure);
            // Checked without waiting: by the time the close callback runs, the position is
            // already gone from TradeItems.
            Assert.False(Ui.Run(() => Ui.M.TradeItems.Any(ti => ti.Id == opened.Id)));
            // The trade history shows the opening and the closing.
            Ui.Until(() => Ui.M.HistoryOperations.Count == 3);
        }

        [Fact]
        public void PendingOrderIsPlacedAndRemoved()
        {
            // The order window sends Sell with a price above the ask: a sell limit. A robot's pending kind is sent as it is.
            decimal ask = Ui.Run(() => ((Symbol)Ui.M.FindSymbol("EURUSD")).Ask);
            // A Sell priced 0.01 above the ask comes back as a SellLimit.
            PendingOrderInfo placed = Ui.Await<PendingOrderInfo>((m, done) => m.RequestPendingOrder(TradeCommand.Sell, "EURUSD", 1m, ask + 0.01m, 0m, 0m, 0m, null, null, null, (o, d, f) => done(o)));
            Assert.Equal(TradeCommand.SellLimit, placed.Command);
            // An explicit BuyLimit keeps its kind even though its price is above the ask.
            Assert.Equal(TradeCommand.BuyLimit, Ui.Await<PendingOrderInfo>((m, done) => m.RequestPendingOrder(TradeCommand.BuyLimit, "EURUSD", 1m, ask + 0.01m, 0m, 0m, 0m, null, null, null, (o, d, f) => done(o))).Command);
            Assert.True(Ui.Run(() => Ui.M.TradeItems.Any(ti => ti is PendingOrder && ti.Id == placed.Id)));

            string failure = Ui.Await<string>((m, done) => m.RequestRemovePendingOrder(placed.Id, null, (o, d, f) => done(f)));
            Assert.Null(failure);
            Assert.False(Ui.Run(() => Ui.M.TradeItems.Any(ti => ti.Id == placed.Id)));
        }

        [Fact]
        public void BinaryOptionOpensAndSettles()
        {
            string symbol = Ui.Run(() => Ui.M.BinarySymbols.First().Symbol);
            // The shortest expiration is taken so the test waits as little as possible for
            // settlement.
            BinaryExpirationInfo expiration = Ui.Await<BinaryExpirationInfo[]>((m, done) => m.RequestBinaryExpirationInfo(symbol, (x, error) => done(x))).OrderBy(x => x.PeriodSeconds).First();
            BinaryPosition position = Ui.Await<BinaryPosition>((m, done) => m.RequestBinaryOpenPosition(TradeCommand.UP, symbol, 10m, expiration.PeriodSeconds, 0m, 0m, (p, error) => done(p)));
            Assert.Equal(BinaryPositionStatus.LIVE, Ui.Run(() => position.Status));

            // The timeout is the expiration period plus a 10-second margin.
            Ui.Until(() => !Ui.M.TradeItems.Contains(position), (int)expiration.PeriodSeconds + 10);
            Assert.NotEqual(BinaryPositionStatus.LIVE, Ui.Run(() => position.Status));
            // The server lists it for a minute more; the refreshes every 2 s don't add it back.
            System.Threading.Thread.Sleep(5000);
            // After five seconds of refreshes, the settled option must still be absent.
            Assert.False(Ui.Run(() => Ui.M.TradeItems.Any(ti => ti.Id == position.Id)));
        }

        [Fact]
        public void BinaryOptionIsClosedEarly()
        {
            string symbol = Ui.Run(() => Ui.M.BinarySymbols.First().Symbol);
            // A 300-second expiration keeps the option live while it is closed early.
            BinaryPosition position = Ui.Await<BinaryPosition>((m, done) => m.RequestBinaryOpenPosition(TradeCommand.DOWN, symbol, 10m, 300, 0m, 0m, (p, error) => done(p)));
            // A null ErrorEventArgs means the close was accepted.
            Assert.Null(Ui.Await<ErrorEventArgs>((m, done) => m.RequestBinaryClosePosition(position.Id, e => done(e))));
            Ui.Until(() => !Ui.M.TradeItems.Contains(position));
            Assert.NotEqual(BinaryPositionStatus.LIVE, Ui.Run(() => position.Status));
        }

        [Fact]
        public void QuotationHistoryArrivesForAPeriod()
        {
            QuotationInfo[] bars = Ui.Await<QuotationInfo[]>((m, done) => m.RequestQuotationHistory("EURUSD", HistoryPeriod.M5, 200, q => done(q)));
            Assert.Equal(200, bars.Length);
            // Bars come oldest first, so consecutive M5 bars differ by plus five minutes.
            Assert.Equal(TimeSpan.FromMinutes(5), bars[1].Time - bars[0].Time);
        }

        [Fact]
        public void WithdrawalLowersTheBalanceAndKeepsTheDepositAddress()
        {
            string address = Ui.Run(() => Ui.M.Account.PaymentAddress);
            // A negative amount is a withdrawal: 10000 - 100 leaves 9900.
            ErrorEventArgs error = Ui.Await<ErrorEventArgs>((m, done) => m.RequestBalanceOperation(-100m, "withdraw-address", e => done(e)));
            Assert.Null(error);
            Ui.Until(() => Ui.M.Account.Balance == 9900m);
            // Withdrawing to another address must not replace the account's own deposit address.
            Assert.Equal(address, Ui.Run(() => Ui.M.Account.PaymentAddress));
        }
    }
}
