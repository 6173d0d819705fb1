using System;

namespace DradaRex.TradeRobots.Api
{
    /// <summary>
    /// Base of every indicator: a robot that writes its lines into the chart's buffers.
    /// </summary>
    public abstract class TradeIndicator : TradeRobot
    {
        protected IndicatorBuffer[] Buffers
        {
            get { return SelectedChart.Buffers; }
        }

        protected bool CreateIndicatorBuffers(int count)
        {
            return SelectedChart.CreateIndicatorBuffers(count);
        }

        /// <summary>
        /// Bars that need no recalculation: every bar counted by the last run except the newest,
        /// which may still be forming. 0 on the first run or after the bars were reloaded; e.g.
        /// 500 bars after a run give 499, and 498 once a new bar has been added.
        /// </summary>
        protected int IndicatorCounted()
        {
            return Math.Max(0, SelectedChart.BarsCounted - 1);
        }
    }
}
