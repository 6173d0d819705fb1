/*
 * Gives trade robots static access to account data, the order list and the market time. The static
 * constructor runs on first use. It creates one AccountInfo that reads live values on each access
 * and subscribes to TradeManager's add and remove events. It also builds the first order list, so
 * Orders is set before anyone reads it.
 */
using DradaRex.Terminal.Model;
using DradaRex.TradeRobots.Api;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Threading;

namespace DradaRex.Terminal.TradeRobots
{
    /// <summary>
    /// Provides the state of the trade terminal
    /// </summary>
    internal static class TerminalState
    {
        #region Fields

        private static IAccountInfo _accountInfo;
        /// <summary>
        /// Each add or remove replaces this array as a whole instead of changing it in place.
        /// </summary>
        private static IOrderInfo[] _orders;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes the TerminalState class
        /// </summary>
        static TerminalState()
        {
            _accountInfo = new AccountInfo();

            TradeManager.Instance.TradeItemAdded += new EventHandler<TradeItemEventArgs>(TradeManager_TradeItemAdded);
            TradeManager.Instance.TradeItemRemoved += new EventHandler<TradeItemEventArgs>(TradeManager_TradeItemRemoved);

            UpdateOrders();
        }

        #endregion

        #region Event handlers

        private static void TradeManager_TradeItemAdded(object sender, TradeItemEventArgs e)
        {
            UpdateOrders();
        }

        private static void TradeManager_TradeItemRemoved(object sender, TradeItemEventArgs e)
        {
            UpdateOrders();
        }

        #endregion

        #region Methods

        private static void UpdateOrders()
        {
            // Wraps every current trade item, positions and pending orders alike, in a new
            // OrderInfo. OrderInfo reads the item's values when asked rather than copying them.
            _orders = TradeManager.Instance.TradeItems.Select<TradeItem, OrderInfo>(ti => new OrderInfo(ti)).ToArray<OrderInfo>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the trading account state
        /// </summary>
        public static IAccountInfo Account
        {
            get
            {
                return _accountInfo;
            }
        }

        /// <summary>
        /// Gets the list of open positions and pending orders
        /// </summary>
        public static IOrderInfo[] Orders
        {
            get
            {
                return _orders;
            }
        }

        public static DateTime MarketTime
        {
            get
            {
                // Read from the ticks cache on every access, not stored here.
                return TradeManager.Instance.TicksCache.MarketTime;
            }
        }

        #endregion
    }
}
