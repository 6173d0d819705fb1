namespace DradaRex.TradeRobots.Api
{
    /// <summary>
    /// How a buffer is drawn; None keeps it hidden (a work buffer).
    /// </summary>
    public enum BufferStyle
    {
        None,
        Line,
        Histogram,
        Dash,
        DotsLine,
        Solid
    }
}
