/*
 * Keeps a client-side model of one trading session on top of a TradeClientBase: connection state,
 * the account, known symbols, open positions and pending orders, and binary-option rollers.
 * Control enters through the client's Connected, Disconnected, Tick and GotResponse events.
 * ChangeConnectionState is the single place where state moves; on the first connect it starts the
 * RequestController and two timers, then asks for server info, instruments and account data. Each
 * request is sent through the client, and a callback is registered with the RequestController
 * under the returned request id and a timeout; callbacks reconcile TradeItems and raise the
 * TradeItem events. Ticks are buffered and flushed to the main thread every 500 ms, and the
 * one-second timer runs the periodic refresh and the reconnect attempts, both scheduled through
 * timestamp fields.
 */
using DradaRex.Core;
using DradaRex.Trade.Models;
using System;
using System.Threading.Tasks;
using System.Threading;
using System.Linq;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Collections.ObjectModel;
using Xamarin.Essentials;

namespace DradaRex.Trade
{
    public class TradeManager
    {
        /// <summary>
        /// Filled and updated in place by RequestInstruments and emptied when the state becomes
        /// Disconnected; FindSymbol searches it linearly.
        /// </summary>
        ObservableCollection<SymbolBase> _allsymbols = new ObservableCollection<SymbolBase>();
        /// <summary>
        /// Holds Forex and Binary positions and pending orders in one list. TradeItemAdd keeps each
        /// kind's positions ahead of that kind's pending orders, and the typed properties below
        /// filter this list.
        /// </summary>
        ObservableCollection<TradeItem> _tradeItems = new ObservableCollection<TradeItem>();

        /// <summary>
        /// Active rollers. A roller leaves this list when it is stopped, when its balance limits
        /// are broken, when no account is loaded, or when the state becomes Disconnected.
        /// </summary>
        ObservableCollection<BinaryPositionRoller> _borollers = new ObservableCollection<BinaryPositionRoller>();

        Account _account;
        TicksCache _ticksCache;
        ServerInfo _serverInfo;
        /// <summary>
        /// _onDisconnectCancellation is created on the first connect and cancelled on Disconnected;
        /// its token ends pending roller retries. _onConnectCancellation belongs to the current
        /// Connect watchdog, and any state change cancels it to end the watchdog's wait early.
        /// </summary>
        CancellationTokenSource _onDisconnectCancellation, _onConnectCancellation;

        TradeClientBase _trader;
        RequestController _requestProcessor;
        ConnectionState _connectionState;

        Timer _oneSecondTimer;
        /// <summary>
        /// Time of the last finished full refresh. MinValue makes the first timer tick refresh at
        /// once. While a refresh is in flight this holds MaxValue, so "now minus this" is negative
        /// and the two-second check cannot start a second refresh.
        /// </summary>
        DateTime _lastRefreshDateTime;
        /// <summary>
        /// MaxValue means no reconnect is scheduled, because the difference from now is then
        /// negative. Entering Reconnecting, or a failure while reconnecting, sets it to UtcNow so
        /// the one-second timer calls Connect about one second later.
        /// </summary>
        DateTime _lastReconnectDateTime;
        bool _manualDisconnect = false;

        Timer _ticksUpdateTimer;
        /// <summary>
        /// Written by the client's tick callback and drained by the 500 ms timer. Both sides lock
        /// this list object itself.
        /// </summary>
        List<TickEventArgs> _ticksFromLastUpdate;

        /// <summary>
        /// Credentials are kept so the private Connect can repeat the login on every reconnect
        /// attempt.
        /// </summary>
        string _server;
        string _login;
        string _password;
        /// <summary>
        /// Empty until the first account arrives. It is then "N" followed by the account's money
        /// precision.
        /// </summary>
        string _moneyFormat;
        TradeOptions _tradeOptions;

        public ObservableCollection<SymbolBase> AllSymbols
        {
            get { return _allsymbols; }
        }

        public ObservableCollection<TradeItem> TradeItems
        {
            get { return _tradeItems; }
        }

        /// <summary>
        /// Builds a new list on every read. Removing from the result leaves _tradeItems unchanged,
        /// which is why the refresh uses it as a scratch list of old items.
        /// </summary>
        public List<BinaryPosition> BinaryPositions
        {
            get { return _tradeItems.OfType<BinaryPosition>().ToList(); }
        }

        public List<BinaryPendingOrder> BinaryPendingOrders
        {
            get { return _tradeItems.OfType<BinaryPendingOrder>().ToList(); }
        }

        public ObservableCollection<BinaryPositionRoller> BinaryPositionRollers
        {
            get { return _borollers; }
        }

        public event EventHandler<TickEventArgs> Tick;
        public event EventHandler<DealerProposalEventArgs> DealerProposal;
        public event EventHandler<ConnectionStateEventArgs> ConnectionStateChanged;
        public event EventHandler<LoginEventArgs> DemoAccountCreated;

        public event EventHandler<EventArgs> AccountChanged;
        public event EventHandler<TradeItemEventArgs> TradeItemAdded;
        public event EventHandler<TradeItemEventArgs> TradeItemUpdated;
        public event EventHandler<TradeItemEventArgs> TradeItemRemoved;

        /// <summary>
        /// The state starts as Disconnected. Timers, the request controller and the disconnect
        /// token are not started here; ChangeConnectionState starts them on the first Connected.
        /// </summary>
        public TradeManager(TradeClientBase tradeClient)
        {
            _trader = tradeClient;
            _connectionState = ConnectionState.Disconnected;

            _lastRefreshDateTime = DateTime.MinValue;
            _lastReconnectDateTime = DateTime.MaxValue;
            _ticksCache = new TicksCache();
            _requestProcessor = new RequestController();

            _ticksFromLastUpdate = new List<TickEventArgs>();

            _trader.Connected += Trader_Connected;
            _trader.Disconnected += Trader_Disconnected;
            _trader.Tick += Trader_Tick;
            _trader.GotResponse += Trader_GotResponse;
            _trader.DemoUserCreated += Trader_DemoAccountCreated;
        }

        #region Connection
        public ServerInfo ServerInfo
        {
            get { return _serverInfo; }
        }

        public ConnectionState ConnectionState
        {
            get { return _connectionState; }
        }

        /// <summary>
        /// A new two-element array on each read: index 0 holds bytes sent and index 1 holds bytes
        /// received, as the client reports them.
        /// </summary>
        public long[] BytesTransmitted
        {
            get
            {
                return new long[] { _trader.TotalBytesSent, _trader.TotalBytesRecieved };
            }
        }

        public Account Account
        {
            get { return _account; }
        }

        public TicksCache TicksCache
        {
            get { return _ticksCache; }
        }

        public string MoneyFormat
        {
            get { return _moneyFormat; }
        }

        /// <summary>
        /// Any current session is dropped first. The result is not returned here; it comes back
        /// through the client's DemoUserCreated event and is forwarded as DemoAccountCreated.
        /// </summary>
        public void CreateDemoAccount(string server, string login, string password, string email, string group)
        {
            if (_connectionState != ConnectionState.Disconnected)
                Disconnect();

            _trader.CreateDemoUser(server, login, password, email, group);
        }

        /// <summary>
        /// Starts a login and a 30-second watchdog. If the state is not Connected when the watchdog
        /// finishes, the watchdog disconnects and reports a TimeOut failure through
        /// ConnectionStateChanged.
        /// </summary>
        public void Connect(string server, string login, string password, TradeOptions tradeOptions)
        {
            if (_connectionState != ConnectionState.Disconnected)
                Disconnect();

            _server = server;
            _login = login;
            _password = password;
            _moneyFormat = string.Empty;
            _tradeOptions = tradeOptions;

            // The local copy lets the watchdog compare its own source with the field and so tell
            // whether a newer Connect has replaced it.
            var cancellation = _onConnectCancellation = new CancellationTokenSource();
            Connect();

            // The delay ends after 30 seconds or as soon as ChangeConnectionState cancels the
            // token. ContinueWith absorbs the cancellation, so Wait returns normally in both cases
            // instead of throwing.
            Task.Factory.StartNew(() =>
            {
                // Timeout task
                Task.Delay(30000, cancellation.Token).
                    ContinueWith(t => { }).Wait();

                Task.Delay(100).Wait();

                // A later Connect has a watchdog of its own: this one no longer speaks for the state.
                if (_onConnectCancellation != cancellation)
                    return;
                // Only the watchdog that still owns the field disposes it and clears it, so a
                // later state change has nothing left to cancel.
                _onConnectCancellation.Dispose();
                _onConnectCancellation = null;

                // Every state other than Connected at this point ends the same way, including a
                // state already set to Disconnected by an earlier failure: Disconnect is called
                // and the TimeOut notice is raised.
                if (_connectionState != ConnectionState.Connected)
                {
                    Disconnect();
                    ConnectionStateChanged?.Invoke(this,
                        new ConnectionStateEventArgs(new TradeException("Operation timed out", TradeError.TimeOut)));
                }
            });
        }

        /// <summary>
        /// Repeats the login with the stored credentials. Both the public Connect and the
        /// one-second timer's reconnect attempts use it.
        /// </summary>
        void Connect()
        {
            _trader.Connect(_server, _login, _password);
        }

        /// <summary>
        /// The two checks are independent. An event that carries an error and is also authenticated
        /// passes through both calls, in that order.
        /// </summary>
        void Trader_Connected(object sender, LoginEventArgs e)
        {
            if (e.Error != null)
                ChangeConnectionState(new ConnectionStateEventArgs(e.Error));

            if (e.Authenticated)
                ChangeConnectionState(new ConnectionStateEventArgs(ConnectionState.Connected));
        }

        /// <summary>
        /// When the link is live, the state change is left to the client's Disconnected event. The
        /// flag makes that event lead to Disconnected instead of a reconnect.
        /// </summary>
        public void Disconnect()
        {
            // This flag tells Trader_Disconnected that the drop was requested, so it goes to
            // Disconnected instead of Reconnecting.
            _manualDisconnect = true;
            _trader.Disconnect();
            // While Reconnecting, the method does not wait for a Disconnected event. It clears the
            // flag and goes straight to Disconnected, which also stops the timers.
            if (_connectionState == ConnectionState.Reconnecting)
            {
                _manualDisconnect = false;
                ChangeConnectionState(new ConnectionStateEventArgs(ConnectionState.Disconnected));
            }
        }

        /// <summary>
        /// Treats the drop as an unrequested disconnect. This changes state only when the state is
        /// Connected and no manual disconnect is pending.
        /// </summary>
        void Reconnect()
        {
            Trader_Disconnected(_trader, EventArgs.Empty);
        }

        /// <summary>
        /// A requested drop sets the state to Disconnected first. The reconnect check below then no
        /// longer matches, so a manual disconnect never starts a retry.
        /// </summary>
        void Trader_Disconnected(object sender, EventArgs e)
        {
            if (_manualDisconnect)
            {
                _manualDisconnect = false;
                ChangeConnectionState(new ConnectionStateEventArgs(ConnectionState.Disconnected));
            }

            // Try reconnect
            if (_connectionState == ConnectionState.Connected)
            {
                ChangeConnectionState(new ConnectionStateEventArgs(ConnectionState.Reconnecting));
                _lastReconnectDateTime = DateTime.UtcNow;
            }
        }

        /// <summary>
        /// The single state machine: it applies the new state, runs the start-up or clean-up that
        /// goes with it, ends the connect watchdog's wait and then raises ConnectionStateChanged
        /// with the same args.
        /// </summary>
        void ChangeConnectionState(ConnectionStateEventArgs e)
        {
            if (e.State == ConnectionState.Failed)
            {
                // While reconnecting, an error only pushes the next attempt one second later. The
                // state stays Reconnecting, so a failed attempt does not end the retry loop.
                if (_connectionState == ConnectionState.Reconnecting) // no canceling reconnect
                {
                    _lastReconnectDateTime = DateTime.UtcNow;
                    return;
                }

                // Outside Reconnecting, a failure only records Disconnected. The full clean-up in
                // the Disconnected branch does not run for Failed.
                _connectionState = ConnectionState.Disconnected;
            }

            if (e.State == ConnectionState.Connected)
            {
                // The controller, the timers and the disconnect token are created only when coming
                // from a state other than Reconnecting. A reconnect keeps the ones already running
                // and therefore keeps roller retries alive.
                if (_connectionState != ConnectionState.Reconnecting)
                {
                    // Blocks the calling thread for 100 ms before the request controller starts.
                    Task.Delay(100).Wait();

                    _requestProcessor.Start();

                    // Both timers start with zero delay. The one-second timer therefore refreshes
                    // at once, because _lastRefreshDateTime is still MinValue or an old time.
                    _oneSecondTimer = new Timer(OneSecondTimerTick, null, 0, 1000, false);
                    _ticksUpdateTimer = new Timer(TicksUpdateTimerTick, null, 0, 500, false);

                    _onDisconnectCancellation = new CancellationTokenSource();
                }

                // The state is set before the requests go out. RefreshAccountAndPositions does
                // nothing unless the state is Connected.
                _connectionState = ConnectionState.Connected;

                // These run after every Connected, including each successful reconnect, so
                // symbols, server info and trade items are fetched again.
                RequestServerInfo();
                RequestInstruments();
                RefreshAccountAndPositions();
            }

            if (e.State == ConnectionState.Disconnected)
            {
                _connectionState = ConnectionState.Disconnected;
                // Clearing the account means a later account response creates a new Account and
                // raises AccountChanged again.
                _account = null;

                _allsymbols.Clear();
                // Clearing this set lets the next session request high/low prices for every symbol
                // again.
                _requestedHighLowPrices.Clear();

                _requestProcessor.Stop();

                _ticksUpdateTimer?.Cancel();
                _oneSecondTimer?.Cancel();
                _ticksCache.Clear();

                _borollers.Clear();

                _onDisconnectCancellation?.Cancel();

                // Items are removed one at a time from a copy of the list, so a TradeItemRemoved
                // event fires for each item.
                foreach (var tradeItem in _tradeItems.ToList())
                {
                    TradeItemRemove(tradeItem);
                }

                AccountChanged?.Invoke(this, EventArgs.Empty);
            }

            if (e.State == ConnectionState.Reconnecting)
            {
                _connectionState = ConnectionState.Reconnecting;
            }

            // Every state change reaches this line except a failure while Reconnecting, which
            // returns earlier. That early return also raises no ConnectionStateChanged event.
            _onConnectCancellation?.Cancel();

            ConnectionStateChanged?.Invoke(this, e);
        }
        #endregion

        #region Network Callbacks
        /// <summary>
        /// Each tick goes into the cache at once and is also queued for the next 500 ms batch.
        /// </summary>
        void Trader_Tick(object sender, TickEventArgs e)
        {
            _ticksCache.Add(e);
            lock (_ticksFromLastUpdate)
            {
                _ticksFromLastUpdate.Add(e);
            }
        }

        /// <summary>
        /// Dealer proposals go straight to the DealerProposal event. Every other response is handed
        /// to the RequestController, which finds the callback registered for its request id.
        /// </summary>
        void Trader_GotResponse(object sender, ResponseEventArgs e)
        {
            if (e is DealerProposalEventArgs)
                DealerProposal?.Invoke(this, e as DealerProposalEventArgs);
            else
                _requestProcessor.ProcessResponse(e);
        }

        void Trader_DemoAccountCreated(object sender, LoginEventArgs e)
        {
            DemoAccountCreated?.Invoke(this, e);
        }

        /// <summary>
        /// Runs two scheduled jobs, each armed by a timestamp. For example, a refresh finishing at
        /// 10:00:00 is skipped at the 10:00:01 tick and runs again at the 10:00:02 tick.
        /// </summary>
        void OneSecondTimerTick(object state)
        {
            DateTime dt = DateTime.UtcNow;

            if ((dt - _lastRefreshDateTime).TotalSeconds >= 2)
            {
                RefreshAccountAndPositions();
            }

            if ((dt - _lastReconnectDateTime).TotalSeconds >= 1)
            {
                // The timestamp is reset before calling Connect, so each arming gives exactly one
                // attempt. A failure while Reconnecting sets it to UtcNow again, which schedules
                // the next attempt.
                _lastReconnectDateTime = DateTime.MaxValue;
                Connect();
            }
        }

        /// <summary>
        /// Moves the buffered ticks into an array under the lock. The quick count check before the
        /// lock skips the lock and the dispatch when nothing has arrived.
        /// </summary>
        void TicksUpdateTimerTick(object state)
        {
            if (_ticksFromLastUpdate.Count > 0)
            {
                TickEventArgs[] ticks = null;
                lock (_ticksFromLastUpdate)
                {
                    ticks = _ticksFromLastUpdate.ToArray();
                    _ticksFromLastUpdate.Clear();
                }

                // Only the newest 200 ticks of a batch are applied. For example, 350 buffered
                // ticks skip the first 150.
                if (ticks.Length > 200)
                    ticks = ticks.Skip(ticks.Length - 200).ToArray();

                // The batch is applied on the main thread, where the observable symbol and
                // trade-item collections are changed and the Tick event is raised.
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    foreach (var tick in ticks)
                    {
                        try
                        {
                            var symbol = FindSymbol(tick.Symbol);
                            if (symbol != null)
                            {
                                // A High of 0 is taken as "no high/low loaded yet".
                                // RefreshSymbolHighLowPrices sends that request only once per
                                // symbol per session.
                                if (symbol.High == 0)
                                    RefreshSymbolHighLowPrices(symbol.Symbol);
                                symbol.UpdatePrices(tick.Bid, tick.Ask, tick.Time);
                            }

                            // Every trade item on the tick's symbol gets the new bid and ask,
                            // whether it is a position or a pending order.
                            foreach (var position in _tradeItems)
                            {
                                if (position.Symbol == tick.Symbol)
                                    position.UpdatePrice(tick.Bid, tick.Ask);
                            }

                            Tick?.Invoke(this, tick);
                        }
                        catch (Exception)
                        {
                        }
                    }
                });
            }
        }
        #endregion

        #region High Low Prices
        /// <summary>
        /// Symbols whose high/low request has been sent. Only the keys are used, and the set is
        /// cleared on Disconnected.
        /// </summary>
        ConcurrentDictionary<string, bool> _requestedHighLowPrices = new ConcurrentDictionary<string, bool>();

        /// <summary>
        /// Marks the symbol before sending the request, so ticks that arrive while the answer is
        /// pending do not send it again.
        /// </summary>
        void RefreshSymbolHighLowPrices(string symbol)
        {
            if (_requestedHighLowPrices.ContainsKey(symbol))
                return;

            _requestedHighLowPrices.TryAdd(symbol, true);

            // Asks for one bar of period MN. The last bar's High and Low are copied onto the
            // symbol if it still exists.
            var requestId = _trader.RequestQuotationHistory(symbol, HistoryPeriod.MN, 1);
            _requestProcessor.WaitResponse(requestId, 30000, e =>
            {
                var response = e as QuotationHistoryEventArgs;
                if (response != null)
                {
                    if (response.Quotations.Length > 0)
                    {
                        var s = FindSymbol(symbol);
                        if (s != null)
                            s.SetHighLowPrices(response.Quotations.Last().High,
                                               response.Quotations.Last().Low);
                    }
                }
                else
                {
                    // A response that is not quotation history clears the mark, so the next tick
                    // with High 0 asks again. An empty quotation list keeps the mark, and the
                    // symbol is not asked again this session.
                    _requestedHighLowPrices.TryRemove(symbol, out _);
                }
            });
        }
        #endregion

        #region Request responses
        /// <summary>
        /// A response of any other type is ignored, and the previous _serverInfo stays.
        /// </summary>
        void RequestServerInfo()
        {
            var requestId = _trader.RequestServerInfo();
            _requestProcessor.WaitResponse(requestId, 10000, e =>
            {
                if (e is ServerInfoEventArgs)
                    _serverInfo = (e as ServerInfoEventArgs).ServerInfo;
            });
        }

        /// <summary>
        /// The enabled option flags choose which instrument lists are requested; both can be active
        /// at once. A symbol already present is updated in place, so trade items holding that
        /// symbol object see the new info.
        /// </summary>
        void RequestInstruments()
        {
            if (_tradeOptions.HasFlag(TradeOptions.Forex))
            {
                var requestId = _trader.RequestInstrumentsInfo();
                _requestProcessor.WaitResponse(requestId, 30000, e =>
                {
                    if (!(e is ErrorEventArgs))
                    {
                        foreach (var instrument in (e as InstrumentInfoEventArgs).Instruments)
                        {
                            var s = FindSymbol(instrument.Symbol) as Symbol;
                            if (s == null)
                                AllSymbols.Add(new Symbol(instrument));
                            else
                                s.UpdateInstrumentInfo(instrument);
                        }
                    }
                });
            }

            if (_tradeOptions.HasFlag(TradeOptions.Binary))
            {
                var requestId = _trader.RequestBinaryInstrumentsInfo();
                _requestProcessor.WaitResponse(requestId, 30000, e =>
                {
                    if (!(e is ErrorEventArgs))
                    {
                        foreach (var instrument in (e as BinaryInstrumentInfoEventArgs).Instruments)
                        {
                            var s = FindSymbol(instrument.Symbol) as BinarySymbol;
                            if (s == null)
                                AllSymbols.Add(new BinarySymbol(instrument));
                            else
                                s.UpdateInstrumentInfo(instrument);
                        }
                    }
                });
            }
        }
        #endregion

        /// <summary>
        /// Matches by exact, case-sensitive name and returns the first match, or null when none
        /// matches.
        /// </summary>
        public SymbolBase FindSymbol(string symbol)
        {
            return _allsymbols.FirstOrDefault(s => s.Symbol == symbol);
        }

        #region TradeItems update
        /// <summary>
        /// A BinaryPosition is inserted before the first BinaryPendingOrder, and a ForexPosition
        /// before the first ForexPendingOrder. Anything else is appended, as is a position with no
        /// pending order of its kind present. Example: [FP1, FPO1, BP1] plus FP2 gives [FP1, FP2,
        /// FPO1, BP1].
        /// </summary>
        void TradeItemAdd(TradeItem tradeItem)
        {
            bool added = false;

            if (tradeItem is BinaryPosition)
            {
                for (int i = 0; i < _tradeItems.Count; i++)
                {
                    if (_tradeItems[i] is BinaryPendingOrder)
                    {
                        _tradeItems.Insert(i, tradeItem);
                        added = true;
                        break;
                    }
                }
            }
            if (tradeItem is ForexPosition)
            {
                for (int i = 0; i < _tradeItems.Count; i++)
                {
                    if (_tradeItems[i] is ForexPendingOrder)
                    {
                        _tradeItems.Insert(i, tradeItem);
                        added = true;
                        break;
                    }
                }
            }

            if (!added)
                _tradeItems.Add(tradeItem);

            TradeItemAdded?.Invoke(this, new TradeItemEventArgs(tradeItem));
        }

        /// <summary>
        /// The caller has already changed the item; this only raises TradeItemUpdated.
        /// </summary>
        void TradeItemUpdate(TradeItem tradeItem)
        {
            TradeItemUpdated?.Invoke(this, new TradeItemEventArgs(tradeItem));
        }

        /// <summary>
        /// TradeItemRemoved fires even when the item was not in the list.
        /// </summary>
        void TradeItemRemove(TradeItem tradeItem)
        {
            _tradeItems.Remove(tradeItem);
            TradeItemRemoved?.Invoke(this, new TradeItemEventArgs(tradeItem));
        }
        #endregion

        #region BinaryOptions
        /// <summary>
        /// On success the handler gets the expirations sorted by PeriodSeconds, shortest first. On
        /// error it gets null and the error.
        /// </summary>
        public void RequestBinaryExpirationInfo(string symbol, ResponseBinaryExpirationInfoHandler ResponseHandler)
        {
            var requestId = _trader.RequestBinaryExpirationsInfo(symbol);
            _requestProcessor.WaitResponse(requestId, 5000, e =>
            {
                if (e is ErrorEventArgs)
                {
                    ResponseHandler.Invoke(null, e as ErrorEventArgs);
                    return;
                }

                var expirations = (e as BinaryExpirationInfoEventArgs).Expirations.OrderBy(exp => exp.PeriodSeconds).ToArray();
                ResponseHandler.Invoke(expirations, null);
            });
        }

        /// <summary>
        /// Fetches the whole binary instrument list and picks the named one. No match is reported
        /// as a SymbolNotFound error with a null instrument.
        /// </summary>
        public void RequestBinaryInstrumentInfo(string symbol, ResponseBinaryInstrumentHandler ResponseHandler)
        {
            var requestId = _trader.RequestBinaryInstrumentsInfo();
            _requestProcessor.WaitResponse(requestId, 10000, e =>
            {
                if (e is ErrorEventArgs)
                {
                    ResponseHandler.Invoke(null, e as ErrorEventArgs);
                    return;
                }

                var instrument = (e as BinaryInstrumentInfoEventArgs).Instruments.FirstOrDefault(bi => bi.Symbol == symbol);

                if (instrument != null)
                {
                    ResponseHandler.Invoke(instrument, null);
                }
                else
                {
                    ResponseHandler.Invoke(instrument, new ErrorEventArgs(requestId, "Instrument not found", TradeError.SymbolNotFound));
                }
            });
        }

        /// <summary>
        /// Two requests in a chain. The instrument list comes first and also updates the local
        /// BinarySymbol in place; then the expirations for that symbol are requested. An error in
        /// either step calls the handler with two nulls.
        /// </summary>
        public void RequestBinaryInstrumentInfoAndBinaryExpirationInfo(string symbol, ResponseBinaryInstrumentAndBinaryExpirationInfoHandler ResponseHandler)
        {
            var requestId = _trader.RequestBinaryInstrumentsInfo();
            _requestProcessor.WaitResponse(requestId, 10000, e =>
            {
                if (e is ErrorEventArgs)
                {
                    ResponseHandler.Invoke(null, null, e as ErrorEventArgs);
                    return;
                }

                var s = FindSymbol(symbol) as BinarySymbol;
                var instrument = (e as BinaryInstrumentInfoEventArgs).Instruments.FirstOrDefault(bi => bi.Symbol == symbol);

                if (s != null && instrument != null)
                    s.UpdateInstrumentInfo(instrument);

                // instrument received, request expirations
                requestId = _trader.RequestBinaryExpirationsInfo(symbol);
                _requestProcessor.WaitResponse(requestId, 10000, e2 =>
                {
                    if (e2 is ErrorEventArgs)
                    {
                        ResponseHandler.Invoke(null, null, e2 as ErrorEventArgs);
                        return;
                    }

                    // Range expirations are dropped and the rest are sorted by PeriodSeconds. The
                    // instrument passed on may be null if the list lacked the symbol; no error is
                    // reported in that case.
                    var expirations = (e2 as BinaryExpirationInfoEventArgs).Expirations.Where(exp => !exp.IsRangeExpiration).OrderBy(exp => exp.PeriodSeconds).ToArray();
                    ResponseHandler.Invoke(instrument, expirations, null);
                });
            });
        }

        /// <summary>
        /// The request is sent with zeros for its last two parameters. On success, the local item
        /// is reused when one with the same Id exists, because a refresh may have added the
        /// position before this response arrived.
        /// </summary>
        public void RequestBinaryOpenPosition(TradeCommand command, string symbol, decimal volume, long seconds, ResponseBinaryOpenPositionHandler ResponseHandler)
        {
            var requestId = _trader.RequestBinaryOpenPosition(command, symbol, volume, seconds, 0, 0);
            _requestProcessor.WaitResponse(requestId, 30000, e =>
            {
                if (e is ErrorEventArgs)
                {
                    ResponseHandler.Invoke(null, e as ErrorEventArgs);
                    return;
                }

                var positionInfo = (e as BinaryOpenPositionEventArgs).Position;
                var position = TradeItems.FirstOrDefault(ti => ti.Id == positionInfo.Id);
                if (position == null)
                {
                    // Unlike the refresh path, the position is created even when FindSymbol
                    // returns null.
                    var symbol_ = FindSymbol(positionInfo.Symbol);
                    position = new BinaryPosition(positionInfo, symbol_);
                    TradeItemAdd(position);
                }

                // If the item found under that Id is not a BinaryPosition, the cast gives the
                // handler null.
                ResponseHandler.Invoke(position as BinaryPosition, null);
            });
        }

        /// <summary>
        /// Sends up to five requests together: the account, Forex positions, Forex pending orders,
        /// Binary positions and Binary pending orders. Each list is reconciled the same way: copy
        /// the local items of that kind, update and strike off those whose Id came back, add the
        /// new ones, and remove the ones left over.
        /// </summary>
        void RefreshAccountAndPositions()
        {
            if (_connectionState == ConnectionState.Connected)
            {
                // Blocks new refreshes until the last callback for the enabled options stamps the
                // time. That is the account callback for None, Forex pending orders for Forex
                // only, and Binary pending orders whenever Binary is set.
                _lastRefreshDateTime = DateTime.MaxValue;

                // Request Account
                var accountRequestId = _trader.RequestAccountInfo();
                _requestProcessor.WaitResponse(accountRequestId, 10000, e =>
                {
                    if (e is ErrorEventArgs)
                    {
                        // An account error is treated as a dropped link. If the state is
                        // Connected, Reconnect moves it to Reconnecting and arms the one-second
                        // reconnect.
                        Reconnect(); // reconnect
                        return;
                    }

                    var accounts = (e as AccountInfoEventArgs).Accounts;

                    // Only the first account in the response is used. For example, MoneyPrecision
                    // 2 gives the format "N2".
                    if (accounts.Length > 0)
                    {
                        if (_account == null)
                        {
                            _account = new Account(accounts[0]);
                            _moneyFormat = "N" + _account.MoneyPrecision.ToString();
                            AccountChanged?.Invoke(this, EventArgs.Empty);
                        }
                        else
                        {
                            _account.Update(accounts[0]);
                        }
                    }

                    if (_tradeOptions == TradeOptions.None)
                        _lastRefreshDateTime = DateTime.UtcNow;
                });

                // Request Forex positions and pending orders
                if (_tradeOptions.HasFlag(TradeOptions.Forex))
                {
                    // --- positions ---
                    accountRequestId = _trader.RequestPositionsInfo();
                    _requestProcessor.WaitResponse(accountRequestId, 5000, e =>
                    {
                        if (!(e is ErrorEventArgs))
                        {
                            // New Forex positions are added even when FindSymbol returns null.
                            var oldPositions = _tradeItems.OfType<ForexPosition>().ToList();
                            var positions = (e as PositionInfoEventArgs).Positions;
                            foreach (var position in positions)
                            {
                                var p = oldPositions.FirstOrDefault(_p => _p.Id == position.Id);
                                if (p != null)
                                {
                                    p.UpdatePositionInfo(position);
                                    oldPositions.Remove(p);
                                    TradeItemUpdate(p);
                                }
                                else
                                {
                                    var symbol = FindSymbol(position.Symbol);
                                    TradeItemAdd(new ForexPosition(position, symbol));
                                }
                            }

                            foreach (var removedPosition in oldPositions)
                            {
                                TradeItemRemove(removedPosition);
                            }
                        }
                    });

                    // --- pending orders ---
                    accountRequestId = _trader.RequestListPendingOrders();
                    _requestProcessor.WaitResponse(accountRequestId, 5000, e =>
                    {
                        if (!(e is ErrorEventArgs))
                        {
                            var oldOrders = _tradeItems.OfType<ForexPendingOrder>().ToList();
                            var orders = (e as PendingOrdersListEventArgs).PendingOrders;
                            foreach (var order in orders)
                            {
                                var p = oldOrders.FirstOrDefault(_p => _p.Id == order.Id);
                                if (p != null)
                                {
                                    p.UpdatePendingOrderInfo(order);
                                    oldOrders.Remove(p);
                                    TradeItemUpdate(p);
                                }
                                else
                                {
                                    var symbol = FindSymbol(order.Symbol);
                                    // A new Forex pending order is added only when its symbol is a
                                    // loaded forex Symbol. Orders on unknown or binary symbols are
                                    // skipped.
                                    if (symbol is Symbol)
                                        TradeItemAdd(new ForexPendingOrder(order, symbol));
                                }
                            }

                            foreach (var removedOrder in oldOrders)
                            {
                                TradeItemRemove(removedOrder);
                            }
                        }

                        // The timestamp is set whether or not this response was an error, so a
                        // failed list still frees the next refresh.
                        if (!_tradeOptions.HasFlag(TradeOptions.Binary))
                            _lastRefreshDateTime = DateTime.UtcNow; // full refresh successful
                    });
                }

                // Request BinaryOptions positions and pending orders
                if (_tradeOptions.HasFlag(TradeOptions.Binary))
                {
                    // --- positions ---
                    accountRequestId = _trader.RequestBinaryPositionsInfo();
                    _requestProcessor.WaitResponse(accountRequestId, 5000, e =>
                    {
                        if (!(e is ErrorEventArgs))
                        {
                            var oldPositions = BinaryPositions;
                            var currentTime = DateTime.Now;
                            var positions = (e as BinaryPositionInfoEventArgs).Positions;
                            foreach (var positionInfo in positions)
                            {
                                // check positions close by rollers
                                if (positionInfo.Status != BinaryPositionStatus.LIVE)
                                {
                                    var roller = _borollers.FirstOrDefault(r => r.LastOpenedPosition != null &&
                                                                                r.LastOpenedPosition.Id == positionInfo.Id);
                                    if (roller != null)
                                    {
                                        roller.ProcessPositionClosed(positionInfo);
                                        OpenBinaryPositionByRoller(roller);
                                    }
                                }

                                // add TradeItem to TradeItems if is not finished more than 1 minute ago
                                if (positionInfo.ExpiryTime.AddMinutes(1) >= currentTime + positionInfo.ServerTimeDiff)
                                {
                                    var p = _tradeItems.OfType<BinaryPosition>().FirstOrDefault(_p => _p.Id == positionInfo.Id);
                                    if (p != null)
                                    {
                                        p.UpdatePositionInfo(positionInfo);
                                        oldPositions.Remove(p);
                                        TradeItemUpdate(p);
                                    }
                                    else
                                    {
                                        var symbol = FindSymbol(positionInfo.Symbol);
                                        if (symbol != null)
                                            TradeItemAdd(new BinaryPosition(positionInfo, symbol));
                                    }
                                }
                            }

                            foreach (var removedPosition in oldPositions)
                            {
                                TradeItemRemove(removedPosition);
                            }
                        }
                    });

                    // --- pending orders ---
                    accountRequestId = _trader.RequestBinaryPendingOrders();
                    _requestProcessor.WaitResponse(accountRequestId, 5000, e =>
                    {
                        if (!(e is ErrorEventArgs))
                        {
                            var oldOrders = BinaryPendingOrders;
                            var orders = (e as BinaryPendingOrdersEventArgs).PendingOrders;
                            foreach (var pendingOrderInfo in orders)
                            {
                                var p = _tradeItems.OfType<BinaryPendingOrder>().FirstOrDefault(o => o.Id == pendingOrderInfo.Id);
                                if (p != null)
                                {
                                    p.UpdatePendingOrderInfo(pendingOrderInfo);
                                    oldOrders.Remove(p);
                                    TradeItemUpdate(p);
                                }
                                else
                                {
                                    var symbol = FindSymbol(pendingOrderInfo.Symbol);
                                    if (symbol != null)
                                        TradeItemAdd(new BinaryPendingOrder(pendingOrderInfo, symbol));
                                }
                            }

                            foreach (var removedOrder in oldOrders)
                            {
                                TradeItemRemove(removedOrder);
                            }
                        }

                        // Marks the end of a full refresh. The two-second wait for the next
                        // refresh starts here.
                        _lastRefreshDateTime = DateTime.UtcNow; // full refresh successful
                    });
                }
            }
        }

        /// <summary>
        /// Only close-binary operations on known symbols become BinaryPosition objects. Other
        /// operation types are skipped.
        /// </summary>
        public void RequestBinaryClosedPositions(DateTime from, DateTime to, ResponseBinaryClosedPositionsHandler ResponseHandler)
        {
            var requestId = _trader.RequestBinaryClosedPosition(from, to);
            _requestProcessor.WaitResponse(requestId, 10000, e =>
            {
                if (e is ErrorEventArgs)
                {
                    ResponseHandler.Invoke(null, e as ErrorEventArgs);
                    return;
                }

                var response = e as OperationHistoryEventArgs;
                var positions = new List<BinaryPosition>();
                foreach (var operation in response.Operations)
                {
                    if (operation is OperationCloseBinaryPositionInfo)
                    {
                        var positionInfo = (operation as OperationCloseBinaryPositionInfo).PositionInfo;
                        var symbol = FindSymbol(positionInfo.Symbol);
                        if (symbol != null)
                        {
                            positions.Add(new BinaryPosition(positionInfo, symbol));
                        }
                    }
                }

                ResponseHandler.Invoke(positions.ToArray(), null);
            });
        }

        /// <summary>
        /// TradeItems is not changed here. The periodic refresh updates or removes the position
        /// later.
        /// </summary>
        public void RequestBinaryClosePosition(long positionId, SuccessOrFailHandler ResponseHandler)
        {
            var requestId = _trader.RequestBinaryClosePosition(positionId);
            _requestProcessor.WaitResponse(requestId, 5000, e =>
            {
                if (e is ErrorEventArgs)
                {
                    ResponseHandler.Invoke(e as ErrorEventArgs);
                    return;
                }

                ResponseHandler.Invoke(null);
            });
        }

        public void RequestBinaryOpenPendingOrder(TradeCommand command, string symbol, decimal volume, long seconds, decimal openPrice, ResponseBinaryOpenPendingOrderHandler ResponseHandler)
        {
            var requestId = _trader.RequestBinaryOpenPendingOrder(command, symbol, volume, seconds, openPrice);
            _requestProcessor.WaitResponse(requestId, 30000, e =>
            {
                if (e is ErrorEventArgs)
                {
                    ResponseHandler.Invoke(null, e as ErrorEventArgs);
                    return;
                }

                // On success, an existing item with the same Id is reused, as in
                // RequestBinaryOpenPosition. If that item is not a BinaryPendingOrder, the handler
                // gets null.
                var pendingOrderInfo = (e as BinaryOpenPendingOrderEventArgs).PendingOrder;
                var pendingOrder = TradeItems.FirstOrDefault(ti => ti.Id == pendingOrderInfo.Id);
                if (pendingOrder == null)
                {
                    var symbol_ = FindSymbol(pendingOrderInfo.Symbol);
                    pendingOrder = new BinaryPendingOrder(pendingOrderInfo, symbol_);
                    TradeItemAdd(pendingOrder);
                }

                ResponseHandler.Invoke(pendingOrder as BinaryPendingOrder, null);
            });
        }

        /// <summary>
        /// As with closing a position, the local list is left to the next refresh.
        /// </summary>
        public void RequestBinaryRemovePendingOrder(long orderId, SuccessOrFailHandler ResponseHandler)
        {
            var requestId = _trader.RequestBinaryRemovePendingOrder(orderId);
            _requestProcessor.WaitResponse(requestId, 5000, e =>
            {
                if (e is ErrorEventArgs)
                {
                    ResponseHandler.Invoke(e as ErrorEventArgs);
                    return;
                }

                ResponseHandler.Invoke(null);
            });
        }

        /// <summary>
        /// The handler is called as soon as the first open request has been sent, before its
        /// outcome is known. Id 0 in the error means no request was made.
        /// </summary>
        public void RequestBinaryOpenPositionRoller(TradeCommand command, string symbol, decimal volume, long seconds, decimal minBalance, decimal maxBalance, SuccessOrFailHandler ResponseHandler)
        {
            var symbol_ = FindSymbol(symbol);
            if (symbol_ == null)
            {
                ResponseHandler.Invoke(new ErrorEventArgs(0, "Instrument not found", TradeError.SymbolNotFound));
                return;
            }

            var roller = new BinaryPositionRoller(symbol_, command, volume, (int)seconds, minBalance, maxBalance);
            _borollers.Add(roller);
            OpenBinaryPositionByRoller(roller);

            ResponseHandler.Invoke(null);
        }

        /// <summary>
        /// In-flight retries check list membership after their delay, so removing the roller here
        /// also stops them.
        /// </summary>
        public void RequestBinaryStopPositionRoller(BinaryPositionRoller roller, SuccessOrFailHandler ResponseHandler)
        {
            _borollers.Remove(roller);
            ResponseHandler.Invoke(null);
        }

        /// <summary>
        /// A roller is dropped when no account is loaded or the balance lies outside
        /// MinBalance..MaxBalance, both ends inclusive. Example: with limits 100 and 500, a balance
        /// of 99.99 drops the roller and 100 keeps it.
        /// </summary>
        void OpenBinaryPositionByRoller(BinaryPositionRoller roller)
        {
            if (_account == null)
            {
                _borollers.Remove(roller);
                return;
            }
            if (_account.Balance < roller.MinBalance || _account.Balance > roller.MaxBalance)
            {
                _borollers.Remove(roller);
                return;
            }

            RequestBinaryOpenPosition(roller.Command, roller.Symbol, roller.Volume, roller.ExpirySeconds,
            (position, error) =>
            {
                if (error == null)
                {
                    roller.AddPosition(position);
                }
                else
                {
                    // A failed open retries every two seconds until it succeeds, the roller is
                    // stopped, or the disconnect token is cancelled. The balance limits are not
                    // checked on retries.
                    roller.UpdateProcessError(error);
                    // A failed open retries every two seconds until it succeeds, the roller is
                    // stopped or the disconnect token is cancelled. The limits are not checked on
                    // retries.
                    RetryOpenBinaryPositionByRoller(roller, _onDisconnectCancellation.Token);
                }
            });
        }

        /// <summary>
        /// Fire-and-forget retry. ContinueWith absorbs the delay's cancellation, and the token and
        /// membership check that follows decides whether to go on.
        /// </summary>
        async void RetryOpenBinaryPositionByRoller(BinaryPositionRoller roller, CancellationToken token)
        {
            await Task.Delay(2000, token).ContinueWith(t => { });

            if (token.IsCancellationRequested || !_borollers.Contains(roller))
                return;

            RequestBinaryOpenPosition(roller.Command, roller.Symbol, roller.Volume, roller.ExpirySeconds,
            (position, error) =>
            {
                if (error == null)
                {
                    roller.AddPosition(position);
                }
                else
                {
                    roller.UpdateProcessError(error);
                    RetryOpenBinaryPositionByRoller(roller, token);
                }
            });
        }
        #endregion

        #region Other Requests
        /// <summary>
        /// On success the handler gets null; on error it gets the error.
        /// </summary>
        public void RequestBalanceOperation(decimal amount, string addressTo, SuccessOrFailHandler ResponseHandler)
        {
            var requestId = _trader.RequestBalanceOperation(amount, addressTo);
            _requestProcessor.WaitResponse(requestId, 10000, e =>
            {
                if (e is ErrorEventArgs)
                {
                    ResponseHandler.Invoke(e as ErrorEventArgs);
                    return;
                }

                ResponseHandler.Invoke(null);
            });
        }

        public void RequestOpenOrder(TradeCommand command, string symbol, decimal volume, decimal price, decimal stopLoss, decimal takeProfit, decimal trailingStop, string comment, ResponseOpenOrderHandler ResponseHandler)
        {
            var requestId = _trader.RequestOpenOrder(command, symbol, volume, price, stopLoss, takeProfit, trailingStop, comment);
            WaitResponseOpenOrder(requestId, ResponseHandler);
        }

        /// <summary>
        /// Waits up to 150 s. A non-zero DealerRequestId is an interim answer: the handler gets
        /// only that id, and the same request id is awaited again. The handler can therefore be
        /// called several times before the final result.
        /// </summary>
        void WaitResponseOpenOrder(long requestId, ResponseOpenOrderHandler ResponseHandler)
        {
            _requestProcessor.WaitResponse(requestId, 150000, e =>
            {
                if (e is ErrorEventArgs)
                {
                    ResponseHandler.Invoke(null, 0, e as ErrorEventArgs);
                    return;
                }

                var responseOpenOrder = (OpenOrderEventArgs)e;
                if (responseOpenOrder.DealerRequestId != 0)
                {
                    ResponseHandler.Invoke(null, responseOpenOrder.DealerRequestId, null);
                    WaitResponseOpenOrder(requestId, ResponseHandler);
                    return;
                }

                // On the final answer an existing item with the same Id is reused. Otherwise a
                // ForexPosition is created, given the symbol's current bid and ask if the symbol
                // is known, and added.
                var position = TradeItems.FirstOrDefault(ti => ti.Id == responseOpenOrder.Position.Id) as ForexPosition;
                if (position == null)
                {
                    var symbol = FindSymbol(responseOpenOrder.Position.Symbol);
                    position = new ForexPosition(responseOpenOrder.Position, symbol);
                    if (symbol != null)
                        position.UpdatePrice(symbol.Bid, symbol.Ask);
                    TradeItemAdd(position);
                }

                ResponseHandler.Invoke(position, 0, null);
            });
        }

        public void RequestCloseOrder(long orderId, decimal volume, decimal price, ResponseCloseOrderHandler ResponseHandler)
        {
            var requestId = _trader.RequestCloseOrder(orderId, volume, price);
            WaitResponseCloseOrder(requestId, ResponseHandler);
        }

        /// <summary>
        /// Follows the same interim pattern as opening. When the final answer is not PartialClose,
        /// the position is removed after its info is updated. A partial close keeps the position
        /// with the new info but raises no TradeItemUpdated.
        /// </summary>
        void WaitResponseCloseOrder(long requestId, ResponseCloseOrderHandler ResponseHandler)
        {
            _requestProcessor.WaitResponse(requestId, 150000, e =>
            {
                if (e is ErrorEventArgs)
                {
                    ResponseHandler.Invoke(null, 0, e as ErrorEventArgs);
                    return;
                }

                var responseCloseOrder = (CloseOrderEventArgs)e;
                if (responseCloseOrder.DealerRequestId != 0)
                {
                    ResponseHandler.Invoke(null, responseCloseOrder.DealerRequestId, null);
                    WaitResponseCloseOrder(requestId, ResponseHandler);
                    return;
                }

                var position = TradeItems.FirstOrDefault(ti => ti.Id == responseCloseOrder.Position.Id) as ForexPosition;
                if (position != null)
                {
                    position.UpdatePositionInfo(responseCloseOrder.Position);
                    if (responseCloseOrder.CloseOrderResult != CloseOrderResult.PartialClose)
                        TradeItemRemove(position);
                }

                // The handler gets the position even after it has been removed from the list, or
                // null if it was never held locally.
                ResponseHandler.Invoke(position, 0, null);
            });
        }

        public void RequestUpdatePosition(long positionId, decimal stopLoss, decimal takeProfit, decimal trailingStop, ResponseUpdateOrderHandler ResponseHandler)
        {
            var requestId = _trader.RequestUpdatePositionOrder(positionId, stopLoss, takeProfit, trailingStop);
            WaitResponseUpdatePosition(requestId, positionId, ResponseHandler);
        }

        /// <summary>
        /// Follows the interim pattern. The final response is read as OpenOrderEventArgs, the same
        /// type as an open-order answer, and its Position updates the local item.
        /// </summary>
        void WaitResponseUpdatePosition(long requestId, long positionId, ResponseUpdateOrderHandler ResponseHandler)
        {
            _requestProcessor.WaitResponse(requestId, 150000, e =>
            {
                if (e is ErrorEventArgs)
                {
                    ResponseHandler.Invoke(null, 0, e as ErrorEventArgs);
                    return;
                }

                var responseUpdatePosition = (OpenOrderEventArgs)e;
                if (responseUpdatePosition.DealerRequestId != 0)
                {
                    ResponseHandler.Invoke(null, responseUpdatePosition.DealerRequestId, null);
                    WaitResponseUpdatePosition(requestId, positionId, ResponseHandler);
                    return;
                }

                var position = TradeItems.FirstOrDefault(ti => ti.Id == responseUpdatePosition.Position.Id) as ForexPosition;
                if (position != null)
                {
                    position.UpdatePositionInfo(responseUpdatePosition.Position);
                    TradeItemUpdate(position);
                }

                ResponseHandler.Invoke(position, 0, null);
            });
        }

        public void RequestPendingOrder(TradeCommand command, string symbol, decimal volume, decimal price, decimal stopLoss, decimal takeProfit, decimal trailingStop, string comment, DateTime? expiration, ResponsePendingOrderHandler ResponseHandler)
        {
            var requestId = _trader.RequestPendingOrder(command, symbol, volume, price, stopLoss, takeProfit, trailingStop, comment, expiration);
            WaitResponsePendingOrder(requestId, ResponseHandler);
        }

        /// <summary>
        /// Follows the interim pattern. An existing ForexPendingOrder with the returned Id is
        /// reused; otherwise a new one is created, priced from its symbol if known, and added.
        /// </summary>
        void WaitResponsePendingOrder(long requestId, ResponsePendingOrderHandler ResponseHandler)
        {
            _requestProcessor.WaitResponse(requestId, 150000, e =>
            {
                if (e is ErrorEventArgs)
                {
                    ResponseHandler.Invoke(null, 0, e as ErrorEventArgs);
                    return;
                }

                var responsePendingOrder = (PendingOrderEventArgs)e;
                if (responsePendingOrder.DealerRequestId != 0)
                {
                    ResponseHandler.Invoke(null, responsePendingOrder.DealerRequestId, null);
                    WaitResponsePendingOrder(requestId, ResponseHandler);
                    return;
                }

                var pendingOrder = TradeItems.FirstOrDefault(ti => ti.Id == responsePendingOrder.PendingOrder.Id) as ForexPendingOrder;
                if (pendingOrder == null)
                {
                    var symbol = FindSymbol(responsePendingOrder.PendingOrder.Symbol);
                    pendingOrder = new ForexPendingOrder(responsePendingOrder.PendingOrder, symbol);
                    if (symbol != null)
                        pendingOrder.UpdatePrice(symbol.Bid, symbol.Ask);
                    TradeItemAdd(pendingOrder);
                }

                ResponseHandler.Invoke(pendingOrder, 0, null);
            });
        }

        public void RequestUpdatePendingOrder(long orderId, TradeCommand command, string symbol, decimal volume, decimal price, decimal stopLoss, decimal takeProfit, decimal trailingStop, DateTime? expiration, ResponseUpdatePendingOrderHandler ResponseHandler)
        {
            var requestId = _trader.RequestUpdatePendingOrder(orderId, command, symbol, volume, price, stopLoss, takeProfit, trailingStop, expiration);
            WaitResponseUpdatePendingOrder(requestId, orderId, ResponseHandler);
        }

        /// <summary>
        /// Follows the interim pattern. Only an order already held locally is updated; otherwise
        /// the handler gets null.
        /// </summary>
        void WaitResponseUpdatePendingOrder(long requestId, long orderId, ResponseUpdatePendingOrderHandler ResponseHandler)
        {
            _requestProcessor.WaitResponse(requestId, 150000, e =>
            {
                if (e is ErrorEventArgs)
                {
                    ResponseHandler.Invoke(null, 0, e as ErrorEventArgs);
                    return;
                }

                var responsePendingOrder = (PendingOrderEventArgs)e;
                if (responsePendingOrder.DealerRequestId != 0)
                {
                    ResponseHandler.Invoke(null, responsePendingOrder.DealerRequestId, null);
                    WaitResponseUpdatePendingOrder(requestId, orderId, ResponseHandler);
                    return;
                }

                var pendingOrder = TradeItems.FirstOrDefault(ti => ti.Id == responsePendingOrder.PendingOrder.Id) as ForexPendingOrder;
                if (pendingOrder != null)
                {
                    pendingOrder.UpdatePendingOrderInfo(responsePendingOrder.PendingOrder);
                    TradeItemUpdate(pendingOrder);
                }

                ResponseHandler.Invoke(pendingOrder, 0, null);
            });
        }

        public void RequestRemovePendingOrder(long orderId, ResponseRemovePendingOrderHandler ResponseHandler)
        {
            var requestId = _trader.RequestRemovePendingOrder(orderId);
            WaitResponseRemovePendingOrder(requestId, orderId, ResponseHandler);
        }

        /// <summary>
        /// Follows the interim pattern. The local order is found by the orderId passed to the call,
        /// not from the response, and the handler gets a null item on success as well.
        /// </summary>
        void WaitResponseRemovePendingOrder(long requestId, long orderId, ResponseRemovePendingOrderHandler ResponseHandler)
        {
            _requestProcessor.WaitResponse(requestId, 150000, e =>
            {
                if (e is ErrorEventArgs)
                {
                    ResponseHandler.Invoke(null, 0, e as ErrorEventArgs);
                    return;
                }

                var responsePendingOrder = (PendingOrderEventArgs)e;
                if (responsePendingOrder.DealerRequestId != 0)
                {
                    ResponseHandler.Invoke(null, responsePendingOrder.DealerRequestId, null);
                    WaitResponseRemovePendingOrder(requestId, orderId, ResponseHandler);
                    return;
                }

                var pendingOrder = TradeItems.FirstOrDefault(ti => ti.Id == orderId) as ForexPendingOrder;
                if (pendingOrder != null)
                {
                    TradeItemRemove(pendingOrder);
                }

                ResponseHandler.Invoke(null, 0, null);
            });
        }

        /// <summary>
        /// Combines closed binary positions with closed Forex orders. Forex entries are built with
        /// the operation's time and close price, and operations on unknown symbols are skipped.
        /// </summary>
        public void RequestClosedTrades(DateTime from, DateTime to, ResponseClosedTradesHandler ResponseHandler)
        {
            var requestId = _trader.RequestOperationsLogClosedTrades(from, to);
            _requestProcessor.WaitResponse(requestId, 10000, e =>
            {
                if (e is ErrorEventArgs)
                {
                    ResponseHandler.Invoke(null, e as ErrorEventArgs);
                    return;
                }

                var response = e as OperationHistoryEventArgs;
                var trades = new List<TradeItem>();
                foreach (var operation in response.Operations)
                {
                    if (operation is OperationCloseBinaryPositionInfo)
                    {
                        var positionInfo = (operation as OperationCloseBinaryPositionInfo).PositionInfo;
                        var symbol = FindSymbol(positionInfo.Symbol);
                        if (symbol != null)
                        {
                            trades.Add(new BinaryPosition(positionInfo, symbol));
                        }
                    }
                    else if (operation is OperationCloseOrderInfo)
                    {
                        var operation_ = operation as OperationCloseOrderInfo;
                        var symbol = FindSymbol(operation_.PositionInfo.Symbol);
                        if (symbol != null)
                        {
                            trades.Add(new ForexPosition(operation_.PositionInfo, symbol, operation_.Time, operation_.ClosePrice));
                        }
                    }
                }

                ResponseHandler.Invoke(trades.ToArray(), null);
            });
        }

        /// <summary>
        /// Only deposit operations are kept, each turned into a BalanceOrder from its trade id,
        /// time, amount and comment.
        /// </summary>
        public void RequestBalanceTrades(DateTime from, DateTime to, ResponseClosedTradesHandler ResponseHandler)
        {
            var requestId = _trader.RequestOperationsLogDeposits(from, to);
            _requestProcessor.WaitResponse(requestId, 10000, e =>
            {
                if (e is ErrorEventArgs)
                {
                    ResponseHandler.Invoke(null, e as ErrorEventArgs);
                    return;
                }

                var response = e as OperationHistoryEventArgs;
                var ops = new List<TradeItem>();
                foreach (var operation in response.Operations)
                {
                    if (operation is OperationDepositInfo)
                    {
                        var op = operation as OperationDepositInfo;
                        ops.Add(new BalanceOrder(op.TradeId, op.Time, op.Deposit, op.Comment));
                    }
                }

                ResponseHandler.Invoke(ops.ToArray(), null);
            });
        }

        /// <summary>
        /// The stored _password is not changed here, so later reconnects still send the password
        /// given to Connect.
        /// </summary>
        public void RequestChangePassword(string oldPassword, string newPassword, SuccessOrFailHandler ResponseHandler)
        {
            var requestId = _trader.RequestChangePassword(oldPassword, newPassword);
            _requestProcessor.WaitResponse(requestId, 5000, e =>
            {
                if (e is ErrorEventArgs)
                {
                    ResponseHandler.Invoke(e as ErrorEventArgs);
                    return;
                }

                ResponseHandler.Invoke(null);
            });
        }

        /// <summary>
        /// Each bar's time is rounded to the period in place before the same array is passed to the
        /// handler.
        /// </summary>
        public void RequestQuotationHistory(string symbol, HistoryPeriod period, long count, ResponseQuotationHistoryHandler ResponseHandler)
        {
            var requestId = _trader.RequestQuotationHistory(symbol, period, count);
            _requestProcessor.WaitResponse(requestId, 15000, e =>
            {
                if (e is ErrorEventArgs)
                {
                    ResponseHandler.Invoke(null, e as ErrorEventArgs);
                    return;
                }

                foreach (var q in (e as QuotationHistoryEventArgs).Quotations)
                {
                    q.RoundTime(period);
                }

                ResponseHandler.Invoke((e as QuotationHistoryEventArgs).Quotations, null);
            });
        }
        #endregion
    }
}
