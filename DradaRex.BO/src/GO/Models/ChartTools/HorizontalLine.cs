/*
 * Horizontal line tool with one anchor, of which only the price matters for hit tests and
 * parameters. Init puts the line midway through a bar range's price span, a click within
 * valueThreshold of that price hits it at any time, and dragging moves the anchor to the pointer.
 */
using DradaRex.Core;
using DradaRex.BO.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace DradaRex.GO.Models.ChartTools
{
    public class HorizontalLine : TradeChartTool
    {
        public static string Name = "Horizontal line";

        private ChartToolPoint[] _anchors;

        public HorizontalLine() : base()
        {
            _anchors = new ChartToolPoint[]
            {
                new ChartToolPoint(),
            };

            Header = "Horizontal line";
            Color = Xamarin.Forms.Color.Magenta;
            State = ChartToolState.Normal;
        }

        public override ChartToolType ToolType => ChartToolType.HorizontalLine;

        public override ChartToolPoint[] Anchors => _anchors;

        /// <summary>
        /// This tool has no derived level points.
        /// </summary>
        public override ChartToolPointEx[] NeutralAnchors => null;

        public override ChartToolParameter[] Parameters
        {
            get
            {
                return (new List<ChartToolParameter>(base.Parameters)
                {
                    new ChartToolParameter()
                    {
                        Name = "Value",
                        LocalizedNameId = "TOOL_Value",
                        TypeName = "ReadOnly",
                        Value = _anchors[0].Value.ToString("N" + QuotationsPrecision.ToString()),
                    }
                }).ToArray();
            }
        }

        /// <summary>
        /// The bars taken are [firstQuotation, lastQuotation); the anchor's time is left as it was.
        /// </summary>
        public override void Init(int firstQuotation, int lastQuotation)
        {
            if (Quotations != null)
            {
                var quotations = Quotations
                    .Skip(firstQuotation)
                    .Take(lastQuotation - firstQuotation);

                decimal high = quotations.Max(q => q.High);
                decimal low = quotations.Min(q => q.Low);

                // Midpoint of the range's extremes: a highest high of 1.2000 and a lowest low of
                // 1.1000 put the line at 1.1500.
                _anchors[0].Value = (high + low) / 2;
            }
        }

        /// <summary>
        /// The whole line is its anchor, so a body hit and an anchor hit are the same test.
        /// </summary>
        public override bool CheckToolHit(ChartToolPoint point, decimal valueThreshold)
        {
            return CheckAnchorHit(point, valueThreshold) >= 0;
        }

        public override int CheckAnchorHit(ChartToolPoint point, decimal valueThreshold)
        {
            if (Math.Abs(_anchors[0].Value - point.Value) <= valueThreshold)
                return 0;

            return -1;
        }

        /// <summary>
        /// The time is stored too, although hit tests and Parameters read only the price; other
        /// indices are ignored.
        /// </summary>
        public override void UpdateAnchor(int index, ChartToolPoint point)
        {
            if (index == 0)
            {
                _anchors[0].Time = point.Time;
                _anchors[0].Value = point.Value;
                OnAnchorChanged();
            }
        }

        public override void SetParameters(ChartToolParameter[] parameters)
        {
            base.SetParameters(parameters);

            foreach (var parameter in parameters)
            {
                // Only "Value" changes the anchor, parsed with Convert in the current culture;
                // unlike UpdateAnchor, this does not raise OnAnchorChanged.
                if (parameter.Name == "Value")
                    _anchors[0].Value = Convert.ToDecimal(parameter.Value);
            }
        }
    }
}
