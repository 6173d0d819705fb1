/*
 * Holds one account's settings and money figures as a read-only snapshot. Every field is assigned
 * once in the full constructor and exposed only through getters, so an instance never changes
 * after it is built. The shorter constructor forwards to the full one, and MatMasterAccountInfo
 * extends the type through that same full constructor. No value is checked or converted on the way
 * in, so nulls, negative amounts and zero leverage are kept exactly as passed.
 */
namespace DradaRex.Core {
    public class AccountInfo {
        private long _id;
        private bool _isdemo;

        private bool _enabled;
        private bool _readOnly;
        private bool _enableTrailingStops;
        private bool _enableExpirationPendingOrders;
        /// <summary>
        /// Count of decimal places for money amounts; it is stored as a long and not range-checked,
        /// so 0 or a negative value is accepted.
        /// </summary>
        private long _moneyPrecision;


        private string _currency;

        private string _description;
        private string _paymentaddress;

        private decimal _leverage;

        private decimal _balance;
        private decimal _credit;
        private decimal _equity;
        private decimal _margin;
        private decimal _freemargin;
        private decimal _marginlevel;

        /// <summary>
        /// Set from the last constructor argument; MatMasterAccountInfo always passes 0 here, so
        /// its instances report 0 from SubAccountPercentOrLots.
        /// </summary>
        private decimal _subaccountPercentOrLots;

        /// <summary>
        /// Performs no assignment of its own, so any new field must be set in the full constructor
        /// below; otherwise instances built through this overload will leave that field at its
        /// default.
        /// </summary>
        public AccountInfo(long id, bool isdemo, bool enabled, bool readOnly, bool enableTrailingStops, bool enableExpirationPendingOrders, string currency, string description, string paymentaddress, decimal leverage,
            decimal balance, decimal credit, decimal equity, decimal margin, decimal freemargin, decimal marginlevel, decimal subaccountPercentOrLots)
            : this(id, isdemo, enabled, readOnly, enableTrailingStops, enableExpirationPendingOrders, 2, currency, description, paymentaddress, leverage,
                balance, credit, equity, margin, freemargin, marginlevel, subaccountPercentOrLots) {
        }

        /// <summary>
        /// moneyPrecision: decimal places of money amounts (the overload above uses 2).
        /// </summary>
        public AccountInfo(long id, bool isdemo, bool enabled, bool readOnly, bool enableTrailingStops, bool enableExpirationPendingOrders, long moneyPrecision, string currency, string description, string paymentaddress, decimal leverage,
decimal balance,
decimal credit,
decimal equity,
decimal margin,
decimal freemargin,
decimal marginlevel,
decimal subaccountPercentOrLots)
            {
                // These are plain field copies with no validation or rounding: money values are
                // not rounded to moneyPrecision, so a balance of 10.005 stays 10.005 even with a
                // precision of 2.
                _id=id;
        _isdemo=isdemo;


        _enabled=enabled;
        _readOnly=readOnly;
        _enableTrailingStops=enableTrailingStops;
        _enableExpirationPendingOrders=enableExpirationPendingOrders;
        _moneyPrecision=moneyPrecision;


        _currency=currency;

        _description=description;
        _paymentaddress=paymentaddress;

        _leverage=leverage;

        _balance=balance;

        _credit=credit;

        _equity=equity;

        _margin=margin;

        _freemargin=freemargin;

        _marginlevel=marginlevel;

        _subaccountPercentOrLots=subaccountPercentOrLots;

}
                    

        /// <summary>
        /// No property of this type has a setter, so new account figures can only be shown by
        /// building a new instance.
        /// </summary>
        public long Id {
            get { return _id; }
        }
        public bool IsDemo {
            get { return _isdemo; }
        }

        public bool Enabled {
            get { return _enabled; }
        }

        public bool ReadOnly {
            get { return _readOnly; }
        }
        public bool EnableTrailingStops {
            get { return _enableTrailingStops; }
        }
        public bool EnableExpirationPendingOrders {
            get { return _enableExpirationPendingOrders; }
        }
        public long MoneyPrecision {
            get { return _moneyPrecision; }
        }

        public string Currency {
            get { return _currency; }
        }

        public string Description {
            get { return _description; }
        }
        public string PaymentAddress {
            get { return _paymentaddress; }
        }

        public decimal Leverage {
            get { return _leverage; }
        }

        public decimal Balance {
            get { return _balance; }
        }
        public decimal Credit {
            get { return _credit; }
        }
        public decimal Equity {
            get { return _equity; }
        }
        public decimal Margin {
            get { return _margin; }
        }
        public decimal FreeMargin {
            get { return _freemargin; }
        }
        public decimal MarginLevel {
            get { return _marginlevel; }
        }
        public decimal SubAccountPercentOrLots {
            get { return _subaccountPercentOrLots; }
        }
    }
}
