using System.Linq;
using DradaRex.Core;
using DradaRex.Trade.Models;
using Xunit;

namespace DradaRex.Trade.Tests
{
    public class ConnectionTests
    {
        [Fact]
        public void LoginLoadsServerAccountSymbolsAndTicksThenReconnectsAfterServerDrop()
        {
            using (var phone = new Phone())
            {
                var m = phone.Manager;
                phone.Connect("demo", "demo123");
                phone.Until(() => m.ServerInfo != null && m.AllSymbols.OfType<Symbol>().Any() && m.AllSymbols.OfType<BinarySymbol>().Any());
                Assert.Equal(10000m, m.Account.Balance);
                var symbol = m.AllSymbols.OfType<Symbol>().First();
                var firstTime = symbol.Time;
                phone.Until(() => symbol.Bid > 0 && symbol.Time != firstTime);

                phone.StopServer();
                phone.Until(() => m.ConnectionState == ConnectionState.Reconnecting);
                phone.StartServer();
                phone.Until(() => m.ConnectionState == ConnectionState.Connected && m.AllSymbols.Count > 0, 20);

                m.Disconnect();
                phone.Until(() => m.ConnectionState == ConnectionState.Disconnected && m.AllSymbols.Count == 0);
            }
        }

        [Fact]
        public void WrongPasswordAndAbsentServerAreRefused()
        {
            using (var phone = new Phone())
            {
                ConnectionStateEventArgs state = null;
                phone.Manager.ConnectionStateChanged += (s, e) => state = e;
                phone.Manager.Connect(phone.Server, "demo", "wrong", TradeOptions.Forex);
                phone.Until(() => state != null);
                Assert.Equal(ConnectionState.Failed, state.State);
                Assert.Equal(TradeError.Unauthorized, ((TradeException)state.Error).ErrorCode);
                Assert.Equal(ConnectionState.Disconnected, phone.Manager.ConnectionState);

                // Mono reports a refused connect without ConnectByNameError; it must still fail the login.
                phone.StopServer();
                state = null;
                phone.Manager.Connect(phone.Server, "demo", "demo123", TradeOptions.Forex);
                phone.Until(() => state != null, 5);
                Assert.Equal(TradeError.LostAccess, ((TradeException)state.Error).ErrorCode);
            }
        }

        [Fact]
        public void DemoAccountLoginConnects()
        {
            using (var phone = new Phone())
            {
                var created = phone.Await<LoginEventArgs>(k =>
                {
                    phone.Manager.DemoAccountCreated += (s, e) => k(e);
                    phone.Manager.CreateDemoAccount(phone.Server, "newdemo", "secret1", "a@b.c", "demo");
                });
                Assert.True(created.Authenticated);
                phone.Connect(created.Login, "secret1");
                Assert.True(phone.Manager.Account.IsDemo);
            }
        }
    }
}
