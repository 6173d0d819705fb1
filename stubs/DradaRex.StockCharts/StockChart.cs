// Stand-in for the amCharts stock chart for WPF (AmCharts.Windows.Stock, shipped as DradaRex.StockCharts):
// holds the data sets, chart panes, scroller and the visible date range; nothing visible is drawn, but its
// whole area is filled transparent so that it takes the mouse (drops and right clicks).
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using AmCharts.Windows.Stock.Data;
using AmCharts.Windows.Stock.Primitives;

namespace AmCharts.Windows.Stock
{
    public class StockChart : Control
    {
        public ObservableCollection<DataSet> DataSets { get; } = new ObservableCollection<DataSet>();

        public ObservableCollection<Chart> Charts { get; } = new ObservableCollection<Chart>();

        public Scroller Scroller { get; set; } = new Scroller();

        public Visibility ScrollerVisibility { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }

        // Items of the first (main) data set whose date lies in StartDate..EndDate.
        public int VisibleItemCount
        {
            get
            {
                var dataSet = DataSets.FirstOrDefault();
                return dataSet == null ? 0 : dataSet.GetDates().Count(d => d >= StartDate && d <= EndDate);
            }
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            drawingContext.DrawRectangle(Brushes.Transparent, null, new Rect(RenderSize));
        }
    }
}
