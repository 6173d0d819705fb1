namespace DradaRex.TradeRobots.Api
{
    public static class TechnicalAnalysis
    {
        /// <summary>
        /// Moving average of array (newest first) at index: the window is array[pos] to
        /// array[pos + period - 1] with pos = index + shift, so a shift reads an older bar. NaN when
        /// the window does not fit. EMA and Smoothed start from the simple average of the oldest
        /// full window and walk towards pos.
        /// </summary>
        public static double iMAOnArray(this double[] array, int period, int shift, MovingAverageMode mode, int index)
        {
            int pos = index + shift;

            if (period <= 0 || pos < 0 || pos + period > array.Length)
                return double.NaN;

            if (mode == MovingAverageMode.SMA)
                return SimpleMA(array, period, pos);

            int oldest = array.Length - period;
            double value = SimpleMA(array, period, oldest);
            // For period 9 the EMA weight is 2/10 = 0.2.
            double weight = 2.0 / (period + 1);

            for (int i = oldest - 1; i >= pos; i--)
            {
                if (mode == MovingAverageMode.EMA)
                    value = array[i] * weight + value * (1 - weight);
                else
                    value = (value * (period - 1) + array[i]) / period;
            }

            return value;
        }

        private static double SimpleMA(double[] array, int period, int pos)
        {
            double sum = 0;

            for (int i = pos; i < pos + period; i++)
                sum += array[i];

            return sum / period;
        }
    }
}
