/*
 * Computes a rolling standard deviation of a chosen bar price and draws it as a histogram in a
 * separate window. Init must run first, since it creates the single buffer that Start writes into.
 * Each Start call rebuilds the price array through GetAppliedPrices. It then walks bar indices
 * from the highest pending one down to 0, getting each window's average from TechnicalAnalysis and
 * summing squared deviations over the window.
 */
using System;
using System.Linq;
using System.ComponentModel;
using DradaRex.TradeRobots.Api;

namespace StdDev
{
    [TradeRobot("Standard Deviation")]
    [IndicatorSeparateWindow]
    public class StdDev : TradeIndicator
    {

        private IndicatorBuffer ExtStdDevBuffer;

        [Description("Period")]
        public int ExtStdDevPeriod { get; set; }

        [Description("MA Method")]
        public MovingAverageMode ExtStdDevMAMethod { get; set; }

        [Description("Applied Price")]
        public PriceMode ExtStdDevAppliedPrice { get; set; }

        [Description("Shift")]
        public int ExtStdDevShift { get; set; }

        [Description("Color")]
        public Color Color { get; set; }

        public StdDev()
        {
            ExtStdDevPeriod = 20;
            ExtStdDevMAMethod = MovingAverageMode.Simple;
            ExtStdDevAppliedPrice = PriceMode.Close;
            ExtStdDevShift = 0;
            Color = Color.FromRgb(60, 179, 113);
        }


        public override void Init()
        {
            base.CreateIndicatorBuffers(1);
            ExtStdDevBuffer = base.Buffers[0];
            ExtStdDevBuffer.Style = BufferStyle.Histogram;
            ExtStdDevBuffer.Color = Color;
            ExtStdDevBuffer.Name = string.Format("StdDev({0})", ExtStdDevPeriod);
        }

        public override void Start(double Bid, double Ask)
        {
            double val, dTmp, dMA;
            int i, limit, counted_bars;

            int rates_total = base.SelectedChart.Bars.Length;
            // More bars than the period are required, or the first window would read past the end
            // of the price array.
            if (rates_total <= ExtStdDevPeriod) return;

            counted_bars = base.IndicatorCounted();
            // With 100 bars and period 20, limit is 79, whose window reads prices[79..98], the
            // highest start that stays in range.
            limit = rates_total - ExtStdDevPeriod - 1;
            // After the first pass only the bars not yet counted are redone: 100 bars with 99
            // counted gives limit 1, so indices 1 and 0.
            if (counted_bars > ExtStdDevPeriod) limit = rates_total - counted_bars;

            var prices = GetAppliedPrices(ExtStdDevAppliedPrice);

            while (limit >= 0)
            {
                dTmp = 0.0;
                dMA = TechnicalAnalysis.iMAOnArray(prices, ExtStdDevPeriod, 0, ExtStdDevMAMethod, limit);
                for (i = 0; i < ExtStdDevPeriod; i++)
                {
                    val = prices[limit + i];
                    dTmp += ((val - dMA) * (val - dMA));
                }
                // Divides by the period, not period minus one, and writes ExtStdDevShift slots
                // lower than the window's start index.
                ExtStdDevBuffer[limit - ExtStdDevShift] = Math.Sqrt(dTmp / ExtStdDevPeriod);
                limit--;
            }

            return;

        }

        private double[] GetAppliedPrices(PriceMode mode)
        {
            switch (mode)
            {
                case PriceMode.Close:
                    return base.SelectedChart.Bars.Select(b => b.Close).ToArray();
                case PriceMode.Open:
                    return base.SelectedChart.Bars.Select(b => b.Open).ToArray();
                case PriceMode.High:
                    return base.SelectedChart.Bars.Select(b => b.High).ToArray();
                case PriceMode.Low:
                    return base.SelectedChart.Bars.Select(b => b.Low).ToArray();
                case PriceMode.Median:
                    return base.SelectedChart.Bars.Select(b => b.PriceMedian).ToArray();
                case PriceMode.Typical:
                    return base.SelectedChart.Bars.Select(b => b.PriceTypical).ToArray();
                case PriceMode.Weighted:
                    return base.SelectedChart.Bars.Select(b => b.PriceWeighted).ToArray();
                // Unlisted modes give a zero-filled array as long as the bar list.
                default:
                    return new double[base.SelectedChart.Bars.Length];
            }
        }
    }
}
