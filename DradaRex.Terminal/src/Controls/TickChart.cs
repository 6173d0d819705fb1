/*
 * Keeps a sliding window of bid and ask ticks in two parallel lists and paints them with a WPF
 * DrawingContext. AddValue and AdjustAxis move the price axis range in whole steps and request a
 * redraw, and OnRender maps prices to pixels through that range. Layout sets the window size, so
 * until the first OnRenderSizeChanged no tick is trimmed and no periodic refit happens. Horizontal
 * lines are watched through their change events, which only redraw and do not refit the axis.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace DradaRex.Terminal.Controls
{
    /// <summary>
    /// Draws the last ticks of one symbol as a bid line and an ask line under a price axis that
    /// moves in whole steps of ten points, with optional horizontal lines (open price, range
    /// limits) that carry a header and their value. The window keeps as many ticks as fit in the
    /// width at two stroke widths each; the phone's TickChart (DradaRex.BO and DradaRex.BO.Android) has the same design.
    /// </summary>
    public class TickChart : FrameworkElement
    {
        #region Nested types
        public enum HorizontalLineValueDrawStyle
        {
            None,
            OutsideGrid,
            AboveLineAtLeft,
            AboveLineAtRight,
            BelowLineAtLeft,
            BelowLineAtRight
        }

        public enum HorizontalLineHeaderDrawStyle
        {
            None,
            AboveLineAtLeft,
            AboveLineAtRight,
            BelowLineAtLeft,
            BelowLineAtRight
        }

        /// <summary>
        /// A price line across the chart. A ShowAlways line is kept inside the axis range; any
        /// change redraws the chart.
        /// </summary>
        public class HorizontalLine : INotifyPropertyChanged
        {
            bool _showAlways;
            Brush _stroke = Brushes.Green;
            double _strokeThickness = 1.0;
            double _value;
            double _valueFontSize = 11.0;
            HorizontalLineValueDrawStyle _valueDrawStyle;
            string _header;
            double _headerFontSize = 11.0;
            HorizontalLineHeaderDrawStyle _headerDrawStyle;

            public event PropertyChangedEventHandler PropertyChanged;

            public bool ShowAlways { get { return _showAlways; } set { _showAlways = value; OnPropertyChanged(nameof(ShowAlways)); } }
            public Brush Stroke { get { return _stroke; } set { _stroke = value; OnPropertyChanged(nameof(Stroke)); } }
            public double StrokeThickness { get { return _strokeThickness; } set { _strokeThickness = value; OnPropertyChanged(nameof(StrokeThickness)); } }
            public double Value { get { return _value; } set { _value = value; OnPropertyChanged(nameof(Value)); } }
            public double ValueFontSize { get { return _valueFontSize; } set { _valueFontSize = value; OnPropertyChanged(nameof(ValueFontSize)); } }
            public HorizontalLineValueDrawStyle ValueDrawStyle { get { return _valueDrawStyle; } set { _valueDrawStyle = value; OnPropertyChanged(nameof(ValueDrawStyle)); } }
            public string Header { get { return _header; } set { _header = value; OnPropertyChanged(nameof(Header)); } }
            public double HeaderFontSize { get { return _headerFontSize; } set { _headerFontSize = value; OnPropertyChanged(nameof(HeaderFontSize)); } }
            public HorizontalLineHeaderDrawStyle HeaderDrawStyle { get { return _headerDrawStyle; } set { _headerDrawStyle = value; OnPropertyChanged(nameof(HeaderDrawStyle)); } }

            void OnPropertyChanged(string propertyName)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        #region Fields
        /// <summary>
        /// Bids and asks share indexes: every add and every trim touches both lists, so their
        /// counts stay equal.
        /// </summary>
        List<double> _bids = new List<double>();
        List<double> _asks = new List<double>();
        ObservableCollection<HorizontalLine> _horizontalLines = new ObservableCollection<HorizontalLine>();

        /// <summary>
        /// The axis range starts at 0 to 0, which AdjustAxis treats as unset.
        /// </summary>
        double _minAxisValue;
        double _maxAxisValue;
        /// <summary>
        /// One step is ten units of the last price digit, e.g. 0.0001 at precision 5; it stays 0
        /// until ValuesPrecision is set or the first tick arrives.
        /// </summary>
        double _stepValue;
        /// <summary>
        /// Counts accepted ticks since the last clear and keeps counting past trims; it paces the
        /// periodic refit in AddValue.
        /// </summary>
        int _valuesAdded;
        /// <summary>
        /// int.MaxValue means the window size is not yet known from layout.
        /// </summary>
        int _maxValuesCount = int.MaxValue;
        int _valuesPrecision = 5;
        string _header;

        /// <summary>
        /// The wide right margin holds the axis labels and the last-price and line-value boxes.
        /// </summary>
        static readonly Thickness GridMargin = new Thickness(1, 1, 55, 1);
        /// <summary>
        /// Grid lines are 30 pixels apart in both directions, independent of the price step.
        /// </summary>
        const double GridStep = 30.0;
        static readonly Brush GridStroke = Brushes.LightGray;
        static readonly Brush GridValuesForeground = Brushes.Gray;
        const double GridValuesFontSize = 11.0;
        static readonly Brush BidStroke = Brushes.Red;
        static readonly Brush AskStroke = Brushes.Blue;
        /// <summary>
        /// Each tick takes two stroke widths horizontally, which also sets how many ticks fit.
        /// </summary>
        const double StrokeWidth = 1.0;
        #endregion

        public TickChart()
        {
            // Subscribing here lets lines added later get their change handler.
            _horizontalLines.CollectionChanged += HorizontalLines_CollectionChanged;
        }

        #region Properties
        public ObservableCollection<HorizontalLine> HorizontalLines { get { return _horizontalLines; } }

        public string Header
        {
            get { return _header; }
            set { _header = value; InvalidateVisual(); }
        }

        /// <summary>
        /// How many ticks the window keeps; set from the width when the control is laid out.
        /// </summary>
        public int MaxValuesCount { get { return _maxValuesCount; } }

        /// <summary>
        /// Digits after the decimal point of the prices, e.g. 5 for 1.23456.
        /// </summary>
        public int ValuesPrecision
        {
            get { return _valuesPrecision; }
            set
            {
                _valuesPrecision = value;
                // Recomputes the step for the new precision, e.g. precision 2 gives 0.1, and
                // refits the axis to it.
                _stepValue = Math.Round(10.0 / Math.Pow(10, _valuesPrecision), _valuesPrecision);
                AdjustAxis();
            }
        }

        /// <summary>
        /// The highest bid or ask in the window, 0 when it is empty.
        /// </summary>
        public double MaxValue { get { return _asks.Concat(_bids).DefaultIfEmpty(0).Max(); } }

        /// <summary>
        /// Fixed-point with the price precision, e.g. F5; used for axis labels, last-price boxes
        /// and line values.
        /// </summary>
        string ValuesFormat { get { return "F" + _valuesPrecision; } }
        #endregion

        #region Methods
        /// <summary>
        /// Appends a tick. Prices of zero or below and a tick equal to the last one are dropped.
        /// The axis moves when the tick comes within a step of an edge.
        /// </summary>
        public void AddValue(double bid, double ask)
        {
            if (bid <= 0.0 || ask <= 0.0) return;
            // Both prices are compared with a tolerance of 1e-7, so a repeated tick neither adds a
            // point nor advances the refit counter.
            if (_bids.Count > 0 && Math.Abs(_bids.Last() - bid) < 0.0000001 && Math.Abs(_asks.Last() - ask) < 0.0000001) return;

            _bids.Add(bid);
            _asks.Add(ask);
            // With a window of 170 ticks the axis is refitted on every 85th accepted tick, besides
            // any refit caused by a tick near an edge.
            _valuesAdded++;
            // Trimming comes before the axis check, so the refit sees only the kept window.
            TrimValues();

            // The first tick centres an axis ten steps wide on the price rounded to one digit
            // less than the precision.
            if (_bids.Count == 1)
            {
                // E.g. precision 5 and a first bid of 1.23456: the step is 0.0001, the price
                // rounds to 1.2346 and the axis runs from 1.2341 to 1.2351.
                _stepValue = Math.Round(10.0 / Math.Pow(10, _valuesPrecision), _valuesPrecision);
                double rounded = Math.Round(bid, _valuesPrecision > 0 ? _valuesPrecision - 1 : 0);
                _minAxisValue = rounded - _stepValue * 5.0;
                _maxAxisValue = rounded + _stepValue * 5.0;
            }

            // Every half window the axis is refitted, so it shrinks back after old extremes left.
            if (ask + _stepValue > _maxAxisValue || bid - _stepValue < _minAxisValue
                || (_maxValuesCount > 2 && _maxValuesCount != int.MaxValue && _valuesAdded % (_maxValuesCount / 2) == 0))
                AdjustAxis();
            else
                InvalidateVisual();
        }

        /// <summary>
        /// Empties the window and the refit counter but keeps the axis range, so the next tick
        /// re-centres the axis through the first-tick branch of AddValue.
        /// </summary>
        public void ClearValues()
        {
            _bids.Clear();
            _asks.Clear();
            _valuesAdded = 0;
            InvalidateVisual();
        }

        /// <summary>
        /// Fits the axis to the ticks and the ShowAlways lines in whole steps, keeping a step of
        /// room above and below.
        /// </summary>
        public void AdjustAxis()
        {
            // Trims first, since a resize may have shrunk the window.
            TrimValues();

            // ShowAlways lines with a positive value count as values, so the axis always reaches
            // them; other lines can fall outside the range and are then not drawn.
            var values = _bids.Concat(_asks).Concat(_horizontalLines.Where(l => l.ShowAlways && l.Value > 0).Select(l => l.Value)).ToList();
            // With no values, or before any step is known, the range is left unchanged and only a
            // redraw is requested.
            if (values.Count == 0 || _stepValue <= 0)
            {
                InvalidateVisual();
                return;
            }

            double min = values.Min();
            double max = values.Max();
            // An unset range is first placed five steps beyond the rounded lowest and highest
            // values; the loops below then widen or narrow it.
            if (_maxAxisValue <= _minAxisValue)
            {
                _minAxisValue = Math.Round(min, _valuesPrecision) - _stepValue * 5.0;
                _maxAxisValue = Math.Round(max, _valuesPrecision) + _stepValue * 5.0;
            }

            while (max + _stepValue > _maxAxisValue) _maxAxisValue += _stepValue;
            while (min - _stepValue < _minAxisValue) _minAxisValue -= _stepValue;

            // The range shrinks only while it is wider than ten steps.
            while (_maxAxisValue - _minAxisValue > _stepValue * 10 && max + 2 * _stepValue < _maxAxisValue) _maxAxisValue -= _stepValue;
            while (_maxAxisValue - _minAxisValue > _stepValue * 10 && min - 2 * _stepValue > _minAxisValue) _minAxisValue += _stepValue;

            // E.g. step 0.0001, axis 1.2341 to 1.2351, bids near 1.2346 and a new ask of 1.2351:
            // the top grows one step to 1.2352, then the bottom rises to 1.2342 while the range is
            // wider than ten steps and the lowest value lies more than two steps above it.
            InvalidateVisual();
        }

        /// <summary>
        /// Removes the oldest ticks from both lists together until the window fits MaxValuesCount.
        /// </summary>
        void TrimValues()
        {
            while (_bids.Count > _maxValuesCount)
            {
                _bids.RemoveAt(0);
                _asks.RemoveAt(0);
            }
        }

        /// <summary>
        /// Moves the change handler from removed lines to added ones, so editing any line in the
        /// collection redraws the chart.
        /// </summary>
        void HorizontalLines_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
                foreach (HorizontalLine line in e.OldItems) line.PropertyChanged -= HorizontalLine_PropertyChanged;
            if (e.NewItems != null)
                foreach (HorizontalLine line in e.NewItems) line.PropertyChanged += HorizontalLine_PropertyChanged;
            InvalidateVisual();
        }

        /// <summary>
        /// A changed line value only redraws; a ShowAlways line that moved out of range is brought
        /// back only by the next AdjustAxis.
        /// </summary>
        void HorizontalLine_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            InvalidateVisual();
        }
        #endregion

        #region Drawing
        /// <summary>
        /// Every resize recomputes the window size from the width; a width smaller than the margins
        /// still keeps one tick.
        /// </summary>
        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);

            // A width of 400 with the margins and a stroke of 1 keeps (400 - 56 - 4) / 2 = 170 ticks.
            _maxValuesCount = Math.Max(1, (int)((sizeInfo.NewSize.Width - GridMargin.Left - GridMargin.Right - 4) / (2.0 * StrokeWidth)));
            // Refitting here also trims ticks beyond the new window before the next draw.
            AdjustAxis();
        }

        /// <summary>
        /// Paints back to front: white background, dashed grid with axis labels, frame, header, the
        /// ask and bid lines, then the horizontal lines on top.
        /// </summary>
        protected override void OnRender(DrawingContext dc)
        {
            double width = ActualWidth, height = ActualHeight;
            double plotRight = width - GridMargin.Right, plotBottom = height - GridMargin.Bottom;
            // Nothing is drawn when the margins leave no plot width or height.
            if (plotRight <= GridMargin.Left || plotBottom <= GridMargin.Top) return;

            dc.DrawRectangle(Brushes.White, null, new Rect(0, 0, width, height));

            var gridPen = new Pen(GridStroke, 1.0) { DashStyle = DashStyles.Dash };
            for (double x = GridMargin.Left + GridStep; x < plotRight; x += GridStep)
                dc.DrawLine(gridPen, new Point(x, GridMargin.Top), new Point(x, plotBottom));

            double axisRange = _maxAxisValue - _minAxisValue;
            // Pixels per price unit; a zero range before the first tick gives 0, so only the grid,
            // frame and header are drawn.
            double ratio = axisRange > 0 ? (plotBottom - GridMargin.Top) / axisRange : 0;
            if (ratio > 0)
            {
                // Each 30-pixel grid step is converted to price: a plot 200 pixels high over a
                // range of 0.0010 gives a ratio of 200000, so labels rise by 0.00015.
                double gridValue = _minAxisValue + GridStep / ratio;
                // The loop stops a label height below the top so the topmost label is not cut off.
                for (double y = plotBottom - GridStep; y > GridMargin.Top + GridValuesFontSize; y -= GridStep)
                {
                    dc.DrawLine(gridPen, new Point(GridMargin.Left, y), new Point(plotRight, y));
                    var text = Text(gridValue.ToString(ValuesFormat), GridValuesFontSize, GridValuesForeground);
                    // Each label sits in the right margin, vertically centred on its grid line.
                    dc.DrawText(text, new Point(plotRight + 2, y - text.Height / 2));
                    gridValue += GridStep / ratio;
                }
            }

            dc.DrawRectangle(null, new Pen(GridStroke, 1.0), new Rect(GridMargin.Left, GridMargin.Top, plotRight - GridMargin.Left, plotBottom - GridMargin.Top));

            if (_header != null)
                dc.DrawText(Text(_header, GridValuesFontSize, GridValuesForeground), new Point(GridMargin.Left + 4, GridMargin.Top + 2));

            if (ratio <= 0) return;

            // Maps the axis minimum to the plot bottom, with higher prices further up.
            Func<double, double> toY = v => plotBottom - ratio * (v - _minAxisValue);
            // Asks are drawn first, so the bid line lies on top where the two meet.
            DrawSeries(dc, _asks, AskStroke, toY, plotRight);
            DrawSeries(dc, _bids, BidStroke, toY, plotRight);

            foreach (var line in _horizontalLines)
            {
                // Lines outside the axis range or with no stroke width are skipped.
                if (line.Value < _minAxisValue || line.Value > _maxAxisValue || line.StrokeThickness <= 0) continue;
                DrawHorizontalLine(dc, line, toY(line.Value), plotRight);
            }
        }

        /// <summary>
        /// The last price is carried flat to the right edge, where its label box is drawn.
        /// </summary>
        void DrawSeries(DrawingContext dc, List<double> values, Brush stroke, Func<double, double> toY, double plotRight)
        {
            if (values.Count == 0) return;

            var geometry = new StreamGeometry();
            using (var context = geometry.Open())
            {
                // Ticks start one pixel inside the left edge, two stroke widths apart; with the
                // window size from OnRenderSizeChanged the last tick stays left of the right edge,
                // e.g. at width 400 the last of 170 ticks is at 340 against an edge at 345.
                double x = GridMargin.Left + 1;
                // The figure starts at the first tick, so the first LineTo adds no visible length.
                context.BeginFigure(new Point(x, toY(values[0])), false, false);
                foreach (var value in values)
                {
                    context.LineTo(new Point(x, toY(value)), true, false);
                    x += 2.0 * StrokeWidth;
                }
                context.LineTo(new Point(plotRight, toY(values.Last())), true, false);
            }
            dc.DrawGeometry(null, new Pen(stroke, StrokeWidth), geometry);

            var text = Text(values.Last().ToString(ValuesFormat), GridValuesFontSize, Brushes.White);
            double y = toY(values.Last()) - text.Height / 2;
            // The last-price box is the text width plus 2, filled with the series colour and
            // carrying white text in the right margin.
            dc.DrawRectangle(stroke, null, new Rect(plotRight, y, text.Width + 2, text.Height));
            dc.DrawText(text, new Point(plotRight + 1, y));
        }

        void DrawHorizontalLine(DrawingContext dc, HorizontalLine line, double y, double plotRight)
        {
            // The line spans the plot area only, not the right margin.
            dc.DrawLine(new Pen(line.Stroke, line.StrokeThickness), new Point(GridMargin.Left, y), new Point(plotRight, y));

            if (line.HeaderDrawStyle != HorizontalLineHeaderDrawStyle.None && line.Header != null)
            {
                var text = Text(line.Header, line.HeaderFontSize, line.Stroke);
                // The four other header styles split into above or below and left or right; text
                // on the right ends two pixels before the plot edge.
                bool above = line.HeaderDrawStyle == HorizontalLineHeaderDrawStyle.AboveLineAtLeft || line.HeaderDrawStyle == HorizontalLineHeaderDrawStyle.AboveLineAtRight;
                bool left = line.HeaderDrawStyle == HorizontalLineHeaderDrawStyle.AboveLineAtLeft || line.HeaderDrawStyle == HorizontalLineHeaderDrawStyle.BelowLineAtLeft;
                dc.DrawText(text, new Point(left ? GridMargin.Left + 2 : plotRight - text.Width - 2, above ? y - text.Height - 1 : y + 1));
            }

            if (line.ValueDrawStyle != HorizontalLineValueDrawStyle.None)
            {
                // OutsideGrid boxes the value in the right margin like a last price and returns,
                // so no inline value is drawn as well.
                if (line.ValueDrawStyle == HorizontalLineValueDrawStyle.OutsideGrid)
                {
                    var boxText = Text(line.Value.ToString(ValuesFormat), line.ValueFontSize, Brushes.White);
                    dc.DrawRectangle(line.Stroke, null, new Rect(plotRight, y - boxText.Height / 2, boxText.Width + 2, boxText.Height));
                    dc.DrawText(boxText, new Point(plotRight + 1, y - boxText.Height / 2));
                    return;
                }

                var text = Text(line.Value.ToString(ValuesFormat), line.ValueFontSize, line.Stroke);
                bool above = line.ValueDrawStyle == HorizontalLineValueDrawStyle.AboveLineAtLeft || line.ValueDrawStyle == HorizontalLineValueDrawStyle.AboveLineAtRight;
                bool left = line.ValueDrawStyle == HorizontalLineValueDrawStyle.AboveLineAtLeft || line.ValueDrawStyle == HorizontalLineValueDrawStyle.BelowLineAtLeft;
                // Inline values use the same placement rules as headers, in the line's own colour.
                dc.DrawText(text, new Point(left ? GridMargin.Left + 2 : plotRight - text.Width - 2, above ? y - text.Height - 1 : y + 1));
            }
        }

        /// <summary>
        /// Uses the element's DPI so text is measured and drawn correctly on scaled displays; every
        /// label uses the same typeface.
        /// </summary>
        FormattedText Text(string text, double size, Brush brush)
        {
            return new FormattedText(text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface("Segoe UI"), size, brush,
                VisualTreeHelper.GetDpi(this).PixelsPerDip);
        }
        #endregion
    }
}
