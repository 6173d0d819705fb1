/*
 * Builds a price symbol from binary instrument info by deriving the display format, scale
 * multiplier, point and pip size from its precision. UpdateInstrumentInfo accepts new info for the
 * same symbol only and recomputes those values the same way the constructor does.
 */
using System;
using DradaRex.Core;

namespace DradaRex.Trade.Models
{
    public class BinarySymbol : SymbolBase
    {
        private BinaryInstrumentInfo _instrumentInfo;

        public BinarySymbol(BinaryInstrumentInfo instrumentInfo)
        {
            _instrumentInfo = instrumentInfo;

            Symbol = instrumentInfo.Symbol;
            Precision = instrumentInfo.Precision;
            PriceFormat = "N" + instrumentInfo.Precision;
            Multiply = (decimal)Math.Pow(10, instrumentInfo.Precision);
            // Point is one price unit at this precision, e.g. precision 5 gives 0.00001.
            Point = Pips = 1M / Multiply;

            // For odd precision (3 or 5 digits) a pip is ten points, e.g. precision 5 gives Pips
            // 0.0001.
            if ((Precision % 2) != 0)
                Pips *= 10;
        }

        public BinaryInstrumentInfo InstrumentInfo { get { return _instrumentInfo; } }
        /// <summary>
        /// Binary prices are shown as the bid.
        /// </summary>
        public decimal Price { get { return Bid; } }

        /// <summary>
        /// Throws ArgumentException if the new info names another symbol, so a symbol object never
        /// switches instruments.
        /// </summary>
        public void UpdateInstrumentInfo(BinaryInstrumentInfo instrumentInfo)
        {
            if (instrumentInfo.Symbol != Symbol)
                throw new ArgumentException("Wrong value of instrumentInfo.Symbol");
            _instrumentInfo = instrumentInfo;

            Precision = instrumentInfo.Precision;
            PriceFormat = "N" + instrumentInfo.Precision;
            Multiply = (decimal)Math.Pow(10, instrumentInfo.Precision);
            Point = Pips = 1M / Multiply;
            if ((Precision % 2) != 0)
                Pips *= 10;

            // Multiply, Point and Pips change here without change notifications.
            OnPropertyChanged("Precision");
            OnPropertyChanged("PriceFormat");
            OnPropertyChanged("InstrumentInfo");
        }
    }
}
