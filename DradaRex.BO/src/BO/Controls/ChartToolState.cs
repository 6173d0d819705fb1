/*
 * Names the two states of a chart tool: Normal or Edit.
 */
namespace DradaRex.BO.Controls
{
	public enum ChartToolState
	{
		Normal,
		Edit
	}
}
