using System;
using DradaRex.GO.Models.TradeIndicators;
using System.Linq;

namespace DradaRex.GO.Models.Indicators
{
	/// <summary>
	/// ZigZag: marks swing highs and lows within Depth bars, ignoring moves below Deviation points
	/// and pruning rivals within Backstep bars.
	/// </summary>
	public class ZigZag : TradeIndicator
	{
		IndicatorBuffer ZigzagBuffer;
		IndicatorBuffer HighMapBuffer;
		IndicatorBuffer LowMapBuffer;

		public static string Name = "ZigZag";

		#region Indicator parrameters
		public int ExtDepth { get { return GetParameterValueAsInt("Depth"); } }
		public int ExtDeviation { get { return GetParameterValueAsInt("Deviation"); } }
		public int ExtBackstep { get { return GetParameterValueAsInt("Backstep"); } }
		#endregion

		public override string Header { get { return string.Format("{0} ({1},{2},{3})", Name, ExtDepth, ExtDeviation, ExtBackstep); } }

		public override int Precision { get { return QuotationsPrecision; } }

		public override bool SeparatePane { get { return false; } }

		public ZigZag()
		{
			AddParameter("Depth", "IND_Depth", "Int32", 12);
			AddParameter("Deviation", "IND_Deviation", "Int32", 5);
			AddParameter("Backstep", "IND_Backstep", "Int32", 3);
			AddParameter("Color", "IND_Color", "Color", "#FF00DC");
		}

		public override void Init()
		{
			CreateIndicatorBuffers(3);
			ZigzagBuffer = Buffers[0];
			ZigzagBuffer.Style = BufferStyle.RangeLine;
			ZigzagBuffer.ColorHex = GetParameterValueAsString("Color");
			ZigzagBuffer.Name = Header;

			HighMapBuffer = Buffers[1];

			LowMapBuffer = Buffers[2];
		}

		/// <summary>
		/// Incremental runs step back over this many recent zigzag points and recount from there,
		/// since the last swings can still move.
		/// </summary>
		int level = 3; // recounting's depth
		public override void Start(double Bid, double Ask)
		{
			int start = 0;
			int whatlookfor = 0;
			int shift, back;
			int lasthighpos = 0;
			int lastlowpos = 0;
			double extremum;
			double curlow = 0.0;
			double curhigh = 0.0;
			double lasthigh = 0.0;
			double lastlow = 0.0;
			//--- last counted bar will be recounted
			var Limit = Bars;
			var CountedBars = BarsCounted;
			var extremumFunc = start + ExtDepth - 1;
			// Backstep must be smaller than Depth, and the history must hold at least one Depth
			// window.
			if(Limit < ExtDepth || ExtBackstep >= ExtDepth)
				return;
			double[] low = Quotations.Select(q => (double)q.Low).ToArray();
			double[] high = Quotations.Select(q => (double)q.High).ToArray();
			// One point is the smallest price step; Deviation is counted in points. Example:
			// precision 5 and Deviation 5 give 0.00005.
			double point = (1.0 / Math.Pow(10, QuotationsPrecision));
			//--- start counting
			if(CountedBars > 0)
			{
				int i, counterZ;
				// Scans back from the newest bar for the last three plotted points, capped at 100
				// bars.
				for(i = 0, counterZ = 0, extremumFunc = Limit - 1; counterZ < level && i < 100; i++)
				{ // look for 3 extremums from last uncounted bar
					if(!double.IsNaN(ZigzagBuffer[extremumFunc])) counterZ++;
					extremumFunc--;
				}
				// With no point found the whole history is recounted from the first full Depth
				// window.
				if(counterZ == 0)
				extremumFunc = ExtDepth - 1;
				else if(extremumFunc < ExtDepth - 1)
				{ // fewer points than that in the whole history: recount it like a first run
					ZigzagBuffer.Clear();
					extremumFunc = ExtDepth - 1;
				}
				else
				{ // search for the third extremum
					// The loop overshoots by one; this returns to the oldest found point and
					// resumes the search from its side.
					extremumFunc++;
					if(LowMapBuffer[extremumFunc] != 0)
					{
						curlow = LowMapBuffer[extremumFunc];
						whatlookfor = 1;
					}
					else
					{
						curhigh = HighMapBuffer[extremumFunc];
						whatlookfor = -1;
					}
					// Maps and plotted points after that point are cleared so they are rebuilt
					// from it.
					extremumFunc++;
					for(i = extremumFunc; i < Limit; i++)
					{
						ZigzagBuffer[i] = double.NaN; //remove zigzag extremums
						LowMapBuffer[i] = 0.0;
						HighMapBuffer[i] = 0.0;
					}
				}
			}

			//--- calculate Highs and Lows
			for(int shiftFunc = extremumFunc; shiftFunc < Limit; shiftFunc++)
			{
				//--- low
				extremum = low[TechnicalAnalysis.iLowestOnArray(low, ExtDepth, shiftFunc - ExtDepth + 1)];
				// A lowest low equal to the last one is the same swing, not a new candidate.
				if(extremum == lastlow)
					extremum = 0.0;
				else
				{
					lastlow = extremum;
					// The bar's low must lie within Deviation points of the window's lowest, else
					// the bar is no candidate.
					if((low[shiftFunc] - extremum) > ExtDeviation * point)
						extremum = 0.0;
					else
					{
						for(back = 1; back <= ExtBackstep; back++)
						{
							shift = shiftFunc - back;
							// A new lower low removes higher low candidates from the previous
							// Backstep bars.
							if((LowMapBuffer[shift] != 0) && (LowMapBuffer[shift] > extremum))
								LowMapBuffer[shift] = 0.0;
						}
					}
				}
				if(low[shiftFunc] == extremum)
					LowMapBuffer[shiftFunc] = extremum;
				else
					LowMapBuffer[shiftFunc] = 0.0;

				//--- high
				extremum = high[TechnicalAnalysis.iHighestOnArray(high, ExtDepth, shiftFunc - ExtDepth + 1)];
				if(extremum == lasthigh)
					extremum = 0.0;
				else
				{
					lasthigh = extremum;
					if((extremum - high[shiftFunc]) > ExtDeviation * point)
						extremum = 0.0;
					else
					{
						for(back = 1; back <= ExtBackstep; back++)
						{
							shift = shiftFunc - back;
							if((HighMapBuffer[shift] != 0) && (HighMapBuffer[shift] < extremum))
								HighMapBuffer[shift] = 0.0;
						}
					}
				}
				if(high[shiftFunc] == extremum)
					HighMapBuffer[shiftFunc] = extremum;
				else
					HighMapBuffer[shiftFunc] = 0.0;
			}

			// final cutting 
			if(whatlookfor == 0)
			{
				lastlow = 0.0;
				lasthigh = 0.0;
			}
			else
			{
				lastlow = curlow;
				lasthigh = curhigh;
			}
			for(int shiftFunc = extremumFunc; shiftFunc < Limit; shiftFunc++)
			{
				switch(whatlookfor)
				{
					case 0: // look for peak or lawn 
						// With no swing yet, the first marked high or low starts the line; a low
						// on the same bar overrides the high.
						if(lastlow == 0.0 && lasthigh == 0.0)
						{
							if(HighMapBuffer[shiftFunc] != 0)
							{
								lasthigh = high[shiftFunc];
								lasthighpos = shiftFunc;
								whatlookfor = -1;
								ZigzagBuffer[shiftFunc] = lasthigh;
							}
							if(LowMapBuffer[shiftFunc] != 0.0)
							{
								lastlow = low[shiftFunc];
								lastlowpos = shiftFunc;
								whatlookfor = 1;
								ZigzagBuffer[shiftFunc] = lastlow;
							}
						}
						break;
					case 1: // look for peak
						// A lower low before any high moves the last point to this bar rather than
						// adding a point.
						if(LowMapBuffer[shiftFunc] != 0.0 && LowMapBuffer[shiftFunc] < lastlow && HighMapBuffer[shiftFunc] == 0.0)
						{
							ZigzagBuffer[lastlowpos] = double.NaN;
							lastlowpos = shiftFunc;
							lastlow = LowMapBuffer[shiftFunc];
							ZigzagBuffer[shiftFunc] = lastlow;
						}
						// A high alone on the bar completes the low and turns the search to highs.
						if(HighMapBuffer[shiftFunc] != 0.0 && LowMapBuffer[shiftFunc] == 0.0)
						{
							lasthigh = HighMapBuffer[shiftFunc];
							lasthighpos = shiftFunc;
							ZigzagBuffer[shiftFunc] = lasthigh;
							whatlookfor = -1;
						}
						break;
					case -1: // look for lawn
						if(HighMapBuffer[shiftFunc] != 0.0 && HighMapBuffer[shiftFunc] > lasthigh && LowMapBuffer[shiftFunc] == 0.0)
						{
							ZigzagBuffer[lasthighpos] = double.NaN;
							lasthighpos = shiftFunc;
							lasthigh = HighMapBuffer[shiftFunc];
							ZigzagBuffer[shiftFunc] = lasthigh;
						}
						if(LowMapBuffer[shiftFunc] != 0.0 && HighMapBuffer[shiftFunc] == 0.0)
						{
							lastlow = LowMapBuffer[shiftFunc];
							lastlowpos = shiftFunc;
							ZigzagBuffer[shiftFunc] = lastlow;
							whatlookfor = 1;
						}
						break;
				}
			}
		}

		public override void Restart()
		{
			ZigzagBuffer.ColorHex = GetParameterValueAsString("Color");
			ZigzagBuffer.Name = Header;

			ZigzagBuffer.Clear();
			HighMapBuffer.Clear();
			LowMapBuffer.Clear();

			BarsCounted = 0;
			Start(0, 0);
		}
	}
}
