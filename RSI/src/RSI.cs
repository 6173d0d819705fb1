/*
 * Computes a relative strength index of bar closes as a line in a separate window. Init sets up
 * three buffers: the visible line and two unstyled ones holding running averages of gains and
 * losses. Start fills them from the earliest bar still needing a value down to index 0, so higher
 * indices are treated as earlier bars.
 */
using DradaRex.TradeRobots.Api;
using System.ComponentModel;
using System.Linq;

namespace RSI
{
    [TradeRobot("RSI")]
    [IndicatorSeparateWindow]
    public class RSI : TradeIndicator
    {
        public RSI()
        {
            RSIPeriod = 14;
            Color = Color.FromRgb(51, 153, 255);
        }

        private IndicatorBuffer RSIBuffer;
        private IndicatorBuffer PosBuffer, NegBuffer;

        [Description("Period")]
        public int RSIPeriod
        {
            get;
            set;
        }

        [Description("Color")]
        public Color Color
        {
            get;
            set;
        }

        public override void Init()
        {
            CreateIndicatorBuffers(3);

            RSIBuffer = Buffers[0];
            RSIBuffer.Style = BufferStyle.Line;
            RSIBuffer.Color = Color;
            RSIBuffer.Name = "RSI";

            PosBuffer = Buffers[1];

            NegBuffer = Buffers[2];
        }

        public override void Start(double Bid, double Ask)
        {
            int limit;
            int counted_bars = IndicatorCounted();
            double rel, neg, pos;
            int nBarsCount = SelectedChart.Bars.Length;
            double[] dClose =
                SelectedChart.Bars.Select(b => b.Close).ToArray();

            // With no more bars than the period there is no full window of changes, so every
            // buffer is left untouched.
            if (nBarsCount <= RSIPeriod)
                return;

            // On a first pass, limit starts at the earliest bar that has RSIPeriod changes behind
            // it. Once counted_bars reaches the period, only uncounted bars are redone. For
            // example, 100 bars with period 14 gives 85.
            limit = nBarsCount - RSIPeriod - 1;
            if (counted_bars >= RSIPeriod)
                limit = nBarsCount - counted_bars - 1;

            while (limit >= 0)
            {
                double sump = 0.0;
                double sumn = 0.0;
                // The seed bar takes a plain mean of RSIPeriod changes. With 100 bars and period
                // 14, i runs from 98 down to 85, which is fourteen changes.
                if (limit == nBarsCount - RSIPeriod - 1)
                {
                    for (int i = nBarsCount - 2; i >= limit; i--)
                    {
                        rel = dClose[i] - dClose[i + 1];
                        if (rel > 0)
                            sump += rel;
                        else
                            sumn -= rel;
                    }
                    pos = sump / RSIPeriod;
                    neg = sumn / RSIPeriod;
                }
                else
                {
                    // Later bars blend one new change into the average stored at the next higher
                    // index with weight 1/RSIPeriod, so that index must already be filled.
                    rel = dClose[limit] - dClose[limit + 1];
                    if (rel > 0)
                        sump = rel;
                    else
                        sumn = -rel;

                    pos = (PosBuffer[limit + 1] * (RSIPeriod - 1) + sump) /
                          RSIPeriod;
                    neg = (NegBuffer[limit + 1] * (RSIPeriod - 1) + sumn) /
                          RSIPeriod;
                }

                // The averages are stored so the next lower index, and later calls, can extend
                // them.
                PosBuffer[limit] = pos;
                NegBuffer[limit] = neg;
                // With no losses the result is 100.
                if (neg == 0.0)
                    RSIBuffer[limit] = 100.0;
                else
                    RSIBuffer[limit] = 100.0 - 100.0 / (1 + pos / neg);
                limit--;
            }
        }
    }
}
