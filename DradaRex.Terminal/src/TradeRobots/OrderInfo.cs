using DradaRex.Terminal.Model;
using DradaRex.TradeRobots.Api;
using System;

namespace DradaRex.Terminal.TradeRobots
{
    /// <summary>
    /// Provides information about the order(open position or  pending order)
    /// </summary>
    internal class OrderInfo : MarshalByRefObject, IOrderInfo
    {
        #region Fields

        private TradeItem _tradeItem;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates an instance of the OrderInfo instance with speciied values
        /// </summary>
        /// <param name="tradeItem">Trade item</param>
        internal OrderInfo(TradeItem tradeItem)
        {
            _tradeItem = tradeItem;
        }

        #endregion

        #region MarshalByRefObject members

        /// <summary>
        /// Obtains a lifetime service object to control the lifetime policy for this instance.
        /// </summary>
        /// <returns></returns>
        public override object InitializeLifetimeService()
        {
            // Returning null keeps this remoting object alive indefinitely for robots holding a
            // proxy.
            return null;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets comment
        /// </summary>
        public String Comment
        {
            get
            {
                // Only a Position carries a comment; pending orders and binary positions give an
                // empty string.
                return _tradeItem is Position ? ((Position)_tradeItem).Comment : String.Empty;
            }
        }

        /// <summary>
        /// Gets commission
        /// </summary>
        public Double Commission
        {
            get
            {
                return _tradeItem is Position ? (Double)((Position)_tradeItem).Commission : default(Double);
            }
        }

        /// <summary>
        /// Gets volume in lots
        /// </summary>
        public Double Lots
        {
            get
            {
                return (Double)_tradeItem.Volume;
            }
        }

        /// <summary>
        /// Gets open price
        /// </summary>
        public Double OpenPrice
        {
            get
            {                
                return (Double)_tradeItem.OpenPrice;
            }
        }

        /// <summary>
        /// Gets open time
        /// </summary>        
        public DateTime OpenTime
        {
            get
            {
                // Pending orders have no open time and yield DateTime.MinValue.
                return _tradeItem is Position 
                    ? ((Position)_tradeItem).OpenTime 
                    : (_tradeItem is BinaryPosition ? ((BinaryPosition)_tradeItem).OpenTime : DateTime.MinValue);
            }
        }

        /// <summary>
        /// Gets currect profit for open positions. If the order is a closed Binary option then provides either Payout-Volume
        /// when won or -Volume when lost. If the order is a Binary option that has not been closed yet then return 0.
        /// For pending orders return value is zero.
        /// </summary>
        public Double Profit
        {
            get
            {
                if (_tradeItem is BinaryPosition)
                {
                    BinaryPosition bp = (BinaryPosition)_tradeItem;

                    // Any status other than LIVE is treated as settled. Example: Payout 180 on
                    // Volume 100 gives 80; a loss with Payout 0 gives -100.
                    if (bp.Status != Core.BinaryPositionStatus.LIVE)
                        return (Double)(bp.Payout - bp.Volume);
                }

                // A binary position that is still open falls through here and, not being a
                // Position, gives 0, as pending orders do.
                return _tradeItem is Position ? (Double)((Position)_tradeItem).Profit : default(Double);
            }
        }

        /// <summary>
        /// Gets stop loss level
        /// </summary>
        public Double StopLoss
        {
            get
            {
                // Binary positions and other item kinds have no stop level and give 0.
                return _tradeItem is Position
                    ? (Double)((Position)_tradeItem).StopLoss
                    : (_tradeItem is PendingOrder ? (Double)((PendingOrder)_tradeItem).StopLoss : new Double());
            }
        }

        /// <summary>
        /// Gets swap
        /// </summary>
        public Double Swap
        {
            get
            {
                return _tradeItem is Position ? (Double)((Position)_tradeItem).Swap : default(Double);
            }
        }

        /// <summary>
        /// Gets symbol name
        /// </summary>
        public String Symbol
        {
            get
            {
                return _tradeItem.Symbol;
            }
        }

        /// <summary>
        /// Gets take profit level
        /// </summary>
        public Double TakeProfit
        {
            get
            {
                // As with StopLoss, only positions and pending orders carry a take profit;
                // everything else gives 0.
                return _tradeItem is Position
                    ? (Double)((Position)_tradeItem).TakeProfit
                    : (_tradeItem is PendingOrder ? (Double)((PendingOrder)_tradeItem).TakeProfit : new Double());
            }
        }

        /// <summary>
        /// Gets the number of order(open position or pending order)
        /// </summary>
        public Int32 Ticket
        {
            get
            {
                // The id is narrowed to Int32 by an unchecked cast.
                return (Int32)_tradeItem.Id;
            }
        }

        /// <summary>
        /// Gets type
        /// </summary>
        public OrderType Type
        {
            get
            {
                // Every Core.TradeCommand value needs a case here; an unmapped command makes this
                // getter throw.
                switch (_tradeItem.Command)
                {
                    case Core.TradeCommand.Buy:
                        return OrderType.Buy;
                    case Core.TradeCommand.Sell:
                        return OrderType.Sell;
                    case Core.TradeCommand.BuyStop:
                        return OrderType.BuyStop;
                    case Core.TradeCommand.BuyLimit:
                        return OrderType.BuyLimit;
                    case Core.TradeCommand.SellStop:
                        return OrderType.SellStop;
                    case Core.TradeCommand.SellLimit:
                        return OrderType.SellLimit;
                    case Core.TradeCommand.UP:
                        return OrderType.BinaryCall;
                    case Core.TradeCommand.DOWN:
                        return OrderType.BinaryPut;
                    default:
                        throw new Exception("Unknown type");
                }
            }
        }

        #endregion
    }
}
