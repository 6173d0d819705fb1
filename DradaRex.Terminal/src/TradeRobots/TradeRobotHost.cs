/*
 * Wraps one robot instance through reflection, and is a remote object with an infinite lease whose
 * AppDomain property the executor unloads. CreateTradeRobot loads the robot's assembly file and
 * instantiates the described type. SetTradeRobotContext puts the context into the robot's
 * base-class Terminal and SelectedChart properties. Init, Start and Deinit are passed straight
 * through. Editable robot properties are read and written by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ComponentModel;
using DradaRex.TradeRobots.Api;
using DradaRex.Terminal.Model;

namespace DradaRex.Terminal.TradeRobots
{
    internal class TradeRobotHost : MarshalByRefObject
    {
        private TradeRobot _tradeRobot;
        private TradeRobotDescription _robotDescription;

        public override object InitializeLifetimeService()
        {
            return null;
        }

        public AppDomain AppDomain
        {
            get;
            set;
        }

        public TradeRobotDescription TradeRobotDescription
        {
            get { return _robotDescription; }
        }

        public bool IsIndicator
        {
            get { return _tradeRobot is TradeIndicator; }
        }

        /// <summary>
        /// Only attributes declared on the robot's own class are checked; inherit is false.
        /// </summary>
        public bool IsIndicatorSeparateWindow
        {
            get { return _tradeRobot.GetType().GetCustomAttributes(false).Any(attr => attr is IndicatorSeparateWindowAttribute); }
        }

        /// <summary>
        /// Every failure is rethrown as TradeRobotLoadException with the original exception inside.
        /// That includes a missing type name, a failed constructor, or a type that is not a
        /// TradeRobot, whose own exception is caught and wrapped again with its message kept.
        /// </summary>
        public void CreateTradeRobot(TradeRobotDescription robotDescription)
        {
            _robotDescription = robotDescription;
            
            try
            {
                Assembly assembly = Assembly.LoadFile(robotDescription.FileName);

                Type type = assembly.GetType(robotDescription.TypeName);
                _tradeRobot = Activator.CreateInstance(type) as TradeRobot;

                if (_tradeRobot == null)
                {
                    throw new TradeRobotLoadException(robotDescription, "Can't create Trade Robot instance.");
                }
            }
            catch (Exception ex)
            {
                throw new TradeRobotLoadException(robotDescription, ex.Message, ex);
            }
        }

        public void TradeRobotInit()
        {
            _tradeRobot.Init();
        }

        public void TradeRobotDeinit()
        {
            _tradeRobot.Deinit();
        }

        public void TradeRobotStart(double bid, double ask)
        {
            _tradeRobot.Start(bid, ask);
        }

        /// <summary>
        /// The properties are looked up on the TradeRobot base class, non-public included, so a
        /// robot cannot hide them. The same context object fills both, since it implements
        /// ITerminal and IChart.
        /// </summary>
        public void SetTradeRobotContext(TradeRobotContext context)
        {
            string[] propertyNames = new string[] { "Terminal", "SelectedChart" };
            foreach (string name in propertyNames)
            {
                PropertyInfo property = typeof(TradeRobot).GetProperty(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (property == null)
                {
                    throw new TradeRobotLoadException(_robotDescription, "Property " + name + " not found.");
                }
                property.SetValue(_tradeRobot, context, null);
            }
        }

        public TradeRobotProperty[] GetTradeRobotProperties()
        {
            List<TradeRobotProperty> robotProperties = new List<TradeRobotProperty>();

            // DeclaredOnly limits this to public instance properties declared on the robot's own
            // class; inherited ones, including Terminal, are not listed.
            PropertyInfo[] propertyInfos = _tradeRobot.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.SetProperty | BindingFlags.DeclaredOnly);
            foreach (PropertyInfo propertyInfo in propertyInfos)
            {
                // Only int, bool, double, string and Color properties are offered. The display
                // name is the property name unless a DescriptionAttribute supplies text.
                if (propertyInfo.PropertyType == typeof(int) || propertyInfo.PropertyType == typeof(bool) || propertyInfo.PropertyType == typeof(double) ||
                    propertyInfo.PropertyType == typeof(string) || propertyInfo.PropertyType == typeof(Color))
                {
                    TradeRobotProperty trProperty = new TradeRobotProperty();
                    trProperty.Name = propertyInfo.Name;
                    trProperty.DisplayName = propertyInfo.Name;
                    trProperty.PropertyType = propertyInfo.PropertyType;
                    trProperty.Value = propertyInfo.GetValue(_tradeRobot, null);

                    DescriptionAttribute attr = propertyInfo.GetCustomAttributes(false).FirstOrDefault(a => a is DescriptionAttribute) as DescriptionAttribute;
                    if (attr != null)
                    {
                        trProperty.DisplayName = attr.Description;
                    }
                    
                    robotProperties.Add(trProperty);
                }
            }

            return robotProperties.ToArray();
        }

        /// <summary>
        /// The lookup also finds inherited public properties. The value is assigned as it is, so it
        /// must already be of the property's type, or reflection throws.
        /// </summary>
        public void SetTradeRobotProperty(string name, object value)
        {
            PropertyInfo propertyInfo = _tradeRobot.GetType().GetProperty(name);
            if (propertyInfo == null)
            {
                throw new TradeRobotLoadException(_robotDescription, "Property " + name + " not found.");
            }
            propertyInfo.SetValue(_tradeRobot, value, null);
        }
    }
}
