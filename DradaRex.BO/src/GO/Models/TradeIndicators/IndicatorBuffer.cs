/*
 * Keeps a sparse map from index to double for one indicator line, together with its name, colour
 * and draw style. IndicatorParameter, also here, is a parameter model that raises change
 * notifications. Reading an index that was never set gives NaN, GetArray turns the first count
 * indices into a dense array, and Shift moves every stored value to a higher index.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DradaRex.GO.Models.TradeIndicators
{
    public sealed class IndicatorBuffer
    {
        Dictionary<int, double> _buffer = new Dictionary<int, double>();
        List<int> _changedIndexes = new List<int>();

        public IndicatorBuffer()
        {
            Style = BufferStyle.None;
            ColorHex = "#000000";
        }

        /// <summary>
        /// Indices are not bounds-checked, so any int, including a negative one, can be stored.
        /// Setting an index adds it or overwrites it, and reading an unset index returns NaN rather
        /// than throwing.
        /// </summary>
        public double this[int index]
        {
            get
            {
                if (_buffer.ContainsKey(index))
                {
                    return _buffer[index];
                }
                return double.NaN;
            }
            set
            {
                if (_buffer.ContainsKey(index))
                {
                    _buffer[index] = value;
                }
                else
                {
                    _buffer.Add(index, value);
                }
            }
        }

        /// <summary>
        /// Counts stored entries, not the highest index plus one: setting [0] and [10] gives 2.
        /// </summary>
        public int ItemsCount { get { return _buffer.Count; } }

        public string Name { get; set; }

        public string ColorHex { get; set; }

        public BufferStyle Style { get; set; }

        public int[] GetChangedIndexes()
        {
            return _changedIndexes.Distinct().ToArray();
        }

        public void ClearChangedIndexes()
        {
            _changedIndexes.Clear();
        }

        public void Clear()
        {
            _buffer.Clear();
            _changedIndexes.Clear();
        }

        /// <summary>
        /// Keys 0 and 1 with count 2 become 2 and 3, which leaves 0 and 1 unset so they read as
        /// NaN. A count of zero or less leaves the buffer and the changed indexes untouched.
        /// </summary>
        public void Shift(int count)
        {
            if (count > 0)
            {
                var items = _buffer.OrderBy(pair => pair.Key).ToList();
                _buffer.Clear();
                items.ForEach(pair => _buffer.Add(pair.Key + count, pair.Value));
                _changedIndexes.Clear();
            }
        }

        /// <summary>
        /// Gaps come out as NaN through the indexer, and a count of 0 gives an empty array.
        /// </summary>
        public double[] GetArray(int count)
        {
            if (count < 0)
            {
                throw new ArgumentException("count < 0");
            }

            var result = new double[count];
            for (var i = 0; i < count; i++)
            {
                result[i] = this[i];
            }
            return result;
        }
    }

    public class IndicatorParameter : DradaRex.Trade.Models.ModelBase
    {
        private object _value;

        public string Name { get; set; }

        public string LocalizedNameId { get; set; }

        public string TypeName { get; set; }

        /// <summary>
        /// The setter raises PropertyChanged on every assignment, even when the value is the same.
        /// </summary>
        public object Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
                OnPropertyChanged(nameof(Value));
            }
        }

        public object[] Values { get; set; }

        /// <summary>
        /// The copy is shallow: the Values array and the Value object are shared with the original.
        /// </summary>
        public IndicatorParameter Clone()
        {
            return new IndicatorParameter
            {
                Name = Name,
                LocalizedNameId = LocalizedNameId,
                TypeName = TypeName,
                Value = Value,
                Values = Values
            };
        }
    }
}
