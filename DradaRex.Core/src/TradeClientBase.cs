using System;
using System.Linq;
using Xamarin.Essentials;

namespace DradaRex.Core
{
    /// <summary>
    /// Base for a server connection: subclasses implement the requests, while this class converts
    /// money and time values and raises events. Each Request method returns a long, which the
    /// response events carry back as their request id.
    /// </summary>
    public abstract class TradeClientBase
    {
        /// <summary>
        /// Divisor between server money and client money. It starts at one, so amounts pass through
        /// unscaled until a positive multiplier is set.
        /// </summary>
        decimal _currencyMultiplier = decimal.One;

        /// <summary>
        /// The logging in to the server name
        /// </summary>
        public abstract string ServerName { get; }
        /// <summary>
        /// The provided information by the server after login
        /// </summary>
        public abstract ServerInfo ServerInfo { get; }

        /// <summary>
        /// The total count of bytes being sent to the server
        /// </summary>
        public abstract long TotalBytesSent { get; }
        /// <summary>
        /// The total count of bytes recieved by the client from the server
        /// </summary>
        public abstract long TotalBytesRecieved { get; }

        protected TradeClientBase()
        {
        }

        /// <summary>
        /// Zero or negative values are ignored and the previous multiplier is kept, which also
        /// keeps the division in ServerMoneyToClient from ever dividing by zero.
        /// </summary>
        protected void SetCurrencyMultiplier(decimal currencyMultiplier)
        {
            if (currencyMultiplier > decimal.Zero)
            {
                _currencyMultiplier = currencyMultiplier;
            }
        }

        /// <summary>
        /// The timestamp is in milliseconds since 1970-01-01 UTC, and the result is marked Utc. For
        /// example, 86400000 gives 1970-01-02 00:00 UTC.
        /// </summary>
        protected DateTime DateTimeFromUnixTime(long timestamp)
        {
            return DateTime.SpecifyKind((new DateTime(1970, 01, 01).AddMilliseconds(timestamp)), DateTimeKind.Utc);
        }

        /// <summary>
        /// A null date maps to 0, which is the same value as the epoch itself.
        /// </summary>
        protected long UnixTimeFromDateTime(DateTime? datetime)
        {
            if (!datetime.HasValue)
            {
                return 0;
            }

            var value = datetime.Value;
            // A value of Unspecified kind is treated as local time here and shifted to UTC, so the
            // caller's kind changes the result.
            value = value.ToUniversalTime();
            // Fractional milliseconds are truncated by the cast. For example, 1970-01-02 00:00 UTC
            // gives 86400000.
            return (long)value.Subtract(new DateTime(1970, 01, 01)).TotalMilliseconds;
        }

        /// <summary>
        /// The server sends money as a fixed-point value with six decimals, scaled by the
        /// multiplier. For example, with a multiplier of 1, 1500000 becomes 1.5, and with a
        /// multiplier of 100 it becomes 0.015.
        /// </summary>
        protected decimal ServerMoneyToClient(long value)
        {
            return (decimal)value / 1000000 / _currencyMultiplier;
        }

        /// <summary>
        /// This is the inverse of ServerMoneyToClient. Digits past the sixth decimal are truncated
        /// toward zero, and an out-of-range product throws OverflowException rather than wrapping.
        /// </summary>
        protected long ClientMoneyToServer(decimal value)
        {
            return (long)(value * 1000000 * _currencyMultiplier);
        }

        /// <summary>
        /// Plain six-decimal fixed point with no currency multiplier, used for values that are not
        /// money. For example, 1234500 becomes 1.2345.
        /// </summary>
        protected decimal ProtocolLongToDecimal(long value)
        {
            return (decimal)value / 1000000;
        }

        /// <summary>
        /// Digits past the sixth decimal are truncated, so 0.0000019 becomes 1. Results outside the
        /// long range throw OverflowException.
        /// </summary>
        protected long DecimalToProtocolLong(decimal value)
        {
            return (long)(value * 1000000);
        }

        /// <summary>
        /// Create a demo user on server
        /// </summary>
        public abstract void CreateDemoUser(string server, string login, string password, string email, string group);
        /// <summary>
        /// Connect to server with login and password
        /// </summary>
        public abstract void Connect(string server, string login, string password);
        /// <summary>
        /// Disconnect from server
        /// </summary>
        public abstract void Disconnect();

        protected virtual void OnConnected(LoginEventArgs e)
        {
            // The handler is copied first so that an unsubscribe on another thread between the
            // null check and the call cannot cause a NullReferenceException.
            var ConnectedHandler = Connected;

            if (ConnectedHandler != null)
            {
                // The event is raised later on the main thread and never synchronously, so
                // handlers may touch UI. The caller also does not wait for the handlers to run.
                MainThread.BeginInvokeOnMainThread(() => ConnectedHandler(this, e));
            }
        }
        /// <summary>
        /// Occur when connection established
        /// with result of the login
        /// </summary>
        public event EventHandler<LoginEventArgs> Connected;

        /// <summary>
        /// This is raised on the main thread like Connected, so a handler may run after later
        /// network events have already been processed.
        /// </summary>
        protected virtual void OnDisconnected()
        {
            var DisconnectedHandler = Disconnected;

            if (DisconnectedHandler != null)
            {
                MainThread.BeginInvokeOnMainThread(() => DisconnectedHandler(this, EventArgs.Empty));
            }
        }
        /// <summary>
        /// Occur when client disconnected
        /// from server
        /// </summary>
        public event EventHandler<EventArgs> Disconnected;

        /// <summary>
        /// Unlike the other events, Tick runs synchronously on the calling thread with no switch to
        /// the main thread. Handlers that update UI must marshal the call themselves, and a slow
        /// handler blocks the caller.
        /// </summary>
        protected virtual void OnTick(TickEventArgs e)
        {
            var TickHandler = Tick;

            if (TickHandler != null)
            {
                TickHandler(this, e);
            }
        }
        /// <summary>
        /// Occur when recieved a quote by registered
        /// symbol.
        /// </summary>
        public event EventHandler<TickEventArgs> Tick;
        
        /// <summary>
        /// Request the core server information
        /// </summary>
        public abstract long RequestServerInfo();
        /// <summary>
        /// Request information about account
        /// </summary>
        public abstract long RequestAccountInfo();
        /// <summary>
        /// Request instrument information by symbols
        /// that the client listing in instrument listing
        /// </summary>
        public abstract long RequestInstrumentsInfo();
        /// <summary>
        /// Request information about opened and closed
        /// positions for today.
        /// </summary>
        public abstract long RequestPositionsInfo();
        /// <summary>
        /// Request the candles for querying period
        /// </summary>
        public abstract long RequestQuotationHistory(string symbol, HistoryPeriod period, long count);
        /// <summary>
        /// Request to open BUY or SELL position that maybe filled
        /// partly, use <see cref="RequestUpdatePositionOrder"/> to
        /// update StopLoss and TakeProfit limits.
        /// </summary>
        public abstract long RequestOpenOrder(TradeCommand command, string symbol, decimal volume, decimal price, decimal stopLoss, decimal takeProfit, decimal trailingStop, string comment);
        /// <summary>
        /// Request to close the existing position by id
        /// reduced by volume and close price.
        /// </summary>
        public abstract long RequestCloseOrder(long orderId, decimal volume, decimal price);
        /// <summary>
        /// Request to close a sub position on a master sub account.
        /// </summary>
        public abstract long RequestCloseSubOrder(long subAccountId, long orderId, decimal volume, decimal price);
        /// <summary>
        /// Request to update an exiting position by id
        /// with StopLoss and TakeProfit limits.
        /// </summary>
        public abstract long RequestUpdatePositionOrder(long positionId, decimal stopLoss, decimal takeProfit, decimal trailingStop);
        /// <summary>
        /// Request to open a pending position that maybe filled partly,
        /// use <see cref="RequestUpdatePositionOrder"/>
        /// to update StopLoss and TakeProfit limits.
        /// </summary>
        public abstract long RequestPendingOrder(TradeCommand command, string symbol, decimal volume, decimal price, decimal stopLoss, decimal takeProfit, decimal trailingStop, string comment, DateTime? expiration);
        /// <summary>
        /// Request to update a pending position with new StopLoss,
        /// TakeProfit limits and command, volume and price.
        /// </summary>
        public abstract long RequestUpdatePendingOrder(long orderId, TradeCommand command, string symbol, decimal volume, decimal price, decimal stopLoss, decimal takeProfit, decimal trailingStop, DateTime? expiration);
        /// <summary>
        /// Request to delete an pended order.
        /// </summary>
        public abstract long RequestRemovePendingOrder(long orderId);
        /// <summary>
        /// Request for a listing all ordinary pended orders
        /// that are currently on server.
        /// </summary>
        public abstract long RequestListPendingOrders();
        /// <summary>
        /// Request for a listing all files and their 
        /// length in bytes.
        /// </summary>
        public abstract long RequestListClobs();
        /// <summary>
        /// Request for loading a file from server.
        /// </summary>
        public abstract long RequestLoadClob(string key);
        /// <summary>
        /// Request for save file to server with key and data.
        /// </summary>
        public abstract long RequestSaveClob(string key, string data);
        /// <summary>
        /// Request for deleting the file from server with key.
        /// </summary>
        public abstract long RequestDeleteClob(string key);
        /// <summary>
        /// Request operation log  by count
        /// </summary>
        public abstract long RequestOperationsLog(long count);
        /// <summary>
        /// Request deposit and withdraw operation log.
        /// </summary>
        public abstract long RequestOperationsLogDeposits(DateTime from, DateTime to);
        /// <summary>
        /// Request operation log  by closed Trades
        /// </summary>
        public abstract long RequestOperationsLogClosedTrades(DateTime from, DateTime to);
        /// <summary>
        /// Request for change password
        /// </summary>
        public abstract long RequestChangePassword(string oldPassword, string newPassword);
        /// <summary>
        /// Request for confirmation of a client dealer request.
        /// </summary>
        public abstract long RequestClientDealerConfirmation(long dealerRequestId, bool confirm);
        /// <summary>
        /// Request a listing all available instruments
        /// that are opened for trade.
        /// </summary>
        public abstract long RequestBinaryInstrumentsInfo();
        /// <summary>
        /// Request a listing all available time expirations
        /// for an concrete instrument by symbol.
        /// </summary>
        public abstract long RequestBinaryExpirationsInfo(string symbol);
        /// <summary>
        /// Request a listing all opened binary positions
        /// for today by server.
        /// </summary>
        public abstract long RequestBinaryPositionsInfo();
        /// <summary>
        /// Request for open a binary position.
        /// </summary>
        public abstract long RequestBinaryOpenPosition(
            TradeCommand command,
            string symbol,
            decimal volume,
            long seconds,
            decimal priceMin,
            decimal priceMax
        );
        /// <summary>
        /// Request for close an opened binary position
        /// by positionId.
        /// </summary>
        public abstract long RequestBinaryClosePosition(long positionId);
        /// <summary>
        /// Requests for a listing all closed binary positions
        /// by provided period.
        /// </summary>
        public abstract long RequestBinaryClosedPosition(DateTime from, DateTime to);

        /// <summary>
        /// Requests for a listing all binary open pending orders.
        /// </summary>
        public abstract long RequestBinaryPendingOrders();

        /// <summary>
        /// Request for create a binary open pending order.
        /// </summary>
        public abstract long RequestBinaryOpenPendingOrder(
            TradeCommand command,
            string symbol,
            decimal volume,
            long seconds,
            decimal openPrice
        );
        /// <summary>
        /// Request for cancel and remove a binary pending order.
        /// </summary>
        public abstract long RequestBinaryRemovePendingOrder(long orderId);

        /// <summary>
        /// Request for listing all sub accounts of the master account.
        /// </summary>
        public abstract long RequestMatSubAccounts();

        /// <summary>
        /// Request for updating all sub accounts status.
        /// </summary>
        public abstract long RequestUpdateMatSubAccounts(
            MatSubAccountUpdateInfo[] subAccountsUpdates, 
            MatAllocationType allocationType, 
            bool preciseMode, 
            bool enforceFullAllocation, 
            bool enableSubAccountClosePositions
        );

        /// <summary>
        /// Request for fetch allocation and profit on each sub account trades for master position.
        /// </summary>
        public abstract long RequestMatSubPositions(long masterPositionId);

        /// <summary>
        /// Requests for fetching the master sub account activity log.
        /// </summary>
        public abstract long RequestMatActivityLog(DateTime from, DateTime to, long count);

        /// <summary>
        /// Request to fund operation between accounts.
        /// </summary>
        public abstract long RequestBalanceOperation(decimal amount, string addressTo);


        /// <summary>
        /// Occur when demo account created successfully
        /// with login/password
        /// </summary>
        public event EventHandler<LoginEventArgs> DemoUserCreated;
        /// <summary>
        /// This is queued to the main thread, so the demo login and password in e reach handlers
        /// asynchronously.
        /// </summary>
        protected virtual void OnDemoUserCreated(LoginEventArgs e)
        {
            var DemoUserCreatedHandler = DemoUserCreated;

            if (DemoUserCreatedHandler != null)
            {
                MainThread.BeginInvokeOnMainThread(() => DemoUserCreatedHandler(this, e));
            }
        }

        /// <summary>
        /// Every request result is queued through here to the main thread. Handlers tell responses
        /// apart by the request id from ResponseEventArgs.
        /// </summary>
        protected virtual void OnGotResponse(ResponseEventArgs e)
        {
            var GotResponseHandler = GotResponse;
            
            if (GotResponseHandler != null)
            {
                MainThread.BeginInvokeOnMainThread(() => GotResponseHandler(this, e));
            }
        }

        /// <summary>
        /// Occur when got a response from server
        /// </summary>
        public event EventHandler<ResponseEventArgs> GotResponse;
    }
}
