namespace DradaRex.TradeRobots.Api
{
    /// <summary>
    /// Which price of a bar an indicator reads.
    /// </summary>
    public enum PriceMode
    {
        Close,
        Open,
        High,
        Low,
        Median,
        Typical,
        Weighted
    }
}
