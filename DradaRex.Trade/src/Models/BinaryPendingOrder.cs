/*
 * Wraps a binary pending-order info record and its symbol as a TradeItem row. Most displayed
 * values are read live from the wrapped info, so replacing it through UpdatePendingOrderInfo
 * changes them without copying fields. CurrentPrice is seeded from the symbol's bid at
 * construction and then fed by UpdatePrice.
 */
using System;
using DradaRex.Core;

namespace DradaRex.Trade.Models
{
    public class BinaryPendingOrder : TradeItem
    {
        private BinaryPendingOrderInfo _pendingOrderInfo;
        private SymbolBase _symbol;

        public BinaryPendingOrder(BinaryPendingOrderInfo pendingOrderInfo, SymbolBase symbol)
        {
            _pendingOrderInfo = pendingOrderInfo;
            _symbol = symbol;
            // The bid, as BinarySymbol.Price; the symbol may be the forex one of the same name.
            CurrentPrice = symbol.Bid;
        }

        /// <summary>
        /// The copy shares the same info and symbol references, and its constructor reads
        /// CurrentPrice again from the symbol's present bid.
        /// </summary>
        public BinaryPendingOrder Clone()
        {
            return new BinaryPendingOrder(_pendingOrderInfo, _symbol);
        }

        public override string Type { get { return " BO Pending order"; } }
        public override long Id { get { return _pendingOrderInfo.Id; } }
        public override TradeCommand Command { get { return _pendingOrderInfo.Command; } }
        public override string Symbol { get { return _pendingOrderInfo.Symbol; } }
        public override string PriceFormat { get { return _symbol.PriceFormat; } }
        public override decimal Volume { get { return _pendingOrderInfo.Volume; } }
        public override decimal OpenPrice { get { return _pendingOrderInfo.OpenPrice; } }
        public DateTime OpenTime { get { return _pendingOrderInfo.OpenTime; } }
        /// <summary>
        /// The narrowing cast truncates PeriodSeconds to int.
        /// </summary>
        public int ExpirySeconds { get { return (int)_pendingOrderInfo.PeriodSeconds; } }
        public int LeftSeconds { get { return (int)_pendingOrderInfo.PeriodSeconds; } }
        /// <summary>
        /// A pending order always reports LIVE status and zero profit.
        /// </summary>
        public BinaryPositionStatus Status { get { return BinaryPositionStatus.LIVE; } }
        public decimal Profit { get { return 0; } }

        /// <summary>
        /// Only the bid is used; ask is ignored.
        /// </summary>
        public override void UpdatePrice(decimal bid, decimal ask)
        {
            CurrentPrice = bid;
            OnPropertyChanged("CurrentPrice");
            OnPropertyChanged("CurrentPriceText");
        }

        /// <summary>
        /// Only Volume and OpenPrice change notifications are raised here, although every
        /// info-backed property now reads from the new record.
        /// </summary>
        public void UpdatePendingOrderInfo(BinaryPendingOrderInfo pendingOrderInfo)
        {
            _pendingOrderInfo = pendingOrderInfo;
            OnPropertyChanged("Volume");
            OnPropertyChanged("OpenPrice");
        }
    }
}
