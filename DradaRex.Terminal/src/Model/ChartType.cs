namespace DradaRex.Terminal.Model
{
    /// <summary>
    /// How a chart draws its bars; Bars is the OHLC form.
    /// </summary>
    public enum ChartType
    {
        Bars,
        Candlestick,
        FilledCandlestick
    }
}
