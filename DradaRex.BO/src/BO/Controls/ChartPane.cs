/*
 * Keeps one pane's series and tools, its canvas rectangle and its two axes. SetLocation stores the
 * rectangle and passes width and height on to whichever axes are set, and IsPointInside tests
 * points against that rectangle. Adding or removing series subscribes or unsubscribes the pane to
 * each series' ItemChanged, and single-point changes are forwarded unchanged through
 * SeriesItemChanged. Every list change, for series or tools, raises SeriesItemChanged with the
 * shared AllItemsChanged arguments instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;

// 图表板块
// 一个图表控件是由多个板块组成
namespace DradaRex.BO.Controls
{
    public class ChartPane
    {
        // 板块包含的序列
        private ChartSeries[] _series;

        // 板块包含的工具（例如斐波拉契扇形图）
        private ChartTool[] _tools;

        // 板块在图表控件中的原点位置（画布坐标系统）
        public int X;
        public int Y;

        // 板块的尺寸
        public int Width;
        public int Height;

        // 板块请求高度百分比
        public int RequestHeightPercent;

        // X轴（时间轴）坐标变量，Y轴（值轴）坐标变量
        public XAxis XAxis;
        public YAxis YAxis;

        /// <summary>
        /// Both lists start as empty arrays, never null, so callers can enumerate Series and Tools
        /// before anything is added.
        /// </summary>
        public ChartPane()
        {
            _series = new ChartSeries[0];
            _tools = new ChartTool[0];
        }

        // 取板块包含的序列清单
        public ChartSeries[] Series
        {
            // Returns the stored array, not a copy; since every change builds a new array, an
            // array read earlier keeps its old contents.
            get { return _series; }
        }

        // 取板块包含的工具清单
        public ChartTool[] Tools
        {
            get { return _tools; }
        }

        /// <summary>
        /// Axes left null are skipped; the X axis takes the width and the Y axis the height.
        /// </summary>
        public void SetLocation(int x, int y, int width, int height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;

            if (XAxis != null)
                XAxis.SetAxisLength(width);

            if (YAxis != null)
                YAxis.SetAxisLength(height);
        }

        // 判断给定的点是否在板块中
        public bool IsPointInside(int x, int y)
        {
            // The comparisons are strict, so edge points count as outside: with X 0 and Width 100,
            // x from 1 to 99 is inside, while x 0 and x 100 are not.
            return x > X && y > Y && x < (X + Width) && y < (Y + Height);
        }

        // 清空板块的序列清单
        public void ClearSeries()
        {
            // Handlers are detached before the array is dropped, so removed series no longer
            // forward their changes to this pane.
            foreach (ChartSeries series in _series)
            {
                series.ItemChanged -= this.Series_ItemChanged;
            }
            _series = new ChartSeries[0];

            // 引发序列变化事件
            this.SeriesItemChanged?.Invoke(this, ItemChangedEventArgs.AllItemsChanged);
        }

        // 添加序列
        public void AddSeries(ChartSeries series)
        {
            if (series != null)
            {
                this.AddSeries(new ChartSeries[] { series });
            }
        }

        // 添加序列
        public void AddSeries(IEnumerable<ChartSeries> seriess)
        {
            if (seriess != null)
            {
                foreach (ChartSeries series in seriess)
                {
                    // Each element is subscribed once per occurrence, so adding the same series
                    // twice attaches the handler twice.
                    series.ItemChanged += this.Series_ItemChanged;
                }
                _series = _series.Concat(seriess).ToArray();

                // 引发序列变化事件
                this.SeriesItemChanged?.Invoke(this, ItemChangedEventArgs.AllItemsChanged);
            }
        }

        // 移除序列
        public void RemoveSeries(ChartSeries series)
        {
            if (series != null && _series.Contains(series))
            {
                this.RemoveSeries(new ChartSeries[] { series });
            }
        }

        // 移除序列
        public void RemoveSeries(IEnumerable<ChartSeries> seriess)
        {
            if (seriess != null)
            {
                List<ChartSeries> list = _series.ToList();

                foreach (ChartSeries series in seriess)
                {
                    // List.Remove drops only the first match and returns false for a series not in
                    // the pane, so the handler is detached only for series actually removed; the
                    // event below still fires when none were found.
                    if (list.Remove(series))
                    {
                        series.ItemChanged -= this.Series_ItemChanged;
                    }
                }
                _series = list.ToArray();

                // 引发序列变化事件
                this.SeriesItemChanged?.Invoke(this, ItemChangedEventArgs.AllItemsChanged);
            }
        }

        // 清空板块的工具清单
        public void ClearTools()
        {
            // Tool changes also go through SeriesItemChanged with AllItemsChanged; the pane has no
            // separate tool event.
            _tools = new ChartTool[0];

            // 引发序列变化事件
            this.SeriesItemChanged?.Invoke(this, ItemChangedEventArgs.AllItemsChanged);
        }

        // 添加工具到板块中
        public void AddTools(IEnumerable<ChartTool> tools)
        {
            if (tools != null)
            {
                foreach (ChartTool tool in tools)
                {
                }
                _tools = _tools.Concat(tools).ToArray();

                // 引发序列变化事件
                this.SeriesItemChanged?.Invoke(this, ItemChangedEventArgs.AllItemsChanged);
            }
        }

        // 移除工具
        public void RemoveTools(IEnumerable<ChartTool> tools)
        {
            if (tools != null)
            {
                List<ChartTool> list = _tools.ToList();

                foreach (ChartTool tool in tools)
                {
                    list.Remove(tool);
                }
                _tools = list.ToArray();

                // 引发序列变化事件
                this.SeriesItemChanged?.Invoke(this, ItemChangedEventArgs.AllItemsChanged);
            }
        }

        // 当序列有点变化时引发
        private void Series_ItemChanged(object sender, ItemChangedEventArgs e)
        {
            // 引发序列变化事件
            this.SeriesItemChanged?.Invoke(this, e);
        }

        // 序列变化事件
        public event EventHandler<ItemChangedEventArgs> SeriesItemChanged;
    }

    public class ItemChangedEventArgs : EventArgs
    {
        /// <summary>
        /// ItemIndex -1 with ItemValue decimal.MinValue marks a change to the whole list rather
        /// than to one point; this single instance is shared by every such raise.
        /// </summary>
        public static readonly ItemChangedEventArgs AllItemsChanged = new ItemChangedEventArgs()
        {
            ItemIndex = -1,
            ItemValue = decimal.MinValue
        };

        public ChartSeries Series { get; set; }
        public decimal ItemValue { get; set; }
        public int ItemIndex { get; set; }
    }
}
