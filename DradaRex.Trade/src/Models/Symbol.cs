/*
 * Builds a forex price symbol from instrument info, deriving the display format, scale multiplier,
 * point and pip size from its precision, and exposes the instrument description.
 * UpdateInstrumentInfo swaps in new info for the same symbol only and recomputes those values just
 * as the constructor does.
 */
using System;
using DradaRex.Core;

namespace DradaRex.Trade.Models
{
    public class Symbol : SymbolBase
    {
        private InstrumentInfo _instrumentInfo;

        public Symbol(InstrumentInfo instrumentInfo)
        {
            _instrumentInfo = instrumentInfo;

            Symbol = instrumentInfo.Symbol;
            Precision = instrumentInfo.Precision;
            PriceFormat = "N" + instrumentInfo.Precision;
            Multiply = (decimal)Math.Pow(10, instrumentInfo.Precision);
            // Same rule as binary symbols: precision 4 gives Point and Pips 0.0001.
            Point = Pips = 1M / Multiply;

            // Odd precision makes a pip ten points, e.g. precision 3 gives Pips 0.01.
            if ((Precision % 2) != 0)
                Pips *= 10;
        }

        public InstrumentInfo InstrumentInfo { get { return _instrumentInfo; } }
        /// <summary>
        /// Read live from the current info, so it follows UpdateInstrumentInfo without a
        /// notification.
        /// </summary>
        public string Description { get { return _instrumentInfo.Description; } }

        /// <summary>
        /// Throws ArgumentException when the new info belongs to another symbol.
        /// </summary>
        public void UpdateInstrumentInfo(InstrumentInfo instrumentInfo)
        {
            if (instrumentInfo.Symbol != _instrumentInfo.Symbol)
                throw new ArgumentException("Wrong value of instrumentInfo.Symbol");
            _instrumentInfo = instrumentInfo;

            Precision = instrumentInfo.Precision;
            PriceFormat = "N" + instrumentInfo.Precision;
            Multiply = (decimal)Math.Pow(10, instrumentInfo.Precision);
            Point = Pips = 1M / Multiply;
            if ((Precision % 2) != 0)
                Pips *= 10;

            // Multiply, Point and Pips are recomputed here, but no change notifications are raised
            // for them.
            OnPropertyChanged("Precision");
            OnPropertyChanged("PriceFormat");
            OnPropertyChanged("InstrumentInfo");
        }
    }
}
