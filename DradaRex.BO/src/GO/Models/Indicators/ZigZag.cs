/*
 * Draws a zigzag line joining alternating swing highs and lows over the price chart. Start first
 * marks candidate lows and highs per bar in LowMapBuffer and HighMapBuffer, where 0 means no mark.
 * It then walks those marks, keeping one point per swing in ZigzagBuffer, where NaN means no
 * point. On later calls it keeps the history up to the third most recent zigzag point and
 * recomputes everything after it.
 */
using System;
using DradaRex.GO.Models.TradeIndicators;
using System.Linq;

namespace DradaRex.GO.Models.Indicators
{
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
			// The first bar whose Depth-bar window lies fully within the data.
			var firstBar = start + ExtDepth - 1;
			if(Limit < ExtDepth || ExtBackstep >= ExtDepth)
				return;
			double[] low = Quotations.Select(q => (double)q.Low).ToArray();
			double[] high = Quotations.Select(q => (double)q.High).ToArray();
			// One price step: 5 quote digits give 0.00001, so Deviation 5 means 0.00005.
			double point = (1.0 / Math.Pow(10, QuotationsPrecision));
			//--- start counting
			if(CountedBars > 0)
			{
				int i, counterZ;
				// Walks back from the last bar, at most 100 bars; when level points are found,
				// firstBar ends one bar before the last one found.
				for(i = 0, counterZ = 0, firstBar = Limit - 1; counterZ < level && i < 100; i++)
				{ // look for 3 extremums from last uncounted bar
					if(!double.IsNaN(ZigzagBuffer[firstBar])) counterZ++;
					firstBar--;
				}
				// No points were found in the last 100 bars, so everything is recounted from the
				// start.
				if(counterZ == 0)
				firstBar = ExtDepth - 1;
				else if(firstBar < ExtDepth - 1)
				{ // fewer points than that in the whole history: recount it like a first run
					ZigzagBuffer.Clear();
					firstBar = ExtDepth - 1;
				}
				else
				{ // search for the third extremum
					// Steps back onto the kept point and resumes from it: after a low a high is
					// sought next (1), and after a high a low is sought next (-1).
					firstBar++;
					if(LowMapBuffer[firstBar] != 0)
					{
						curlow = LowMapBuffer[firstBar];
						lastlowpos = firstBar;
						whatlookfor = 1;
					}
					else
					{
						curhigh = HighMapBuffer[firstBar];
						lasthighpos = firstBar;
						whatlookfor = -1;
					}
					firstBar++;
					// Erases the points and marks after the kept point so they are rebuilt.
					for(i = firstBar; i < Limit; i++)
					{
						ZigzagBuffer[i] = double.NaN; //remove zigzag extremums
						LowMapBuffer[i] = 0.0;
						HighMapBuffer[i] = 0.0;
					}
				}
			}

			//--- calculate Highs and Lows
			for(int bar = firstBar; bar < Limit; bar++)
			{
				//--- low
				extremum = low[TechnicalAnalysis.iLowestOnArray(low, ExtDepth, bar - ExtDepth + 1)];
				// A window low equal to the last one found is not marked again, so a low is marked
				// only at the bar where it becomes the window low.
				if(extremum == lastlow)
					extremum = 0.0;
				else
				{
					lastlow = extremum;
					// The bar's own low must lie within Deviation points of the window low to be a
					// candidate; lastlow is updated either way.
					if((low[bar] - extremum) > ExtDeviation * point)
						extremum = 0.0;
					else
					{
						// Clears earlier low marks within the last Backstep bars that are higher
						// than this one, so a cluster of nearby lows leaves only the lowest.
						for(back = 1; back <= ExtBackstep; back++)
						{
							shift = bar - back;
							if((LowMapBuffer[shift] != 0) && (LowMapBuffer[shift] > extremum))
								LowMapBuffer[shift] = 0.0;
						}
					}
				}
				if(low[bar] == extremum)
					LowMapBuffer[bar] = extremum;
				else
					LowMapBuffer[bar] = 0.0;

				//--- high
				extremum = high[TechnicalAnalysis.iHighestOnArray(high, ExtDepth, bar - ExtDepth + 1)];
				if(extremum == lasthigh)
					extremum = 0.0;
				else
				{
					lasthigh = extremum;
					// Mirrors the low pass: the bar must be within Deviation points of the window
					// high, and lower marks within Backstep are cleared.
					if((extremum - high[bar]) > ExtDeviation * point)
						extremum = 0.0;
					else
					{
						for(back = 1; back <= ExtBackstep; back++)
						{
							shift = bar - back;
							if((HighMapBuffer[shift] != 0) && (HighMapBuffer[shift] < extremum))
								HighMapBuffer[shift] = 0.0;
						}
					}
				}
				if(high[bar] == extremum)
					HighMapBuffer[bar] = extremum;
				else
					HighMapBuffer[bar] = 0.0;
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
			for(int bar = firstBar; bar < Limit; bar++)
			{
				switch(whatlookfor)
				{
					case 0: // look for peak or lawn 
						// The first marked bar starts the line; a bar marked both ways ends up as
						// a low, since the low check runs second.
						if(lastlow == 0.0 && lasthigh == 0.0)
						{
							if(HighMapBuffer[bar] != 0)
							{
								lasthigh = high[bar];
								lasthighpos = bar;
								whatlookfor = -1;
								ZigzagBuffer[bar] = lasthigh;
							}
							if(LowMapBuffer[bar] != 0.0)
							{
								lastlow = low[bar];
								lastlowpos = bar;
								whatlookfor = 1;
								ZigzagBuffer[bar] = lastlow;
							}
						}
						break;
					case 1: // look for peak
						// A lower low before any high moves the last low point to this bar and
						// erases the old one; a bar marked both ways is skipped.
						if(LowMapBuffer[bar] != 0.0 && LowMapBuffer[bar] < lastlow && HighMapBuffer[bar] == 0.0)
						{
							ZigzagBuffer[lastlowpos] = double.NaN;
							lastlowpos = bar;
							lastlow = LowMapBuffer[bar];
							ZigzagBuffer[bar] = lastlow;
						}
						// A high mark after the last low becomes the next point, and the search
						// turns to lows.
						if(HighMapBuffer[bar] != 0.0 && LowMapBuffer[bar] == 0.0)
						{
							lasthigh = HighMapBuffer[bar];
							lasthighpos = bar;
							ZigzagBuffer[bar] = lasthigh;
							whatlookfor = -1;
						}
						break;
					case -1: // look for lawn
						// Mirrors case 1 for a run of rising highs.
						if(HighMapBuffer[bar] != 0.0 && HighMapBuffer[bar] > lasthigh && LowMapBuffer[bar] == 0.0)
						{
							ZigzagBuffer[lasthighpos] = double.NaN;
							lasthighpos = bar;
							lasthigh = HighMapBuffer[bar];
							ZigzagBuffer[bar] = lasthigh;
						}
						if(LowMapBuffer[bar] != 0.0 && HighMapBuffer[bar] == 0.0)
						{
							lastlow = LowMapBuffer[bar];
							lastlowpos = bar;
							ZigzagBuffer[bar] = lastlow;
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
