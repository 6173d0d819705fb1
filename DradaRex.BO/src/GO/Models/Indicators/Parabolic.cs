/*
 * Computes Parabolic SAR stop-and-reverse dots on the price chart. On a full pass, Start first
 * finds an initial trend: the first bar whose high and low both rise, or both fall, against the
 * bar before it. It then walks forward, moving the SAR toward the extreme point by a step that
 * grows with each new extreme up to Maximum, and flips direction when price crosses the SAR. State
 * at the latest reversal is stored in the Ext properties through SaveLastReverse, so a later run
 * resumes from that bar instead of bar 0. Restart clears the buffer and zeroes BarsCounted, which
 * forces the full scan.
 */
using System.Linq;

using Xamarin.Forms;

using DradaRex.GO.Models.TradeIndicators;


namespace DradaRex.GO.Models.Indicators
{
    public class Parabolic : TradeIndicator
    {
        public static string Name = "Parabolic SAR";

        private IndicatorBuffer SARBuffer;

        public double SARStep => GetParameterValueAsDouble("Step");
        public double SARMaximum => GetParameterValueAsDouble("Maximum");

        public Parabolic()
        {
            AddParameter("Step", "IND_Step", "Float", 0.02);
            AddParameter("Maximum", "IND_Maximum", "Float", 0.2);
            AddParameter("Color", "IND_Color", "Color", "#00FF00");
        }

        public override string Header => $"{Name} ({SARStep:F2}, {SARMaximum:F2})";
        public override int Precision => QuotationsPrecision;
        public override bool SeparatePane => false;

        public override void Init()
        {
            CreateIndicatorBuffers(1);

            this.SARBuffer = Buffers[0];
            SARBuffer.Style = BufferStyle.Dot;
            SARBuffer.ColorHex = GetParameterValueAsString("Color");
            SARBuffer.Name = Header;
        }

        /// <summary>
        /// These properties persist between Start calls: ExtLastReverse is the bar to resume from,
        /// the rest hold step, direction, extremes, EP and SAR at that bar, and ExtLastStep 0 marks
        /// that no state is saved.
        /// </summary>
        double ExtSarStep { get; set; }
        double ExtSarMaximum { get; set; }
        int ExtLastReverse { get; set; }
        bool ExtDirectionLong { get; set; }
        double ExtLastStep { get; set; }
        double ExtLastEP { get; set; }
        double ExtLastSAR { get; set; }
        double ExtLastHigh { get; set; }
        double ExtLastLow { get; set; }

        public override void Start(double Bid, double Ask)
        {
            int i, start;
            int counted_bars = BarsCounted;
            int bars = Bars;
            bool directionLong;
            double dLow, dHigh, dStep, dMax, dCurrentEP, dCurrentSAR;

            // The main loop reads i - 2, so at least 3 bars are needed.
            if (bars < 3) return;

            // A step or maximum of zero or less produces no output.
            if (SARStep <= 0.0) return;

            if (SARMaximum <= 0.0) return;

            ExtSarStep = SARStep;
            ExtSarMaximum = SARMaximum;

            double[] lows = Quotations.Select(q => (double)q.Low).ToArray();
            double[] highs = Quotations.Select(q => (double)q.High).ToArray();

            // Last counted bar will be recounted
            i = counted_bars - 1;
            // A full scan runs when fewer than three bars were counted or no reversal state is
            // saved.
            if (i < 2 || ExtLastStep == 0)
            {
                ExtLastReverse = 0;
                // First bars will be empty!
                directionLong = true;
                dStep = ExtSarStep;
                // These sentinels are replaced by the first real high and low the scan sees.
                dHigh = -10000000.0;
                dLow = 10000000.0;
                dCurrentSAR = 0.0;
                int j = 1;
                // The scan runs from bar 1 to bars - 2, tracking the running low and high; if no
                // bar qualifies it ends at j = bars - 1 with the direction left long.
                for (; j < bars - 1; j++)
                {
                    ExtLastReverse = j;
                    if (dLow > lows[j]) dLow = lows[j];
                    if (dHigh < highs[j]) dHigh = highs[j];
                    // A bar with a higher high and a higher low starts a long trend; a lower high
                    // and a lower low start a short one.
                    if (highs[j] > highs[j - 1] && lows[j] > lows[j - 1]) break;
                    if (highs[j] < highs[j - 1] && lows[j] < lows[j - 1])
                    {
                        directionLong = false;
                        break;
                    }
                }
                if (directionLong)
                {
                    // The first SAR is the previous bar's low for a long trend, or its high for a
                    // short one, and the EP is this bar's high or low.
                    SARBuffer[j] = lows[j - 1];
                    dCurrentEP = highs[j];
                }
                else
                {
                    SARBuffer[j] = highs[j - 1];
                    dCurrentEP = lows[j];
                }
                // The state after the scan is kept for the next run only when the scan found a
                // direction on finished bars; otherwise the next run scans again.
                if (j < bars - 1) SaveLastReverse(j + 1, directionLong, dStep, dLow, dHigh, dCurrentEP, dCurrentSAR); else ExtLastStep = 0;
                // The main loop starts just after the bar holding the first SAR.
                i = j + 1;
            }
            else
            {
                // Resuming at the saved reversal bar recomputes that bar and every later one from
                // the state saved before its flip, reading SARBuffer[i - 1] left from the earlier
                // run.
                i = ExtLastReverse;
                dStep = ExtLastStep;
                directionLong = ExtDirectionLong;
                dHigh = ExtLastHigh;
                dLow = ExtLastLow;
                dCurrentEP = ExtLastEP;
                dCurrentSAR = ExtLastSAR;
            }
            start = i;

            // Main loop
            for (i = start; i < bars;)
            {
                // If price has already crossed the previous SAR, the trend flips at once: the new
                // SAR is the highest high of the ended trend, and the EP and the running low
                // restart from this bar's low.
                if (directionLong &&
                    lows[i] < SARBuffer[i - 1])
                {
                    // State is saved before the flip, so a later run replays this bar.
                    SaveLastReverse(i, true, dStep, lows[i], dHigh, dCurrentEP, dCurrentSAR);
                    dStep = ExtSarStep;
                    // Switch to downtrend
                    directionLong = false;
                    dCurrentEP = lows[i];
                    dLow = lows[i];
                    SARBuffer[i++] = dHigh;
                }
                else
                if (!directionLong && highs[i] > SARBuffer[i - 1])
                {
                    SaveLastReverse(i, false, dStep, dLow, highs[i], dCurrentEP, dCurrentSAR);
                    dStep = ExtSarStep;
                    // Switch to uptrend
                    directionLong = true;
                    dCurrentEP = highs[i];
                    dHigh = highs[i];
                    SARBuffer[i++] = dLow;
                }
                else
                {
                    // Example: previous SAR 100, EP 110 and step 0.02 give 100 + 0.02 × 10 =
                    // 100.2.
                    dCurrentSAR = SARBuffer[i - 1] + dStep * (dCurrentEP - SARBuffer[i - 1]);
                    // Search Highest High or Lowest Low
                    if (directionLong)
                    {
                        // A new high beyond the EP adds one Step, but only while the result stays
                        // at or below Maximum; the SAR for this bar has already used the old step.
                        if (dCurrentEP < highs[i] && dStep + ExtSarStep <= ExtSarMaximum) dStep += ExtSarStep;
                        // On bar 2, a falling high holds the SAR at the previous value.
                        if (highs[i] < highs[i - 1] && i == 2) dCurrentSAR = SARBuffer[i - 1];
                        // A rising SAR is capped at the lows of the two previous bars.
                        if (dCurrentSAR > lows[i - 1]) dCurrentSAR = lows[i - 1];
                        if (dCurrentSAR > lows[i - 2]) dCurrentSAR = lows[i - 2];
                        // Check for reverse
                        if (dCurrentSAR > lows[i])
                        {
                            // Reversal found by the computed SAR: same flip as above, with the
                            // state saved at this bar first.
                            SaveLastReverse(i, true, dStep, lows[i], dHigh, dCurrentEP, dCurrentSAR);
                            dStep = ExtSarStep;
                            // Switch to downtrend
                            directionLong = false;
                            dCurrentEP = lows[i];
                            dLow = lows[i];
                            SARBuffer[i++] = dHigh;
                            continue;
                        }
                        // A new high becomes both the EP and dHigh, the value a later flip to
                        // short uses as its SAR.
                        if (dCurrentEP < highs[i]) dCurrentEP = dHigh = highs[i];
                    }
                    else
                    {
                        // Mirror of the long case: a new low beyond the EP grows the step, still
                        // capped by Maximum.
                        if (dCurrentEP > lows[i] && dStep + ExtSarStep <= ExtSarMaximum) dStep += ExtSarStep;
                        if (lows[i] < lows[i - 1] && i == 2) dCurrentSAR = SARBuffer[i - 1];
                        // A falling SAR is kept at or above the highs of the two previous bars.
                        if (dCurrentSAR < highs[i - 1]) dCurrentSAR = highs[i - 1];
                        if (dCurrentSAR < highs[i - 2]) dCurrentSAR = highs[i - 2];
                        // Check for reverse
                        if (dCurrentSAR < highs[i])
                        {
                            SaveLastReverse(i, false, dStep, dLow, highs[i], dCurrentEP, dCurrentSAR);
                            dStep = ExtSarStep;
                            // Switch to uptrend
                            directionLong = true;
                            dCurrentEP = highs[i];
                            dHigh = highs[i];
                            SARBuffer[i++] = dLow;
                            continue;
                        }
                        // A new low becomes both the EP and dLow, the value a later flip to long
                        // uses as its SAR.
                        if (dCurrentEP > lows[i]) dCurrentEP = dLow = lows[i];
                    }
                    // The for statement has no increment, so every branch must advance i itself,
                    // as here and in each flip.
                    SARBuffer[i++] = dCurrentSAR;
                }
            }
        }

        private void SaveLastReverse(int reverse, bool dir, double step, double last_low, double last_high, double ep, double sar)
        {
            ExtLastReverse = reverse;
            // The resume index is clamped to 2 so that the resumed loop can read index i - 2.
            if (ExtLastReverse < 2) ExtLastReverse = 2;
            ExtDirectionLong = dir;
            ExtLastStep = step;
            ExtLastLow = last_low;
            ExtLastHigh = last_high;
            ExtLastEP = ep;
            ExtLastSAR = sar;
        }

        public override void Restart()
        {
            SARBuffer.ColorHex = GetParameterValueAsString("Color");
            SARBuffer.Name = Header;

            SARBuffer.Clear();
            BarsCounted = 0;
            // BarsCounted 0 makes i equal -1 in Start, so the full initial scan runs.
            Start(0, 0);
        }
    }
}
