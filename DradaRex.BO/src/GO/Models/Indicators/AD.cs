/*
 * Computes a histogram from median prices. A MACD line is the 5-bar SMA minus the 34-bar SMA, and
 * a signal line is the 5-bar SMA of that MACD. Their difference is split into an up buffer and a
 * down buffer by whether it rose or fell from the previous bar. Init must run before Start or
 * Restart, since both use the buffers it assigns. Restart clears everything and recomputes all
 * bars.
 */
using DradaRex.GO.Models.TradeIndicators;
using System.Linq;

namespace DradaRex.GO.Models.Indicators
{
    public class AD : TradeIndicator
    {
        /// <summary>
        /// Holds every difference value. Init gives it style None, so the chart context creates no
        /// drawable series for it.
        /// </summary>
        private IndicatorBuffer ExtACBuffer;
        private IndicatorBuffer ExtUpBuffer;
        private IndicatorBuffer ExtDnBuffer;
        /// <summary>
        /// This buffer and the signal buffer get no style in Init. They hold the intermediate lines
        /// the difference is built from.
        /// </summary>
        private IndicatorBuffer ExtMacdBuffer;
        private IndicatorBuffer ExtSignalBuffer;

        public static string Name = "Accelerator/Decelerator";


        public AD()
        {
            AddParameter("Color Up", "IND_ColorUp", "Color", "#00FF00");
            AddParameter("Color Down", "IND_ColorDown", "Color", "#FF0000");
        }


        public override string Header
        {
            get { return string.Format("{0}", Name); }
        }
        public override int Precision => QuotationsPrecision;
        public override bool SeparatePane => true;


        public override void Init()
        {
            CreateIndicatorBuffers(5);

            ExtACBuffer = Buffers[0];
            ExtACBuffer.Style = BufferStyle.None;

            ExtUpBuffer = Buffers[1];
            ExtUpBuffer.Style = BufferStyle.Histogram;
            ExtUpBuffer.ColorHex = GetParameterValueAsString("Color Up");
            ExtUpBuffer.Name = Header;

            ExtDnBuffer = Buffers[2];
            ExtDnBuffer.Style = BufferStyle.Histogram;
            ExtDnBuffer.ColorHex = GetParameterValueAsString("Color Down");
            // Only the up histogram carries the header as its name; the down histogram is left
            // unnamed.
            ExtDnBuffer.Name = string.Empty;

            ExtMacdBuffer = Buffers[3];
            ExtSignalBuffer = Buffers[4];
        }

        public override void Start(double Bid, double Ask)
        {
            int i, counted_bars;
            double prev, current, Res;
            int bars = Bars;
            int barsCounted = BarsCounted;

            // With 38 or fewer bars Start returns without touching any buffer.
            if (bars <= 38)
                return;

            // Median prices of all bars are rebuilt on every call, because iMAOnArray takes the
            // whole array even when only the last bars are recomputed.
            var priceMedian = Quotations.Select(q => (double)q.PriceMedian()).ToArray();

            if (barsCounted > 38)
            {
                // Recomputation restarts at the last counted bar because ticks can still change
                // it. For example, BarsCounted 100 recomputes from index 99.
                counted_bars = barsCounted - 1;
                // Resumes the up/down comparison from the bar before the first one recomputed;
                // only a run over more than 38 bars has computed it.
                prev = ExtMacdBuffer[counted_bars - 1] - ExtSignalBuffer[counted_bars - 1];
            }
            else
            {
                counted_bars = 0;
                prev = 0.0;
            }

            // Macd
            for (i = counted_bars; i < bars; i++)
                ExtMacdBuffer[i] = TechnicalAnalysis.iMAOnArray(priceMedian, 5, 0, MovingAverageMode.SMA, i)
                    - TechnicalAnalysis.iMAOnArray(priceMedian, 34, 0, MovingAverageMode.SMA, i);

            // Signal
            {
                // The array is taken after the MACD loop, so the signal averages include the MACD
                // values just written for the recomputed bars.
                double[] macdBuffer = ExtMacdBuffer.GetArray(Bars);

                for (i = counted_bars; i < bars; i++)
                    ExtSignalBuffer[i] = TechnicalAnalysis.iMAOnArray(macdBuffer, 5, 0, MovingAverageMode.SMA, i);
            }

            // Dispatch values between 2 buffers
            bool bUp = true;
            // bUp starts true on each call and changes only when Res is strictly above or below
            // prev, so an equal value keeps the last direction. For example, with prev 0.2, Res
            // 0.3 goes up, a following 0.3 stays up, and 0.1 goes down.
            for (i = counted_bars; i < bars; i++)
            {
                Res = ExtMacdBuffer[i] - ExtSignalBuffer[i];
                if (Res > prev)
                    bUp = true;
                if (Res < prev)
                    bUp = false;
                if (bUp)
                {
                    // NaN in the opposite buffer leaves one histogram value per bar. It also
                    // overwrites a value left there by an earlier computation of the same bar.
                    ExtUpBuffer[i] = Res;
                    ExtDnBuffer[i] = double.NaN;
                }
                else
                {
                    ExtDnBuffer[i] = Res;
                    ExtUpBuffer[i] = double.NaN;
                }

                ExtACBuffer[i] = Res;
                // Each bar's difference becomes the reference for the next bar's up/down test.
                prev = ExtMacdBuffer[i] - ExtSignalBuffer[i];
            }
        }

        public override void Restart()
        {
            // Colors are reread here because Init runs only once, while SetParameters can change
            // them later.
            ExtUpBuffer.ColorHex = GetParameterValueAsString("Color Up");
            ExtDnBuffer.ColorHex = GetParameterValueAsString("Color Down");

            ExtACBuffer.Clear();
            ExtUpBuffer.Clear();
            ExtDnBuffer.Clear();
            ExtMacdBuffer.Clear();
            ExtSignalBuffer.Clear();

            // With BarsCounted at 0, Start takes the branch with counted_bars 0 and prev 0.0 and
            // recomputes every bar.
            BarsCounted = 0;

            Start(0, 0);
        }
    }
}
