using System.Linq;
using DradaRex.Core;
using DradaRex.Trade.Models;
using Xunit;

namespace DradaRex.Trade.Tests
{
    /// <summary>What no phone test reaches: a dropped connection, an absent server and a balance operation.</summary>
    public class ConnectionTests
    {
        [Fact]
        public void DroppedConnectionReconnects()
        {
            using (var phone = new Phone())
            {
                var m = phone.Manager;
                phone.Connect("demo", "demo123");
                // Past the login watchdog's last look at the state: the next tick has arrived.
                var symbol = m.AllSymbols.OfType<Symbol>().First();
                var time = symbol.Time;
                phone.Until(() => symbol.Time != time);

                phone.StopServer();
                phone.Until(() => m.ConnectionState == ConnectionState.Reconnecting);
                phone.StartServer();
                phone.Until(() => m.ConnectionState == ConnectionState.Connected && m.AllSymbols.Count > 0, 20);
            }
        }

        [Fact]
        public void AbsentServerFailsTheLogin()
        {
            using (var phone = new Phone())
            {
                ConnectionStateEventArgs state = null;
                phone.Manager.ConnectionStateChanged += (s, e) => state = e;
                // Mono reports a refused connect without ConnectByNameError; it must still fail the login.
                phone.StopServer();
                phone.Manager.Connect(phone.Server, "demo", "demo123", TradeOptions.Forex);
                phone.Until(() => state != null, 5);
                Assert.Equal(ConnectionState.Failed, state.State);
                Assert.Equal(TradeError.LostAccess, ((TradeException)state.Error).ErrorCode);
            }
        }

        [Fact]
        public void BalanceOperationGetsTheServersAnswer()
        {
            using (var phone = new Phone())
            {
                phone.Connect("demo", "demo123");
                var answers = new System.Collections.Generic.List<ErrorEventArgs>();
                phone.Manager.RequestBalanceOperation(-100m, "withdraw-address", e => answers.Add(e));
                phone.Manager.RequestBalanceOperation(0m, "withdraw-address", e => answers.Add(e));
                phone.Until(() => answers.Count == 2, 5);
                Assert.Null(answers[0]);
                Assert.Equal("Amount is zero.", answers[1].Message);
            }
        }
    }
}
