/*
 * Plots the standard deviation of a chosen price series around its moving average, in a separate
 * pane. Start picks the series through GetAppliedPrices and gets the moving average at each bar
 * from TechnicalAnalysis.iMAOnArray with the chosen method. It then writes the root mean squared
 * distance of the last Period prices from that average, shifted forward by Shift bars. Method and
 * price are stored as strings and parsed back into enums on every read.
 */
using System;
using System.Linq;
using DradaRex.Core;
using DradaRex.GO.Models.TradeIndicators;

namespace DradaRex.GO.Models.Indicators
{
	public class StdDev : TradeIndicator
	{
		IndicatorBuffer ExtStdDevBuffer;

		public static string Name = "Standard Deviation";

		#region Indicator parrameters
		public int ExtStdDevPeriod { get { return GetParameterValueAsInt("Period"); } }
		public int ExtStdDevShift { get { return GetParameterValueAsInt("Shift"); } }
		/// <summary>
		/// Enum.Parse throws if the stored string is not a member name, so parameter values must
		/// match the enum spelling.
		/// </summary>
		public MovingAverageMode ExtStdDevMAMethod { get { return (MovingAverageMode)Enum.Parse(typeof(MovingAverageMode), GetParameterValueAsString("MA Method")); } }
		public PriceMode ExtStdDevAppliedPrice { get { return (PriceMode)Enum.Parse(typeof(PriceMode), GetParameterValueAsString("Applied Price")); } }
		#endregion

		public override string Header { get { return string.Format("{0} ({1})", Name, ExtStdDevPeriod); } }

		public override int Precision { get { return QuotationsPrecision + 1; } }

		public override bool SeparatePane { get { return true; } }

		public StdDev()
		{
			AddParameter("Period", "IND_Period", "Int32", 20);
			AddParameter("Shift", "IND_Shift", "Int32", 0);
			// -- Values SMA, EMA, SMMA, LWMA --
			AddParameter("MA Method", "IND_MAMethod", "Enum", MovingAverageMode.SMA.ToString(),
				MovingAverageMode.SMA, MovingAverageMode.EMA, MovingAverageMode.SMMA, MovingAverageMode.LWMA);
			// -- Values: Close, Open, High, Low, Median, Typical, Weighted --
			AddParameter("Applied Price", "IND_AppliedPrice", "Enum", PriceMode.Close.ToString(),
				PriceMode.Close, PriceMode.Open, PriceMode.High, PriceMode.Low, PriceMode.Median, PriceMode.Typical, PriceMode.Weighted);
			AddParameter("Color", "IND_Color", "Color", "#3CB371");
		}

		public override void Init()
		{
			CreateIndicatorBuffers(1);
			ExtStdDevBuffer = Buffers[0];
			ExtStdDevBuffer.Style = BufferStyle.Line;
			ExtStdDevBuffer.ColorHex = GetParameterValueAsString("Color");
			ExtStdDevBuffer.Name = Header;
		}

		public override void Start(double Bid, double Ask)
		{
			int i;
			int Limit = Bars;
			int CountedBars = BarsCounted;

			if(Limit <= ExtStdDevPeriod)
				return;

			int start;
			double diff, sum, dMA;
			double[] array = GetAppliedPrices(ExtStdDevAppliedPrice);

			// A resumed run recomputes the last counted bar; a first run starts at Period − 1, the
			// first bar whose window reaches back to index 0.
			if(CountedBars > 0)
				start = CountedBars - 1;
			else
				start = ExtStdDevPeriod - 1;
			//--- main cycle
			for(i = start; i < Limit; i++)
			{
				//--- estimate Moving Average  
				sum = 0.0;
				dMA = TechnicalAnalysis.iMAOnArray(array, ExtStdDevPeriod, 0, ExtStdDevMAMethod, i);

				//--- calculate StdDeviation 
				for(int j = 0; j < ExtStdDevPeriod; j++)
				{
					diff = array[i - j];
					sum += (diff - dMA) * (diff - dMA);
				}

				//--- set values 
				ExtStdDevBuffer[i + ExtStdDevShift] = Math.Sqrt(sum / ExtStdDevPeriod);
			}
		}

		public override void Restart()
		{
			ExtStdDevBuffer.ColorHex = GetParameterValueAsString("Color");
			ExtStdDevBuffer.Name = Header;

			ExtStdDevBuffer.Clear();
			BarsCounted = 0;
			// Clearing the buffer and BarsCounted makes Start take the first-run path with the new
			// parameters.
			Start(0, 0);
		}

		double[] GetAppliedPrices(PriceMode mode)
		{
			switch(mode)
			{
				case PriceMode.Close:
					return Quotations.Select(b => (double)b.Close).ToArray();

				case PriceMode.Open:
					return Quotations.Select(b => (double)b.Open).ToArray();

				case PriceMode.High:
					return Quotations.Select(b => (double)b.High).ToArray();

				case PriceMode.Low:
					return Quotations.Select(b => (double)b.Low).ToArray();

				case PriceMode.Median:
					return Quotations.Select(b => (double)b.PriceMedian()).ToArray();

				case PriceMode.Typical:
					return Quotations.Select(b => (double)b.PriceTypical()).ToArray();

				case PriceMode.Weighted:
					return Quotations.Select(b => (double)b.PriceWeighted()).ToArray();

				default:
					// Any other mode yields an array of Bars zeros.
					return new double[Bars];
			}
		}
	}
}
