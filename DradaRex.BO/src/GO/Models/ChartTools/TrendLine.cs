/*
 * Trend line tool: a segment between two anchors placed on (time, price) points. Init places the
 * line across a bar range. The chart then uses CheckAnchorHit to tell an anchor grab from a body
 * grab, and UpdateAnchor to move one end or drag the whole line. The property panel reads and
 * writes the anchors as text through Parameters and SetParameters, and interactive edits are
 * reported to the chart context through OnAnchorChanged.
 */
using DradaRex.Core;
using DradaRex.BO.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace DradaRex.GO.Models.ChartTools
{
    public class TrendLine : TradeChartTool
    {
        public static string Name = "Trend line";

        /// <summary>
        /// Index 0 is the From end and index 1 the To end; the points are edited in place.
        /// </summary>
        private ChartToolPoint[] _anchors;

        /// <summary>
        /// Set by CheckAnchorHit on a body hit and advanced on each drag step; body drags do
        /// nothing while it is null.
        /// </summary>
        private ChartToolPoint _anchorMove;

        public TrendLine() : base()
        {
            _anchors = new ChartToolPoint[]
            {
                new ChartToolPoint(),
                new ChartToolPoint(),
            };

            Header = "Trend line";
            Color = Xamarin.Forms.Color.Magenta;
            State = ChartToolState.Normal;
        }

        public override ChartToolType ToolType => ChartToolType.TrendLine;

        public override ChartToolPoint[] Anchors => _anchors;

        public override ChartToolPointEx[] NeutralAnchors => null;

        public override ChartToolParameter[] Parameters
        {
            get
            {
                // The base Header and Color entries come first, followed by the four read-only end
                // points; times drop seconds, and prices use QuotationsPrecision decimals.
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

        public override void Init(int firstQuotation, int lastQuotation)
        {
            if (Quotations != null)
            {
                // Pulls each end one bar inward when the range spans at least two bars, so 10 to
                // 20 becomes 11 to 19.
                if (firstQuotation < lastQuotation - 1)
                {
                    firstQuotation++;
                    lastQuotation--;
                }

                // This count includes lastQuotation, so 11 to 19 takes 9 bars.
                var quotations = Quotations
                    .Skip(firstQuotation)
                    .Take(lastQuotation - firstQuotation + 1);

                // Both ends sit on bar highs, at the first and last bar of the slice.
                _anchors[0].Time = quotations.First().Time;
                _anchors[0].Value = quotations.First().High;
                _anchors[1].Time = quotations.Last().Time;
                _anchors[1].Value = quotations.Last().High;
            }
        }

        /// <summary>
        /// Hit-tests the segment between the anchors, after ordering them by time.
        /// </summary>
        public override bool CheckToolHit(ChartToolPoint point, decimal valueThreshold)
        {
            ChartToolPoint anchor0 = _anchors[0];
            ChartToolPoint anchor1 = _anchors[1];

            if (_anchors[0].Time > _anchors[1].Time)
            {
                anchor0 = _anchors[1];
                anchor1 = _anchors[0];
            }

            decimal minValue = Math.Min(anchor0.Value, anchor1.Value);
            decimal maxValue = Math.Max(anchor0.Value, anchor1.Value);

            // Bounding-box check widened by valueThreshold in price, so points just above or below
            // a flat line can still reach the precise test.
            if (point.Time >= anchor0.Time && point.Time <= anchor1.Time && point.Value >= minValue - valueThreshold && point.Value <= maxValue + valueThreshold)
            {
                // A time outside the series gives a negative index and counts as a miss.
                int index0 = GetQuotationIndex(anchor0.Time);
                if (index0 < 0)
                    return false;

                int index1 = GetQuotationIndex(anchor1.Time);
                if (index1 < 0)
                    return false;

                int pointIndex = GetQuotationIndex(point.Time);
                if (pointIndex < 0)
                    return false;

                // When both ends are on one bar, only that bar hits, whatever the price within the
                // box.
                if (index0 == index1)
                {
                    if (index0 == pointIndex)
                        return true;
                }
                else
                {
                    // Expected price at the point's bar by linear interpolation. Ends at bars 10
                    // and 14 with prices 100 and 120 give 5 per bar, so bar 12 expects 110; for a
                    // falling line, the count runs back from index1.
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
        /// Returns 0 or 1 for an end within one period in time and within valueThreshold in price,
        /// with end 0 tested first; returns 2 for the body, which records the grab point; returns
        /// -1 otherwise.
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
                _anchorMove = point;
                return 2;
            }

            return -1;
        }

        /// <summary>
        /// Index 0 or 1 sets that end to the point; index 2 drags both ends by the pointer's
        /// movement since the last step.
        /// </summary>
        public override void UpdateAnchor(int index, ChartToolPoint point)
        {
            if (index == 0 || index == 1)
            {
                _anchors[index].Time = point.Time;
                _anchors[index].Value = point.Value;
                OnAnchorChanged();
            }

            if (index == 2 && _anchorMove != null)
            {
                // Horizontal movement is counted in bars: a move from bar 20 to bar 22 shifts both
                // ends two bars, keeping their spacing in bars.
                int index1 = GetQuotationIndex(_anchorMove.Time);
                int index2 = GetQuotationIndex(point.Time);
                int indexDelta = index2 - index1;

                // The time shift is skipped when a time isn't in the series, when the bar didn't
                // change, or when an end would leave the series; the price shift still happens.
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

                // Both ends move by the same price difference, so the slope is kept.
                decimal valueDelta = point.Value - _anchorMove.Value;
                _anchors[0].Value += valueDelta;
                _anchors[1].Value += valueDelta;

                // The next drag step measures from here.
                _anchorMove = point;
                OnAnchorChanged();
            }
        }

        public override void SetParameters(ChartToolParameter[] parameters)
        {
            // Header and Color go to the base; end points are parsed from text with Convert in the
            // current culture, and other names are ignored. OnAnchorChanged is not raised here.
            base.SetParameters(parameters);

            foreach (var parameter in parameters)
            {
                if (parameter.Name == "From time")
                    _anchors[0].Time = Convert.ToDateTime(parameter.Value);
                else if (parameter.Name == "From price")
                    _anchors[0].Value = Convert.ToDecimal(parameter.Value);
                else if (parameter.Name == "To time")
                    _anchors[1].Time = Convert.ToDateTime(parameter.Value);
                else if (parameter.Name == "To price")
                    _anchors[1].Value = Convert.ToDecimal(parameter.Value);
            }
        }
    }
}
