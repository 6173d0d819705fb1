/*
 * Holds the per-instrument values that pricing code shares, and for binary instruments keeps the
 * latest bid, ask and tick time. Precision and the derived Point, Pips, Multiply and PriceFormat
 * are set from BinaryInstrumentInfo at construction. UpdateInstrumentInfo recomputes them and
 * accepts only info for the same symbol. UpdatePrices raises the change notifications that chart
 * and position models listen to.
 */
using System;
using DradaRex.Core;

namespace DradaRex.Terminal.Model
{
    public class SymbolBase : ModelBase
    {
        public string Symbol { get; protected set; }

        public long Precision { get; protected set; }

        public string PriceFormat { get; protected set; }

        public decimal Point { get; protected set; }

        public decimal Pips { get; protected set; }

        public decimal Multiply { get; protected set; }
    }

    public class BinarySymbol : SymbolBase
    {
        BinaryInstrumentInfo _instrumentInfo;

        decimal _bid;

        decimal _ask;

        DateTime _time;

        /// <summary>
        /// Holds 1 after a tick where bid or ask rose, and -1 otherwise. It starts at 0, so the
        /// first changed tick always raises Direction.
        /// </summary>
        int _direction;

        public BinarySymbol(BinaryInstrumentInfo instrumentInfo)
        {
            _instrumentInfo = instrumentInfo;

            Symbol = instrumentInfo.Symbol;
            Precision = instrumentInfo.Precision;
            // With precision 5 the format is "N5", Multiply is 100000 and Point is 0.00001; since
            // 5 is odd, Pips becomes 0.0001. With precision 2, Pips stays equal to Point, 0.01.
            PriceFormat = "N" + instrumentInfo.Precision;

            Multiply = (decimal)Math.Pow(10, (double)Precision);
            Point = Pips = 1.0m / Multiply;

            if (Precision % 2 != 0)
                Pips *= 10;
        }

        public BinaryInstrumentInfo InstrumentInfo
        {
            get { return _instrumentInfo; }
        }

        public decimal Price
        {
            get { return _bid; }
        }

        public decimal Bid
        {
            get { return _bid; }
        }

        public decimal Ask
        {
            get { return _ask; }
        }

        public DateTime Time
        {
            get { return _time; }
        }

        public int Direction
        {
            get { return _direction; }
        }

        public void UpdatePrices(decimal bid, decimal ask, DateTime time)
        {
            // A repeated quote only moves the time, so Price, Bid and Ask listeners are not
            // notified.
            if (_bid == bid && _ask == ask)
            {
                _time = time;
                OnPropertyChanged("Time");
            }
            else
            {
                // Either side rising counts as up: bid going from 1.10 to 1.09 while ask goes from
                // 1.11 to 1.12 gives 1.
                int direction = _bid < bid || _ask < ask ? 1 : -1;
                _bid = bid;
                _ask = ask;
                _time = time;

                OnPropertyChanged("Price");
                OnPropertyChanged("Bid");
                OnPropertyChanged("Ask");
                OnPropertyChanged("Time");

                if (_direction != direction)
                {
                    _direction = direction;

                    OnPropertyChanged("Direction");
                    OnPropertyChanged("DirectionImage");
                }
            }
        }

        public void UpdateInstrumentInfo(BinaryInstrumentInfo instrumentInfo)
        {
            // Symbol is set only in the constructor here, so info for another instrument is
            // rejected rather than silently re-keying the model.
            if (instrumentInfo.Symbol != Symbol)
                throw new ArgumentException("Wrong value of instrumentInfo.Symbol");

            _instrumentInfo = instrumentInfo;

            Precision = instrumentInfo.Precision;
            PriceFormat = "N" + instrumentInfo.Precision;

            Multiply = (decimal)Math.Pow(10, (double)Precision);
            Point = Pips = 1.0m / Multiply;

            if (Precision % 2 != 0)
                Pips *= 10;

            OnPropertyChanged("Precision");
            OnPropertyChanged("PriceFormat");
            OnPropertyChanged("InstrumentInfo");
        }
    }
}
