/*
 * Draws two lines on the price chart: the highest high and the lowest low over the last Period
 * bars, each with its own color. Start copies highs and lows into arrays. For each bar from limit
 * on, it asks TechnicalAnalysis for the index of the extreme in the window ending at that bar and
 * stores the price at that index. Restart reapplies colors and the header, clears both buffers and
 * zeroes BarsCounted.
 */
using System;
using System.Linq;

using Xamarin.Forms;

using DradaRex.GO.Models.TradeIndicators;

namespace DradaRex.GO.Models.Indicators
{
    public class DonchianChannel : TradeIndicator
    {
        public static string Name = "Donchian Channel";

        private IndicatorBuffer HighBuffer;
        private IndicatorBuffer LowBuffer;

        public int Period => GetParameterValueAsInt("Period");

        public DonchianChannel()
        {
            AddParameter("Period", "IND_Period", "Int32", 20);
            AddParameter("High color", "IND_Color", "Color", "#FF0090");
            AddParameter("Low color", "IND_Color", "Color", "#FF0090");
        }

        public override string Header => $"{Name} ({Period})";
        public override int Precision => QuotationsPrecision;
        public override bool SeparatePane => false;

        public override void Init()
        {
            CreateIndicatorBuffers(2);
            // Indicator line
            this.HighBuffer = Buffers[0];
            HighBuffer.Style = BufferStyle.Line;
            HighBuffer.ColorHex = GetParameterValueAsString("High color");
            HighBuffer.Name = Header;

            this.LowBuffer = Buffers[1];
            LowBuffer.Style = BufferStyle.Line;
            // Only the high line is given the header as its name; the low line keeps whatever name
            // the buffer starts with.
            LowBuffer.ColorHex = GetParameterValueAsString("Low color");
        }

        public override void Start(double Bid, double Ask)
        {
            int limit;
            int counted_bars = BarsCounted;
            int bars = Bars;

            // A window only has to fit, so Period bars are enough here.
            if (bars < Period || Period <= 0) return;

            double[] LowPrices = Quotations.Select(q => (double)q.Low).ToArray();
            double[] HighPrices = Quotations.Select(q => (double)q.High).ToArray();

            // A full pass starts at Period - 1, the first bar with a complete window; later passes
            // restart at counted_bars - 1.
            if (counted_bars >= Period) limit = counted_bars - 1;
            else limit = Period - 1;

            for (int i = limit; i < bars; i++)
            {
                // The window start passed is i - Period + 1, so with Period 20 bar 19 uses a
                // window starting at index 0; the returned index selects the price.
                this.HighBuffer[i] = HighPrices[TechnicalAnalysis.iHighestOnArray(HighPrices, Period, i - Period + 1)];
                this.LowBuffer[i] = LowPrices[TechnicalAnalysis.iLowestOnArray(LowPrices, Period, i - Period + 1)];
            }
        }

        public override void Restart()
        {
            HighBuffer.ColorHex = GetParameterValueAsString("High color");
            HighBuffer.Name = Header;

            LowBuffer.ColorHex = GetParameterValueAsString("Low color");

            HighBuffer.Clear();
            LowBuffer.Clear();
            BarsCounted = 0;
            Start(0, 0);
        }
    }
}
