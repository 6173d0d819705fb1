/*
 * Names the four moving-average modes: SMA, EMA, SMMA and LWMA.
 */
namespace DradaRex.GO.Models.TradeIndicators
{
	public enum MovingAverageMode
	{
		SMA,
		EMA,
		SMMA,
		LWMA
	}
}
