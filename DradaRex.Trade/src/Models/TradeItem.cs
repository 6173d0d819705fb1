/*
 * Abstract row model shared by positions, pending orders and rollers: subclasses supply the
 * identity and price fields, and the base formats the open and current prices with the subclass's
 * PriceFormat. TradeItemEventArgs carries one such item in events.
 */
using DradaRex.Core;

namespace DradaRex.Trade.Models
{
    public abstract class TradeItem : ModelBase
    {
        public abstract string Type { get; }
        public abstract long Id { get; }
        public abstract TradeCommand Command { get; }
        public abstract string Symbol { get; }
        public abstract string PriceFormat { get; }
        public abstract decimal Volume { get; }
        public abstract decimal OpenPrice { get; }

        public string OpenPriceText { get { return OpenPrice.ToString(PriceFormat); } }
        /// <summary>
        /// Only subclasses set this, usually from UpdatePrice.
        /// </summary>
        public decimal CurrentPrice { get; protected set; }
        public string CurrentPriceText { get { return CurrentPrice.ToString(PriceFormat); } }

        /// <summary>
        /// Default does nothing, so items that ignore quotes need no override.
        /// </summary>
        public virtual void UpdatePrice(decimal bid, decimal ask)
        {
        }
    }

    public class TradeItemEventArgs : System.EventArgs
    {
        private TradeItem _tradeItem;

        public TradeItemEventArgs(TradeItem tradeItem)
        {
            _tradeItem = tradeItem;
        }

        public TradeItem TradeItem { get { return _tradeItem; } }
    }
}
