/*
 * Presents a pending order as a TradeItem row. Identity, command, volume, price levels and expiry
 * are read live from the wrapped PendingOrderInfo; the SymbolBase only supplies the price format.
 * Price ticks arrive through UpdatePrice and new server records through UpdatePendingOrderInfo,
 * and each raises PropertyChanged for the values it can change.
 */
using DradaRex.Core;
using DradaRex.Terminal.Localization;
using System;

namespace DradaRex.Terminal.Model
{
    public class PendingOrder : TradeItem
    {
        #region Fields

        private PendingOrderInfo _pendingOrderInfo;
        private SymbolBase _symbol;

        #endregion

        #region Constructors

        public PendingOrder(PendingOrderInfo pendingOrderInfo, SymbolBase symbol)
        {
            _pendingOrderInfo = pendingOrderInfo;
            _symbol = symbol;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Buy limit and buy stop orders track the ask; every other command tracks the bid. For
        /// example, with bid 1.1000 and ask 1.1002, a BuyStop gets CurrentPrice 1.1002 and a
        /// SellLimit gets 1.1000.
        /// </summary>
        public override void UpdatePrice(decimal bid, decimal ask)
        {
            if (Command == TradeCommand.BuyLimit || Command == TradeCommand.BuyStop)
                CurrentPrice = ask;
            else
                CurrentPrice = bid;

            OnPropertyChanged("CurrentPrice");
        }

        /// <summary>
        /// Replaces the whole record and notifies the fields an order change can alter. Id, Command
        /// and Symbol are not re-announced, so the new record must describe the same order for
        /// bound views to stay correct.
        /// </summary>
        public void UpdatePendingOrderInfo(PendingOrderInfo pendingOrderInfo)
        {
            _pendingOrderInfo = pendingOrderInfo;

            OnPropertyChanged("Volume");
            OnPropertyChanged("OpenPrice");
            OnPropertyChanged("StopLoss");
            OnPropertyChanged("TakeProfit");
            OnPropertyChanged("TrailingStop");
            OnPropertyChanged("Expiration");
        }

        #endregion

        #region Properties

        public override string Type { get { return Strings.GEN_PendingOrder; } }
        public override long Id { get { return _pendingOrderInfo.Id; } }
        public override TradeCommand Command { get { return _pendingOrderInfo.Command; } }
        public override string Symbol { get { return _pendingOrderInfo.Symbol; } }
        /// <summary>
        /// Without a symbol, prices use the "N5" numeric format: five decimals with group
        /// separators. For example, 1234.5 shows as "1,234.50000" in en-US.
        /// </summary>
        public override string PriceFormat { get { return _symbol == null ? "N5" : _symbol.PriceFormat; } }
        public override decimal Volume { get { return _pendingOrderInfo.Volume; } }
        public override decimal OpenPrice { get { return _pendingOrderInfo.OpenPrice; } }
        public decimal StopLoss { get { return _pendingOrderInfo.StopLoss; } }
        public decimal TakeProfit { get { return _pendingOrderInfo.TakeProfit; } }
        public decimal TrailingStop { get { return _pendingOrderInfo.TrailingStop; } }
        public DateTime? Expiration { get { return _pendingOrderInfo.Expiration; } }

        #endregion
    }
}
