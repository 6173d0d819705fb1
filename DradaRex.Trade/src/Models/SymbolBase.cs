/*
 * Holds the live quote state shared by binary and forex symbols: bid, ask, daily high and low,
 * tick time and tick direction. Subclasses set the precision-derived values, and UpdatePrices
 * takes each tick, resets high and low when the day of month changes, and raises change
 * notifications for the values shown on screen. Text properties format prices with PriceFormat.
 */
using System;

namespace DradaRex.Trade.Models
{
    public abstract class SymbolBase : ModelBase
    {
        public string Symbol { get; protected set; }
        public long Precision { get; protected set; }
        public string PriceFormat { get; protected set; }
        public decimal Bid { get; protected set; }
        public decimal Ask { get; protected set; }
        public decimal High { get; protected set; }
        public decimal Low { get; protected set; }
        public DateTime Time { get; protected set; }
        public decimal Point { get; protected set; }
        public decimal Pips { get; protected set; }
        public decimal Multiply { get; protected set; }
        public int Direction { get; protected set; } // 0 - None, 1 - Up, -1 - Down

        /// <summary>
        /// Spread in points, truncated: bid 1.10000, ask 1.10012 and Multiply 100000 give 12.
        /// </summary>
        public int Spread { get { return (int)(Math.Abs(Ask - Bid) * Multiply); } }

        public string BidText { get { return Bid.ToString(PriceFormat); } }
        public string AskText { get { return Ask.ToString(PriceFormat); } }
        public string HighText { get { return High.ToString(PriceFormat); } }
        public string LowText { get { return Low.ToString(PriceFormat); } }

        /// <summary>
        /// Prices are applied before the high and low checks, so a tick that sets a new extreme is
        /// reflected at once.
        /// </summary>
        public virtual void UpdatePrices(decimal bid, decimal ask, DateTime time)
        {
            // Only the day of month is compared; on a change high and low both restart at the new
            // bid.
            if (Time.Day != time.Day)
                SetHighLowPrices(bid, bid);

            // An unchanged quote refreshes only the time.
            if (Bid == bid && Ask == ask)
            {
                Time = time;
                OnPropertyChanged("Time");
                return;
            }

            // Up if either side rose, otherwise down: bid 1.1000 to 1.0999 with ask 1.1002 to
            // 1.1003 still gives 1.
            int direction = Bid < bid || Ask < ask ? 1 : -1;

            Bid = bid;
            Ask = ask;
            Time = time;

            // Low follows the bid and High follows the ask.
            if (Bid < Low)
            {
                Low = Bid;
                OnPropertyChanged("Low");
                OnPropertyChanged("LowText");
            }
            if (Ask > High)
            {
                High = Ask;
                OnPropertyChanged("High");
                OnPropertyChanged("HighText");
            }
            OnPropertyChanged("Bid");
            OnPropertyChanged("BidText");
            OnPropertyChanged("Ask");
            OnPropertyChanged("AskText");
            OnPropertyChanged("Time");
            OnPropertyChanged("Spread");
            // Direction is notified only when it flips.
            if (Direction != direction)
            {
                Direction = direction;
                OnPropertyChanged("Direction");
            }
        }

        /// <summary>
        /// Overwrites both extremes, ignoring whatever they were before.
        /// </summary>
        public void SetHighLowPrices(decimal high, decimal low)
        {
            High = high;
            Low = low;
            OnPropertyChanged("High");
            OnPropertyChanged("HighText");
            OnPropertyChanged("Low");
            OnPropertyChanged("LowText");
        }
    }
}
