using System;

namespace DradaRex.TradeRobots.Api
{
    /// <summary>
    /// The trading side of the terminal as a robot sees it. The order calls block until the server
    /// answers; on failure they return 0 or false and LastErrorDescription tells why.
    /// </summary>
    public interface ITerminal
    {
        IAccountInfo Account { get; }

        IOrderInfo[] Orders { get; }

        DateTime MarketTime { get; }

        /// <summary>
        /// Chart symbol.
        /// </summary>
        string Symbol { get; }

        /// <summary>
        /// Chart period in minutes.
        /// </summary>
        int Period { get; }

        string LastErrorDescription { get; }

        /// <summary>
        /// Writes the arguments, joined, to the robot log.
        /// </summary>
        void Print(params object[] list);

        /// <summary>
        /// Opens a position (Buy, Sell) or places a pending order; returns its ticket.
        /// </summary>
        int SendOrder(string symbol, OrderType cmd, double volume, double price, int slippage, double stoploss, double takeprofit, string comment, int magic, DateTime? expiration);

        bool OrderClose(int ticket, double lots, double price, int slippage);

        bool OrderModify(int ticket, double price, double stoploss, double takeprofit, DateTime? expiration);

        bool OrderDelete(int ticket);

        bool GlobalVariableCheck(string name);
    }
}
