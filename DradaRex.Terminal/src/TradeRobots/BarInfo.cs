using DradaRex.TradeRobots.Api;
using System;

namespace DradaRex.Terminal.TradeRobots
{
    /// <summary>
    /// Provides the information about bar
    /// </summary>
    internal class BarInfo : MarshalByRefObject, IBarInfo
    {
        #region Constructor

        /// <summary>
        /// Creates an instance of the BarInfo class with specified values
        /// </summary>
        /// <param name="open">Open</param>
        /// <param name="high">High</param>
        /// <param name="low">Low</param>
        /// <param name="close">Close</param>
        /// <param name="volume">Volume</param>
        /// <param name="time">Time</param>
        internal BarInfo(Double open, Double high, Double low, Double close, Double volume, DateTime time)
        {
            // Values are fixed at construction; a changed bar is represented by a new BarInfo
            // rather than by mutating this one.
            Open = open;
            High = high;
            Low = low;
            Close = close;
            Volume = volume;
            Time = time;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the opening price
        /// </summary>
        public Double Open { get; private set; }

        /// <summary>
        /// Gets the maximum bar price
        /// </summary>
        public Double High { get; private set; }

        /// <summary>
        /// Gets the the minimum bar price
        /// </summary>
        public Double Low { get; private set; }

        /// <summary>
        /// Gets the bar close price
        /// </summary>
        public Double Close { get; private set; }

        /// <summary>
        /// Gets the bar volume
        /// </summary>
        public Double Volume { get; private set; }

        /// <summary>
        /// Gets the bar Open time
        /// </summary>
        public DateTime Time { get; private set; }

        /// <summary>
        /// Gets the price median; equals to (High + Low) / 2
        /// </summary>
        public Double PriceMedian
        {
            get
            {
                // Example: High 1.2050 and Low 1.2010 give 1.2030.
                return (High + Low) / 2.0;
            }
        }

        /// <summary>
        /// Gets the price typical; equals to (High + Low + Close) / 3
        /// </summary>
        public Double PriceTypical
        {
            get
            {
                // Example: High 12, Low 9, Close 9 give 30 / 3 = 10.
                return (High + Low + Close) / 3.0;
            }
        }

        /// <summary>
        /// Gets the price weighted; equals to (High + Low + Close + Close) / 4
        /// </summary>
        public Double PriceWeighted
        {
            get
            {
                // Close is counted twice, so it carries half the weight; High 12, Low 8, Close 10
                // give 40 / 4 = 10.
                return (High + Low + Close + Close) / 4.0;
            }
        }

        #endregion
    }
}
