/*
 * Names which quote an indicator reads: the bid or the ask.
 */
namespace DradaRex.GO.Models.Indicators
{
	public enum PriceType
	{
		Bid,
		Ask
	}
}
