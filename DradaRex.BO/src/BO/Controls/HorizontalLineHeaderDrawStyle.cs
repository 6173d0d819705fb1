/*
 * Chooses where a horizontal line's header goes: nowhere, or above or below it at either side.
 */
namespace DradaRex.BO.Controls
{
	public enum HorizontalLineHeaderDrawStyle
	{
		None,
		AboveLineAtLeft,
		AboveLineAtRight,
		BelowLineAtLeft,
		BelowLineAtRight
	}
}
