// Stand-in for the parts of the amCharts stock chart for WPF (AmCharts.Windows.Stock.Primitives): legend,
// axes, grids, scroller and event bullets with the brushes and formats they would be drawn with; nothing is drawn.
using System.Windows.Controls;
using System.Windows.Media;
using AmCharts.Windows.Stock.Data;

namespace AmCharts.Windows.Stock.Primitives
{
    public enum EventBulletType
    {
        Info,
        Flag
    }

    public class Legend : Control
    {
        public Brush PositiveValueForeground { get; set; }

        public Brush NegativeValueForeground { get; set; }
    }

    public class DateTimeAxis : Control
    {
        public Brush Stroke { get; set; }

        public Brush ValuesForeground { get; set; }

        public bool ValuesInside { get; set; }
    }

    public class DateTimeAxisGrid : Control
    {
        public Brush Stroke { get; set; }

        public DoubleCollection DashArray { get; set; }
    }

    public class ValueAxis : Control
    {
        public Brush Stroke { get; set; }

        public Brush ValuesForeground { get; set; }

        public string ValuesFormatString { get; set; }

        public bool ValuesInside { get; set; }
    }

    public class ValueGrid : Control
    {
        public Brush Stroke { get; set; }

        public DoubleCollection DashArray { get; set; }

        public int CountHint { get; set; }
    }

    public class Scroller : Control
    {
        public Brush ChartBackground { get; set; }
    }

    // A price line with a text mark at DataItem.Value; Tag is the caller's own.
    public class EventBullet : Control
    {
        public EventBulletType BulletType { get; set; }

        public EventDataItem DataItem { get; set; }

        public Brush Stroke { get; set; }

        public DoubleCollection StrokeDashArray { get; set; }

        public Brush TextBrush { get; set; }
    }
}
