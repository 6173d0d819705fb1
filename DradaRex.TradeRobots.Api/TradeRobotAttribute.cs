using System;

namespace DradaRex.TradeRobots.Api
{
    /// <summary>
    /// Gives a robot or indicator its display name; without it the type name is shown.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class TradeRobotAttribute : Attribute
    {
        public TradeRobotAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
