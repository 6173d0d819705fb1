/*
 * Holds one pending order as a read-only snapshot: command, symbol, volume, prices for entry, stop
 * loss, take profit and trailing stop, and an optional expiration time.
 */
using System;

namespace DradaRex.Core {
    public class PendingOrderInfo {
        private long _id;
        private TradeCommand _command;
        private String _symbol;
        private decimal _volume;
        private decimal _openPrice;
        private decimal _stopLoss;
        private decimal _takeProfit;
        private decimal _trailingStop;
        private DateTime? _expiration;

        /// <summary>
        /// Volume is the fourth parameter even though it is assigned last, so callers must pass it
        /// right after symbol; openPrice, stopLoss, takeProfit and trailingStop are adjacent
        /// decimals, so swapping two still compiles. Expiration is nullable, the same shape as
        /// RequestPendingOrder's expiration, and TradeBase.UnixTimeFromDateTime turns a null
        /// DateTime? into 0.
        /// </summary>
        public PendingOrderInfo(long id, TradeCommand command, String symbol, decimal volume, decimal openPrice, decimal stopLoss, decimal takeProfit, decimal trailingStop, DateTime? expiration) {
            _id = id;
            _command = command;
            _symbol = symbol;
            _openPrice = openPrice;
            _stopLoss = stopLoss;
            _takeProfit = takeProfit;
            _trailingStop = trailingStop;
            _expiration = expiration;
            _volume = volume;
        }

        public long Id { get { return _id; } }
        public TradeCommand Command { get { return _command; } }
        public String Symbol { get { return _symbol; } }
        public decimal Volume { get { return _volume; } }
        public decimal OpenPrice { get { return _openPrice; } }
        public decimal StopLoss { get { return _stopLoss; } }
        public decimal TakeProfit { get { return _takeProfit; } }
        public decimal TrailingStop { get { return _trailingStop; } }
        public DateTime? Expiration { get { return _expiration; } }
    }
}
