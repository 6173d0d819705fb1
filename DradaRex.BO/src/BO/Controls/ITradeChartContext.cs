/*
 * Supplies a chart's data per pane, keyed by pane order, and raises events when data, tools or
 * series change.
 */
using System;

namespace DradaRex.BO.Controls
{
	public interface ITradeChartContext
	{
		event EventHandler<EventArgs> DataChanged;
		event EventHandler<ToolsChangedEventArgs> ToolsChanged;
		event EventHandler<SeriesChangedEventArgs> SeriesChanged;
		int[] GetPaneOrders();
		int GetPaneIndex(int paneOrder);
		int GetPrecision(int paneOrder);
		ChartTool[] GetChartTools(int paneOrder);
		ChartSeries[] GetChartSeries(int paneOrder);
	}
}
