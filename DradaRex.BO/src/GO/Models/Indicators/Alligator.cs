/*
 * Draws three smoothed moving averages (SMMA mode) of the median price on the price pane. Each
 * line has its own period, shift and color, taken from parameters registered in the constructor.
 * Start recomputes each line from the last counted bar to the newest one. Restart reapplies colors
 * and names, clears the lines and recomputes all bars. Init must therefore run first to create the
 * three buffers these methods write.
 */
using DradaRex.GO.Models.TradeIndicators;
using System;
using System.Linq;

namespace DradaRex.GO.Models.Indicators
{
    public class Alligator : TradeIndicator
    {
        private IndicatorBuffer ExtBlueBuffer;
        private IndicatorBuffer ExtRedBuffer;
        private IndicatorBuffer ExtLimeBuffer;

        public static string Name = "Alligator";


        /// <summary>
        /// These properties read the parameter list on every access. Values changed through
        /// SetParameters therefore apply at the next Start or Restart without any cached copy.
        /// </summary>
        public int JawsPeriod => GetParameterValueAsInt("Jaws period");
        public int JawsShift => GetParameterValueAsInt("Jaws shift");
        public int TeethPeriod => GetParameterValueAsInt("Teeth period");
        public int TeethShift => GetParameterValueAsInt("Teeth shift");
        public int LipsPeriod => GetParameterValueAsInt("Lips period");
        public int LipsShift => GetParameterValueAsInt("Lips shift");


        /// <summary>
        /// Defaults are registered once; AddParameter ignores a name that is already present.
        /// </summary>
        public Alligator()
        {
            AddParameter("Jaws period", "IND_JawsPeriod", "Int32", 13);
            AddParameter("Jaws shift", "IND_JawsShift", "Int32", 8);
            AddParameter("Teeth period", "IND_TeethPeriod", "Int32", 8);
            AddParameter("Teeth shift", "IND_TeethShift", "Int32", 5);
            AddParameter("Lips period", "IND_LipsPeriod", "Int32", 5);
            AddParameter("Lips shift", "IND_LipsShift", "Int32", 3);
            AddParameter("Jaws color", "IND_JawsColor", "Color", "#0094FF");
            AddParameter("Teeth color", "IND_TeethColor", "Color", "#FF0000");
            AddParameter("Lips color", "IND_LipsColor", "Color", "#32CD32");
        }


        public override string Header
        {
            // The header lists only the three periods, while each buffer name in Init also
            // includes that line's shift.
            get { return string.Format("{0} ({1},{2},{3})", Name, JawsPeriod, TeethPeriod, LipsPeriod); }
        }
        public override int Precision => QuotationsPrecision;
        /// <summary>
        /// False keeps the lines on the price pane: AddIndicator leaves their pane order at 0.
        /// </summary>
        public override bool SeparatePane => false;


        public override void Init()
        {
            CreateIndicatorBuffers(3);

            ExtBlueBuffer = Buffers[0];
            ExtBlueBuffer.Style = BufferStyle.Line;
            ExtBlueBuffer.ColorHex = GetParameterValueAsString("Jaws color");
            ExtBlueBuffer.Name = string.Format("Gator Jaws ({0},{1})", JawsPeriod, JawsShift);

            ExtRedBuffer = Buffers[1];
            ExtRedBuffer.Style = BufferStyle.Line;
            ExtRedBuffer.ColorHex = GetParameterValueAsString("Teeth color");
            ExtRedBuffer.Name = string.Format("Gator Teeth ({0},{1})", TeethPeriod, TeethShift);

            ExtLimeBuffer = Buffers[2];
            ExtLimeBuffer.Style = BufferStyle.Line;
            ExtLimeBuffer.ColorHex = GetParameterValueAsString("Lips color");
            ExtLimeBuffer.Name = string.Format("Gator Lips ({0},{1})", LipsPeriod, LipsShift);
        }

        public override void Start(double Bid, double Ask)
        {
            int i, counted_bars;
            int bars = Bars;
            int barsCounted = BarsCounted;

            // The median array is rebuilt on each call because every average is taken over the
            // whole history.
            var priceMedian = Quotations.Select(q => (double)q.PriceMedian()).ToArray();

            // The last counted bar is recomputed because ticks keep updating it. BarsCounted 500
            // starts at index 499, and 0 recomputes from the first bar.
            if (barsCounted > 0)
                counted_bars = barsCounted - 1;
            else
                counted_bars = 0;

            for (i = counted_bars; i < bars; i++)
            {
                // Each line reads only the shared median array, never another line's buffer, so
                // the order of these three assignments does not matter.
                ExtBlueBuffer[i] = TechnicalAnalysis.iMAOnArray(priceMedian, JawsPeriod, JawsShift, MovingAverageMode.SMMA, i);
                ExtRedBuffer[i] = TechnicalAnalysis.iMAOnArray(priceMedian, TeethPeriod, TeethShift, MovingAverageMode.SMMA, i);
                ExtLimeBuffer[i] = TechnicalAnalysis.iMAOnArray(priceMedian, LipsPeriod, LipsShift, MovingAverageMode.SMMA, i);
            }
        }

        public override void Restart()
        {
            ExtBlueBuffer.ColorHex = GetParameterValueAsString("Jaws color");
            // Names are rebuilt along with colors because they embed the period and shift, which
            // SetParameters may have changed since Init.
            ExtBlueBuffer.Name = string.Format("Gator Jaws ({0},{1})", JawsPeriod, JawsShift);

            ExtRedBuffer.ColorHex = GetParameterValueAsString("Teeth color");
            ExtRedBuffer.Name = string.Format("Gator Teeth ({0},{1})", TeethPeriod, TeethShift);

            ExtLimeBuffer.ColorHex = GetParameterValueAsString("Lips color");
            ExtLimeBuffer.Name = string.Format("Gator Lips ({0},{1})", LipsPeriod, LipsShift);

            ExtBlueBuffer.Clear();
            ExtRedBuffer.Clear();
            ExtLimeBuffer.Clear();

            // Zeroing BarsCounted makes Start run from bar 0. The context sets BarsCounted to the
            // bar count after Restart returns.
            BarsCounted = 0;

            Start(0, 0);
        }
    }
}
