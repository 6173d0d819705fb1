/*
 * Carries one price tick for a symbol, with bid and ask rounded to five decimals on construction;
 * it has no request id because it derives directly from EventArgs.
 */
using System;

namespace DradaRex.Core {
    public class TickEventArgs : EventArgs {
        private String _symbol;
        private decimal _bid;
        private decimal _ask;
        private DateTime _time;

        public TickEventArgs(String symbol, decimal bid, decimal ask, DateTime time) {
            _symbol = symbol;

            // Math.Round on decimal rounds half to even, so 1.234565 becomes 1.23456 and 1.234575
            // becomes 1.23458; values with fewer decimals pass through unchanged.
            _bid = Math.Round(bid, 5);
            _ask = Math.Round(ask, 5);

            _time = time;
        }

        public String Symbol { get { return _symbol; } }
        public decimal Bid { get { return _bid; } }
        public decimal Ask { get { return _ask; } }
        public DateTime Time { get { return _time; } }

        public override String ToString() {
            return String.Format("{0} {1}/{2} at {3}", _symbol, _bid, _ask, _time);
        }
    }
}
