/*
 * Names the parameters for opening a position, from game type to pending price.
 */
namespace DradaRex.BO
{
	public enum PositionOpenParamType
	{
		Info,
		GameType,
		OrderType,
		Expiration,
		Investment,
		MaxBalance,
		MinBalance,
		Volume,
		StopLoss,
		TakeProfit,
		PendingPrice
	}
}
