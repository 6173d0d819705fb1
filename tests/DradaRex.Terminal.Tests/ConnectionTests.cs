/*
 * Exercises the terminal's connection jobs against a local TradeServer process that ServerFixture
 * shares across the class: making a demo account and logging back in, a rejected password,
 * reconnection after the server dies, and the language switch. Every call on the TradeManager
 * singleton is marshalled onto the dispatcher thread through Ui. Ui.Await blocks until a callback
 * or event hands over a result, and Ui.Until polls state that arrives asynchronously.
 */
using System;
using System.Linq;
using DradaRex.Core;
using Xunit;

namespace DradaRex.Terminal.Tests
{
    /// <summary>The demo-account, login and login-failure jobs, as DemoAccountWindow and LoginWindow drive TradeManager; the language switch.</summary>
    public class ConnectionTests : IClassFixture<ServerFixture>
    {
        /// <summary>
        /// Kept so the reconnect test can kill the server process and start it again on the same
        /// port.
        /// </summary>
        readonly ServerFixture _fixture;
        readonly string _server;
        public ConnectionTests(ServerFixture fixture) { _fixture = fixture; _server = fixture.Address; }

        [Fact]
        public void DemoAccountThenLoginFillsSymbolsAccountAndPositions()
        {
            string login = Ui.LoginAsNewDemo(_server);
            // A new demo account opens with a 10000 deposit, the single history operation
            // LoginAsNewDemo waits for.
            Assert.Equal(10000m, Ui.Run(() => Ui.M.Account.Balance));
            // The callback's third argument is the failure text, which is null when the order went
            // through.
            string failure = Ui.Await<string>((m, done) => m.RequestOpenOrder(TradeCommand.Buy, "EURUSD", 0.1m, 0m, 0m, 0m, 0m, null, null, (p, d, f) => done(f)));
            Assert.Null(failure);

            // A new login fills the positions from the server.
            Ui.Run(() => Ui.M.Disconnect());
            // Disconnect empties TradeItems, so any position seen after the new login came from
            // the server.
            Assert.Equal(0, Ui.Run(() => Ui.M.TradeItems.Count));
            Ui.Login(_server, login, "secret1");
            Ui.Until(() => Ui.M.TradeItems.OfType<Model.Position>().Any(p => p.Symbol == "EURUSD" && p.Volume == 0.1m));
            Assert.Contains(Ui.Run(() => Ui.M.Symbols.Select(s => s.Symbol).ToList()), s => s == "EURUSD");
            // EURUSD has five digits, so a point, the unit of the stop level and the price steps, is 0.00001.
            Assert.Equal(0.00001m, Ui.Run(() => Ui.M.Symbols.Single(s => s.Symbol == "EURUSD").Point));
        }

        [Fact]
        public void WrongPasswordReachesConnectionStateChangedWithTheError()
        {
            ConnectionStateEventArgs state = Ui.Await<ConnectionStateEventArgs>((m, done) =>
            {
                // Only an event carrying an error completes the wait, so the intermediate state
                // changes of the attempt are skipped.
                m.ConnectionStateChanged += (s, e) => { if (e.Error != null) done(e); };
                m.Connect(_server, "demo", "wrong-password");
            });
            Assert.Equal(ConnectionState.Failed, state.State);
            Assert.Equal("Invalid login or password", state.Error.Message);
            // The event reports Failed, but the manager's own state afterwards is Disconnected.
            Assert.Equal(ConnectionState.Disconnected, Ui.Run(() => Ui.M.ConnectionState));
        }
    
        [Fact]
        public void DroppedSessionIsReconnected()
        {
            Ui.Login(_server, "demo", "demo123");
            // Killing the process drops the session; Start launches a new server on the same port,
            // so the stored address still works.
            _fixture.Dispose();
            Ui.Until(() => Ui.M.ConnectionState == ConnectionState.Reconnecting);
            _fixture.Start();
            // A longer timeout, since the client must notice the server is back before it
            // reconnects.
            Ui.Until(() => Ui.M.ConnectionState == ConnectionState.Connected, 20);
        }

        [Fact]
        public void ChineseCultureGivesChineseTexts()
        {
            // SetChineseCulture's call; MainWindow retitles the panes from Strings on UICultureChanged.
            Assert.Equal("交易", Ui.Await<string>((m, done) => { m.UICultureChanged += (s, e) => done(Localization.Strings.PANE_Trade); m.SetUICulture("zh-CN"); }));
            // Switching back to en-US keeps the singleton's culture from carrying into other
            // tests.
            Assert.Equal("Trade", Ui.Run(() => { Ui.M.SetUICulture("en-US"); return Localization.Strings.PANE_Trade; }));
        }
    }
}
