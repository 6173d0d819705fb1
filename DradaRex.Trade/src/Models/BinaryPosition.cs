using DradaRex.Core;
using System;

namespace DradaRex.Trade.Models
{
    /// <summary>
    /// The provides properties and method for working with a opened, current or closed binary position.
    /// </summary>
    public class BinaryPosition : TradeItem
    {
        /// <summary>
        /// Wraps a BinaryPositionInfo; the symbol is used for live prices and for the precision in
        /// the digit-based win checks.
        /// </summary>
        BinaryPositionInfo _positionInfo;
        SymbolBase _symbol;

        /// <summary>
        /// Representation BinaryPosition for the specified DradaRex.Core.BinaryPositionInfo and DradaRex.Trade.Models.SymbolBase.
        /// </summary>
        public BinaryPosition(BinaryPositionInfo positionInfo, SymbolBase symbol)
        {
            _positionInfo = positionInfo;
            _symbol = symbol;

            if(_positionInfo.Status == BinaryPositionStatus.LIVE)
            {
                // A DOWN position follows the ask and every other command follows the bid;
                // this needs a non-null symbol.
                CurrentPrice = Command == TradeCommand.DOWN ? symbol.Ask : symbol.Bid;
            }
            else
            {
                // Positions that are not open show their close price.
                CurrentPrice = positionInfo.ClosePrice;
            }
        }

        /// <summary>
        /// Makes a clone of this BinaryPosition.
        /// </summary>
        public BinaryPosition Clone()
        {
            // The clone shares the same info and symbol, and its current price is taken again from
            // the symbol or the close price.
            return new BinaryPosition(_positionInfo, _symbol);
        }

        /// <summary>
        /// The text "BO Position".
        /// </summary>
        public override string Type { get { return " BO Position"; } }

        /// <summary>
        /// The identifier of the position.
        /// </summary>
        public override long Id { get { return _positionInfo.Id; } }

        /// <summary>
        /// The trade operation: UP, DOWN, BIG, SMALL, EVEN, ODD, RANGE.
        /// </summary>
        public override TradeCommand Command { get { return _positionInfo.Command; } }

        /// <summary>
        /// Name of the financial instrument of this position.
        /// </summary>
        public override string Symbol { get { return _positionInfo.Symbol; } }

        /// <summary>
        /// Formatting string.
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
        public decimal ClosePrice { get { return _positionInfo.ClosePrice; } }

        /// <summary>
        /// The close time of this position.
        /// </summary>
        public DateTime CloseTime { get { return _positionInfo.CloseTime; } }

        /// <summary>
        /// The payout for this position.
        /// </summary>
        public decimal Payout { get { return _positionInfo.Payout; } }

        /// <summary>
        /// The profit on this position.
        /// </summary>
        public decimal Profit
        {
            get
            {
                if (_positionInfo.Status == BinaryPositionStatus.LIVE)
                {
                    // null means a tie or an undecided command, and the profit is then 0.
                    bool? winState = GetWinState();

                    if (winState == true)
                    {
                        // Volume 100 at ProfitPercent 0.8 gives 80.
                        return _positionInfo.Volume * _positionInfo.ProfitPercent;
                    }
                    else if (winState == false)
                    {
                        // Volume 100 at LossPercent 0.1 gives 10 - 100 = -90, so only the share
                        // kept by LossPercent is returned.
                        return _positionInfo.Volume * _positionInfo.LossPercent - _positionInfo.Volume;
                    }

                    return 0;
                }

                // Once a position is not open, profit is the payout minus the stake.
                return _positionInfo.Payout - _positionInfo.Volume;
            }
        }
        
        /// <summary>
        /// The expiry time of this position.
        /// </summary>
        public DateTime ExpiryTime { get { return _positionInfo.ExpiryTime; } }

        /// <summary>
        /// The profit percent of this position.
        /// </summary>
        public decimal ProfitPercent { get { return _positionInfo.ProfitPercent; } }

        /// <summary>
        /// The loss percent of this position.
        /// </summary>
        public decimal LossPercent { get { return _positionInfo.LossPercent; } }

        /// <summary>
        /// The status of this position.
        /// </summary>
        public BinaryPositionStatus Status { get { return _positionInfo.Status; } }

        /// <summary>
        /// The manual close mode of this position.
        /// </summary>
        public BinaryPositionManualCloseMode ManualCloseMode { get { return _positionInfo.ManualCloseMode; } }

        /// <summary>
        /// The manual close commission percent of this position.
        /// </summary>
        public decimal ManualCloseCommissionPercent { get { return _positionInfo.ManualCloseCommissionPercent; } }

        /// <summary>
        /// The freeze time in seconds of this position.
        /// </summary>
        public long FreezeTimeSeconds { get { return _positionInfo.FreezeTimeSeconds; } }

        /// <summary>
        /// The minimum range price of this position.
        /// </summary>
        public decimal RangePriceMin { get { return _positionInfo.RangePriceMin; } }

        /// <summary>
        /// The maximum range price of this position.
        /// </summary>
        public decimal RangePriceMax { get { return _positionInfo.RangePriceMax; } }

        /// <summary>
        /// The time difference between the financial instrument and the account server time.
        /// </summary>
        public TimeSpan ServerTimeDiff { get { return _positionInfo.ServerTimeDiff; } }

        /// <summary>
        /// The expiration period in seconds for this position.
        /// </summary>
        public int ExpirySeconds { get { return (int)(_positionInfo.ExpiryTime - _positionInfo.OpenTime).TotalSeconds; } }

        /// <summary>
        /// The number of seconds left before expiration of this position.
        /// </summary>
        public int LeftSeconds { get; private set; }

        /// <summary>
        /// Updates the bid and ask prices of the financial instrument of this position.
        /// </summary>
        public override void UpdatePrice(decimal bid, decimal ask)
        {
            // Closed positions keep their close price, so ticks are ignored for them.
            if(Status == BinaryPositionStatus.LIVE)
            {
                CurrentPrice = Command == TradeCommand.DOWN ? ask : bid;

                OnPropertyChanged(nameof(Profit));
                OnPropertyChanged(nameof(CurrentPrice));
                OnPropertyChanged(nameof(CurrentPriceText));
            }
        }

        /// <summary>
        /// Updates the number of seconds left before expiration of this position.
        /// </summary>
        public void UpdateLeftSeconds(int leftSeconds)
        {
            if(LeftSeconds != leftSeconds)
            {
                LeftSeconds = leftSeconds;
                OnPropertyChanged(nameof(LeftSeconds));
            }
        }

        /// <summary>
        /// Updates all necessary properties of this position for the specified values.
        /// </summary>
        public void UpdatePositionInfo(BinaryPositionInfo positionInfo)
        {
            _positionInfo = positionInfo;

            // When a position stops being open, the price is frozen and the countdown is set to
            // zero.
            if (_positionInfo.Status != BinaryPositionStatus.LIVE)
            {
                CurrentPrice = _positionInfo.ClosePrice;

                OnPropertyChanged(nameof(CurrentPrice));
                OnPropertyChanged(nameof(CurrentPriceText));

                UpdateLeftSeconds(0);
            }

            OnPropertyChanged(nameof(Profit));
            OnPropertyChanged(nameof(Payout));
            OnPropertyChanged(nameof(Status));
        }

        /// <summary>
        /// Returns whether the position is winning at CurrentPrice: true or false, or null on a tie
        /// or for commands with no rule here.
        /// </summary>
        public bool? GetWinState()
        {
            switch (_positionInfo.Command)
            {
                case TradeCommand.UP:

                    if (CurrentPrice > _positionInfo.OpenPrice)
                    {
                        return true;
                    }
                    else if (CurrentPrice < _positionInfo.OpenPrice)
                    {
                        return false;
                    }

                    return null;

                case TradeCommand.DOWN:

                    if (CurrentPrice < _positionInfo.OpenPrice)
                    {
                        return true;
                    }
                    else if (CurrentPrice > _positionInfo.OpenPrice)
                    {
                        return false;
                    }

                    return null;

                case TradeCommand.BIG:

                    // Example: precision 5 and price 1.23456 give 12345.6; the first dropped digit
                    // is 6, which is 5 or more, so the result is true.
                    decimal touchPrecisionD1 = (decimal)Math.Pow(10, _symbol.Precision - 1);
                    decimal touchPriceD1 = CurrentPrice * touchPrecisionD1;

                    if ((int)((touchPriceD1 - (int)touchPriceD1) * 10) >= 5)
                    {
                        return true;
                    }

                    return false;

                case TradeCommand.SMALL:

                    decimal notTouchPrecisionD1 = (decimal)Math.Pow(10, _symbol.Precision - 1);
                    decimal notTouchPriceD1 = CurrentPrice * notTouchPrecisionD1;

                    if ((int)((notTouchPriceD1 - (int)notTouchPriceD1) * 10) < 5)
                    {
                        return true;
                    }

                    return false;

                case TradeCommand.EVEN:

                    decimal evenPrecision = (decimal)Math.Pow(10, _symbol.Precision);
                    // Example: precision 5 and price 1.23456 give 123456, which is even; the cast
                    // to int overflows above int.MaxValue.
                    int evenValue = (int)(CurrentPrice * evenPrecision);

                    if ((evenValue % 2) == 0)
                    {
                        return true;
                    }

                    return false;

                case TradeCommand.ODD:

                    decimal oddPrecision = (decimal)Math.Pow(10, _symbol.Precision);
                    int oddValue = (int)(CurrentPrice * oddPrecision);

                    if ((oddValue % 2) != 0)
                    {
                        return true;
                    }

                    return false;

                case TradeCommand.RANGE:

                    // Range bounds are inclusive at both ends.
                    return CurrentPrice >= _positionInfo.RangePriceMin && CurrentPrice <= _positionInfo.RangePriceMax;

                default: return null;
            }
        }
    }
}
