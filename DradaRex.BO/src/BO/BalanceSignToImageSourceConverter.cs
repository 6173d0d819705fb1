namespace DradaRex.BO
{
	/// <summary>
	/// A deposit (positive amount) shows the up arrow, a withdrawal the down arrow, zero the zero
	/// arrow: the same rule as a binary position's profit.
	/// </summary>
	public class BalanceSignToImageSourceConverter : BinaryPositionProfitToImageSourceConverter
	{
	}
}
