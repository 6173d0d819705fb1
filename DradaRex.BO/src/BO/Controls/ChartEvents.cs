/*
 * Carries the details of a series or tool addition or removal as event arguments: the kind of
 * change and the affected series or tools, plus, for series, an optional pane order. All values
 * are fixed at construction and are read-only afterwards.
 */
using System;

namespace DradaRex.BO.Controls
{
    // 序列增减事件参数类
    public class SeriesChangedEventArgs : EventArgs
    {
        /// <summary>
        /// PaneOrder is not set by this constructor, so it stays 0.
        /// </summary>
        public SeriesChangedEventArgs(SeriesChangeType changeType, ChartSeries[] series)
        {
            ChangeType = changeType;
            Series = series;
        }

        public SeriesChangedEventArgs(SeriesChangeType changeType, ChartSeries[] series, int paneOrder)
        {
            ChangeType = changeType;
            Series = series;
            PaneOrder = paneOrder;
        }

        public SeriesChangeType ChangeType { get; }
        public ChartSeries[] Series { get; }
        public int PaneOrder { get; }
    }

    // 工具增减事件参数类
    public class ToolsChangedEventArgs : EventArgs
    {
        public ToolsChangedEventArgs(ToolChangeType changeType, ChartTool[] tools)
        {
            ChangeType = changeType;
            Tools = tools;
        }

        public ToolChangeType ChangeType { get; }
        public ChartTool[] Tools { get; }
    }
}
