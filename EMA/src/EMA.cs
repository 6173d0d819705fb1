/*
    Custom indicator example.
*/
using DradaRex.TradeRobots.Api;
using System.Linq;

using System.ComponentModel;

namespace EMA
{
    /// <summary>
    /// Exponential Moving Average indicator.
    /// </summary>
    public class EMA : TradeIndicator
    {

        private int ExtCountedBars;
        private DradaRex.TradeRobots.Api.IndicatorBuffer ExtMapBuffer;

        [Description("Period")]
        public int MA_Period { get; set; }
        [Description("Color")]
        public DradaRex.TradeRobots.Api.Color Color { get; set; }

        /// <summary>
        /// Creates a new instance of the EMA indicator.
        /// </summary>
        public EMA() : base()
        {
            MA_Period = 13;
            Color = DradaRex.TradeRobots.Api.Color.FromRgb(255, 255, 0);
        }

        /// <summary>
        /// A custom initilization code. It is applied on indicator setup.
        /// </summary>
        public override void Init()
        {
            CreateIndicatorBuffers(1);
            ExtMapBuffer = Buffers[0];
            ExtMapBuffer.Style = DradaRex.TradeRobots.Api.BufferStyle.Solid;
            ExtMapBuffer.Color = Color;
            ExtMapBuffer.Name = "EMA";
        }

        /// <summary>
        /// A custom calculation code. It is applied each time a new chart price value arrives.
        /// </summary>
        public override void Start(double Bid, double Ask)
        {
            if (SelectedChart.Bars.Length <= MA_Period)
                return;
            
            ExtCountedBars = IndicatorCounted();
            
            if (ExtCountedBars < 0)
                return;
            
            // The last counted bar is recalculated, since its close may have changed with the new
            // price.
            if (ExtCountedBars > 0)
                ExtCountedBars--;

            CalcEMA();
        }

        private void CalcEMA()
        {
            // With the default period of 13 the factor is 2 / 14 ≈ 0.143, so each new close
            // carries about 14% of the weight.
            var dSmoothFactor = 2.0 / (1 + MA_Period);
            
            int shift = SelectedChart.Bars.Length - 2;

            var buffer = SelectedChart.Bars.Select(b => b.Close).ToArray();

            // With more than two counted bars, only uncounted bars are redone; otherwise the whole
            // series is recalculated.
            if(ExtCountedBars > 2)
                shift = SelectedChart.Bars.Length - ExtCountedBars - 1;

            while (shift >= 0)
            {
                // The oldest bar has no earlier average, so it is seeded with its own close.
                if (shift == SelectedChart.Bars.Length - 2)
                    ExtMapBuffer[shift + 1] = buffer[shift + 1];

                // Each bar blends its close with the value of the bar at shift + 1, so higher
                // indexes hold older bars and the loop runs from oldest to newest.
                ExtMapBuffer[shift] = buffer[shift] * dSmoothFactor + ExtMapBuffer[shift + 1] * (1.0 - dSmoothFactor);
                shift--;
            }
        }
    }
}
