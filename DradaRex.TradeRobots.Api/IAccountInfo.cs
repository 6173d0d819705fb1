/*
 * Read-only figures and identity of the trading account, exposed through getters only.
 */
namespace DradaRex.TradeRobots.Api
{
    public interface IAccountInfo
    {
        double Balance { get; }

        double Credit { get; }

        string Currency { get; }

        double Equity { get; }

        double FreeMargin { get; }

        double Margin { get; }

        string Name { get; }

        int Number { get; }
    }
}
