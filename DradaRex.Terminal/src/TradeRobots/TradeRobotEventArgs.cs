using System;

namespace DradaRex.Terminal.TradeRobots
{
    /// <summary>
    /// Provides data for the TradeRobot events
    /// </summary>
    public class TradeRobotEventArgs : EventArgs
    {
        #region Fields

        /// <summary>
        /// The executor the event came from, handed to handlers unchanged.
        /// </summary>
        private TradeRobotExecutor _robotExecutor;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates an instance of the TradeRobotEventArgs class with specified values
        /// </summary>
        /// <param name="robotExecutor"></param>
        public TradeRobotEventArgs(TradeRobotExecutor robotExecutor)
        {
            _robotExecutor = robotExecutor;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the executor that raised the event
        /// </summary>
        public TradeRobotExecutor TradeRobotExecutor
        {
            get
            {
                return _robotExecutor;
            }
        }

        #endregion
    }
}
