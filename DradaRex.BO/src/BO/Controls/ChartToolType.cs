/*
 * Names four chart drawing tools, with explicit values zero to three.
 */
namespace DradaRex.BO.Controls
{
	public enum ChartToolType
	{
		HorizontalLine = 0,
		VerticalLine = 1,
		TrendLine = 2,
		FibonacciLines = 3
	}
}
