// Stand-in for the platform's trade server state: accounts with passwords and balances, positions,
// pending orders, binary options, the operations log, the key/value store and money-manager
// sub-accounts, all in memory. Every request is answered from this state (see Session).
using System;
using System.Collections.Generic;
using System.Linq;
using com.solralio.tradeplatform.commons.protobufs;
using static DradaRex.TradeServer.Market;
using LogType = com.solralio.tradeplatform.commons.protobufs.AccountLogEntryInfo.AccountLogEntryType;
using PendingType = com.solralio.tradeplatform.commons.protobufs.PendingOrder.PendingOrderType;

namespace DradaRex.TradeServer
{
    class Account
    {
        public long Id;
        public string Login, Password, Email = "", Description = "", PaymentAddress = "", Group = "";
        public bool Demo = true, Enabled = true;
        public decimal Balance, Leverage = 100, PercentOrLot;
        public Account Master;
        public readonly List<Account> Subs = new List<Account>();
        public SubAccountAllocationType Allocation = SubAccountAllocationType.UNKNOWN;
        public bool PreciseMode, EnforceFullAllocation, ProhibitClose;
        public readonly Dictionary<string, string> Clobs = new Dictionary<string, string>();
        public readonly List<AccountLogEntryInfo> Log = new List<AccountLogEntryInfo>();
        public readonly List<MatLogEntry> MatLog = new List<MatLogEntry>();
    }

    class Position
    {
        public long Id, OpenTime, MasterId;
        public Account Account;
        public Instrument Instrument;
        public bool Sell;
        public decimal Volume, OpenPrice, StopLoss, TakeProfit, TrailingStop;
        public string Comment = "";
        public decimal ClosePrice { get { return Sell ? Instrument.Ask : Instrument.Bid; } }
        public decimal Profit(decimal volume) { return Instrument.ToUsd((Sell ? OpenPrice - ClosePrice : ClosePrice - OpenPrice) * volume * Instrument.ContractSize, ClosePrice); }
    }

    // A request the server refuses with an error reply (Session sends its text).
    class Refused : Exception { public Refused(string message) : base(message) { } }

    class Book
    {
        public readonly Market Market;
        readonly List<Account> _accounts = new List<Account>();
        readonly List<Position> _positions = new List<Position>();
        readonly List<Tuple<Account, PendingOrder>> _pending = new List<Tuple<Account, PendingOrder>>();
        readonly List<Tuple<Account, BinaryOptionsPositionInfo>> _binaries = new List<Tuple<Account, BinaryOptionsPositionInfo>>();
        readonly List<Tuple<Account, BinaryOptionsPendingOrderInfo, bool>> _binaryPending = new List<Tuple<Account, BinaryOptionsPendingOrderInfo, bool>>();
        long _nextAccount = 1000, _nextId = 1;
        static readonly long[] ExpirationSeconds = { 5, 60, 300 };
        static readonly decimal[] ProfitParts = { 0.75m, 0.80m, 0.85m };
        const decimal ManualCloseCommission = 0.10m, LossPart = 0m;  // fractions of the stake: kept by the server on early close, returned on a loss

        public Book(Market market)
        {
            Market = market;
            AddAccount("demo", "demo123", 10000m, true);
            AddAccount("trader", "trader123", 50000m, false);
            Account manager = AddAccount("manager", "manager123", 100000m, false);
            manager.Allocation = SubAccountAllocationType.PERCENT;
            foreach (var s in new[] { Tuple.Create("Sub-account A", 20000m, 50m), Tuple.Create("Sub-account B", 10000m, 25m) })
            {
                var sub = new Account { Id = _nextAccount++, Description = s.Item1, Balance = s.Item2, PercentOrLot = s.Item3, Demo = false, Master = manager };
                manager.Subs.Add(sub);
                _accounts.Add(sub);
                AddLog(sub, LogType.DEPOSIT, sub.Balance, null);
            }
        }

        Account AddAccount(string login, string password, decimal balance, bool demo)
        {
            var a = new Account { Id = _nextAccount++, Login = login, Password = password, Balance = balance, Demo = demo, Description = login };
            _accounts.Add(a);
            AddLog(a, LogType.DEPOSIT, balance, null);
            return a;
        }

        public static long Now() { return (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalMilliseconds; }

        // ---- accounts and login ----

        public Account Login(string login, string password)
        {
            return _accounts.FirstOrDefault(a => a.Login != null && (a.Login == login || a.Id.ToString() == login) && a.Password == password);
        }

        public Response CreateDemoUser(RequestCreateDemouser r)
        {
            var reply = new ResponseCreateDemouser { response = ResponseCreateDemouser.ResponseCreateDemouserType.ERROR, login = r.login ?? "" };
            if (!string.IsNullOrEmpty(r.login) && ValidPassword(r.password) && !_accounts.Any(a => a.Login == r.login))
            {
                Account a = AddAccount(r.login, r.password, r.initial_deposit > 0 ? D(r.initial_deposit) : 10000m, true);
                a.Email = r.email ?? "";
                a.Group = r.mt4Group_hint ?? "";
                if (r.leverage > 0) a.Leverage = D(r.leverage);
                reply = new ResponseCreateDemouser { response = ResponseCreateDemouser.ResponseCreateDemouserType.USER_CREATED, login = a.Login, mt_login = a.Id.ToString(),
                    email = a.Email, initial_deposit = L(a.Balance), leverage = L(a.Leverage), currency = "USD" };
            }
            return new Response { response_type = RequestResponseType.CREATE_DEMO_USER, response_create_demo_user = reply };
        }

        static bool ValidPassword(string password) { return password != null && password.Length >= 5; }

        public ResponseChangePassword.ResponseChangePasswordType ChangePassword(Account a, RequestChangePassword r)
        {
            if (r.login != a.Login && r.login != a.Id.ToString()) return ResponseChangePassword.ResponseChangePasswordType.LOGIN_INCORRECT;
            if (r.old_password != a.Password) return ResponseChangePassword.ResponseChangePasswordType.OLD_PASSWORD_INCORRECT;
            if (!ValidPassword(r.new_password)) return ResponseChangePassword.ResponseChangePasswordType.NEW_PASSWORD_INVALID;
            a.Password = r.new_password;
            return ResponseChangePassword.ResponseChangePasswordType.PASSWORD_CHANGED_OK;
        }

        IEnumerable<Position> PositionsOf(Account a) { return _positions.Where(p => p.Account == a); }

        public AccountInfo Info(Account a)
        {
            decimal profit = PositionsOf(a).Sum(p => p.Profit(p.Volume));
            decimal margin = PositionsOf(a).Sum(p => p.Instrument.Margin(p.Volume, p.OpenPrice, a.Leverage));
            decimal equity = a.Balance + profit;
            var info = new AccountInfo { id = a.Id, currency = "USD", demo = a.Demo, enabled = a.Enabled, description = a.Description, payment_address = a.PaymentAddress,
                leverage = L(a.Leverage), balance = L(a.Balance), equity = L(equity), margin = L(margin), free_margin = L(equity - margin),
                margin_level = margin > 0 ? L(equity / margin * 100) : 0, margin_state = AccountInfo.MarginState.OK, currencyMultiplier = 1000000, moneyPrecision = 2,
                enable_expiration_pending_orders = true, master_account = a.Subs.Count > 0, subaccount_percent_or_lot = L(a.PercentOrLot) };
            if (a.Subs.Count > 0)
            {
                info.available_sub_account_allocation_types.AddRange(new[] { SubAccountAllocationType.PERCENT, SubAccountAllocationType.LOTS,
                    SubAccountAllocationType.BALANCE, SubAccountAllocationType.EQUITY, SubAccountAllocationType.FREE_MARGIN });
                info.sub_account_allocation_type = a.Allocation;
                info.precise_mode = a.PreciseMode;
                info.enforce_full_allocation = a.EnforceFullAllocation;
                info.prohibit_sub_account_close_positions = a.ProhibitClose;
            }
            return info;
        }

        decimal FreeMargin(Account a) { return Market.D(Info(a).free_margin); }

        AccountLogEntryInfo AddLog(Account a, LogType type, decimal balanceChange, Action<AccountLogEntryInfo> fill)
        {
            var e = new AccountLogEntryInfo { entry_id = _nextId++, timestamp = Now(), operation_type = type, balance = L(a.Balance), balance_change = L(balanceChange) };
            fill?.Invoke(e);
            a.Log.Add(e);
            return e;
        }

        void AddMatLog(Account master, string message)
        {
            master.MatLog.Add(new MatLogEntry { log_id = _nextId++, timestamp = Now(), message = message });
        }

        public List<AccountLogEntryInfo> OperationsLog(Account a, RequestOperationsLog r)
        {
            var list = a.Log.Where(e => (r.start_timestamp == 0 || e.timestamp >= r.start_timestamp) && (r.stop_timestamp == 0 || e.timestamp <= r.stop_timestamp)
                && (r.include_filter.Count == 0 || r.include_filter.Contains(e.operation_type))).ToList();
            if (r.count > 0 && list.Count > r.count) list.RemoveRange(0, list.Count - (int)r.count);
            return list;
        }

        public ResponseBalanceOperation BalanceOperation(Account a, RequestBalanceOperation r)
        {
            decimal amount = D(r.amount);
            if (amount == 0 || amount < 0 && -amount > FreeMargin(a))
                return new ResponseBalanceOperation { type = ResponseBalanceOperation.ResponseBalanceOperationType.ERROR, info_string = amount == 0 ? "Amount is zero." : "Not enough free margin." };
            a.Balance += amount;
            AddLog(a, LogType.DEPOSIT, amount, e => e.client_log_entry = r.payment_address ?? "");
            return new ResponseBalanceOperation { type = ResponseBalanceOperation.ResponseBalanceOperationType.SUCCESS, info_string = "Balance " + a.Balance.ToString("0.00") };
        }

        // ---- positions ----

        public PositionInfo Info(Position p)
        {
            return new PositionInfo { id = p.Id, account_id = p.Account.Id, symbol = p.Instrument.Code, sell = p.Sell, volume = L(p.Volume), open_time = p.OpenTime,
                open_price = L(p.OpenPrice), margin = L(p.Instrument.Margin(p.Volume, p.OpenPrice, p.Account.Leverage)), current_price = L(p.ClosePrice),
                profit = L(p.Profit(p.Volume)), stop_loss = L(p.StopLoss), take_profit = L(p.TakeProfit), trailing_stop = L(p.TrailingStop),
                master_position_id = p.MasterId, comment = p.Comment, has_sub_positions = _positions.Any(s => s.MasterId == p.Id) };
        }

        public List<PositionInfo> Positions(Account a) { return PositionsOf(a).Select(Info).ToList(); }

        public ResponseOpenOrder OpenOrder(Account a, OpenOrder o, bool checkStops = true)
        {
            var reply = new ResponseOpenOrder { open_order = o };
            Instrument i = Market.Find(o.symbol);
            decimal volume = D(o.volume);
            if (i == null || i.Binary || volume < 0.01m || volume > 100m || volume % 0.01m != 0)
                reply.type = ResponseOpenOrder.OpenOrderResponseType.REJECTED;
            else if (i.Margin(volume, o.sell ? i.Bid : i.Ask, a.Leverage) > FreeMargin(a))
                reply.type = ResponseOpenOrder.OpenOrderResponseType.NOT_ENOUGH_FREEMARGIN;
            else
            {
                if (checkStops) CheckStops(o.sell, o.sell ? i.Ask : i.Bid, o.stop_loss, o.take_profit);
                Position p = Open(a, i, o.sell, volume, D(o.stop_loss), D(o.take_profit), D(o.trailing_stop), o.comment, 0);
                reply.type = ResponseOpenOrder.OpenOrderResponseType.POSITION_OPENED;
                reply.position = Info(p);
                if (a.Subs.Count > 0) Allocate(a, p);
            }
            AddLog(a, LogType.OPEN_ORDER, 0, e => e.response_open_order = reply);
            return reply;
        }

        // A stop loss or take profit (0: none) lies on its side of the price it is reached from: a buy's
        // stop below and its take profit above, a sell's the other way round. The phone maps this text.
        static void CheckStops(bool sell, decimal price, long sl, long tp)
        {
            if (sl > 0 && (sell ? D(sl) <= price : D(sl) >= price) || tp > 0 && (sell ? D(tp) >= price : D(tp) <= price)) throw new Refused("Invalid SL/TP");
        }

        Position Open(Account a, Instrument i, bool sell, decimal volume, decimal sl, decimal tp, decimal ts, string comment, long masterId)
        {
            var p = new Position { Id = _nextId++, Account = a, Instrument = i, Sell = sell, Volume = volume, OpenPrice = sell ? i.Bid : i.Ask, OpenTime = Now(),
                StopLoss = sl, TakeProfit = tp, TrailingStop = ts, Comment = comment ?? "", MasterId = masterId };
            _positions.Add(p);
            return p;
        }

        // Money manager: each enabled sub-account gets its share of the master's new position.
        void Allocate(Account master, Position p)
        {
            foreach (Account sub in master.Subs.Where(s => s.Enabled))
            {
                decimal share;
                switch (master.Allocation)
                {
                    case SubAccountAllocationType.PERCENT: share = p.Volume * sub.PercentOrLot / 100; break;
                    case SubAccountAllocationType.LOTS: share = sub.PercentOrLot; break;
                    case SubAccountAllocationType.EQUITY: share = p.Volume * D(Info(sub).equity) / D(Info(master).equity); break;
                    case SubAccountAllocationType.FREE_MARGIN: share = p.Volume * FreeMargin(sub) / Math.Max(FreeMargin(master), 1); break;
                    default: share = p.Volume * sub.Balance / master.Balance; break;
                }
                share = Math.Floor(share * 100) / 100;
                if (share < 0.01m || p.Instrument.Margin(share, p.OpenPrice, sub.Leverage) > FreeMargin(sub)) continue;
                Position s = Open(sub, p.Instrument, p.Sell, share, p.StopLoss, p.TakeProfit, p.TrailingStop, p.Comment, p.Id);
                AddMatLog(master, string.Format("Position {0} {1} {2} {3}: {4} lots to {5} (position {6})", p.Id, p.Instrument.Code, p.Sell ? "sell" : "buy", p.Volume, share, sub.Description, s.Id));
            }
        }

        // Closes volume of a position (all when volume is 0 or more than it holds) at the current price.
        ResponseCloseOrder Close(Position p, decimal volume, ResponseCloseOrder.CloseOrderResponseType reason)
        {
            if (volume <= 0 || volume >= p.Volume) volume = p.Volume;
            bool partial = volume < p.Volume;
            decimal price = p.ClosePrice, profit = p.Profit(volume);
            PositionInfo info = Info(p);
            info.current_price = L(price);
            if (partial) info.profit = L(p.Profit(p.Volume - volume));  // the part that stays open; the log's reader derives the closed part
            else info.profit = L(profit);
            var reply = new ResponseCloseOrder { type = partial ? ResponseCloseOrder.CloseOrderResponseType.PARTIAL_CLOSE : reason, position = info,
                close_order = new CloseOrder { position_id = p.Id, volume = L(volume), price = L(price) }, actual_close_price = L(price), actual_close_order_profit = L(profit) };
            foreach (Position s in _positions.Where(s => s.MasterId == p.Id).ToList())
            {
                decimal share = partial ? Math.Floor(s.Volume * volume / p.Volume * 100) / 100 : 0;
                if (partial && share == 0) continue;
                ResponseCloseOrder sub = Close(s, share, reason);
                AddMatLog(p.Account, string.Format("Sub-position {0} of {1} closed: {2} lots, profit {3:0.00}", s.Id, s.Account.Description, D(sub.close_order.volume), D(sub.actual_close_order_profit)));
            }
            p.Account.Balance += profit;
            if (partial) p.Volume -= volume; else _positions.Remove(p);
            AddLog(p.Account, partial ? LogType.PARTIAL_CLOSE_ORDER : LogType.CLOSE_ORDER, profit, e => e.response_close_order = reply);
            // The reply itself carries the position as it stands after a partial close, what stays open of it.
            if (partial) { reply = ProtoBuf.Serializer.DeepClone(reply); reply.position = Info(p); }
            return reply;
        }

        public ResponseCloseOrder CloseOrder(Account a, CloseOrder o)
        {
            Position p = o.sub_account_id != 0
                ? _positions.FirstOrDefault(s => s.Id == o.position_id && s.Account.Id == o.sub_account_id && s.Account.Master == a)
                : _positions.FirstOrDefault(s => s.Id == o.position_id && s.Account == a);
            if (p == null) return new ResponseCloseOrder { type = ResponseCloseOrder.CloseOrderResponseType.ERROR, close_order = o, error_message = "Position not found." };
            return Close(p, D(o.volume), ResponseCloseOrder.CloseOrderResponseType.POSITION_CLOSED);
        }

        public ResponseUpdatePositionOrder UpdatePosition(Account a, UpdatePositionOrder u)
        {
            Position p = _positions.FirstOrDefault(s => s.Id == u.position_id && s.Account == a);
            var reply = new ResponseUpdatePositionOrder { type = ResponseUpdatePositionOrder.UpdatePositionOrderResponseType.ERROR, update_position_order = u };
            if (p == null) { reply.error_message = "Position not found."; return reply; }
            CheckStops(p.Sell, p.ClosePrice, u.new_stop_loss, u.new_take_profit);
            p.StopLoss = D(u.new_stop_loss); p.TakeProfit = D(u.new_take_profit); p.TrailingStop = D(u.new_trailing_stop);
            foreach (Position s in _positions.Where(s => s.MasterId == p.Id)) { s.StopLoss = p.StopLoss; s.TakeProfit = p.TakeProfit; s.TrailingStop = p.TrailingStop; }
            reply.type = ResponseUpdatePositionOrder.UpdatePositionOrderResponseType.POSITION_UPDATED;
            reply.position = Info(p);
            AddLog(a, LogType.UPDATE_ORDER, 0, e => e.response_update_position_order = reply);
            return reply;
        }

        public ResponseListSubPositions SubPositions(Account a, long masterId)
        {
            Position p = _positions.FirstOrDefault(s => s.Id == masterId && s.Account == a);
            if (p == null) return new ResponseListSubPositions { type = ResponseListSubPositions.ResponseListSubPositionsType.ERROR, master_position = new PositionInfo { symbol = "" } };
            var reply = new ResponseListSubPositions { type = a.Subs.Count > 0 ? ResponseListSubPositions.ResponseListSubPositionsType.SUCCESS : ResponseListSubPositions.ResponseListSubPositionsType.NON_MANAGED_POSITION, master_position = Info(p) };
            reply.sub_positions.AddRange(_positions.Where(s => s.MasterId == p.Id).Select(Info));
            return reply;
        }

        // ---- pending orders ----

        public List<PendingOrder> PendingOrders(Account a) { return _pending.Where(t => t.Item1 == a).Select(t => t.Item2).ToList(); }

        static bool IsSell(PendingType t) { return t == PendingType.SELL_LIMIT || t == PendingType.SELL_STOP || t == PendingType.SELL_STOP_LIMIT; }

        public ResponsePendingOrder PlacePending(Account a, RequestPendingOrder r)
        {
            Instrument i = Market.Find(r.pending_open_order.symbol);
            decimal volume = D(r.pending_open_order.volume);
            if (i == null || i.Binary || volume < 0.01m || volume > 100m || volume % 0.01m != 0 || r.pending_open_order.price <= 0)
                return new ResponsePendingOrder { type = ResponsePendingOrder.PendingOrderResponseType.ERROR, error_message = "Invalid order." };
            var type = (PendingType)(int)r.type;
            CheckStops(IsSell(type), D(r.pending_open_order.price), r.pending_open_order.stop_loss, r.pending_open_order.take_profit);
            r.pending_open_order.sell = IsSell(type);
            var order = new PendingOrder { pending_order_id = _nextId++, type = type, initialPrice = L(IsSell(type) ? i.Bid : i.Ask),
                pending_open_order = r.pending_open_order, stopLimitPrice = r.stopLimitPrice, expiration_time = r.expiration_time };
            _pending.Add(Tuple.Create(a, order));
            AddLog(a, LogType.PENDING_ORDER, 0, e => e.pending_order = order);
            return new ResponsePendingOrder { type = ResponsePendingOrder.PendingOrderResponseType.ORDER_SCHEDULED, pending_order = order };
        }

        public ResponseUpdatePendingOrder UpdatePending(Account a, RequestUpdatePendingOrder r)
        {
            var t = _pending.FirstOrDefault(x => x.Item1 == a && x.Item2.pending_order_id == r.pending_order_id);
            if (t == null || Market.Find(r.pending_open_order.symbol) == null)
                return new ResponseUpdatePendingOrder { type = ResponseUpdatePendingOrder.PendingOrderResponseType.ERROR, error_message = "Order not found." };
            CheckStops(IsSell((PendingType)(int)r.type), D(r.pending_open_order.price), r.pending_open_order.stop_loss, r.pending_open_order.take_profit);
            PendingOrder order = t.Item2;
            order.type = (PendingType)(int)r.type;
            r.pending_open_order.sell = IsSell(order.type);
            r.pending_open_order.comment = order.pending_open_order.comment;
            order.pending_open_order = r.pending_open_order;
            order.stopLimitPrice = r.stopLimitPrice;
            order.expiration_time = r.expiration_time;
            AddLog(a, LogType.UPDATE_PENDING_ORDER, 0, e => e.pending_order = order);
            return new ResponseUpdatePendingOrder { type = ResponseUpdatePendingOrder.PendingOrderResponseType.ORDER_SCHEDULED, pending_order = order };
        }

        public bool RemovePending(Account a, long id)
        {
            var t = _pending.FirstOrDefault(x => x.Item1 == a && x.Item2.pending_order_id == id);
            if (t == null) return false;
            _pending.Remove(t);
            AddLog(a, LogType.REMOVE_PENDING_ORDER, 0, e => e.pending_order = t.Item2);
            return true;
        }

        // ---- binary options ----

        public List<BinaryOptionsInstrumentInfo> BinaryInstruments()
        {
            return Market.Instruments.Where(i => i.Binary).Select(i =>
            {
                var info = new BinaryOptionsInstrumentInfo { symbol = i.Code, precision = i.Precision, min_volume = L(1), max_volume = L(1000), step_volume = L(1), pending_orders_enabled = true };
                info.enabled_extended_operations.AddRange(new[] { ExtendedBinaryOptionsKind.UP, ExtendedBinaryOptionsKind.DOWN, ExtendedBinaryOptionsKind.BIG,
                    ExtendedBinaryOptionsKind.SMALL, ExtendedBinaryOptionsKind.EVEN, ExtendedBinaryOptionsKind.ODD, ExtendedBinaryOptionsKind.RANGE });
                info.expiration_infos.AddRange(Expirations());
                return info;
            }).ToList();
        }

        public List<BinaryOptionsExpirationInfo> Expirations()
        {
            // Each period is offered for the direction games and, with its range limits in points, for the range game.
            return new[] { false, true }.SelectMany(range => ExpirationSeconds.Select((s, n) => new BinaryOptionsExpirationInfo { period_seconds = s, profit_part = L(ProfitParts[n]), loss_percent = L(LossPart),
                manual_close_commission_percent = L(ManualCloseCommission), range_expiration = range, range_offset = range ? 20 : 0, range_min = range ? 10 : 0, range_max = range ? 100 : 0,
                payout_range_min = range ? L(ProfitParts[n]) : 0, payout_range_max = range ? L(ProfitParts[n]) : 0 })).ToList();
        }

        public List<BinaryOptionsPositionInfo> BinaryPositions(Account a) { return _binaries.Where(t => t.Item1 == a).Select(t => t.Item2).ToList(); }

        public ResponseBinaryOptionsOpenPosition OpenBinary(Account a, ExtendedBinaryOptionsKind kind, string symbol, long volume, long seconds, long min, long max)
        {
            var reply = new ResponseBinaryOptionsOpenPosition { type = ResponseBinaryOptionsOpenPosition.BinaryOptionsOpenOrderResponseType.ERROR, server_local_unix_time = Now() };
            Instrument i = Market.Find(symbol);
            int n = Array.IndexOf(ExpirationSeconds, seconds);
            decimal stake = D(volume);
            if (i == null || !i.Binary || n < 0 || kind == ExtendedBinaryOptionsKind.BO_KIND_UNKNOWN || stake < 1 || stake > 1000 || stake % 1 != 0 || kind == ExtendedBinaryOptionsKind.RANGE && min >= max)
            {
                reply.type = ResponseBinaryOptionsOpenPosition.BinaryOptionsOpenOrderResponseType.REJECTED;
                reply.error_message = "Invalid option.";
                return reply;
            }
            if (stake > FreeMargin(a))
            {
                reply.type = ResponseBinaryOptionsOpenPosition.BinaryOptionsOpenOrderResponseType.REJECTED;
                reply.error_message = "Not enough free margin.";
                return reply;
            }
            long now = Now();
            var p = new BinaryOptionsPositionInfo { position_id = _nextId++, up = kind == ExtendedBinaryOptionsKind.UP, symbol = symbol, open_time = now, expire_time = now + seconds * 1000,
                open_price = L(i.Bid), volume = volume, potential_payout = L(stake * (1 + ProfitParts[n])), type = BinaryOptionsPositionInfo.BinaryOptionsPositionType.LIVE,
                manual_close_commission_percent = L(ManualCloseCommission), manualCloseMode = BinaryOptionsPositionInfo.BinaryOptionsPositionManualCloseMode.STATIC,
                profit_part = L(ProfitParts[n]), loss_percent = L(LossPart), extended_bo_kind = kind, account_id = a.Id, range_price_min = min, range_price_max = max };
            _binaries.Add(Tuple.Create(a, p));
            a.Balance -= stake;
            reply.type = ResponseBinaryOptionsOpenPosition.BinaryOptionsOpenOrderResponseType.POSITION_OPENED;
            reply.position = p;
            AddLog(a, LogType.BINARY_OPTIONS_OPEN_ORDER, -stake, e => e.response_binary_options_open_position = reply);
            return reply;
        }

        // Settles an option against the bid. Its profit field carries the payout, as the clients read it
        // (their profit is payout minus stake): the stake with its winnings on a win, only its loss part on
        // a loss, the stake on a draw, the stake less the commission on an early close.
        void Settle(Account a, BinaryOptionsPositionInfo p, decimal bid, int precision, bool manual)
        {
            long close = L(bid), digit = (long)(bid * (decimal)Math.Pow(10, precision)) % 10;
            bool? win;
            switch (p.extended_bo_kind)
            {
                case ExtendedBinaryOptionsKind.UP: win = close == p.open_price ? (bool?)null : close > p.open_price; break;
                case ExtendedBinaryOptionsKind.DOWN: win = close == p.open_price ? (bool?)null : close < p.open_price; break;
                case ExtendedBinaryOptionsKind.BIG: win = digit >= 5; break;
                case ExtendedBinaryOptionsKind.SMALL: win = digit < 5; break;
                case ExtendedBinaryOptionsKind.EVEN: win = digit % 2 == 0; break;
                case ExtendedBinaryOptionsKind.ODD: win = digit % 2 == 1; break;
                default: win = close >= p.range_price_min && close <= p.range_price_max; break;
            }
            decimal stake = D(p.volume);
            decimal payout = manual ? stake - stake * ManualCloseCommission : win == true ? stake + stake * D(p.profit_part) : win == false ? stake * D(p.loss_percent) : stake;
            p.type = payout > stake ? BinaryOptionsPositionInfo.BinaryOptionsPositionType.WIN : payout < stake ? BinaryOptionsPositionInfo.BinaryOptionsPositionType.LOSS : BinaryOptionsPositionInfo.BinaryOptionsPositionType.DRAW;
            p.profit = L(payout);
            p.close_price = close;
            p.close_time = Now();
            a.Balance += payout;
            AddLog(a, LogType.BINARY_OPTIONS_CLOSE_ORDER, payout, e => e.binary_options_closed_position = p);
        }

        public ResponseBinaryOptionsManualClose.BinaryOptionsManualCloseType CloseBinary(Account a, long id)
        {
            var t = _binaries.FirstOrDefault(x => x.Item1 == a && x.Item2.position_id == id && x.Item2.type == BinaryOptionsPositionInfo.BinaryOptionsPositionType.LIVE);
            if (t == null) return a.Log.Any(e => e.binary_options_closed_position?.position_id == id)
                ? ResponseBinaryOptionsManualClose.BinaryOptionsManualCloseType.POSITION_ALREADY_EXPIRED : ResponseBinaryOptionsManualClose.BinaryOptionsManualCloseType.ERROR;
            Instrument i = Market.Find(t.Item2.symbol);
            Settle(a, t.Item2, i.Bid, i.Precision, true);
            return ResponseBinaryOptionsManualClose.BinaryOptionsManualCloseType.POSITION_CLOSED;
        }

        public List<BinaryOptionsPendingOrderInfo> BinaryPendingOrders(Account a) { return _binaryPending.Where(t => t.Item1 == a).Select(t => t.Item2).ToList(); }

        public ResponseBinaryOptionsOpenPendingOrder OpenBinaryPending(Account a, RequestBinaryOptionsOpenPendingOrder r)
        {
            Instrument i = Market.Find(r.symbol);
            var reply = new ResponseBinaryOptionsOpenPendingOrder { type = ResponseBinaryOptionsOpenPendingOrder.ResponseOpenPendingOrderType.REJECTED, server_local_unix_time = Now() };
            if (i == null || !i.Binary || Array.IndexOf(ExpirationSeconds, r.period_seconds) < 0 || r.extended_bo_kind == ExtendedBinaryOptionsKind.BO_KIND_UNKNOWN || r.extended_bo_kind == ExtendedBinaryOptionsKind.RANGE || D(r.volume) < 1 || D(r.volume) > 1000 || r.open_price <= 0)
            {
                reply.error_message = "Invalid order.";
                return reply;
            }
            var order = new BinaryOptionsPendingOrderInfo { pending_order_id = _nextId++, extended_bo_kind = r.extended_bo_kind, symbol = r.symbol, open_time = Now(),
                open_price = r.open_price, volume = r.volume, period_seconds = r.period_seconds, account_id = a.Id };
            _binaryPending.Add(Tuple.Create(a, order, r.open_price > L(i.Bid)));
            reply.type = ResponseBinaryOptionsOpenPendingOrder.ResponseOpenPendingOrderType.POSITION_OPENED;
            reply.order = order;
            return reply;
        }

        public bool RemoveBinaryPending(Account a, long id) { return _binaryPending.RemoveAll(t => t.Item1 == a && t.Item2.pending_order_id == id) > 0; }

        // ---- money manager ----

        public ResponseUpdateAllocationAndSubAccounts UpdateAllocation(Account a, RequestUpdateAllocationAndSubAccounts r)
        {
            var error = new ResponseUpdateAllocationAndSubAccounts { response = ResponseUpdateAllocationAndSubAccounts.ResponseUpdateAllocationAndSubAccountsType.ERROR };
            if (a.Subs.Count == 0 || r.subaccounts_to_update.Any(u => a.Subs.All(s => s.Id != u.sub_account_id))
                || !Info(a).available_sub_account_allocation_types.Contains(r.allocation_type)) return error;
            if (r.enforce_full_allocation && r.allocation_type == SubAccountAllocationType.PERCENT
                && a.Subs.Sum(s => r.subaccounts_to_update.FirstOrDefault(u => u.sub_account_id == s.Id) is SubAccountUpdateInfo u ? (u.enabled ? D(u.percent_or_lot) : 0) : (s.Enabled ? s.PercentOrLot : 0)) != 100) return error;
            a.Allocation = r.allocation_type;
            a.PreciseMode = r.precise_mode;
            a.EnforceFullAllocation = r.enforce_full_allocation;
            a.ProhibitClose = r.prohibit_sub_account_close_positions;
            foreach (SubAccountUpdateInfo u in r.subaccounts_to_update)
            {
                Account s = a.Subs.First(x => x.Id == u.sub_account_id);
                s.Enabled = u.enabled;
                s.PercentOrLot = D(u.percent_or_lot);
                AddMatLog(a, string.Format("{0}: {1}, {2} {3}", s.Description, s.Enabled ? "enabled" : "disabled", s.PercentOrLot, r.allocation_type));
            }
            AddMatLog(a, "Allocation " + r.allocation_type);
            var reply = new ResponseUpdateAllocationAndSubAccounts { response = ResponseUpdateAllocationAndSubAccounts.ResponseUpdateAllocationAndSubAccountsType.SUCCESS };
            reply.sub_accounts.AddRange(a.Subs.Select(Info));
            return reply;
        }

        public List<MatLogEntry> MatLog(Account a, RequestListMatLog r)
        {
            var list = a.MatLog.Where(e => (r.from_timestamp == 0 || e.timestamp >= r.from_timestamp) && (r.to_timestamp == 0 || e.timestamp <= r.to_timestamp)).ToList();
            if (r.max_count > 0 && list.Count > r.max_count) list.RemoveRange(0, list.Count - (int)r.max_count);
            return list;
        }

        // ---- each tick: stops, limits, pending prices, option expiry ----

        public void OnTick(long now)
        {
            foreach (Position p in _positions.Where(p => p.MasterId == 0).ToList())
            {
                if (!_positions.Contains(p)) continue;
                decimal price = p.ClosePrice;
                bool stop = p.StopLoss > 0 && (p.Sell ? price >= p.StopLoss : price <= p.StopLoss);
                bool take = p.TakeProfit > 0 && (p.Sell ? price <= p.TakeProfit : price >= p.TakeProfit);
                if (stop || take) Close(p, 0, stop ? ResponseCloseOrder.CloseOrderResponseType.STOP_LOSS : ResponseCloseOrder.CloseOrderResponseType.TAKE_PROFIT);
            }
            foreach (var t in _pending.ToList())
            {
                PendingOrder o = t.Item2;
                Instrument i = Market.Find(o.pending_open_order.symbol);
                decimal price = D(o.pending_open_order.price), ask = i.Ask, bid = i.Bid;
                bool hit = o.type == PendingType.BUY_LIMIT ? ask <= price : o.type == PendingType.SELL_LIMIT ? bid >= price
                    : o.type == PendingType.BUY_STOP || o.type == PendingType.BUY_STOP_LIMIT ? ask >= price : bid <= price;
                if (o.expiration_time != 0 && now >= o.expiration_time) RemovePending(t.Item1, o.pending_order_id);
                else if (hit && (o.type == PendingType.BUY_STOP_LIMIT || o.type == PendingType.SELL_STOP_LIMIT) && o.stopLimitPrice > 0)
                {
                    // The stop price was reached: the order waits on as a limit order at its stop-limit price.
                    o.type = o.type == PendingType.BUY_STOP_LIMIT ? PendingType.BUY_LIMIT : PendingType.SELL_LIMIT;
                    o.pending_open_order.price = o.stopLimitPrice;
                }
                else if (hit)
                {
                    _pending.Remove(t);
                    // Its stops were checked against its price when it was placed.
                    OpenOrder(t.Item1, new OpenOrder { symbol = i.Code, sell = IsSell(o.type), volume = o.pending_open_order.volume, price = L(IsSell(o.type) ? bid : ask),
                        stop_loss = o.pending_open_order.stop_loss, take_profit = o.pending_open_order.take_profit, trailing_stop = o.pending_open_order.trailing_stop,
                        comment = o.pending_open_order.comment }, false);
                }
            }
            // Settled options stay listed with their result for a minute, as the clients expect.
            _binaries.RemoveAll(t => t.Item2.type != BinaryOptionsPositionInfo.BinaryOptionsPositionType.LIVE && t.Item2.close_time < now - Minute);
            foreach (var t in _binaries.Where(t => t.Item2.type == BinaryOptionsPositionInfo.BinaryOptionsPositionType.LIVE && t.Item2.expire_time <= now).ToList())
            {
                Instrument i = Market.Find(t.Item2.symbol);
                Settle(t.Item1, t.Item2, i.Bid, i.Precision, false);
            }
            foreach (var t in _binaryPending.ToList())
            {
                Instrument i = Market.Find(t.Item2.symbol);
                if (t.Item3 ? L(i.Bid) < t.Item2.open_price : L(i.Bid) > t.Item2.open_price) continue;
                _binaryPending.Remove(t);
                // The option keeps the order's id, by which the clients follow the filled order.
                BinaryOptionsPositionInfo filled = OpenBinary(t.Item1, t.Item2.extended_bo_kind, t.Item2.symbol, t.Item2.volume, t.Item2.period_seconds, 0, 0).position;
                if (filled != null) filled.position_id = t.Item2.pending_order_id;
            }
        }
    }
}
