/*
 * Computes the commodity channel index of the typical price in a separate pane, using hidden
 * buffers for typical prices and their simple moving average. Start first fills typical prices and
 * averages. A second loop then divides each bar's distance from its average by 0.015 times the
 * mean absolute deviation over the window. Restart clears all three buffers and zeroes
 * BarsCounted, so Start refills them from bar 0.
 */
using System;
using System.Linq;

using Xamarin.Forms;

using DradaRex.GO.Models.TradeIndicators;

namespace DradaRex.GO.Models.Indicators
{
    public class CCI : TradeIndicator
    {
        public static string Name = "CCI";

        private IndicatorBuffer CCIBuffer;
        private IndicatorBuffer PriceBuffer;
        private IndicatorBuffer MovBuffer;

        public int CCIPeriod => GetParameterValueAsInt("Period");

        public CCI()
        {
            AddParameter("Period", "IND_Period", "Int32", 14);
            AddParameter("Color", "IND_Color", "Color", "#20B2AA");
        }

        public override string Header => $"{Name} ({CCIPeriod})";
        public override int Precision => 0;
        public override bool SeparatePane => true;

        public override void Init()
        {
            CreateIndicatorBuffers(3);

            this.CCIBuffer = Buffers[0];
            CCIBuffer.Style = BufferStyle.Line;
            CCIBuffer.ColorHex = GetParameterValueAsString("Color");
            CCIBuffer.Name = Header;

            this.PriceBuffer = Buffers[1];
            this.MovBuffer = Buffers[2];
        }

        public override void Start(double Bid, double Ask)
        {
            int counted_bars = BarsCounted;
            int bars = Bars;
            int i, j, pos;

            double coeff, sum;

            // The period must be above 1 and below the bar count.
            if (bars <= this.CCIPeriod || this.CCIPeriod <= 1) return;

            // Initial zero
            if (counted_bars <= this.CCIPeriod)
            {
                // On a full pass, the first Period typical prices are filled here because the
                // averaging loop starts at index Period and its window reaches back to i - Period
                // + 1.
                for (i = 0; i < this.CCIPeriod; i++) this.PriceBuffer[i] = (Double)Quotations.ElementAt(i).PriceTypical();
            }

            pos = counted_bars - 1;
            // pos is the later of counted_bars - 1 and Period, so a resumed run recomputes the
            // last counted bar.
            if (pos < this.CCIPeriod) pos = this.CCIPeriod;

            for (i = pos; i < bars; i++)
            {
                this.PriceBuffer[i] = (Double)Quotations.ElementAt(i).PriceTypical();
                this.MovBuffer[i] = SimpleMA(i, this.CCIPeriod, this.PriceBuffer);
            }

            // Multiplying the summed absolute deviations by 0.015 / Period gives 0.015 times their
            // mean.
            coeff = 0.015 / this.CCIPeriod;
            pos = this.CCIPeriod - 1;
            // On a full pass pos is Period - 1; on later runs it is counted_bars - 2, two bars
            // back from the newest.
            if (pos < counted_bars - 1) pos = counted_bars - 2;
            for (i = pos; i < bars; i++)
            {
                sum = 0.0;
                // Example: period 3, typical prices 10, 11, 12, mean 11: deviations sum to 2,
                // times 0.005 is 0.01, so CCI = (12 - 11) / 0.01 = 100.
                for (j = i + 1 - this.CCIPeriod; j <= i; j++) sum += Math.Abs(this.PriceBuffer[j] - this.MovBuffer[i]);
                sum *= coeff;
                // When every price in the window equals the mean, the sum is 0 and CCI is set to 0
                // instead of dividing by zero.
                if (sum == 0.0) this.CCIBuffer[i] = 0.0;
                else this.CCIBuffer[i] = (this.PriceBuffer[i] - this.MovBuffer[i]) / sum;
            }
        }

        // Simple Moving Average (SMA)
        private double SimpleMA(int position, int period, IndicatorBuffer array)
        {
            // The window is position - period + 1 through position; if it would start before index
            // 0, the result stays 0.
            double result = 0.0;

            // Подсчет должен быть положительным
            if (position >= period - 1 && period > 0)
            {
                // Начальный суммарный счетчик
                for (int i = 0; i < period; i++) result += array[position - i];
                result /= period;
            }
            return (result);
        }

        public override void Restart()
        {
            CCIBuffer.ColorHex = GetParameterValueAsString("Color");
            CCIBuffer.Name = Header;

            CCIBuffer.Clear();
            PriceBuffer.Clear();
            MovBuffer.Clear();
            BarsCounted = 0;
            Start(0, 0);
        }
    }
}
