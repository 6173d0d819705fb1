using System;
using DradaRex.Core;
using DradaRex.Terminal.Properties;

namespace DradaRex.Terminal.Model
{
    /// <summary>
    /// Provides the symbol of financial instrument for the terminal session.
    /// </summary>
    public class Symbol: SymbolBase
    {
        #region Fields
        InstrumentInfo _instrumentInfo;
        decimal _bid;
        decimal _ask;
        decimal _high;
        decimal _low;
        DateTime _time;
        int _direction;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <c>Symbol</c> class.
        /// </summary>
        public Symbol(InstrumentInfo instrumentInfo)
        {
            _instrumentInfo = instrumentInfo;
            Symbol = instrumentInfo.Symbol;

            Precision = instrumentInfo.Precision;
            PriceFormat = "N" + instrumentInfo.Precision;
            // Precision 5 gives Multiply 100000 and Point 0.00001; being odd, Pips becomes
            // 0.0001. Precision 4 leaves Pips at 0.0001.
            Multiply = (decimal)Math.Pow(10, Precision);
            Point = Pips = 1 / Multiply;
            if (Precision % 2 != 0)
                Pips *= 10;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the instrumentInfo.
        /// </summary>
        public InstrumentInfo InstrumentInfo
        {
            get { return _instrumentInfo; }
        }

        /// <summary>
        /// Gets the instrument description.
        /// </summary>
        public string Description
        {
            get { return _instrumentInfo.Description; }
        }

        /// <summary>
        /// Gets the current bid price.
        /// </summary>
        public decimal Bid
        {
            get { return _bid; }
        }

        /// <summary>
        /// Gets the current ask price.
        /// </summary>
        public decimal Ask
        {
            get { return _ask; }
        }

        /// <summary>
        /// Gets the highest price for a period.
        /// </summary>
        public decimal High
        {
            get { return _high; }
        }

        /// <summary>
        /// Gets the lowest price for a period.
        /// </summary>
        public decimal Low
        {
            get { return _low; }
        }

        /// <summary>
        /// Gets the time of the last prices update.
        /// </summary>
        public DateTime Time
        {
            get { return _time; }
        }

        /// <summary>
        /// Gets the spread between bid and ask prices in pips.
        /// </summary>
        public decimal Spread
        {
            get 
            {
                // With Pips 0.0001, bid 1.10000 and ask 1.10025 give 2.5.
                return 1 / Pips * (_ask - _bid);
            }
        }

        /// <summary>
        /// Gets the direction of the current price relative the previous price.
        /// </summary>
        public int Direction
        {
            get { return _direction; }
        }

        /// <summary>
        /// Returns the tick size. Return the point variable if the instrument info doesn't provide the tick size variable.
        /// </summary>
        public decimal TickSize
        {
            get 
            {
                if (_instrumentInfo.TickSize <= 0)
                    return this.Point;

                return _instrumentInfo.TickSize; 
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Updates prices for local cache.
        /// </summary>
        /// <param name="bid">The bid price.</param>
        /// <param name="ask">The ask price.</param>
        /// <param name="time">The time of the rates update at the server.</param>
        public void UpdatePrices(decimal bid, decimal ask, DateTime time)
        {
            // On a new day the range restarts from the bid alone, so High equals Low until later
            // prices widen it.
            if (_time.Day != time.Day)
                this.SetHighLowPrices(bid, bid);

            // An unchanged quote updates only Time, leaving Direction as it was.
            if (_bid == bid && _ask == ask)
            {
                // update time only
                _time = time;
                OnPropertyChanged("Time");
                return;
            }

            // Direction is up when either price rose, otherwise down, even if one side rose and
            // the other fell... only "rose" counts as up.
            int direction = _bid < bid || _ask < ask ? 1 : -1;

            _bid = bid;
            _ask = ask;
            _time = time;

            // Low follows bid and High follows ask, so the range spans both sides of the quote.
            if (_bid < _low)
            {
                _low = _bid;
                OnPropertyChanged("Low");
            }

            if (_ask > _high)
            {
                _high = _ask;
                OnPropertyChanged("High");
            }

            OnPropertyChanged("Bid");
            OnPropertyChanged("Ask");
            OnPropertyChanged("Time");
            OnPropertyChanged("Spread");

            if (_direction != direction)
            {
                _direction = direction;
                OnPropertyChanged("Direction");
                OnPropertyChanged("DirectionImage");
            }
        }
        
        /// <summary>
        /// Updates the instrument information.
        /// </summary>
        /// <param name="instrumentInfo">The instance of <c>InstrumentInfo</c> struct, which provides the new information.</param>
        public void UpdateInstrumentInfo(InstrumentInfo instrumentInfo)
        {
            // The instance stays bound to one symbol; only its parameters may change.
            if (instrumentInfo.Symbol != _instrumentInfo.Symbol)
                throw new ArgumentException("Wrong value of instrumentInfo.Symbol");

            _instrumentInfo = instrumentInfo;

            Precision = instrumentInfo.Precision;
            PriceFormat = "N" + instrumentInfo.Precision;
            Multiply = (decimal)Math.Pow(10, Precision);
            Point = Pips = 1 / Multiply;
            if (Precision % 2 != 0)
                Pips *= 10;

            OnPropertyChanged("Precision");
            OnPropertyChanged("PriceFormat");
            OnPropertyChanged("InstrumentInfo");
        }

        /// <summary>
        /// Sets the high and low prices.
        /// </summary>
        /// <param name="high">The highest price.</param>
        /// <param name="low">The lowest price.</param>
        public void SetHighLowPrices(decimal high, decimal low)
        {
            _high = high;
            _low = low;

            OnPropertyChanged("High");
            OnPropertyChanged("Low");
        }

        /// <summary>
        /// Rounds the specified price to comply with instrument price policy. 
        /// It will rounds up to the nearest tick size without considering of the horizontal stop level.
        /// </summary>
        /// <param name="price">The price to validate.</param>
        public decimal RoundPrice(decimal price)
        {
            // Steps up by Point until a multiple of TickSize, so the result is never below the
            // input; a TickSize not a multiple of Point would loop forever.
            while (!ValidatePrice(price)) 
                price += Point;

            return price;
        }

        /// <summary>
        /// Validates the specified price to comply with instrument price policy. 
        /// </summary>
        /// <param name="price">The price to validate.</param>
        public bool ValidatePrice(decimal price)
        {
            return (price % TickSize == 0);
        }
        #endregion
    }
}
