/*
 * Holds one named series of chart points kept in time order, plus the color for drawing it.
 * SetValue updates a point, inserts it in time order, or removes it when given NaN. The brush is
 * built on its first read from the stored color; SetBrushColor repaints it only if it already
 * exists.
 */
using System;
using System.Collections.ObjectModel;
using DradaRex.TradeRobots.Api;
using System.Windows.Media;
using System.Linq;

namespace DradaRex.Terminal.TradeRobots
{
    internal class ViewBuffer
    {
        #region Fields

        // A SolidColorBrush, made when the chart first asks for it: the points are filled without
        // PresentationCore, which Mono (where the robots run in tests) does not have.
        private object _brush;
        private DradaRex.TradeRobots.Api.Color _color;
        private Collection<ChartPoint> _points;

        #endregion
        #region Constructor

        internal ViewBuffer()
        {
            // Stays blue until SetBrushColor is called.
            _color = DradaRex.TradeRobots.Api.Color.FromRgb(0, 0, 255);
            _points = new Collection<ChartPoint>();
        }

        #endregion

        #region Properties

        public Collection<ChartPoint> Points
        {
            get
            {
                return _points;
            }
        }

        public SolidColorBrush Brush
        {
            get
            {
                if (_brush == null)
                {
                    _brush = new SolidColorBrush();
                    // Applies the stored color, including one set before the brush existed.
                    UpdateBrush();
                }
                return (SolidColorBrush)_brush;
            }
        }

        public string Name
        {
            get;
            set;
        }

        public BufferStyle BufferStyle
        {
            get;
            set;
        }
        #endregion

        #region Methods

        public void SetBrushColor(DradaRex.TradeRobots.Api.Color color)
        {
            _color = color;
            if (_brush != null)
                UpdateBrush();
        }

        private void UpdateBrush()
        {
            ((SolidColorBrush)_brush).Color = System.Windows.Media.Color.FromArgb(_color.A, _color.R, _color.G, _color.B);
        }

        public void SetValue(DateTime time, Double value)
        {
            // Searches from the end, so if two points share a time, the later one is taken.
            ChartPoint cp = _points.Reverse().FirstOrDefault(p => p.Time == time),
                cpBounding;

            if (cp == null)
            {
                // NaN for a time that has no point does nothing.
                if (Double.IsNaN(value))
                    return;

                cp = new ChartPoint(time, value);
                // Example: with points at 10:00 and 12:00, SetValue(11:00, 1.5) finds 12:00 at
                // index 1 and inserts there. If no later point exists, the new one is appended.
                cpBounding = _points.FirstOrDefault(p => p.Time > time);

                if (cpBounding != null)
                    _points.Insert(_points.IndexOf(cpBounding), cp);
                else
                    _points.Add(cp);
            }
            else 
            {
                if (Double.IsNaN(value))
                {
                    // NaN for an existing time deletes that point, leaving a gap in the series.
                    _points.Remove(cp);
                    return;
                }
            }

            cp.Value = value;
        }

        public void Clear()
        {
            _points.Clear();
        }

        #endregion
    }
}
