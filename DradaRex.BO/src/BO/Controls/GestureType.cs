/*
 * Names three gesture kinds: single tap, long press and Up.
 */
namespace DradaRex.BO.Controls
{
	public enum GestureType
	{
		SingleTap,
		LongPress,
		Up
	}
}
