// Stand-in for a pane of the amCharts stock chart for WPF (AmCharts.Windows.Stock): its legend, axes, grids,
// graphs and event bullets; nothing is drawn.
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows.Media;
using AmCharts.Windows.Stock.Primitives;

namespace AmCharts.Windows.Stock
{
    public class Chart : Control
    {
        public Legend Legend { get; set; } = new Legend();

        public DateTimeAxis DateTimeAxis { get; set; } = new DateTimeAxis();

        public DateTimeAxisGrid DateTimeAxisGrid { get; set; } = new DateTimeAxisGrid();

        public ValueAxis RightValueAxis { get; set; } = new ValueAxis();

        public ValueGrid RightValueAxisGrid { get; set; } = new ValueGrid();

        public ObservableCollection<Graph> Graphs { get; } = new ObservableCollection<Graph>();

        public ObservableCollection<EventBullet> EventBullets { get; } = new ObservableCollection<EventBullet>();

        public bool IsDataGroupingEnabled { get; set; } = true;

        public Brush PlotAreaBackground { get; set; }

        public Brush PlotAreaBorderBrush { get; set; }

        public void Refresh()
        {
            InvalidateVisual();
        }
    }
}
