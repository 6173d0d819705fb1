/*
 * A read-only record of one order as the terminal reports it; Type tells whether it is an open
 * position or a pending order.
 */
using System;

namespace DradaRex.TradeRobots.Api
{
    /// <summary>
    /// An open position or a pending order.
    /// </summary>
    public interface IOrderInfo
    {
        string Comment { get; }

        double Commission { get; }

        double Lots { get; }

        double OpenPrice { get; }

        DateTime OpenTime { get; }

        double Profit { get; }

        double StopLoss { get; }

        double Swap { get; }

        string Symbol { get; }

        double TakeProfit { get; }

        int Ticket { get; }

        OrderType Type { get; }
    }
}
