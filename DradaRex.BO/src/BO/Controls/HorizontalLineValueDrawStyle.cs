/*
 * Chooses where a horizontal line's value goes: nowhere, outside the grid, or above or below it at
 * either side.
 */
namespace DradaRex.BO.Controls
{
	public enum HorizontalLineValueDrawStyle
	{
		None,
		OutsideGrid,
		AboveLineAtLeft,
		AboveLineAtRight,
		BelowLineAtLeft,
		BelowLineAtRight
	}
}
