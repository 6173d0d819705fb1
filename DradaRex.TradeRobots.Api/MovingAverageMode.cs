namespace DradaRex.TradeRobots.Api
{
    public enum MovingAverageMode
    {
        SMA,
        EMA,
        Smoothed,
        // The indicators name the simple average both ways.
        Simple = SMA
    }
}
