/*
 * Describes one expiration choice for a binary option: its period in seconds, the profit and loss
 * percentages, and optional range settings, all fixed at construction. Description turns the
 * period into a short label each time it is read, picking the largest unit present.
 */
using System;
namespace DradaRex.Core {
    public class BinaryExpirationInfo {
        private long _periodSeconds;
        private decimal _profitPercent;
        private decimal _lossPercent;

        private bool _isRangeExpiration;

        private long _rangeOffset;
        private long _rangeMin;
        private long _rangeMax;

        private decimal _rangeMinPercent;
        private decimal _rangeMaxPercent;
        public BinaryExpirationInfo(long periodSeconds,
decimal profitPercent,
                              decimal lossPercent,
                              bool isRangeExpiration,

                              long rangeOffset,
                              long rangeMin, long rangeMax,

                              decimal rangeMinPercent,
                              decimal rangeMaxPercent
)
            {
                // Values are stored as given; rangeMin, rangeMax and their percentages are not
                // checked against each other or against isRangeExpiration.
                _periodSeconds=periodSeconds;
        _profitPercent=profitPercent;
                _lossPercent = lossPercent;

        _isRangeExpiration=isRangeExpiration;

                _rangeOffset = rangeOffset;
                _rangeMin = rangeMin;
                _rangeMax = rangeMax;
                _rangeMinPercent = rangeMinPercent;
                _rangeMaxPercent = rangeMaxPercent;
        }

                

        public long PeriodSeconds {
            get { return _periodSeconds; }
        }
        public decimal ProfitPercent {
            get { return _profitPercent; }
        }
        public decimal LossPercent {
            get { return _lossPercent; }
        }

        public bool IsRangeExpiration {
            get { return _isRangeExpiration; }
        }

        public long RangeOffset {
            get { return _rangeOffset; }
        }
        public long RangeMin {
            get { return _rangeMin; }
        }
        public long RangeMax {
            get { return _rangeMax; }
        }

        public decimal RangeMinPercent {
            get { return _rangeMinPercent; }
        }
        public decimal RangeMaxPercent {
            get { return _rangeMaxPercent; }
        }

        public string Description {
            get {
                // The branches are tried from the largest unit down and drop any smaller
                // remainder: 90000 s gives "1 d 1 h 00 min", 3900 s gives "1 h 05 min", and 150 s
                // gives "02 min".
                TimeSpan span = TimeSpan.FromSeconds(PeriodSeconds);

                if(span.Days > 0) {
                    return span.ToString(@"d' d 'h' h 'mm' min'");
                }

                if(span.Hours > 0) {
                    return span.ToString(@"h' h 'mm' min'");
                }

                // This branch requires more than one minute, so periods of 60 to 119 seconds fall
                // through to the seconds branches below.
                if(span.Minutes > 1) {
                    return span.ToString(@"mm' min'");
                }

                if(span.Seconds == 0) {
                    return "60 sec";
                }
                
                // Reached for periods under 120 seconds that are not whole minutes; for example,
                // 90 s gives "90 sec".
                return (long)span.TotalSeconds + " sec";
            }
        }
    }
}
