/*
 * Plots three smoothed moving averages of each bar's median price, each with its own period and
 * shift, as dotted lines. The constructor sets the default periods, shifts and colours. Init must
 * run before Start, because Start writes into the buffers that Init assigns. Each Start call
 * rebuilds the median price array and recalculates only the bars the platform has not yet counted,
 * plus one.
 */
using System.Linq;
using System.ComponentModel;
using DradaRex.TradeRobots.Api;

namespace Alligator
{
    /// <summary>
    /// Alligator indicator
    /// </summary>
    [TradeRobot("Alligator")]
    public class Alligator : TradeIndicator
    {
        /// <summary>
        /// Jaws line output; stays null until Init assigns it, as do the teeth and lips buffers.
        /// </summary>
        private IndicatorBuffer ExtBlueBuffer;
        private IndicatorBuffer ExtRedBuffer;
        private IndicatorBuffer ExtLimeBuffer;

        #region Properties

        [Description("Jaws period")]
        public int JawsPeriod { get; set; }

        [Description("Jaws shift")]
        public int JawsShift { get; set; }

        [Description("Teeth period")]
        public int TeethPeriod { get; set; }

        [Description("Teeth shift")]
        public int TeethShift { get; set; }

        [Description("Lips period")]
        public int LipsPeriod { get; set; }

        [Description("Lips shift")]
        public int LipsShift { get; set; }

        [Description("Jaws color")]
        public Color Color1 { get; set; }

        [Description("Teeth color")]
        public Color Color2 { get; set; }

        [Description("Lips color")]
        public Color Color3 { get; set; }

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public Alligator()
        {
            // The defaults give jaws the longest period and the largest shift, and lips the
            // shortest of both.
            JawsPeriod = 13;
            JawsShift = 8;
            TeethPeriod = 8;
            TeethShift = 5;
            LipsPeriod = 5;
            LipsShift = 3;
            Color1 = Color.FromRgb(0, 0, 255);     // Blue
            Color2 = Color.FromRgb(255, 0, 0);     // Red
            Color3 = Color.FromRgb(50, 205, 50);   // Lime
        }

        #region Method Init

        /// <summary>
        /// Method initialization
        /// </summary>
        public override void Init()
        {
            // Creates one buffer per line; indexes 0, 1 and 2 are bound to jaws, teeth and lips
            // below.
            CreateIndicatorBuffers(3);

			ExtBlueBuffer = Buffers[0];
            ExtBlueBuffer.Style = BufferStyle.DotsLine;
            // The colour is read from the property only when Init runs.
            ExtBlueBuffer.Color = Color1;
            ExtBlueBuffer.Name = "Gator Jaws";

            ExtRedBuffer = Buffers[1];
            ExtRedBuffer.Style = BufferStyle.DotsLine;
            ExtRedBuffer.Color = Color2;
            ExtRedBuffer.Name = "Gator Teeth";

            ExtLimeBuffer = Buffers[2];
            ExtLimeBuffer.Style = BufferStyle.DotsLine;
            ExtLimeBuffer.Color = Color3;
            ExtLimeBuffer.Name = "Gator Lips";
        }

        #endregion

        #region Method Start

        /// <summary>
        /// Method Start
        /// </summary>
        public override void Start(double Bid, double Ask)
        {
            var counted_bars = IndicatorCounted();

            // A negative count stops the call before any buffer is written.
            if (counted_bars < 0)
                return;

            // Steps back one bar so the last counted bar is recalculated. With 100 bars counted
            // out of 100, the count becomes 99 and the limit becomes 1, so only index 0 is
            // recalculated.
            if (counted_bars > 0)
                counted_bars--;

            var bars_count = SelectedChart.Bars.Length;
            // Built from every bar on each call, even when the limit is small.
            var medianPriceValues = SelectedChart.Bars.Select(b => b.PriceMedian).ToArray();
            var limit = bars_count - counted_bars;

            // Main loop
            for (var i = 0; i < limit; i++)
            {
                // Jaws line
                ExtBlueBuffer[i] = TechnicalAnalysis.iMAOnArray(medianPriceValues, JawsPeriod, JawsShift, MovingAverageMode.Smoothed, i);

                // Teeth line
                ExtRedBuffer[i] = TechnicalAnalysis.iMAOnArray(medianPriceValues, TeethPeriod, TeethShift, MovingAverageMode.Smoothed, i);

                // Lips line
                ExtLimeBuffer[i] = TechnicalAnalysis.iMAOnArray(medianPriceValues, LipsPeriod, LipsShift, MovingAverageMode.Smoothed, i);
            }
        }
        #endregion
    }
}
