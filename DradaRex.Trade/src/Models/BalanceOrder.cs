using DradaRex.Core;
using System;

namespace DradaRex.Trade.Models
{
    /// <summary>
    /// Representation about a full or partial withdrawal or deposit for an account.
    /// </summary>
    public class BalanceOrder : TradeItem
    {
        /// <summary>
        /// Fields are set from the constructor and can change only through Update, which raises
        /// change events.
        /// </summary>
        DateTime _time;
        long _tradeId;
        string _comment;
        decimal _profit;

        /// <summary>
        /// Representation DradaRex.Trade.Models.BalanceOrder instance.
        /// </summary>
        public BalanceOrder(long tradeId, DateTime time, decimal profit, string comment)
        {
            _time = time;
            _tradeId = tradeId;
            _profit = profit;
            _comment = comment;
        }

        /// <summary>
        /// The text "Deposit".
        /// </summary>
        public override string Type { get { return "Deposit"; } }

        /// <summary>
        /// The trade identifier.
        /// </summary>
        public override long Id { get { return _tradeId; } }

        /// <summary>
        /// The trade command.
        /// Always DradaRex.Core.TradeCommand.Balance.
        /// </summary>
        public override TradeCommand Command { get { return TradeCommand.Balance; } }

        /// <summary>
        /// The name of the instrument.
        /// Always string.Empty.
        /// </summary>
        public override string Symbol { get { return string.Empty; } }

        /// <summary>
        /// Formatting string.
        /// Always N0.
        /// </summary>
        public override string PriceFormat { get { return "N0"; } }

        /// <summary>
        /// Trade volume.
        /// Always 0.
        /// </summary>
        public override decimal Volume { get { return 0; } }

        /// <summary>
        /// Open price.
        /// Always 0.
        /// </summary>
        public override decimal OpenPrice { get { return 0; } }

        /// <summary>
        /// Time of trade creation.
        /// </summary>
        public DateTime Time { get { return _time; } }

        /// <summary>
        /// Transaction value.
        /// </summary>
        public decimal Profit { get { return _profit; } }

        /// <summary>
        /// Traders comment.
        /// </summary>
        public string Comment { get { return _comment; } }

        /// <summary>
        /// Updates all necessary properties of this balance order with the specified values.
        /// </summary>
        public void Update(DateTime time, decimal profit, string comment)
        {
            // The trade id stays fixed; only time, amount and comment can change.
            _time = time;
            _profit = profit;
            _comment = comment;

            // Only properties that can change are notified; the type and other fixed members are
            // left out.
            OnPropertyChanged(nameof(Time));
            OnPropertyChanged(nameof(Profit));
            OnPropertyChanged(nameof(Comment));
        }
    }
}
