/*
 * Holds trading limits for one binary-option instrument and fills in volume defaults when the
 * source gives none. The constructor stores the symbol, precision, allowed commands and
 * pending-order settings as given, then normalizes the three volume values.
 */
namespace DradaRex.Core {
    public class BinaryInstrumentInfo {
        private string _symbol;
        private long _precision;

        private decimal _minVolume;
        private decimal _maxVolume;
        private decimal _stepVolume;
        /// <summary>
        /// The caller's array is stored by reference and returned by EnabledCommands as that same
        /// instance.
        /// </summary>
        private TradeCommand[] _enabledCommands;
        private bool _enabledPendingOrders;
        private long _limitStopLevel;
        public BinaryInstrumentInfo(string symbol, long precision, decimal minVolume, decimal maxVolume, decimal stepVolume, TradeCommand[] enabledCommands,
            bool enabledPendingOrders = false, long limitStopLevel = 0) {
            _symbol = symbol;
            _enabledPendingOrders = enabledPendingOrders;
            _limitStopLevel = limitStopLevel;
            _precision = precision;
            _enabledCommands = enabledCommands;

            // All three values being zero means no volume limits were supplied, so 0.01, 1000 and
            // 0.01 are used. If any one is nonzero, the given values are kept, except that a
            // negative step becomes 0.01 and a zero step stays 0.
            if(minVolume == 0 && maxVolume == 0 && stepVolume == 0) {
                _minVolume = 0.01m;
                _maxVolume = 1000;
                _stepVolume = 0.01m;
            }
            else {
                _minVolume = minVolume;
                _maxVolume = maxVolume;
                _stepVolume = (stepVolume >= 0) ? stepVolume : 0.01M;
            }

            // Runs after either branch, so a minVolume of 0 with a maxVolume of 50 ends as 0.01 to
            // 50.
            if(_minVolume == 0) {
                _minVolume = 0.01m;
            }
        }

        public string Symbol {
            get { return _symbol; }
        }
        public long Precision {
            get { return _precision; }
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

        public TradeCommand[] EnabledCommands {
            get { return _enabledCommands; }
        }

        public bool EnabledPendingOrders {
            get { return _enabledPendingOrders; }
        }

        /// <summary>
        /// Minimum distance, in points, of a pending order's price from the current price.
        /// </summary>
        public long LimitStopLevel {
            get { return _limitStopLevel; }
        }
    }
}
