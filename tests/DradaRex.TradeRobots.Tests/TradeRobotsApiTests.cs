/*
 * A unit test feeds an RSI trade robot a fake chart whose bar closes step by one, runs it, and
 * checks its first output buffer. The test builds the chart, sets it on the robot, then calls Init
 * and Start.
 */
using System;
using System.Linq;
using DradaRex.TradeRobots.Api;
using Xunit;

namespace DradaRex.TradeRobots.Tests
{
    public class TradeRobotsApiTests
    {
        [Fact]
        public void RsiOfOnlyRisingClosesIs100()
        {
            // Sixteen flat bars whose closes run from 100 at index 0 down to 85 at index 15.
            var chart = new Chart(Enumerable.Range(0, 16).Select(i => new Bar(100 - i)).ToArray());
            var rsi = new RSI.RSI();
            // SelectedChart is a non-public TradeRobot property, so reflection sets it before Init
            // and Start run.
            typeof(TradeRobot).GetProperty("SelectedChart", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(rsi, chart);

            rsi.Init();
            rsi.Start(0, 0);

            // Reads two values from the first buffer the robot allocated and expects both to be
            // exactly 100.
            Assert.Equal(new double[] { 100, 100 }, chart.Buffers[0].GetArray(2));
        }

        private class Chart : IChart
        {
            public Chart(IBarInfo[] bars) { Bars = bars; }
            public IBarInfo[] Bars { get; }
            public IndicatorBuffer[] Buffers { get; private set; }
            public int BarsCounted => 0;
            public bool CreateIndicatorBuffers(int count)
            {
                // Each call replaces any earlier buffers with count new ones and always reports
                // success.
                Buffers = Enumerable.Range(0, count).Select(i => new IndicatorBuffer()).ToArray();
                return true;
            }
        }

        private class Bar : IBarInfo
        {
            public Bar(double close) { Open = High = Low = Close = close; }
            public double Open { get; }
            public double High { get; }
            public double Low { get; }
            public double Close { get; }
            public double Volume => 0;
            public DateTime Time => DateTime.MinValue;
            public double PriceMedian => Close;
            public double PriceTypical => Close;
            public double PriceWeighted => Close;
        }
    }
}
