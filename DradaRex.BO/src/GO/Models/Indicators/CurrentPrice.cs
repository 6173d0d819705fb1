/*
 * Shows the latest bid or ask, chosen by the Type parameter, as a price line on the chart. It
 * keeps a single value in slot 0 of its one buffer and overwrites that value on each Start rather
 * than storing a value per bar.
 */
using System;

using Xamarin.Forms;

using DradaRex.GO.Models.TradeIndicators;

namespace DradaRex.GO.Models.Indicators
{
    public class CurrentPrice : TradeIndicator
    {
        public static string Name = "Current price";

        private int PrevBarsCounted;

        private IndicatorBuffer PriceBuffer;

        /// <summary>
        /// The parameter is stored as the enum name, defaulting to "Bid", and is parsed back into
        /// PriceType on every read.
        /// </summary>
        public PriceType PriceType => (PriceType)Enum.Parse(typeof(PriceType), GetParameterValueAsString("Type"));

        public CurrentPrice()
        {
            AddParameter("Type", "IND_PriceType", "Enum", nameof(PriceType.Bid), PriceType.Bid, PriceType.Ask);
            AddParameter("Color", "IND_Color", "Color", "#FF0000");
        }

        public override string Header => $"{Name} ({PriceType})";
        public override int Precision => QuotationsPrecision;
        public override bool SeparatePane => false;

        public override void Init()
        {
            CreateIndicatorBuffers(1);

            this.PriceBuffer = Buffers[0];
            PriceBuffer.Style = BufferStyle.PriceLine;
            PriceBuffer.ColorHex = GetParameterValueAsString("Color");
            PriceBuffer.Name = string.Empty;
        }

        public override void Start(double Bid, double Ask)
        {
            // If the bid or the ask is zero, the previous value is left in place; this is why
            // Restart passing zeros elsewhere would draw nothing.
            if (Bid == 0 || Ask == 0) return;

            this.PriceBuffer[0] = this.PriceType == PriceType.Bid ? Bid : Ask;
        }

        public override void Restart()
        {
            PriceBuffer.ColorHex = GetParameterValueAsString("Color");

            PriceBuffer.Clear();
            // No history is needed, so BarsCounted is set to Bars, and the line is redrawn from
            // the current Bid and Ask properties.
            BarsCounted = Bars;
            Start((double)Bid, (double)Ask);
        }
    }
}
