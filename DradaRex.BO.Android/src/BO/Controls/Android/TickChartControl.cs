/*
 * Draws a scrolling line chart of positive double values on an Android canvas, with a dashed grid,
 * value labels in the right margin, a tag showing the latest value and optional horizontal marker
 * lines. Values come in through AddValue, either directly or from an observable ItemsSource. Each
 * value either fits the current axis range or causes AdjustAxis to widen or narrow it in whole
 * steps of _stepValue. OnSizeChanged works out how many points fit across the view and how often
 * the axis is re-fitted. Draw maps each value to a pixel row through the axis range and then calls
 * DrawHorizontalLines for the marker lines.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Views;

using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using App = Android.App.Application;
using Color = Android.Graphics.Color;

namespace DradaRex.BO.Controls.Android
{
    public class TickChartControl : global::Android.Views.View
    {
        public TickChartControl(Context context) : base(context)
        {
            Initialize();
        }

        public TickChartControl(Context context, global::Android.Util.IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        public TickChartControl(Context context, global::Android.Util.IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize();
        }

        /// <summary>
        /// Sets the defaults shared by all three constructors; _maxValuesCount stays unlimited
        /// until OnSizeChanged knows the width.
        /// </summary>
        private void Initialize()
        {
            _values = new List<double>();

            _maxValuesCount = Int32.MaxValue;
            _valuesPrecision = 5;

            _gridMargin = new Thickness(0, 0, 45, 0);
            _gridStep = 30.0f;
            _gridStroke = Color.Gray;
            _gridValuesForeground = Color.Gray;
            _gridValuesFontSize = 11.0f;

            _stroke = Color.Blue;
            _strokeWidth = 1.0f;

            _displayDensity = App.Context.Resources.DisplayMetrics.Density;
            // Densities below 2 are treated as 1, so grid line width and dash length only scale up
            // on dense screens.
            if (_displayDensity < 2.0f) _displayDensity = 1.0f;

            // For example, a density of 3 gives dashes and gaps of 9 px each.
            _dashSize = 3.0f * _displayDensity;
        }

        /// <summary>
        /// The plotted points in arrival order, oldest first; index 0 is drawn at the left edge.
        /// </summary>
        private List<double> _values;

        /// <summary>
        /// The visible value range, kept as min/max axis bounds that move in multiples of
        /// _stepValue; _minValue/_maxValue track the extremes of the data that drive those moves.
        /// </summary>
        private double _minAxisValue;
        private double _maxAxisValue;
        private double _minValue;
        private double _maxValue;
        private double _stepValue;
        /// <summary>
        /// Counts every accepted value since the last ClearValues and is used with
        /// _valuesCountToAdjustAxis to re-fit the axis periodically.
        /// </summary>
        private int _valuesAdded;
        /// <summary>
        /// Zero turns the periodic re-fit off; otherwise it is set in OnSizeChanged to half the
        /// visible point count.
        /// </summary>
        private int _valuesCountToAdjustAxis;

        private IEnumerable<HorizontalLine> _horizontalLines;
        private IEnumerable<double> _itemsSource;
        private string _header;

        private int _maxValuesCount;
        private int _valuesPrecision;

        private Thickness _gridMargin;
        private float _gridStep;
        private Color _gridStroke;
        private Color _gridValuesForeground;
        private float _gridValuesFontSize;

        private Color _stroke;
        private float _strokeWidth;

        private float _displayDensity;
        private float _dashSize;

        /// <summary>
        /// Setting a new source moves the change subscription from the old collection to the new
        /// one. Values already held are kept and the new items are appended after them through
        /// AddValue, with one Invalidate at the end instead of one per item. A null source clears
        /// the chart.
        /// </summary>
        public IEnumerable<double> ItemsSource
        {
            get => _itemsSource;
            set
            {
                if (_itemsSource is INotifyCollectionChanged oldObservableCollection)
                {
                    oldObservableCollection.CollectionChanged -= ItemsCollectionChanged;
                }

                _itemsSource = value;

                if (_itemsSource is INotifyCollectionChanged newObservableCollection)
                { 
                    newObservableCollection.CollectionChanged += ItemsCollectionChanged;
                }

                if (_itemsSource != null)
                {
                    foreach (double item in _itemsSource)
                    {
                        AddValue(item, false);
                    }

                    Invalidate();
                }
                else
                {
                    ClearValues();
                }
            }
        }

        /// <summary>
        /// Only Add and Reset are handled; removals, replacements and moves in the source leave the
        /// plotted values unchanged.
        /// </summary>
        private void ItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    foreach (double value in e.NewItems)
                    {
                        AddValue(value, false);
                    }
                    Invalidate();
                    break;
                case NotifyCollectionChangedAction.Reset:
                    ClearValues();
                    break;
            }
        }

        /// <summary>
        /// Besides the collection subscription, every line object gets a PropertyChanged handler,
        /// so editing a line's value or flags re-fits the axis; handlers on the previous lines are
        /// removed first.
        /// </summary>
        public IEnumerable<HorizontalLine> HorizontalLinesSource
        {
            get => _horizontalLines;
            set
            {
                if (_horizontalLines is INotifyCollectionChanged oldObservableCollection)
                {
                    oldObservableCollection.CollectionChanged -= HorizontalLinesCollectionChanged;
                }

                if (_horizontalLines != null)
                {
                    foreach (HorizontalLine line in _horizontalLines)
                    {
                        line.PropertyChanged -= HorizontalLineData_PropertyChanged;
                    }
                }

                _horizontalLines = value;

                if (_horizontalLines is INotifyCollectionChanged newObservableCollection)
                {
                    newObservableCollection.CollectionChanged += HorizontalLinesCollectionChanged;
                }

                if (_horizontalLines != null)
                {
                    foreach (HorizontalLine line in _horizontalLines)
                    {
                        line.PropertyChanged += HorizontalLineData_PropertyChanged;
                    }
                }

                // Re-fitting is needed because lines marked ShowAlways widen the axis range.
                AdjustAxis();
            }
        }

        private void HorizontalLinesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (HorizontalLine line in e.NewItems)
                {
                    line.PropertyChanged += HorizontalLineData_PropertyChanged;
                }
            }

            // Handlers are detached only when the event supplies OldItems.
            if ((e.Action == NotifyCollectionChangedAction.Remove || e.Action == NotifyCollectionChangedAction.Reset) && e.OldItems != null)
            {
                foreach (HorizontalLine line in e.OldItems)
                {
                    line.PropertyChanged -= HorizontalLineData_PropertyChanged;
                }
            }

            AdjustAxis();
        }

        /// <summary>
        /// Any property change on a line re-fits the axis, and AdjustAxis also redraws.
        /// </summary>
        private void HorizontalLineData_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            AdjustAxis();
        }

        public string Header
        {
            get => _header;
            set
            {
                if (_header != value)
                {
                    _header = value;
                    Invalidate();
                }
            }
        }

        public int MaxValuesCount
        {
            get => _maxValuesCount;
            set
            {
                if (_maxValuesCount != value && _maxValuesCount >= 0)
                {
                    _maxValuesCount = value;
                    AdjustAxis();
                }
            }
        }

        public int ValuesPrecision
        {
            get => _valuesPrecision;
            set
            {
                if (_valuesPrecision != value && _valuesPrecision > 0)
                {
                    _valuesPrecision = value;
                    // Gives one unit in the second-to-last shown decimal place, e.g. precision 3
                    // gives 0.01; this matches the formula AddValue uses for the first value.
                    _stepValue = Math.Round(1.0 / Math.Pow(10, _valuesPrecision) * 10, _valuesPrecision);
                    AdjustAxis();
                }
            }
        }

        public Thickness GridMargin
        {
            get => _gridMargin;
            set
            {
                if (_gridMargin != value)
                {
                    _gridMargin = value;
                    Invalidate();
                }
            }
        }

        public float GridStep
        {
            get => _gridStep;
            set
            {
                if (_gridStep != value && value > 0.0f)
                {
                    _gridStep = value;
                    Invalidate();
                }
            }
        }

        public Color GridStroke
        {
            get => _gridStroke;
            set
            {
                if (_gridStroke != value)
                {
                    _gridStroke = value;
                    Invalidate();
                }
            }
        }

        public Color GridValuesForeground
        {
            get => _gridValuesForeground;
            set
            {
                if (_gridValuesForeground != value)
                {
                    _gridValuesForeground = value;
                    Invalidate();
                }
            }
        }

        public float GridValuesFontSize
        {
            get => _gridValuesFontSize;
            set
            {
                if (_gridValuesFontSize != value && _gridValuesFontSize > 0.0f)
                {
                    _gridValuesFontSize = value;
                    Invalidate();
                }
            }
        }

        public Color Stroke
        {
            get => _stroke;
            set
            {
                if (_stroke != value)
                {
                    _stroke = value;
                    Invalidate();
                }
            }
        }

        public float StrokeWidth
        {
            get => _strokeWidth;
            set
            {
                if (_strokeWidth != value && _strokeWidth > 0.0f)
                {
                    _strokeWidth = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Fixed-point format string, e.g. "F5" prints 1.2345 as 1.23450.
        /// </summary>
        private string ValuesFormat => "F" + ValuesPrecision;

        /// <summary>
        /// Non-positive values and values equal to the previous one within 1e-7 are dropped without
        /// counting. When the list is full, the oldest point is removed first. The first value sets
        /// up the axis, a new extreme that lacks one step of headroom triggers AdjustAxis, and
        /// every _valuesCountToAdjustAxis-th value triggers a re-fit. Pass redraw false when adding
        /// many values and call Invalidate once afterwards.
        /// </summary>
        public void AddValue(double value, bool redraw)
        {
            if (value <= 0.0)
            {
                return;
            }

            if (_values.Count > 0)
            {
                double prevValue = _values.Last();
                if (Math.Abs(value - prevValue) < 0.0000001)
                {
                    return;
                }
            }

            _values.Add(value);
            _valuesAdded++;

            // After the oldest point is dropped, the extremes are recomputed from all points but
            // the new one; the new one is compared against them just below.
            if (_values.Count > MaxValuesCount)
            {
                _values.RemoveAt(0);

                if (_values.Count > 1)
                {
                    _maxValue = _values.Take(_values.Count - 1).Max();
                    _minValue = _values.Take(_values.Count - 1).Min();
                }
            }

            // Example with precision 1 and value 50: the value rounds to 50, the step is 1 and the
            // axis becomes 45..55, ten steps centred on the value.
            if (_values.Count == 1) // First value must set all
            {
                long power = (long)Math.Pow(10, ValuesPrecision);
                double roundedVal = Math.Round(value, ValuesPrecision > 0 ? ValuesPrecision - 1 : 1);
                _stepValue = Math.Round(1.0 / power * 10, ValuesPrecision);

                _minAxisValue = roundedVal - _stepValue * 5.0;
                _maxAxisValue = roundedVal + _stepValue * 5.0;

                _minValue = value;
                _maxValue = value;
            }

            // For a new maximum the axis is widened only when the value comes within one step of
            // the top bound; AdjustAxis then also narrows the opposite side if the span has grown
            // past ten steps.
            if (value > _maxValue)
            {
                _maxValue = value;
                if (value + _stepValue > _maxAxisValue)
                {
                    AdjustAxis(redraw);
                }
            }

            if (value < _minValue)
            {
                _minValue = value;
                if (value - _stepValue < _minAxisValue)
                {
                    AdjustAxis(redraw);
                }
            }

            // This re-fit lets the axis shrink again once old extremes have scrolled out of the
            // list.
            if (_valuesCountToAdjustAxis > 0 && _valuesAdded % _valuesCountToAdjustAxis == 0)
            {
                AdjustAxis(redraw);
            }
            else // Invalidate if no adjust because adjust do invalidate themself
            {
                if (redraw) Invalidate();
            }
        }

        /// <summary>
        /// Only the points and the add counter are reset; the axis bounds and the tracked min/max
        /// keep their last values until the next first value sets them again.
        /// </summary>
        public void ClearValues()
        {
            _values.Clear();
            _valuesAdded = 0;

            Invalidate();
        }

        /// <summary>
        /// Widens the axis one step at a time until the data (and any ShowAlways line values) have
        /// at least one step of room above and below. If the span then exceeds ten steps, each side
        /// is pulled in while at least one step of room is still kept. Example: axis 45..55, step
        /// 1, min 50, new max 56: the top grows to 57, giving a span of 12, so the bottom moves up
        /// to 49 and the axis ends at 49..57.
        /// </summary>
        public void AdjustAxis(bool redraw = true)
        {
            if (_values.Count == 0)
            {
                return;
            }

            // MaxValuesCount can shrink when the view is resized, so surplus old points are
            // trimmed here as well as in AddValue.
            while (_values.Count > MaxValuesCount)
            {
                _values.RemoveAt(0);
            }
   
            double newMinValue = _minValue;
            double newMaxValue = _maxValue;

            // Lines without ShowAlways do not affect the range and are drawn only when they fall
            // inside it.
            if (_horizontalLines != null && _horizontalLines.Any())
            {
                double[] lineValues = _horizontalLines.Where(l => l.ShowAlways).Select(l => l.Value).ToArray();
                if (lineValues.Length > 0)
                {
                    newMinValue = Math.Min(newMinValue, lineValues.Min());
                    newMaxValue = Math.Max(newMaxValue, lineValues.Max());
                }
            }

            while (newMaxValue + _stepValue > _maxAxisValue)
            {
                _maxAxisValue+= _stepValue;
            }

            while (newMinValue - _stepValue < _minAxisValue)
            {
                _minAxisValue -= _stepValue;
            }

            if (_maxAxisValue - _minAxisValue > _stepValue * 10) // Can be less if _maxAxisValue < minValue
            {
                // Loops use strict comparisons so one step of room remains on each side after
                // narrowing.
                while (newMaxValue + _stepValue < _maxAxisValue)
                {
                    _maxAxisValue -= _stepValue;
                }
                while (newMinValue - _stepValue > _minAxisValue)
                {
                    _minAxisValue += _stepValue;
                }
            }

            if (redraw)
            {
                Invalidate();
            }
        }

        /// <summary>
        /// Each point uses 2*StrokeWidth horizontal pixels, so the point capacity follows the plot
        /// width. Example: width 545, default margins (0 left, 45 right), stroke 1: (545-45-4)/2 =
        /// 248 points, with a re-fit every 124 added values.
        /// </summary>
        protected override void OnSizeChanged(int w, int h, int oldw, int oldh)
        {
            base.OnSizeChanged(w, h, oldw, oldh);

            MaxValuesCount = Math.Max(0, 
                (int)((w - GridMargin.Left - GridMargin.Right - 4) / (2.0f * StrokeWidth)));
            _valuesCountToAdjustAxis = MaxValuesCount > 2 ? MaxValuesCount / 2 : 0;
            AdjustAxis();
        }

        public override void Draw(Canvas canvas)
        {
            base.Draw(canvas);

            // Nothing is drawn when the margins leave no plot area.
            if (canvas.Width <= GridMargin.Left + GridMargin.Right || 
                canvas.Height <= GridMargin.Top + GridMargin.Bottom)
            {
                return;
            }

            Paint gridSetPaint = new Paint();
            gridSetPaint.SetStyle(Paint.Style.Stroke);
            gridSetPaint.StrokeWidth = _displayDensity;

            gridSetPaint.Color = GridStroke;
            // Grid lines use equal dash and gap lengths of _dashSize.
            gridSetPaint.SetPathEffect(new DashPathEffect(new float[] { _dashSize, _dashSize }, 0));

            Path path = new Path(); // Vertical
            // Vertical grid lines start one GridStep right of the left margin and continue across
            // the plot area; they share one Path with the horizontal ones so the dashes are drawn
            // in a single call.
            for (double x = GridMargin.Left + GridStep; x < canvas.Width - GridMargin.Right; x += GridStep)
            {
                path.MoveTo((int)x, (int)GridMargin.Top);
                path.LineTo((int)x, canvas.Height - (int)GridMargin.Bottom);
            }

            double gridAxisWorldHeight = canvas.Height - GridMargin.Top - GridMargin.Bottom;
            // Pixels per value unit; a value v sits at bottom - ratio * (v - _minAxisValue).
            double worldHeightToAxisRatio = gridAxisWorldHeight / (_maxAxisValue - _minAxisValue);
            // The first horizontal grid line is one GridStep above the bottom edge, so its label
            // is the value GridStep pixels above _minAxisValue.
            double gridAxisValue = _minAxisValue + GridStep / worldHeightToAxisRatio;
            Paint gridValuesPaint = new Paint();
            gridValuesPaint.SubpixelText = true;
            gridValuesPaint.SetTypeface(Typeface.SansSerif);
            gridValuesPaint.Color = GridValuesForeground;
            gridValuesPaint.TextSize = GridValuesFontSize;
            // Rows run upward from the bottom and stop before the top edge, where a label would be
            // clipped by the top margin.
            for (double y = canvas.Height - GridMargin.Bottom - GridStep; y > GridMargin.Top + GridValuesFontSize - 7; y -= GridStep) // Horizontal
            {
                path.MoveTo((int)GridMargin.Left, (int)y);
                path.LineTo(canvas.Width - (int)GridMargin.Right, (int)y);

                // Labels go into the right margin just past the plot area; adding a third of the
                // text size to the baseline roughly centres the text on the grid line.
                canvas.DrawText(gridAxisValue.ToString(ValuesFormat), canvas.Width - (float)GridMargin.Right + 2, (float)y + gridValuesPaint.TextSize / 3f, gridValuesPaint);

                gridAxisValue += GridStep / worldHeightToAxisRatio;
            }

            canvas.DrawPath(path, gridSetPaint);

            RectF rect = new RectF();
            rect.Left = (float)GridMargin.Left;
            rect.Top = (float)GridMargin.Top;
            rect.Right = canvas.Width - (float)GridMargin.Right - 1.0f;
            rect.Bottom = canvas.Height - (float)GridMargin.Bottom - 1.0f;

            // The frame around the plot area is drawn with the same paint but solid.
            gridSetPaint.SetPathEffect(null);
            canvas.DrawRect(rect, gridSetPaint);

            if (Header != null)
            {
                canvas.DrawText(Header, (float)GridMargin.Left + 4.0f, (float)GridMargin.Top + gridValuesPaint.TextSize + 2.0f, gridValuesPaint); 
            }

            Paint chartSetPaint = new Paint();
            chartSetPaint.SetStyle(Paint.Style.Stroke);
            chartSetPaint.SubpixelText = true;
            chartSetPaint.AntiAlias = true;

            chartSetPaint.StrokeWidth = StrokeWidth;
            chartSetPaint.Color = Stroke;

            chartSetPaint.TextSize = GridValuesFontSize;
            
            Path chartPath = new Path();

            // Points are placed left to right from one pixel inside the margin, 2*StrokeWidth
            // apart, matching the capacity set in OnSizeChanged.
            float chartX = (float)GridMargin.Left + 1.0f;
            float chartY = 0.0f;
            for (int valueInd = 0; valueInd < _values.Count; ++valueInd)
            {
                chartY = canvas.Height - (float)GridMargin.Bottom - (float)(worldHeightToAxisRatio * (_values[valueInd] - _minAxisValue));

                if (valueInd == 0)
                {
                    chartPath.MoveTo(chartX, chartY);
                }
                chartPath.LineTo(chartX, chartY);

                chartX += 2.0f * StrokeWidth;
            }

            if (_values.Count > 0)
            {
                // The last value is extended flat to the right edge so its level lines up with the
                // tag drawn in the margin.
                chartPath.LineTo(canvas.Width - (float)GridMargin.Right, chartY); 
                canvas.DrawPath(chartPath, chartSetPaint);

                string lastValueStr = _values.Last().ToString(ValuesFormat);
                // The tag is sized to the measured text plus one density unit of padding and
                // centred vertically on the last point's row.
                RectF lastValueRect = new RectF(0, 0, chartSetPaint.MeasureText(lastValueStr) + _displayDensity, chartSetPaint.TextSize + _displayDensity);
                lastValueRect.Offset(canvas.Width - (float)GridMargin.Right, chartY - chartSetPaint.TextSize / 2.0f);
                
                chartSetPaint.SetStyle(Paint.Style.Fill);
                canvas.DrawRect(lastValueRect, chartSetPaint);

                chartSetPaint.Color = Color.White;
                // The text is drawn in white on the filled rectangle, which has the chart's stroke
                // colour.
                canvas.DrawText(lastValueStr, lastValueRect.Left, lastValueRect.Bottom - 2.0f * _displayDensity, chartSetPaint); 
            }

            // Marker lines are drawn last so they sit over the grid and the data line.
            DrawHorizontalLines(canvas);
        }

        private void DrawHorizontalLines(Canvas canvas)
        {
            if (_horizontalLines == null || !_horizontalLines.Any())
            {
                return;
            }

            double worldHeightToAxisRatio = (canvas.Height - GridMargin.Top - GridMargin.Bottom) / (_maxAxisValue - _minAxisValue);

            // A zero axis span, such as before any value has set the axis, makes the ratio
            // infinite and nothing can be placed.
            if (double.IsPositiveInfinity(worldHeightToAxisRatio))
            {
                return;
            }

            Paint lineSetPaint = new Paint();
            lineSetPaint.SetStyle(Paint.Style.Stroke);

            Paint headerPaint = new Paint();
            headerPaint.SubpixelText = true;
            headerPaint.SetTypeface(Typeface.SansSerif);

            // The three paints are reused for every line, so each line's colour, size and style
            // are set again inside the loop.
            Paint valuePaint = new Paint();
            valuePaint.SubpixelText = true;
            valuePaint.SetTypeface(Typeface.SansSerif);
            foreach (HorizontalLine line in _horizontalLines)
            {
                // Lines outside the current axis range or with a thickness of zero or less are
                // skipped.
                if (line.Value < _minAxisValue || line.Value > _maxAxisValue || line.StrokeThickness <= 0.0)
                {
                    continue;
                }

                float y = canvas.Height - (float)GridMargin.Bottom - (float)(worldHeightToAxisRatio * (line.Value - _minAxisValue));

                /// draw horizontal line
                lineSetPaint.StrokeWidth = (float)line.StrokeThickness * _displayDensity;
                // Line thickness is in density units, so it is multiplied by the clamped screen
                // density.
                lineSetPaint.Color = line.Stroke.ToAndroid();
                canvas.DrawLine((int)GridMargin.Left, y, canvas.Width - (int)GridMargin.Right, y, lineSetPaint);

                /// draw header
                if (line.HeaderDrawStyle != HorizontalLineHeaderDrawStyle.None && line.Header != null)
                {
                    // Headers take the line's colour; Left/Right styles place the text above the
                    // line, the Bottom styles place it below, and right-aligned text is shifted
                    // left by its measured width so it ends 2 px inside the plot edge.
                    headerPaint.Color = lineSetPaint.Color;
                    headerPaint.TextSize = (float)line.HeaderFontSize;
                    float textMeasure;
                    switch (line.HeaderDrawStyle)
                    {
                        case HorizontalLineHeaderDrawStyle.Left:
                            canvas.DrawText(line.Header, (float)GridMargin.Left + 2, y - lineSetPaint.StrokeWidth - 2, headerPaint);
                            break;
                        case HorizontalLineHeaderDrawStyle.Right:
                            textMeasure = headerPaint.MeasureText(line.Header);
                            canvas.DrawText(line.Header, canvas.Width - (float)GridMargin.Right - textMeasure - 2, y - lineSetPaint.StrokeWidth - 2, headerPaint);
                            break;
                        case HorizontalLineHeaderDrawStyle.LeftBottom:
                            canvas.DrawText(line.Header, (float)GridMargin.Left + 2, y + headerPaint.TextSize + lineSetPaint.StrokeWidth - 2, headerPaint);
                            break;
                        case HorizontalLineHeaderDrawStyle.RightBottom:
                            textMeasure = headerPaint.MeasureText(line.Header);
                            canvas.DrawText(line.Header, canvas.Width - (float)GridMargin.Right - textMeasure - 2, y + headerPaint.TextSize + lineSetPaint.StrokeWidth - 2, headerPaint);
                            break;
                    }
                }

                /// draw value
                if(line.ValueDrawStyle != HorizontalLineValueDrawStyle.None)
                {
                    string valueStr = line.Value.ToString(ValuesFormat);

                    valuePaint.Color = lineSetPaint.Color;
                    valuePaint.TextSize = (float)line.ValueFontSize;

                    // The style and colour are reset for each line because the Right case below
                    // switches this paint to Fill and white.
                    valuePaint.SetStyle(Paint.Style.Stroke);
                    switch (line.ValueDrawStyle)
                    {
                        case HorizontalLineValueDrawStyle.Right:
                            // Same tag layout as the last-value tag in Draw: a filled box in the
                            // line colour in the right margin with white text, centred on the
                            // line's row.
                            RectF lastValueRect = new RectF(0, 0, valuePaint.MeasureText(valueStr) + _displayDensity, valuePaint.TextSize + _displayDensity);
                            lastValueRect.Offset(canvas.Width - (float)GridMargin.Right, y - valuePaint.TextSize / 2.0f);

                            valuePaint.SetStyle(Paint.Style.Fill);
                            canvas.DrawRect(lastValueRect, valuePaint);

                            valuePaint.Color = Color.White;
                            canvas.DrawText(valueStr, lastValueRect.Left, lastValueRect.Bottom - 2.0f * _displayDensity, valuePaint);
                            break;
                        case HorizontalLineValueDrawStyle.Left:
                            canvas.DrawText(valueStr, (float)GridMargin.Left + 2, y - lineSetPaint.StrokeWidth - 2, valuePaint);
                            break;
                        case HorizontalLineValueDrawStyle.RightTop:
                            float textMeasure = valuePaint.MeasureText(valueStr);
                            canvas.DrawText(valueStr, canvas.Width - (float)GridMargin.Right - textMeasure - 2, y - lineSetPaint.StrokeWidth - 2, valuePaint);
                            break;
                        case HorizontalLineValueDrawStyle.LeftBottom:
                            canvas.DrawText(valueStr, (float)GridMargin.Left + 2, y + valuePaint.TextSize + lineSetPaint.StrokeWidth - 2, valuePaint);
                            break;
                        case HorizontalLineValueDrawStyle.RightBottom:
                            textMeasure = valuePaint.MeasureText(valueStr);
                            canvas.DrawText(valueStr, canvas.Width - (float)GridMargin.Right - textMeasure - 2, y + valuePaint.TextSize + lineSetPaint.StrokeWidth - 2, valuePaint);
                            break;
                    }
                }
            }
        }
    }
}
