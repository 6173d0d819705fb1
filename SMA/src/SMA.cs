/*
 * Plots a simple moving average of bar closes as a histogram. Init creates the buffer. Start uses
 * the platform's counted-bar figure to decide how far back to recalculate, then calls CalcSMA,
 * which keeps a running window sum instead of re-adding every close for each bar.
 */
using System.ComponentModel;
using System.Linq;
using DradaRex.TradeRobots.Api;

namespace SMA
{
    public class SMA : TradeIndicator
    {
        private int ExtCountedBars;
        private IndicatorBuffer ExtMapBuffer;

        [Description("Period")]
        public int MA_Period { get; set; }

        [Description("Shift")]
        public int MA_Shift { get; set; }

        [Description("Color")]
        public Color Color { get; set; }

        public SMA()
        {
            MA_Period = 13;
            MA_Shift = 0;
            Color = Color.FromRgb(0, 0, (byte)255);
        }

        public override void Init()
        {
            CreateIndicatorBuffers(1);
            ExtMapBuffer = Buffers[0];
            ExtMapBuffer.Style = BufferStyle.Histogram;
            ExtMapBuffer.Color = Color;
            ExtMapBuffer.Name = "SMA";
        }

        public override void Start(double Bid, double Ask)
        {
            // With this many bars or fewer, the window start raised to MA_Period would index past
            // the closes array.
            if (SelectedChart.Bars.Length <= MA_Period)
            {
                return;
            }

            ExtCountedBars = IndicatorCounted();

            if (ExtCountedBars < 0)
            {
                return;
            }

            // Stepping back one bar makes the last counted bar recalculate too.
            if (ExtCountedBars > 0)
            {
                ExtCountedBars--;
            }

            CalcSMA();
        }

        #region calculations

        private void CalcSMA()
        {
            double sum = 0;
            // This is the first bar to recalculate. It is raised to MA_Period so the window
            // i..i+MA_Period-1 always has enough bars.
            var total = SelectedChart.Bars.Length - ExtCountedBars - 1;
            var closes = SelectedChart.Bars.Select(b => b.Close).ToArray();

            if (total < MA_Period)
            {
                total = MA_Period;
            }

            // Primes the sum with MA_Period-1 closes. For example, with period 3 and total 10 it
            // adds closes[10] and closes[9], leaving total at 8.
            for (int i = 1; i < MA_Period; i++, total--)
            {
                sum += closes[total];
            }
            for (int i = total; i >= 0; i--)
            {
                // Continuing the example, i=8 averages closes[8..10], then drops closes[10] so the
                // next step covers closes[7..9].
                sum += closes[i];
                ExtMapBuffer[i] = sum / MA_Period;
                sum -= closes[i + MA_Period - 1];
            }
        }

        private void CalcLWMA()
        {
            var bars = SelectedChart.Bars.Length;
            var closes = SelectedChart.Bars.Select(b => b.Close).ToArray();

            double sum = 0, lsum = 0, tmp;

            var weight = 0;

            var pos = bars - ExtCountedBars - 1;

            if (pos < MA_Period)
            {
                pos = MA_Period;
            }

            for (int i = 1; i <= MA_Period; i++, pos--)
            {
                tmp = closes[pos];
                sum += tmp * i;
                lsum += tmp;
                weight += i;
            }
            pos++;
            int i2 = pos + MA_Period;

            while (pos >= 0)
            {
                ExtMapBuffer[pos] = sum / weight;

                if (pos == 0)
                {
                    break;
                }

                pos--;
                i2--;
                tmp = closes[pos];
                // Subtracting lsum lowers every weight by one, and the new close enters with
                // weight MA_Period.
                sum = sum - lsum + tmp * MA_Period;
                lsum -= closes[i2];
                lsum += tmp;
            }
        }
        #endregion
    }
}
