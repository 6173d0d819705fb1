/*
 * Draws the stochastic oscillator, %K (main) and its %D signal line, in a separate pane. Start
 * runs three passes in order, because each reads the one before. The first stores the rolling K
 * Period lowest low and highest high in two undrawn buffers. The second builds %K smoothed over
 * Slowing bars, and the third takes %D as the simple mean of the last D Period %K values.
 */
using System;
using DradaRex.GO.Models.TradeIndicators;
using System.Linq;

namespace DradaRex.GO.Models.Indicators
{
	public class Stochastic : TradeIndicator
	{
		IndicatorBuffer MainBuffer;
		IndicatorBuffer SignalBuffer;
		IndicatorBuffer HighesBuffer;
		IndicatorBuffer LowesBuffer;

		int draw_begin1 = 0;
		int draw_begin2 = 0;

		public static string Name = "Stochastic";

		#region Indicator parrameters
		public int KPeriod { get { return GetParameterValueAsInt("K Period"); } }
		public int DPeriod { get { return GetParameterValueAsInt("D Period"); } }
		public int Slowing { get { return GetParameterValueAsInt("Slowing"); } }
		#endregion

		public override string Header { get { return string.Format("{0} ({1},{2},{3})", Name, KPeriod, DPeriod, Slowing); } }

		public override int Precision { get { return 0; } }

		public override bool SeparatePane { get { return true; } }

		public Stochastic()
		{
			AddParameter("K Period", "IND_KPeriod", "Int32", 5);
			AddParameter("D Period", "IND_DPeriod", "Int32", 3);
			AddParameter("Slowing", "IND_Slowing", "Int32", 3);
			AddParameter("Color main", "IND_ColorMain", "Color", "#20B2AA");
			AddParameter("Color signal", "IND_ColorSignal", "Color", "#FF0000");
		}

		public override void Init()
		{
			CreateIndicatorBuffers(4);
			MainBuffer = Buffers[0];
			MainBuffer.Style = BufferStyle.Line;
			MainBuffer.ColorHex = GetParameterValueAsString("Color main");
			MainBuffer.Name = Header;

			SignalBuffer = Buffers[1];
			SignalBuffer.Style = BufferStyle.DashLine;
			SignalBuffer.ColorHex = GetParameterValueAsString("Color signal");
			SignalBuffer.Name = "";

			HighesBuffer = Buffers[2];

			LowesBuffer = Buffers[3];

			draw_begin1 = KPeriod + Slowing;
			draw_begin2 = draw_begin1 + DPeriod;
		}

		public override void Start(double Bid, double Ask)
		{
			int i, j, k;

			//--- last counted bar will be recounted
			var Limit = Bars;
			// Incremental counting is used only once more than K + D + Slowing bars were counted;
			// otherwise everything is recomputed.
			var CountedBars = BarsCounted > KPeriod + DPeriod + Slowing ? BarsCounted : 0;

			if(Limit <= KPeriod + DPeriod + Slowing)
				return;
			double[] Low = Quotations.Select(q => (double)q.Low).ToArray();
			double[] High = Quotations.Select(q => (double)q.High).ToArray();
			double[] Close = Quotations.Select(q => (double)q.Close).ToArray();

			//--- counting from 0 to rates_total
			int start;
			start = KPeriod - 1;
			// When resuming, each pass restarts two bars before BarsCounted, so the last counted
			// bar and the one before it are recomputed.
			if(start + 1 < CountedBars)
				start = CountedBars - 2;
			for(i = start; i < Limit; i++)
			{
				// These seeds of ±1,000,000 are replaced by the window's first low and high for
				// prices inside that range.
				double dmin = 1000000.0;
				double dmax = -1000000.0;

				for(k = i - KPeriod + 1; k <= i; k++)
				{
					if(dmin > Low[k]) dmin = Low[k];
					if(dmax < High[k]) dmax = High[k];
				}

				LowesBuffer[i] = dmin;
				HighesBuffer[i] = dmax;
			}

			//--- %K line 
			start = KPeriod - 1 + Slowing - 1;
			if(start + 1 < CountedBars)
				start = CountedBars - 2;
			for(i = start; i < Limit; i++)
			{
				double dnum = 0.0;
				double dden = 0.0;

				// Numerator and denominator are summed separately over Slowing bars before
				// dividing; with Slowing 1, close 15, low 10 and high 20 give 50.
				for(k = i - Slowing + 1; k <= i; k++)
				{
					dnum += Close[k] - LowesBuffer[k];
					dden += HighesBuffer[k] - LowesBuffer[k];
				}
				// A window with no range, where high equals low over all Slowing bars, reads 100.
				if(dden == 0.0)
					MainBuffer[i] = 100.0;
				else
					MainBuffer[i] = dnum / dden * 100.0;
			}

			//--- %D line 
			start = DPeriod - 1;
			if(start + 1 < CountedBars)
				start = CountedBars - 2;
			for(i = start; i < Limit; i++)
			{
				double dsum = 0.0;

				for(j = 0; j < DPeriod; j++)
					dsum += MainBuffer[i - j];

				// For example, D Period 3 and %K values 40, 50, 60 give %D 50.
				SignalBuffer[i] = dsum / DPeriod;
			}
		}

		public override void Restart()
		{
			MainBuffer.ColorHex = GetParameterValueAsString("Color main");
			MainBuffer.Name = Header;
			SignalBuffer.ColorHex = GetParameterValueAsString("Color signal");

			MainBuffer.Clear();
			SignalBuffer.Clear();

			HighesBuffer.Clear();
			LowesBuffer.Clear();

			BarsCounted = 0;
			Start(0, 0);
		}
	}
}
