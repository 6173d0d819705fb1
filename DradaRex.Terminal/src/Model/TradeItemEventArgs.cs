using System;
using DradaRex.Core;

namespace DradaRex.Terminal.Model
{
    /// <summary>
    /// Provides the arguments for an event of a trade item.
    /// </summary>
    public class TradeItemEventArgs : EventArgs
    {
        #region Fields
        TradeItem _tradeItem;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <c>TradeItemEventArgs</c> class.
        /// </summary>
        /// <param name="tradeItem">
        /// The instance of <c>TradeItem</c> class to provide trade item properties.
        /// </param>
        public TradeItemEventArgs(TradeItem tradeItem)
        {
            // The item is stored as given; null is not rejected.
            _tradeItem = tradeItem;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the instance of <c>TradeItem</c> class.
        /// </summary>
        public TradeItem TradeItem
        {
            get { return _tradeItem; }
        }
        #endregion
    }
}
