/*
 * Computes a stochastic oscillator for the selected chart and draws it in a separate window as a
 * %K main line and a dashed signal line. Init sets up four buffers and the bar counts each line
 * needs. Start ignores bid and ask and reads the bar lows, highs and closes. It fills the
 * lowest-low and highest-high buffers, then builds %K from them, then smooths %K into the signal
 * line, so the passes must run in that order.
 */
using System.ComponentModel;
using System.Linq;

using DradaRex.TradeRobots.Api;

namespace Stochastic
{
    [TradeRobot("Stochastic")]
    [IndicatorSeparateWindow]
    public class Stochastic : TradeIndicator
    {
        public Stochastic()
        {
            KPeriod = 5;
            DPeriod = 3;
            Slowing = 3;
            Color1 = Color.FromRgb(32, 178, 170);
            Color2 = Color.FromRgb(255, 0, 0);
        }

        [Description("K Period")]
        public int KPeriod { get; set; }

        [Description("D Period")]
        public int DPeriod { get; set; }

        [Description("Slowing")]
        public int Slowing { get; set; }

        [Description("Color main")]
        public Color Color1 { get; set; }

        [Description("Color signal")]
        public Color Color2 { get; set; }

        private IndicatorBuffer MainBuffer;
        private IndicatorBuffer SignalBuffer;
        /// <summary>
        /// Unstyled helper buffers holding the lowest low and highest high of the KPeriod window at
        /// each index; only %K reads them.
        /// </summary>
        private IndicatorBuffer HighesBuffer;
        private IndicatorBuffer LowesBuffer;

        public override void Init()
        {
            CreateIndicatorBuffers(4);

            MainBuffer = Buffers[0];
            MainBuffer.Style = BufferStyle.Line;
            MainBuffer.Color = Color1;
            MainBuffer.Name = "Sto(" + KPeriod + "," + DPeriod + "," + Slowing + ")";

            SignalBuffer = Buffers[1];
            SignalBuffer.Style = BufferStyle.Dash;
            SignalBuffer.Color = Color2;
            SignalBuffer.Name = "Signal";

            HighesBuffer = Buffers[2];
            LowesBuffer = Buffers[3];

            // Bars needed before %K and then the signal have values: with the defaults, 5 + 3 = 8
            // and 8 + 3 = 11.
            draw_begin1 = KPeriod + Slowing;
            draw_begin2 = draw_begin1 + DPeriod;
        }

        private int draw_begin1;
        private int draw_begin2;

        public override void Start(double Bid, double Ask)
        {
            int limit = IndicatorCounted(), i, k;
            double price;

            int rates_total = SelectedChart.Bars.Length;
            double[] lo = SelectedChart.Bars.Select(b => b.Low).ToArray();
            double[] hi = SelectedChart.Bars.Select(b => b.High).ToArray();
            double[] cl = SelectedChart.Bars.Select(b => b.Close).ToArray();

            // With the defaults, nothing is computed until the chart has more than 11 bars.
            if (rates_total <= draw_begin2)
                return;

            //---- calculate lowest low values
            i = rates_total - KPeriod;
            // The first pass starts at the highest index whose window fits; once more than KPeriod
            // bars are counted, only indexes from rates_total - limit - 1 down to 0 are redone.
            if (limit > KPeriod)
                i = rates_total - limit - 1;
            while (i >= 0)
            {
                double lowestLow = 1000000;
                // The window covers indexes i through i + KPeriod - 1; with KPeriod 5 and i = 2,
                // lows 6 down to 2 are scanned.
                for (k = i + KPeriod - 1; k >= i; k--)
                {
                    price = lo[k];
                    if (lowestLow > price)
                        lowestLow = price;
                }
                LowesBuffer[i] = lowestLow;
                i--;
            }
            //---- calculate highest high values
            i = rates_total - KPeriod;
            if (limit > KPeriod)
                i = rates_total - limit - 1;
            while (i >= 0)
            {
                double highestHigh = -1000000;
                for (k = i + KPeriod - 1; k >= i; k--)
                {
                    price = hi[k];
                    if (highestHigh < price)
                        highestHigh = price;
                }
                HighesBuffer[i] = highestHigh;
                i--;
            }
            //---- calculate %K values
            i = rates_total - draw_begin1;
            // Starting here keeps every k inside the range the two passes above filled.
            if (limit > draw_begin1)
                i = rates_total - limit - 1;
            while (i >= 0)
            {
                double sumlow = 0.0;
                double sumhigh = 0.0;
                // Summing over Slowing bars smooths %K: sums of 6 and 8 give 6 / 8 * 100 = 75.
                for (k = i + Slowing - 1; k >= i; k--)
                {
                    sumlow += cl[k] - LowesBuffer[k];
                    sumhigh += HighesBuffer[k] - LowesBuffer[k];
                }
                // A zero range avoids dividing by zero and reports 100.
                if (sumhigh == 0)
                    MainBuffer[i] = 100;
                else
                    MainBuffer[i] = sumlow / sumhigh * 100;
                i--;
            }
            // With 100 bars and 90 counted, limit becomes 89, so n is 11 and signal indexes 0 to
            // 10 are refreshed.
            if (limit > 0)
                limit -= 1;
            int n = rates_total - limit;

            // signal line main
            double[] signalBufferArr = MainBuffer.GetArray(rates_total);
            // Each signal value is a simple average of DPeriod main values at shift i.
            for (i = 0; i < n; i++)
                SignalBuffer[i] = TechnicalAnalysis.iMAOnArray(signalBufferArr, DPeriod,  0, MovingAverageMode.Simple, i);
        }
    }
}
