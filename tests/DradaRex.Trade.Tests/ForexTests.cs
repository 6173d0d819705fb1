using System.Linq;
using DradaRex.Core;
using DradaRex.Trade.Models;
using Xunit;

namespace DradaRex.Trade.Tests
{
    public class ForexTests
    {
        [Fact]
        public void PositionOpensClosesInPartsAndPendingOrderIsPlacedChangedRemoved()
        {
            using (var phone = new Phone())
            {
                var m = phone.Manager;
                phone.Connect("trader", "trader123");
                int added = 0, removed = 0;
                m.TradeItemAdded += (s, e) => added++;
                m.TradeItemRemoved += (s, e) => removed++;

                var open = phone.Await<(ForexPosition p, ErrorEventArgs e)>(k => m.RequestOpenOrder(TradeCommand.Sell, "EURUSD", 1m, 0, 0, 0, 0, "", (p, d, e) => k((p, e))));
                Assert.Null(open.e);
                var position = open.p;
                Assert.Equal(TradeCommand.Sell, position.Command);
                Assert.Contains(position, m.TradeItems);

                var update = phone.Await<ErrorEventArgs>(k => m.RequestUpdatePosition(position.Id, 2m, 0.5m, 0, (p, d, e) => k(e)));
                Assert.Null(update);
                Assert.Equal("2.00000", position.StopLossText);

                var part = phone.Await<ErrorEventArgs>(k => m.RequestCloseOrder(position.Id, 0.4m, 0, (p, d, e) => k(e)));
                Assert.Null(part);
                phone.Until(() => position.Volume == 0.6m);
                Assert.Contains(position, m.TradeItems);

                var close = phone.Await<ErrorEventArgs>(k => m.RequestCloseOrder(position.Id, 0, 0, (p, d, e) => k(e)));
                Assert.Null(close);
                Assert.DoesNotContain(position, m.TradeItems);

                var placed = phone.Await<ForexPendingOrder>(k => m.RequestPendingOrder(TradeCommand.SellLimit, "EURUSD", 1m, 1.5m, 0, 0, 0, "", null, (o, d, e) => k(o)));
                Assert.Equal(TradeCommand.SellLimit, placed.Command);
                Assert.Contains(placed, m.TradeItems);
                phone.Await<ErrorEventArgs>(k => m.RequestUpdatePendingOrder(placed.Id, TradeCommand.SellLimit, "EURUSD", 2m, 1.6m, 0, 0, 0, null, (o, d, e) => k(e)));
                Assert.Equal(2m, placed.Volume);
                phone.Await<ErrorEventArgs>(k => m.RequestRemovePendingOrder(placed.Id, (o, d, e) => k(e)));
                Assert.Empty(m.TradeItems);
                Assert.Equal(2, added);
                Assert.Equal(2, removed);
            }
        }
    }
}
