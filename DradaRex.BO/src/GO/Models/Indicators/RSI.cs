/*
 * Computes a Relative Strength Index of closing prices in its own pane. Start seeds the average
 * gain and loss as plain means over the first Period price changes. It then smooths each later
 * change into them with Wilder's recursion, keeping both averages in two undrawn buffers so later
 * calls can continue from the previous bar.
 */
using System;
using System.Linq;
using DradaRex.GO.Models.TradeIndicators;

namespace DradaRex.GO.Models.Indicators
{
	public class RSI : TradeIndicator
	{
		IndicatorBuffer RSIBuffer;
		IndicatorBuffer PosBuffer;
		IndicatorBuffer NegBuffer;

		public static string Name = "RSI";

		#region Indicator parrameters
		public int RSIPeriod { get { return GetParameterValueAsInt("Period"); } }
		#endregion

		public override string Header { get { return string.Format("{0} ({1})", Name, RSIPeriod); } }

		public override int Precision { get { return 0; } }

		public override bool SeparatePane { get { return true; } }

		public RSI()
		{
			AddParameter("Period", "IND_Period", "Int32", 14);
			AddParameter("Color", "IND_Color", "Color", "#3399FF");
		}

		public override void Init()
		{
			CreateIndicatorBuffers(3);

			RSIBuffer = Buffers[0];
			RSIBuffer.Style = BufferStyle.Line;
			RSIBuffer.ColorHex = GetParameterValueAsString("Color");
			RSIBuffer.Name = Header;

			PosBuffer = Buffers[1];

			NegBuffer = Buffers[2];
		}

		public override void Start(double Bid, double Ask)
		{
			//--- last counted bar will be recounted
			var Limit = Bars;
			var CountedBars = BarsCounted;

			if(Limit <= RSIPeriod || RSIPeriod < 2)
				return;
			double pos = 0.0, neg = 0.0;
			double[] price = Quotations.Select(q => (double)q.Close).ToArray();
			//--- initial accumulation
			var i = CountedBars - 1;
			// On a first run i is -1, so the seed is built; it is also rebuilt whenever at most
			// Period + 1 bars were counted.
			if(i <= RSIPeriod)
			{
				pos = 0.0;
				neg = 0.0;
				for(i = 1; i <= RSIPeriod; i++)
				{
					var diff = price[i] - price[i - 1];
					if(diff > 0)
						pos += diff;
					else
						neg -= diff;
				}
				// For example, Period 14 with gains summing 7 and losses 3.5 gives averages 0.5
				// and 0.25, RS 2 and RSI 100 - 100/3 ≈ 66.67.
				PosBuffer[RSIPeriod] = pos / RSIPeriod;
				NegBuffer[RSIPeriod] = neg / RSIPeriod;
				// With no losses the ratio is undefined, so a window of only gains reads 100 and a
				// flat window reads 50.
				if(NegBuffer[RSIPeriod] != 0.0)
					RSIBuffer[RSIPeriod] = 100.0 - 100.0 / (1 + PosBuffer[RSIPeriod] / NegBuffer[RSIPeriod]);
				else if(PosBuffer[RSIPeriod] != 0.0)
					RSIBuffer[RSIPeriod] = 100.0;
				else
					RSIBuffer[RSIPeriod] = 50.0;
				i = RSIPeriod + 1;
			}
			//--- main loop
			for(; i < Limit; i++)
			{
				double diff = price[i] - price[i - 1];
				// Wilder smoothing computes the new average as (previous × (Period − 1) + this
				// change) / Period; it reads bar i − 1, so that bar must already be computed.
				PosBuffer[i] = (PosBuffer[i - 1] * (RSIPeriod - 1) + ((diff > 0.0) ? diff : 0.0)) / RSIPeriod;
				NegBuffer[i] = (NegBuffer[i - 1] * (RSIPeriod - 1) + ((diff < 0.0) ? -diff : 0.0)) / RSIPeriod;
				if(NegBuffer[i] != 0.0)
					RSIBuffer[i] = 100.0 - 100.0 / (1 + PosBuffer[i] / NegBuffer[i]);
				else if(PosBuffer[i] != 0.0)
					RSIBuffer[i] = 100.0;
				else
					RSIBuffer[i] = 50.0;
			}
		}

		public override void Restart()
		{
			RSIBuffer.ColorHex = GetParameterValueAsString("Color");
			RSIBuffer.Name = Header;

			RSIBuffer.Clear();
			PosBuffer.Clear();
			NegBuffer.Clear();

			BarsCounted = 0;
			Start(0, 0);
		}
	}
}
