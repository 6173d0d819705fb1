/*
 * Computes an exponential moving average of closing prices on the price chart. Start delegates to
 * CalcEMA. On a full pass, CalcEMA seeds the first value with the first close and then blends each
 * later close with the previous average. An incremental run continues from the last counted bar,
 * using the previous value already stored in the buffer.
 */
using System;
using System.Linq;

using Xamarin.Forms;

using DradaRex.GO.Models.TradeIndicators;

namespace DradaRex.GO.Models.Indicators
{
    public class EMA : TradeIndicator
    {
        public static string Name = "EMA";

        private IndicatorBuffer ExtMapBuffer;

        public int MA_Period => GetParameterValueAsInt("Period");

        public EMA()
        {
            AddParameter("Period", "IND_Period", "Int32", 12);
            AddParameter("Color", "IND_Color", "Color", "#FFB200");
        }

        public override string Header => $"{Name} ({MA_Period})";
        public override int Precision => QuotationsPrecision;
        public override bool SeparatePane => false;

        public override void Init()
        {
            CreateIndicatorBuffers(1);
            // Indicator line
            this.ExtMapBuffer = Buffers[0];
            ExtMapBuffer.Style = BufferStyle.Line;
            ExtMapBuffer.ColorHex = GetParameterValueAsString("Color");
            ExtMapBuffer.Name = Header;
        }

        public override void Start(double Bid, double Ask)
        {
            CalcEMA();
        }

        public override void Restart()
        {
            ExtMapBuffer.ColorHex = GetParameterValueAsString("Color");
            ExtMapBuffer.Name = Header;

            ExtMapBuffer.Clear();
            // With BarsCounted at 0, CalcEMA reseeds from bar 0.
            BarsCounted = 0;
            Start(0, 0);
        }

        private void CalcEMA()
        {
            int i, limit;
            int counted_bars = BarsCounted;
            int bars = Bars;
            // Example: Period 12 gives 2/13 ≈ 0.154, so each close weighs about 15% and the
            // previous average about 85%.
            double pr = 2.0 / (MA_Period + 1);

            // The period must be above 1 and below the bar count.
            if (bars <= MA_Period || MA_Period <= 1) return;

            double[] ClosePrices = Quotations.Select(q => (double)q.Close).ToArray();

            // Resuming at counted_bars - 1 reads ExtMapBuffer[counted_bars - 2] from the earlier
            // run; otherwise the average is rebuilt from bar 1.
            if (counted_bars > MA_Period) limit = counted_bars - 1;
            else
            {
                limit = 1;
                // Bar 0 has no earlier average, so its value is its own close.
                this.ExtMapBuffer[limit - 1] = ClosePrices[limit - 1];
            }

            // Main loop
            for (i = limit; i < bars; i++)
            {
                this.ExtMapBuffer[i] = ClosePrices[i] * pr + this.ExtMapBuffer[i - 1] * (1 - pr);
            }
        }
    }
}
