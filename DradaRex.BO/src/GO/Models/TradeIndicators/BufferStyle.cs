/*
 * Names how an indicator buffer is drawn, from None to dots, lines and histograms.
 */
namespace DradaRex.GO.Models.TradeIndicators
{
	public enum BufferStyle
	{
		None,
		Dot,
		Line,
		DashLine,
		RangeLine,
		PriceLine,
		Histogram
	}
}
