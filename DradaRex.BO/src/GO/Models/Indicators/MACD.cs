/*
 * Computes MACD as the fast exponential average of closes minus the slow one. It is drawn as a
 * histogram in a separate pane, with a signal line that is a simple average of the MACD values.
 * Start fills the histogram buffer from limit on, then copies that buffer to an array and averages
 * it for the signal. The MACD loop must therefore finish before the signal loop. Restart clears
 * both buffers and zeroes BarsCounted for a full recalculation.
 */
using System;
using System.Linq;

using Xamarin.Forms;

using DradaRex.GO.Models.TradeIndicators;

namespace DradaRex.GO.Models.Indicators
{
    public class MACD : TradeIndicator
    {
        public static string Name = "MACD";

        private IndicatorBuffer MacdBuffer;
        private IndicatorBuffer SignalBuffer;

        public int FastEMA => GetParameterValueAsInt("Fast EMA");
        public int SlowEMA => GetParameterValueAsInt("Slow EMA");
        public int SignalSMA => GetParameterValueAsInt("Signal SMA");

        public MACD()
        {
            AddParameter("Fast EMA", "IND_FastEMA", "Int32", 12);
            AddParameter("Slow EMA", "IND_SlowEMA", "Int32", 26);
            AddParameter("Signal SMA", "IND_SignalSMA", "Int32", 9);
            AddParameter("Color main", "IND_ColorMain", "Color", "#C0C0C0");
            AddParameter("Color signal", "IND_ColorSignal", "Color", "#FF0000");
        }

        public override string Header => $"{Name} ({FastEMA},{SlowEMA},{SignalSMA})";
        /// <summary>
        /// Values are shown with one more decimal than the quotations.
        /// </summary>
        public override int Precision => QuotationsPrecision + 1;
        public override bool SeparatePane => true;

        public override void Init()
        {
            CreateIndicatorBuffers(2);

            this.MacdBuffer = Buffers[0];
            MacdBuffer.Style = BufferStyle.Histogram;
            MacdBuffer.ColorHex = GetParameterValueAsString("Color main");
            MacdBuffer.Name = Header;

            this.SignalBuffer = Buffers[1];
            SignalBuffer.Style = BufferStyle.Line;
            SignalBuffer.ColorHex = GetParameterValueAsString("Color signal");
            SignalBuffer.Name = "";
        }

        public override void Start(double Bid, double Ask)
        {
            int i, limit;

            int counted_bars = BarsCounted;
            int bars = Bars;

            // Only the signal period is checked against the bar count; the EMA periods are passed
            // on unchecked.
            if (bars <= SignalSMA) return;

            double[] ClosePrices = Quotations.Select(q => (double)q.Close).ToArray();

            // Last counted bar will be recounted
            if (counted_bars > 0) limit = counted_bars - 1;
            else limit = 0;

            // Main loop
            for (i = limit; i < bars; i++)
            {
                // Each bar makes two iMAOnArray calls over the whole closes array at position i
                // with shift 0, and stores their difference.
                this.MacdBuffer[i] =
                    TechnicalAnalysis.iMAOnArray(ClosePrices, FastEMA, 0, MovingAverageMode.EMA, i) -
                    TechnicalAnalysis.iMAOnArray(ClosePrices, SlowEMA, 0, MovingAverageMode.EMA, i);
            }

            // Signal line counted in the 2-nd buffer
            double[] values = MacdBuffer.GetArray(Bars);
            // The signal reads the array copied just above, so it includes the MACD values written
            // in this same pass.
            for (i = limit; i < bars; i++)
            {
                SignalBuffer[i] = TechnicalAnalysis.iMAOnArray(values, SignalSMA, 0, MovingAverageMode.SMA, i);
            }
        }

        public override void Restart()
        {
            MacdBuffer.ColorHex = GetParameterValueAsString("Color main");
            MacdBuffer.Name = Header;

            SignalBuffer.ColorHex = GetParameterValueAsString("Color signal");

            MacdBuffer.Clear();
            SignalBuffer.Clear();
            BarsCounted = 0;
            Start(0, 0);
        }
    }
}
