/*
 * Wraps a BinaryPositionInfo snapshot as a TradeItem so that a binary position can appear in lists
 * of trade items. Almost every property reads straight through to the current snapshot, so
 * replacing the snapshot through UpdatePositionInfo changes what those properties return.
 * CurrentPrice is the only value held here. It follows the symbol's bid through UpdatePrice while
 * the position is LIVE, and is set to the close price once any other status arrives. Change
 * notifications go out only for CurrentPrice, Payout and Status.
 */
using System;
using DradaRex.Core;
using DradaRex.Terminal.Localization;

namespace DradaRex.Terminal.Model
{
    public class BinaryPosition : TradeItem
    {
        BinaryPositionInfo _positionInfo;

        SymbolBase _symbol;

        /// <summary>
        /// When the position is LIVE, symbol must be a non-null BinarySymbol, because it is cast
        /// and its bid-based Price is read. For any other status, symbol is only kept for
        /// PriceFormat and may be null.
        /// </summary>
        public BinaryPosition(BinaryPositionInfo positionInfo, SymbolBase symbol)
        {
            _positionInfo = positionInfo;
            _symbol = symbol;

            if (_positionInfo.Status == BinaryPositionStatus.LIVE)
            {
                CurrentPrice = ((BinarySymbol)symbol).Price;
            }
            else
            {
                CurrentPrice = positionInfo.ClosePrice;
            }
        }

        /// <summary>
        /// The copy shares the same info and symbol objects and recomputes CurrentPrice from them,
        /// so a LIVE copy starts at the symbol's present price rather than this object's last one.
        /// </summary>
        public BinaryPosition Clone()
        {
            return new BinaryPosition(_positionInfo, _symbol);
        }

        public override string Type
        {
            get { return " " + Strings.GEN_BinaryPosition; }
        }

        public override long Id
        {
            get { return _positionInfo.Id; }
        }

        public override TradeCommand Command
        {
            get { return _positionInfo.Command; }
        }

        public override string Symbol
        {
            get { return _positionInfo.Symbol; }
        }

        /// <summary>
        /// Falls back to five decimal places when no symbol was supplied.
        /// </summary>
        public override string PriceFormat
        {
            get 
            { 
                if (_symbol == null) 
                    return "N5";
                else
                    return _symbol.PriceFormat; 
            }
        }

        public override decimal Volume
        {
            get { return _positionInfo.Volume; }
        }

        public override decimal OpenPrice
        {
            get { return _positionInfo.OpenPrice; }
        }

        public DateTime OpenTime
        {
            get { return _positionInfo.OpenTime; }
        }

        public decimal ClosePrice
        {
            get { return _positionInfo.ClosePrice; }
        }

        public DateTime CloseTime
        {
            get { return _positionInfo.CloseTime; }
        }

        public decimal Payout
        {
            get { return _positionInfo.Payout; }
        }

        public DateTime ExpiryTime
        {
            get { return _positionInfo.ExpiryTime; }
        }

        public decimal ProfitPercent
        {
            get { return _positionInfo.ProfitPercent; }
        }

        public decimal LossPercent
        {
            get { return _positionInfo.LossPercent; }
        }

        public BinaryPositionStatus Status
        {
            get { return _positionInfo.Status; }
        }

        public BinaryPositionManualCloseMode ManualCloseMode
        {
            get { return _positionInfo.ManualCloseMode; }
        }

        public decimal ManualCloseCommissionPercent
        {
            get { return _positionInfo.ManualCloseCommissionPercent; }
        }

        public long FreezeTimeSeconds
        {
            get { return _positionInfo.FreezeTimeSeconds; }
        }

        public decimal RangePriceMin
        {
            get { return _positionInfo.RangePriceMin; }
        }

        public decimal RangePriceMax
        {
            get { return _positionInfo.RangePriceMax; }
        }

        public TimeSpan ServerTimeDiff 
        {
            get { return _positionInfo.ServerTimeDiff; }
        }

        /// <summary>
        /// Ask is ignored, so the position tracks the bid. Ticks that arrive after the position
        /// leaves LIVE are dropped, so the close price stays shown.
        /// </summary>
        public override void UpdatePrice(decimal bid, decimal ask)
        {
            if (Status == BinaryPositionStatus.LIVE)
            {
                CurrentPrice = bid;
                OnPropertyChanged("CurrentPrice");
            }
        }

        public void UpdatePositionInfo(DradaRex.Core.BinaryPositionInfo positionInfo)
        {
            _positionInfo = positionInfo;

            // A LIVE update leaves CurrentPrice alone, because UpdatePrice keeps it current from
            // ticks.
            if (_positionInfo.Status != BinaryPositionStatus.LIVE)
            {
                CurrentPrice = _positionInfo.ClosePrice;
                OnPropertyChanged("CurrentPrice");
            }

            OnPropertyChanged("Payout");
            OnPropertyChanged("Status");
        }
    }
}
