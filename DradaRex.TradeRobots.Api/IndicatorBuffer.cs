using System;
using System.Collections.Generic;
using System.Linq;

namespace DradaRex.TradeRobots.Api
{
    /// <summary>
    /// One line of an indicator, indexed like the bars (0 = newest). It stays in the terminal's
    /// domain and the robot writes through a proxy. Every write marks its index, so the terminal
    /// redraws only the changed points.
    /// </summary>
    public class IndicatorBuffer : MarshalByRefObject
    {
        private Dictionary<int, double> _values = new Dictionary<int, double>();
        private HashSet<int> _changedIndexes = new HashSet<int>();

        public IndicatorBuffer()
        {
            Style = BufferStyle.None;
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }

        public BufferStyle Style { get; set; }

        public Color Color { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// An index never written reads NaN; NaN means no point.
        /// </summary>
        public double this[int index]
        {
            get
            {
                double value;
                return _values.TryGetValue(index, out value) ? value : double.NaN;
            }
            set
            {
                _values[index] = value;
                _changedIndexes.Add(index);
            }
        }

        /// <summary>
        /// Values at indexes 0 to count - 1.
        /// </summary>
        public double[] GetArray(int count)
        {
            double[] result = new double[count];

            for (int i = 0; i < count; i++)
            {
                result[i] = this[i];
            }

            return result;
        }

        public int[] GetChangedIndexes()
        {
            return _changedIndexes.ToArray();
        }

        public void ClearChangedIndexes()
        {
            _changedIndexes.Clear();
        }

        public void Clear()
        {
            _values.Clear();
            _changedIndexes.Clear();
        }

        /// <summary>
        /// count new bars were inserted at index 0: every value, and every change not yet drawn,
        /// moves count places so it stays with its bar.
        /// </summary>
        public void Shift(int count)
        {
            _values = _values.ToDictionary(p => p.Key + count, p => p.Value);
            _changedIndexes = new HashSet<int>(_changedIndexes.Select(i => i + count));
        }
    }
}
