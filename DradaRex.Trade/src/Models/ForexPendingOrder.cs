using DradaRex.Core;

namespace DradaRex.Trade.Models
{
    /// <summary>
    /// Provides properties and method for working with a present pending order.
    /// </summary>
    public class ForexPendingOrder : TradeItem
    {
        /// <summary>
        /// Wraps a PendingOrderInfo; a new info object replaces this one as a whole in
        /// UpdatePendingOrderInfo.
        /// </summary>
        PendingOrderInfo _pendingOrderInfo;
        SymbolBase _symbol;

        /// <summary>
        /// Representation ForexPendingOrder for the specified DradaRex.Core.PendingOrderInfo.
        /// </summary>
        public ForexPendingOrder(PendingOrderInfo pendingOrderInfo,  SymbolBase symbol)
        {
            _pendingOrderInfo = pendingOrderInfo;
            _symbol = symbol;
        }

        /// <summary>
        /// Makes a clone of this ForexPendingOrder.
        /// </summary>
        public ForexPendingOrder Clone()
        {
            // The clone shares the same info and symbol objects, so both point to the same data
            // until either is updated.
            return new ForexPendingOrder(_pendingOrderInfo, _symbol);
        }

        /// <summary>
        /// The text "Pending order".
        /// </summary>
        public override string Type { get { return " Pending order"; } }

        /// <summary>
        /// The identifier of the pending order.
        /// </summary>
        public override long Id { get { return _pendingOrderInfo.Id; } }

        /// <summary>
        /// The trade operation: Buy, Sell, BuyLimit, BuyStop, SellLimit, SellStop.
        /// </summary>
        public override TradeCommand Command { get { return _pendingOrderInfo.Command; } }

        /// <summary>
        /// Name of the financial instrument of this order.
        /// </summary>
        public override string Symbol { get { return _pendingOrderInfo.Symbol; } }

        /// <summary>
        /// Formatting string.
        /// </summary>
        public override string PriceFormat { get { return _symbol == null ? "N5" : _symbol.PriceFormat; } }

        /// <summary>
        /// Precision of quote of the financial instrument.
        /// </summary>
        public long Precision { get { return _symbol == null ? 5 : _symbol.Precision; } }

        /// <summary>
        /// The volume of pending order.
        /// </summary>
        public override decimal Volume { get { return _pendingOrderInfo.Volume; } }

        /// <summary>
        /// The open price of this order.
        /// </summary>
        public override decimal OpenPrice { get { return _pendingOrderInfo.OpenPrice; } }

        /// <summary>
        /// The stop loss price of this order.
        /// </summary>
        public decimal StopLoss { get { return _pendingOrderInfo.StopLoss; } }

        /// <summary>
        /// The stop loss price of this order.
        /// </summary>
        public string StopLossText { get { return _pendingOrderInfo.StopLoss.ToString(PriceFormat); } }

        /// <summary>
        /// The take profit price of this order.
        /// </summary>
        public decimal TakeProfit { get { return _pendingOrderInfo.TakeProfit; } }

        /// <summary>
        /// The take profit price of this order.
        /// </summary>
        public string TakeProfitText { get { return _pendingOrderInfo.TakeProfit.ToString(PriceFormat); } }

        /// <summary>
        /// The trailing stop of this order.
        /// This value has meaning only with the option EnableTrailingStops of the account.
        /// </summary>
        public decimal TrailingStop { get { return _pendingOrderInfo.TrailingStop; } }

        /// <summary>
        /// The profit on this order.
        /// This value is always 0.
        /// </summary>
        public decimal Profit { get { return 0; } }

        /// <summary>
        /// Updates the bid and ask prices of the financial instrument of this order.
        /// </summary>
        public override void UpdatePrice(decimal bid, decimal ask)
        {
            // Buy pending orders follow the ask and sell pending orders follow the bid, matching
            // the price at which each would be filled.
            if (Command == TradeCommand.BuyLimit || Command == TradeCommand.BuyStop)
            {
                CurrentPrice = ask;
            }
            else
            {
                CurrentPrice = bid;
            }

            // CurrentPriceText is raised too because it depends on CurrentPrice.
            OnPropertyChanged(nameof(CurrentPrice));
            OnPropertyChanged(nameof(CurrentPriceText));
        }

        /// <summary>
        /// Updates all necessary properties of this pending order for the specified values.
        /// </summary>
        public void UpdatePendingOrderInfo(PendingOrderInfo pendingOrderInfo)
        {
            _pendingOrderInfo = pendingOrderInfo;

            // Id, Command and Symbol are not raised because an order keeps them; only the fields
            // that can change are notified.
            OnPropertyChanged(nameof(Volume));
            OnPropertyChanged(nameof(OpenPrice));
            OnPropertyChanged(nameof(StopLoss));
            OnPropertyChanged(nameof(StopLossText));
            OnPropertyChanged(nameof(TakeProfit));
            OnPropertyChanged(nameof(TakeProfitText));
            OnPropertyChanged(nameof(TrailingStop));
        }
    }
}
