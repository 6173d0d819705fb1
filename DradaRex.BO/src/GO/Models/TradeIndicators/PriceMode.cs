/*
 * Names the bar price to use: close, open, high, low, or median, typical or weighted.
 */
namespace DradaRex.GO.Models.TradeIndicators
{
	public enum PriceMode
	{
		Close,
		Open,
		High,
		Low,
		Median,
		Typical,
		Weighted
	}
}
