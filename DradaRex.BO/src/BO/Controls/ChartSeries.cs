/*
 * Defines the abstract read side of a time-to-value series: count, header, type, values by index
 * or time, open/high/low/close, range minimum and maximum, and line style. Subclasses report
 * changes through OnItemChanged, which fills one reused arguments object and raises ItemChanged;
 * ChartPane listens to that event and forwards it.
 */
using System;

namespace DradaRex.BO.Controls
{
    // 图表序列
    // 序列代表时间和数值的映射关系
    // 例如价格线、成交量线，还有价格跳
    public abstract class ChartSeries
    {
        public abstract ChartSeriesType SeriesType { get; }

        // 取序列值个数
        public abstract int ItemsCount { get; }

        // 取序列的名称
        public abstract string Header { get; }

        // 取序列给定序号位置上的时间
        public abstract DateTime GetTime(int index);

        // 取序列给定序号位置上的数值
        public abstract decimal GetValue(int index);

        // 取序列在时间轴上给定时间的数值
        public abstract decimal GetValue(DateTime time);

        // 取序列指定顺序的数值
        public abstract decimal GetValueReversed(int index);

        public abstract decimal GetOpen(int index);
        public abstract decimal GetOpen(DateTime time);
        public abstract decimal GetHigh(int index);
        public abstract decimal GetHigh(DateTime time);
        public abstract decimal GetLow(int index);
        public abstract decimal GetLow(DateTime time);
        public abstract decimal GetClose(int index);
        public abstract decimal GetClose(DateTime time);

        // 取序列指定区间内的最小数值
        public abstract decimal GetMinValue(int startIndex, int endIndex);

        // 取序列指定区间内的最大数值
        public abstract decimal GetMaxValue(int startIndex, int endIndex);

        // 取折线样式
        public abstract ChartLineStyle GetLineStyle();

        // 引发一个没有数值的修改事件（例如样式修改）
        protected void OnItemChanged(int index)
        {
            // decimal.MinValue marks "no value", the same marker AllItemsChanged uses.
            OnItemChanged(index, decimal.MinValue);
        }

        // 引发一个序列值修改事件
        protected void OnItemChanged(int index, decimal value)
        {
            // The same arguments object is overwritten on every raise, so a handler that keeps it
            // will see later values; copy the fields if they are needed after returning.
            _itemChangedEventArgs.Series = this;
            _itemChangedEventArgs.ItemIndex = index;
            _itemChangedEventArgs.ItemValue = value;

            this.ItemChanged?.Invoke(this, _itemChangedEventArgs);
        }

        private ItemChangedEventArgs _itemChangedEventArgs = new ItemChangedEventArgs();
        public event EventHandler<ItemChangedEventArgs> ItemChanged;
    }
}
