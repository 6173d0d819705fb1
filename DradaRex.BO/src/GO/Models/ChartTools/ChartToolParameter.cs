/*
 * Parameter entry for chart tools; it adds nothing to the inherited indicator parameter.
 */
using DradaRex.GO.Models.TradeIndicators;

namespace DradaRex.GO.Models.ChartTools
{
    public class ChartToolParameter : IndicatorParameter
    {
        public ChartToolParameter() : base()
        {
        }
    }
}
