using System.Linq;
using DradaRex.Core;
using DradaRex.Trade.Models;
using Xunit;

namespace DradaRex.Trade.Tests
{
    public class BinaryTests
    {
        static bool Closed(TradeManager m, BinaryPosition p) { return p.Status != BinaryPositionStatus.LIVE || !m.TradeItems.Contains(p); }

        [Fact]
        public void OptionOpensSettlesAtExpiryClosesEarlyAndPendingOrderComesAndGoes()
        {
            using (var phone = new Phone())
            {
                var m = phone.Manager;
                phone.Connect("demo", "demo123");
                var info = phone.Await<(BinaryInstrumentInfo i, BinaryExpirationInfo[] x)>(k => m.RequestBinaryInstrumentInfoAndBinaryExpirationInfo("AUDUSD", (i, x, e) => k((i, x))));
                Assert.True(info.i.EnabledPendingOrders);
                Assert.Contains(TradeCommand.EVEN, info.i.EnabledCommands);
                Assert.Equal(new long[] { 5, 60, 300 }, info.x.Select(x => x.PeriodSeconds));

                var settled = phone.Await<BinaryPosition>(k => m.RequestBinaryOpenPosition(TradeCommand.UP, "AUDUSD", 10m, 5, (p, e) => k(p)));
                Assert.Equal(BinaryPositionStatus.LIVE, settled.Status);
                Assert.Equal(TradeCommand.UP, settled.Command);
                var early = phone.Await<BinaryPosition>(k => m.RequestBinaryOpenPosition(TradeCommand.ODD, "AUDUSD", 10m, 300, (p, e) => k(p)));
                Assert.Null(phone.Await<ErrorEventArgs>(k => m.RequestBinaryClosePosition(early.Id, e => k(e))));
                phone.Until(() => Closed(m, early) && Closed(m, settled), 15);

                var order = phone.Await<BinaryPendingOrder>(k => m.RequestBinaryOpenPendingOrder(TradeCommand.DOWN, "AUDUSD", 10m, 60, 2m, (o, e) => k(o)));
                Assert.Contains(order, m.TradeItems);
                Assert.Null(phone.Await<ErrorEventArgs>(k => m.RequestBinaryRemovePendingOrder(order.Id, e => k(e))));
                phone.Until(() => !m.TradeItems.Contains(order));
            }
        }

        [Fact]
        public void RollerReopensAfterEachExpiryUntilStopped()
        {
            using (var phone = new Phone())
            {
                var m = phone.Manager;
                phone.Connect("demo", "demo123");
                Assert.Null(phone.Await<ErrorEventArgs>(k => m.RequestBinaryOpenPositionRoller(TradeCommand.DOWN, "AUDUSD", 10m, 5, 0m, 1000000m, e => k(e))));
                var roller = m.BinaryPositionRollers.Single();
                phone.Until(() => roller.PositionsCount >= 2, 20);

                phone.Await<ErrorEventArgs>(k => m.RequestBinaryStopPositionRoller(roller, e => k(e)));
                Assert.Empty(m.BinaryPositionRollers);
                int count = roller.PositionsCount;
                phone.Until(() => !m.BinaryPositions.Any(p => p.Status == BinaryPositionStatus.LIVE), 15);
                Assert.Equal(count, roller.PositionsCount);
            }
        }
    }
}
