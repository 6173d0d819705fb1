/*
 * Holds one open-high-low-close bar whose price fields can be changed after construction while
 * Volume and Time stay read-only, and can move its Time to a period boundary with RoundTime.
 */
using System;

namespace DradaRex.Core {
    /// <summary>
    /// One price bar. The phone chart moves the last bar's High, Low and Close with each tick.
    /// </summary>
    public class QuotationInfo {
        private decimal _open;
        private decimal _high;
        private decimal _low;
        private decimal _close;
        private long _volume;
        private DateTime _time;

        public QuotationInfo(decimal open, decimal high, decimal low, decimal close, long volume, DateTime time) {
            _open = open;
            _high = high;
            _low = low;
            _close = close;
            _volume = volume;
            _time = time;
        }

        public decimal Open { get { return _open; } set { _open = value; } }
        public decimal High { get { return _high; } set { _high = value; } }
        public decimal Low { get { return _low; } set { _low = value; } }
        public decimal Close { get { return _close; } set { _close = value; } }
        public long Volume { get { return _volume; } }
        public DateTime Time { get { return _time; } }

        /// <summary>
        /// Moves _time up to the end of its period for minute and hour periods, but down to
        /// midnight for D1, W1 and MN; other periods leave it unchanged. Each branch rebuilds the
        /// time from Date plus whole hours and minutes, so seconds and milliseconds are always
        /// dropped.
        /// </summary>
        public void RoundTime(HistoryPeriod period) {
            int minuteMod, minutes, hours;
            switch (period) {
                case HistoryPeriod.M1:
                    // For M1 only the seconds field decides rounding: 10:07:30 becomes 10:08:00,
                    // while 10:07:00.900 stays 10:07:00.
                    minutes = _time.Second == 0 ? _time.Minute : _time.Minute + 1;
                    _time = _time.Date.AddHours(_time.Hour).AddMinutes(minutes);
                    break;
                case HistoryPeriod.M5:
                    // Rounds minutes up to the next multiple of 5; seconds are ignored. Example:
                    // 10:07:30 gives mod 2, 7+3=10, so 10:10:00, and 10:58 gives 60, which
                    // AddMinutes carries to 11:00.
                    minuteMod = _time.Minute % 5;
                    minutes = _time.Minute + (minuteMod == 0 ? 0 : 5 - minuteMod);
                    _time = _time.Date.AddHours(_time.Hour).AddMinutes(minutes);
                    break;
                case HistoryPeriod.M10:
                    // Same rule with a step of 10: 10:07 becomes 10:10, 10:20 stays.
                    minuteMod = _time.Minute % 10;
                    minutes = _time.Minute + (minuteMod == 0 ? 0 : 10 - minuteMod);
                    _time = _time.Date.AddHours(_time.Hour).AddMinutes(minutes);
                    break;
                case HistoryPeriod.M15:
                    // Same rule with a step of 15: 10:07 becomes 10:15, 10:45 stays.
                    minuteMod = _time.Minute % 15;
                    minutes = _time.Minute + (minuteMod == 0 ? 0 : 15 - minuteMod);
                    _time = _time.Date.AddHours(_time.Hour).AddMinutes(minutes);
                    break;
                case HistoryPeriod.M30:
                    // Same rule with a step of 30: 10:07 becomes 10:30, 10:50 becomes 11:00.
                    minuteMod = _time.Minute % 30;
                    minutes = _time.Minute + (minuteMod == 0 ? 0 : 30 - minuteMod);
                    _time = _time.Date.AddHours(_time.Hour).AddMinutes(minutes);
                    break;
                case HistoryPeriod.H1:
                case HistoryPeriod.H2:
                case HistoryPeriod.H4:
                    // H1, H2 and H4 all round to the next whole hour, not to a 2- or 4-hour
                    // boundary. 13:20 becomes 14:00, 23:30 gives 24, which AddHours carries to
                    // midnight of the next day, and 13:00:45 stays 13:00.
                    hours = _time.Minute != 0 ? _time.Hour + 1 : _time.Hour;
                    _time = _time.Date.AddHours(hours);
                    break;
                case HistoryPeriod.D1:
                case HistoryPeriod.W1:
                case HistoryPeriod.MN:
                    // Truncates to midnight of the same day for all three periods, with no week or
                    // month alignment.
                    _time = _time.Date;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Prints time as yyyy.MM.dd HH:mm:ss followed by open, high, low and close; volume is left
        /// out.
        /// </summary>
        public override String ToString() {
            return String.Format("{0}  o:{1} h:{2} l:{3} c:{4}", _time.ToString("yyyy.MM.dd HH:mm:ss"), _open, _high, _low, _close);
        }
    }
}
