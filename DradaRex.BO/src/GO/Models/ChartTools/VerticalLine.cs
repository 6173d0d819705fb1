/*
 * Vertical line tool with one anchor, of which only the time matters for hits and parameters. Init
 * places the line on the middle bar of a range, a click within one period of that time hits it at
 * any price, and dragging moves the anchor to the pointer.
 */
using DradaRex.Core;
using DradaRex.BO.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace DradaRex.GO.Models.ChartTools
{
    public class VerticalLine : TradeChartTool
    {
        public static string Name = "Vertical line";

        private ChartToolPoint[] _anchors;

        public VerticalLine() : base()
        {
            _anchors = new ChartToolPoint[]
            {
                new ChartToolPoint(),
            };

            Header = "Vertical line";
            Color = Xamarin.Forms.Color.Magenta;
            State = ChartToolState.Normal;
        }

        public override ChartToolType ToolType => ChartToolType.VerticalLine;

        public override ChartToolPoint[] Anchors => _anchors;

        /// <summary>
        /// This tool has no derived level points.
        /// </summary>
        public override ChartToolPointEx[] NeutralAnchors => null;

        /// <summary>
        /// The "Value" entry carries the anchor time, formatted without seconds.
        /// </summary>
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
                        Value = _anchors[0].Time.ToString("yyyy.MM.dd HH:mm"),
                    }
                }).ToArray();
            }
        }

        public override void Init(int firstQuotation, int lastQuotation)
        {
            if (Quotations != null)
            {
                // The bars taken are [firstQuotation, lastQuotation).
                var quotations = Quotations
                    .Skip(firstQuotation)
                    .Take(lastQuotation - firstQuotation)
                    .ToArray();

                // An empty range leaves the anchor where it was; with 10 bars, index 5 is picked,
                // which is the sixth bar.
                if(quotations.Length > 0)
                    _anchors[0].Time = quotations[quotations.Length / 2].Time;
            }
        }

        public override bool CheckToolHit(ChartToolPoint point, decimal valueThreshold)
        {
            return CheckAnchorHit(point, valueThreshold) >= 0;
        }

        /// <summary>
        /// Matches on time alone: with PeriodMinutes of 60, a click 45 minutes from the line hits
        /// it at any price.
        /// </summary>
        public override int CheckAnchorHit(ChartToolPoint point, decimal valueThreshold)
        {
            if (Math.Abs((_anchors[0].Time - point.Time).TotalMinutes) <= PeriodMinutes)
                return 0;

            return -1;
        }

        /// <summary>
        /// The price is stored too, but neither hit tests nor Parameters read it; other indices are
        /// ignored.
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
                // The time is parsed with Convert in the current culture; OnAnchorChanged is not
                // raised here.
                if (parameter.Name == "Value")
                    _anchors[0].Time = Convert.ToDateTime(parameter.Value);
            }
        }
    }
}
