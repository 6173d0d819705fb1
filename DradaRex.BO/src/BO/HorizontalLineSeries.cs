/*
 * A chart series with one constant value, drawn as a horizontal line. Every value, minimum and
 * maximum query returns the stored value whatever index or time is passed. The open, high, low and
 * close getters return 0, and GetTime returns DateTime.MinValue. Changes are announced through
 * OnItemChanged: index 0 for a new value and -1 for a new style.
 */
using System;
using DradaRex.BO.Controls;

namespace DradaRex.BO
{
	public class HorizontalLineSeries : ChartSeries
	{
		private decimal _value = 0;

		public HorizontalLineSeries(ChartLineStyle lineStyle)
		{
			// A null style is replaced by a default that is always shown and has a thickness of 1.
			_lineStyle = lineStyle ?? new ChartLineStyle() { ShowAlways = true, LineThickness = 1 };
		}

		public override ChartSeriesType SeriesType => ChartSeriesType.HorizontalLine;
		public override int ItemsCount => 1;
		public override string Header => String.Empty;

		public void SetValue(decimal value)
		{
			_value = value;
			OnItemChanged(0, value);
		}

		public override decimal GetValue(int index)
		{
			return _value;
		}

		public override decimal GetValue(DateTime time)
		{
			return _value;
		}


		public override decimal GetValueReversed(int index)
		{
			return _value;
		}

		public override DateTime GetTime(int index)
		{
			return DateTime.MinValue;
		}

		public override decimal GetOpen(int index)
		{
			return 0;
		}

		public override decimal GetOpen(DateTime time)
		{
			return 0;
		}

		public override decimal GetHigh(int index)
		{
			return 0;
		}

		public override decimal GetHigh(DateTime time)
		{
			return 0;
		}

		public override decimal GetLow(int index)
		{
			return 0;
		}

		public override decimal GetLow(DateTime time)
		{
			return 0;
		}

		public override decimal GetClose(int index)
		{
			return 0;
		}

		public override decimal GetClose(DateTime time)
		{
			return 0;
		}

		/// <summary>
		/// The minimum and maximum are both the stored value. For example, SetValue(1.25m) makes
		/// both return 1.25, so the series spans no height of its own.
		/// </summary>
		public override decimal GetMaxValue(int startIndex, int endIndex)
		{
			return _value;
		}

		public override decimal GetMinValue(int startIndex, int endIndex)
		{
			return _value;
		}

		private ChartLineStyle _lineStyle;
		public override ChartLineStyle GetLineStyle() { return _lineStyle; }
		public void SetLineStyle(ChartLineStyle lineStyle)
		{
			// Passing null keeps the current style but still raises the change notification.
			_lineStyle = lineStyle ?? _lineStyle;
			OnItemChanged(-1);
		}

	}
}
