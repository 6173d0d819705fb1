/*
 * Tracks a sequence of binary positions opened with fixed settings for one symbol, command, volume
 * and expiry, within a balance range. AddPosition records each new position as the last opened
 * one, and ProcessPositionClosed adds its result to the running total only when the closed
 * position matches it. The last process error is kept until the next successful AddPosition clears
 * it.
 */
using System;
using DradaRex.Core;

namespace DradaRex.Trade.Models
{
    public class BinaryPositionRoller : TradeItem
    {
        private BinaryPosition _lastOpenedPosition;
        private ErrorEventArgs _lastProcessError;

        /// <summary>
        /// Only stores the settings; counters start at zero and no position is opened here.
        /// </summary>
        public BinaryPositionRoller(SymbolBase symbol, TradeCommand command, decimal volume, int expirySeconds,
            decimal minBalance, decimal maxBalance)
        {
            _symbol = symbol;
            _command = command;
            _volume = volume;
            _expirySeconds = expirySeconds;
            _minBalance = minBalance;
            _maxBalance = maxBalance;
        }

        public override string Type { get { return " BO Roller"; } }
        /// <summary>
        /// A roller is not a server-side item, so it reports the fixed Id -1.
        /// </summary>
        public override long Id { get { return -1; } }
        public override TradeCommand Command { get { return _command; } }
        /// <summary>
        /// A null symbol falls back to an empty name, the "N5" format and precision 5.
        /// </summary>
        public override string Symbol { get { return _symbol == null ? string.Empty : _symbol.Symbol; } }
        public override string PriceFormat { get { return _symbol == null ? "N5" : _symbol.PriceFormat; } }
        public long Precision { get { return _symbol == null ? 5 : _symbol.Precision; } }
        public override decimal Volume { get { return _volume; } }
        public override decimal OpenPrice { get { return 0; } }
        public int ExpirySeconds { get { return _expirySeconds; } }
        public decimal MinBalance { get { return _minBalance; } }
        public decimal MaxBalance { get { return _maxBalance; } }
        public int PositionsCount { get { return _positionsCount; } }
        public decimal TotalProfit { get { return _totalProfit; } }
        public BinaryPosition LastOpenedPosition { get { return _lastOpenedPosition; } }
        public ErrorEventArgs LastProcessError { get { return _lastProcessError; } }

        private SymbolBase _symbol;
        private TradeCommand _command;
        private decimal _volume;
        private int _expirySeconds;
        private decimal _minBalance;
        private decimal _maxBalance;
        private int _positionsCount = 0;
        private decimal _totalProfit = 0;

        public void UpdateProcessError(ErrorEventArgs error)
        {
            _lastProcessError = error;
            OnPropertyChanged("LastProcessError");
        }

        /// <summary>
        /// A successful open clears any earlier error, so the UI stops showing it.
        /// </summary>
        public void AddPosition(BinaryPosition binaryPosition)
        {
            _positionsCount++;
            _lastOpenedPosition = binaryPosition;
            _lastProcessError = null;
            OnPropertyChanged("PositionsCount");
            OnPropertyChanged("LastProcessError");
        }

        /// <summary>
        /// Closes of positions other than the last opened one are ignored, so each tracked position
        /// is counted once and then forgotten.
        /// </summary>
        public void ProcessPositionClosed(BinaryPosition binaryPosition)
        {
            if (_lastOpenedPosition != null && _lastOpenedPosition.Id == binaryPosition.Id)
            {
                _totalProfit += binaryPosition.Profit;
                _lastOpenedPosition = null;
                OnPropertyChanged("TotalProfit");
            }
        }

        /// <summary>
        /// Profit is payout minus stake: volume 10 with payout 18 adds 8, and a lost position with
        /// payout 0 adds -10.
        /// </summary>
        public void ProcessPositionClosed(BinaryPositionInfo binaryPositionInfo)
        {
            if (_lastOpenedPosition != null && _lastOpenedPosition.Id == binaryPositionInfo.Id)
            {
                _totalProfit += (binaryPositionInfo.Payout - binaryPositionInfo.Volume);
                _lastOpenedPosition = null;
                OnPropertyChanged("TotalProfit");
            }
        }
    }
}
