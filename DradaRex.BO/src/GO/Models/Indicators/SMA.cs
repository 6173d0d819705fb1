/*
 * Draws a simple moving average of closes over the price chart, keeping a running window sum
 * instead of re-adding Period closes for each bar.
 */
using System;
using DradaRex.GO.Models.TradeIndicators;
using System.Linq;

namespace DradaRex.GO.Models.Indicators
{
	public class SMA : TradeIndicator
	{
		IndicatorBuffer ExtMapBuffer;

		public static string Name = "SMA";

		#region Indicator parrameters
		public int MA_Period { get { return GetParameterValueAsInt("Period"); } }
		#endregion

		public override string Header { get { return string.Format("{0} ({1})", Name, MA_Period); } }

		public override int Precision { get { return QuotationsPrecision; } }

		public override bool SeparatePane { get { return false; } }

		public SMA()
		{
			AddParameter("Period", "IND_Period", "Int32", 12);
			AddParameter("Color", "IND_Color", "Color", "#0094FF");
		}

		public override void Init()
		{
			CreateIndicatorBuffers(1);
			ExtMapBuffer = Buffers[0];
			ExtMapBuffer.Style = BufferStyle.Line;
			ExtMapBuffer.ColorHex = GetParameterValueAsString("Color");
			ExtMapBuffer.Name = Header;
		}

		public override void Start(double Bid, double Ask)
		{
			CalcSMA();
		}

		public override void Restart()
		{
			ExtMapBuffer.ColorHex = GetParameterValueAsString("Color");
			ExtMapBuffer.Name = Header;

			ExtMapBuffer.Clear();
			BarsCounted = 0;
			Start(0, 0);
		}

		void CalcSMA()
		{
			double sum = 0.0;
			//--- check for bars count and input parameters
			var Limit = Bars;
			var CountedBars = BarsCounted;

			if(Limit <= MA_Period || MA_Period <= 0)
				return;
			double[] close = Quotations.Select(q => (double)q.Close).ToArray();

			int begin;
			// A resumed run recomputes the last counted bar; a first run starts at the first bar
			// with a full window.
			if(CountedBars > 0)
				begin = CountedBars - 1;
			else
				begin = MA_Period - 1;
			// Preloads the Period − 1 closes before begin, so the loop only has to add the newest
			// one.
			for(int i = 1; i < MA_Period; i++)
				sum += close[begin - i];
			//--- SMA calculation
			for(int i = begin; i < Limit; i++)
			{
				sum += close[i];
				ExtMapBuffer[i] = sum / MA_Period;
				// Drops the window's oldest close: with Period 3 and closes 1, 2, 3, 4, bar 2 sums
				// 6 (average 2) and keeps 5, then bar 3 sums 9 (average 3).
				sum -= close[i - MA_Period + 1];
			}
		}
	}
}
