using DradaRex.Core;

namespace DradaRex.Trade.Models
{
    /// <summary>
    /// Account information.
    /// </summary>
    public class Account : ModelBase
    {
        /// <summary>
        /// An Id of -1 means no account is loaded yet; Update adopts the first Id it receives.
        /// </summary>
        long _id = -1;
        bool _isdemo;
        bool _enabled;
        bool _readOnly;
        bool _enableTrailingStops;
        bool _enableExpirationPendingOrders;
        long _moneyPrecision;
        string _currency;
        string _currencyChar;
        string _description;
        string _paymentaddress;
        decimal _leverage;
        decimal _balance;
        decimal _credit;
        decimal _equity;
        decimal _margin;
        decimal _freemargin;
        decimal _marginlevel;

        /// <summary>
        /// Represention Account
        /// </summary>
        public Account()
	    {
            // Starts empty so bindings never get null for the currency symbol.
            _currencyChar = string.Empty;
	    }

        /// <summary>
        /// Representation Account for the specified DradaRex.Core.AccountInfo.
        /// </summary>
        public Account(AccountInfo accountInfo)
	    {
            _id = accountInfo.Id;
            _isdemo = accountInfo.IsDemo;
            _enabled = accountInfo.Enabled;
            _readOnly = accountInfo.ReadOnly;
            _enableTrailingStops = accountInfo.EnableTrailingStops;
            _enableExpirationPendingOrders = accountInfo.EnableExpirationPendingOrders;
            _moneyPrecision = accountInfo.MoneyPrecision;
            _currency = accountInfo.Currency;
            _description = accountInfo.Description;
            _paymentaddress = accountInfo.PaymentAddress;
            _leverage = accountInfo.Leverage;
            _balance = accountInfo.Balance;
            _credit = accountInfo.Credit;
            _equity = accountInfo.Equity;
            _margin = accountInfo.Margin;
            _freemargin = accountInfo.FreeMargin;
            _marginlevel = accountInfo.MarginLevel;
            _currencyChar = string.Empty;

            // Only USD gets a symbol; any other currency leaves CurrencyChar empty. ToUpper throws
            // if Currency is null.
            if(_currency.ToUpper() == "USD")
            {
                _currencyChar = "$";
            }
	    }

        /// <summary>
        /// The account identifier.
        /// </summary>
        public long Id { get { return _id; } }

        /// <summary>
        /// Indicates that this account is demo account when true.
        /// </summary>
        public bool IsDemo { get { return _isdemo; } }

        /// <summary>
        /// Indicates that this acount is enabled when true.
        /// </summary>
        public bool Enabled { get { return _enabled; } }

        /// <summary>
        /// Indicates that this account is used for viewing only without the ability to perform trading operations when true.
        /// </summary>
        public bool ReadOnly { get { return _readOnly; } }

        /// <summary>
        /// Indicates that the trailing stop is enabled for this account when true.
        /// </summary>
        public bool EnableTrailingStops { get { return _enableTrailingStops; } }

        /// <summary>
        /// Indicates that the pending order expiration feature is enabled.
        /// </summary>
        public bool EnableExpirationPendingOrders { get { return _enableExpirationPendingOrders; } }

        /// <summary>
        /// Number of digits after the decimal point in the account balance.
        /// </summary>
        public long MoneyPrecision { get { return _moneyPrecision; } }

        /// <summary>
        /// Name of the account currency.
        /// </summary>
        public string Currency { get { return _currency; } }

        /// <summary>
        /// Currency symbol.
        /// </summary>
        public string CurrencyChar { get { return _currencyChar; } }

        /// <summary>
        /// Description of the account.
        /// </summary>
        public string Description { get { return _description; } }

        /// <summary>
        /// Account payment details.
        /// </summary>
        public string PaymentAddress { get { return _paymentaddress; } }

        /// <summary>
        /// Current account leverage.
        /// </summary>
        public decimal Leverage { get { return _leverage; } }

        /// <summary>
        /// Account balance.
        /// </summary>
        public decimal Balance { get { return _balance; } }

        /// <summary>
        /// Account credit.
        /// </summary>
        public decimal Credit { get { return _credit; } }

        /// <summary>
        /// Equity of the account. This is balance + floating profit.
        /// </summary>
        public decimal Equity { get { return _equity; } }

        /// <summary>
        /// Account margin.
        /// </summary>
        public decimal Margin { get { return _margin; } }

        /// <summary>
        /// Account free margin.
        /// </summary>
        public decimal FreeMargin { get { return _freemargin; } }

        /// <summary>
        /// Account margin level in percent.
        /// Margin level = (Equity / Margin) * 100.
        /// If there are no open positions, the margin level is zero.
        /// If there no open positions and limit/stop orders, the margin level is zero.
        /// If there are no open positions, but there are limit/stop orders, the calculation is performed according to worst open position value.
        /// </summary>
        public decimal MarginLevel { get { return _marginlevel; } }

        /// <summary>
        /// Profit of all current positions.
        /// Total profit = Equity - Balance - Credit.
        /// </summary>
        public decimal TotalProfit { get { return _equity - _balance - _credit; } }

        /// <summary>
        /// Clears all properties of this account.
        /// </summary>
        public void Clear()
        {
            // Resets to the unloaded state: Id -1, demo and read-only on, and money precision 2.
            _id = -1;
            _isdemo = true;
            _readOnly = true;
            _enableTrailingStops = false;
            _enableExpirationPendingOrders = false;
            _moneyPrecision = 2;
            _currency = null;
            _description = null;
            _paymentaddress = null;
            _leverage = 0;
            _balance = 0;
            _credit = 0;
            _equity = 0;
            _margin = 0;
            _freemargin = 0;
            _marginlevel = 0;
            _currencyChar = string.Empty;

            // Leverage and CurrencyChar are reset here but raise no change event.
            OnPropertyChanged(nameof(Id));
            OnPropertyChanged(nameof(IsDemo));
            OnPropertyChanged(nameof(Enabled));
            OnPropertyChanged(nameof(ReadOnly));
            OnPropertyChanged(nameof(EnableTrailingStops));
            OnPropertyChanged(nameof(EnableExpirationPendingOrders));
            OnPropertyChanged(nameof(MoneyPrecision));
            OnPropertyChanged(nameof(Currency));
            OnPropertyChanged(nameof(Description));
            OnPropertyChanged(nameof(PaymentAddress));
            OnPropertyChanged(nameof(Balance));
            OnPropertyChanged(nameof(Credit));
            OnPropertyChanged(nameof(Equity));
            OnPropertyChanged(nameof(Margin));
            OnPropertyChanged(nameof(FreeMargin));
            OnPropertyChanged(nameof(MarginLevel));
            OnPropertyChanged(nameof(TotalProfit));
        }

        /// <summary>
        /// Updates all necessary properties of this account for the specified values.
        /// </summary>
        public virtual void Update(AccountInfo accountInfo)
        {
            // The first update after construction with no info, or after Clear, binds this object
            // to that account id.
            if(_id < 0)
            {
                _id = accountInfo.Id;
                OnPropertyChanged(nameof(Id));

                _currencyChar = string.Empty;

                // CurrencyChar is derived only when an account is first bound, so a later currency
                // change does not update it.
                if (accountInfo.Currency.ToUpper() == "USD")
                {
                    _currencyChar = "$";
                }
            }

            // Info for any other account id is ignored, so one account's data never overwrites
            // another's.
            if (accountInfo.Id == _id)
            {
                if (accountInfo.Enabled != _enabled)
                {
                    _enabled = accountInfo.Enabled;
                    OnPropertyChanged(nameof(Enabled));
                }

                if (accountInfo.IsDemo != _isdemo)
                {
                    _isdemo = accountInfo.IsDemo;
                    OnPropertyChanged(nameof(IsDemo));
                }

                if (accountInfo.ReadOnly != _readOnly)
                {
                    _readOnly = accountInfo.ReadOnly;
                    OnPropertyChanged(nameof(ReadOnly));
                }

                if(accountInfo.EnableTrailingStops != _enableTrailingStops)
                {
                    _enableTrailingStops = accountInfo.EnableTrailingStops;
                    OnPropertyChanged(nameof(EnableTrailingStops));
                }

                if(accountInfo.EnableExpirationPendingOrders != _enableExpirationPendingOrders)
                {
                    _enableExpirationPendingOrders = accountInfo.EnableExpirationPendingOrders;
                    OnPropertyChanged(nameof(EnableExpirationPendingOrders));
                }

                if (accountInfo.MoneyPrecision != _moneyPrecision)
                {
                    _moneyPrecision = accountInfo.MoneyPrecision;
                    OnPropertyChanged(nameof(MoneyPrecision));
                }

                if (accountInfo.Currency != _currency)
                {
                    _currency = accountInfo.Currency;
                    OnPropertyChanged(nameof(Currency));
                }

                if (accountInfo.Description != _description)
                {
                    _description = accountInfo.Description;
                    OnPropertyChanged(nameof(Description));
                }

                if (accountInfo.PaymentAddress != _paymentaddress)
                {
                    _paymentaddress = accountInfo.PaymentAddress;
                    OnPropertyChanged(nameof(PaymentAddress));
                }

                if (accountInfo.Leverage != _leverage)
                {
                    _leverage = accountInfo.Leverage;
                    OnPropertyChanged(nameof(Leverage));
                }

                if (accountInfo.Balance != _balance)
                {
                    _balance = accountInfo.Balance;
                    OnPropertyChanged(nameof(Balance));
                    // TotalProfit is Equity - Balance - Credit, so a change to any of the three is
                    // also raised for TotalProfit. For example, equity 1050, balance 1000 and
                    // credit 20 give 30.
                    OnPropertyChanged(nameof(TotalProfit));
                }

                if (accountInfo.Credit != _credit)
                {
                    _credit = accountInfo.Credit;
                    OnPropertyChanged(nameof(Credit));
                    OnPropertyChanged(nameof(TotalProfit));
                }

                if (accountInfo.Equity != _equity)
                {
                    _equity = accountInfo.Equity;
                    OnPropertyChanged(nameof(Equity));
                    OnPropertyChanged(nameof(TotalProfit));
                }

                if (accountInfo.Margin != _margin)
                {
                    _margin = accountInfo.Margin;
                    OnPropertyChanged(nameof(Margin));
                }

                if (accountInfo.FreeMargin != _freemargin)
                {
                    _freemargin = accountInfo.FreeMargin;
                    OnPropertyChanged(nameof(FreeMargin));
                }

                if (accountInfo.MarginLevel != _marginlevel)
                {
                    _marginlevel = accountInfo.MarginLevel;
                    OnPropertyChanged(nameof(MarginLevel));
                }
            }
        }
    }
}
