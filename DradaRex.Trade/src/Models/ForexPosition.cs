using DradaRex.Core;
using System;

namespace DradaRex.Trade.Models
{
    /// <summary>
    /// The provides properties and method for working with a opened, current or closed forex position.
    /// </summary>
    public class ForexPosition : TradeItem
    {
        /// <summary>
        /// Wraps a PositionInfo; ClosePrice and CloseTime are set only by the closing constructor.
        /// </summary>
        PositionInfo _positionInfo;
        SymbolBase _symbol;

        /// <summary>
        /// Representation ForexPosition for the specified DradaRex.Core.PositionInfo and DradaRex.Trade.Models.SymbolBase.
        /// </summary>
        public ForexPosition(PositionInfo positionInfo, SymbolBase symbol)
        {
            _positionInfo = positionInfo;
            _symbol = symbol;
        }

        /// <summary>
        /// Representation ForexPosition for the specified DradaRex.Core.PositionInfo, DradaRex.Trade.Models.SymbolBase, close time and price.
        /// </summary>
        public ForexPosition(PositionInfo positionInfo, SymbolBase symbol, DateTime closeTime, decimal closePrice)
        {
            _positionInfo = positionInfo;
            _symbol = symbol;

            this.CloseTime = closeTime;
            this.ClosePrice = closePrice;
            // For a closed position the current price is frozen at the close price.
            this.CurrentPrice = closePrice;
        }

        /// <summary>
        /// The text "Position".
        /// </summary>
        public override string Type { get { return " Position"; } }

        /// <summary>
        /// The identifier of the position.
        /// </summary>
        public override long Id { get { return _positionInfo.Id; } }
        
        /// <summary>
        /// The trade operation: Buy, Sell.
        /// </summary>
        public override TradeCommand Command { get { return _positionInfo.Command; } }

        /// <summary>
        /// Name of the financial instrument of this position.
        /// </summary>
        public override string Symbol { get { return _positionInfo.Symbol; } }

        /// <summary>
        /// Formatting string
        /// </summary>
        public override string PriceFormat { get { return _symbol == null ? "N5" : _symbol.PriceFormat; } }

        /// <summary>
        /// Precision of quote of the financial instrument.
        /// </summary>
        public long Precision { get { return _symbol == null ? 5 : _symbol.Precision; } }

        /// <summary>
        /// The volume of position.
        /// </summary>
        public override decimal Volume { get { return _positionInfo.Volume; } }

        /// <summary>
        /// The open price of this position.
        /// </summary>
        public override decimal OpenPrice { get { return _positionInfo.OpenPrice; } }
        
        /// <summary>
        /// The open time of this position.
        /// </summary>
        public DateTime OpenTime { get { return _positionInfo.OpenTime; } }

        /// <summary>
        /// The close price of this position.
        /// </summary>
        public decimal ClosePrice { get; private set; }

        /// <summary>
        /// The close time of this position.
        /// </summary>
        public DateTime CloseTime { get; private set; }

        /// <summary>
        /// The stop loss price of this position.
        /// </summary>
        public decimal StopLoss { get { return _positionInfo.StopLoss; } }

        /// <summary>
        /// The stop loss price of this position.
        /// </summary>
        public string StopLossText { get { return _positionInfo.StopLoss.ToString(PriceFormat); } }

        /// <summary>
        /// The take profit price of this position.
        /// </summary>
        public decimal TakeProfit { get { return _positionInfo.TakeProfit; } }

        /// <summary>
        /// The take profit price of this position.
        /// </summary>
        public string TakeProfitText { get { return _positionInfo.TakeProfit.ToString(PriceFormat); } }

        /// <summary>
        /// The trailing stop of this position.
        /// This value has meaning only with the option EnableTrailingStops of the account.
        /// </summary>
        public decimal TrailingStop { get { return _positionInfo.TrailingStop; } }

        /// <summary>
        /// The profit on this position.
        /// </summary>
        public decimal Profit { get { return _positionInfo.Profit; } }

        /// <summary>
        /// The swap for transferring of open position in next day.
        /// </summary>
        public decimal Swap { get { return _positionInfo.Swap; } }

        /// <summary>
        /// The commission for this position.
        /// </summary>
        public decimal Commission { get { return _positionInfo.Commission; } }

        /// <summary>
        /// The comment of this position.
        /// </summary>
        public string Comment { get { return _positionInfo.Comment; } }

        /// <summary>
        /// Updates the bid and ask prices of the financial instrument of this position.
        /// </summary>
        public override void UpdatePrice(decimal bid, decimal ask)
        {
            // A buy is valued at the bid and a sell at the ask, which is the price at which each
            // would close.
            if (Command == TradeCommand.Buy)
            {
                CurrentPrice = bid;
            }
            else
            {
                CurrentPrice = ask;
            }

            // CurrentPriceText depends on CurrentPrice, so both are raised.
            OnPropertyChanged(nameof(CurrentPrice));
            OnPropertyChanged(nameof(CurrentPriceText));
        }

        /// <summary>
        /// Updates all necessary properties of this position for the specified values.
        /// </summary>
        public void UpdatePositionInfo(PositionInfo positionInfo)
        {
            // OpenPrice and OpenTime are not notified because they are treated as fixed once a
            // position is open.
            _positionInfo = positionInfo;

            OnPropertyChanged(nameof(Volume));
            OnPropertyChanged(nameof(StopLoss));
            OnPropertyChanged(nameof(StopLossText));
            OnPropertyChanged(nameof(TakeProfit));
            OnPropertyChanged(nameof(TakeProfitText));
            OnPropertyChanged(nameof(TrailingStop));
            OnPropertyChanged(nameof(Profit));
            OnPropertyChanged(nameof(Swap));
            OnPropertyChanged(nameof(Commission));
            OnPropertyChanged(nameof(Comment));
        }
    }
}
