using System;
using System.Linq;
using DradaRex.Core;
using DradaRex.Trade.Models;
using Xunit;

namespace DradaRex.Trade.Tests
{
    public class HistoryTests
    {
        [Fact]
        public void ClosedTradesDepositsAndPasswordChange()
        {
            using (var phone = new Phone())
            {
                var m = phone.Manager;
                phone.Await<LoginEventArgs>(k =>
                {
                    m.DemoAccountCreated += (s, e) => k(e);
                    m.CreateDemoAccount(phone.Server, "history", "secret1", "h@b.c", "demo");
                });
                phone.Connect("history", "secret1");
                var forex = phone.Await<ForexPosition>(k => m.RequestOpenOrder(TradeCommand.Buy, "GBPUSD", 0.1m, 0, 0, 0, 0, "", (p, d, e) => k(p)));
                phone.Await<ErrorEventArgs>(k => m.RequestCloseOrder(forex.Id, 0, 0, (p, d, e) => k(e)));
                var option = phone.Await<BinaryPosition>(k => m.RequestBinaryOpenPosition(TradeCommand.BIG, "USDCHF", 5m, 60, (p, e) => k(p)));
                phone.Await<ErrorEventArgs>(k => m.RequestBinaryClosePosition(option.Id, e => k(e)));

                DateTime from = DateTime.Now.AddDays(-1), to = DateTime.Now.AddDays(1);
                var trades = phone.Await<TradeItem[]>(k => m.RequestClosedTrades(from, to, (t, e) => k(t)));
                Assert.Equal(new[] { forex.Id, option.Id }, trades.Select(t => t.Id));
                Assert.Equal(TradeCommand.BIG, trades[1].Command);
                var deposit = Assert.Single(phone.Await<TradeItem[]>(k => m.RequestBalanceTrades(from, to, (t, e) => k(t))));
                Assert.Equal(10000m, ((BalanceOrder)deposit).Profit);

                var wrong = phone.Await<ErrorEventArgs>(k => m.RequestChangePassword("nope1", "better2", e => k(e)));
                Assert.Equal(TradeError.WrongOldPassword, wrong.ErrorCode);
                Assert.Null(phone.Await<ErrorEventArgs>(k => m.RequestChangePassword("secret1", "better2", e => k(e))));
                m.Disconnect();
                phone.Connect("history", "better2");
            }
        }
    }
}
