/*
 * Computes an Accelerator-style oscillator from each bar's median price and draws it in a separate
 * window as a line plus two coloured histograms. Init must run first to create the five buffers
 * that Start fills. Start stores the 5-period minus 34-period simple average in buffer 3 and a
 * 5-period average of that in buffer 4. Their difference goes to buffer 0 and to one of buffers 1
 * and 2, chosen by whether it rose or fell.
 */
namespace AD
{
    using DradaRex.TradeRobots.Api;
    using System.ComponentModel;
    using System.Linq;

    /// <summary>
    /// Индикатор Accelerator
    /// </summary>
    [TradeRobot("Accelerator"), IndicatorSeparateWindow]
    public class AD : TradeIndicator
    {
        #region Свойства настраиваемые пользователем

        /// <summary>
        /// Цвет 1
        /// </summary>
        [Description("Color Up")]
        public Color Color1 { get; set; }

        /// <summary>
        /// Цвет 2
        /// </summary>
        [Description("Color Down")]
        public Color Color2 { get; set; }

        #endregion

        #region Внутренние переменные

        /// <summary>
        /// Буфер № 0
        /// </summary>
        private IndicatorBuffer ExtBuffer0;

        /// <summary>
        /// Буфер № 1
        /// </summary>
        private IndicatorBuffer ExtBuffer1;

        /// <summary>
        /// Буфер № 2
        /// </summary>
        private IndicatorBuffer ExtBuffer2;

        /// <summary>
        /// Буфер № 3
        /// </summary>
        private IndicatorBuffer ExtBuffer3;

        /// <summary>
        /// Буфер № 4
        /// </summary>
        private IndicatorBuffer ExtBuffer4;

        #endregion

        /// <summary>
        /// Конструктор 
        /// </summary>
        public AD()
        {
            // Colours for the rising and falling histogram bars, which Init assigns to buffers 1
            // and 2.
            this.Color1 = Color.FromRgb(0, 128, 0);
            this.Color2 = Color.FromRgb(255, 0, 0);
        }

        /// <summary>
        /// Инициализация
        /// </summary>
        public override void Init()
        {
            // Buffers 3 and 4 get no style and only hold intermediate series for Start.
            this.CreateIndicatorBuffers(5);
            ExtBuffer0 = Buffers[0];
            ExtBuffer0.Style = BufferStyle.Line;
            ExtBuffer1 = Buffers[1];
            ExtBuffer1.Style = BufferStyle.Histogram;
            ExtBuffer1.Color = Color1;
            ExtBuffer1.Name = "AC Up";
            ExtBuffer2 = Buffers[2];
            ExtBuffer2.Style = BufferStyle.Histogram;
            ExtBuffer2.Color = Color2;
            ExtBuffer2.Name = "AC Down";
            ExtBuffer3 = Buffers[3];
            ExtBuffer4 = Buffers[4];
        }

        /// <summary>
        /// Запуск
        /// </summary>
        /// <param name="Bid">Бид</param>
        /// <param name="Ask">Аск</param>
        public override void Start(double Bid, double Ask)
        {
            int limit;
            int counted_bars = this.IndicatorCounted();
            int bars = this.SelectedChart.Bars.Length;
            double[] medianPrices = this.SelectedChart.Bars.Select(b => b.PriceMedian).ToArray();

            // Stepping back one counted bar makes the newest counted bar be recomputed: with 100
            // bars and 100 counted, limit is 1; with none counted, limit equals bars.
            if (counted_bars > 0) counted_bars--;
            limit = bars - counted_bars;

            for (int i = 0; i < limit; i++)
            {
                ExtBuffer3[i] = medianPrices.iMAOnArray(5, 0, MovingAverageMode.Simple, i) - medianPrices.iMAOnArray(34, 0, MovingAverageMode.Simple, i);
            }

            // The next average works on a plain array, so buffer 3 is copied out after it is fully
            // filled.
            double[] aoValues = ExtBuffer3.GetArray(bars);

            for (int i = 0; i < limit; i++)
            {
                ExtBuffer4[i] = aoValues.iMAOnArray(5, 0, MovingAverageMode.Simple, i);
            }

            bool enableDrawUp = true;
            double current, previous;
            // Starting at limit - 2 keeps i + 1 within this call's computed range, and going
            // downward lets enableDrawUp carry from one index to the next.
            for (int i = limit - 2; i >= 0; i--)
            {
                current = ExtBuffer3[i] - ExtBuffer4[i];
                previous = ExtBuffer3[i + 1] - ExtBuffer4[i + 1];
                // On equal values neither test fires, so the bar keeps the colour of the index
                // handled before it.
                if (current > previous) { enableDrawUp = true; }
                if (current < previous) { enableDrawUp = false; }

                // One histogram gets the value and the other gets NaN, so each bar shows in a
                // single colour.
                if (!enableDrawUp)
                {
                    ExtBuffer2[i] = current; 
                    ExtBuffer1[i] = double.NaN;
                }
                else
                {
                    ExtBuffer1[i] = current; 
                    ExtBuffer2[i] = double.NaN; 
                }

                ExtBuffer0[i] = current;
            }
        }
    }
}
