namespace DradaRex.TradeRobots.Api
{
    /// <summary>
    /// The chart a robot runs on. Bars and buffers are indexed newest first: index 0 is the
    /// forming bar.
    /// </summary>
    public interface IChart
    {
        IBarInfo[] Bars { get; }

        IndicatorBuffer[] Buffers { get; }

        /// <summary>
        /// Bars.Length as it was after the last run; 0 before the first run and after a reload.
        /// </summary>
        int BarsCounted { get; }

        /// <summary>
        /// Replaces the buffers with count new ones; false when count is not positive.
        /// </summary>
        bool CreateIndicatorBuffers(int count);
    }
}
