/*
 * Describes one tradable instrument: symbol, text, long-only flag, precision, tick size and value,
 * volume limits, stop level, spread difference, execution type and trade mode. Everything is fixed
 * in the constructor and read through getters. Only the three volume values are adjusted on the
 * way in, using the same defaults as BinaryInstrumentInfo.
 */
namespace DradaRex.Core {
    /// <summary>
    /// Represents financial instrument information.
    /// </summary>
    public class InstrumentInfo {
        private string _symbol;

        private string _description;
        private bool _longOnly;
        private long _precision;

        private decimal _tickSize;
        private decimal _tickValue;

        private decimal _minVolume;
        private decimal _maxVolume;
        private decimal _stepVolume;

        /// <summary>
        /// Stored as a long exactly as given; this type does not apply it to any price.
        /// </summary>
        private long _limitStopLevel;
        private long _spreadDifference;

        private ExecutionType _executionType;
        private InstrumentTradeMode _tradeMode;

        public InstrumentInfo(string symbol, string description, bool longOnly,
                              long precision,
                              decimal tickSize,
                              decimal tickValue,
                              decimal minVolume,
                              decimal maxVolume,
                              decimal stepVolume,
                              long limitStopLevel,
                              long spreadDifference,
                              ExecutionType executionType,
                              InstrumentTradeMode tradeMode) {
            _symbol = symbol;
            _description = description;

            _longOnly = longOnly;
            _precision = precision;

            // Tick size and tick value are stored without checks, so a zero tick size is kept as
            // zero.
            _tickSize = tickSize;
            _tickValue = tickValue;

            _limitStopLevel = limitStopLevel;
            _spreadDifference = spreadDifference;

            _executionType = executionType;
            _tradeMode = tradeMode;

            // All three volume inputs being zero is taken to mean no limits were supplied; they
            // are replaced by a 0.01 minimum, a 1000 maximum and a 0.01 step, so (0, 0, 0) becomes
            // (0.01, 1000, 0.01).
            if(minVolume == 0 && maxVolume == 0 && stepVolume == 0) {
                _minVolume = 0.01m;
                _maxVolume = 1000;
                _stepVolume = 0.01m;
            }
            else {
                _minVolume = minVolume;
                _maxVolume = maxVolume;
                // A negative step becomes 0.01, but a zero step with nonzero limits stays 0. The
                // minimum and maximum are not compared, so a minimum above the maximum is kept.
                _stepVolume = (stepVolume >= 0)? stepVolume : 0.01M;
            }

            // Applies after either branch, so (0, 20, 0.1) ends as (0.01, 20, 0.1).
            if(_minVolume == 0) {
                _minVolume = 0.01m;
            }
        }

        public string Symbol {
            get { return _symbol; }
        }
        public string Description {
            get { return _description; }
        }

        public bool LongOnly {
            get { return _longOnly; }
        }
        public long Precision {
            get { return _precision; }
        }

        public decimal TickSize {
            get { return _tickSize; }
        }
        public decimal TickValue {
            get { return _tickValue; }
        }

        public long LimitStopLevel {
            get { return _limitStopLevel; }
        }
        public long SpreadDifference {
            get { return _spreadDifference; }
        }

        public decimal MinVolume {
            get { return _minVolume; }
        }
        public decimal MaxVolume {
            get { return _maxVolume; }
        }
        public decimal StepVolume {
            get { return _stepVolume; }
        }

        public ExecutionType ExecutionType {
            get { return _executionType; }
        }
        public InstrumentTradeMode TradeMode {
            get { return _tradeMode; }
        }
    }
}
