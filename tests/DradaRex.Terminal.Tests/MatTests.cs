/*
 * Logs in as a money manager whose account is a MasterAccount with two sub-accounts. Opening one
 * position yields a sub-position for each, closing one of those leaves the other, and the MAT log
 * ends with two entries for the position.
 */
using System;
using System.Linq;
using DradaRex.Core;
using DradaRex.Terminal.Model;
using Xunit;

namespace DradaRex.Terminal.Tests
{
    /// <summary>The money manager's jobs, as SubAccountsView, OrderWindow (a sub-position) and MatLogView call TradeManager.</summary>
    public class MatTests : IClassFixture<ServerFixture>
    {
        readonly string _server;
        public MatTests(ServerFixture fixture) { _server = fixture.Address; }

        [Fact]
        public void SubPositionIsListedClosedAndLogged()
        {
            Ui.Login(_server, "manager", "manager123");
            // Both the account type and the sub-account list arrive after Login's own condition
            // holds, so they are polled separately.
            Ui.Until(() => Ui.M.Account is MasterAccount && Ui.M.SubAccounts.Count == 2);
            PositionInfo opened = Ui.Await<PositionInfo>((m, done) => m.RequestOpenOrder(TradeCommand.Buy, "EURUSD", 1m, 0m, 0m, 0m, 0m, null, null, (p, d, f) => done(p)));
            Position position = Ui.Run(() => Ui.M.TradeItems.OfType<Position>().Single(p => p.Id == opened.Id));
            // Sub-positions are filled in after the open callback, hence the wait.
            Ui.Until(() => position.SubPositions.Count == 2);

            SubPosition sub = Ui.Run(() => position.SubPositions[0]);
            // Closes the sub-position's whole volume on its own sub-account.
            string failure = Ui.Await<string>((m, done) => m.RequestCloseSubOrder(sub.AccountId, sub.Id, sub.Volume, 0m, null, (p, d, f) => done(f)));
            Assert.Null(failure);
            Ui.Until(() => position.SubPositions.Count == 1);

            // The window runs one hour either side of now and asks for up to 100 items.
            MatLogItem[] log = Ui.Await<MatLogItem[]>((m, done) => m.RequestMatLog(DateTime.UtcNow.AddHours(-1), DateTime.UtcNow.AddHours(1), 100, (items, error) => done(items)));
            // The trailing space keeps an id such as 12 from matching entries for position 123.
            Assert.Equal(2, log.Count(i => i.Message.StartsWith("Position " + opened.Id + " ")));
        }
    }
}
