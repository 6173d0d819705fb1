using DradaRex.Core;

namespace DradaRex.Terminal.Model
{
    /// <summary>
    /// Provides an account for the terminal session, which can be enabled in sub-account for trading robots.
    /// </summary>
    public class SubAccount : Account
    {
        #region Fields
        bool _enabled;
        decimal _percentOrLots;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <c>SubAccount</c> class.
        /// </summary>
        public SubAccount() 
        {
        }

        /// <summary>
        /// Initializes a new instance of the <c>SubAccount</c> class.
        /// </summary>
        /// <param name="accountInfo">
        /// The instance of <c>AccountInfo</c> class to provide sub-account properties.
        /// </param>
        public SubAccount(AccountInfo accountInfo) 
            : base(accountInfo)
        {
            _enabled = accountInfo.Enabled;
            _percentOrLots = accountInfo.SubAccountPercentOrLots;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Performs shallow copy.
        /// </summary>
        /// <returns>
        /// Returns an instance of <c>SubAccount</c> class, which contains the copy of current instance.
        /// </returns>
        public SubAccount Copy()
        {
            // Shallow copy: reference-type fields, including event subscriptions held in fields,
            // are shared with the original.
            return (SubAccount)this.MemberwiseClone();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets a value indicating that the sub-account is enabled.
        /// </summary>
        public bool Enabled
        {
            get { return _enabled; }
            set
            {
                _enabled = value;
                OnPropertyChanged("Enabled");
            }
        }

        /// <summary>
        /// Gets a value indicating that the sub-account enabled property is changed.
        /// </summary>
        public bool IsEnabledChanged
        {
            // Compares the local value with the base class Enabled, as the base class defines it.
            get { return this.Enabled != base.Enabled; }
        }

        /// <summary>
        /// Gets or sets a value a percent or a volume in lots for the sub-account operations.
        /// </summary>
        public decimal PercentOrLots
        {
            get { return _percentOrLots; }
            set
            {
                _percentOrLots = value;
                OnPropertyChanged("PercentOrLots");
            }
        }
        #endregion

        #region Overriden Methods
        /// <summary>
        /// Updates the properties of the object.
        /// </summary>
        /// <param name="accountInfo">
        /// The new value of <c>AccountInfo</c> class.
        /// </param>
        public override void Update(AccountInfo accountInfo)
        {
            base.Update(accountInfo);

            if (_enabled != accountInfo.Enabled)
            {
                _enabled = accountInfo.Enabled;
                OnPropertyChanged("Enabled");
            }

            if (_percentOrLots != accountInfo.SubAccountPercentOrLots)
            {
                _percentOrLots = accountInfo.SubAccountPercentOrLots;
                OnPropertyChanged("PercentOrLots");
            }
        }
        #endregion
    }
}
