/*
 * Holds one binary-option position as a read-only snapshot: identity, direction, open and close
 * data, stake and payout, expiry terms, status, manual-close terms, freeze time, range bounds and
 * a server time offset. Every value is copied into a field by the single constructor and exposed
 * only through getters, so reflecting any change to a position means building a new instance.
 */
using System;
namespace DradaRex.Core {
    public class BinaryPositionInfo {
        private long _id;
        private TradeCommand _command;
        private string _symbol;

        private DateTime _openTime;
        private decimal _openPrice;
        private DateTime _closeTime;
        private decimal _closePrice;

        private decimal _volume;
        /// <summary>
        /// Volume and payout are independent inputs; payout is not computed here from volume or the
        /// profit and loss percentages.
        /// </summary>
        private decimal _payout;

        private DateTime _expiryTime;
        private decimal _profitPercent;
        private decimal _lossPercent;

        private BinaryPositionStatus _status;
        private BinaryPositionManualCloseMode _manualCloseMode;
        /// <summary>
        /// Stored as a plain decimal next to ManualCloseMode; this type does not relate the two
        /// values.
        /// </summary>
        private decimal _manualCloseCommissionPercent;

        /// <summary>
        /// A whole-number count taken as given; no conversion to a TimeSpan is done here.
        /// </summary>
        private long _freezeTimeSeconds;

        /// <summary>
        /// The two bounds are stored independently; nothing here ensures the minimum is at most the
        /// maximum.
        /// </summary>
        private decimal _rangePriceMin;
        private decimal _rangePriceMax;

        /// <summary>
        /// Kept only for callers: no time in this type is shifted by it, so OpenTime, CloseTime and
        /// ExpiryTime come back exactly as passed.
        /// </summary>
        private TimeSpan _serverTimeDiff;

        public BinaryPositionInfo(long id, TradeCommand command,
string symbol, DateTime openTime, decimal openPrice, DateTime closeTime, decimal closePrice,
decimal volume,
decimal payout,
DateTime expiryTime,
decimal profitPercent,
decimal lossPercent,
BinaryPositionStatus status,
BinaryPositionManualCloseMode manualCloseMode,
decimal manualCloseCommissionPercent,
                              long freezeTimeSeconds,
                              decimal rangePriceMin, 
                              decimal rangePriceMax,
                              TimeSpan serverTimeDiff)
        {
            // No checks are made: close fields, range bounds and percentages are taken as given
            // even when they are zero, and DateTime values keep whatever Kind the caller used.
            _id = id;
            _command = command;
            _symbol = symbol;
            _openTime = openTime;
            _openPrice = openPrice;
            _closeTime = closeTime;
            _closePrice = closePrice;
            _volume = volume;
            _payout = payout;
            _expiryTime = expiryTime;
            _profitPercent = profitPercent;
            _lossPercent = lossPercent;
            _status = status;
            _manualCloseMode = manualCloseMode;
            _manualCloseCommissionPercent = manualCloseCommissionPercent;

            _freezeTimeSeconds = freezeTimeSeconds;

        _rangePriceMin=rangePriceMin;
        _rangePriceMax=rangePriceMax;

            _serverTimeDiff = serverTimeDiff;
        }

                                    

        public long Id {
            get { return _id; }
        }
        public TradeCommand Command {
            get { return _command; }
        }
        public string Symbol {
            get { return _symbol; }
        }

        public DateTime OpenTime {
            get { return _openTime; }
        }
        public decimal OpenPrice {
            get { return _openPrice; }
        }
        public DateTime CloseTime {
            get { return _closeTime; }
        }
        public decimal ClosePrice {
            get { return _closePrice; }
        }

        public decimal Volume {
            get { return _volume; }
        }
        public decimal Payout {
            get { return _payout; }
        }

        public DateTime ExpiryTime {
            get { return _expiryTime; }
        }
        public decimal ProfitPercent {
            get { return _profitPercent; }
        }
        public decimal LossPercent {
            get { return _lossPercent; }
        }

        public BinaryPositionStatus Status {
            get { return _status; }
        }
        public BinaryPositionManualCloseMode ManualCloseMode {
            get { return _manualCloseMode; }
        }
        public decimal ManualCloseCommissionPercent {
            get { return _manualCloseCommissionPercent; }
        }

        public long FreezeTimeSeconds {
            get { return _freezeTimeSeconds; }
        }


        public decimal RangePriceMin {
            get { return _rangePriceMin; }
        }
        public decimal RangePriceMax {
            get { return _rangePriceMax; }
        }

        public TimeSpan ServerTimeDiff {
            get { return _serverTimeDiff; }
        }
    }
}
