using System;

namespace DradaRex.TradeRobots.Api
{
    /// <summary>
    /// Draws the indicator in its own pane below the price chart.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class IndicatorSeparateWindowAttribute : Attribute
    {
    }
}
