/*
 * Names the three kinds of change reported for a chart tool.
 */
namespace DradaRex.BO.Controls
{
	public enum ToolChangeType
	{
		Add,
		Remove,
		Update
	}
}
