using System;
using System.Linq;

using Xamarin.Forms;

using DradaRex.Trade;

using DradaRex.BO.Controls;

namespace DradaRex.GO.Models.TradeIndicators
{
    /// <summary>
    /// Implements a generic data consumer for <seealso cref="IndicatorBuffer"/> objects
    /// </summary>
    public class IndicatorSeries : ChartSeries
    {
        int _maxIndex;
        IndicatorBuffer _buffer;
        ChartLineStyle _lineStyle;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="buffer">An indicator buffer</param>
        /// <param name="paneOrder">Order of the pane into which this object draws</param>
        public IndicatorSeries(IndicatorBuffer buffer, int paneOrder, int indicatorCode)
        {
            _maxIndex = -1;
            _buffer = buffer;
            _lineStyle = new ChartLineStyle()
            {
                Header = buffer.Name,
                HeaderStyle = ChartLineStyle.HeaderDrawStyle.None,
                ValueStyle = ChartLineStyle.ValueDrawStyle.None,
                LineColor = Color.FromHex(buffer.ColorHex),
                LineThickness = 2,
                ShowAlways = true
            };

            // Price lines show their value outside the grid and are not shown at all times.
            if (buffer.Style == BufferStyle.PriceLine)
            {
                // use as supportive price lines
                _lineStyle.ValueStyle = ChartLineStyle.ValueDrawStyle.OutsideGrid;
                _lineStyle.ShowAlways = false;
            }

            PaneOrder = paneOrder;
            IndicatorCode = indicatorCode;
        }

        /// <summary>
        /// Indicator Code
        /// </summary>
        public int IndicatorCode { get; private set; }

        /// <summary>
        /// Pane Order
        /// </summary>
        public int PaneOrder { get; private set; }

        /// <summary>
        /// Series Type
        /// </summary>
        public override ChartSeriesType SeriesType
        {
            get
            {
                switch (_buffer.Style)
                {
                    case BufferStyle.Dot:
                        return ChartSeriesType.IndicatorDot;
                    case BufferStyle.Line:
                        return ChartSeriesType.IndicatorLine;
                    case BufferStyle.DashLine:
                        return ChartSeriesType.IndicatorDashLine;
                    case BufferStyle.RangeLine:
                        return ChartSeriesType.IndicatorRangeLine;
                    case BufferStyle.PriceLine:
                        return ChartSeriesType.IndicatorPriceLine;
                    case BufferStyle.Histogram:
                        return ChartSeriesType.IndicatorHistogram;
                }

                // BufferStyle.None and any other unlisted style are drawn as a line.
                return ChartSeriesType.IndicatorLine;
            }
        }

        /// <summary>
        /// The number of items this object contains
        /// </summary>
        public override int ItemsCount
        {
            get
            {
                // A price line counts as one item whatever the buffer holds.
                if (_buffer.Style == BufferStyle.PriceLine)
                {
                    return 1;
                }
                // Driven by SetItemsCount, not by the buffer; -1 from the constructor gives zero
                // items.
                return _maxIndex + 1;
            }
        }

        /// <summary>
        /// The header or title of this object
        /// </summary>
        public override string Header { get { return _buffer.Name; } }

        /// <summary>
        /// Gets a value for the specific item. Not supported, -1 is always returned.
        /// </summary>
        /// <param name="index">Item index</param>
        public override decimal GetValue(int index)
        {
            return -1;
        }

        public override decimal GetValue(DateTime time)
        {
            return -1;
        }

        public override decimal GetValueReversed(int index)
        {
            // Reads straight from the buffer by position; NaN, meaning no value, comes back as -1.
            var value = _buffer[index];
            // Convert.ToDecimal throws on infinity or values outside the decimal range.
            return double.IsNaN(value) ? -1 : Convert.ToDecimal(value);
        }

        /// <summary>
        /// The time of the item at the specific index
        /// </summary>
        public override DateTime GetTime(int index)
        {
            return DateTime.MinValue;
        }

        public override decimal GetOpen(int index)
        {
            return 0;
        }

        /// <summary>
        /// The open of the item of the specific time
        /// </summary>
        /// <param name="time">Item time</param>
        public override decimal GetOpen(DateTime time)
        {
            return 0;
        }

        /// <summary>
        /// The high of the item of the specific index
        /// </summary>
        /// <param name="index">Item index</param>
        public override decimal GetHigh(int index)
        {
            return 0;
        }

        /// <summary>
        /// The high of the item of the specific time
        /// </summary>
        /// <param name="time">Item time</param>
        public override decimal GetHigh(DateTime time)
        {
            return 0;
        }

        /// <summary>
        /// The low of the item of the specific index
        /// </summary>
        /// <param name="index">Item index</param>
        public override decimal GetLow(int index)
        {
            return 0;
        }

        /// <summary>
        /// The low of the item of the specific time
        /// </summary>
        /// <param name="time">Item time</param>
        public override decimal GetLow(DateTime time)
        {
            return 0;
        }

        /// <summary>
        /// The close of the item of the specific index
        /// </summary>
        /// <param name="index">Item index</param>
        public override decimal GetClose(int index)
        {
            return 0;
        }

        /// <summary>
        /// The close of the item of the specific time
        /// </summary>
        /// <param name="time">Item time</param>
        public override decimal GetClose(DateTime time)
        {
            return 0;
        }

        /// <summary>
        /// The maximum value in the specific range
        /// </summary>
        /// <param name="startIndex">Start index (included)</param>
        /// <param name="endIndex">End index (excluded)</param>
        public override decimal GetMaxValue(int startIndex, int endIndex)
        {
            // -1 is returned when the range has no values, matching the no-value
            // marker.
            decimal max = decimal.MinValue;

            for (int index = startIndex; index < endIndex; index++)
            {
                var value = GetValueReversed(index);
                // Skips positions with no value, which GetValueReversed reports as -1.
                if (value != -1)
                {
                    max = Math.Max(max, value);
                }
            }

            return max == decimal.MinValue ? -1 : max;
        }

        /// <summary>
        /// The minimum value in the specific range
        /// </summary>
        /// <param name="startIndex">Start index (included)</param>
        /// <param name="endIndex">End index (excluded)</param>
        public override decimal GetMinValue(int startIndex, int endIndex)
        {
            // With no values in the range decimal.MaxValue comes back unchanged.
            decimal min = decimal.MaxValue;

            for (int index = startIndex; index < endIndex; index++)
            {
                var value = GetValueReversed(index);
                if (value != -1)
                {
                    min = Math.Min(min, value);
                }
            }

            return min;
        }

        /// <summary>
        /// Gets line style
        /// </summary>
        /// <returns>Line style</returns>
        public override ChartLineStyle GetLineStyle()
        {
            return _lineStyle;
        }

        public void SetLineStyle(ChartLineStyle lineStyle)
        {
            // A null argument keeps the current style but still forces a repaint.
            _lineStyle = lineStyle ?? _lineStyle;

            //OnItemChanged is called to force chart to repaint
            OnItemChanged(-1, -1);
        }

        public void RefreshLineStyle()
        {
            // Updates the current style object in place and does not repaint.
            _lineStyle.Header = _buffer.Name;
            _lineStyle.LineColor = Color.FromHex(_buffer.ColorHex);
        }

        public void SetItemsCount(int count)
        {
            if (count < 0)
            {
                count = 0;
            }
            // Negative counts are treated as zero, giving _maxIndex -1.
            _maxIndex = count - 1;
        }
    }
}
