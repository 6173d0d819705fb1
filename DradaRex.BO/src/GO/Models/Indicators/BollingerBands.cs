/*
 * Draws a moving average of closes on the price chart, with upper and lower bands set a chosen
 * number of standard deviations away. For each bar from limit on, Start writes the mean of Period
 * closes ending BandsShift bars earlier, then CalcStdDev measures spread around that mean by
 * reading it back from the middle buffer. The middle value must therefore be written before the
 * deviation is taken. Only the middle line carries the header as its name. Restart reapplies
 * colors, clears the three buffers and zeroes BarsCounted for a full recalculation.
 */
using System;
using System.Linq;

using Xamarin.Forms;

using DradaRex.GO.Models.TradeIndicators;

namespace DradaRex.GO.Models.Indicators
{
    public class BollingerBands : TradeIndicator
    {
        public static string Name = "Bollinger Bands";

        private IndicatorBuffer MovingBuffer;
        private IndicatorBuffer UpperBuffer;
        private IndicatorBuffer LowerBuffer;

        public int BandsPeriod => GetParameterValueAsInt("Bands Period");
        public int BandsShift => GetParameterValueAsInt("Bands Shift");
        public double BandsDeviations => GetParameterValueAsDouble("Bands Deviations");

        public BollingerBands()
        {
            AddParameter("Bands Period", "IND_BandsPeriod", "Int32", 20);
            AddParameter("Bands Shift", "IND_BandsShift", "Int32", 0);
            AddParameter("Bands Deviations", "IND_BandsDeviations", "Float", 2.0);
            AddParameter("Color", "IND_Color", "Color", "#20B2AA");
        }

        public override string Header => $"{Name} ({BandsPeriod},{BandsShift},{BandsDeviations:F1})";
        public override int Precision => QuotationsPrecision;
        public override bool SeparatePane => false;

        public override void Init()
        {
            CreateIndicatorBuffers(3);

            this.MovingBuffer = Buffers[0];
            MovingBuffer.Style = BufferStyle.Line;
            MovingBuffer.ColorHex = GetParameterValueAsString("Color");
            MovingBuffer.Name = Header;

            this.UpperBuffer = Buffers[1];
            UpperBuffer.Style = BufferStyle.Line;
            UpperBuffer.ColorHex = GetParameterValueAsString("Color");
            UpperBuffer.Name = "";

            this.LowerBuffer = Buffers[2];
            LowerBuffer.Style = BufferStyle.Line;
            LowerBuffer.ColorHex = GetParameterValueAsString("Color");
            LowerBuffer.Name = "";
        }

        public override void Start(double Bid, double Ask)
        {
            int counted_bars = BarsCounted;
            int bars = Bars;
            int i;
            int limit;

            double[] ClosePrices = Quotations.Select(q => (double)q.Close).ToArray();

            // The closes array is built even when this check returns early.
            if (bars <= BandsPeriod || BandsPeriod <= 0) return;

            // A full pass starts at Period + BandsShift, so the shifted window position i -
            // BandsShift is at least Period; later passes restart at counted_bars - 1, recomputing
            // the last counted bar.
            if (counted_bars > BandsPeriod + BandsShift) limit = counted_bars - 1;
            else limit = BandsPeriod + BandsShift;

            for (i = limit; i < bars; i++)
            {
                this.MovingBuffer[i] = TechnicalAnalysis.SimpleMA(i - BandsShift, BandsPeriod, ClosePrices);
                // CalcStdDev reads MovingBuffer at position + BandsShift, which is bar i, so it
                // relies on the value stored on the previous line.
                double deviation = CalcStdDev(i - BandsShift, BandsPeriod, ClosePrices);
                this.UpperBuffer[i] = this.MovingBuffer[i] + BandsDeviations * deviation;
                this.LowerBuffer[i] = this.MovingBuffer[i] - BandsDeviations * deviation;
            }
        }

        private double CalcStdDev(int position, int period, double[] prices)
        {
            // Calculate StdDev
            double Result = 0.0;
            // A position below period or beyond the closes yields 0, which collapses both bands
            // onto the middle line; with Period 20, position must be at least 20.
            if (position >= period && position < prices.Length)
            {
                for (int i = 0; i < period; i++)
                {
                    // Example: period 3, closes 1, 2, 3 and mean 2 give squares 1 + 0 + 1 = 2.
                    Result += Math.Pow(prices[position - i] - this.MovingBuffer[position + BandsShift], 2);
                }
                // The sum is divided by period rather than period - 1; continuing the example,
                // sqrt(2/3) ≈ 0.816, and with Deviations 2 each band sits about 1.63 from the
                // middle.
                Result = Math.Sqrt(Result / period);
            }
            return Result;
        }

        public override void Restart()
        {
            MovingBuffer.ColorHex = GetParameterValueAsString("Color");
            MovingBuffer.Name = Header;

            UpperBuffer.ColorHex = GetParameterValueAsString("Color");
            LowerBuffer.ColorHex = GetParameterValueAsString("Color");

            MovingBuffer.Clear();
            UpperBuffer.Clear();
            LowerBuffer.Clear();
            BarsCounted = 0;
            Start(0, 0);
        }
    }
}
