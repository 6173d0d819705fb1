// Stand-in for a graph of the amCharts stock chart for WPF (AmCharts.Windows.Stock): how one data set is
// plotted (type, axis, field, brushes, legend text); nothing is drawn.
using System.Windows.Controls;
using System.Windows.Media;
using AmCharts.Windows.Stock.Data;

namespace AmCharts.Windows.Stock
{
    public enum GraphType
    {
        Line,
        Column,
        Candlestick,
        Ohlc
    }

    public enum GraphValueAxis
    {
        Right
    }

    public enum LegendItemType
    {
        Value
    }

    public class Graph : Control
    {
        public GraphType GraphType { get; set; }

        public GraphValueAxis ValueAxis { get; set; }

        // The data set plotted; null means the stock chart's first data set.
        public DataSet DataSet { get; set; }

        public DataItemField DataField { get; set; }

        public Brush Brush { get; set; }

        public DoubleCollection DashArray { get; set; }

        public Brush PositiveBrush { get; set; }

        public Brush NegativeBrush { get; set; }

        public Brush PositiveBarBorderBrush { get; set; }

        public Brush NegativeBarBorderBrush { get; set; }

        public LegendItemType LegendPeriodItemType { get; set; }

        public string LegendValueFormatString { get; set; }

        public string LegendValueLabelText { get; set; }
    }
}
