using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DradaRex.Core;
using DradaRex.GO.Models.TradeIndicators;
using Xunit;

namespace DradaRex.BO.Tests
{
    /// <summary>The chart's indicators (IndicatorsGallery) computed through TradeChartContext as the chart page joins them.</summary>
    public class ChartIndicatorTests
    {
        // Internal to the app; the chart page creates its indicators with IndicatorsGallery.CreateIndicator(name).
        static readonly Type Gallery = Type.GetType("DradaRex.GO.Models.Indicators.IndicatorsGallery, DradaRex.BO", true);
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        // "O H L C" per H1 bar, oldest first as the chart hands them; bars 0-3 are 20:00-23:00, bars 4-6 the next day.
        const string Bars = "10 12 9 11, 11 14 10 13, 13 13 8 9, 9 11 7 10, 10 15 10 14, 14 16 12 12, 12 13 11 13";
        // Medians 100+i, but bar 39 at 309 (+170) and bar 40 back on the line at 140.
        static readonly string AdBars = string.Join(",", Enumerable.Range(0, 41).Select(i => string.Join(" ", Enumerable.Repeat(i == 39 ? 309 : 100 + i, 4))));

        static object[] Row(string name, string parameters, string expected, string bars = Bars) => new object[] { name, parameters, expected, bars };
        static string None(int n) => string.Join(" ", Enumerable.Repeat("-", n));

        // Values by hand; "-" = nothing drawn (the series reads -1). Closes 11 13 9 10 14 12 13.
        public static IEnumerable<object[]> Cases => new[]
        {
            Row("Current price", "Type=Ask", "13.5"),                              // last tick: bid 13, ask 13 + 0.5
            Row("SMA", "Period=3", "- - 11 10.6667 11 12 13"),                     // (11+13+9)/3, (13+9+10)/3, (9+10+14)/3, ...
            Row("EMA", "Period=3", "11 12 10.5 10.25 12.125 12.0625 12.5313"),     // from the first close, k=2/4: 13*.5+11*.5, 9*.5+12*.5, ...
            // Medians 10.5 12 10.5 9 12.5 14 12. SMMA3: (10.5+12+10.5)/3 = 11, (11*2+9)/3, (10.3333*2+12.5)/3, ...; SMMA2: 11.25, (11.25+10.5)/2, ...
            // jaws = SMMA3 two bars later, teeth = SMMA2 one bar later, lips = SMMA3.
            Row("Alligator", "Jaws period=3;Jaws shift=2;Teeth period=2;Teeth shift=1;Lips period=3;Lips shift=0",
                "- - - - 11 10.3333 11.0556 | - - 11.25 10.875 9.9375 11.2188 12.6094 | - - 11 10.3333 11.0556 12.037 12.0247"),
            // True ranges from bar 1: 14-10, 13-8, 11-7, 15-10, 16-12, 13-11 = 4 5 4 5 4 2; ATR = mean of 3: 13/3, 14/3, 13/3, 11/3.
            Row("ATR", "Period=3", "- - - 4.3333 4.6667 4.3333 3.6667"),
            // 2-bar mean of closes +- 2 * |dC|/2, drawn one bar later: bars 1-2 (13, 9) give 11, 15, 7 at bar 3; first band at period + shift.
            Row("Bollinger Bands", "Bands Period=2;Bands Shift=1;Bands Deviations=2", "- - - 11 9.5 12 13 | - - - 15 10.5 16 15 | - - - 7 8.5 8 11"),
            // Typical prices x3: 32 37 30 28 39 40 37. Bar 3: mean 95/9, mean deviation (16+5+11)/27, (84-95)/9 / (0.015*32/27) = -68.75.
            Row("CCI", "Period=3", "- - - -68.75 100 56.5217 -100"),
            Row("Donchian Channel", "Period=3", "- - 14 14 15 16 16 | - - 8 7 7 7 10"), // highest high, lowest low of 3 bars
            // EMA2 from mean(11,13) = 12: 10 10 12.6667 12.2222 12.7407; EMA3 from mean(11,13,9) = 11: 10.5 12.25 12.125 12.5625;
            // MACD = their difference (bar 2: 10-11 = -1), signal = mean of 2 MACD values.
            Row("MACD", "Fast EMA=2;Slow EMA=3;Signal SMA=2", "- - -1 -0.5 0.4167 0.0972 0.1782 | - - - -0.75 -0.0417 0.2569 0.1377"),
            // Bar 1 makes a higher high and low: up, SAR = bar 0's low 9. Bar 2's low 8 breaks it: down at the high 14. Bar 3: 14+.02*(8-14)
            // = 13.88, not below bars 1-2's highs: 14. Bar 4's high 15 breaks it: up at the low 7. Bar 5: 7+.02*(15-7) = 7.16, not above
            // bars 3-4's lows: 7. Bar 6: step .04 after the new high 16: 7+.04*(16-7) = 7.36.
            Row("Parabolic SAR", "", "- 9 14 14 7 7 7.36"),
            // Day 1 (bars 0-3): H 14, L 7, C 10; P = 31/3, S1 = 2P-14, R1 = 2P-7, S2 = P-7, R2 = P+7, drawn over day 2.
            Row("Pivot Points", "", "- - - - 10.3333 10.3333 10.3333 | - - - - 6.6667 6.6667 6.6667 | - - - - 13.6667 13.6667 13.6667"
                + " | - - - - 3.3333 3.3333 3.3333 | - - - - 17.3333 17.3333 17.3333"),
            // Changes +2 -4 +1 +4 -2 +1. Gain 3/3, loss 4/3: 100-100/(1+.75) = 42.8571; then (x*2+new)/3: gain 2, loss 8/9: 69.2308, ...
            Row("RSI", "Period=3", "- - - 42.8571 69.2308 51.4286 59.2814"),
            Row("Standard Deviation", "Period=2;Shift=1", "- - 1 2 0.5 2 1"), // 2-bar deviation |dC|/2 = 1 2 .5 2 1, drawn one bar later
            // 2-bar lows/highs from bar 1: 9/14 8/14 7/13 7/15 10/16 11/16; %K = sum(C-low)/sum(high-low) over 2 bars: (4+1)/(5+6), ...;
            // %D = mean of 2 %K.
            Row("Stochastic", "K Period=2;D Period=2;Slowing=2", "- - 45.4545 33.3333 71.4286 64.2857 36.3636 | - - - 39.3939 52.381 67.8571 50.3247"),
            Row("ZigZag", "Depth=3;Deviation=5;Backstep=1", "- - - 7 - 16 -"),   // lowest low 7 (bar 3), then the highest high 16 (bar 5)
            // Highs 24 (bar 3) and 26 (bar 7) alternate with lows 18 (bar 4) and 21 (bar 8). Live, each tick recounts from the
            // oldest of the last three points and must end where the whole history does.
            Row("ZigZag", "Depth=3;Deviation=5;Backstep=1", "- - - 24 18 - - 26 21 -",
                "20 21 19 21, 21 23 20 22, 22 22 20 21, 21 24 20 23, 23 24 18 19, 19 24 18 23, 23 25 22 25, 25 26 25 25, 25 26 21 22, 22 22 21 21"),
            // SMA5-SMA34 of a line is 14.5; +170 at bar 39 lifts SMA5 by 34, SMA34 by 5: 43.5 at bars 39-40. Signal (SMA5 of it):
            // (4*14.5+43.5)/5 = 20.3, (3*14.5+2*43.5)/5 = 26.1. AC 0 0 (up, first) 23.2 (rising: up) 17.4 (falling: down).
            Row("Accelerator/Decelerator", "", None(37) + " 0 0 23.2 - | " + None(40) + " 17.4", AdBars),
        };

        [Theory, MemberData(nameof(Cases))]
        public void EachIndicatorDrawsItsValuesFromTheChartBars(string name, string parameters, string expected, string bars)
        {
            var want = expected.Split('|').Select(s => s.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(v => v == "-" ? -1m : decimal.Parse(v, Inv)).ToArray()).ToArray();
            // The whole history loaded at once, and one bar loaded with the rest arriving as ticks (live chart).
            foreach (int loaded in new[] { int.MaxValue, 1 })
            {
                var quotations = bars.Split(',').Select(b => b.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(v => decimal.Parse(v, Inv)).ToArray()).Select((v, i) => new QuotationInfo(v[0], v[1], v[2], v[3], 1, new DateTime(2026, 1, 5, 20, 0, 0).AddHours(i))).ToArray();

                // As the chart page: a restored indicator is added before the data, its parameters come from the parameters page.
                var context = new TradeChartContext();
                var indicator = (TradeIndicator)Gallery.GetMethod("CreateIndicator").Invoke(null, new object[] { name });
                context.AddIndicator(indicator);
                var set = indicator.Parameters;
                foreach (var pv in parameters.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Split('=')))
                {
                    var p = set.Single(x => x.Name == pv[0]);
                    p.Value = p.TypeName == "Int32" ? int.Parse(pv[1]) : p.TypeName == "Float" ? double.Parse(pv[1], Inv) : p.Values.Single(v => v.ToString() == pv[1]);
                }
                context.SetIndicatorParameters(indicator, set);
                context.SetQuotations(HistoryPeriod.H1, quotations.Take(loaded), 2);
                foreach (var q in quotations.Skip(loaded))
                    foreach (var (price, minute) in new[] { (q.Open, 0), (q.High, 10), (q.Low, 20), (q.Close, 30) })
                        context.ProcessTick(price, price + 0.5m, q.Time.AddMinutes(minute));
                var last = quotations.Last();
                context.ProcessTick(last.Close, last.Close + 0.5m, last.Time.AddMinutes(50));

                // Read as the chart draws them: the indicator's series of its pane, value by bar index.
                var series = context.GetChartSeries(indicator.SeparatePane ? 1 : 0).OfType<IndicatorSeries>().ToArray();
                var got = series.Select(s => Enumerable.Range(0, s.ItemsCount).Select(s.GetValueReversed).ToArray()).ToArray();
                string text = string.Join(" | ", got.Select(g => string.Join(" ", g.Select(v => v == -1 ? "-" : v.ToString("0.####", Inv)))));
                Assert.True(want.Length == got.Length && want.Zip(got, (w, g) => w.Length == g.Length && w.Zip(g, (a, b) => Math.Abs(a - b) < 0.0001m).All(x => x)).All(x => x),
                    $"{name}, {(loaded == 1 ? "live" : "loaded")}: {text}");
            }
        }

        [Fact]
        public void EachPaneOrderMapsToItsPlaceAmongThePanes()
        {
            // A separate-pane indicator, one on the price pane, then another separate one: the chart routes each pane's
            // updates by GetPaneIndex to the pane it built from GetPaneOrders.
            var context = new TradeChartContext();
            foreach (string name in new[] { "RSI", "SMA", "CCI" })
                context.AddIndicator((TradeIndicator)Gallery.GetMethod("CreateIndicator").Invoke(null, new object[] { name }));
            var orders = context.GetPaneOrders();
            Assert.Equal(Enumerable.Range(0, orders.Length), orders.Select(context.GetPaneIndex));
        }
    }
}
