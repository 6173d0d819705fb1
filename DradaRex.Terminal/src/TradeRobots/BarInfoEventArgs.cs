using System;

namespace DradaRex.Terminal.TradeRobots
{
    /// <summary>
    /// Provides data for the bars
    /// </summary>
    internal class BarInfoEventArgs : EventArgs
    {
        #region Fields

        /// <summary>
        /// The array is handed over as is, not copied, so handlers share it with the sender.
        /// </summary>
        private BarInfo[] _bars;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates an instance of the BarInfoEventArgs class with specified values
        /// </summary>
        /// <param name="bars">Bars array</param>
        internal BarInfoEventArgs(BarInfo[] bars)
        {
            _bars = bars;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Get bars array
        /// </summary>
        internal BarInfo[] Bars
        {
            get
            {
                return _bars;
            }
        }

        #endregion
    }
}
