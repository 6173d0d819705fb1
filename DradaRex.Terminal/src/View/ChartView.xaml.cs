/*
 * Displays a chart view model's quotations in an AmCharts stock chart and keeps the chart in sync
 * with it. SetChartViewModel must run first: it subscribes to the view model and to the
 * TradeManager singleton, applies colours from Settings, and builds the price-line bullet. After
 * that, events drive the view: quotation changes move the visible window and the price line, trade
 * item events add, update or remove dashed flag bullets, and robot events add or remove indicator
 * graphs. The executor-to-chart and buffer-to-data-set dictionaries let later events find what was
 * drawn for each robot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using AmCharts.Windows.Stock.Data;
using AmCharts.Windows.Stock.Primitives;
using System.Windows.Threading;
using System.ComponentModel;
using DradaRex.Terminal.Model;
using DradaRex.Terminal.Controllers;
using DradaRex.Core;
using DradaRex.Terminal.Localization;
using DradaRex.Terminal.TradeRobots;
using Xceed.Wpf.AvalonDock.Controls;
using Xceed.Wpf.AvalonDock.Layout;
using DradaRex.TradeRobots.Api;
using AmCharts.Windows.Stock;

namespace DradaRex.Terminal.View
{
    /// <summary>
    /// Логика взаимодействия для ChartView.xaml
    /// </summary>
    public partial class ChartView : UserControl
    {
        #region Variables

        /// <summary>
        /// Null until SetChartViewModel is called; ZoomIn, ZoomOut, ShowPriceLine, ShowScroller and
        /// UpdateImageRunningRobots read it without a null check, so they may only run once a view
        /// model is set.
        /// </summary>
        private ChartViewModel _chartViewModel = null;
        /// <summary>
        /// The current last quotation, whose PropertyChanged is subscribed so that Close changes on
        /// the forming bar move the price line; it is re-subscribed on each QuotationsChanged.
        /// </summary>
        private QuotationModel _lastQuotation = null;
        /// <summary>
        /// The price-line bullet; InitializePriceEventBullet creates it, ShowPriceLine adds it to
        /// or removes it from the main chart, and UpdatePriceEventBullet writes the last close into
        /// it.
        /// </summary>
        private EventBullet _eventBulletBid = null;
        /// <summary>
        /// Maps each drawn indicator executor to the chart holding its graphs: either Charts[0] for
        /// overlays or its own pane; TradeRobotRemoved uses it to tell whether anything was drawn
        /// and which pane to remove.
        /// </summary>
        private Dictionary<TradeRobotExecutor, AmCharts.Windows.Stock.Chart> _indicatorChart = new Dictionary<TradeRobotExecutor, AmCharts.Windows.Stock.Chart>();
        /// <summary>
        /// Maps each indicator view buffer to the data set created for it, so ViewBuffersChanged
        /// can invalidate it and removal can find its graph and data set.
        /// </summary>
        private Dictionary<ViewBuffer, AmCharts.Windows.Stock.Data.DataSet> _viewBufferDataSet = new Dictionary<ViewBuffer, AmCharts.Windows.Stock.Data.DataSet>();

        #endregion


        #region Constructors

        public ChartView()
        {
            InitializeComponent();
            // Loaded is used only to take keyboard focus; all chart wiring happens in
            // SetChartViewModel.
            Loaded += ChartView_Loaded;
        }

        #endregion


        #region EventsHandlers

        /// <summary>
        /// Takes focus on load unless a tab item or a chart view already has it, so an existing
        /// focus is not moved away.
        /// </summary>
        private void ChartView_Loaded(object sender, RoutedEventArgs e)
        {
            if (Keyboard.FocusedElement is TabItem || Keyboard.FocusedElement is ChartView)
                return;

            Keyboard.Focus(this);
        }

        /// <summary>
        /// The base handler runs first, then the control takes keyboard focus so keyboard commands
        /// act on this chart after a click.
        /// </summary>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);

            Keyboard.Focus(this);
        }

        protected override void OnMouseRightButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseRightButtonDown(e);

            Keyboard.Focus(this);
        }

        /// <summary>
        /// Starts a robot dropped from a drag source carrying a TradeRobotDescription, bound to
        /// this chart's view model. A TradeRobotLoadException is shown as an error box; other
        /// exceptions propagate. With no view model or no description the drop is ignored.
        /// </summary>
        protected override void OnDrop(DragEventArgs e)
        {
            base.OnDrop(e);

            TradeRobotDescription trd = e.Data.GetData(typeof(TradeRobotDescription)) as TradeRobotDescription;
            if (trd != null && _chartViewModel != null)
                try
                {
                    TradeRobotsController.Instance.StartTradeRobot(trd, _chartViewModel);
                }
                catch (TradeRobotLoadException ex)
                {
                    App.ShowMessageBoxError(ex.Message);
                }
        }


        #endregion


        #region Props

        /// <summary>
        /// Read-only; the only setter is SetChartViewModel, which also wires events.
        /// </summary>
        public ChartViewModel ViewModel
        {
            get { return _chartViewModel; }
        }

        #endregion


        #region Methods

        /// <summary>
        /// Narrows the view by 10 bars while keeping its right edge. The start index comes from the
        /// quotation whose Time equals StartDate exactly; if none matches, nothing happens.
        /// Example: start 100, 50 visible gives start 110 and end index 110+40-1=149, the same end
        /// as 100+50-1. With 20 or fewer visible the window is set to what it already was.
        /// </summary>
        public void ZoomIn()
        {
            var q = _chartViewModel.Quotations.FirstOrDefault(x => x.Time == stockChart.StartDate);
            if (q != null)
            {
                int visibleItemCount = stockChart.VisibleItemCount;
                int startIndex = _chartViewModel.Quotations.IndexOf(q);

                if (visibleItemCount > 20)
                {
                    visibleItemCount -= 10;
                    startIndex += 10;
                }

                stockChart.StartDate = _chartViewModel.Quotations[startIndex].Time;
                stockChart.EndDate = _chartViewModel.Quotations[startIndex + visibleItemCount - 1].Time;
            }
        }

        /// <summary>
        /// Widens the view by 20 bars, 10 on each side, then clamps to the list. Example: start
        /// 100, 50 visible gives start 90, count 70, end index 159. Start 5 becomes 0 with end
        /// index 69; with only 60 quotations the count is cut to 60, ending at index 59.
        /// </summary>
        public void ZoomOut()
        {
            var q = _chartViewModel.Quotations.FirstOrDefault(x => x.Time == stockChart.StartDate);
            if (q != null)
            {
                int visibleItemCount = stockChart.VisibleItemCount;
                int startIndex = _chartViewModel.Quotations.IndexOf(q);

                visibleItemCount += 20;
                startIndex -= 10;

                if (startIndex < 0)
                    startIndex = 0;

                if (startIndex + visibleItemCount > _chartViewModel.Quotations.Count)
                    visibleItemCount = _chartViewModel.Quotations.Count - startIndex;

                stockChart.StartDate = _chartViewModel.Quotations[startIndex].Time;
                stockChart.EndDate = _chartViewModel.Quotations[startIndex + visibleItemCount - 1].Time;
            }
        }

        /// <summary>
        /// Handlers are removed from the previous view model and from TradeManager before adding
        /// new ones, so repeated calls never leave a handler attached twice; passing null only
        /// detaches.
        /// </summary>
        public void SetChartViewModel(ChartViewModel chartViewModel)
        {
            //unreg from prev chart view model
            if (_chartViewModel != null)
            {
                _chartViewModel.PropertyChanged -= ChartViewModel_PropertyChanged;
                _chartViewModel.QuotationsChanged -= ChartViewModel_QuotationsChanged;
                _chartViewModel.TradeRobotAdded -= ChartViewModel_TradeRobotAdded;
                _chartViewModel.TradeRobotRemoved -= ChartViewModel_TradeRobotRemoved;

                TradeManager.Instance.TradeItemAdded -= TradeManager_TradeItemAdded;
                TradeManager.Instance.TradeItemUpdated -= TradeManager_TradeItemUpdated;
                TradeManager.Instance.TradeItemRemoved -= TradeManager_TradeItemRemoved;
            }

            _chartViewModel = chartViewModel;
            if (_chartViewModel != null)
            {
                _chartViewModel.PropertyChanged += ChartViewModel_PropertyChanged;
                _chartViewModel.QuotationsChanged += ChartViewModel_QuotationsChanged;
                _chartViewModel.TradeRobotAdded += ChartViewModel_TradeRobotAdded;
                _chartViewModel.TradeRobotRemoved += ChartViewModel_TradeRobotRemoved;

                // The main data set reads the view model's quotation collection directly, so later
                // changes to it reach the chart.
                chartDataSet.ItemsSource = _chartViewModel.Quotations;
                LayoutRoot.Background = _chartViewModel.Settings.Background;

                this.stockChart.Foreground = _chartViewModel.Settings.Foreground;
                this.stockChart.Charts[0].PlotAreaBackground = _chartViewModel.Settings.Background;
                this.stockChart.Charts[0].PlotAreaBorderBrush = _chartViewModel.Settings.GridBrush;

                this.stockChart.Charts[0].DateTimeAxis.ValuesForeground = _chartViewModel.Settings.Foreground;
                this.stockChart.Charts[0].RightValueAxis.ValuesForeground = _chartViewModel.Settings.Foreground;
                this.stockChart.Charts[0].DateTimeAxisGrid.Stroke = _chartViewModel.Settings.GridBrush;
                this.stockChart.Charts[0].RightValueAxisGrid.Stroke = _chartViewModel.Settings.GridBrush;
                this.stockChart.Charts[0].RightValueAxis.ValuesFormatString = _chartViewModel.PriceFormat;

                this.stockChart.Charts[0].Graphs[0].PositiveBrush = _chartViewModel.Settings.PositiveBarBrush;
                this.stockChart.Charts[0].Graphs[0].NegativeBrush = _chartViewModel.Settings.NegativeBarBrush;
                this.stockChart.Charts[0].Graphs[0].PositiveBarBorderBrush = _chartViewModel.Settings.PositiveBarBorderBrush;
                this.stockChart.Charts[0].Graphs[0].NegativeBarBorderBrush = _chartViewModel.Settings.NegativeBarBorderBrush;
                this.stockChart.Charts[0].Graphs[0].LegendValueFormatString = _chartViewModel.PriceFormat;

                this.stockChart.Charts[0].Legend.PositiveValueForeground = _chartViewModel.Settings.PositiveBarBrush;
                this.stockChart.Charts[0].Legend.NegativeValueForeground = _chartViewModel.Settings.NegativeBarBrush;
                this.stockChart.Scroller.ChartBackground = _chartViewModel.Settings.Background;

                // Must run before ShowPriceLine, which adds _eventBulletBid to the chart; it also
                // removes the previous model's bullet.
                InitializePriceEventBullet();

                ShowScroller();
                ShowPriceLine();
                // Existing trades are drawn here before the TradeManager events below are
                // subscribed.
                ShowTradesOnChart();

                // Runs after the graph brushes above and overwrites them, giving candlesticks
                // transparent fills.
                UpdateChartType();
                UpdateImageRunningRobots();

                TradeManager.Instance.TradeItemAdded += TradeManager_TradeItemAdded;
                TradeManager.Instance.TradeItemUpdated += TradeManager_TradeItemUpdated;
                TradeManager.Instance.TradeItemRemoved += TradeManager_TradeItemRemoved;
            }
        }

        /// <summary>
        /// Reacts by property name, including dotted names for nested settings changes raised by
        /// the view model. A Period change retitles the hosting AvalonDock document; outside such a
        /// document nothing happens.
        /// </summary>
        private void ChartViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Period")
            {
                var ldc = Utils.FindVisualParent<LayoutDocumentControl>(this);
                if (ldc != null)
                    ldc.Model.Title = _chartViewModel.Title;
            }
            else if (e.PropertyName == "ChartType")
            {
                UpdateChartType();
            }
            else if (e.PropertyName == "PriceFormat")
            {
                this.stockChart.Charts[0].RightValueAxis.ValuesFormatString = _chartViewModel.PriceFormat;
                this.stockChart.Charts[0].Graphs[0].LegendValueFormatString = _chartViewModel.PriceFormat;
            }
            else if (e.PropertyName == "Settings.ShowPriceLine")
            {
                ShowPriceLine();
            }
            else if (e.PropertyName == "Settings.ShowScroller")
            {
                ShowScroller();
            }
            else if (e.PropertyName == "GlobalSettings.ShowTradeItemsOnChart")
            {
                ShowTradesOnChart();
            }
        }

        /// <summary>
        /// With AutoScroll on, keeps the same number of visible bars but ends them at the newest
        /// quotation. Example: 500 quotations, 80 visible gives start index 420 and end index 499.
        /// This needs more quotations than visible bars.
        /// </summary>
        private void ChartViewModel_QuotationsChanged(object sender, System.EventArgs e)
        {
            // Автоскроллинг графика
            var visibleCount = stockChart.VisibleItemCount;
            if (_chartViewModel.Settings.AutoScroll && visibleCount > 0 && _chartViewModel.Quotations.Count > visibleCount)
            {
                stockChart.StartDate = _chartViewModel.Quotations[_chartViewModel.Quotations.Count - visibleCount].Time;
                stockChart.EndDate = _chartViewModel.Quotations.Last().Time;
            }

            // Nothing is visible yet, so the first window shows the last 50 bars, or all of them
            // when there are 50 or fewer.
            if (visibleCount == 0 && _chartViewModel.Quotations.Count > 0)
            {
                if (_chartViewModel.Quotations.Count > 50)
                    stockChart.StartDate = _chartViewModel.Quotations[_chartViewModel.Quotations.Count - 50].Time;
                else
                    stockChart.StartDate = _chartViewModel.Quotations.First().Time;

                stockChart.EndDate = _chartViewModel.Quotations.Last().Time;
            }

            // The handler moves from the old last quotation to the new one, so only the newest bar
            // drives the price line.
            if (_lastQuotation != null)
                _lastQuotation.PropertyChanged -= LastQuotation_PropertyChanged;

            _lastQuotation = _chartViewModel.Quotations.LastOrDefault();

            if (_lastQuotation != null)
                _lastQuotation.PropertyChanged += LastQuotation_PropertyChanged;

            UpdatePriceEventBullet();
        }

        /// <summary>
        /// A changing Close on the last bar changes no collection, so the data set is invalidated
        /// to redraw that bar alongside the price line.
        /// </summary>
        private void LastQuotation_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Close")
            {
                UpdatePriceEventBullet();
                chartDataSet.InvalidateData();
            }
        }

        /// <summary>
        /// Bars maps to OHLC and every other chart type to candlesticks. Candlesticks get
        /// transparent fills so only the border brushes show rise and fall; bars use the fill
        /// brushes from Settings.
        /// </summary>
        private void UpdateChartType()
        {
            if (_chartViewModel == null)
                return;

            this.stockChart.Charts[0].Graphs[0].GraphType = _chartViewModel.ChartType == ChartType.Bars ? GraphType.Ohlc : GraphType.Candlestick;
            this.stockChart.Charts[0].Refresh();

            if (_chartViewModel.ChartType == ChartType.Candlestick)
            {
                this.stockChart.Charts[0].Graphs[0].PositiveBrush = new SolidColorBrush(Colors.Transparent);
                this.stockChart.Charts[0].Graphs[0].NegativeBrush = new SolidColorBrush(Colors.Transparent);
                this.stockChart.Charts[0].Graphs[0].PositiveBarBorderBrush = _chartViewModel.Settings.PositiveBarBorderBrush;
                this.stockChart.Charts[0].Graphs[0].NegativeBarBorderBrush = _chartViewModel.Settings.NegativeBarBorderBrush;
            }
            else
            {
                this.stockChart.Charts[0].Graphs[0].PositiveBrush = _chartViewModel.Settings.PositiveBarBrush;
                this.stockChart.Charts[0].Graphs[0].NegativeBrush = _chartViewModel.Settings.NegativeBarBrush;
                this.stockChart.Charts[0].Graphs[0].PositiveBarBorderBrush = _chartViewModel.Settings.PositiveBarBorderBrush;
                this.stockChart.Charts[0].Graphs[0].NegativeBarBorderBrush = _chartViewModel.Settings.NegativeBarBorderBrush;
            }
        }

        /// <summary>
        /// The new bullet starts at value 0 with an empty label and is not yet on the chart;
        /// ShowPriceLine adds it and UpdatePriceEventBullet fills it. It reads Settings, so a view
        /// model must be set.
        /// </summary>
        private void InitializePriceEventBullet()
        {
            if (_eventBulletBid != null)
                this.stockChart.Charts[0].EventBullets.Remove(_eventBulletBid);

            _eventBulletBid = new AmCharts.Windows.Stock.Primitives.EventBullet
            {
                BulletType = EventBulletType.Info,
                Stroke = _chartViewModel.Settings.PriceLineBrush,
                TextBrush = _chartViewModel.Settings.PriceLineTextBrush,
                DataItem = new EventDataItem
                {
                    Value = 0.0,
                    Symbol = string.Empty
                }
            };
        }

        /// <summary>
        /// Writes the last close as the bullet's value and as text formatted with PriceFormat; with
        /// no quotations the bullet keeps its old values.
        /// </summary>
        private void UpdatePriceEventBullet()
        {
            if (_lastQuotation != null)
            {
                _eventBulletBid.DataItem.Value = _lastQuotation.Close;
                _eventBulletBid.DataItem.Symbol = _lastQuotation.Close.ToString(_chartViewModel.PriceFormat);
            }
        }

        /// <summary>
        /// The Contains check stops the bullet from being added twice when the setting is switched
        /// on again.
        /// </summary>
        private void ShowPriceLine()
        {
            if (_chartViewModel.Settings.ShowPriceLine)
            {
                if (!this.stockChart.Charts[0].EventBullets.Contains(_eventBulletBid))
                    this.stockChart.Charts[0].EventBullets.Add(_eventBulletBid);
            }
            else
                this.stockChart.Charts[0].EventBullets.Remove(_eventBulletBid);

            this.stockChart.Charts[0].Refresh();
        }

        private void ShowScroller()
        {
            if (_chartViewModel.Settings.ShowScroller)
                this.stockChart.ScrollerVisibility = Visibility.Visible;
            else
                this.stockChart.ScrollerVisibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Only trades for this chart's symbol are drawn. Bullets are matched to trades by
        /// reference through Tag, so a trade already shown is skipped. The flag has a 5-on, 5-off
        /// dash and a label built from CHART_TradeDescription with id, command text, volume and
        /// formatted open price.
        /// </summary>
        private void AddTradeItemLine(TradeItem tradeItem)
        {
            if (_chartViewModel == null)
                return;

            if (tradeItem.Symbol != _chartViewModel.Symbol)
                return;

            if (this.stockChart.Charts[0].EventBullets.Any(b => b.Tag == (object)tradeItem))
                return;

            DoubleCollection dash = new DoubleCollection();
            dash.Add(5);
            dash.Add(5);

            var tradeBullet = new EventBullet
            {
                Tag = tradeItem,
                BulletType = EventBulletType.Flag,
                Stroke = _chartViewModel.Settings.TradeLineBrush,
                StrokeDashArray = dash,
                TextBrush = _chartViewModel.Settings.TradeLineTextBrush,
                DataItem = new EventDataItem
                {
                    Value = tradeItem.OpenPrice,
                    Symbol = string.Format(
                        Strings.CHART_TradeDescription,
                        tradeItem.Id,
                        CustomEnumTypeConverter<TradeCommand>.GetDescription(tradeItem.Command),
                        tradeItem.Volume,
                        tradeItem.OpenPrice.ToString(_chartViewModel.PriceFormat)
                    )
                }
            };

            // Inserted at the front of the bullet list, ahead of the price-line bullet when that
            // one is shown.
            this.stockChart.Charts[0].EventBullets.Insert(0, tradeBullet);

            this.stockChart.Charts[0].Refresh();
        }

        /// <summary>
        /// Finds the trade's bullet by reference through Tag; trades for other symbols have none,
        /// so nothing changes. Otherwise it rewrites the price and label as AddTradeItemLine built
        /// them.
        /// </summary>
        private void UpdateTradeItemLine(TradeItem tradeItem)
        {
            var tradeBullet = this.stockChart.Charts[0].EventBullets.FirstOrDefault(b => b.Tag == (object)tradeItem);
            if (tradeBullet != null)
            {
                tradeBullet.DataItem.Value = tradeItem.OpenPrice;
                tradeBullet.DataItem.Symbol = string.Format(
                        Strings.CHART_TradeDescription,
                        tradeItem.Id,
                        CustomEnumTypeConverter<TradeCommand>.GetDescription(tradeItem.Command),
                        tradeItem.Volume,
                        tradeItem.OpenPrice.ToString(_chartViewModel.PriceFormat)
                    );

                this.stockChart.Charts[0].Refresh();
            }
        }

        /// <summary>
        /// Any exception from removing the bullet or refreshing is caught and ignored, so the event
        /// handler returns normally.
        /// </summary>
        private void RemoveTradeItemLine(TradeItem tradeItem)
        {
            var tradeBullet = this.stockChart.Charts[0].EventBullets.FirstOrDefault(b => b.Tag == (object)tradeItem);
            if (tradeBullet != null)
            {
                try
                {
                    this.stockChart.Charts[0].EventBullets.Remove(tradeBullet);
                    this.stockChart.Charts[0].Refresh();
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Adds or removes bullets for every known trade after the global setting changes; the
        /// symbol and duplicate checks in AddTradeItemLine make repeated calls harmless.
        /// </summary>
        private void ShowTradesOnChart()
        {
            if (SettingsController.Instance.GlobalSettings.ShowTradeItemsOnChart)
                Utils.ForEach(TradeManager.Instance.TradeItems, ti => AddTradeItemLine(ti));
            else
                Utils.ForEach(TradeManager.Instance.TradeItems, ti => RemoveTradeItemLine(ti));
        }

        /// <summary>
        /// Each TradeManager handler checks the global setting again, so trades stay off the chart
        /// while it is off.
        /// </summary>
        private void TradeManager_TradeItemAdded(object sender, TradeItemEventArgs e)
        {
            if (SettingsController.Instance.GlobalSettings.ShowTradeItemsOnChart)
                AddTradeItemLine(e.TradeItem);
        }

        private void TradeManager_TradeItemUpdated(object sender, TradeItemEventArgs e)
        {
            if (SettingsController.Instance.GlobalSettings.ShowTradeItemsOnChart)
                UpdateTradeItemLine(e.TradeItem);
        }

        private void TradeManager_TradeItemRemoved(object sender, TradeItemEventArgs e)
        {
            if (SettingsController.Instance.GlobalSettings.ShowTradeItemsOnChart)
                RemoveTradeItemLine(e.TradeItem);
        }

        /// <summary>
        /// Only running indicators get graphs; index Charts.Count places a separate pane at the
        /// bottom. Robots that are not indicators only change the running-robots image.
        /// </summary>
        private void ChartViewModel_TradeRobotAdded(object sender, TradeRobotEventArgs e)
        {
            if (e.TradeRobotExecutor.IsRunning && e.TradeRobotExecutor.IsIndicator)
                InsertIndicatorOnChart(stockChart.Charts.Count, e.TradeRobotExecutor);

            UpdateImageRunningRobots();
        }

        /// <summary>
        /// Only executors that InsertIndicatorOnChart drew are removed from the chart.
        /// </summary>
        private void ChartViewModel_TradeRobotRemoved(object sender, TradeRobotEventArgs e)
        {
            if (_indicatorChart.ContainsKey(e.TradeRobotExecutor))
                RemoveIndicatorFromChart(e.TradeRobotExecutor);

            UpdateImageRunningRobots();
        }

        /// <summary>
        /// Overlays go on the main chart; separate-window indicators get a new pane that copies the
        /// main chart's axis strokes and grid dashes, uses Settings colours, and has its legend and
        /// data grouping off.
        /// </summary>
        private void InsertIndicatorOnChart(int index, TradeRobotExecutor robotExecutor)
        {
            var mainChart = this.stockChart.Charts[0];
            var chart = mainChart;

            if (robotExecutor.IsIndicatorSeparateWindow)
            {
                chart = new AmCharts.Windows.Stock.Chart
                {
                    PlotAreaBorderBrush = this.stockChart.Charts[0].PlotAreaBorderBrush,
                    PlotAreaBackground = _chartViewModel.Settings.Background,

                    Legend = new Legend
                    {
                        IsEnabled = false
                    },

                    DateTimeAxis = new DateTimeAxis
                    {
                        ValuesForeground = _chartViewModel.Settings.Foreground,
                        Stroke = mainChart.DateTimeAxis.Stroke,
                        ValuesInside = false,
                    },

                    DateTimeAxisGrid = new DateTimeAxisGrid
                    {
                        Stroke = _chartViewModel.Settings.GridBrush,
                        DashArray = mainChart.DateTimeAxisGrid.DashArray
                    },

                    RightValueAxis = new ValueAxis
                    {
                        ValuesForeground = _chartViewModel.Settings.Foreground,
                        Stroke = mainChart.RightValueAxis.Stroke,
                        ValuesFormatString = _chartViewModel.PriceFormat,
                        ValuesInside = false
                    },
                    RightValueAxisGrid = new ValueGrid
                    {
                        Stroke = _chartViewModel.Settings.GridBrush,
                        DashArray = mainChart.RightValueAxisGrid.DashArray,
                        CountHint = 10
                    },
                    IsDataGroupingEnabled = false
                };
            }

            // Buffers are added in reverse order. Each gets its own data set bound to its Points
            // through Time and Value and is registered in both stockChart.DataSets and
            // _viewBufferDataSet. Histogram draws columns, Dash a 5-5 dashed line, other styles a
            // solid line.
            foreach (var viewBuffer in robotExecutor.Context.ViewBuffers.Reverse())
            {
                var graph = new AmCharts.Windows.Stock.Graph
                {
                    GraphType = GraphType.Line,
                    DataField = DataItemField.Value,
                    ValueAxis = GraphValueAxis.Right,
                    LegendPeriodItemType = LegendItemType.Value,
                    LegendValueFormatString = _chartViewModel.PriceFormat,
                    LegendValueLabelText = viewBuffer.Name + ": ",
                    Brush = viewBuffer.Brush
                };

                if (viewBuffer.BufferStyle == BufferStyle.Histogram)
                    graph.GraphType = GraphType.Column;
                else if (viewBuffer.BufferStyle == BufferStyle.Dash)
                    graph.DashArray = new DoubleCollection(new double[] { 5, 5 });

                var dataSetIndicator = new AmCharts.Windows.Stock.Data.DataSet
                {
                    DateMemberPath = "Time",
                    ValueMemberPath = "Value",
                    ItemsSource = viewBuffer.Points
                };

                this.stockChart.DataSets.Add(dataSetIndicator);
                _viewBufferDataSet.Add(viewBuffer, dataSetIndicator);
                graph.DataSet = dataSetIndicator;

                chart.Graphs.Add(graph);
            }

            // Only the bottom pane shows date labels. A pane inserted above the end hides its own;
            // a pane added at the end takes them over, so the current last pane hides its labels
            // before the insert.
            if (robotExecutor.IsIndicatorSeparateWindow)
            {
                if (index != stockChart.Charts.Count)
                    chart.DateTimeAxis.ValuesForeground = new SolidColorBrush(Colors.Transparent);
                else
                    stockChart.Charts.Last().DateTimeAxis.ValuesForeground = new SolidColorBrush(Colors.Transparent);

                this.stockChart.Charts.Insert(index, chart);
            }

            _indicatorChart.Add(robotExecutor, chart);

            // Point updates from the robot invalidate the registered data sets through this
            // handler.
            robotExecutor.Context.ViewBuffersChanged += TradeRobotContext_ViewBuffersChanged;
        }

        /// <summary>
        /// Unsubscribes first so no more invalidations arrive. A separate pane is removed; if it
        /// was the bottom one, the new bottom pane's date labels get the foreground brush again.
        /// Each buffer's data set is found by the same buffer instances registered at insert.
        /// </summary>
        private void RemoveIndicatorFromChart(TradeRobotExecutor robotExecutor)
        {
            robotExecutor.Context.ViewBuffersChanged -= TradeRobotContext_ViewBuffersChanged;

            var chart = _indicatorChart[robotExecutor];
            if (chart != this.stockChart.Charts[0])
            {
                var index = this.stockChart.Charts.IndexOf(chart);
                this.stockChart.Charts.RemoveAt(index);
                if (index == this.stockChart.Charts.Count)
                    stockChart.Charts.Last().DateTimeAxis.ValuesForeground = _chartViewModel.Settings.Foreground;
            }

            _indicatorChart.Remove(robotExecutor);

            for (int i = 0; i < robotExecutor.Context.ViewBuffers.Length; i++)
            {
                var viewBuffer = robotExecutor.Context.ViewBuffers[i];
                var dataSet = _viewBufferDataSet[viewBuffer];

                // Index 0 is the price graph, so the search starts at 1 and removes the first
                // graph bound to this data set; separate-pane graphs have no match here, and only
                // their data set is removed.
                for (int gi = 1; gi < this.stockChart.Charts[0].Graphs.Count; gi++)
                {
                    if (this.stockChart.Charts[0].Graphs[gi].DataSet == dataSet)
                    {
                        this.stockChart.Charts[0].Graphs.RemoveAt(gi);
                        break;
                    }
                }

                this.stockChart.DataSets.Remove(dataSet);

                _viewBufferDataSet.Remove(viewBuffer);
            }
        }

        /// <summary>
        /// The sender is the robot's TradeRobotContext; only buffers registered at insert are
        /// invalidated.
        /// </summary>
        private void TradeRobotContext_ViewBuffersChanged(object sender, EventArgs e)
        {
            var robotContexct = (TradeRobotContext)sender;
            foreach (var viewBuffer in robotContexct.ViewBuffers)
                if (_viewBufferDataSet.ContainsKey(viewBuffer))
                    _viewBufferDataSet[viewBuffer].InvalidateData();
        }

        private void ImageRunningRobots_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Runs the chart robots command with no parameter and no target.
            TradeCommands.ChartTradeRobots.Execute(null, null);
        }

        /// <summary>
        /// Shows the image when any robot that is not an indicator runs on this chart; Hidden keeps
        /// its layout space.
        /// </summary>
        private void UpdateImageRunningRobots()
        {
            bool isAnyRunned = _chartViewModel.TradeRobotsExecutors.Any(re => re.IsRunning && !re.IsIndicator);
            imageRunningRobots.Visibility = isAnyRunned ? Visibility.Visible : Visibility.Hidden;
        }

        #endregion
    }
}
