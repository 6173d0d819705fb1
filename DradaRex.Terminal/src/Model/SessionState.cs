/*
 * Exposes the trade session's connection state, account and traffic counters from the TradeManager
 * singleton as bindable properties. Each getter reads the singleton directly, so nothing is stored
 * here; the class only raises property-change notifications so that views read the values again. A
 * one-second dispatcher timer refreshes the traffic text, and the TradeManager's connection and
 * account events refresh the other properties. When the new account is a demo account, the
 * balance-deposit command is also run.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using DradaRex.Core;

namespace DradaRex.Terminal.Model
{
    /// <summary>
    /// Provides the state of the session.
    /// </summary>
    public class SessionState: ModelBase
    {
        #region Fields
        DispatcherTimer _oneSecondTimer;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <c>SessionState</c> class.
        /// </summary>
        public SessionState()
        {
            // A DispatcherTimer ticks on the dispatcher of the thread that creates this instance,
            // so the BytesTransmitted notification is raised on that thread.
            _oneSecondTimer = new DispatcherTimer();
            _oneSecondTimer.Interval = new TimeSpan(0, 0, 1);
            _oneSecondTimer.Tick += this.OneSecondTimer_Tick;

            _oneSecondTimer.Start();

            TradeManager.Instance.ConnectionStateChanged += this.TradeManager_ConnectionStateChanged;
            TradeManager.Instance.AccountChanged += this.TradeManager_AccountChanged;
        }
        #endregion

        #region Event Handlers
        private void OneSecondTimer_Tick(object sender, EventArgs e)
        {
            OnPropertyChanged("BytesTransmitted");
        }

        private void TradeManager_ConnectionStateChanged(object sender, ConnectionStateEventArgs e)
        {
            OnPropertyChanged("ConnectionState");
        }

        private void TradeManager_AccountChanged(object sender, EventArgs e)
        {
            OnPropertyChanged("Account");
            OnPropertyChanged("CanUpgradeToLive");
            OnPropertyChanged("CanDepositWithdraw");

            // This check runs after the notifications, and CanUpgradeToLive reads the new account;
            // it is true only for a non-null demo account.
            if( this.CanUpgradeToLive )
                TradeCommands.ShowBalanceDeposit.Execute(null, null);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the state of the connection with the trade server.
        /// </summary>
        public ConnectionState ConnectionState
        {
            get { return TradeManager.Instance.ConnectionState; }
        }

        public string BytesTransmitted
        {
            get
            {
                // Index 0 is the upload count and index 1 the download count, in bytes; the
                // returned text puts download first.
                long[] value = TradeManager.Instance.BytesTransmitted;
                string upload = string.Empty;
                string download = string.Empty;

                // Below 1024 the number has no unit. Below 1 MB the code uses integer division, so
                // 1536 gives "1kb". Larger counts are shown in megabytes with two decimals, so
                // 3145728 gives "3.00mb".
                if (value[0] < 1024)
                    upload = value[0].ToString();
                else if ((value[0] / 1024) < 1024)
                    upload = ((value[0] / 1024)).ToString() + "kb";
                else
                {
                    double mb = value[0] / 1024.0 / 1024.0;
                    upload = mb.ToString("F2") + "mb";
                }


                if (value[1] < 1024)
                    download = value[1].ToString();
                else if ((value[1] / 1024) < 1024)
                    download = ((value[1] / 1024)).ToString() + "kb";
                else
                    download = (value[1] / 1024.0 / 1024.0).ToString("F2") + "mb";

                return download + " / " + upload;
            }
        }

        /// <summary>
        /// Gets the account.
        /// </summary>
        public Account Account
        {
            get { return TradeManager.Instance.Account; }
        }

        /// <summary>
        /// Gets a value indicating whether the terminal can upgrade to the live-account.
        /// </summary>
        public bool CanUpgradeToLive
        {
            get 
            { 
                if (this.Account == null)
                    return false;

                return Account.IsDemo;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the terminal can deposit/withdraw account balance.
        /// </summary>
        public bool CanDepositWithdraw
        {
            get
            {
                // With no account, both this and CanUpgradeToLive are false; otherwise exactly one
                // of them is true.
                if (this.Account == null)
                    return false;

                return !Account.IsDemo;
            }
        }
        #endregion
    }
}
