/*
 * Computes the average true range of the loaded quotations as a line in its own pane, with a
 * hidden buffer holding each bar's true range. Init must run before Start because it assigns both
 * buffers. On a full pass, Start fills true range for every bar and seeds the average at index
 * Period with a plain mean. It then rolls the average forward by adding the newest true range and
 * dropping the one Period bars back. Restart clears both buffers and zeroes BarsCounted, so the
 * next Start recomputes everything.
 */
using System;
using System.Linq;

using Xamarin.Forms;

using DradaRex.GO.Models.TradeIndicators;

namespace DradaRex.GO.Models.Indicators
{
    public class ATR : TradeIndicator
    {
        public static string Name = "ATR";

        private IndicatorBuffer ATRBuffer;
        private IndicatorBuffer TRBuffer;

        public int ATRPeriod => GetParameterValueAsInt("Period");

        public ATR()
        {
            AddParameter("Period", "IND_Period", "Int32", 14);
            AddParameter("Color", "IND_Color", "Color", "#1E90FF");
        }

        public override string Header => $"{Name} ({ATRPeriod})";
        public override int Precision => QuotationsPrecision;
        public override bool SeparatePane => true;

        public override void Init()
        {
            CreateIndicatorBuffers(2);

            this.ATRBuffer = Buffers[0];
            ATRBuffer.Style = BufferStyle.Line;
            ATRBuffer.ColorHex = GetParameterValueAsString("Color");
            ATRBuffer.Name = Header;

            this.TRBuffer = Buffers[1];
        }

        public override void Start(double Bid, double Ask)
        {
            int i, limit;
            double SumTR, SumTR1, Lastdata;
            int counted_bars = BarsCounted;
            int bars = Bars;

            // The seed reads true range indices 1..Period, so there must be more bars than the
            // period; a period of zero or less is skipped, which also avoids dividing by zero.
            if (bars <= this.ATRPeriod || this.ATRPeriod <= 0) return;

            double[] LowPrices = Quotations.Select(q => (double)q.Low).ToArray();
            double[] HighPrices = Quotations.Select(q => (double)q.High).ToArray();
            double[] ClosePrices = Quotations.Select(q => (double)q.Close).ToArray();

            // First calculation
            if (counted_bars <= this.ATRPeriod + 1)
            {
                // True range at i runs from the lower of this low and the previous close to the
                // higher of this high and the previous close; index 0 has no previous close and is
                // left unset.
                for (i = 1; i < bars; i++) this.TRBuffer[i] = Math.Max(HighPrices[i], ClosePrices[i - 1]) - Math.Min(LowPrices[i], ClosePrices[i - 1]);
                SumTR = 0;
                for (i = 1; i <= this.ATRPeriod; i++) SumTR += this.TRBuffer[i];
                SumTR /= this.ATRPeriod;
                // Example: with Period 14, the true ranges of bars 1..14 are averaged and stored
                // at index 14, the first bar that has an ATR value.
                this.ATRBuffer[this.ATRPeriod] = SumTR;
                limit = this.ATRPeriod + 1;
            }
            else limit = counted_bars - 1;

            // Main loop
            for (i = limit; i < bars; i++)
            {
                this.TRBuffer[i] = Math.Max(HighPrices[i], ClosePrices[i - 1]) - Math.Min(LowPrices[i], ClosePrices[i - 1]);
                Lastdata = this.ATRBuffer[i - 1];
                SumTR = this.TRBuffer[i];
                SumTR1 = this.TRBuffer[i - this.ATRPeriod];
                // The window drops TR[i-Period] and adds TR[i], so with Period 14, ATR[15] =
                // ATR[14] + (TR[15] - TR[1]) / 14; on later runs limit is counted_bars - 1, so the
                // last counted bar is recomputed.
                this.ATRBuffer[i] = Lastdata + (SumTR - SumTR1) / this.ATRPeriod;
            }
        }

        public override void Restart()
        {
            ATRBuffer.ColorHex = GetParameterValueAsString("Color");
            ATRBuffer.Name = Header;

            ATRBuffer.Clear();
            TRBuffer.Clear();
            // With BarsCounted at 0, Start takes the first-calculation branch.
            BarsCounted = 0;
            Start(0, 0);
        }
    }
}
