/*
 * Checks the money and price conversions of both TCP clients by calling their non-public methods
 * through reflection. Money is fixed point with six decimals, divided by the currency multiplier,
 * and fractions below the last unit are truncated.
 */
using System;
using System.Reflection;
using DradaRex.Core;
using DradaRex.Net.Tcp;
using Xunit;

namespace DradaRex.Tests
{
    /// <summary>Money and price scaling between server and client values, through the clients themselves.</summary>
    public class MoneyScalingTests
    {
        /// <summary>
        /// DeclaredOnly is set on each type in the walk, so a private method declared on a base
        /// class is still found.
        /// </summary>
        static object Call(object client, string method, params object[] args)
        {
            for (var type = client.GetType(); type != null; type = type.BaseType)
            {
                var m = type.GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (m != null) return m.Invoke(client, args);
            }
            throw new MissingMethodException(method);
        }

        /// <summary>
        /// The same checks run against both client classes.
        /// </summary>
        public static TheoryData<object> Clients => new TheoryData<object> { new TcpTrade("tests"), new TcpTradeClient() };

        [Theory, MemberData(nameof(Clients))]
        public void MoneyIsSixDecimalFixedPointDividedByTheCurrencyMultiplier(object client)
        {
            // 1500000 / 10^6 = 1.5.
            Assert.Equal(1.5m, Call(client, "ServerMoneyToClient", 1500000L));
            // 1.2345678 * 10^6 = 1234567.8, truncated rather than rounded.
            Assert.Equal(1234567L, Call(client, "ClientMoneyToServer", 1.2345678m));

            Call(client, "SetCurrencyMultiplier", 100m);
            // With a multiplier of 100: 1500000 / 10^6 / 100 = 0.015.
            Assert.Equal(0.015m, Call(client, "ServerMoneyToClient", 1500000L));
            // 1.5 * 100 * 10^6 = 150000000.
            Assert.Equal(150000000L, Call(client, "ClientMoneyToServer", 1.5m));

            // A multiplier of zero or below is ignored: the previous one stays.
            Call(client, "SetCurrencyMultiplier", 0m);
            Assert.Equal(0.015m, Call(client, "ServerMoneyToClient", 1500000L));

            // Prices carry no multiplier.
            Assert.Equal(1.2345m, Call(client, "ProtocolLongToDecimal", 1234500L));
            // 0.0000019 * 10^6 = 1.9, which truncates to 1.
            Assert.Equal(1L, Call(client, "DecimalToProtocolLong", 0.0000019m));
        }
    }
}
