/*
 * Integration tests that run the desktop client's TcpTrade against the trade server shared by the
 * "server" collection, through the Client helper that drives TcpTrade on its own dispatcher
 * thread. Every test creates and logs in a demo account with a fresh login, so tests that share
 * one server do not see each other's accounts. Requests go out through Client.Request, which waits
 * for the reply carrying the request's id and turns a server error into an exception unless the
 * test asks for ErrorEventArgs. The balance checks expect a new demo account to start at 10000.
 */
using System;
using System.Linq;
using System.Threading;
using DradaRex.Core;
using Xunit;

namespace DradaRex.Net.Tests
{
    /// <summary>The desktop client's jobs, through TcpTrade against the local trade server.</summary>
    [Collection("server")]
    public class TcpTradeTests
    {
        readonly string _server;

        /// <summary>
        /// xUnit passes in the collection fixture, so all tests here share one server process and
        /// its address.
        /// </summary>
        public TcpTradeTests(TradeServerFixture fixture) { _server = fixture.Address; }

        [Fact]
        public void DemoAccountIsNotCreatedTwice()
        {
            using (var client = new Client())
            {
                string login = client.LoginAsNewDemoUser(_server);

                // Uses the same login again with another password and e-mail; Call needs a return
                // value, hence the 0.
                client.Call(t => { t.CreateDemoUser(_server, login, "other12", "x@example.org", "demo"); return 0; });
                // The filter skips any login reply so that only the creation result is read; a
                // non-null Error means the duplicate login was refused.
                Assert.NotNull(client.WaitFor<ResultEventArgs>(e => !(e is LoginEventArgs)).Error);
            }
        }

        [Fact]
        public void PositionOpenedModifiedAndClosedChangesTheAccount()
        {
            using (var client = new Client())
            {
                client.LoginAsNewDemoUser(_server);
                PositionInfo opened = client.Request<OpenOrderEventArgs>(t => t.RequestOpenOrder(TradeCommand.Buy, "EURUSD", 1m, 0m, 0m, 0m, 0m, "test")).Position;
                // Opening 1 lot with no stop loss or take profit must tie up margin.
                Assert.True(client.Account().Margin > 0);
                // A stop loss or take profit on the wrong side of the price is refused with the error text the phone maps.
                Assert.Equal("Invalid SL/TP", client.Request<ErrorEventArgs>(t => t.RequestOpenOrder(TradeCommand.Buy, "EURUSD", 1m, 0m, opened.OpenPrice + 0.05m, 0m, 0m, "")).Message);
                // Here the stop loss is 0 and the take profit sits 0.05 under the open price of a
                // buy.
                Assert.Equal("Invalid SL/TP", client.Request<ErrorEventArgs>(t => t.RequestUpdatePositionOrder(opened.Id, 0m, opened.OpenPrice - 0.05m, 0m)).Message);

                // A stop loss 0.05 under and a take profit 0.05 over the open price is accepted,
                // and the reply carries the updated position.
                PositionInfo modified = client.Request<OpenOrderEventArgs>(t => t.RequestUpdatePositionOrder(opened.Id, opened.OpenPrice - 0.05m, opened.OpenPrice + 0.05m, 0m)).Position;
                Assert.Equal(opened.OpenPrice - 0.05m, modified.StopLoss);

                CloseOrderEventArgs closed = client.Request<CloseOrderEventArgs>(t => t.RequestCloseOrder(opened.Id, 1m, 0m));
                Assert.Equal(CloseOrderResult.PositionClosed, closed.CloseOrderResult);
                DradaRex.Core.AccountInfo account = client.Account();
                // Closing the whole 1 lot frees all margin and moves only the realised profit into
                // the balance: 10000 + profit.
                Assert.Equal(10000m + closed.Position.Profit, account.Balance);
                Assert.Equal(0m, account.Margin);
                Assert.Empty(client.Request<PositionInfoEventArgs>(t => t.RequestPositionsInfo()).Positions);
            }
        }

        [Fact]
        public void BinaryOptionIsOpenedAndSettledAtExpiry()
        {
            using (var client = new Client())
            {
                client.LoginAsNewDemoUser(_server);
                BinaryExpirationInfo[] expirations = client.Request<BinaryExpirationInfoEventArgs>(t => t.RequestBinaryExpirationsInfo("AUDUSD")).Expirations;
                // The shortest offered expiry keeps the sleep below short.
                long seconds = expirations.Min(e => e.PeriodSeconds);
                // Taken before opening, so the history window below, which reaches a minute past
                // now, contains the settled option.
                DateTime from = DateTime.UtcNow.AddMinutes(-1);
                BinaryPositionInfo opened = client.Request<BinaryOpenPositionEventArgs>(t => t.RequestBinaryOpenPosition(TradeCommand.UP, "AUDUSD", 10m, seconds, 0m, 0m)).Position;
                Assert.Equal(BinaryPositionStatus.LIVE, opened.Status);
                // The stake of 10 is taken at opening: 10000 - 10 = 9990.
                Assert.Equal(9990m, client.Account().Balance);

                // Waits 1.5 s past expiry so the server has settled the option before it is
                // queried.
                Thread.Sleep(TimeSpan.FromSeconds(seconds + 1.5));
                Assert.NotEqual(BinaryPositionStatus.LIVE, Assert.Single(client.Request<BinaryPositionInfoEventArgs>(t => t.RequestBinaryPositionsInfo()).Positions).Status);
                OperationInfo closed = client.Request<OperationHistoryEventArgs>(t => t.RequestBinaryClosedPosition(from, DateTime.UtcNow.AddMinutes(1))).Operations.Single();
                BinaryPositionInfo settled = ((OperationCloseBinaryPositionInfo)closed).PositionInfo;
                Assert.Equal(opened.Id, settled.Id);
                // An UP option pays 1.75 times the stake when the close is above the open (17.5,
                // balance 10007.5), nothing when it is below, and returns the stake of 10 on a
                // tie.
                decimal expected = settled.ClosePrice > opened.OpenPrice ? 10m * 1.75m : settled.ClosePrice < opened.OpenPrice ? 0m : 10m;
                Assert.Equal(expected, settled.Payout);
                Assert.Equal(9990m + expected, client.Account().Balance);
            }
        }

        [Fact]
        public void HistoryListsDepositOpenAndClose()
        {
            using (var client = new Client())
            {
                client.LoginAsNewDemoUser(_server);
                client.Request<SuccessEventArgs>(t => t.RequestBalanceOperation(250m, ""));
                PositionInfo position = client.Request<OpenOrderEventArgs>(t => t.RequestOpenOrder(TradeCommand.Sell, "USDJPY", 0.1m, 0m, 0m, 0m, 0m, "")).Position;
                // A partial close answers with what stays open; the log lists the closed part.
                Assert.Equal(0.06m, client.Request<CloseOrderEventArgs>(t => t.RequestCloseOrder(position.Id, 0.04m, 0m)).Position.Volume);
                // Closes the remaining 0.06 lots, which is the second close of the same position.
                client.Request<CloseOrderEventArgs>(t => t.RequestCloseOrder(position.Id, 0.06m, 0m));

                // The assertions read the log in the order the operations happened: deposit, open,
                // partial close of 0.04, then the final close.
                OperationInfo[] log = client.Request<OperationHistoryEventArgs>(t => t.RequestOperationsLog(4)).Operations;
                Assert.Equal(250m, ((OperationDepositInfo)log[0]).Deposit);
                Assert.Equal(position.Id, ((OperationOpenOrderInfo)log[1]).PositionInfo.Id);
                Assert.Equal(0.04m, ((OperationCloseOrderInfo)log[2]).PositionInfo.Volume);
                Assert.Equal(CloseOrderResult.PositionClosed, ((OperationCloseOrderInfo)log[3]).CloseOrderResult);
            }
        }

        [Fact]
        public void ChangedPasswordLogsInAndTheOldOneIsRefused()
        {
            using (var client = new Client())
            {
                string login = client.LoginAsNewDemoUser(_server, "first-pass");
                // A wrong old password must come back as an error reply; asking for ErrorEventArgs
                // keeps Request from throwing.
                Assert.IsType<ErrorEventArgs>(client.Request<ErrorEventArgs>(t => t.RequestChangePassword("not-it", "second-pass")));
                client.Request<SuccessEventArgs>(t => t.RequestChangePassword("first-pass", "second-pass"));

                // The same client reconnects: the old password is refused and the new one
                // authenticates.
                Assert.False(client.Connect(_server, login, "first-pass").Authenticated);
                Assert.True(client.Connect(_server, login, "second-pass").Authenticated);
            }
        }
    }
}
