using System;
using System.Linq;
using DradaRex.TradeRobots.Api;
using Xunit;

namespace DradaRex.TradeRobots.Tests
{
    public class TradeRobotsApiTests
    {
        // Newest first; the oldest full window of period 2 is {2, 2}, average 2.
        private static readonly double[] Series = { 8, 4, 2, 2 };

        [Fact]
        public void MovingAveragesRunFromTheNewestBarTowardsOlderOnes()
        {
            Assert.Equal(6, Series.iMAOnArray(2, 0, MovingAverageMode.SMA, 0));
            Assert.Equal(3, Series.iMAOnArray(2, 1, MovingAverageMode.Simple, 0));
            Assert.True(double.IsNaN(Series.iMAOnArray(2, 0, MovingAverageMode.SMA, 3)));
            // EMA k = 2/3: bar 1 = 4*2/3 + 2/3 = 10/3, bar 0 = 8*2/3 + 10/9 = 58/9.
            Assert.Equal(58.0 / 9, Series.iMAOnArray(2, 0, MovingAverageMode.EMA, 0), 12);
            // Smoothed: bar 1 = (2 + 4)/2 = 3, bar 0 = (3 + 8)/2 = 5.5.
            Assert.Equal(5.5, TechnicalAnalysis.iMAOnArray(Series, 2, 0, MovingAverageMode.Smoothed, 0));
        }

        [Fact]
        public void BufferKeepsValuesAndPendingChangesWithTheirBarsWhenBarsAreAdded()
        {
            var buffer = new IndicatorBuffer();
            buffer[0] = 1;
            buffer[1] = 2;
            Assert.Equal(new[] { 0, 1 }, buffer.GetChangedIndexes().OrderBy(i => i));
            buffer.ClearChangedIndexes();

            buffer[0] = 3;
            buffer.Shift(1);

            Assert.Equal(new[] { double.NaN, 3, 2 }, buffer.GetArray(3));
            Assert.Equal(new[] { 1 }, buffer.GetChangedIndexes());
        }

        [Fact]
        public void RsiOfOnlyRisingClosesIs100()
        {
            var chart = new Chart(Enumerable.Range(0, 16).Select(i => new Bar(100 - i)).ToArray());
            var rsi = new RSI.RSI();
            typeof(TradeRobot).GetProperty("SelectedChart", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(rsi, chart);

            rsi.Init();
            rsi.Start(0, 0);

            Assert.Equal(new double[] { 100, 100 }, chart.Buffers[0].GetArray(2));
        }

        [Fact]
        public void ColorSavedAsTextWithTheChartLoadsBack()
        {
            var converter = System.ComponentModel.TypeDescriptor.GetConverter(typeof(Color));
            var text = (string)converter.ConvertTo(Color.FromRgb(60, 179, 113), typeof(string));
            Assert.Equal(Color.FromRgb(60, 179, 113), converter.ConvertFrom(text));
        }

        private class Chart : IChart
        {
            public Chart(IBarInfo[] bars) { Bars = bars; }
            public IBarInfo[] Bars { get; }
            public IndicatorBuffer[] Buffers { get; private set; }
            public int BarsCounted => 0;
            public bool CreateIndicatorBuffers(int count)
            {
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
