/*
 * Holds one open position as an immutable snapshot: account, command, symbol, open time and price,
 * protective levels, volume, and the running profit, swap and commission.
 */
using System;

namespace DradaRex.Core {
    /// <summary>
    /// Every property is get-only and only the constructor writes the fields, so reflecting a
    /// change such as a new stop loss means building a new instance; OperationUpdateOrderInfo and
    /// OperationCloseOrderInfo keep such snapshots.
    /// </summary>
    public class PositionInfo {
        private long _id;
        private long _accountId;
        private TradeCommand _command;
        private String _symbol;
        private DateTime _openTime;
        private decimal _openPrice;
        private decimal _stopLoss;
        private decimal _takeProfit;
        private decimal _trailingStop;
        private decimal _volume;
        private decimal _profit;
        private decimal _swap;
        private decimal _commission;
        private String _comment;

        /// <summary>
        /// The parameters are purely positional and nine of them are adjacent decimals (openPrice
        /// through commission), so passing two in the wrong order compiles and silently swaps
        /// values. No argument is validated; a null symbol or comment is stored as is.
        /// </summary>
        public PositionInfo(
            long id, long accountId, TradeCommand command,
            String symbol, DateTime openTime, decimal openPrice,
            decimal stopLoss, decimal takeProfit, decimal trailingStop, decimal volume,
            decimal profit, decimal swap, decimal commission, String comment) {
            _id = id;
            _accountId = accountId;
            _command = command;
            _symbol = symbol;
            _openTime = openTime;
            _openPrice = openPrice;
            _stopLoss = stopLoss;
            _takeProfit = takeProfit;
            _trailingStop = trailingStop;
            _volume = volume;
            _profit = profit;
            _swap = swap;
            _commission = commission;
            _comment = comment;
        }

        public long Id { get { return _id; } }
        public long AccountId { get { return _accountId; } }
        public TradeCommand Command { get { return _command; } }
        public String Symbol { get { return _symbol; } }
        public DateTime OpenTime { get { return _openTime; } }
        public decimal OpenPrice { get { return _openPrice; } }
        public decimal StopLoss { get { return _stopLoss; } }
        public decimal TakeProfit { get { return _takeProfit; } }
        public decimal TrailingStop { get { return _trailingStop; } }
        public decimal Volume { get { return _volume; } }
        public decimal Profit { get { return _profit; } }
        public decimal Swap { get { return _swap; } }
        public decimal Commission { get { return _commission; } }
        public String Comment { get { return _comment; } }
    }
}
