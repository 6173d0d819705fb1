using DradaRex.TradeRobots.Api;
using System;

namespace DradaRex.Terminal.TradeRobots
{
    /// <summary>
    /// Provides the account information
    /// </summary>
    internal class AccountInfo : MarshalByRefObject, IAccountInfo
    {
        #region MarshalByRefObject members

        /// <summary>
        /// Obtains a lifetime service object to control the lifetime policy for this instance.
        /// </summary>
        /// <returns></returns>
        public override object InitializeLifetimeService()
        {
            // Returning null gives this remoting object an infinite lease, so robots in another
            // app domain keep a live proxy for as long as the terminal runs.
            return null;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets balance of the current account
        /// </summary>
        public Double Balance
        {
            get
            {
                // With no account loaded every numeric getter returns zero and every text getter
                // returns an empty string, so robots never receive a null reference from here.
                if (TradeManager.Instance.Account == null)
                    return default(Double);

                // Each read goes through TradeManager.Instance at call time, so values follow
                // account switches without caching.
                return (Double)TradeManager.Instance.Account.Balance;
            }
        }

        /// <summary>
        /// Gets credit facility of the current account
        /// </summary>
        public Double Credit
        {
            get
            {
                if (TradeManager.Instance.Account == null)
                    return default(Double);

                return (Double)TradeManager.Instance.Account.Credit;
            }
        }

        /// <summary>
        /// Gets deposit currency of the current account
        /// </summary>
        public String Currency
        {
            get
            {
                if (TradeManager.Instance.Account == null)
                    return String.Empty;

                return TradeManager.Instance.Account.Currency;
            }
        }

        /// <summary>
        /// Gets equity of the current account
        /// </summary>
        public Double Equity
        {
            get
            {
                if (TradeManager.Instance.Account == null)
                    return default(Double);

                return (Double)TradeManager.Instance.Account.Equity;
            }
        }

        /// <summary>
        /// Gets free margin of the current account
        /// </summary>
        public Double FreeMargin
        {
            get
            {
                if (TradeManager.Instance.Account == null)
                    return default(Double);

                return (Double)TradeManager.Instance.Account.FreeMargin;
            }
        }

        /// <summary>
        /// Gets margin of the current account
        /// </summary>
        public Double Margin
        {
            get
            {
                if (TradeManager.Instance.Account == null)
                    return default(Double);

                return (Double)TradeManager.Instance.Account.Margin;
            }
        }

        /// <summary>
        /// Gets client name where the account has been registered
        /// </summary>
        public String Name
        {
            get
            {
                if (TradeManager.Instance.Account == null)
                    return String.Empty;

                // The account Description is what robots see as the client name.
                return TradeManager.Instance.Account.Description;
            }
        }

        /// <summary>
        /// Gets the current account number
        /// </summary>
        public Int32 Number
        {
            get
            {
                if (TradeManager.Instance.Account == null)
                    return default(Int32);

                // The account id is narrowed to Int32 by an unchecked cast; ids above
                // Int32.MaxValue would wrap to another value.
                return (Int32)TradeManager.Instance.Account.Id;
            }
        }

        #endregion
    }
}
