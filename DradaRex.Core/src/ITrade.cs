using System;

namespace DradaRex.Core
{
    /// <summary>
    /// Main interface
    /// </summary>
    public interface ITrade
    {
        /// <summary>
        /// Fires when demo user has been created
        /// </summary>
        event EventHandler<ResultEventArgs> DemoUserCreated;

        /// <summary>
        /// Connected to trade server
        /// </summary>
        event EventHandler<LoginEventArgs> Connected;

        /// <summary>
        /// Gets trade server name
        /// </summary>
        string ServerName { get; }

        /// <summary>
        /// Gets trade server info or null if not connected
        /// </summary>
        ServerInfo ServerInfo { get; }

        /// <summary>
        /// Gets total bytes sent
        /// </summary>
        long TotalBytesSent { get; }

        /// <summary>
        /// Gets total bytes received
        /// </summary>
        long TotalBytesRecieved { get; }

        /// <summary>
        /// Connection has been lost
        /// </summary>
        event EventHandler<EventArgs> Disconnected;

        /// <summary>
        /// New rate has been arrived
        /// </summary>
        event EventHandler<TickEventArgs> Tick;

        /// <summary>
        /// Requesting new demo user creation
        /// </summary>
        /// <param name="server">Server</param>
        /// <param name="login">Desired <see cref="Login"/></param>
        /// <param name="password">Desired <see cref="Password"/></param>
        /// <param name="email">E-mail</param>
        /// <param name="group">Desired <see cref="Group"/></param>
        void CreateDemoUser(string server, string login, string password, string email, string group);

        /// <summary>
        /// Requesting connection to server using specified login and password
        /// </summary>
        /// <param name="login">User login</param>
        /// <param name="password">User password</param>
        void Connect(string server, string login, string password);

        /// <summary>
        /// Requesting disconnecting from server
        /// </summary>
        void Disconnect();

        /// <summary>
        /// New response has been received
        /// </summary>
        event EventHandler<ResponseEventArgs> GotResponse;

        /// <summary>
        /// Requesting server info
        /// </summary>
        long RequestServerInfo();

        /// <summary>
        /// Requesting account information
        /// </summary>
        long RequestAccountInfo();

        /// <summary>
        /// Requesting instruments
        /// </summary>
        long RequestInstrumentsInfo();

        /// <summary>
        /// Requesting positions
        /// </summary>
        long RequestPositionsInfo();

        /// <summary>
        /// Requesting quotation history
        /// </summary>
        /// <param name="symbol">Instrument symbol</param>
        /// <param name="period">Requested period</param>
        /// <param name="count">Desired number of candles</param>
        long RequestQuotationHistory(string symbol, HistoryPeriod period, long count);

        /// <summary>
        /// Requesting order opening
        /// </summary>
        /// <param name="command">Trade command</param>
        /// <param name="symbol">Instrument symbol</param>
        /// <param name="volume">Order volume</param>
        /// <param name="price">Order price</param>
        /// <param name="stopLoss">StopLoss value. Use 0 for disable stop loss</param>
        /// <param name="takeProfit">TakeProfit value. Use 0 for disable take profit</param>
        /// <param name="trailingStop">Trailing stop value. Use 0 for disable trailing stop</param>
        /// <param name="comment">Comment</param>
        long RequestOpenOrder(TradeCommand command, string symbol, decimal volume, decimal price,
            decimal stopLoss, decimal takeProfit, decimal trailingStop, string comment);

        /// <summary>
        /// Requesting order closing
        /// </summary>
        /// <param name="orderId">Parent order id</param>
        /// <param name="volume">Volume to close</param>
        /// <param name="price">Current quotation</param>
        long RequestCloseOrder(long orderId, decimal volume, decimal price);

        /// <summary>
        /// Requesting sub-account order closing
        /// </summary>
        /// <param name="subAccountId">Sub-account id</param>
        /// <param name="orderId">Parent order id</param>
        /// <param name="volume">Volume to close</param>
        /// <param name="price">Current quotation</param>
        long RequestCloseSubOrder(long subAccountId, long orderId, decimal volume, decimal price);

        /// <summary>
        /// Request update position's parameters: tp, sl, ts 
        /// </summary>
        long RequestUpdatePositionOrder(long positionId, decimal stopLoss, decimal takeProfit, decimal trailingStop);

        /// <summary>
        /// Requesting pending order opening
        /// </summary>
        /// <param name="command">Trade command</param>
        /// <param name="symbol">Instrument symbol</param>
        /// <param name="volume">Order volume</param>
        /// <param name="price">Order price</param>
        /// <param name="stopLoss">StopLoss value. Use 0 for disable stop loss</param>
        /// <param name="takeProfit">TakeProfit value. Use 0 for disable take profit</param>
        /// <param name="trailingStop">Trailing stop value. Use 0 for disable trailing stop</param>
        /// <param name="comment">Comment</param>
        /// <param name="expiration">
        /// Expiration time. 
        /// Set this parameter to null to avoid expiration.
        /// </param>
        long RequestPendingOrder(TradeCommand command, string symbol, decimal volume, decimal price,
            decimal stopLoss, decimal takeProfit, decimal trailingStop, string comment, DateTime? expiration);

        /// <summary>
        /// Requesting pending order modification
        /// </summary>
        /// <param name="orderId">Order id</param>
        /// <param name="command">Trade command</param>
        /// <param name="symbol">Instrument symbol</param>
        /// <param name="volume">Order volume</param>
        /// <param name="price">Order price</param>
        /// <param name="stopLoss">StopLoss value. Use 0 for disable stop loss</param>
        /// <param name="takeProfit">TakeProfit value. Use 0 for disable take profit</param>
        /// <param name="trailingStop">Trailing stop value. Use 0 for disable trailing stop</param>
        /// <param name="expiration">
        /// Expiration time. 
        /// Set this parameter to null to avoid expiration.
        /// </param>
        long RequestUpdatePendingOrder(long orderId, TradeCommand command, string symbol, decimal volume, decimal price,
            decimal stopLoss, decimal takeProfit, decimal trailingStop, DateTime? expiration);

        /// <summary>
        /// Requesting pending order removing
        /// </summary>
        /// <param name="orderId">Order id</param>
        long RequestRemovePendingOrder(long orderId);

        /// <summary>
        /// Requesting pending orders list
        /// </summary>
        long RequestListPendingOrders();

        /// <summary>
        /// Requesting open history log
        /// </summary>
        /// <param name="count">Desired number of items</param>
        long RequestOperationsLog(long count);

        /// <summary>
        /// Request scripts list
        /// </summary>
        long RequestListClobs();

        /// <summary>
        /// Request script load
        /// </summary>
        /// <param name="key">Script key</param>
        long RequestLoadClob(string key);

        /// <summary>
        /// Request script save
        /// </summary>
        /// <param name="key">Script key</param>
        /// <param name="data">Script data</param>
        long RequestSaveClob(string key, string data);

        /// <summary>
        /// Request script delete
        /// </summary>
        /// <param name="key">Script key</param>
        long RequestDeleteClob(string key);

        /// <summary>
        /// Request password change
        /// </summary>
        /// <param name="oldPassword">Old password</param>
        /// <param name="newPassword">New password</param>
        long RequestChangePassword(string oldPassword, string newPassword);

        /// <summary>
        /// Request client dealer confirmation
        /// </summary>
        /// <param name="dealerRequestId">Dealer request ID</param>
        /// <param name="confirm">Confirm or reject</param>
        long RequestClientDealerConfirmation(long dealerRequestId, bool confirm);

        /// <summary>
        /// Request binary instruments info
        /// </summary>
        long RequestBinaryInstrumentsInfo();

        /// <summary>
        /// Request binary expirations info
        /// </summary>
        /// <param name="symbol">Binary instrument symbol</param>
        long RequestBinaryExpirationsInfo(string symbol);

        /// <summary>
        /// Request binary open positions
        /// </summary>
        long RequestBinaryPositionsInfo();

        /// <summary>
        /// Request binary open position
        /// </summary>
        /// <param name="command">Trade command</param>
        /// <param name="symbol">Instrument symbol</param>
        /// <param name="volume">Trade volume</param>
        /// <param name="seconds">Duration seconds</param>
        /// <param name="priceMin">Minimal price for starting option</param>
        /// <param name="priceMax">Maximum price for starting option</param>
        long RequestBinaryOpenPosition(TradeCommand command, string symbol, decimal volume, long seconds, decimal priceMin, decimal priceMax);

        /// <summary>
        /// Request close binary position
        /// </summary>
        /// <param name="positionId">Position ID close</param>
        long RequestBinaryClosePosition(long positionId);

        /// <summary>
        /// Request closed binary position
        /// </summary>
        /// <param name="from">From date</param>
        /// <param name="to">To date</param>
        long RequestBinaryClosedPosition(DateTime from, DateTime to);

        /// <summary>
        /// Request MAT sub-accounts
        /// </summary>
        long RequestMatSubAccounts();

        /// <summary>
        /// Request MAT update sub-accounts settings
        /// </summary>
        /// <param name="subAccountsUpdates">Sub-accounts settings updates</param>
        /// <param name="allocationType">Allocation survey type</param>
        /// <param name="preciseMode">Precise mode flag</param>
        /// <param name="enforceFullAllocation">Enforce full allocation flag</param>
        /// <param name="prohibitSubAccountClosePositions">
        /// Prohibit sub-account close positions flag 
        /// </param>
        long RequestUpdateMatSubAccounts(MatSubAccountUpdateInfo[] subAccountsUpdates, MatAllocationType allocationType,
            bool preciseMode, bool enforceFullAllocation, bool prohibitSubAccountClosePositions);

        /// <summary>
        /// Request MAT sub-account positions
        /// </summary>
        /// <param name="masterPositionId">Master position id</param>
        long RequestMatSubPositions(long masterPositionId);

        /// <summary>
        /// Request MAT sub-account activity log
        /// </summary>
        /// <param name="from">From date</param>
        /// <param name="to">To date</param>
        /// <param name="count">Maximum records count</param>
        long RequestMatActivityLog(DateTime from, DateTime to, long count);

        /// <summary>
        /// Request balance operation
        /// </summary>
        /// <param name="amount">Amount</param>
        /// <param name="addressTo">To address</param>
        long RequestBalanceOperation(decimal amount, string addressTo);
    }
}
