/*
 * Maps item positions to pixel x values on a horizontal axis of equal-width slots, and maps x back
 * to an index. Changing the width or the length recomputes how many items fit, and once either has
 * been set that count is at least one.
 */
using System;

namespace DradaRex.BO.Controls
{
	public class XAxis
	{
		private int _length;
		private int _itemWidth;
		private int _totalItems;

		public XAxis()
		{
			_itemWidth = 1;
		}

		public int MaxItemsCount => _totalItems;

		public int ItemWidth
		{
			get => _itemWidth;
			set
			{
				if (value > 0)
				{
					_itemWidth = value;
					CalculateAxisItems();
				}
			}
		}

		public void SetAxisLength(int length)
		{
			if (length >= 0)
			{
				_length = length;
				CalculateAxisItems();
			}
		}

		public int GetX(int pos)
		{
			if (pos >= 0)
			{
				// Centres the item in its slot: width 8 and pos 3 give 24 + 4 = 28, while a
				// negative pos gives Int32.MinValue.
				return pos * _itemWidth + _itemWidth / 2;
			}
			return Int32.MinValue;
		}

		public int GetItemIndex(int x)
		{
			// Integer division floors for positive x, so any x inside a slot maps to that slot's
			// index.
			return x / _itemWidth;
		}

		private void CalculateAxisItems()
		{
			if (_itemWidth > 0)
			{
				_totalItems = _length / _itemWidth;
				if (_totalItems == 0)  _totalItems = 1;  // 元素宽度大于坐标轴总长度
			}
			else
			{
				_totalItems = 0;
			}
		}
	}
}
