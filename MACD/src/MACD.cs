/*
 * Computes the MACD indicator over chart close prices and shows it in a separate window. Init
 * creates two buffers, and Start fills them on each call. The first buffer holds the fast EMA
 * minus the slow EMA, drawn as a histogram. The second holds a simple moving average of those
 * values, drawn as the signal line.
 */
using System.ComponentModel;
using System.Linq;

using DradaRex.TradeRobots.Api;

namespace MACD
{
	/// <summary>
	/// MACD Indicator
	/// </summary>
	[TradeRobot("MACD")]
	[IndicatorSeparateWindow]
	public class MACD : TradeIndicator
	{
		private IndicatorBuffer MacdBuffer;
		private IndicatorBuffer SignalBuffer;

		[Description("Fast EMA")]
		public int FastEMA { get; set; }

		[Description("Slow EMA")]
		public int SlowEMA { get; set; }

		[Description("Signal SMA")]
		public int SignalSMA { get; set; }

		[Description("Color main")]
		public Color Color1 { get; set; }

		[Description("Color signal")]
		public Color Color2 { get; set; }

		public MACD()
		{
			FastEMA = 12;
			SlowEMA = 26;
			SignalSMA = 9;
			Color1 = Color.FromRgb (192, 192, 192);
			Color2 = Color.FromRgb (255, 0, 0);
		}

		public override void Init()
		{
			// Start writes through these two fields, so Init sets them before any calculation.
			CreateIndicatorBuffers (2);

			MacdBuffer = Buffers [0];
			MacdBuffer.Style = BufferStyle.Histogram;
			MacdBuffer.Color = Color1;
			// With the default periods the label reads "MACD(12,26,9)".
			MacdBuffer.Name = string.Format ("MACD({0},{1},{2})", FastEMA, SlowEMA, SignalSMA);

			SignalBuffer = Buffers [1];
			SignalBuffer.Style = BufferStyle.Line;
			SignalBuffer.Color = Color2;
			SignalBuffer.Name = "Signal";
		}

		public override void Start(double Bid, double Ask)
		{
			int counted_bars = IndicatorCounted ();
			int total_bars = SelectedChart.Bars.Length;
			double[] closes = SelectedChart.Bars.Select(b=>b.Close).ToArray();
			if (counted_bars > 0) {
				// Stepping back one bar makes the last counted bar be recomputed. For example, 100
				// bars with 100 counted gives a limit of 1, so only index 0 is refreshed.
				counted_bars--;
			}
			int limit_bars = total_bars - counted_bars;

			// macd counted in the 1-st buffer
			for (int i=0; i < limit_bars; i++) {
				MacdBuffer [i] = 
					closes.iMAOnArray(
						FastEMA, 
						0,
						MovingAverageMode.EMA,
						i)
					-
					closes.iMAOnArray(
						SlowEMA,
						0,
						MovingAverageMode.EMA,
						i);
			}
			//signal line counted in the 2-nd buffer
			var macdArray = MacdBuffer.GetArray (total_bars);
			// The signal average reads the whole MACD array, total_bars long, so it combines the
			// values just written with the values stored earlier.
			for (int i=0; i < limit_bars; i++) {
				SignalBuffer [i] =
					macdArray.iMAOnArray (
						SignalSMA,
						0,
						MovingAverageMode.SMA,
						i);
			}
		}
	}
}
