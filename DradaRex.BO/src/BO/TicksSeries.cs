/*
 * Serves a line chart of raw ticks, plotting either the bid or the ask as chosen at construction.
 * SetSeriesData replaces the list, and ProcessTick appends each tick whose price pair differs from
 * the newest one and trims the oldest beyond 500. The chart reads values, times and range extremes
 * by index or by exact time; the open, high, low and close getters all return zero because ticks
 * carry single prices.
 */
using DradaRex.BO.Controls;
using DradaRex.Core;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DradaRex.BO
{
    public class TicksSeries : ChartSeries
    {
        List<TickEventArgs> _ticks;
        ChartLineStyle _lineStyle;
        bool _useBid;

        public TicksSeries(bool useBid, ChartLineStyle lineStyle)
        {
            _ticks = new List<TickEventArgs>();
            _lineStyle = lineStyle;
            _useBid = useBid;
        }

        public void SetSeriesData(IEnumerable<TickEventArgs> ticks)
        {
            _ticks.Clear();
            _ticks.AddRange(ticks);
            OnItemChanged(-1, decimal.MinValue);
        }

        public void ProcessTick(TickEventArgs e)
        {
            var last = _ticks.LastOrDefault();
            // Holds the new tick's plotted price, which is sent with index -1 on every append.
            var oldValue = _useBid ? e.Bid : e.Ask;

            if (last == null)
            {
                _ticks.Add(e);
                OnItemChanged(-1, oldValue);
                return;
            }

            // A tick that repeats both prices of the newest one is dropped whatever its time. One
            // that differs only in the other price is still kept: a bid series with newest
            // 1.1000/1.1002 appends 1.1000/1.1003 even though the plotted value is unchanged.
            if ((last.Bid != e.Bid) || (last.Ask != e.Ask))
            {
                _ticks.Add(e);
                // Each append that leaves more than 500 ticks drops the oldest one, so the count
                // does not grow past 500, or past a longer list loaded by SetSeriesData.
                if (_ticks.Count > 500)
                {
                    _ticks.RemoveAt(0);
                }
                OnItemChanged(-1, oldValue);
            }
        }

        bool CheckIndex(int index)
        {
            return index >= 0 && index < _ticks.Count;
        }

        int GetIndex(DateTime time)
        {
            return _ticks.FindIndex(q => q.Time == time);
        }

        public override ChartSeriesType SeriesType => ChartSeriesType.Tick;

        public override int ItemsCount => _ticks.Count;

        public override string Header => string.Empty;

        public override DateTime GetTime(int index)
        {
            return CheckIndex(index) ? _ticks[index].Time : DateTime.MinValue;
        }

        public override decimal GetValue(int index)
        {
            // Indexes the list directly. The time overload returns zero when no tick has exactly
            // that time.
            return !_useBid ? _ticks[index].Ask : _ticks[index].Bid;
        }

        public override decimal GetValue(DateTime time)
        {
            var index = GetIndex(time);
            return CheckIndex(index) ? GetValue(index) : decimal.Zero;
        }

        public override decimal GetValueReversed(int index)
        {
            return GetValue(_ticks.Count - 1 - index);
        }

        public override decimal GetOpen(int index)
        {
            return decimal.Zero;
        }

        public override decimal GetOpen(DateTime time)
        {
            return decimal.Zero;
        }

        public override decimal GetHigh(int index)
        {
            return decimal.Zero;
        }

        public override decimal GetHigh(DateTime time)
        {
            return decimal.Zero;
        }

        public override decimal GetLow(int index)
        {
            return decimal.Zero;
        }

        public override decimal GetLow(DateTime time)
        {
            return decimal.Zero;
        }

        public override decimal GetClose(int index)
        {
            return decimal.Zero;
        }

        public override decimal GetClose(DateTime time)
        {
            return decimal.Zero;
        }

        public override decimal GetMinValue(int startIndex, int endIndex)
        {
            // The end index is exclusive: start 0 and end 3 scan ticks 0 to 2. An invalid start
            // returns decimal.MaxValue here, and GetMaxValue likewise returns decimal.MinValue.
            return CheckIndex(startIndex)
                ? (_useBid ? _ticks.Skip(startIndex).Take(endIndex - startIndex).Min(q => q.Bid)
                    : _ticks.Skip(startIndex).Take(endIndex - startIndex).Min(q => q.Ask))
                : decimal.MaxValue;
        }

        public override decimal GetMaxValue(int startIndex, int endIndex)
        {
            return CheckIndex(startIndex)
                ? (_useBid ? _ticks.Skip(startIndex).Take(endIndex - startIndex).Max(q => q.Bid)
                    : _ticks.Skip(startIndex).Take(endIndex - startIndex).Max(q => q.Ask))
                : decimal.MinValue;
        }

        public override ChartLineStyle GetLineStyle()
        {
            return _lineStyle;
        }

        public void SetLineStyle(ChartLineStyle lineStyle)
        {
            // A null style keeps the current one, and the notification is raised either way.
            _lineStyle = lineStyle ?? _lineStyle;
            OnItemChanged(-1, decimal.MinValue);
        }
    }
}
