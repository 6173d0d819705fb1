/*
 * Reports a robot that could not be loaded or wired up, and carries the robot's description. The
 * host throws it from across an AppDomain boundary, so the exception is serializable. The
 * serialization constructor and GetObjectData both store the description under the key
 * "TradeRobotDescription".
 */
using System;
using System.Runtime.Serialization;
using DradaRex.Terminal.Model;

namespace DradaRex.Terminal.TradeRobots
{
    [Serializable]
    public class TradeRobotLoadException : Exception
    {
        public TradeRobotLoadException(TradeRobotDescription tradeRobotDescription, string message)
            : base(message)
        {
            TradeRobotDescription = tradeRobotDescription;
        }

        public TradeRobotLoadException(TradeRobotDescription tradeRobotDescription, string message, Exception innerException)
            : base(message, innerException)
        {
            TradeRobotDescription = tradeRobotDescription;
        }

        public TradeRobotLoadException(TradeRobotDescription tradeRobotDescription)
        {
            TradeRobotDescription = tradeRobotDescription;
        }

        /// <summary>
        /// Reads the description back from the same key that GetObjectData writes.
        /// </summary>
        protected TradeRobotLoadException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            if (info != null)
            {
                TradeRobotDescription = (TradeRobotDescription)info.GetValue("TradeRobotDescription", typeof(TradeRobotDescription));
            }
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            if (info != null)
            {
                info.AddValue("TradeRobotDescription", TradeRobotDescription);
            }
        }

        /// <summary>
        /// The description is set only by the constructors.
        /// </summary>
        public TradeRobotDescription TradeRobotDescription
        {
            get;
            private set;
        }
    }
}
