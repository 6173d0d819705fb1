/*
 * Presents an open position as a TradeItem row whose values are read live from the wrapped
 * PositionInfo. It also holds a collection of SubPosition rows that can be shown beneath it while
 * IsExpanded is set. UpdatePrice sets this row's current price and passes the same bid and ask to
 * every sub-position. UpdatePositionInfo swaps the record and raises PropertyChanged for the
 * values it can change.
 */
using DradaRex.Core;
using DradaRex.Terminal.Localization;
using System;
using System.Collections.ObjectModel;
using System.Windows;

namespace DradaRex.Terminal.Model
{
    public class Position : TradeItem
    {
        #region Fields

        protected PositionInfo _positionInfo;
        protected SymbolBase _symbol;

        private bool _isExpanded;
        /// <summary>
        /// Filled by callers through SubPositions; this class only reads it to clone and to forward
        /// prices.
        /// </summary>
        private ObservableCollection<SubPosition> _subPositions;

        #endregion

        #region Constructors

        public Position(PositionInfo positionInfo, SymbolBase symbol)
        {
            _positionInfo = positionInfo;
            _symbol = symbol;
            _subPositions = new ObservableCollection<SubPosition>();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Makes a shallow copy: the new Position shares this PositionInfo, symbol and every
        /// SubPosition object, and only the collection is new. Adding or removing rows on the clone
        /// leaves this one untouched. IsExpanded is not copied and starts false.
        /// </summary>
        public Position Clone()
        {
            Position position = new Position(_positionInfo, _symbol);
            foreach(SubPosition subPosition in _subPositions)
                position.SubPositions.Add(subPosition);
            return position;
        }

        /// <summary>
        /// A Buy is valued at the bid and every other command at the ask. For example, with bid
        /// 1.1000 and ask 1.1002, a Buy shows 1.1000 and a Sell shows 1.1002.
        /// </summary>
        public override void UpdatePrice(decimal bid, decimal ask)
        {
             if (Command == TradeCommand.Buy)
                CurrentPrice = bid;
            else
                CurrentPrice = ask;

             OnPropertyChanged("CurrentPrice");

            foreach(SubPosition subPosition in _subPositions)
               subPosition.UpdatePrice(bid, ask);
        }

        /// <summary>
        /// Id, Command, Symbol, OpenPrice, AccountId and OpenTime are not re-announced, so the new
        /// record must describe the same position for bound views to stay correct.
        /// </summary>
        public void UpdatePositionInfo(PositionInfo positionInfo)
        {
            _positionInfo = positionInfo;
            OnPropertyChanged("Volume");
            OnPropertyChanged("StopLoss");
            OnPropertyChanged("TakeProfit");
            OnPropertyChanged("TrailingStop");
            OnPropertyChanged("Profit");
            OnPropertyChanged("Swap");
            OnPropertyChanged("Commission");
            OnPropertyChanged("Comment");
        }

        #endregion

        #region Properties

        public override string Type { get { return " " + Strings.GEN_Position; } }
        public override long Id { get { return _positionInfo.Id; } }
        public override TradeCommand Command { get { return _positionInfo.Command; } }
        public override string Symbol { get { return _positionInfo.Symbol; } }
        public override string PriceFormat { get { return _symbol == null ? "N5" : _symbol.PriceFormat; } }
        public override decimal Volume { get { return _positionInfo.Volume; } }
        public override decimal OpenPrice { get { return _positionInfo.OpenPrice; } }
        public long AccountId { get { return _positionInfo.AccountId; } }
        public DateTime OpenTime { get { return _positionInfo.OpenTime; } }
        public decimal StopLoss { get { return _positionInfo.StopLoss; } }
        public decimal TakeProfit { get { return _positionInfo.TakeProfit; } }
        public decimal TrailingStop { get { return _positionInfo.TrailingStop; } }
        public decimal Profit { get { return _positionInfo.Profit; } }
        public decimal Swap { get { return _positionInfo.Swap; } }
        public decimal Commission { get { return _positionInfo.Commission; } }
        public string Comment { get { return _positionInfo.Comment; } }

        /// <summary>
        /// Raises PropertyChanged on every set, even when the value is unchanged.
        /// SubPosition.Visibility reads this flag each time it is queried.
        /// </summary>
        public bool IsExpanded
        {
            get { return _isExpanded; }
            set 
            {  
                _isExpanded = value;
                OnPropertyChanged("IsExpanded");
            }
        }

        public ObservableCollection<SubPosition> SubPositions { get { return _subPositions; } }

        #endregion
    }
}
