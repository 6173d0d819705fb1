/*
 * An OperationInfo carrying a money amount, with an optional trade link and comment.
 */
using System;
namespace DradaRex.Core {
    public class OperationDepositInfo : OperationInfo {
        private decimal _deposit;
        private long _tradeId;
        private string _comment;

        public OperationDepositInfo(long id, DateTime time, decimal deposit) {
            _id = id;
            _time = time;
            _deposit = deposit;
        }

        /// <summary>
        /// Chains to the three-argument constructor first, then adds the trade id and comment; the
        /// shorter constructor leaves these at 0 and null.
        /// </summary>
        public OperationDepositInfo(long id, DateTime time, long tradeId, decimal deposit, string comment)
            : this(id, time, deposit) {
            _tradeId = tradeId;
            _comment = comment;
        }

        public decimal Deposit {
            get { return _deposit; }
        }

        /// <summary>
        /// Position the operation belongs to, 0 when none.
        /// </summary>
        public long TradeId {
            get { return _tradeId; }
        }

        public string Comment {
            get { return _comment; }
        }
    }
}
