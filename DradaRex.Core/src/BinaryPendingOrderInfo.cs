/*
 * Holds one binary pending order as a read-only record. The constructor copies each of the seven
 * values into private fields, and each property only returns its field. Nothing in the class
 * changes an instance after construction.
 */
using System;

namespace DradaRex.Core
{
    public class BinaryPendingOrderInfo
    {
        private long _id;
        private TradeCommand _command;
        private string _symbol;
        private DateTime _openTime;
        private decimal _openPrice;
        private decimal _volume;
        /// <summary>
        /// The period length in seconds is stored exactly as given; the constructor does not check
        /// it for zero or negative values.
        /// </summary>
        private long _periodSeconds;

        public BinaryPendingOrderInfo(
            long id,
            TradeCommand command,
            string symbol,
            DateTime openTime,
            decimal openPrice,
            decimal volume,
            long periodSeconds
        )
        {
            _id = id;
            _command = command;
            _symbol = symbol;
            // The DateTime keeps whatever Kind the caller passed, since no conversion to UTC
            // happens here.
            _openTime = openTime;
            _openPrice = openPrice;
            _volume = volume;
            _periodSeconds = periodSeconds;
        }

        public long Id
        {
            get { return _id; }
        }

        public TradeCommand Command
        {
            get { return _command; }
        }

        public string Symbol
        {
            get { return _symbol; }
        }

        public DateTime OpenTime
        {
            get { return _openTime; }
        }

        public decimal OpenPrice
        {
            get { return _openPrice; }
        }

        public decimal Volume
        {
            get { return _volume; }
        }

        public long PeriodSeconds
        {
            get { return _periodSeconds; }
        }
    }
}
