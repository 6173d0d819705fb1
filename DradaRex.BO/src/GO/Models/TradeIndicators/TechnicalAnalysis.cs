/*
 * Computes moving averages and extremum positions over plain double arrays indexed from 0.
 * iMAOnArray checks the index against period and shift, then dispatches to SMA, EMA, SMMA or LWMA.
 * EMA and SMMA start from the SMA of the first period elements and roll forward to the index, so
 * each call is linear in the index. NaN marks any value that cannot be computed.
 */
namespace DradaRex.GO.Models.TradeIndicators
{
    public static class TechnicalAnalysis
    {
        //return calculated value at this position
        public static double iMAOnArray(double[] array, int ma_period, int ma_shift, MovingAverageMode ma_method, int index)
        {
            // A shift moves the evaluation point back: index 10 with shift 2 is computed at 8.
            index -= ma_shift;

            if (index < 0 || index < ma_period - 1)
            {
                return double.NaN;
            }

            int data_count = array.Length;

            // The array needs at least period + shift items, and an index past the end gives NaN.
            if (data_count < ma_period + ma_shift || index >= data_count)
            {
                return double.NaN;
            }

            if (ma_method == MovingAverageMode.SMA)
            {
                return SimpleMA(index, ma_period, array);
            }


            if (ma_method == MovingAverageMode.EMA)
            {
                //---- calculate first visible value
                double dprev, Weight;
                int i;

                // For period 3 the weight is 0.5. Over 1,2,3,4 at index 3 the seed is 2, then
                // 4*0.5 + 2*0.5 = 3.
                Weight = 2d / (ma_period + 1d);
                dprev = SimpleMA(ma_period - 1, ma_period, array);

                for (i = ma_period; i <= index; i++)
                    dprev = (array[i] * Weight) + (dprev * (1 - Weight));
                return dprev;
            }

            if (ma_method == MovingAverageMode.SMMA)
            {
                int i;
                double smma;

                smma = SimpleMA(ma_period - 1, ma_period, array);

                // For period 3 over 1,2,3,4 the seed is 2, then (2*2 + 4)/3 ≈ 2.667.
                for (i = ma_period; i <= index; i++)
                    smma = (smma * (ma_period - 1) + array[i]) / ma_period;
                return smma;
            }

            if (ma_method == MovingAverageMode.LWMA)
            {
                return LinearWeightedMA(index, ma_period, array);
            }

            // Any mode other than the four handled returns NaN.
            return double.NaN;
        }

        /// <summary>
        /// Averages array[position-period+1 .. position], so 1,2,3 at position 2 with period 3
        /// gives 2. It returns NaN when period ≤ 0 or the window does not fit.
        /// </summary>
        public static double SimpleMA(int position, int period, double[] array)
        {
            double result = double.NaN;
            if (position >= period - 1 && period > 0 && position < array.Length)
            {
                result = 0;

                for (int i = 0; i < period; i++)
                {
                    result += array[position - i];
                }
                result /= period;
            }
            return result;
        }

        /// <summary>
        /// The newest element gets weight period and the oldest gets 1, divided by
        /// period(period+1)/2. For 1,2,3 at position 2 with period 3 this is (9+4+1)/6 ≈ 2.333.
        /// </summary>
        private static double LinearWeightedMA(int position, int period, double[] array)
        {
            double result = double.NaN;
            if (position >= period - 1 && period > 0 && position < array.Length)
            {
                double sum = 0;
                int summ = 0;

                for (int i = 0; i < period; i++)
                {
                    summ += (i + 1);
                    sum += array[position - i] * (period - i);
                }

                result = sum / summ;
            }
            return result;
        }

        //returns index of the lowest value
        public static int iLowestOnArray(double[] array, int count, int start)
        {
            // Scans [start, start+count) and skips positions outside the array. The strict < keeps
            // the first of equal minima and never picks NaN. If nothing qualifies, for example
            // when count is 0, start is returned even if it is out of range.
            var result = start;
            var min = double.MaxValue;

            for (var i = start; i < start + count; i++)
            {
                if (i >= 0 && i < array.Length)
                {
                    var value = array[i];
                    if (value < min)
                    {
                        result = i;
                        min = value;
                    }
                }
            }
            return result;
        }

        //returns index of the highest value
        public static int iHighestOnArray(double[] array, int count, int start)
        {
            // This mirrors the lowest search, with double.MinValue as the most negative finite
            // start.
            var result = start;
            var max = double.MinValue;

            for (var i = start; i < start + count; i++)
            {
                if (i >= 0 && i < array.Length)
                {
                    var value = array[i];
                    if (value > max)
                    {
                        result = i;
                        max = value;
                    }
                }
            }
            return result;
        }
    }
}
