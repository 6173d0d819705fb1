/*
 * Fibonacci retracement tool: two anchors, From and To, mark a price swing, and seven level points
 * are derived from them at fixed percentages between the two prices. Init places the anchors on
 * the lowest low and highest high of a bar range. The chart then edits the tool through
 * CheckAnchorHit followed by UpdateAnchor, and the property panel reads and writes it through
 * Parameters and SetParameters. Every path that changes an anchor recomputes the level points
 * through CalcNeutralAnchors, and interactive edits also notify the chart context through
 * OnAnchorChanged.
 */
using DradaRex.Core;
using DradaRex.BO.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace DradaRex.GO.Models.ChartTools
{
    public class FibonacciLines : TradeChartTool
    {
        public static string Name = "Fibonacci lines";

        /// <summary>
        /// Index 0 is the From anchor and index 1 the To anchor; both are created once in the
        /// constructor and edited in place, never replaced.
        /// </summary>
        private ChartToolPoint[] _anchors;

        /// <summary>
        /// One level point per entry of _levels, in the same order, so CalcNeutralAnchors can index
        /// both arrays with the same i.
        /// </summary>
        private ChartToolPointEx[] _anchorsNeutral;

        /// <summary>
        /// Drag origin recorded by CheckAnchorHit when the body is hit; UpdateAnchor(2) measures
        /// each move from it and then advances it, so successive deltas are incremental. While it
        /// is null, body drags are ignored.
        /// </summary>
        private ChartToolPoint _anchorMove;

        /// <summary>
        /// Retracement levels as percentages of the price swing, from 0 to 100.
        /// </summary>
        private decimal[] _levels;

        public FibonacciLines() : base()
        {
            _levels = new decimal[] { 0.0M, 23.6M, 38.2M, 50.0M, 61.8M, 78.6M, 100.0M };

            _anchors = new ChartToolPoint[]
            {
                new ChartToolPoint(),
                new ChartToolPoint(),
            };

            _anchorsNeutral = _levels.Select(l => new ChartToolPointEx()).ToArray();

            Header = "Fibonacci lines";
            Color = Xamarin.Forms.Color.Magenta;
            State = ChartToolState.Normal;
        }

        public override ChartToolType ToolType => ChartToolType.FibonacciLines;

        public override ChartToolPoint[] Anchors => _anchors;

        public override ChartToolPointEx[] NeutralAnchors => _anchorsNeutral;

        public override ChartToolParameter[] Parameters
        {
            get
            {
                // Starts from the base Header and Color entries and appends four read-only anchor
                // fields; times drop seconds, and prices use QuotationsPrecision decimals, so
                // precision 5 gives format N5.
                return (new List<ChartToolParameter>(base.Parameters)
                {
                    new ChartToolParameter()
                    {
                        Name = "From time",
                        LocalizedNameId = "TOOL_FromTime",
                        TypeName = "ReadOnly",
                        Value = _anchors[0].Time.ToString("yyyy.MM.dd HH:mm"),
                    },
                    new ChartToolParameter()
                    {
                        Name = "From price",
                        LocalizedNameId = "TOOL_FromPrice",
                        TypeName = "ReadOnly",
                        Value = _anchors[0].Value.ToString("N" + QuotationsPrecision.ToString()),
                    },
                    new ChartToolParameter()
                    {
                        Name = "To time",
                        LocalizedNameId = "TOOL_ToTime",
                        TypeName = "ReadOnly",
                        Value = _anchors[1].Time.ToString("yyyy.MM.dd HH:mm"),
                    },
                    new ChartToolParameter()
                    {
                        Name = "To price",
                        LocalizedNameId = "TOOL_ToPrice",
                        TypeName = "ReadOnly",
                        Value = _anchors[1].Value.ToString("N" + QuotationsPrecision.ToString()),
                    },
                }).ToArray();
            }
        }

        /// <summary>
        /// The range is treated as [firstQuotation, lastQuotation), since the count taken is
        /// lastQuotation - firstQuotation.
        /// </summary>
        public override void Init(int firstQuotation, int lastQuotation)
        {
            if (Quotations != null)
            {
                var quotations = Quotations
                    .Skip(firstQuotation)
                    .Take(lastQuotation - firstQuotation)
                    .ToList();

                // Min and Max run over the slice; FindIndex then returns the first bar carrying
                // each extreme, so ties resolve to the earliest bar.
                decimal low = quotations.Min(q => q.Low);
                decimal high = quotations.Max(q => q.High);

                int lowIndex = quotations.FindIndex(q => q.Low == low);
                int highIndex = quotations.FindIndex(q => q.High == high);

                // Orders the anchors so that From is the earlier extreme. With the low at slice
                // index 1 and the high at index 3, From gets bar 1's low and To gets bar 3's high;
                // otherwise From takes the high. When both extremes are on one bar, the else
                // branch applies.
                if (lowIndex < highIndex)
                {
                    _anchors[0].Time = quotations[lowIndex].Time;
                    _anchors[0].Value = quotations[lowIndex].Low;

                    _anchors[1].Time = quotations[highIndex].Time;
                    _anchors[1].Value = quotations[highIndex].High;
                }
                else
                {
                    _anchors[1].Time = quotations[lowIndex].Time;
                    _anchors[1].Value = quotations[lowIndex].Low;

                    _anchors[0].Time = quotations[highIndex].Time;
                    _anchors[0].Value = quotations[highIndex].High;
                }

                // Init refreshes only the level points and does not call OnAnchorChanged.
                CalcNeutralAnchors();
            }
        }

        /// <summary>
        /// Hit-tests the diagonal between the two anchors, not the level lines.
        /// </summary>
        public override bool CheckToolHit(ChartToolPoint point, decimal valueThreshold)
        {
            ChartToolPoint anchor0 = _anchors[0];
            ChartToolPoint anchor1 = _anchors[1];

            // Orders the anchors by time so anchor0 is the earlier one, wherever each was dragged.
            if (_anchors[0].Time > _anchors[1].Time)
            {
                anchor0 = _anchors[1];
                anchor1 = _anchors[0];
            }

            decimal minValue = Math.Min(anchor0.Value, anchor1.Value);
            decimal maxValue = Math.Max(anchor0.Value, anchor1.Value);

            // A cheap bounding-box test comes first: the point must fall inside the anchors' time
            // span and price span, with no threshold widening.
            if (point.Time >= anchor0.Time && point.Time <= anchor1.Time && point.Value >= minValue && point.Value <= maxValue)
            {
                // Each time must map to a bar; a negative index from GetQuotationIndex means the
                // time isn't in the series, which counts as a miss.
                int index0 = GetQuotationIndex(anchor0.Time);
                if (index0 < 0)
                    return false;

                int index1 = GetQuotationIndex(anchor1.Time);
                if (index1 < 0)
                    return false;

                int pointIndex = GetQuotationIndex(point.Time);
                if (pointIndex < 0)
                    return false;

                // When both anchors are on one bar, only that bar hits; a different bar falls
                // through to false.
                if (index0 == index1)
                {
                    if (index0 == pointIndex)
                        return true;
                }
                else
                {
                    // Linear interpolation per bar. Anchors at bars 10 and 14 with prices 100 and
                    // 120 give 5 per bar, so bar 12 expects 110. A falling line counts down from
                    // index1, so prices 120 then 100 also give 110 at bar 12.
                    decimal deltaValue = Math.Abs(maxValue - minValue) / Math.Abs(index1 - index0);

                    decimal valueByTime = 0;
                    if (anchor0.Value <= anchor1.Value)
                        valueByTime = minValue + (pointIndex - index0) * deltaValue;
                    else
                        valueByTime = minValue + (index1 - pointIndex) * deltaValue;

                    return Math.Abs(valueByTime - point.Value) <= valueThreshold;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns 0 or 1 for an anchor within one period in time and within valueThreshold in
        /// price, 2 for the body and -1 for a miss. Anchor 0 is tested first, so it wins when both
        /// anchors are in reach.
        /// </summary>
        public override int CheckAnchorHit(ChartToolPoint point, decimal valueThreshold)
        {
            if (Math.Abs((_anchors[0].Time - point.Time).TotalMinutes) <= PeriodMinutes &&
                Math.Abs(_anchors[0].Value - point.Value) <= valueThreshold)
                return 0;

            if (Math.Abs((_anchors[1].Time - point.Time).TotalMinutes) <= PeriodMinutes &&
                Math.Abs(_anchors[1].Value - point.Value) <= valueThreshold)
                return 1;

            if (CheckToolHit(point, valueThreshold))
            {
                // Remembers where the body was grabbed so the following UpdateAnchor(2, ...) can
                // compute the drag delta.
                _anchorMove = point;
                return 2;
            }

            return -1;
        }

        /// <summary>
        /// Index 0 or 1 moves that anchor to the point; index 2 drags the whole tool and does
        /// nothing until CheckAnchorHit has returned 2.
        /// </summary>
        public override void UpdateAnchor(int index, ChartToolPoint point)
        {
            if (index == 0 || index == 1)
            {
                _anchors[index].Time = point.Time;
                _anchors[index].Value = point.Value;
                CalcNeutralAnchors();
                OnAnchorChanged();
            }

            if (index == 2 && _anchorMove != null)
            {
                // The time shift is counted in bars, not minutes: moving from bar 20 to bar 22
                // shifts both anchors two bars, which keeps their spacing in bars across gaps in
                // the series.
                int index1 = GetQuotationIndex(_anchorMove.Time);
                int index2 = GetQuotationIndex(point.Time);
                int indexDelta = index2 - index1;

                // The time shift is skipped when any time isn't in the series, when the bar didn't
                // change, or when an anchor would leave the series; the price shift below still
                // applies.
                if (index1 >= 0 && index2 >= 0 && indexDelta != 0)
                {
                    int anchor0index = GetQuotationIndex(_anchors[0].Time);
                    int anchor1index = GetQuotationIndex(_anchors[1].Time);

                    if (anchor0index >= 0 && anchor1index >= 0)
                    {
                        anchor0index += indexDelta;
                        anchor1index += indexDelta;

                        if (anchor0index >= 0 && anchor0index < Quotations.Count() &&
                            anchor1index >= 0 && anchor1index < Quotations.Count())
                        {
                            _anchors[0].Time = Quotations.ElementAt(anchor0index).Time;
                            _anchors[1].Time = Quotations.ElementAt(anchor1index).Time;
                        }
                    }
                }

                // Price shift: grabbing at 1.1000 and moving to 1.1020 adds 0.0020 to both
                // anchors, so the swing size and every level keep their spacing.
                decimal valueDelta = point.Value - _anchorMove.Value;
                _anchors[0].Value += valueDelta;
                _anchors[1].Value += valueDelta;

                // Advancing the origin makes the next call's delta relative to this point rather
                // than to the original grab.
                _anchorMove = point;
                CalcNeutralAnchors();
                OnAnchorChanged();
            }
        }

        public override void SetParameters(ChartToolParameter[] parameters)
        {
            // The base consumes Header and Color; the loop below takes the anchor fields by Name
            // and ignores the rest.
            base.SetParameters(parameters);

            foreach (var parameter in parameters)
            {
                // Values go through Convert using the current culture. A value that doesn't
                // convert throws before CalcNeutralAnchors runs, and parameters applied earlier in
                // the loop stay applied.
                if (parameter.Name == "From time")
                    _anchors[0].Time = Convert.ToDateTime(parameter.Value);
                else if (parameter.Name == "From price")
                    _anchors[0].Value = Convert.ToDecimal(parameter.Value);
                else if (parameter.Name == "To time")
                    _anchors[1].Time = Convert.ToDateTime(parameter.Value);
                else if (parameter.Name == "To price")
                    _anchors[1].Value = Convert.ToDecimal(parameter.Value);
            }

            // Unlike UpdateAnchor, this does not call OnAnchorChanged.
            CalcNeutralAnchors();
        }

        /// <summary>
        /// When From is below To, each level is placed at To - swing × level / 100; when From is
        /// above To, it is placed at To + swing × level / 100. Either way, level 0 sits at the To
        /// price and level 100 at the From price: from 100 to 200, level 23.6 lands at 176.4. Every
        /// level point takes From's time and a one-decimal label.
        /// </summary>
        private void CalcNeutralAnchors()
        {
            decimal value0 = _anchors[0].Value;
            decimal value1 = _anchors[1].Value;
            DateTime time0 = _anchors[0].Time;
            decimal delta = Math.Abs(value1 - value0);

            if (value0 < value1)
            {
                for (int i = 0; i < _levels.Length; i++)
                {
                    _anchorsNeutral[i].Time = time0;
                    _anchorsNeutral[i].Value = value1 - delta * _levels[i] / 100;
                    _anchorsNeutral[i].Description = _levels[i].ToString("N1");
                }
            }
            else if (value0 > value1)
            {
                for (int i = 0; i < _levels.Length; i++)
                {
                    _anchorsNeutral[i].Time = time0;
                    _anchorsNeutral[i].Value = value1 + delta * _levels[i] / 100;
                    _anchorsNeutral[i].Description = _levels[i].ToString("N1");
                }
            }
            else
            {
                // With a flat swing, all levels collapse onto the single price and every label
                // reads "0.0".
                for (int i = 0; i < _levels.Length; i++)
                {
                    _anchorsNeutral[i].Time = time0;
                    _anchorsNeutral[i].Value = value0;
                    _anchorsNeutral[i].Description = "0.0";
                }
            }
        }
    }
}
