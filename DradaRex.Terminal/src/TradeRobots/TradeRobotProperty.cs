using System;
using System.ComponentModel;

namespace DradaRex.Terminal.TradeRobots
{
    /// <summary>
    /// Provides properties of expert advisor
    /// </summary>
    [Serializable]
    public class TradeRobotProperty
    {
        /// <summary>
        /// Gets or sets the property name
        /// </summary>
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the property display name
        /// </summary>
        public string DisplayName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the property type
        /// </summary>
        public System.Type PropertyType
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the property value
        /// </summary>
        public object Value
        {
            // Value is expected to hold a PropertyType instance, though nothing here enforces it.
            get;
            set;
        }

    }
}
