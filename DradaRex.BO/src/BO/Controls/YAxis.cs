/*
 * Maps decimal prices to pixel offsets on a vertical axis and back, using tick marks derived from
 * the min/max values, pixel height, step and precision. Each setter that changes one of these
 * reruns CalculateAxisMarks, which works in whole units scaled by 10^precision, snaps the lowest
 * mark to a multiple of ten units and spaces the marks to cover a padded range. GetY and
 * GetItemValue then measure across the whole span of the marks. Until the height is positive, the
 * marks stay empty and both lookups return their MinValue sentinels.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DradaRex.BO.Controls
{
	public class YAxis
	{
		private int _height;
		private int _axisStep;
		private int _multiply;
		private int _precision;
		private string _valueFormat;
		private decimal _minValue;
		private decimal _maxValue;
		private decimal _axisRange;
		private decimal[] _axisMarks;
		public YAxis()
		{
			_axisStep = 1;
			_multiply = 1;
			_precision = 0;
			_valueFormat = "N0";
			_axisMarks = new decimal[0];
		}

		public decimal[] Marks => _axisMarks;
		public string ValueFormat => _valueFormat;

		public decimal MinValue => _minValue;
		public decimal MaxValue => _maxValue;

		public decimal MinMarkValue
		{
			get
			{
				if (_axisMarks.Length == 0)
				{
					return Decimal.MinValue;
				}
				return _axisMarks[0];
			}
		}

		public decimal MaxMarkValue
		{
			get
			{
				if (_axisMarks.Length == 0)
				{
					return Decimal.MinValue;
				}
				return _axisMarks[_axisMarks.Length-1];
			}
		}

		public int AxisStep
		{
			get => _axisStep;
			set
			{
				if (value > 0)
				{
					_axisStep = value;
					CalculateAxisMarks();
				}
			}
		}

		public int Precision
		{
			get => _precision;
			set
			{
				if (value >= 0)
				{
					_precision = value;
					_valueFormat = "N" + value.ToString();
					// Precision 2 gives the format N2 and a multiplier of 100, so
					// CalculateAxisMarks handles prices as whole hundredths.
					_multiply = (int)Math.Pow(10, value);
					CalculateAxisMarks();
				}
			}
		}

		public void SetAxisLength(int length)
		{
			if (length >= 0)
			{
				_height = length;
				CalculateAxisMarks();
			}
		}

		public void SetMinMaxValues(decimal minValue, decimal maxValue)
		{
			// Decimal.MinValue is taken as no value and ignored; an inverted or unchanged range
			// also skips the recalculation.
			if (minValue == Decimal.MinValue)
			{
				return;
			}
			if (minValue <= maxValue && (minValue != _minValue || maxValue != _maxValue))
			{
				_minValue = minValue;
				_maxValue = maxValue;
				CalculateAxisMarks();
			}
		}

		public int GetY(decimal value)
		{
			// NOTE:
			// 价格显示，将值（开高低收）转换为 Y 轴上的坐标
			if (_axisRange > 0)
			{
				try
				{
					// Gives the distance above the lowest mark: marks 1.10 to 1.60, height 200 and
					// value 1.35 give 0.25 × 200 / 0.5 = 100; a conversion error falls to
					// Int32.MinValue.
					return (int)Math.Round(((value - _axisMarks.First()) * _height) / _axisRange, 0);
				}
				catch { }
			}
			return Int32.MinValue;
		}

		public decimal GetItemValue(int y)
		{
			// NOTE:
			// 手指要操作的具体元素，通过点击的坐标，返回具体的值
			if (_axisMarks.Length == 0)
			{
				return Decimal.MinValue;
			}

			decimal minVal = _axisMarks[0];
			decimal maxVal = _axisMarks[_axisMarks.Length-1];

			// Counts y down from the highest mark: marks 1.10 to 1.60, height 200 and y 100 give
			// 1.60 − 0.25 = 1.35, rounded to the precision.
			return maxVal - Math.Round(((maxVal - minVal) * y) / _height, _precision);
		}

		private void CalculateAxisMarks()
		{
			try
			{
				List<decimal> marks = new List<decimal>();
				decimal axisRange = 0;

				if (_height > 0)
				{
					int axisMarksRange = 1;
					// Pads three units on each side: with precision 2, prices 1.20 to 1.50 give
					// 117 to 153, and diffV is never below 10.
					int minVal = (int)(_minValue * _multiply) - 3;
					int maxVal = (int)(_maxValue * _multiply) + 3;
					int diffV = Math.Max(10, (maxVal - minVal));

					// 计算 Y 轴刻度 range
					if (diffV > _height)
					{
						// With more units than pixels, marks step by whole units per pixel,
						// rounded up to a multiple of ten once above ten, times the pixel step.
						int unitsPerPixel = (diffV / _height) + 1;
						if (unitsPerPixel > 10)
						{
							while ((unitsPerPixel % 10) != 0)
								unitsPerPixel++;
						}
						axisMarksRange = (unitsPerPixel * _axisStep);
					}
					else
					{
						// Otherwise the range is shared among height/step rows and the interval is
						// raised toward a multiple of ten without passing diffV: height 200 and
						// step 50 give 4 rows, 36 / 4 = 9, raised to 10.
						int markRows = (_height / _axisStep);
						axisMarksRange = diffV / (markRows == 0 ? 1 : markRows);
						if (axisMarksRange == 0)
							axisMarksRange = 1;
						while ((axisMarksRange % 10) != 0 && axisMarksRange < diffV)
							axisMarksRange++;
					}

					// 计算 Y 轴刻度 marks
					int val = minVal - 1;

					// 计算最小刻度，找出一个10的倍数，这样计算marks的时候更方便
					while ((val % 10) != 0)
						val--;
					// Starts one unit below the padded minimum and walks down to a multiple of
					// ten, so 117 becomes 110 and the first mark is 1.10.
					marks.Add((decimal)val / _multiply);

					// Adds marks until one passes the padded maximum, so the top mark lies above
					// it: 120 through 160 gives marks 1.10 to 1.60.
					do
					{
						val = val + axisMarksRange;
						marks.Add((decimal)val / _multiply);
					} while (val <= maxVal);

					// 最小刻度和最大刻度 marks.Length 必须大于等于 4
					// 添加一个值
					if (marks.Count < 3) marks.Insert(0, marks[0] - ((decimal)axisMarksRange / _multiply));
					// Inserts a mark below the first when there are fewer than three, then appends
					// one above the last while still under four.
					if (marks.Count < 4) marks.Add(marks.Last() + ((decimal)axisMarksRange / _multiply));

					// 计算价位高低range
					axisRange = Math.Abs(marks.Last() - marks.First());
				}

				// Any failure leaves the previous marks and range in place.
				_axisMarks = marks.ToArray();
				_axisRange = axisRange;
			}
			catch (Exception) { }
		}
	}
}
