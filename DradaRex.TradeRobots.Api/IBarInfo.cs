using System;

namespace DradaRex.TradeRobots.Api
{
    public interface IBarInfo
    {
        double Open { get; }

        double High { get; }

        double Low { get; }

        double Close { get; }

        double Volume { get; }

        /// <summary>
        /// Bar open time.
        /// </summary>
        DateTime Time { get; }

        /// <summary>
        /// (High + Low) / 2
        /// </summary>
        double PriceMedian { get; }

        /// <summary>
        /// (High + Low + Close) / 3
        /// </summary>
        double PriceTypical { get; }

        /// <summary>
        /// (High + Low + Close + Close) / 4
        /// </summary>
        double PriceWeighted { get; }
    }
}
