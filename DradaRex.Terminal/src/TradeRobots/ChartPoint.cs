using System;

namespace DradaRex.Terminal.TradeRobots
{
    /// <summary>
    /// A time and value pair that ViewBuffer stores in ascending time order.
    /// </summary>
    internal class ChartPoint
    {
        private DateTime _time;
        private Double _value;

        /// <summary>
        /// Leaves Time at DateTime.MinValue and Value at 0.
        /// </summary>
        internal ChartPoint()
        {
        }

        /// <summary>
        /// Creates an instance of the ChartPoint class with specified value and time
        /// </summary>
        /// <param name="time">Time</param>
        /// <param name="value">Value</param>
        internal ChartPoint(DateTime time, Double value)
        {
            _time = time;
            _value = value;
        }

        public DateTime Time
        {
            get
            {
                return _time;
            }
            set
            {
                _time = value;
            }
        }

        public Double Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
            }
        }
    }
}
