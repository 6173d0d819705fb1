using System.Linq;
using DradaRex.BO;
using DradaRex.BO.Localization;
using DradaRex.Core;
using Xunit;

namespace DradaRex.BO.Tests
{
    /// <summary>The error texts the phone app shows for failed requests.</summary>
    public class ErrorDescriptionTests
    {
        [Fact]
        public void EachErrorTheClientsRaiseHasItsOwnText()
        {
            // The codes TcpTradeClient, its connector and the TradeManager report.
            var codes = new[] { TradeError.TimeOut, TradeError.LostAccess, TradeError.ServerNotFound, TradeError.InvalidData,
                TradeError.Unauthorized, TradeError.Forbidden, TradeError.WrongOldPassword, TradeError.InvalidNewPassword,
                TradeError.InvalidTrade, TradeError.MarginCall, TradeError.StopOut, TradeError.OutOfMoney, TradeError.NotExists,
                TradeError.AlreadyExpired, TradeError.SymbolNotFound };
            var texts = codes.Select(c => new TradeException("x", c).GetErrorDescription()).ToArray();

            Assert.All(texts, t => Assert.False(string.IsNullOrEmpty(t) || t == LocaleStrings.ERR_Unknown, t));
            Assert.Equal(codes.Length, texts.Distinct().Count());
            // A request left without reply reads as a timeout; a server error keeps the server's own text.
            Assert.Equal(LocaleStrings.ERR_TimeOut, Utils.GetErrorDescription(TradeError.Internal));
            Assert.Equal("Account not found", new TradeException("Account not found", TradeError.BusyTrade).GetErrorDescription());
        }
    }
}
