using System;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using DradaRex.TradeRobots.Api;
using DradaRex.Terminal.Model;

// The robot tests drive the loader, host and context as TradeRobotsController does.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("DradaRex.TradeRobots.Tests")]

namespace DradaRex.Terminal.TradeRobots
{
    /// <summary>
    /// Inspects robot assembly files, as a remote object with an infinite lease.
    /// GetTradeRobotDescription loads a file and describes the first robot or indicator class it
    /// finds.
    /// </summary>
    internal class TradeRobotLoader : MarshalByRefObject
    {
        private Assembly _tradeRobotAssembly;

        public override object InitializeLifetimeService()
        {
            return null;
        }

        public TradeRobotLoader()
        {
        }

        /// <summary>
        /// Keeps the loaded assembly in a field; GetTradeRobotDescription loads its file
        /// separately.
        /// </summary>
        public void Load(string filename)
        {
            _tradeRobotAssembly = Assembly.LoadFile(filename);
        }

        public TradeRobotDescription GetTradeRobotDescription(string filename)
        {
            Assembly assembly = Assembly.LoadFile(filename);

            Type baseTradeRobotType = typeof(TradeRobot);
            Type baseTradeIndicatorType = typeof(TradeIndicator);

            // Only types whose direct base is TradeRobot or TradeIndicator qualify, so a class
            // derived from another robot class is skipped. When several qualify, the first one
            // that GetTypes returns wins.
            Type type = assembly.GetTypes().FirstOrDefault(t => t.BaseType == baseTradeRobotType || t.BaseType == baseTradeIndicatorType);

            if (type != null)
            {
                TradeRobotDescription result = new TradeRobotDescription();
                result.TypeName = type.FullName;
                result.FileName = filename;
                // The name defaults to the short type name and is replaced by the Name of a
                // TradeRobotAttribute when the class has one.
                result.Name = type.Name;
                result.IsIndicator = type.BaseType == baseTradeIndicatorType;

                TradeRobotAttribute trAttribute = type.GetCustomAttributes(false).FirstOrDefault(attr => attr is TradeRobotAttribute) as TradeRobotAttribute;
                if (trAttribute != null)
                {
                    result.Name = trAttribute.Name;
                }

                return result;
            }

            // Null means the file holds no qualifying robot or indicator type.
            return null;
        }
    }
}
