namespace DradaRex.TradeRobots.Api
{
    public interface ISymbolInfo
    {
        string Symbol { get; }

        /// <summary>
        /// Decimal places of the quotes, e.g. 5 for 1.23456.
        /// </summary>
        int Precision { get; }
    }
}
