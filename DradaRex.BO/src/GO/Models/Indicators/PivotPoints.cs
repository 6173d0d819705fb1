/*
 * Draws daily pivot point, S1, R1, S2 and R2 levels over the price chart on intraday periods.
 * Start walks the bars in order and folds each bar's high and low into a running daily range kept
 * in fields. When the day of month changes, it turns the finished day's range and last close into
 * the five levels, which are then written to each bar of the new day. Because that state outlives
 * a call, Restart must reset it together with the buffers and BarsCounted before recomputing.
 */
using System.Linq;
using DradaRex.GO.Models.TradeIndicators;
using DradaRex.Core;

namespace DradaRex.GO.Models.Indicators
{
	public class PivotPoints : TradeIndicator
	{
		IndicatorBuffer PPBuffer;
		IndicatorBuffer S1Buffer;
		IndicatorBuffer R1Buffer;
		IndicatorBuffer S2Buffer;
		IndicatorBuffer R2Buffer;
		IndicatorBuffer S3Buffer;
		IndicatorBuffer R3Buffer;
		
		/// <summary>
		/// These sentinels ensure the first folded bar always replaces them; they are reset to the
		/// open of each new day's first bar.
		/// </summary>
		decimal LastHigh = decimal.MinValue;
		decimal LastLow = decimal.MaxValue;
		/// <summary>
		/// The levels stay NaN until the first day change, so bars of the first day on the chart
		/// get no levels.
		/// </summary>
		double P = double.NaN;
		double S1 = double.NaN;
		double R1 = double.NaN;
		double S2 = double.NaN;
		double R2 = double.NaN;

		public static string Name = "Pivot Points";

		public override string Header { get { return string.Format("{0}", Name); } }

		public override int Precision { get { return QuotationsPrecision; } }

		public override bool SeparatePane { get { return false; } }

		public PivotPoints()
		{
			AddParameter("R2 color", "IND_Color", "Color", "#6E4C42");
			AddParameter("R1 color", "IND_Color", "Color", "#AD1457");
			AddParameter("Pivot Point color", "IND_Color", "Color", "#FFD700");
			AddParameter("S1 color", "IND_Color", "Color", "#1665C1");
			AddParameter("S2 color", "IND_Color", "Color", "#00008B");
		}

		public override void Init()
		{
			CreateIndicatorBuffers(7);
			// 1
			PPBuffer = Buffers[0];
			PPBuffer.Style = BufferStyle.Line;
			PPBuffer.ColorHex = GetParameterValueAsString("Pivot Point color");
			PPBuffer.Name = "Pivot Point";
			// 2
			S1Buffer = Buffers[1];
			S1Buffer.Style = BufferStyle.DashLine;
			S1Buffer.ColorHex = GetParameterValueAsString("S1 color");
			// 3
			R1Buffer = Buffers[2];
			R1Buffer.Style = BufferStyle.DashLine;
			R1Buffer.ColorHex = GetParameterValueAsString("R1 color");
			// 4
			S2Buffer = Buffers[3];
			S2Buffer.Style = BufferStyle.Line;
			S2Buffer.ColorHex = GetParameterValueAsString("S2 color");
			// 5
			R2Buffer = Buffers[4];
			R2Buffer.Style = BufferStyle.Line;
			R2Buffer.ColorHex = GetParameterValueAsString("R2 color");
			// 6
			S3Buffer = Buffers[5];
			R3Buffer = Buffers[6];
		}

		public override void Start(double Bid, double Ask)
		{
			var limit = Bars;
			if(limit <= 2)
				return;
			// Runs only for periods strictly between M1 and W1 in HistoryPeriod order.
			if(Period <= HistoryPeriod.M1)
				return;
			if(Period >= HistoryPeriod.W1)
				return;
			// Only new bars are computed: a bar's levels need only the bars before it, and redoing
			// a day's first bar would fold the finished day into the new day's range. A fresh run
			// starts at 1 so bar 0 can serve as the previous bar.
			int start; if(BarsCounted > 2)
				start = BarsCounted; else
				start = 1;

			// r trails i by one bar: each pass folds r into the range, so a bar counts toward its
			// day once the next bar is seen.
			QuotationInfo r = Quotations.ElementAt(start - 1);
			for(int i = start; i < limit; i++)
			{
				var current = Quotations.ElementAt(i);

				if(r.High > LastHigh)
					LastHigh = r.High;

				if(r.Low < LastLow)
					LastLow = r.Low;

				// A day change between r and current closes out r's day: for example, high 1.2000,
				// low 1.1800 and close 1.1900 give P 1.1900, R1 1.2000, S1 1.1800, R2 1.2100 and
				// S2 1.1700.
				if(current.Time.Day != r.Time.Day)
				{

					P = (double)(LastHigh + LastLow + r.Close) / 3.0;

					R1 = 2.0 * P - (double)LastLow;
					S1 = 2.0 * P - (double)LastHigh;
					R2 = P + (double)(LastHigh - LastLow);
					S2 = P - (double)(LastHigh - LastLow);

					// The new day's range starts at current's open; current's own high and low
					// join it on the next pass, when it becomes r.
					LastLow = current.Open;
					LastHigh = current.Open;
				}

				PPBuffer[i] = P;
				S1Buffer[i] = S1;
				R1Buffer[i] = R1;
				S2Buffer[i] = S2;
				R2Buffer[i] = R2;

				r = current;
			}
		}

		public override void Restart()
		{
			PPBuffer.ColorHex = GetParameterValueAsString("Pivot Point color");
			S1Buffer.ColorHex = GetParameterValueAsString("S1 color");
			R1Buffer.ColorHex = GetParameterValueAsString("R1 color");
			S2Buffer.ColorHex = GetParameterValueAsString("S2 color");
			R2Buffer.ColorHex = GetParameterValueAsString("R2 color");

			PPBuffer.Clear();
			S1Buffer.Clear();
			R1Buffer.Clear();
			S2Buffer.Clear();
			R2Buffer.Clear();
			S3Buffer.Clear();
			R3Buffer.Clear();

			BarsCounted = 0;

			// Resetting the running range and levels matters here, otherwise the recount would
			// start with the last day's state.
			LastHigh = decimal.MinValue;
			LastLow = decimal.MaxValue;
			P = double.NaN;
			S1 = double.NaN;
			R1 = double.NaN;
			S2 = double.NaN;
			R2 = double.NaN;

			this.Start(0, 0);
		}
	}
}
