/*
 * Draws stacked price panes (bars, candlesticks, tick lines and indicator series) on a SkiaSharp
 * canvas, with a shared time axis at the bottom, value labels on the right and editable drawing
 * tools, and scrolls sideways under a one-finger drag. An attached ITradeChartContext supplies the
 * panes, series, precisions and tools, and its events add or remove panes and series, stretch or
 * rescan Y ranges, and trigger repaints. All panes share the main pane's XAxis object, and the
 * single field _firstVisibleItem sets which items every pane draws. Layout runs lazily: setting
 * _drawRect to zero size makes the next OnPaintSurface call UpdatePanesLocation, which sizes the
 * panes, resets the scroll position and recomputes each pane's value range. Only after that does
 * it draw the grid, series, tools and headers, in that order.
 */
using DradaRex.GO.Models.TradeIndicators;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace DradaRex.BO.Controls
{
    /// <summary>
    /// A high-performance candlestick chart control with panning for both directions,
    /// axis depended grid, drawing tools and different series
    /// </summary>
    public class TradeChart : SKCanvasView
    {
        /// <summary>
        /// Is chart scrolled to last position when new quotation arrives
        /// </summary>
        private bool _autoScroll;

        /// <summary>
        /// Font width adjustment for different OS font size managers
        /// </summary>
        private int _adjustFontWidth;

        /// <summary>
        /// Index of first visible item of main pane's first series (main pane's dataset is master to any other panes)
        /// </summary>
        private int _firstVisibleItem;

        /// <summary>
        /// Canvas target drawing rectangle with margins
        /// </summary>
        private SKRect _drawRect;

        /// <summary>
        /// Main chart pane with X and Y axis
        /// </summary>
        private ChartPane _mainPane;

        /// <summary>
        /// All chart's panes list (main pane is always first and can not be deleted)
        /// </summary>
        private ChartPane[] _panes;

        /// <summary>
        /// Text font size for grid out of the chart and for various drawings
        /// </summary>
        private int _gridFontSize;

        /// <summary>
        /// Y axis grid step
        /// </summary>
        private int _gridStep;

        /// <summary>
        /// Grid color
        /// </summary>
        private SKColor _gridColor;

        /// <summary>
        /// Grid text color
        /// </summary>
        private SKColor _gridValuesColor;

        /// <summary>
        /// Candlestick color for upper open/close price direction
        /// </summary>
        private SKColor _barColorUp;

        /// <summary>
        /// Candlestick color for down open/close price direction
        /// </summary>
        private SKColor _barColorDown;

        /// <summary>
        /// Format of date strings for grid X axis and tooltips
        /// </summary>
        private string _dateFormat;

        /// <summary>
        /// Format of time strings for grid X axis and tooltips
        /// </summary>
        private string _timeFormat;

        /// <summary>
        /// Y axis value strings precision
        /// </summary>
        private int _valuesPrecision;

        /// <summary>
        /// Different axis candlestick width in pixels
        /// </summary>
        private int _valuesDrawWidth;

        /// <summary>
        /// Attached chart context
        /// </summary>
        private ITradeChartContext _chartContext;

        /// <summary>
        /// Last touches on the chart to process moving and zooming chart
        /// </summary>
        private Dictionary<long, SKPoint> _touchDictionary;

        /// <summary>
        /// Calculated hit threshold for selecting the item on chart (based on axis step)
        /// </summary>
        private decimal _touchThreshold;

        /// <summary>
        /// Current selected tool on chart
        /// </summary>
        private ChartTool _selectedTool;

        /// <summary>
        /// Current anchor index of selected tool to move during chart panning
        /// </summary>
        private int _selectedToolAnchor;

        /// <summary>
        /// Xamarin.Forms data-bindable property for grid color
        /// </summary>
        public static readonly BindableProperty GridColorProperty = BindableProperty.Create(nameof(GridColor), typeof(Color), typeof(TickChart), defaultValue: Color.LightGray, defaultBindingMode: BindingMode.TwoWay, null, new BindableProperty.BindingPropertyChangedDelegate(OnTradeChartColorChanged));

        /// <summary>
        /// Xamarin.Forms data-bindable property for grid text values color 
        /// </summary>
        public static readonly BindableProperty GridValuesColorProperty = BindableProperty.Create(nameof(GridValuesColor), typeof(Color), typeof(TickChart), defaultValue: Color.Gray, defaultBindingMode: BindingMode.TwoWay, null, new BindableProperty.BindingPropertyChangedDelegate(OnTradeChartColorChanged));

        /// <summary>
        /// Xamarin.Forms data-bindable property for crandlestick upper direction color
        /// </summary>
        public static readonly BindableProperty BarColorUpProperty = BindableProperty.Create(nameof(BarColorUp), typeof(Color), typeof(TickChart), defaultValue: Color.Green, defaultBindingMode: BindingMode.TwoWay, null, new BindableProperty.BindingPropertyChangedDelegate(OnTradeChartColorChanged));

        /// <summary>
        /// Xamarin.Forms data-bindable property for candlestick lower direction color
        /// </summary>
        public static readonly BindableProperty BarColorDownProperty = BindableProperty.Create(nameof(BarColorDown), typeof(Color), typeof(TickChart), defaultValue: Color.Red, defaultBindingMode: BindingMode.TwoWay, null, new BindableProperty.BindingPropertyChangedDelegate(OnTradeChartColorChanged));

        /// <summary>
        /// Xamarin.Forms data object "property changed" static event handler
        /// </summary>
        /// <param name="bindableObject">Chart whose color changed</param>
        /// <param name="oldValue">Old value</param>
        /// <param name="newValue">New value</param>
        public static void OnTradeChartColorChanged(BindableObject bindableObject, object oldValue, object newValue)
        {
            ((TradeChart)bindableObject).OnColorsChanged();
        }

        /// <summary>
        /// TradeChart class constructor
        /// </summary>
        public TradeChart()
        {
            // Auto-scroll starts on, so a freshly laid-out chart and each appended item show the
            // newest data at the right edge.
            _autoScroll = true;

            // The 40-pixel step goes into the main Y axis and from there into every added pane.
            // UpdatePaneMinMaxValues also halves it to size the touch threshold.
            _gridStep = 40;
            // Font size also drives layout: UpdatePanesLocation reserves two text rows under the
            // panes, so 12 leaves 24 pixels plus a 5-pixel margin.
            _gridFontSize = 12;

            // Zero precision applies to the main pane and to panes created through AddPane. Panes
            // built from a context take their precision from the context instead.
            _valuesPrecision = 0;
            // An item width of 20 pixels sets candle body width, dot radius, histogram thickness,
            // anchor circle radius, and the drag distance needed to scroll one item.
            _valuesDrawWidth = 20;

            // These strings are passed to DateTime.ToString for bottom axis labels and vertical
            // tool labels. The date format also sizes the spacing between axis labels.
            _dateFormat = "yyyy.MM.dd";
            _timeFormat = "HH:mm";

            // Keyed by touch id. Panning and tap detection act only while exactly one touch is
            // stored here.
            _touchDictionary = new Dictionary<long, SKPoint>();
            // -1 means no anchor is armed, so a one-finger drag pans instead of moving a tool
            // anchor.
            _selectedToolAnchor = -1;

            // main pane is created by default and can not be removed
            _mainPane = new ChartPane();
            // The main pane owns the XAxis object that every other pane reuses, so item width and
            // visible slot count are the same in all panes.
            _mainPane.XAxis = new XAxis();
            _mainPane.YAxis = new YAxis();
            _mainPane.XAxis.ItemWidth = _valuesDrawWidth;
            _mainPane.YAxis.Precision = _valuesPrecision;
            _mainPane.YAxis.AxisStep = _gridStep;
            // Item changes in the main pane's series go through ProcessSeriesItemChanged, which
            // may stretch the Y range or auto-scroll.
            _mainPane.SeriesItemChanged += ChartPane_SeriesItemChanged;

            // Index 0 of _panes is always the main pane; RemovePane refuses that index.
            _panes = new ChartPane[] { _mainPane };

            // A zero-size rectangle never matches a real device size, so the first paint always
            // runs the layout pass.
            _drawRect = new SKRect();

            // These match the bindable properties' default colors, so drawing looks the same
            // before any binding fires.
            _gridColor = SKColors.LightGray;
            _gridValuesColor = SKColors.Gray;

            _barColorUp = SKColors.Green;
            _barColorDown = SKColors.Red;

            // On iOS, MeasureText adds 4 pixels to every measured width. This widens label boxes
            // and the reserved right margin.
            if (Device.RuntimePlatform == "iOS")
            {
                _adjustFontWidth = 4;
            }

            // SkiaSharp raises OnTouch only while EnableTouchEvents is true, so panning and tool
            // editing depend on this line.
            EnableTouchEvents = true;
        }

        /// <summary>
        /// Callback of bound Xamarin.Forms Colors chandge event handler to apply changed colors
        /// </summary>
        internal void OnColorsChanged()
        {
            // All four colors are re-read together, whichever one changed, and a repaint applies
            // them. Pane layout is left as it is.
            _gridColor = GridColor.ToSKColor();
            _gridValuesColor = GridValuesColor.ToSKColor();

            _barColorUp = BarColorUp.ToSKColor();
            _barColorDown = BarColorDown.ToSKColor();

            InvalidateSurface();
        }

        /// <summary>
        /// Grid text size
        /// </summary>
        public int GridFontSize
        {
            get { return _gridFontSize; }
            // The setter neither repaints nor re-lays out. Text uses the new size at the next
            // paint, but pane heights keep the old reservation until _drawRect is reset.
            set { _gridFontSize = value; }
        }

        /// <summary>
        /// Grid color (data-binded method)
        /// </summary>
        public Color GridColor
        {
            // The value lives in the bindable property store. Setting it calls
            // OnTradeChartColorChanged, which copies it into the SKColor field used for drawing.
            get { return (Color)GetValue(GridColorProperty); }
            set { SetValue(GridColorProperty, value); }
        }

        /// <summary>
        /// Grid values text color (data-binded method)
        /// </summary>
        public Color GridValuesColor
        {
            get { return (Color)GetValue(GridValuesColorProperty); }
            set { SetValue(GridValuesColorProperty, value); }
        }

        /// <summary>
        /// Upper Candlestick color (data-binded to specify the upper candlestick color)
        /// </summary>
        public Color BarColorUp
        {
            get { return (Color)GetValue(BarColorUpProperty); }
            set { SetValue(BarColorUpProperty, value); }
        }

        /// <summary>
        /// Lower Candlestick color (data-binded method)
        /// </summary>
        public Color BarColorDown
        {
            get { return (Color)GetValue(BarColorDownProperty); }
            set { SetValue(BarColorDownProperty, value); }
        }

        /// <summary>
        /// Date string format for grid X axis and tooltips
        /// </summary>
        public string DateFormat
        {
            get { return _dateFormat; }
            // Used directly at each paint, so a change shows after the next repaint without a
            // relayout.
            set { _dateFormat = value; }
        }

        /// <summary>
        /// Time string format for grid X axis and tooltips
        /// </summary>
        public string TimeFormat
        {
            get { return _timeFormat; }
            set { _timeFormat = value; }
        }

        /// <summary>
        /// Automatic scrolling to last position for a new added quotation
        /// </summary>
        public bool AutoScroll
        {
            get { return _autoScroll; }
            // When off, new items no longer move the window. A relayout then resets the window to
            // item 0 instead of jumping to the newest items.
            set { _autoScroll = value; }
        }

        /// <summary>
        /// Main chart pane with X and Y axis (obligatory)
        /// </summary>
        public ChartPane MainPane 
        { 
            get { return _mainPane; } 
        }

        /// <summary>
        /// All chart panes (0-index is always Main Pane)
        /// </summary>
        public ChartPane[] Panes 
        { 
            // Adding or removing a pane replaces this array rather than changing it, so a caller
            // holding an earlier result keeps the old list.
            get { return _panes; }
        }

        /// <summary>
        /// First visible item index of main pane
        /// </summary>
        public int FirstVisibleItem
        {
            // Only this class changes it: through panning, ScrollToEnd, auto-scroll on item
            // changes, and relayout.
            get { return _firstVisibleItem; }
        }

        /// <summary>
        /// Last visible item index of main pane
        /// </summary>
        public int LastVisibleItem
        {
            // Counts a full window of slots, so it can pass the last real item: with
            // _firstVisibleItem 90 and 60 slots it returns 149 even if only 120 items exist.
            get { return _firstVisibleItem + _mainPane.XAxis.MaxItemsCount - 1; }
        }

        /// <summary>
        /// Set chart context
        /// </summary>
        /// <param name="chartContext">Chart context</param>
        public void SetContext(ITradeChartContext chartContext)
        {
            // Detaching the old context's handlers first stops its events from reaching this chart
            // after the switch.
            if (_chartContext != null)
            {
                _chartContext.DataChanged -= ChartContext_DataChanged;
                _chartContext.ToolsChanged -= ChartContext_ToolsChanged;
                _chartContext.SeriesChanged -= ChartContext_SeriesChanged;
                _chartContext = null;
            }

            // Series and tools are cleared and extra panes dropped even when the new context is
            // null, which leaves an empty main pane.
            _mainPane.ClearTools();
            _mainPane.ClearSeries();

            // Removing from the last index downward keeps the lower indexes valid while the array
            // shrinks. Index 0 is never removed.
            for (int index = _panes.Length - 1; index > 0; index--)
            {
                RemovePane(index);
            }

            // Zero size forces UpdatePanesLocation at the next paint, because the set of panes has
            // changed.
            _drawRect.Size = new SKSize();

            if (chartContext == null)
            {
                return;
            }

            // create the panes from chart context
            _chartContext = chartContext;
            _chartContext.DataChanged += ChartContext_DataChanged;
            _chartContext.ToolsChanged += ChartContext_ToolsChanged;
            _chartContext.SeriesChanged += ChartContext_SeriesChanged;

            // Only the length of the order array is used here. Entry 0 fills the main pane, each
            // further entry gets a new 30-percent pane, and series and precision are fetched by
            // position.
            int[] paneOrders = chartContext.GetPaneOrders();

            for (int index = 0; index < paneOrders.Length; index++)
            {
                ChartPane pane = _mainPane;

                if (index != 0)
                {
                    pane = new ChartPane();
                    pane.RequestHeightPercent = 30;
                    // Sharing the main pane's XAxis keeps every pane scrolled and spaced in step
                    // with the main pane.
                    pane.XAxis = _mainPane.XAxis;
                    pane.YAxis = new YAxis();
                    pane.YAxis.AxisStep = _mainPane.YAxis.AxisStep;
                    pane.YAxis.Precision = chartContext.GetPrecision(index);
                    pane.SeriesItemChanged += ChartPane_SeriesItemChanged;
                    // Concat and ToArray build a new array each time, keeping pane positions equal
                    // to the context's positions.
                    _panes = _panes.Concat(new ChartPane[] { pane }).ToArray();
                }

                ChartSeries[] chartSeries = chartContext.GetChartSeries(index);
                // The main pane gets its series here too, since it stands in for position 0.
                pane.AddSeries(chartSeries);
            }

            // Tools are loaded for the main pane only; DrawTools and the touch handling also look
            // only at the main pane.
            _mainPane.AddTools(chartContext.GetChartTools(0));
            InvalidateSurface();
        }

        /// <summary>
        /// Data changed event handler of connected chart context
        /// </summary>
        /// <param name="sender">The chart context which raised the event</param>
        /// <param name="e">Event args</param>
        private void ChartContext_DataChanged(object sender, EventArgs e)
        {
            // Data changes can alter value ranges and label needs, so the next paint redoes the
            // layout and min/max values.
            _drawRect.Size = new SKSize();
            // Each pane's position indexes the order array, and the order found is passed to
            // GetPrecision. The array must therefore have at least as many entries as there are
            // panes.
            int[] paneOrders = _chartContext.GetPaneOrders();
            for (int index = 0; index < _panes.Length; index++)
            {
                int paneOrder = paneOrders[index];
                _panes[index].YAxis.Precision = _chartContext.GetPrecision(paneOrder);
            }
            // Scrolling happens before the repaint. The relayout at paint then resets the window
            // and scrolls again if auto-scroll is on.
            ScrollToEnd();
            InvalidateSurface();
        }

        /// <summary>
        /// Tools change event handler of connected chart context
        /// </summary>
        /// <param name="sender">The chart context which raised the event</param>
        /// <param name="e">Event args</param>
        private void ChartContext_ToolsChanged(object sender, ToolsChangedEventArgs e)
        {
            // Change types other than Add and Remove only cause the repaint below.
            switch (e.ChangeType)
            {
                case ToolChangeType.Add:
                    _mainPane.AddTools(e.Tools);
                    break;
                case ToolChangeType.Remove:
                    _mainPane.RemoveTools(e.Tools);
                    break;
            }
            InvalidateSurface();
        }

        /// <summary>
        /// Series change event handler of connected chart context
        /// </summary>
        /// <param name="sender">The chart context which raised the event</param>
        /// <param name="e">Event args</param>
        private void ChartContext_SeriesChanged(object sender, SeriesChangedEventArgs e)
        {
            // LastUpdate sends only the newest item of each listed series down the same path as
            // pane item events. This lets a new tick stretch the Y range without a full rescan.
            if (e.ChangeType == SeriesChangeType.LastUpdate)
            {
                // The event's pane order is turned into a pane index. Orders that map past the
                // current panes are ignored.
                int paneIndex = _chartContext.GetPaneIndex(e.PaneOrder);
                if (paneIndex < _panes.Length)
                {
                    ChartPane pane = _panes[paneIndex];
                    foreach (ChartSeries series in e.Series)
                    {
                        int itemIndex = series.ItemsCount - 1;
                        // Indicator series are read with GetValueReversed, the same accessor the
                        // indicator drawers use. Other series are read with GetValue.
                        if (series is IndicatorSeries)
                            ProcessSeriesItemChanged(pane, series, itemIndex, series.GetValueReversed(itemIndex));
                        else ProcessSeriesItemChanged(pane, series, itemIndex, series.GetValue(itemIndex));
                    }
                }
            }
            else if (e.ChangeType == SeriesChangeType.FullUpdate)
            {
                // FullUpdate rescans every series of the pane over the visible window, so the
                // range can shrink as well as grow.
                int paneIndex = _chartContext.GetPaneIndex(e.PaneOrder);
                if (paneIndex < _panes.Length)
                {
                    ChartPane pane = _panes[paneIndex];
                    UpdatePaneMinMaxValues(pane);
                    InvalidateSurface();
                }
            }
            else
            {
                switch (e.ChangeType)
                {
                    case SeriesChangeType.Add:
                        {
                            int paneIndex = _chartContext.GetPaneIndex(e.PaneOrder);
                            if (paneIndex < _panes.Length)
                            {
                                ChartPane pane = _panes[paneIndex];
                                pane.AddSeries(e.Series);
                            }
                            else
                            {
                                // A pane order with no pane yet gets a new 30-percent pane at the
                                // bottom. AddPane already resets the layout and repaints.
                                paneIndex = AddPane(30);
                                ChartPane pane = _panes[paneIndex];
                                // Precision is looked up by pane order, replacing the default
                                // precision AddPane assigned.
                                pane.YAxis.Precision = _chartContext.GetPrecision(e.PaneOrder);
                                pane.AddSeries(e.Series);
                            }
                        }
                        break;
                    case SeriesChangeType.Remove:
                        {
                            bool paneRemoved = false;

                            // Each removed series is searched for in every pane. A pane left with
                            // no series is removed.
                            foreach (ChartSeries series in e.Series)
                            {
                                for (int index = 0; index < _panes.Length; index++)
                                {
                                    if (_panes[index].Series.Contains(series))
                                    {
                                        _panes[index].RemoveSeries(series);

                                        if (_panes[index].Series.Length == 0)
                                        {
                                            // RemovePane ignores index 0, so the main pane stays
                                            // even when it is emptied.
                                            RemovePane(index);
                                            paneRemoved = true;
                                        }
                                    }
                                }
                            }

                            if (paneRemoved)
                            {
                                // Resetting the size makes the next paint share the freed height
                                // among the remaining panes.
                                _drawRect.Size = new SKSize();
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Add translucent chart panel to the bottom of chart canvas for new series (main chart pane can not be removed)
        /// </summary>
        /// <param name="heightPercent">Pane height in display size percents (0.. 100)</param>
        /// <returns>Added pane index</returns>
        public int AddPane(int heightPercent)
        {
            // The new pane shares the main X axis but gets its own Y axis, with the main step and
            // the default precision.
            ChartPane chartPanel = new ChartPane();
            chartPanel.RequestHeightPercent = heightPercent;
            chartPanel.XAxis = _mainPane.XAxis;
            chartPanel.YAxis = new YAxis();
            chartPanel.YAxis.Precision = _valuesPrecision;
            chartPanel.YAxis.AxisStep = _mainPane.YAxis.AxisStep;
            chartPanel.SeriesItemChanged += ChartPane_SeriesItemChanged;

            // New panes go at the bottom, because UpdatePanesLocation stacks panes in array order.
            _panes = _panes.Concat(new ChartPane[] { chartPanel }).ToArray();
            // Resetting the size before the repaint triggers a layout pass that includes the new
            // pane's requested height.
            _drawRect.Size = new SKSize();
            InvalidateSurface();

            // The returned index holds only until a pane earlier in the array is removed, since
            // RemovePane shifts later panes down by one.
            return _panes.Length - 1;
        }

        /// <summary>
        /// Remove translucent chart panel from the bottom of chart canvas of added series (main chart pane can not be removed)
        /// </summary>
        /// <param name="index">Pane index to be removed</param>
        public bool RemovePane(int index)
        {
            // Index 0 is the main pane and is never removed; out-of-range indexes also return
            // false.
            if (index == 0 || index >= _panes.Length)
                return false;

            ChartPane chartPanel = _panes[index];
            // Clearing the series and unhooking the handler stop the removed pane from sending
            // item events back into the chart.
            chartPanel.ClearSeries();
            chartPanel.SeriesItemChanged -= ChartPane_SeriesItemChanged;

            List<ChartPane> panes = _panes.ToList();
            panes.RemoveAt(index);
            _panes = panes.ToArray();

            return true;
        }

        /// <summary>
        /// Scroll chart to last item position
        /// </summary>
        public void ScrollToEnd()
        {
            // The longest main-pane series sets the end. For example, 150 items with 60 slots puts
            // item 90 first, so items 90 to 149 fill the window.
            if (_mainPane.Series.Length != 0 && _mainPane.XAxis != null)
            {
                int itemsCount = _mainPane.Series.Max(s => s.ItemsCount);
                if (itemsCount > _mainPane.XAxis.MaxItemsCount)
                {
                    _firstVisibleItem = itemsCount - _mainPane.XAxis.MaxItemsCount;
                }
                else
                {
                    // When all items fit, the window starts at 0 and the right part of the pane
                    // stays empty.
                    _firstVisibleItem = 0;
                }
            }
        }

        /// <summary>
        /// Get chart item index of the first item at or after the specified time
        /// </summary>
        /// <param name="time">Time to find</param>
        /// <returns>Item index (-1 if main pane has no series)</returns>
        private int GetQuotationIndex(DateTime time)
        {
            // Only the first main-pane series supplies times, and the scan runs linearly from its
            // first item.
            if (_mainPane.Series.Length != 0)
            {
                ChartSeries cs = _mainPane.Series[0];
                for (int i = 0; i < cs.ItemsCount; i++)
                {
                    // Returns the first item at or after the target time: with items at 10:00,
                    // 10:05 and 10:10, a 10:03 target gives index 1.
                    if (cs.GetTime(i) >= time)
                    {
                        return i;
                    }
                }
                // A time later than every item snaps to the last item, so such tools draw at the
                // right end. A main pane without series gives -1.
                return cs.ItemsCount - 1;
            }
            return -1;
        }

        /// <summary>
        /// Convert chart canvas touch coordinated to a chart point
        /// </summary>
        /// <param name="pane">Pane for which to convert to chart point</param>
        /// <param name="x">Chart canvas axis X value</param>
        /// <param name="y">Chart canvas axis Y value</param>
        /// <returns>Chart point for indexed candlestick time and its value from quotation</returns>
        private ChartToolPoint GetChartPoint(ChartPane pane, int x, int y)
        {
            // Only points inside a pane that has series are converted. Everything else returns
            // null, which the touch code treats as a miss.
            if (pane.Series.Length != 0 && pane.IsPointInside(x, y))
            {
                // Canvas coordinates are made relative to the pane origin before the axes turn
                // them into a slot index and a value.
                int itemIndex = pane.XAxis.GetItemIndex(x - pane.X);
                // The slot index is offset by _firstVisibleItem to reach the series item. A
                // DateTime.MinValue time from GetTime is treated as no item at that spot.
                DateTime itemTime = pane.Series.First().GetTime(_firstVisibleItem + itemIndex);
                if (itemTime != DateTime.MinValue)
                {
                    decimal itemValue = pane.YAxis.GetItemValue(y - pane.Y);
                    return new ChartToolPoint() { Time = itemTime, Value = itemValue };
                }
            }
            return null;
        }

        /// <summary>
        /// Select specified tool for editing and save its current edit state
        /// </summary>
        /// <param name="tool">Tool to select</param>
        /// <param name="anchorIndex">Tool selected anchour index</param>
        private void SelectTool(ChartTool tool, int anchorIndex)
        {
            // The anchor index is stored even when the selection itself does not change. This lets
            // a tap re-arm anchor 0 of the tool already selected.
            _selectedToolAnchor = anchorIndex;

            if (_selectedTool != null)
            {
                // State flips and a repaint happen only when the selection really changes: the old
                // tool returns to Normal, and the new one, if any, enters Edit so its anchor
                // circles draw.
                if (_selectedTool != tool)
                {
                    _selectedTool.State = ChartToolState.Normal;
                    _selectedTool = tool;
                    if (_selectedTool != null)
                    {
                        _selectedTool.State = ChartToolState.Edit;
                    }
                    InvalidateSurface();
                }
            }
            else
            {
                // With nothing selected before, selecting null changes only the anchor index.
                _selectedTool = tool;
                if (_selectedTool != null)
                {
                    _selectedTool.State = ChartToolState.Edit;
                    InvalidateSurface();
                }
            }
        }

        /// <summary>
        /// Process any multitouch move event from from the form canvas to pan the chart or move selected tool
        /// </summary>
        /// <param name="e">Event arguments</param>
        protected override void OnTouch(SKTouchEventArgs e)
        {
            base.OnTouch(e);

            switch (e.ActionType)
            {
                case SKTouchAction.Pressed:
                    // Each new touch is recorded by id. The stored point is the reference for drag
                    // offsets and tap detection.
                    _touchDictionary[e.Id] = e.Location;

                    // Anchor hit testing runs only for the first finger down; further fingers are
                    // recorded but not tested.
                    if (_touchDictionary.Count == 1)
                    {
                        // check the hit of any tool anchors
                        ChartToolPoint point = GetChartPoint(_mainPane, (int) e.Location.X, (int) e.Location.Y);
                        // A press outside the main pane, or on a pane without series, deselects
                        // whatever was selected.
                        if (point != null)
                        {
                            // Only the already selected tool's anchors can be grabbed. Hitting one
                            // arms that anchor, and hitting another tool's anchor counts as a
                            // miss. Any anchor hit with nothing selected stops the loop and leaves
                            // the selection unchanged.
                            int hit = -1;
                            foreach (ChartTool tool in _mainPane.Tools)
                            {
                                hit = tool.CheckAnchorHit(point, _touchThreshold);
                                if (hit >= 0)
                                {
                                    if (_selectedTool == null)
                                    {
                                        break;
                                    }
                                    else
                                    {
                                        if (_selectedTool == tool)
                                        {
                                            _selectedToolAnchor = hit;
                                        }
                                        else
                                        {
                                            hit = -1;
                                        }
                                        break;
                                    }
                                }
                            }
                            // A miss deselects the tool and clears the anchor, so the following
                            // drag pans.
                            if (hit < 0) SelectTool(null, -1);
                        }
                        else
                        {
                            // deselect any selected tool
                            SelectTool(null, -1);
                        }
                    }
                    break;

                case SKTouchAction.Moved:
                    // Moves are handled only for a single touch recorded on press; gestures with
                    // two or more fingers do nothing here.
                    if (_touchDictionary.Keys.Count == 1 && _touchDictionary.TryGetValue(e.Id, out SKPoint location) && _mainPane.XAxis != null)
                    {
                        // The X distance is cast to int before dividing by ItemWidth, so the
                        // offset truncates toward zero: a 45-pixel drag with 20-pixel items
                        // scrolls 2 items, and 19 pixels scrolls none.
                        int xOffset = (int)(e.Location - location).X / _mainPane.XAxis.ItemWidth;

                        // any tool anchor moved
                        if (_selectedToolAnchor >= 0)
                        {
                            // While an anchor is armed, the finger drags that anchor to the chart
                            // point under it instead of panning the chart.
                            ChartToolPoint point = GetChartPoint(_mainPane, (int)e.Location.X, (int)e.Location.Y);
                            if (point != null)
                            {
                                // The anchor receives the item time and axis value under the
                                // finger. Moves outside the main pane return no point and leave
                                // the anchor where it was.
                                _selectedTool.UpdateAnchor(_selectedToolAnchor, point);
                                InvalidateSurface();
                            }
                        }
                        // panning, when canvas doesn't contains tools or not found
                        else if (xOffset != 0)
                        {
                            // The reference point moves only after at least one whole item of
                            // travel. Smaller moves therefore add up across events instead of
                            // being lost.
                            _touchDictionary[e.Id] = e.Location;

                            // Dragging right gives a positive offset and moves the window back in
                            // time; dragging left moves it toward newer items.
                            int firstVisible = _firstVisibleItem - xOffset;
                            if (firstVisible < 0)
                            {
                                firstVisible = 0;
                            }
                            int maxCount = _mainPane.Series.Length != 0 ? _mainPane.Series.Max(series => series.ItemsCount) : 0;
                            // The start may not come within ten items of the end of the longest
                            // series. With 100 items, a start of 91 is rejected and the old start
                            // kept, rather than clamped to 90.
                            if (firstVisible > maxCount - 10)
                            {
                                firstVisible = _firstVisibleItem;
                            }
                            // Every pane's Y range is rescanned for the new window. The main
                            // pane's rescan also refreshes the touch threshold.
                            if (firstVisible != _firstVisibleItem)
                            {
                                _firstVisibleItem = firstVisible;
                                foreach (ChartPane pane in _panes)
                                {
                                    UpdatePaneMinMaxValues(pane);
                                }
                                InvalidateSurface();
                            }
                        }
                    }
                    break;

                case SKTouchAction.Released:
                    // A release counts as a tap only with one recorded touch and under 3 pixels of
                    // travel on each axis from the stored point.
                    if (_touchDictionary.Count == 1 && _touchDictionary.TryGetValue(e.Id, out SKPoint location2))
                    {
                        SKPoint vector = e.Location - location2;
                        if (Math.Abs(vector.X) < 3 && Math.Abs(vector.Y) < 3)
                        {
                            // check the hit of any tool
                            ChartToolPoint point = GetChartPoint(_mainPane, (int) location2.X, (int) location2.Y);
                            // Tap hit testing uses the stored point rather than the release point.
                            if (point != null)
                            {
                                int hit = -1;
                                // The first tool whose body is hit is selected, with anchor 0
                                // armed. If no tool is hit, the selection and the anchor are
                                // cleared.
                                foreach (ChartTool tool in _mainPane.Tools)
                                {
                                    if (tool.CheckToolHit(point, _touchThreshold))
                                    {
                                        SelectTool(tool, hit = 0);
                                        break;
                                    }
                                }
                                if (hit < 0) SelectTool(null, hit);
                            }
                        }
                    }
                    // The touch is forgotten in every case, including taps and anchor drags, so
                    // the dictionary holds only fingers still down.
                    _touchDictionary.Remove(e.Id);
                    break;
            }
            // Every touch event is marked handled, including those that changed nothing.
            e.Handled = true;
        }

        /// <summary>
        /// Draw canvas
        /// </summary>
        /// <param name="e">Canvas notification</param>
        protected override void OnPaintSurface(SKPaintSurfaceEventArgs e)
        {
            base.OnPaintSurface(e);

            SKCanvas canvas = e.Surface.Canvas;
            SKRectI deviceBounds = canvas.DeviceClipBounds;
            // The whole surface is cleared and redrawn on each paint; nothing is kept between
            // frames.
            canvas.Clear();

            // Any size mismatch, including the zero size set to force a relayout, runs the layout
            // pass before drawing.
            if (_drawRect.Width != deviceBounds.Width || _drawRect.Height != deviceBounds.Height)
            {
                _drawRect.Right = deviceBounds.Width;
                _drawRect.Bottom = deviceBounds.Height;
                UpdatePanesLocation(canvas);
            }

            // Drawing order sets the stacking: grid under the series, tools over the series, and
            // series headers last on top.
            DrawGrid(canvas);
            DrawChart(canvas);
            DrawTools(canvas);
            DrawHeaders(canvas);
        }

        /// <summary>
        /// Series item changed event handler
        /// </summary>
        /// <param name="sender">Chart pane which event raised for</param>
        /// <param name="e">Event args</param>
        private void ChartPane_SeriesItemChanged(object sender, ItemChangedEventArgs e)
        {
            // Pane events carry the changed item's index and value. ProcessSeriesItemChanged
            // handles a negative index as a bulk change.
            ProcessSeriesItemChanged((ChartPane)sender, e.Series, e.ItemIndex, e.ItemValue);
        }

        /// <summary>
        /// Extraction of series item changed event handler
        /// </summary>
        /// <param name="pane">Chart pane which event raised for</param>
        /// <param name="series">Changed series</param>
        /// <param name="itemIndex">Changed item index</param>
        /// <param name="itemValue">Changed item value</param>
        private void ProcessSeriesItemChanged(ChartPane pane, ChartSeries series, int itemIndex, decimal itemValue)
        {
            if (itemIndex >= 0)
            {
                // Single-item changes outside the visible window are ignored, unless the series
                // holds one item or none. With the window at 90 and 60 slots, only items 90 to 149
                // pass.
                if (series.ItemsCount > 1)
                {
                    if (itemIndex < _firstVisibleItem)
                    {
                        return;
                    }
                    else if (itemIndex >= _firstVisibleItem + pane.XAxis.MaxItemsCount)
                    {
                        return;
                    }
                }

                ChartLineStyle lineStyle = series.GetLineStyle();
                if (lineStyle != null)
                {
                    // Lines that are not ShowAlways never stretch the axis, so they only need a
                    // repaint; nor does an indicator item without a value (-1).
                    if (!lineStyle.ShowAlways || (series is IndicatorSeries && itemValue == -1))
                    {
                        InvalidateSurface();
                        return;
                    }
                }

                // check if an updated value modified the chart Y axis min or max bound values
                if (itemValue > pane.YAxis.MaxValue)
                {
                    // The range only grows here: a new high of 107 over a max of 105 raises the
                    // max to 107. Lower values do not shrink it until a full rescan.
                    pane.YAxis.SetMinMaxValues(pane.YAxis.MinValue, itemValue);
                }
                // An item reported as decimal.MinValue never lowers the minimum.
                if (itemValue < pane.YAxis.MinValue && itemValue != decimal.MinValue)
                {
                    pane.YAxis.SetMinMaxValues(itemValue, pane.YAxis.MaxValue);
                }
            }
            else
            {
                // main pane removed all items or added new one - update min value, max value and scroll to last item
                if (pane == _mainPane && series != null)
                {
                    // Auto-scroll runs only when the item count lies outside the current window.
                    // With the window at 90 and 60 slots, a count of 151 (over 150) rescrolls to
                    // start at 91, and a count shrunk to 90 or fewer also rescrolls.
                    int itemsCount = series.ItemsCount;
                    if (itemsCount > 1 && _autoScroll)
                    {
                        if (itemsCount <= _firstVisibleItem || itemsCount > _firstVisibleItem + pane.XAxis.MaxItemsCount)
                        {
                            // Resetting to 0 first leaves the window at the start if ScrollToEnd
                            // finds no main-pane series.
                            _firstVisibleItem = 0;
                            ScrollToEnd();
                        }
                    }
                }
                // A bulk change rescans this pane's visible range, so the range can shrink as well
                // as grow.
                UpdatePaneMinMaxValues(pane);
            }

            InvalidateSurface();
        }

        /// <summary>
        /// Update all panes X and Y axis location and size in pixels from canvas
        /// </summary>
        private void UpdatePanesLocation(SKCanvas canvas)
        {
            // The right margin is the width of a sample label in the grid font, plus the platform
            // adjustment, plus 5 pixels. The value labels from DrawGrid and the value boxes are
            // drawn in this margin.
            int labelTextWidth = MeasureText(canvas, "-99.999999", _gridFontSize);
            int chartWidth = (int)_drawRect.Width - labelTextWidth - 5;
            // The bottom keeps room for two text rows and 5 pixels: a 600-pixel canvas with a
            // 12-pixel font leaves 571 pixels for all panes.
            int chartHeight = (int)_drawRect.Height - _gridFontSize * 2 - 5;

            if (_panes.Length == 1)
            {
                // A lone main pane takes the full width and height computed above, starting at (1,
                // 1).
                _mainPane.SetLocation(1, 1, (int)(_drawRect.Width - Math.Abs(labelTextWidth)) - 5, (int)(_drawRect.Height - _gridFontSize * 2) - 5);
            }
            else
            {
                // Extra panes request percentages of the total height. The main pane keeps the
                // remainder, but never less than 30 percent.
                int extendHeight = _panes.Skip(1).Sum(p => p.RequestHeightPercent);
                int usePercent = 100 - extendHeight;
                if (usePercent < 30)
                {
                    usePercent = 30;
                }
                // With two extra panes at 30 percent each, usePercent is 40, and the main pane
                // gets 571 * 40 / 100 = 228 pixels.
                _mainPane.SetLocation(1, 1, chartWidth, chartHeight * usePercent / 100);
                ChartPane prev = _mainPane;

                // The leftover height is split among the extra panes by their share of the
                // requested total: 343 pixels gives each 30-percent pane 343 * 30 / 60 = 171.
                // Three 40-percent panes would clamp the main pane to 30 percent and get 400 * 40
                // / 120 = 133 each.
                int extendPaneHeight = chartHeight - _mainPane.Height;
                foreach (ChartPane pane in _panes.Skip(1))
                {
                    // Each extra pane starts right below the previous one, so panes stack without
                    // gaps in array order.
                    pane.SetLocation(1, prev.Y + prev.Height, chartWidth, extendPaneHeight * pane.RequestHeightPercent / extendHeight);
                    prev = pane;
                }
            }

            // Relayout always resets the window: with auto-scroll on it jumps to the newest items,
            // otherwise it starts at item 0.
            _firstVisibleItem = 0;
            if (_autoScroll)
            {
                ScrollToEnd();
            }
            // Value ranges are recomputed last because they depend on the new window. The main
            // pane's pass also refreshes the touch threshold.
            foreach (ChartPane pane in _panes)
            {
                UpdatePaneMinMaxValues(pane);
            }
        }

        /// <summary>
        /// Update pane min & max axis Y values from series and modify chart tools drawing touch threshold on main pane only
        /// </summary>
        /// <param name="pane">Processing pane</param>
        private void UpdatePaneMinMaxValues(ChartPane pane)
        {
            // Panes without series or axes keep their previous range.
            if (pane.Series.Length != 0 && pane.XAxis != null && pane.YAxis != null)
            {
                decimal minValue = decimal.MaxValue;
                decimal maxValue = decimal.MinValue;

                foreach (ChartSeries series in pane.Series)
                {
                    ChartLineStyle lineStyle = series.GetLineStyle();
                    // A series whose line style is not ShowAlways counts only while nothing has
                    // been collected yet, so it widens the range only when it comes first. Series
                    // without a line style always count.
                    if (lineStyle == null || lineStyle.ShowAlways || minValue == decimal.MaxValue)
                    {
                        // Each series is asked for its extremes between the window start and the
                        // start plus the slot count, the same window the draw loops walk.
                        minValue = Math.Min(minValue, series.GetMinValue(_firstVisibleItem, _firstVisibleItem + pane.XAxis.MaxItemsCount));
                        maxValue = Math.Max(maxValue, series.GetMaxValue(_firstVisibleItem, _firstVisibleItem + pane.XAxis.MaxItemsCount));
                    }
                }

                // The axis changes only when some series contributed, so a pane whose series were
                // all skipped keeps its old range.
                if (minValue != decimal.MaxValue && maxValue != decimal.MinValue)
                {
                    pane.YAxis.SetMinMaxValues(minValue, maxValue);
                }
            }

            if (pane == _mainPane)
            {
                // The touch threshold is the value span covered by half a grid step of pixels.
                // With a 40-pixel step it is the value difference between pixel 0 and pixel 20, so
                // hit tolerance follows the current scale of the price axis.
                decimal firstLabel = _mainPane.YAxis.GetItemValue(0);
                decimal secondLabel = _mainPane.YAxis.GetItemValue(_mainPane.YAxis.AxisStep / 2);
                _touchThreshold = Math.Abs(firstLabel - secondLabel);
            }
        }

        /// <summary>
        /// Draw pane frames, axis grid lines and axis values
        /// </summary>
        /// <param name="canvas">Canvas to draw on</param>
        private void DrawGrid(SKCanvas canvas)
        {
            // A third of the font size moves each label's baseline down, so the text sits roughly
            // centered on its grid line.
            int textY = _gridFontSize / 3;
            SKPaint linePaint = new SKPaint() { Color = _gridColor, Style = SKPaintStyle.Stroke, IsAntialias = true, StrokeWidth = 2 };
            SKPaint textPaint = new SKPaint() { Color = _gridValuesColor, Style = SKPaintStyle.Fill, IsAntialias = true, TextSize = _gridFontSize };

            foreach (ChartPane pane in _panes)
            {
                // Pane frames use a solid 2-pixel stroke before the paint is switched to thin
                // dashes for the grid lines.
                canvas.DrawRect(pane.X, pane.Y, pane.Width, pane.Height, linePaint);
            }

            // right side axis values
            linePaint.StrokeWidth = 1;
            linePaint.StrokeCap = SKStrokeCap.Square;
            // Grid lines use 5-pixel dashes with 5-pixel gaps, starting at a phase of 20.
            linePaint.PathEffect = SKPathEffect.CreateDash(new float[] { 5, 5 }, 20);
            foreach (ChartPane pane in _panes)
            {
                // The first and last marks of each axis get neither a grid line nor a label.
                for (int i = 1; i < pane.YAxis.Marks.Length - 1; i++)
                {
                    decimal value = pane.YAxis.Marks[i];
                    // Marks are converted to pixels upward from the pane bottom. Each label sits 5
                    // pixels right of the pane frame, in the reserved margin.
                    int drawY = pane.Y + pane.Height - pane.YAxis.GetY(value);
                    canvas.DrawLine(pane.X, drawY, pane.Width, drawY, linePaint);
                    canvas.DrawText(value.ToString(pane.YAxis.ValueFormat), new SKPoint(pane.X + pane.Width + 5, drawY + textY), textPaint);
                }
            }

            // bottom axis values
            if (_mainPane.Series.Length == 0)
            {
                // Without a main-pane series, or with an empty first series, no time labels or
                // vertical grid lines are drawn.
                return;
            }
            ChartSeries first = _mainPane.Series.First();
            if (first.ItemsCount == 0)
            {
                return;
            }

            // Label spacing comes from the width of the current date in the date format plus 10
            // pixels, but is never less than one item width.
            string testString = DateTime.Now.ToString(_dateFormat);
            int maxTextWidth = Math.Max(MeasureText(canvas, testString, _gridFontSize) + 10, _mainPane.XAxis.ItemWidth);
            // Starting one spacing to the left lets any slot with a positive x take the first
            // label.
            int prevTimeX = -maxTextWidth;

            int startY = _panes.Last().Y + _panes.Last().Height;
            for (int i = 0; i < _mainPane.XAxis.MaxItemsCount; i++)
            {
                int drawX = _mainPane.X + _mainPane.XAxis.GetX(i);
                // A slot gets a label and a vertical line only once it lies more than one spacing
                // past the last labelled slot. With 80-pixel spacing and items about 20 pixels
                // apart, that is roughly every fifth slot.
                if (drawX > prevTimeX + maxTextWidth)
                {
                    prevTimeX = drawX;
                    // Slots past the last item still get grid lines, but no text.
                    if (_firstVisibleItem + i < first.ItemsCount)
                    {
                        DateTime value = first.GetTime(_firstVisibleItem + i);
                        // Time goes on the first text row below the last pane and date on the
                        // second, the two rows reserved by UpdatePanesLocation.
                        canvas.DrawText(value.ToString(_timeFormat), new SKPoint(drawX - 2, startY + _gridFontSize + 2), textPaint);
                        canvas.DrawText(value.ToString(_dateFormat), new SKPoint(drawX - 2, startY + _gridFontSize * 2 + 4), textPaint);
                    }
                    // Vertical lines run from the main pane top through all panes to 2 pixels
                    // below the last pane. The first slot gets only a short tick below the bottom.
                    if (i > 0)
                    {
                        canvas.DrawLine(drawX, _mainPane.Y, drawX, startY + 2, linePaint);
                    }
                    else
                    {
                        canvas.DrawLine(drawX, startY, drawX, startY + 2, linePaint);
                    }
                }
            }
        }

        /// <summary>
        /// Draw series headers on the top left corner in their line color
        /// </summary>
        /// <param name="canvas">Canvas to draw on</param>
        private void DrawHeaders(SKCanvas canvas)
        {
            SKPaint textPaint = new SKPaint() { Style = SKPaintStyle.Fill, IsAntialias = true, TextSize = _gridFontSize };
            foreach (ChartPane pane in _panes)
            {
                if (pane.Series.Length == 0)
                {
                    continue;
                }

                // Headers stack down from each pane's top left at 1.2 font sizes per row: with a
                // 12-pixel font, rows sit 14.4, 28.8 and so on below pane.Y + 2.
                int index = 1;
                foreach (ChartSeries series in pane.Series)
                {
                    // Series without a header or without a line style take no row, so the next
                    // header moves up into the gap.
                    if (!string.IsNullOrEmpty(series.Header))
                    {
                        ChartLineStyle lineStyle = series.GetLineStyle();
                        if (lineStyle != null)
                        {
                            textPaint.Color = lineStyle.LineColor.ToSKColor();
                            canvas.DrawText(series.Header, pane.X + 5, pane.Y + 2 + index * _gridFontSize * 1.2f, textPaint);
                            index++;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draw chart candlesticks and lines for its series
        /// </summary>
        /// <param name="canvas">Canvas to draw on</param>
        private void DrawChart(SKCanvas canvas)
        {
            foreach (ChartPane pane in _panes)
            {
                if (pane.Series.Length != 0)
                {
                    foreach (ChartSeries series in pane.Series)
                    {
                        // Series are drawn by type in the pane's series order, so later series
                        // paint over earlier ones. Types not listed are skipped.
                        switch (series.SeriesType)
                        {
                            case ChartSeriesType.Bar:
                                DrawBars(canvas, pane, series);
                                break;
                            case ChartSeriesType.Candlestick:
                                DrawCandlesticks(canvas, pane, series);
                                break;
                            case ChartSeriesType.FilledCandlestick:
                                DrawFilledCandlesticks(canvas, pane, series);
                                break;
                            case ChartSeriesType.Tick:
                                DrawTickLine(canvas, pane, series);
                                break;
                            case ChartSeriesType.HorizontalLine:
                                DrawHorizontalLine(canvas, pane, series);
                                break;
                            case ChartSeriesType.IndicatorDot:
                                DrawIndicatorDot(canvas, pane, series);
                                break;
                            case ChartSeriesType.IndicatorLine:
                                DrawIndicatorLine(canvas, pane, series);
                                break;
                            case ChartSeriesType.IndicatorDashLine:
                                DrawIndicatorDashLine(canvas, pane, series);
                                break;
                            case ChartSeriesType.IndicatorRangeLine:
                                DrawIndicatorRangeLine(canvas, pane, series);
                                break;
                            case ChartSeriesType.IndicatorPriceLine:
                                DrawIndicatorPriceLine(canvas, pane, series);
                                break;
                            case ChartSeriesType.IndicatorHistogram:
                                DrawIndicatorHistogram(canvas, pane, series);
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draw chart bars series
        /// </summary>
        /// <param name="canvas">Canvas to draw on</param>
        private void DrawBars(SKCanvas canvas, ChartPane pane, ChartSeries series)
        {
            // charBase is the pane's bottom edge. Axis offsets are subtracted from it because
            // canvas Y grows downward.
            int charBase = pane.Y + pane.Height;
            // Open and close ticks are half an item minus 2 pixels long: 8 pixels for 20-pixel
            // items.
            int tickWidth = pane.XAxis.ItemWidth / 2 - 2;

            SKPaint barPaintUp = new SKPaint()
            {
                Color = _barColorUp,
                Style = SKPaintStyle.Fill,
                IsAntialias = false,
                StrokeWidth = 2
            };

            SKPaint barPaintDown = new SKPaint()
            {
                Color = _barColorDown,
                Style = SKPaintStyle.Fill,
                IsAntialias = false,
                StrokeWidth = 2
            };

            // Slot i and item index advance together from the window start and stop at the slot
            // count or the series end, whichever comes first. The other series drawers follow the
            // same pattern.
            for (int i = 0, index = _firstVisibleItem; i < pane.XAxis.MaxItemsCount && index < series.ItemsCount; i++, index++)
            {
                decimal open = series.GetOpen(index);
                decimal high = series.GetHigh(index);
                decimal low = series.GetLow(index);
                decimal close = series.GetClose(index);

                int x = pane.X + pane.XAxis.GetX(i);
                int openY = charBase - pane.YAxis.GetY(open);
                int closeY = charBase - pane.YAxis.GetY(close);

                // An unchanged close counts as down, so bars with close equal to open use the down
                // color.
                SKPaint barPaint = close > open ? barPaintUp : barPaintDown;
                // Each bar is a line from low to high, with the open tick to its left and the
                // close tick to its right.
                canvas.DrawLine(x, charBase - pane.YAxis.GetY(low), x, charBase - pane.YAxis.GetY(high), barPaint);
                canvas.DrawLine(x - tickWidth, openY, x, openY, barPaint);
                canvas.DrawLine(x, closeY, x + tickWidth, closeY, barPaint);
            }
        }

        /// <summary>
        /// Draw chart candlestick series
        /// </summary>
        /// <param name="canvas">Canvas to draw on</param>
        private void DrawCandlesticks(SKCanvas canvas, ChartPane pane, ChartSeries series)
        {
            int charBase = pane.Y + pane.Height;
            // Bodies extend halfItemSize on each side of the center: 8 pixels for 20-pixel items,
            // 16 wide in all.
            int halfItemSize = pane.XAxis.ItemWidth / 2 - 2;
            int fullItemSize = halfItemSize * 2;

            SKPaint barPaintUp = new SKPaint()
            {
                Color = _barColorUp,
                Style = SKPaintStyle.Stroke,
                IsAntialias = false,
                StrokeWidth = 2
            };

            SKPaint barPaintDown = new SKPaint()
            {
                Color = _barColorDown,
                Style = SKPaintStyle.Stroke,
                IsAntialias = false,
                StrokeWidth = 2
            };

            for (int i = 0, index = _firstVisibleItem; i < pane.XAxis.MaxItemsCount && index < series.ItemsCount; i++, index++)
            {
                decimal open = series.GetOpen(index);
                decimal high = series.GetHigh(index);
                decimal low = series.GetLow(index);
                decimal close = series.GetClose(index);

                int x = pane.X + pane.XAxis.GetX(i);
                int openY = charBase - pane.YAxis.GetY(open);
                int closeY = charBase - pane.YAxis.GetY(close);
                // A body whose open and close map to the same pixel is still drawn 1 pixel high,
                // so it stays visible.
                int height = Math.Abs(closeY - openY);
                if (height == 0)
                {
                    height = 1;
                }

                // Up candles are outlines. One wick runs from low to the open edge and one from
                // high to the close edge, with the body's top at closeY while GetY rises with
                // value. Down candles mirror this, with open on top.
                if (close > open)
                {
                    canvas.DrawLine(x, charBase - pane.YAxis.GetY(low), x, openY, barPaintUp);
                    canvas.DrawLine(x, charBase - pane.YAxis.GetY(high), x, closeY, barPaintUp);
                    canvas.DrawRect(x - halfItemSize, closeY, fullItemSize, height, barPaintUp);
                }
                else
                {
                    canvas.DrawLine(x, charBase - pane.YAxis.GetY(low), x, closeY, barPaintDown);
                    canvas.DrawLine(x, charBase - pane.YAxis.GetY(high), x, openY, barPaintDown);
                    canvas.DrawRect(x - halfItemSize, openY, fullItemSize, height, barPaintDown);
                }
            }
        }

        /// <summary>
        /// Draw chart filled candlestick series
        /// </summary>
        /// <param name="canvas">Canvas to draw on</param>
        private void DrawFilledCandlesticks(SKCanvas canvas, ChartPane pane, ChartSeries series)
        {
            int charBase = pane.Y + pane.Height;
            int halfItemSize = pane.XAxis.ItemWidth / 2 - 2;
            int fullItemSize = halfItemSize * 2;

            SKPaint barPaintUp = new SKPaint()
            {
                Color = _barColorUp,
                Style = SKPaintStyle.Fill,
                IsAntialias = false,
                StrokeWidth = 2
            };

            SKPaint barPaintDown = new SKPaint()
            {
                Color = _barColorDown,
                Style = SKPaintStyle.Fill,
                IsAntialias = false,
                StrokeWidth = 2
            };

            for (int i = 0, index = _firstVisibleItem; i < pane.XAxis.MaxItemsCount && index < series.ItemsCount; i++, index++)
            {
                decimal open = series.GetOpen(index);
                decimal high = series.GetHigh(index);
                decimal low = series.GetLow(index);
                decimal close = series.GetClose(index);

                int x = pane.X + pane.XAxis.GetX(i);
                int height = Math.Abs(pane.YAxis.GetY(close) - pane.YAxis.GetY(open));
                if (height == 0)
                {
                    height = 1;
                }

                // Filled candles draw one full wick from low to high, then the filled body over
                // it, with the body top at the higher of open and close.
                if (close > open)
                {
                    canvas.DrawLine(x, charBase - pane.YAxis.GetY(low), x, charBase - pane.YAxis.GetY(high), barPaintUp);
                    canvas.DrawRect(x - halfItemSize, charBase - pane.YAxis.GetY(close), fullItemSize, height, barPaintUp);
                }
                else
                {
                    canvas.DrawLine(x, charBase - pane.YAxis.GetY(low), x, charBase - pane.YAxis.GetY(high), barPaintDown);
                    canvas.DrawRect(x - halfItemSize, charBase - pane.YAxis.GetY(open), fullItemSize, height, barPaintDown);
                }
            }
        }

        /// <summary>
        /// Draw tick series (close values only) for filled chart
        /// </summary>
        /// <param name="canvas">Canvas to draw on</param>
        private void DrawTickLine(SKCanvas canvas, ChartPane pane, ChartSeries series)
        {
            // Tick series need a line style, because its color and thickness are read without a
            // null check.
            ChartLineStyle lineStyle = series.GetLineStyle();
            SKColor color = lineStyle.LineColor.ToSKColor();
            int charBase = pane.Y + pane.Height;

            // lastClose stays decimal.MinValue when the window starts past the series end, and
            // then nothing below is drawn.
            decimal lastClose = decimal.MinValue;
            SKPath linePath = new SKPath();
            if (_firstVisibleItem < series.ItemsCount)
            {
                // The path starts at the first visible item's value and joins each following
                // visible item in turn.
                lastClose = series.GetValue(_firstVisibleItem);
                linePath.MoveTo(pane.X + pane.XAxis.GetX(0), charBase - pane.YAxis.GetY(lastClose));
            }

            for (int i = 1, index = _firstVisibleItem + 1; i < pane.XAxis.MaxItemsCount && index < series.ItemsCount; i++, index++)
            {
                decimal close = series.GetValue(index);
                linePath.LineTo(pane.X + pane.XAxis.GetX(i), charBase - pane.YAxis.GetY(close));
                lastClose = close;
            }

            if (lastClose != decimal.MinValue)
            {
                int lineY = charBase - pane.YAxis.GetY(lastClose);
                SKPaint linePaint = new SKPaint()
                {
                    Color = color,
                    Style = SKPaintStyle.Stroke,
                    StrokeWidth = lineStyle.LineThickness,
                    TextSize = _gridFontSize,
                    IsAntialias = true
                };

                // After the last drawn item, the line runs flat to 1 pixel past the pane's right
                // edge, where the value box starts.
                linePath.LineTo(pane.X + pane.Width + 1, lineY);
                canvas.DrawPath(linePath, linePaint);

                string closeText = lastClose.ToString(pane.YAxis.ValueFormat);
                int textLength = MeasureText(canvas, closeText, _gridFontSize);

                // The box sits in the right margin, centered on the line. It is the font height
                // plus 2 pixels tall and 4 pixels wider than the text, filled in the line color
                // with white text.
                SKRect closeRect = new SKRect();
                closeRect.Left = pane.X + pane.Width + 1;
                closeRect.Top = lineY - _gridFontSize / 2 - 1;
                closeRect.Right = closeRect.Left + textLength + 4;
                closeRect.Bottom = lineY + _gridFontSize / 2 + 1;
                linePaint.Style = SKPaintStyle.Fill;
                canvas.DrawRect(closeRect, linePaint);

                linePaint.Color = SKColors.White;
                canvas.DrawText(closeText, closeRect.Left + 1, closeRect.Bottom - 3, linePaint);
            }
        }

        /// <summary>
        /// Draw horizontal line inside chart with specified value drawn above it
        /// </summary>
        /// <param name="canvas">Canvas to draw on</param>
        /// <param name="pane">Chart pane to draw on</param>
        /// <param name="lineStyle">Line style</param>
        /// <param name="value">Value to draw line</param>
        private void DrawHorizontalLine(SKCanvas canvas, ChartPane pane, ChartLineStyle lineStyle, decimal value)
        {
            // Values outside the pane's current range draw nothing, including their header and
            // value text.
            if (value > pane.YAxis.MaxValue || value < pane.YAxis.MinValue)
            {
                return;
            }

            SKColor color = lineStyle.LineColor.ToSKColor();
            int lineY = pane.Y + pane.Height - pane.YAxis.GetY(value);

            SKPaint linePaint = new SKPaint()
            {
                Color = color,
                Style = SKPaintStyle.Fill,
                StrokeWidth = lineStyle.LineThickness,
                TextSize = _gridFontSize,
                IsAntialias = true
            };
            canvas.DrawLine(pane.X, lineY, pane.Width, lineY, linePaint);

            // Header and value can each go above or below the line at either end. If both pick the
            // same spot, they are drawn on top of each other.
            if (!string.IsNullOrWhiteSpace(lineStyle.Header))
            {
                switch (lineStyle.HeaderStyle)
                {
                    case ChartLineStyle.HeaderDrawStyle.AboveLineAtLeft:
                        canvas.DrawText(lineStyle.Header, new SKPoint(pane.X + 2, lineY - 3), linePaint);
                        break;
                    case ChartLineStyle.HeaderDrawStyle.AboveLineAtRight:
                        {
                            // Right-aligned text ends 2 pixels before the pane's right edge, using
                            // the measured text width.
                            int textLength = MeasureText(canvas, lineStyle.Header, _gridFontSize);
                            canvas.DrawText(lineStyle.Header, new SKPoint(pane.X + pane.Width - textLength - 2, lineY - 3), linePaint);
                        }
                        break;
                    case ChartLineStyle.HeaderDrawStyle.BelowLineAtLeft:
                        // Below-line text is placed one font size down, less 3 pixels, so its
                        // baseline sits under the line.
                        canvas.DrawText(lineStyle.Header, new SKPoint(pane.X + 2, lineY + _gridFontSize - 3), linePaint);
                        break;
                    case ChartLineStyle.HeaderDrawStyle.BelowLineAtRight:
                        {
                            int textLength = MeasureText(canvas, lineStyle.Header, _gridFontSize);
                            canvas.DrawText(lineStyle.Header, new SKPoint(pane.X + pane.Width - textLength - 2, lineY + _gridFontSize - 3), linePaint);
                        }
                        break;
                }
            }

            if (lineStyle.ValueStyle != ChartLineStyle.ValueDrawStyle.None)
            {
                string text = value.ToString(pane.YAxis.ValueFormat);
                switch (lineStyle.ValueStyle)
                {
                    case ChartLineStyle.ValueDrawStyle.AboveLineAtLeft:
                        canvas.DrawText(text, new SKPoint(pane.X + 2, lineY - 3), linePaint);
                        break;
                    case ChartLineStyle.ValueDrawStyle.AboveLineAtRight:
                        {
                            int textLength = MeasureText(canvas, text, _gridFontSize);
                            canvas.DrawText(text, new SKPoint(pane.X + pane.Width - textLength - 2, lineY - 3), linePaint);
                        }
                        break;
                    case ChartLineStyle.ValueDrawStyle.BelowLineAtLeft:
                        canvas.DrawText(text, new SKPoint(pane.X + 2, lineY + _gridFontSize - 3), linePaint);
                        break;
                    case ChartLineStyle.ValueDrawStyle.BelowLineAtRight:
                        {
                            int textLength = MeasureText(canvas, text, _gridFontSize);
                            canvas.DrawText(text, new SKPoint(pane.X + pane.Width - textLength - 2, lineY + _gridFontSize - 3), linePaint);
                        }
                        break;
                    // OutsideGrid draws a box filled in the line color in the right margin, shaped
                    // like the tick line's last-value box, but with black text.
                    case ChartLineStyle.ValueDrawStyle.OutsideGrid:
                        {
                            int textLength = MeasureText(canvas, text, _gridFontSize);
                            SKRect textRect = new SKRect();
                            textRect.Left = pane.X + pane.Width + 1;
                            textRect.Top = lineY - _gridFontSize / 2 - 1;
                            textRect.Right = textRect.Left + textLength + 4;
                            textRect.Bottom = lineY + _gridFontSize / 2 + 1;
                            linePaint.Style = SKPaintStyle.Fill;
                            canvas.DrawRect(textRect, linePaint);

                            linePaint.Color = SKColors.Black;
                            canvas.DrawText(text, textRect.Left + 1, textRect.Bottom - 4, linePaint);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Draw horizontal line inside chart with fixed value drawn above it
        /// </summary>
        /// <param name="canvas">Canvas to draw on</param>
        /// <param name="pane">Chart pane to draw on</param>
        /// <param name="series">Chart series to draw</param>
        private void DrawHorizontalLine(SKCanvas canvas, ChartPane pane, ChartSeries series)
        {
            // Only item 0 is read, so the line sits at that item's value whatever the window is.
            DrawHorizontalLine(canvas, pane, series.GetLineStyle(), series.GetValue(0));
        }

        /// <summary>
        /// Draw horizontal line with single series reversed numeric value above it
        /// </summary>
        /// <param name="canvas">Canvas to draw on</param>
        /// <param name="pane">Chart pane to draw</param>
        /// <param name="series">Chart series</param>
        private void DrawIndicatorPriceLine(SKCanvas canvas, ChartPane pane, ChartSeries series)
        {
            // Same as the fixed-value line, but item 0 is read with GetValueReversed, the accessor
            // the indicator drawers use.
            DrawHorizontalLine(canvas, pane, series.GetLineStyle(), series.GetValueReversed(0));
        }

        /// <summary>
        /// Draw indicator dots
        /// </summary>
        /// <param name="canvas">Canvas to draw on</param>
        private void DrawIndicatorDot(SKCanvas canvas, ChartPane pane, ChartSeries series)
        {
            SKColor color = series.GetLineStyle().LineColor.ToSKColor();
            int charBase = pane.Y + pane.Height;

            SKPaint linePaint = new SKPaint()
            {
                Color = color,
                Style = SKPaintStyle.Fill,
                StrokeWidth = 1,
                IsAntialias = true
            };

            // Dot radius is a quarter of the item width, at least 1: 5 pixels for 20-pixel items.
            int markSize = pane.XAxis.ItemWidth / 4;
            if (markSize < 1)
            {
                markSize = 1;
            }

            for (int i = 0, index = _firstVisibleItem; i < pane.XAxis.MaxItemsCount && index < series.ItemsCount; i++, index++)
            {
                decimal value = series.GetValueReversed(index);
                // -1 marks an item with no indicator value (IndicatorSeries), which is skipped.
                if (value != -1)
                {
                    int x = pane.X + pane.XAxis.GetX(i);
                    int y = charBase - pane.YAxis.GetY(value);
                    canvas.DrawCircle(x, y, markSize, linePaint);
                }
            }
        }

        /// <summary>
        /// Draw indicator one line
        /// </summary>
        /// <param name="canvas">Canvas to draw on</param>
        private void DrawIndicatorLine(SKCanvas canvas, ChartPane pane, ChartSeries series)
        {
            ChartLineStyle lineStyle = series.GetLineStyle();
            SKColor color = lineStyle.LineColor.ToSKColor();
            int charBase = pane.Y + pane.Height;

            // The path begins with MoveTo at the first item that has a value and uses LineTo after
            // that. Items of -1 are therefore bridged by a straight segment instead of breaking
            // the line.
            bool hasValue = false;
            SKPath linePath = new SKPath();
            for (int i = 0, index = _firstVisibleItem; i < pane.XAxis.MaxItemsCount && index < series.ItemsCount; i++, index++)
            {
                decimal value = series.GetValueReversed(index);
                if (value != -1)
                {
                    if (hasValue)
                    {
                        linePath.LineTo(pane.X + pane.XAxis.GetX(i), charBase - pane.YAxis.GetY(value));
                    }
                    else
                    {
                        linePath.MoveTo(pane.X + pane.XAxis.GetX(i), charBase - pane.YAxis.GetY(value));
                        hasValue = true;
                    }
                }
            }

            // Nothing is drawn when no visible item has a value.
            if (hasValue)
            {
                SKPaint linePaint = new SKPaint()
                {
                    Color = color,
                    Style = SKPaintStyle.Stroke,
                    StrokeWidth = lineStyle.LineThickness,
                    IsAntialias = true
                };
                canvas.DrawPath(linePath, linePaint);
            }
        }

        /// <summary>
        /// Draw indicator dash one line
        /// </summary>
        /// <param name="canvas">Canvas to draw on</param>
        private void DrawIndicatorDashLine(SKCanvas canvas, ChartPane pane, ChartSeries series)
        {
            ChartLineStyle lineStyle = series.GetLineStyle();
            SKColor color = lineStyle.LineColor.ToSKColor();
            int charBase = pane.Y + pane.Height;

            bool hasValue = false;
            SKPath linePath = new SKPath();
            for (int i = 0, index = _firstVisibleItem; i < pane.XAxis.MaxItemsCount && index < series.ItemsCount; i++, index++)
            {
                decimal value = series.GetValueReversed(index);
                if (value != -1)
                {
                    if (hasValue)
                    {
                        linePath.LineTo(pane.X + pane.XAxis.GetX(i), charBase - pane.YAxis.GetY(value));
                    }
                    else
                    {
                        linePath.MoveTo(pane.X + pane.XAxis.GetX(i), charBase - pane.YAxis.GetY(value));
                        hasValue = true;
                    }
                }
            }

            if (hasValue)
            {
                SKPaint linePaint = new SKPaint()
                {
                    Color = color,
                    Style = SKPaintStyle.Stroke,
                    StrokeWidth = lineStyle.LineThickness,
                    IsAntialias = true
                };
                // The path is built exactly as for the solid indicator line, but stroked with
                // 4-pixel dashes and 5-pixel gaps.
                linePaint.PathEffect = SKPathEffect.CreateDash(new float[] { 4, 5 }, 20);
                linePaint.StrokeCap = SKStrokeCap.Square;
                canvas.DrawPath(linePath, linePaint);
            }
        }

        /// <summary>
        /// Draw indicator range one line with empty values skip
        /// </summary>
        /// <param name="canvas">Canvas to draw on</param>
        private void DrawIndicatorRangeLine(SKCanvas canvas, ChartPane pane, ChartSeries series)
        {
            ChartLineStyle lineStyle = series.GetLineStyle();
            SKColor color = lineStyle.LineColor.ToSKColor();
            int charBase = pane.Y + pane.Height;

            bool hasValue = false;
            SKPath linePath = new SKPath();

            // The first loop walks back from the window start to the nearest item with a value,
            // counting steps in pointIndex. This lets the line enter from the left edge instead of
            // starting at the first visible value.
            int pointIndex = 0;
            decimal value = 0;
            int itemIndex = _firstVisibleItem;
            for (; itemIndex >= 0; itemIndex--)
            {
                value = series.GetValueReversed(itemIndex);
                if (value != -1)
                {
                    if (pointIndex == 0)
                    {
                        // A value at the window start itself begins the path at slot 0.
                        linePath.MoveTo(pane.X + pane.XAxis.GetX(pointIndex), charBase - pane.YAxis.GetY(value));
                    }
                    else
                    {
                        // An earlier value is placed left of the pane by the same distance: with
                        // the window at 50 and the nearest value at 47, the path starts at pane.X
                        // - GetX(3).
                        linePath.MoveTo(pane.X - pane.XAxis.GetX(pointIndex), charBase - pane.YAxis.GetY(value));
                    }
                    hasValue = true;
                    break;
                }

                pointIndex++;
            }

            // The forward pass covers the rest of the window, starting one past the window start
            // because that item was already read.
            pointIndex = 1;
            itemIndex = _firstVisibleItem + 1;
            for (; pointIndex < pane.XAxis.MaxItemsCount && itemIndex < series.ItemsCount; pointIndex++, itemIndex++)
            {
                value = series.GetValueReversed(itemIndex);
                if (value != -1)
                {
                    if (hasValue)
                    {
                        linePath.LineTo(pane.X + pane.XAxis.GetX(pointIndex), charBase - pane.YAxis.GetY(value));
                    }
                    else
                    {
                        linePath.MoveTo(pane.X + pane.XAxis.GetX(pointIndex), charBase - pane.YAxis.GetY(value));
                        hasValue = true;
                    }
                }
            }

            if (hasValue)
            {
                // If the last item read had no value, the path continues past the window to the
                // next item with a value, at its slot beyond the edge. The line then leaves
                // through the right edge instead of stopping at the last visible value.
                if (value == -1)
                {
                    for (; itemIndex < series.ItemsCount; itemIndex++)
                    {
                        value = series.GetValueReversed(itemIndex);
                        if (value != -1)
                        {
                            linePath.LineTo(pane.X + pane.XAxis.GetX(pointIndex), charBase - pane.YAxis.GetY(value));
                            break;
                        }
                        pointIndex++;
                    }
                }

                SKPaint linePaint = new SKPaint()
                {
                    Color = color,
                    Style = SKPaintStyle.Stroke,
                    StrokeWidth = lineStyle.LineThickness,
                    IsAntialias = true
                };
                // The off-pane ends are clipped to the pane interior, and Save/Restore keeps that
                // clip from affecting later drawing.
                canvas.Save();
                canvas.ClipRect(new SKRect(pane.X + 1, pane.Y + 1, pane.X + pane.Width - 1, charBase - 1), SKClipOperation.Intersect);
                canvas.DrawPath(linePath, linePaint);
                canvas.Restore();
            }
        }

        /// <summary>
        /// Draw indicator histogram
        /// </summary>
        /// <param name="canvas">Canvas to draw on</param>
        private void DrawIndicatorHistogram(SKCanvas canvas, ChartPane pane, ChartSeries series)
        {
            SKColor color = series.GetLineStyle().LineColor.ToSKColor();
            // Bars are strokes half an item wide: 10 pixels for 20-pixel items.
            int halfItemWidth = pane.XAxis.ItemWidth / 2;
            int charBase = pane.Y + pane.Height;

            SKPaint histogramPaint = new SKPaint()
            {
                Color = color,
                Style = SKPaintStyle.Stroke,
                StrokeWidth = halfItemWidth,
                IsAntialias = true
            };

            for (int i = 0, index = _firstVisibleItem; i < pane.XAxis.MaxItemsCount && index < series.ItemsCount; i++, index++)
            {
                decimal value = series.GetValueReversed(index);
                if (value != -1)
                {
                    int x = pane.X + pane.XAxis.GetX(i);
                    // Bars grow from the zero value. When zero is off the pane, they start 1 pixel
                    // inside the nearest edge, so values all between 50 and 80 rise from just
                    // above the bottom.
                    int startY = charBase - pane.YAxis.GetY((decimal)0.0);

                    if (startY >= charBase)
                    {
                        startY = charBase - 1;
                    }
                    if (startY <= pane.Y)
                    {
                        startY = pane.Y + 1;
                    }

                    int endY = charBase - pane.YAxis.GetY(value);
                    canvas.DrawLine(x, startY, x, endY, histogramPaint);
                }
            }
        }

        /// <summary>
        /// Draw chart tools
        /// </summary>
        /// <param name="canvas">Canvas to draw on</param>
        private void DrawTools(SKCanvas canvas)
        {
            // Only main-pane tools are drawn.
            if (_mainPane.Tools.Length == 0)
            {
                return;
            }

            canvas.Save();
            // Tools are clipped to the main pane interior, so lines reaching past the window or
            // the value range stop at the frame. Restore removes the clip afterward.
            canvas.ClipRect(new SKRect(_mainPane.X + 1, _mainPane.Y + 1, _mainPane.X + _mainPane.Width - 1, _mainPane.Y + _mainPane.Height - 1), SKClipOperation.Intersect);
            foreach (ChartTool tool in _mainPane.Tools)
            {
                switch (tool.ToolType)
                {
                    case ChartToolType.HorizontalLine:
                        DrawToolHorizontalLine(canvas, _mainPane, tool);
                        break;
                    case ChartToolType.VerticalLine:
                        DrawToolVerticalLine(canvas, _mainPane, tool);
                        break;
                    case ChartToolType.TrendLine:
                        DrawToolTrendLine(canvas, _mainPane, tool);
                        break;
                    case ChartToolType.FibonacciLines:
                        DrawToolFibonacciLines(canvas, _mainPane, tool);
                        break;
                }
            }
            canvas.Restore();
        }

        /// <summary>
        /// Draw tool's horizontal line 
        /// </summary>
        /// <param name="canvas">Canvas to draw on</param>
        /// <param name="pane">Chart pane to draw on</param>
        /// <param name="tool">Tool to draw</param>
        private void DrawToolHorizontalLine(SKCanvas canvas, ChartPane pane, ChartTool tool)
        {
            if (tool.Anchors.Length == 0)
            {
                return; 
            }

            // Only the first anchor's value is used and its time is ignored, so the line spans the
            // whole pane width.
            decimal value = tool.Anchors[0].Value;
            // Lines at or beyond the outermost axis marks are hidden. This test is stricter than
            // the range test used for series lines.
            if (value >= pane.YAxis.MaxMarkValue || value <= pane.YAxis.MinMarkValue)
            {
                return;
            }

            SKColor color = tool.Color.ToSKColor();
            int lineY = pane.Y + pane.Height - pane.YAxis.GetY(value);

            // draw price value
            string text = value.ToString(pane.YAxis.ValueFormat);
            int textLength = MeasureText(canvas, text, _gridFontSize);

            SKPaint linePaint = new SKPaint()
            {
                Color = color,
                Style = SKPaintStyle.Fill,
                StrokeWidth = 2,
                TextSize = _gridFontSize,
                IsAntialias = true
            };
            canvas.DrawLine(pane.X, lineY, pane.Width, lineY, linePaint);
            // The value label is right-aligned 2 pixels from the pane edge, 4 pixels above the
            // line.
            canvas.DrawText(text, new SKPoint(pane.X + pane.Width - textLength - 2, lineY - 4), linePaint);

            // draw anchour tool
            if (tool.State == ChartToolState.Edit)
            {
                // In Edit state, circles with a radius of half an item width mark both ends of the
                // line.
                int anchorSize = pane.XAxis.ItemWidth / 2;
                canvas.DrawCircle(pane.X + anchorSize, lineY, anchorSize, linePaint);
                canvas.DrawCircle(pane.Width - anchorSize, lineY, anchorSize, linePaint);
            }
        }

        /// <summary>
        /// Draw tool's vertical line 
        /// </summary>
        /// <param name="canvas">Canvas to draw on</param>
        /// <param name="pane">Chart pane to draw on</param>
        /// <param name="tool">Tool to draw</param>
        private void DrawToolVerticalLine(SKCanvas canvas, ChartPane pane, ChartTool tool)
        {
            if (tool.Anchors.Length == 0)
            {
                return;
            }

            // The anchor time snaps to the first item at or after it. The line draws only when
            // that item lies inside the window.
            DateTime time = tool.Anchors[0].Time;
            int itemIndex = GetQuotationIndex(time);
            if (itemIndex >= _firstVisibleItem && itemIndex < _firstVisibleItem + _mainPane.XAxis.MaxItemsCount)
            {
                SKColor color = tool.Color.ToSKColor();
                int charBase = pane.Y + pane.Height;

                int lineX = pane.X + pane.XAxis.GetX(itemIndex - _firstVisibleItem);
                SKPaint linePaint = new SKPaint()
                {
                    Color = color,
                    Style = SKPaintStyle.Fill,
                    StrokeWidth = 2,
                    TextSize = _gridFontSize,
                    IsAntialias = true
                };
                canvas.DrawLine(lineX, pane.Y, lineX, charBase, linePaint);
                // Time and date labels are stacked 4 pixels right of the line near the pane
                // bottom, with the date on the lower row.
                canvas.DrawText(time.ToString(_timeFormat), new SKPoint(lineX + 4, charBase - 4 - _gridFontSize), linePaint);
                canvas.DrawText(time.ToString(_dateFormat), new SKPoint(lineX + 4, charBase - 4), linePaint);

                // draw anchour tool
                if (tool.State == ChartToolState.Edit)
                {
                    // Edit-state anchor circles sit at the top and bottom ends of the line, with a
                    // radius of half an item width.
                    int anchorSize = pane.XAxis.ItemWidth / 2;
                    canvas.DrawCircle(lineX, pane.Y + anchorSize, anchorSize, linePaint);
                    canvas.DrawCircle(lineX, charBase - anchorSize, anchorSize, linePaint);
                }
            }
        }

        /// <summary>
        /// Draw tool's trend line 
        /// </summary>
        /// <param name="canvas">Canvas to draw on</param>
        /// <param name="pane">Chart pane to draw on</param>
        /// <param name="tool">Tool to draw</param>
        private void DrawToolTrendLine(SKCanvas canvas, ChartPane pane, ChartTool tool)
        {
            if (tool.Anchors.Length < 2)
            {
                return;
            }

            // Both anchor times snap to item indexes. The line is skipped only when both ends lie
            // past the same side of the window, so a line crossing the view still draws.
            int itemIndex1 = GetQuotationIndex(tool.Anchors[0].Time);
            int itemIndex2 = GetQuotationIndex(tool.Anchors[1].Time);
            if (itemIndex1 > LastVisibleItem && itemIndex2 > LastVisibleItem) return;
            if (itemIndex1 < FirstVisibleItem && itemIndex2 < FirstVisibleItem) return;

            SKColor color = tool.Color.ToSKColor();
            int charBase = pane.Y + pane.Height;

            // Ends left of the window are placed left of the pane by their distance in items: with
            // the window at 100 and an anchor at item 97, x is pane.X - GetX(3). Ends right of the
            // window land beyond the pane through larger slot numbers, and the clip in DrawTools
            // trims both.
            int lineX1 = itemIndex1 >= _firstVisibleItem ? pane.X + pane.XAxis.GetX(itemIndex1 - _firstVisibleItem) : pane.X - pane.XAxis.GetX(_firstVisibleItem - itemIndex1);
            int lineX2 = itemIndex2 >= _firstVisibleItem ? pane.X + pane.XAxis.GetX(itemIndex2 - _firstVisibleItem) : pane.X - pane.XAxis.GetX(_firstVisibleItem - itemIndex2);

            // Anchor values go straight through the axis, so values outside the range land above
            // or below the pane and are clipped.
            int lineY1 = charBase - pane.YAxis.GetY(tool.Anchors[0].Value);
            int lineY2 = charBase - pane.YAxis.GetY(tool.Anchors[1].Value);

            SKPaint linePaint = new SKPaint()
            {
                Color = color,
                Style = SKPaintStyle.Fill,
                StrokeWidth = 2,
                TextSize = _gridFontSize,
                IsAntialias = true
            };
            canvas.DrawLine(lineX1, lineY1, lineX2, lineY2, linePaint);

            // draw anchour tool
            if (tool.State == ChartToolState.Edit)
            {
                int anchorSize = pane.XAxis.ItemWidth / 2;
                canvas.DrawCircle(lineX1, lineY1, anchorSize, linePaint);
                canvas.DrawCircle(lineX2, lineY2, anchorSize, linePaint);
            }
        }

        /// <summary>
        /// Draw tool's fibonacci lines 
        /// </summary>
        /// <param name="canvas">Canvas to draw on</param>
        /// <param name="pane">Chart pane to draw on</param>
        /// <param name="tool">Tool to draw</param>
        private void DrawToolFibonacciLines(SKCanvas canvas, ChartPane pane, ChartTool tool)
        {
            if (tool.Anchors.Length < 2)
            {
                return;
            }

            int itemIndex1 = GetQuotationIndex(tool.Anchors[0].Time);
            int itemIndex2 = GetQuotationIndex(tool.Anchors[1].Time);
            // Unlike the trend line, only the case with both ends to the right is skipped, so a
            // tool entirely left of the window still draws its level lines.
            if (itemIndex1 > LastVisibleItem && itemIndex2 > LastVisibleItem) return;

            SKColor color = tool.Color.ToSKColor();
            int charBase = pane.Y + pane.Height;

            int lineX1 = itemIndex1 >= _firstVisibleItem ? pane.X + pane.XAxis.GetX(itemIndex1 - _firstVisibleItem) : pane.X - pane.XAxis.GetX(_firstVisibleItem - itemIndex1);
            int lineX2 = itemIndex2 >= _firstVisibleItem ? pane.X + pane.XAxis.GetX(itemIndex2 - _firstVisibleItem) : pane.X - pane.XAxis.GetX(_firstVisibleItem - itemIndex2);

            int lineY1 = charBase - pane.YAxis.GetY(tool.Anchors[0].Value);
            int lineY2 = charBase - pane.YAxis.GetY(tool.Anchors[1].Value);

            SKPaint linePaint = new SKPaint()
            {
                Color = color,
                Style = SKPaintStyle.Fill,
                StrokeWidth = 2,
                TextSize = _gridFontSize,
                IsAntialias = true
            };
            // The connecting line uses 10-pixel dashes and gaps, and the same paint draws the
            // level lines.
            linePaint.PathEffect = SKPathEffect.CreateDash(new float[] { 10, 10 }, 20);
            linePaint.StrokeCap = SKStrokeCap.Square;
            canvas.DrawLine(lineX1, lineY1, lineX2, lineY2, linePaint);

            // neutral anchours drawing
            if (tool.NeutralAnchors != null)
            {
                // Each neutral anchor draws a horizontal level from the leftmost anchor's x to x =
                // pane.Width, with its description right-aligned just above it.
                foreach (ChartToolPointEx nextPointEx in tool.NeutralAnchors)
                {
                    int nextLineY = charBase - pane.YAxis.GetY(nextPointEx.Value);
                    canvas.DrawLine(Math.Min(lineX1, lineX2), nextLineY, pane.Width, nextLineY, linePaint);

                    if (!string.IsNullOrEmpty(nextPointEx.Description))
                    {
                        int textLength = MeasureText(canvas, nextPointEx.Description, _gridFontSize);
                        canvas.DrawText(nextPointEx.Description, new SKPoint(pane.X + pane.Width - textLength - 2, nextLineY - 4), linePaint);
                    }
                }
            }

            // draw anchour tool
            if (tool.State == ChartToolState.Edit)
            {
                int anchorSize = pane.XAxis.ItemWidth / 2;
                canvas.DrawCircle(lineX1, lineY1, anchorSize, linePaint);
                canvas.DrawCircle(lineX2, lineY2, anchorSize, linePaint);
            }
        }

        /// <summary>
        /// Measure text length
        /// </summary>
        /// <param name="text">Text to measure</param>
        /// <param name="textSize">Text size</param>
        /// <returns>Text length</returns>
        private int MeasureText(SKCanvas canvas, string text, int textSize)
        {
            // Null or blank text measures 0, so empty labels take no room.
            if (string.IsNullOrWhiteSpace(text))
            {
                return 0;
            }
            SKPaint paint = new SKPaint() { TextSize = textSize };
            // The measured width is truncated to whole pixels, then the platform adjustment is
            // added: 4 more on iOS and 0 elsewhere.
            return (int)paint.MeasureText(text) + _adjustFontWidth;
        }
    }
}
