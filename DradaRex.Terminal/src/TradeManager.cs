/*
 * Keeps one session with the trade server through a TcpTrade and mirrors its account, instruments,
 * open trades, sub-accounts and history in observable collections for the views. Each request
 * returns an id, and its callback is registered with a RequestController. Trader_GotResponse hands
 * every reply to that controller, which calls the matching callback or reports a timeout. A login
 * loads both instrument lists and starts a refresh round every two seconds; a flag and a session
 * counter keep rounds from overlapping and keep late replies of an ended session from touching the
 * new one. A drop that was not asked for moves to Reconnecting and retries each second, while
 * Disconnect clears the session's data.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows.Threading;
using DradaRex.Core;
using DradaRex.Net.Tcp;
using DradaRex.Terminal.Controllers;
using DradaRex.Terminal.Model;
using WPFLocalizeExtension.Engine;

namespace DradaRex.Terminal
{
    /// <summary>
    /// The terminal's one link to the trade server. It owns a TcpTrade, keeps the account, the
    /// symbols, the trade items, the sub-accounts and the history current, and forwards the
    /// windows' requests, calling each back with the reply. Everything runs on the UI thread:
    /// TcpTrade raises its events through the dispatcher it is given.
    /// </summary>
    public class TradeManager
    {
        #region Fields
        /// <summary>
        /// Set only by the Instance getter, on first use.
        /// </summary>
        static TradeManager _instance;

        /// <summary>
        /// Every connection call and every request goes through this client, whose events the
        /// constructor subscribes.
        /// </summary>
        TcpTrade _trader;
        /// <summary>
        /// Matches replies to waiting callbacks by request id. SetDisconnected restarts it to drop
        /// the waits of an ended session.
        /// </summary>
        RequestController _requestController;
        TicksCache _ticksCache;
        /// <summary>
        /// Runs RequestAccountAndTrades while connected. It is stopped by a drop, by Disconnect,
        /// and by SetDisconnected.
        /// </summary>
        DispatcherTimer _refreshTimer;
        /// <summary>
        /// The dispatcher of the thread that made the singleton; CalledOffThread moves robot calls
        /// onto it.
        /// </summary>
        readonly Dispatcher _dispatcher = Dispatcher.CurrentDispatcher;
        /// <summary>
        /// Fires once per start: its handler stops it before trying again, and Trader_Connected
        /// starts it again after a failed reconnect.
        /// </summary>
        DispatcherTimer _reconnectTimer;
        ConnectionState _connectionState;
        /// <summary>
        /// True while a refresh round is waiting for its history reply; a login resets it.
        /// </summary>
        bool _refreshing;
        /// <summary>
        /// Raised by one on each successful login. Callbacks capture it to tell whether they still
        /// belong to the current session.
        /// </summary>
        int _session;
        /// <summary>
        /// Kept from Connect so that a reconnect can log in again with the same values.
        /// </summary>
        string _server, _login, _password;
        /// <summary>
        /// One flag per instrument list. SymbolsLoaded fires when whichever list comes second has
        /// arrived; only a login clears these flags.
        /// </summary>
        bool _instrumentsLoaded;
        bool _binaryInstrumentsLoaded;

        Account _account;
        ObservableCollection<Symbol> _symbols;
        ObservableCollection<BinarySymbol> _binarySymbols;
        ObservableCollection<TradeItem> _tradeItems;
        ObservableCollection<SubAccount> _subAccounts;
        ObservableCollection<HistoryOperation> _historyOperations;
        #endregion

        #region Constructor
        TradeManager()
        {
            _trader = new TcpTrade("DradaRex Terminal", Dispatcher.CurrentDispatcher);
            _trader.Connected += Trader_Connected;
            _trader.Disconnected += Trader_Disconnected;
            _trader.Tick += Trader_Tick;
            _trader.GotResponse += Trader_GotResponse;
            _trader.DemoUserCreated += Trader_DemoUserCreated;

            // The controller runs for the whole session, so a request made offline times out.
            _requestController = new RequestController();
            _requestController.Start();
            _ticksCache = new TicksCache();
            _refreshTimer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(2) };
            _refreshTimer.Tick += (s, e) => RequestAccountAndTrades();
            _reconnectTimer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(1) };
            // The timer is stopped first, so that only the outcome of this attempt, through
            // Trader_Connected, decides whether to try again.
            _reconnectTimer.Tick += (s, e) =>
            {
                _reconnectTimer.Stop();
                _trader.Connect(_server, _login, _password);
            };

            _connectionState = ConnectionState.Disconnected;
            _symbols = new ObservableCollection<Symbol>();
            _binarySymbols = new ObservableCollection<BinarySymbol>();
            _tradeItems = new ObservableCollection<TradeItem>();
            _subAccounts = new ObservableCollection<SubAccount>();
            _historyOperations = new ObservableCollection<HistoryOperation>();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Made on first use, on the UI thread. The ticks cache subscribes to Tick through this
        /// property, so it starts only once the instance is stored.
        /// </summary>
        public static TradeManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new TradeManager();
                    _instance._ticksCache.Start();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Starts as Disconnected. It becomes Connected on a successful login, Reconnecting after a
        /// drop, and Disconnected again through SetDisconnected or a failed first login.
        /// </summary>
        public ConnectionState ConnectionState { get { return _connectionState; } }

        /// <summary>
        /// Bytes sent and received in this session.
        /// </summary>
        public long[] BytesTransmitted { get { return new[] { _trader.TotalBytesSent, _trader.TotalBytesRecieved }; } }

        /// <summary>
        /// A MasterAccount for a money manager's account; null until the first account info.
        /// </summary>
        public Account Account { get { return _account; } }

        /// <summary>
        /// The same collection instances live for the whole lifetime; they are cleared and
        /// refilled, never replaced, so bindings to them stay valid.
        /// </summary>
        public ObservableCollection<Symbol> Symbols { get { return _symbols; } }
        public ObservableCollection<BinarySymbol> BinarySymbols { get { return _binarySymbols; } }
        public ObservableCollection<TradeItem> TradeItems { get { return _tradeItems; } }
        public ObservableCollection<SubAccount> SubAccounts { get { return _subAccounts; } }
        public ObservableCollection<HistoryOperation> HistoryOperations { get { return _historyOperations; } }

        /// <summary>
        /// Started by Instance, not by the constructor.
        /// </summary>
        internal TicksCache TicksCache { get { return _ticksCache; } }
        #endregion

        #region Events
        /// <summary>
        /// Raised after the matching symbols and trade items have taken the tick's prices, so
        /// handlers already see the new values.
        /// </summary>
        public event EventHandler<TickEventArgs> Tick;
        public event EventHandler<ConnectionStateEventArgs> ConnectionStateChanged;
        public event EventHandler<ResultEventArgs> DemoAccountCreated;
        public event EventHandler<EventArgs> AccountChanged;
        public event EventHandler<EventArgs> SymbolsLoaded;
        /// <summary>
        /// The Added and Removed events fire after the trade items collection has changed; Updated
        /// fires after an item took new info, on every refresh, even when nothing in it changed.
        /// </summary>
        public event EventHandler<TradeItemEventArgs> TradeItemAdded;
        public event EventHandler<TradeItemEventArgs> TradeItemUpdated;
        public event EventHandler<TradeItemEventArgs> TradeItemRemoved;
        /// <summary>
        /// Raised only by SetUICulture, after the new culture is set.
        /// </summary>
        public event EventHandler<EventArgs> UICultureChanged;
        #endregion

        #region Connection
        /// <summary>
        /// The server is "host[:port]". The result comes through ConnectionStateChanged.
        /// </summary>
        public void Connect(string server, string login, string password)
        {
            // A live or reconnecting session is ended first. This clears its trade items, account
            // and symbols, and raises Disconnected.
            if (_connectionState != ConnectionState.Disconnected)
                Disconnect();

            _server = server;
            _login = login;
            _password = password;
            // The state stays Disconnected while the attempt runs; Trader_Connected sets it from
            // the result.
            _trader.Connect(server, login, password);
        }

        /// <summary>
        /// The state is Disconnected before the client's own Disconnected event comes, so a
        /// requested disconnect starts no reconnect.
        /// </summary>
        public void Disconnect()
        {
            _trader.Disconnect();
            SetDisconnected();
        }

        /// <summary>
        /// The result comes through DemoAccountCreated; the caller then logs in.
        /// </summary>
        public void CreateDemoAccount(string server, string login, string password, string email, string group)
        {
            // Any session is ended first, as in Connect; creating the demo user does not log in.
            if (_connectionState != ConnectionState.Disconnected)
                Disconnect();

            _trader.CreateDemoUser(server, login, password, email, group);
        }

        void Trader_Connected(object sender, LoginEventArgs e)
        {
            // A failed login while Reconnecting keeps that state, raises no event and retries a
            // second later. A failed first login goes back to Disconnected and passes the error
            // on.
            if (e.Error != null)
            {
                // A failed attempt to reconnect is tried again a second later.
                if (_connectionState == ConnectionState.Reconnecting)
                {
                    _reconnectTimer.Start();
                    return;
                }

                _connectionState = ConnectionState.Disconnected;
                ConnectionStateChanged?.Invoke(this, new ConnectionStateEventArgs(e.Error));
                return;
            }

            // The state and the new session number are set before any request, so the callbacks of
            // this login capture the new number.
            _connectionState = ConnectionState.Connected;
            // A round of the dropped session may never get its history reply; clearing the flag
            // lets this session's first round start. The raised session number then keeps that old
            // round's callback from clearing the flag later.
            _refreshing = false;
            _session++;

            // Both flags are cleared so that SymbolsLoaded waits for both lists of this login. The
            // `as` casts give null for an error or a timeout, and the Update methods then do
            // nothing.
            _instrumentsLoaded = false;
            _binaryInstrumentsLoaded = false;
            WaitResponse(_trader.RequestInstrumentsInfo(), e2 => UpdateSymbols(e2 as InstrumentInfoEventArgs));
            WaitResponse(_trader.RequestBinaryInstrumentsInfo(), e2 => UpdateBinarySymbols(e2 as BinaryInstrumentInfoEventArgs));
            // The first round runs at once, and the timer repeats it every two seconds.
            RequestAccountAndTrades();
            _refreshTimer.Start();

            ConnectionStateChanged?.Invoke(this, new ConnectionStateEventArgs(ConnectionState.Connected));
        }

        /// <summary>
        /// A drop of a session that was not asked for is reconnected with the same login, once a
        /// second until it succeeds or Disconnect is called; the trade items stay meanwhile.
        /// </summary>
        void Trader_Disconnected(object sender, EventArgs e)
        {
            // Only a drop of a Connected session starts a reconnect. While Reconnecting, or after
            // Disconnect has already set Disconnected, the event is ignored.
            if (_connectionState != ConnectionState.Connected) return;

            _refreshTimer.Stop();
            // Trade items, account and symbols are kept while Reconnecting. Only the refresh
            // stops.
            _connectionState = ConnectionState.Reconnecting;
            ConnectionStateChanged?.Invoke(this, new ConnectionStateEventArgs(ConnectionState.Reconnecting));
            _reconnectTimer.Start();
        }

        void SetDisconnected()
        {
            // Both timers stop first, so no refresh round or reconnect fires after the session is
            // torn down.
            _refreshTimer.Stop();
            _reconnectTimer.Stop();
            // The waits of the ended session are dropped; the timer goes on for later requests.
            _requestController.Stop();
            _requestController.Start();

            // The loop walks a copy, because RemoveTradeItem changes the collection; each removal
            // raises TradeItemRemoved.
            foreach (var item in _tradeItems.ToList())
                RemoveTradeItem(item);
            _subAccounts.Clear();
            _historyOperations.Clear();

            // A second Disconnect, or one after a failed login, still clears the trade items,
            // sub-accounts and history. It keeps the account and symbols and raises no state
            // events.
            if (_connectionState == ConnectionState.Disconnected) return;

            // A logged-out terminal has no account and nothing to trade; the next login loads
            // them anew.
            _connectionState = ConnectionState.Disconnected;
            _account = null;
            _symbols.Clear();
            _binarySymbols.Clear();
            // Handlers see Account as null here.
            AccountChanged?.Invoke(this, EventArgs.Empty);
            ConnectionStateChanged?.Invoke(this, new ConnectionStateEventArgs(ConnectionState.Disconnected));
        }

        void Trader_DemoUserCreated(object sender, ResultEventArgs e)
        {
            DemoAccountCreated?.Invoke(this, e);
        }
        #endregion

        #region Ticks and responses
        /// <summary>
        /// One tick can match a forex symbol, a binary symbol and several trade items by exact
        /// name. Symbols take bid, ask and time; trade items take only bid and ask.
        /// </summary>
        void Trader_Tick(object sender, TickEventArgs e)
        {
            foreach (var symbol in _symbols.Where(s => s.Symbol == e.Symbol))
                symbol.UpdatePrices(e.Bid, e.Ask, e.Time);
            foreach (var symbol in _binarySymbols.Where(s => s.Symbol == e.Symbol))
                symbol.UpdatePrices(e.Bid, e.Ask, e.Time);
            foreach (var item in _tradeItems.Where(ti => ti.Symbol == e.Symbol))
                item.UpdatePrice(e.Bid, e.Ask);

            Tick?.Invoke(this, e);
        }

        void Trader_GotResponse(object sender, ResponseEventArgs e)
        {
            // Every reply, interim or final, goes to the controller, which calls the callback
            // waiting on its request id.
            _requestController.ProcessResponse(e);
        }

        /// <summary>
        /// A reply that is not the expected kind is handed on as it is; the handler checks.
        /// </summary>
        void WaitResponse(long requestId, DradaRex.Trade.ResponseHandler handler, long waitInterval = 30000)
        {
            // The wait is in milliseconds: 30 seconds by default, 10 seconds for the account and
            // 150 seconds for forex orders.
            _requestController.WaitResponse(requestId, waitInterval, handler);
        }

        /// <summary>
        /// Asks for the account, the sub-accounts of a master account, the open trades and the
        /// history; runs at login and every two seconds after.
        /// </summary>
        void RequestAccountAndTrades()
        {
            // A round starts only when the last one of this session is answered or timed out.
            if (_refreshing) return;
            // The flag is set before the requests, and the session is captured, so a reply
            // arriving after a new login can tell it is stale.
            _refreshing = true;
            int session = _session;

            // The account reply has the shortest wait, 10 seconds, so a silent connection is
            // noticed within one round.
            WaitResponse(_trader.RequestAccountInfo(), e =>
            {
                // A session that no longer answers is dropped, and so reconnected.
                if (e is ErrorEventArgs && session == _session) _trader.Disconnect();
                UpdateAccount(e as AccountInfoEventArgs);
            }, 10000);
            WaitResponse(_trader.RequestPositionsInfo(), e => UpdatePositions(e as PositionInfoEventArgs));
            WaitResponse(_trader.RequestListPendingOrders(), e => UpdatePendingOrders(e as PendingOrdersListEventArgs));
            WaitResponse(_trader.RequestBinaryPositionsInfo(), e => UpdateBinaryPositions(e as BinaryPositionInfoEventArgs));
            // The history reply ends the round, whether it is data or an error. Replies to the
            // other requests of the round may still be pending when the next round starts.
            WaitResponse(_trader.RequestOperationsLog(100), e =>
            {
                if (session == _session) _refreshing = false;
                UpdateHistory(e as OperationHistoryEventArgs);
            });

            // This uses the account known before this round's reply. After a fresh login the
            // account is null, so sub-accounts are first asked for in the round two seconds later.
            if (_account is MasterAccount)
                WaitResponse(_trader.RequestMatSubAccounts(), e => UpdateSubAccounts(e as AccountInfoEventArgs));
        }
        #endregion

        #region Updates
        void UpdateSymbols(InstrumentInfoEventArgs e)
        {
            // Merged by symbol name: new names are added and known ones updated in place; names
            // missing from the reply stay.
            if (e == null) return;

            foreach (var info in e.Instruments)
            {
                var symbol = _symbols.FirstOrDefault(s => s.Symbol == info.Symbol);
                if (symbol == null)
                    _symbols.Add(new Symbol(info));
                else
                    symbol.UpdateInstrumentInfo(info);
            }

            _instrumentsLoaded = true;
            // Whichever of the two lists arrives second raises SymbolsLoaded. A later forex list,
            // while the binary flag is still set, raises it again.
            if (_binaryInstrumentsLoaded) SymbolsLoaded?.Invoke(this, EventArgs.Empty);
        }

        void UpdateBinarySymbols(BinaryInstrumentInfoEventArgs e)
        {
            if (e == null) return;

            foreach (var info in e.Instruments)
            {
                var symbol = _binarySymbols.FirstOrDefault(s => s.Symbol == info.Symbol);
                if (symbol == null)
                    _binarySymbols.Add(new BinarySymbol(info));
                else
                    symbol.UpdateInstrumentInfo(info);
            }

            _binaryInstrumentsLoaded = true;
            if (_instrumentsLoaded) SymbolsLoaded?.Invoke(this, EventArgs.Empty);
        }

        void UpdateAccount(AccountInfoEventArgs e)
        {
            // Only the first account in the reply is used; an empty reply changes nothing.
            if (e == null || e.Accounts.Length == 0) return;

            var info = e.Accounts[0];
            bool isMaster = info is MatMasterAccountInfo;

            // A new object is made when none exists, when the id differs, or when the reply
            // switches between master and plain info. For example, a reply for the same id that
            // now carries master info builds a MasterAccount, and sub-account requests begin with
            // the next round.
            if (_account == null || _account.Id != info.Id || (_account is MasterAccount) != isMaster)
            {
                _account = isMaster ? new MasterAccount((MatMasterAccountInfo)info) : new Account(info);
                AccountChanged?.Invoke(this, EventArgs.Empty);
            }
            else
            {
                // A same account is updated in place, without AccountChanged.
                _account.Update(info);
            }
        }

        void UpdateSubAccounts(AccountInfoEventArgs e)
        {
            if (e == null) return;

            // The list is reconciled by id: new ids are added, known ones updated, and ids absent
            // from the reply removed afterwards. An empty reply therefore clears all sub-accounts.
            foreach (var info in e.Accounts)
            {
                var subAccount = _subAccounts.FirstOrDefault(sa => sa.Id == info.Id);
                if (subAccount == null)
                    _subAccounts.Add(new SubAccount(info));
                else
                    subAccount.Update(info);
            }
            foreach (var subAccount in _subAccounts.Where(sa => !e.Accounts.Any(a => a.Id == sa.Id)).ToList())
                _subAccounts.Remove(subAccount);
        }

        void UpdatePositions(PositionInfoEventArgs e)
        {
            if (e == null) return;

            foreach (var info in e.Positions)
            {
                var position = UpdatePosition(info);
                // For a master account, each position's split is asked for again on every round,
                // one extra request per position.
                if (_account is MasterAccount) UpdateSubPositions(position);
            }
            // The exact-type check limits removal to plain Position items, so pending orders and
            // binary positions stay; the loop walks a copy.
            foreach (var position in _tradeItems.Where(ti => ti.GetType() == typeof(Position) && !e.Positions.Any(p => p.Id == ti.Id)).ToList())
                RemoveTradeItem(position);
        }

        /// <summary>
        /// A money manager's position is split over the sub-accounts; the trade view lists the
        /// parts under it, and each can be closed on its own.
        /// </summary>
        void UpdateSubPositions(Position position)
        {
            WaitResponse(_trader.RequestMatSubPositions(position.Id), e =>
            {
                // An error or a timeout leaves the sub-positions as they were.
                if (!(e is PositionInfoEventArgs)) return;

                var infos = ((PositionInfoEventArgs)e).Positions;
                foreach (var info in infos)
                {
                    var subPosition = position.SubPositions.FirstOrDefault(sp => sp.Id == info.Id);
                    if (subPosition == null)
                        position.SubPositions.Add(new SubPosition(position, info, FindSymbol(info.Symbol)));
                    else
                        subPosition.UpdatePositionInfo(info);
                }
                foreach (var subPosition in position.SubPositions.Where(sp => !infos.Any(i => i.Id == sp.Id)).ToList())
                    position.SubPositions.Remove(subPosition);
            });
        }

        Position UpdatePosition(PositionInfo info)
        {
            // An exact type match, as in UpdatePositions, so only plain Position items are found
            // here.
            var position = _tradeItems.FirstOrDefault(ti => ti.GetType() == typeof(Position) && ti.Id == info.Id) as Position;
            if (position == null)
            {
                // The symbol is null when the instruments are not loaded yet or do not list the
                // name.
                position = new Position(info, FindSymbol(info.Symbol));
                AddTradeItem(position);
            }
            else
            {
                position.UpdatePositionInfo(info);
                TradeItemUpdated?.Invoke(this, new TradeItemEventArgs(position));
            }
            return position;
        }

        void UpdatePendingOrders(PendingOrdersListEventArgs e)
        {
            if (e == null) return;

            foreach (var info in e.PendingOrders)
                UpdatePendingOrder(info);
            // Unlike the position check, `is` here also counts subclasses of PendingOrder.
            foreach (var order in _tradeItems.Where(ti => ti is PendingOrder && !e.PendingOrders.Any(p => p.Id == ti.Id)).ToList())
                RemoveTradeItem(order);
        }

        void UpdatePendingOrder(PendingOrderInfo info)
        {
            var order = _tradeItems.FirstOrDefault(ti => ti is PendingOrder && ti.Id == info.Id) as PendingOrder;
            if (order == null)
            {
                AddTradeItem(new PendingOrder(info, FindSymbol(info.Symbol)));
            }
            else
            {
                order.UpdatePendingOrderInfo(info);
                TradeItemUpdated?.Invoke(this, new TradeItemEventArgs(order));
            }
        }

        void UpdateBinaryPositions(BinaryPositionInfoEventArgs e)
        {
            if (e == null) return;

            // The server lists a settled position for a while after; it is closed from the history,
            // which carries its result, and is not added back.
            foreach (var info in e.Positions.Where(p => p.Status == BinaryPositionStatus.LIVE))
                UpdateBinaryPosition(info);
        }

        BinaryPosition UpdateBinaryPosition(BinaryPositionInfo info)
        {
            var position = _tradeItems.FirstOrDefault(ti => ti is BinaryPosition && ti.Id == info.Id) as BinaryPosition;
            if (position == null)
            {
                // Only binary symbols are searched, and the symbol may be null.
                position = new BinaryPosition(info, _binarySymbols.FirstOrDefault(s => s.Symbol == info.Symbol));
                AddTradeItem(position);
            }
            else
            {
                position.UpdatePositionInfo(info);
                TradeItemUpdated?.Invoke(this, new TradeItemEventArgs(position));
            }
            return position;
        }

        void UpdateHistory(OperationHistoryEventArgs e)
        {
            if (e == null) return;

            // A round brings up to 100 operations, and only ids not yet held are added. The filter
            // runs lazily, so an id repeated in one reply is also added once. The history grows
            // until SetDisconnected clears it.
            foreach (var operation in e.Operations.Where(o => !_historyOperations.Any(h => h.Id == o.Id)))
            {
                _historyOperations.Add(new HistoryOperation(operation));

                var closed = operation as OperationCloseBinaryPositionInfo;
                // A binary close operation carries the settled position. The live item takes that
                // info before it is removed, so TradeItemRemoved handlers see the result.
                var position = closed == null ? null : _tradeItems.FirstOrDefault(ti => ti is BinaryPosition && ti.Id == closed.PositionInfo.Id) as BinaryPosition;
                if (position != null)
                {
                    position.UpdatePositionInfo(closed.PositionInfo);
                    RemoveTradeItem(position);
                }
            }
        }

        void AddTradeItem(TradeItem item)
        {
            // The collection changes before the event, so handlers already find the item there.
            _tradeItems.Add(item);
            TradeItemAdded?.Invoke(this, new TradeItemEventArgs(item));
        }

        void RemoveTradeItem(TradeItem item)
        {
            _tradeItems.Remove(item);
            TradeItemRemoved?.Invoke(this, new TradeItemEventArgs(item));
        }
        #endregion

        #region Methods
        /// <summary>
        /// Forex symbols are searched first, then binary ones; null when neither has the name.
        /// </summary>
        public SymbolBase FindSymbol(string symbol)
        {
            // The cast gives both sides of ?? the common type SymbolBase; names are compared
            // exactly.
            return (SymbolBase)_symbols.FirstOrDefault(s => s.Symbol == symbol) ?? _binarySymbols.FirstOrDefault(s => s.Symbol == symbol);
        }

        /// <summary>
        /// Sets the language of the texts, such as "en-US", and tells the views to retitle.
        /// </summary>
        public void SetUICulture(string culture)
        {
            // The dictionary also sets the thread's culture, which the resource lookups follow.
            LocalizeDictionary.Instance.Culture = new CultureInfo(culture);

            // Raised after the dictionary's culture is set, so views that reload their texts get
            // the new language.
            UICultureChanged?.Invoke(this, EventArgs.Empty);
        }
        #endregion

        #region Forex requests
        /// <summary>
        /// Robots call the order requests from their own threads; the request and its wait are moved to this
        /// manager's thread, where the replies arrive.
        /// </summary>
        bool CalledOffThread(Action call)
        {
            // On the manager's thread the request runs at once. Otherwise the call is queued with
            // BeginInvoke and the caller returns at once; the queued call passes this check and
            // runs, and its reply handler is called on the manager's thread.
            if (_dispatcher.CheckAccess()) return false;
            _dispatcher.BeginInvoke(DispatcherPriority.Normal, call);
            return true;
        }

        public void RequestOpenOrder(TradeCommand command, string symbol, decimal volume, decimal price, decimal stopLoss, decimal takeProfit,
            decimal trailingStop, string comment, DealerProposalHandler dealerProposalHandler, OpenOrderHandler responseHandler)
        {
            if (CalledOffThread(() => RequestOpenOrder(command, symbol, volume, price, stopLoss, takeProfit, trailingStop, comment, dealerProposalHandler, responseHandler))) return;
            var requestId = _trader.RequestOpenOrder(command, symbol, volume, price, stopLoss, takeProfit, trailingStop, comment);
            // The wait starts with no dealer request id (0).
            WaitOrderResponse(requestId, 0, dealerProposalHandler, e =>
            {
                // The opened position is added or updated in TradeItems before the caller's
                // handler runs.
                UpdatePosition(((OpenOrderEventArgs)e).Position);
                responseHandler(((OpenOrderEventArgs)e).Position, 0, null);
            }, (dealerRequestId, failReason) => responseHandler(null, dealerRequestId, failReason));
        }

        public void RequestCloseOrder(long orderId, decimal volume, decimal price, DealerProposalHandler dealerProposalHandler, CloseOrderHandler responseHandler)
        {
            if (CalledOffThread(() => RequestCloseOrder(orderId, volume, price, dealerProposalHandler, responseHandler))) return;
            var requestId = _trader.RequestCloseOrder(orderId, volume, price);
            WaitCloseResponse(requestId, dealerProposalHandler, responseHandler);
        }

        public void RequestCloseSubOrder(long subAccountId, long orderId, decimal volume, decimal price, DealerProposalHandler dealerProposalHandler,
            CloseOrderHandler responseHandler)
        {
            // Unlike RequestCloseOrder, this has no CalledOffThread step; the reply is handled as
            // in RequestCloseOrder.
            var requestId = _trader.RequestCloseSubOrder(subAccountId, orderId, volume, price);
            WaitCloseResponse(requestId, dealerProposalHandler, responseHandler);
        }

        void WaitCloseResponse(long requestId, DealerProposalHandler dealerProposalHandler, CloseOrderHandler responseHandler)
        {
            WaitOrderResponse(requestId, 0, dealerProposalHandler, e =>
            {
                var closeOrder = (CloseOrderEventArgs)e;
                // A partial close updates the position with the remaining info, and a full close
                // removes it. If a refresh has already removed the position, only the caller hears
                // of the reply.
                var position = _tradeItems.FirstOrDefault(ti => ti.GetType() == typeof(Position) && ti.Id == closeOrder.Position.Id);
                if (position != null)
                {
                    if (closeOrder.CloseOrderResult == CloseOrderResult.PartialClose)
                        UpdatePosition(closeOrder.Position);
                    else
                        RemoveTradeItem(position);
                }
                responseHandler(closeOrder.Position, 0, null);
            }, (dealerRequestId, failReason) => responseHandler(null, dealerRequestId, failReason));
        }

        public void RequestUpdatePosition(long positionId, decimal stopLoss, decimal takeProfit, decimal trailingStop,
            DealerProposalHandler dealerProposalHandler, UpdatePositionHandler responseHandler)
        {
            if (CalledOffThread(() => RequestUpdatePosition(positionId, stopLoss, takeProfit, trailingStop, dealerProposalHandler, responseHandler))) return;
            var requestId = _trader.RequestUpdatePositionOrder(positionId, stopLoss, takeProfit, trailingStop);
            WaitOrderResponse(requestId, 0, dealerProposalHandler, e =>
            {
                UpdatePosition(((OpenOrderEventArgs)e).Position);
                responseHandler(((OpenOrderEventArgs)e).Position, 0, null);
            }, (dealerRequestId, failReason) => responseHandler(null, dealerRequestId, failReason));
        }

        public void RequestPendingOrder(TradeCommand command, string symbol, decimal volume, decimal price, decimal stopLoss, decimal takeProfit,
            decimal trailingStop, string comment, DateTime? expiration, DealerProposalHandler dealerProposalHandler, PendingOrderHandler responseHandler)
        {
            if (CalledOffThread(() => RequestPendingOrder(command, symbol, volume, price, stopLoss, takeProfit, trailingStop, comment, expiration, dealerProposalHandler, responseHandler))) return;
            // The order window sends Buy or Sell; the price makes the kind, as its buttons name it: at
            // or above the ask a buy stop or sell limit, below it a buy limit or sell stop. A pending
            // kind (from a robot) is sent as it is.
            if (command == TradeCommand.Buy || command == TradeCommand.Sell)
            {
                // First, not FirstOrDefault: a name missing from the forex symbols throws
                // InvalidOperationException. For example, with the ask at 1.1040, a Buy at 1.1050
                // becomes BuyStop and a Buy at 1.1030 BuyLimit. A Sell at 1.1050 becomes
                // SellLimit, and a Sell at 1.1030 SellStop.
                bool above = price >= _symbols.First(s => s.Symbol == symbol).Ask;
                command = command == TradeCommand.Buy ? (above ? TradeCommand.BuyStop : TradeCommand.BuyLimit) : (above ? TradeCommand.SellLimit : TradeCommand.SellStop);
            }
            var requestId = _trader.RequestPendingOrder(command, symbol, volume, price, stopLoss, takeProfit, trailingStop, comment, expiration);
            WaitPendingOrderResponse(requestId, dealerProposalHandler, responseHandler);
        }

        public void RequestUpdatePendingOrder(long orderId, TradeCommand command, string symbol, decimal volume, decimal price, decimal stopLoss,
            decimal takeProfit, decimal trailingStop, DateTime? expiration, DealerProposalHandler dealerProposalHandler, PendingOrderHandler responseHandler)
        {
            if (CalledOffThread(() => RequestUpdatePendingOrder(orderId, command, symbol, volume, price, stopLoss, takeProfit, trailingStop, expiration, dealerProposalHandler, responseHandler))) return;
            // The command is sent as given, without the Buy or Sell conversion of
            // RequestPendingOrder.
            var requestId = _trader.RequestUpdatePendingOrder(orderId, command, symbol, volume, price, stopLoss, takeProfit, trailingStop, expiration);
            WaitPendingOrderResponse(requestId, dealerProposalHandler, responseHandler);
        }

        /// <summary>
        /// A removed order is answered without order info; the handler then gets null and no
        /// failure.
        /// </summary>
        public void RequestRemovePendingOrder(long orderId, DealerProposalHandler dealerProposalHandler, PendingOrderHandler responseHandler)
        {
            if (CalledOffThread(() => RequestRemovePendingOrder(orderId, dealerProposalHandler, responseHandler))) return;
            var requestId = _trader.RequestRemovePendingOrder(orderId);
            WaitOrderResponse(requestId, 0, dealerProposalHandler, e =>
            {
                // The item is found by the id asked for, since the reply carries no order info.
                var order = _tradeItems.FirstOrDefault(ti => ti is PendingOrder && ti.Id == orderId);
                if (order != null) RemoveTradeItem(order);
                responseHandler(((PendingOrderEventArgs)e).PendingOrder, 0, null);
            }, (dealerRequestId, failReason) => responseHandler(null, dealerRequestId, failReason));
        }

        void WaitPendingOrderResponse(long requestId, DealerProposalHandler dealerProposalHandler, PendingOrderHandler responseHandler)
        {
            WaitOrderResponse(requestId, 0, dealerProposalHandler, e =>
            {
                var info = ((PendingOrderEventArgs)e).PendingOrder;
                // A reply without order info updates nothing, and the handler gets null with no
                // failure.
                if (info != null) UpdatePendingOrder(info);
                responseHandler(info, 0, null);
            }, (dealerRequestId, failReason) => responseHandler(null, dealerRequestId, failReason));
        }

        /// <summary>
        /// Forex requests may pass through a dealer: a reply with a dealer request id is interim,
        /// and a dealer proposal goes to its handler; both keep the wait on the same request id
        /// for the final answer. The dealer gets 150 seconds.
        /// </summary>
        void WaitOrderResponse(long requestId, long dealerRequestId, DealerProposalHandler dealerProposalHandler,
            Action<ResponseEventArgs> onDone, Action<long, string> onFail)
        {
            // Every interim reply registers a fresh 150-second wait on the same request id and
            // keeps the newest dealer id, which onFail reports. For example, a reply with dealer
            // id 7 waits again with 7; an error after it calls onFail(7, message), and a reply
            // with id 0 calls onDone.
            WaitResponse(requestId, e =>
            {
                if (e is ErrorEventArgs)
                {
                    onFail(dealerRequestId, ((ErrorEventArgs)e).Message);
                    return;
                }

                if (e is DealerProposalEventArgs)
                {
                    dealerProposalHandler?.Invoke((DealerProposalEventArgs)e);
                    // The proposal's dealer id replaces the one kept so far.
                    WaitOrderResponse(requestId, ((DealerProposalEventArgs)e).DealerRequestId, dealerProposalHandler, onDone, onFail);
                    return;
                }

                // Only these three reply kinds carry a dealer id; any other kind that is not an
                // error counts as final.
                long interimId = e is OpenOrderEventArgs ? ((OpenOrderEventArgs)e).DealerRequestId
                    : e is CloseOrderEventArgs ? ((CloseOrderEventArgs)e).DealerRequestId
                    : e is PendingOrderEventArgs ? ((PendingOrderEventArgs)e).DealerRequestId : 0;
                if (interimId != 0)
                {
                    WaitOrderResponse(requestId, interimId, dealerProposalHandler, onDone, onFail);
                    return;
                }

                onDone(e);
            }, 150000);
        }
        #endregion

        #region Binary requests
        public void RequestBinaryOpenPosition(TradeCommand command, string symbol, decimal volume, long seconds, decimal priceMin, decimal priceMax,
            BinaryOpenPositionHandler responseHandler)
        {
            // On success, UpdateBinaryPosition adds or updates the position, and the handler gets
            // the same object that TradeItems holds.
            var requestId = _trader.RequestBinaryOpenPosition(command, symbol, volume, seconds, priceMin, priceMax);
            WaitResponse(requestId, e =>
            {
                if (e is ErrorEventArgs)
                    responseHandler(null, (ErrorEventArgs)e);
                else
                    responseHandler(UpdateBinaryPosition(((BinaryOpenPositionEventArgs)e).Position), null);
            });
        }

        public void RequestBinaryClosePosition(long positionId, SuccessOrFailHandler responseHandler)
        {
            // Any reply that is not an error counts as success, and the handler then gets null.
            WaitResponse(_trader.RequestBinaryClosePosition(positionId), e => responseHandler(e as ErrorEventArgs));
        }

        public void RequestBinaryExpirationInfo(string symbol, BinaryExpirationInfoHandler responseHandler)
        {
            WaitResponse(_trader.RequestBinaryExpirationsInfo(symbol), e =>
            {
                if (e is ErrorEventArgs)
                    responseHandler(null, (ErrorEventArgs)e);
                else
                    responseHandler(((BinaryExpirationInfoEventArgs)e).Expirations, null);
            });
        }

        /// <summary>
        /// The server sends all binary instruments; the one asked for is picked out and the binary
        /// symbols are brought up to date on the way.
        /// </summary>
        public void RequestBinaryInstrumentInfo(string symbol, BinaryInstrumentInfoHandler responseHandler)
        {
            WaitResponse(_trader.RequestBinaryInstrumentsInfo(), e =>
            {
                if (e is ErrorEventArgs)
                {
                    responseHandler(null, (ErrorEventArgs)e);
                    return;
                }

                var instruments = (BinaryInstrumentInfoEventArgs)e;
                // The binary symbols are updated before the lookup, so they are current even when
                // the symbol is not found.
                UpdateBinarySymbols(instruments);
                var instrument = instruments.Instruments.FirstOrDefault(i => i.Symbol == symbol);
                if (instrument == null)
                    responseHandler(null, new ErrorEventArgs(e.RequestId, "Symbol not found: " + symbol, TradeError.SymbolNotFound));
                else
                    responseHandler(instrument, null);
            });
        }
        #endregion

        #region Other requests
        public void RequestQuotationHistory(string symbol, HistoryPeriod period, long count, QuotationHistoryHandler responseHandler)
        {
            WaitResponse(_trader.RequestQuotationHistory(symbol, period, count),
                e => responseHandler(e is QuotationHistoryEventArgs ? ((QuotationHistoryEventArgs)e).Quotations : null));
        }

        public void RequestMatLog(DateTime from, DateTime to, long count, MatLogHandler responseHandler)
        {
            WaitResponse(_trader.RequestMatActivityLog(from, to, count), e =>
            {
                if (e is ErrorEventArgs)
                    responseHandler(null, (ErrorEventArgs)e);
                else
                    responseHandler(((MatLogEventArgs)e).LogItems, null);
            });
        }

        /// <summary>
        /// On success the server answers with the sub-accounts as they now are.
        /// </summary>
        public void RequestUpdateMatMasterAccount(MatSubAccountUpdateInfo[] subAccountsUpdates, MatAllocationType allocationType, bool preciseMode,
            bool enforceFullAllocation, bool prohibitSubAccountClosePositions, SuccessOrFailHandler responseHandler)
        {
            var requestId = _trader.RequestUpdateMatSubAccounts(subAccountsUpdates, allocationType, preciseMode, enforceFullAllocation,
                prohibitSubAccountClosePositions);
            WaitResponse(requestId, e =>
            {
                // Sub-accounts are updated only when the reply is an account list. The account is
                // asked for again either way, and the handler runs without waiting for that reply.
                UpdateSubAccounts(e as AccountInfoEventArgs);
                WaitResponse(_trader.RequestAccountInfo(), e2 => UpdateAccount(e2 as AccountInfoEventArgs));
                responseHandler(e as ErrorEventArgs);
            });
        }

        /// <summary>
        /// Sends the amount to the address (a withdrawal).
        /// </summary>
        public void RequestBalanceOperation(decimal amount, string addressTo, SuccessOrFailHandler responseHandler)
        {
            // The handler gets null for any reply that is not an error.
            WaitResponse(_trader.RequestBalanceOperation(amount, addressTo), e => responseHandler(e as ErrorEventArgs));
        }
        #endregion
    }
}
