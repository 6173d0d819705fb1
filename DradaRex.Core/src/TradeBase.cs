/*
 * Gives ITrade implementations shared plumbing: it captures the Dispatcher of the thread that
 * constructs it, converts between the server's scaled integer values and decimals or DateTime, and
 * raises every public event by posting it to that dispatcher. Subclasses supply the transport
 * through the abstract members and call the protected On methods when data arrives, so handlers
 * run later on the constructing thread rather than on the caller's thread. The instance therefore
 * has to be created on the thread whose dispatcher runs message processing; posted events sit
 * queued until that dispatcher processes them.
 */
using System;
using System.Windows.Threading;

namespace DradaRex.Core {
    public abstract class TradeBase : ITrade {
        /// <summary>
        /// Starts at 1, so money conversions are a plain 1,000,000 scale until
        /// SetCurrencyMultiplier receives a positive value.
        /// </summary>
        private decimal _currencyMultiplier = 1;

        protected TradeBase() {
            // CurrentDispatcher returns, or creates, the dispatcher of the current thread, so
            // every event raised later is marshalled back to this thread.
            Dispatcher = Dispatcher.CurrentDispatcher;
        }

        protected Dispatcher Dispatcher { get; set; }

        /// <summary>
        /// Zero and negative values are ignored and the previous multiplier kept, which also keeps
        /// ServerMoneyToClient from dividing by zero. Example: calling with 0 after 1 leaves 1.
        /// </summary>
        protected void SetCurrencyMultiplier(decimal currencyMultiplier) {
            if (currencyMultiplier > 0) {
                _currencyMultiplier = currencyMultiplier;
            }
        }

        /// <summary>
        /// Treats timestamp as milliseconds since 1970-01-01 and marks the result Utc without
        /// shifting it, so 1000 gives 00:00:01 UTC on that day. Values outside DateTime's range
        /// make AddMilliseconds throw ArgumentOutOfRangeException.
        /// </summary>
        protected DateTime DateTimeFromUnixTime(long timestamp) {
            DateTime time = new DateTime(1970, 1, 1).AddMilliseconds(timestamp);
            return DateTime.SpecifyKind(time, DateTimeKind.Utc);
        }

        /// <summary>
        /// Returns 0 for null. ToUniversalTime treats Unspecified times as local and converts them,
        /// while Utc times pass unchanged; the double TotalMilliseconds is truncated by the cast,
        /// so sub-millisecond parts are lost on a round trip through DateTimeFromUnixTime.
        /// </summary>
        protected long UnixTimeFromDateTime(DateTime? datetime) {
            if (!datetime.HasValue) return 0;
            DateTime time = (DateTime)datetime;
            return (long) time.ToUniversalTime().Subtract(new DateTime(1970, 1, 1)).TotalMilliseconds;
        }

        /// <summary>
        /// Divides by 1,000,000 and then by the multiplier: 2,500,000 gives 2.5 with multiplier 1
        /// and 1.25 with multiplier 2.
        /// </summary>
        protected decimal ServerMoneyToClient(long value) {
            return (decimal)value / 1000000 / _currencyMultiplier;
        }

        /// <summary>
        /// Inverse of ServerMoneyToClient; the cast truncates toward zero, so 1.2345678 with
        /// multiplier 1 gives 1234567, and a result beyond long range throws OverflowException.
        /// </summary>
        protected long ClientMoneyToServer(decimal value) {
            return (long)(value * 1000000 * _currencyMultiplier);
        }

        /// <summary>
        /// Same 1,000,000 scale as the money helpers but ignores the currency multiplier: 1234500
        /// gives 1.2345.
        /// </summary>
        protected decimal ProtocolLongToDecimal(long value) {
            return (decimal)value / 1000000;
        }

        /// <summary>
        /// Truncates past six decimals, so 1.2345675 gives 1234567; out-of-range results throw
        /// OverflowException.
        /// </summary>
        protected long DecimalToProtocolLong(decimal value) {
            return (long)(value * 1000000);
        }

        /// <summary>
        /// Transport-specific members each subclass must supply; Request methods return long, the
        /// same type as RequestId on GotResponse arguments.
        /// </summary>
        public abstract string ServerName { get; }
        public abstract ServerInfo ServerInfo { get; }
        public abstract long TotalBytesSent { get; }
        public abstract long TotalBytesRecieved { get; }

        public abstract void CreateDemoUser(String server, String login, String password, String email, String group);
        public abstract void Connect(String server, String login, String password);
        public abstract void Disconnect();

        public abstract long RequestServerInfo();
        public abstract long RequestAccountInfo();
        public abstract long RequestInstrumentsInfo();
        public abstract long RequestPositionsInfo();

        public abstract long RequestQuotationHistory(String symbol, HistoryPeriod period, long count);

        public abstract long RequestOpenOrder(TradeCommand command, String symbol, decimal volume, decimal price, decimal stopLoss, decimal takeProfit, decimal trailingStop, String comment);
        public abstract long RequestCloseOrder(long orderId, decimal volume, decimal price);

        public abstract long RequestCloseSubOrder(long subAccountId, long orderId, decimal volume, decimal price);

        public abstract long RequestUpdatePositionOrder(long positionId, decimal stopLoss, decimal takeProfit, decimal trailingStop);

        public abstract long RequestPendingOrder(TradeCommand command, String symbol, decimal volume, decimal price, decimal stopLoss, decimal takeProfit, decimal trailingStop, String comment, DateTime? expiration);
        public abstract long RequestUpdatePendingOrder(long orderId, TradeCommand command, String symbol, decimal volume, decimal price, decimal stopLoss, decimal takeProfit, decimal trailingStop, DateTime? expiration);
        public abstract long RequestRemovePendingOrder(long orderId);
        public abstract long RequestListPendingOrders();

        public abstract long RequestListClobs();
        public abstract long RequestLoadClob(String key);
        public abstract long RequestSaveClob(String key, String data);
        public abstract long RequestDeleteClob(String key);

        public abstract long RequestOperationsLog(long count);

        public abstract long RequestChangePassword(String oldPassword, String newPassword);

        public abstract long RequestClientDealerConfirmation(long dealerRequestId, bool confirm);

        public abstract long RequestBinaryInstrumentsInfo();
        public abstract long RequestBinaryExpirationsInfo(string symbol);
        public abstract long RequestBinaryPositionsInfo();
        public abstract long RequestBinaryOpenPosition(TradeCommand command, string symbol, decimal volume, long seconds, decimal priceMin, decimal priceMax);
        public abstract long RequestBinaryClosePosition(long positionId);
        public abstract long RequestBinaryClosedPosition(DateTime from, DateTime to);

        public abstract long RequestMatSubAccounts();
        public abstract long RequestUpdateMatSubAccounts(MatSubAccountUpdateInfo[] subAccountsUpdates, MatAllocationType allocationType, bool preciseMode,
            bool enforceFullAllocation, bool enableSubAccountClosePositions);
        public abstract long RequestMatSubPositions(long masterPositionId);
        public abstract long RequestMatActivityLog(DateTime from, DateTime to, long count);

        public abstract long RequestBalanceOperation(decimal amount, string addressTo);

        /// <summary>
        /// Subscribers receive these on the dispatcher captured in the constructor, never
        /// synchronously inside the On method that raised them.
        /// </summary>
        public event EventHandler<LoginEventArgs> Connected;
        public event EventHandler<EventArgs> Disconnected;
        public event EventHandler<TickEventArgs> Tick;
        public event EventHandler<ResponseEventArgs> GotResponse;
        public event EventHandler<ResultEventArgs> DemoUserCreated;

        /// <summary>
        /// BeginInvoke queues the whole multicast delegate at Normal priority and returns at once;
        /// handlers subscribed after the null check but before dispatch are included, and an
        /// override that skips the base call stops the event from firing.
        /// </summary>
        protected virtual void OnConnected(LoginEventArgs e) {
            if (Connected != null) {
                Dispatcher.BeginInvoke(DispatcherPriority.Normal, Connected, this, e);
            }
        }

        /// <summary>
        /// Posts Disconnected with EventArgs.Empty, since this event carries no data.
        /// </summary>
        protected virtual void OnDisconnected() {
            if (Disconnected != null) {
                Dispatcher.BeginInvoke(DispatcherPriority.Normal, Disconnected, this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Ticks are queued one by one, so a burst of ticks runs as separate dispatcher operations
        /// in arrival order.
        /// </summary>
        protected virtual void OnTick(TickEventArgs e) {
            if (Tick != null) {
                Dispatcher.BeginInvoke(DispatcherPriority.Normal, Tick, this, e);
            }
        }

        /// <summary>
        /// Every response subclass travels through this single event; listeners tell them apart by
        /// runtime type and RequestId.
        /// </summary>
        protected virtual void OnGotResponse(ResponseEventArgs e) {
            if (GotResponse != null) {
                Dispatcher.BeginInvoke(DispatcherPriority.Normal, GotResponse, this, e);
            }
        }

        /// <summary>
        /// Raised the same way as the other events, after demo account creation reports its
        /// ResultEventArgs.
        /// </summary>
        protected virtual void OnDemoUserCreated(ResultEventArgs e) {
            if (DemoUserCreated != null) {
                Dispatcher.BeginInvoke(DispatcherPriority.Normal, DemoUserCreated, this, e);
            }
        }
    }
}
