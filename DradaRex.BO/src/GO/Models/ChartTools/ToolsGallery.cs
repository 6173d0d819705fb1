/*
 * Registry mapping each tool's display Name to its type's full name. It is used to list the
 * available tools and to build one by name through reflection and its parameterless constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DradaRex.GO.Models.ChartTools
{
    static class ToolsGallery
    {
        static Dictionary<string, string> _toolNameToType;

        static ToolsGallery()
        {
            _toolNameToType = new Dictionary<string, string>
            {
                { HorizontalLine.Name, typeof(HorizontalLine).FullName },
                { VerticalLine.Name,typeof(VerticalLine).FullName },
                { TrendLine.Name, typeof(TrendLine).FullName },
                { FibonacciLines.Name, typeof(FibonacciLines).FullName },
            };
        }

        public static string[] GetAllNames()
        {
            return _toolNameToType.Keys.ToArray();
        }

        /// <summary>
        /// Returns null for an unregistered name. A created tool has no context yet, so SetContext
        /// must come before anything reads quotations or raises OnAnchorChanged.
        /// </summary>
        public static TradeChartTool CreateTool(string name)
        {
            string type;
            if (_toolNameToType.TryGetValue(name, out type))
            {
                var t = Type.GetType(type);
                if (t.IsSubclassOf(typeof(TradeChartTool)))
                    return (TradeChartTool)Activator.CreateInstance(t);
            }

            return null;
        }
    }
}
