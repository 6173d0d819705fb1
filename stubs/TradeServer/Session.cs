// Stand-in for the platform server's client connection: the server side of DradaRex.Net.Tcp's TcpConnector and
// ChunkBuffer (a big-endian int32 length, then the payload; AES per frame once START_ENCRYPTION is
// answered) and the answer to every request that TcpTrade and TcpTradeClient send.
using System;
using System.IO;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using com.solralio.tradeplatform.commons.protobufs;
using ProtoBuf;

namespace DradaRex.TradeServer
{
    class Session
    {
        // TcpConnector's salt text, so both sides derive the same key from the server key.
        static readonly byte[] Salt = Encoding.UTF8.GetBytes("{" + string.Join("-", new[] { "SALT_PART_1", "SALT_PART_2", "SALT_PART_3", "SALT_PART_4", "SALT_PART_5" }) + "}");

        readonly TcpClient _client;
        readonly NetworkStream _stream;
        readonly Book _book;
        readonly object _sendLock = new object();
        ICryptoTransform _encryptor, _decryptor;
        public Account Account;

        public Session(TcpClient client, Book book)
        {
            _client = client;
            _client.SendTimeout = 5000;
            _stream = client.GetStream();
            _book = book;
        }

        public void Run()
        {
            try
            {
                byte[] frame;
                while ((frame = ReadFrame()) != null)
                {
                    Request request;
                    using (var ms = new MemoryStream(Crypt(_decryptor, frame))) request = Serializer.Deserialize<Request>(ms);
                    Response response;
                    try { lock (_book) response = Answer(request); }
                    catch (NullReferenceException) { response = Error("Request " + request.request_type + " lacks its message."); }
                    catch (Refused e) { response = Error(e.Message); }
                    if (response == null) continue;
                    response.request_id = request.request_id;
                    Send(response);
                    if (request.request_type == RequestResponseType.START_ENCRYPTION && response.response_type == RequestResponseType.START_ENCRYPTION)
                        SetCryptPassword(response.response_start_encryption.encryption_parameters.server_key);
                }
            }
            catch (Exception e) when (e is IOException || e is ProtoException || e is CryptographicException || e is ObjectDisposedException) { }
            finally { Close(); }
        }

        public void Close()
        {
            lock (_book) Account = null;
            _client.Close();
        }

        byte[] ReadFrame()
        {
            byte[] head = ReadExactly(4);
            if (head == null) return null;
            int length = (head[0] << 24) | (head[1] << 16) | (head[2] << 8) | head[3];
            if (length < 0 || length > 1024 * 1024) return null;
            return ReadExactly(length);
        }

        byte[] ReadExactly(int count)
        {
            var buffer = new byte[count];
            for (int read = 0, n; read < count; read += n)
                if ((n = _stream.Read(buffer, read, count - read)) == 0) return null;
            return buffer;
        }

        public void Send(Response response)
        {
            byte[] data;
            using (var ms = new MemoryStream()) { Serializer.Serialize(ms, response); data = ms.ToArray(); }
            try
            {
                lock (_sendLock)
                {
                    data = Crypt(_encryptor, data);
                    var frame = new byte[4 + data.Length];
                    frame[0] = (byte)(data.Length >> 24); frame[1] = (byte)(data.Length >> 16); frame[2] = (byte)(data.Length >> 8); frame[3] = (byte)data.Length;
                    Array.Copy(data, 0, frame, 4, data.Length);
                    _stream.Write(frame, 0, frame.Length);
                }
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is InvalidOperationException) { _client.Close(); }
        }

        // As TcpConnector.SetCryptPassword: PBKDF2 key and IV, AES-256 CBC, each frame on its own.
        void SetCryptPassword(string password)
        {
            var key = new Rfc2898DeriveBytes(password, Salt);
            var aes = new AesManaged { BlockSize = 128, KeySize = 256 };
            aes.Key = key.GetBytes(aes.KeySize / 8);
            aes.IV = key.GetBytes(aes.BlockSize / 8);
            lock (_sendLock) { _encryptor = aes.CreateEncryptor(); _decryptor = aes.CreateDecryptor(); }
        }

        static byte[] Crypt(ICryptoTransform transform, byte[] data)
        {
            if (transform == null) return data;
            using (var ms = new MemoryStream())
            {
                var cs = new CryptoStream(ms, transform, CryptoStreamMode.Write);
                cs.Write(data, 0, data.Length);
                cs.Close();
                return ms.ToArray();
            }
        }

        static Response Error(string text) { return new Response { response_type = RequestResponseType.ERROR, response_error = new Response.ResponseError { error_id = 1, error_description = text } }; }

        Response Answer(Request r)
        {
            switch (r.request_type)
            {
                case RequestResponseType.START_ENCRYPTION:
                    return new Response { response_type = r.request_type, response_start_encryption = new ResponseStartEncryption {
                        type = ResponseStartEncryption.StartEncryptionResponseType.OK, encryption_parameters = new EncryptionParameters { server_key = Guid.NewGuid().ToString("N") } } };
                case RequestResponseType.AUTHENTICATE:
                    Account = _book.Login(r.request_authenticate.login, r.request_authenticate.password);
                    return new Response { response_type = r.request_type, response_authenticate = new ResponseAuthenticate {
                        result = Account == null ? ResponseAuthenticate.AUTHENTICATION_RESULT.LOGIN_FAILED : ResponseAuthenticate.AUTHENTICATION_RESULT.LOGIN_OK,
                        login = r.request_authenticate.login, mt_login = Account == null ? "" : Account.Id.ToString(), server_info = ServerInfo() } };
                case RequestResponseType.CREATE_DEMO_USER:
                    return _book.CreateDemoUser(r.request_create_demo_user);
                case RequestResponseType.SERVER_INFO:
                    return new Response { response_type = r.request_type, response_server_info = new ResponseServerInfo { server_info = ServerInfo() } };
            }
            if (Account == null) return Error("Not logged in.");
            Account a = Account;
            var reply = new Response { response_type = r.request_type };
            switch (r.request_type)
            {
                case RequestResponseType.ACCOUNT_INFO:
                    reply.response_account_info = new ResponseAccountInfo();
                    reply.response_account_info.accounts_info.Add(_book.Info(a));
                    break;
                case RequestResponseType.INSTRUMENT_INFO:
                    reply.response_instrument_info = new ResponseInstrumentInfo();
                    foreach (Instrument i in _book.Market.Instruments)
                        if (!i.Binary) reply.response_instrument_info.instrument_infos.Add(new InstrumentInfo { code = i.Code, description = i.Description, precision = i.Precision,
                            tick_size = Market.L(i.Point), tick_value = Market.L(i.ContractSize * i.Point), lotMin = Market.L(0.01m), lotMax = Market.L(100), lotStep = Market.L(0.01m),
                            instrument_execution = InstrumentExecution.MARKET, trade_mode = InstrumentTradeMode.FULL_ACCESS,
                            base_currency = new CurrencyInfo { code = i.Base, name = i.Base, precision = 2 }, quote_currency = new CurrencyInfo { code = i.Quote, name = i.Quote, precision = 2 } });
                    break;
                case RequestResponseType.POSITION_INFO:
                    reply.response_position_info = new ResponsePositionInfo();
                    reply.response_position_info.position_infos.AddRange(_book.Positions(a));
                    break;
                case RequestResponseType.QUOTATION_HISTORY:
                    Instrument instrument = _book.Market.Find(r.request_quotation_history.symbol);
                    if (instrument == null) return Error("Unknown symbol.");
                    reply.response_quotation_history = new ResponseQuotationHistory();
                    reply.response_quotation_history.quotation_ohlc.AddRange(_book.Market.History(instrument, r.request_quotation_history.time_range, r.request_quotation_history.count));
                    break;
                case RequestResponseType.OPEN_ORDER:
                    reply.response_open_order = _book.OpenOrder(a, r.request_open_order.open_order);
                    break;
                case RequestResponseType.CLOSE_ORDER:
                    reply.response_close_order = _book.CloseOrder(a, r.request_close_order.close_order);
                    break;
                case RequestResponseType.UPDATE_POSITION_ORDER:
                    reply.response_update_position_order = _book.UpdatePosition(a, r.request_update_position_order.update_position_order);
                    break;
                case RequestResponseType.PENDING_ORDER:
                    reply.response_pending_order = _book.PlacePending(a, r.request_pending_order);
                    break;
                case RequestResponseType.UPDATE_PENDING_ORDER:
                    reply.response_update_pending_order = _book.UpdatePending(a, r.request_update_pending_order);
                    break;
                case RequestResponseType.REMOVE_PENDING_ORDER:
                    reply.response_remove_pending_order = new ResponseRemovePendingOrder { type = _book.RemovePending(a, r.request_remove_pending_order.pending_order_id)
                        ? ResponseRemovePendingOrder.ResponseRemovePendingOrderType.ORDER_REMOVED : ResponseRemovePendingOrder.ResponseRemovePendingOrderType.ERROR };
                    break;
                case RequestResponseType.LIST_PENDING_ORDERS:
                    reply.response_list_pending_orders = new ResponseListPendingOrders();
                    reply.response_list_pending_orders.pending_orders.AddRange(_book.PendingOrders(a));
                    break;
                case RequestResponseType.OPERATIONS_LOG:
                    reply.response_operations_log = new ResponseOperationsLog { account_id = a.Id };
                    reply.response_operations_log.operations_log.AddRange(_book.OperationsLog(a, r.request_operations_log));
                    break;
                case RequestResponseType.LIST_CLOBS:
                    reply.response_list_clob_items = new ResponseListClobItems();
                    foreach (var c in a.Clobs) reply.response_list_clob_items.descriptors.Add(new ClobItemDescriptor { key = c.Key, size = c.Value.Length });
                    break;
                case RequestResponseType.LOAD_CLOB:
                    string data;
                    bool found = a.Clobs.TryGetValue(r.request_load_clob_item.key, out data);
                    reply.response_load_clob_item = new ResponseLoadClobItem { response_type = found ? ResponseLoadClobItem.LoadClobItemResponseType.OK : ResponseLoadClobItem.LoadClobItemResponseType.KEY_NOT_FOUND,
                        data = found ? new ClobItem { key = r.request_load_clob_item.key, data = data } : null };
                    break;
                case RequestResponseType.SAVE_CLOB:
                    a.Clobs[r.request_save_clob_item.data.key] = r.request_save_clob_item.data.data ?? "";
                    reply.response_save_clob_item = new ResponseSaveClobItem { response_type = ResponseSaveClobItem.SaveClobItemResponseType.OK };
                    break;
                case RequestResponseType.DELETE_CLOB:
                    reply.response_delete_clob_item = new ResponseDeleteClobItem { response_type = a.Clobs.Remove(r.request_delete_clob_item.key)
                        ? ResponseDeleteClobItem.DeleteClobItemResponseType.OK : ResponseDeleteClobItem.DeleteClobItemResponseType.KEY_NOT_FOUND };
                    break;
                case RequestResponseType.CHANGE_PASSWORD:
                    reply.response_change_password = new ResponseChangePassword { response = _book.ChangePassword(a, r.request_change_password) };
                    break;
                case RequestResponseType.CLIENT_DEALER_CONFIRMATION:
                    return Error("No dealer order " + r.request_client_dealer_confirmation.dealer_order_id + ": every instrument is executed at market.");
                case RequestResponseType.BINARY_OPTIONS_INSTRUMENT_INFO:
                    reply.response_binary_options_instrument_info = new ResponseBinaryOptionsInstrumentInfo();
                    reply.response_binary_options_instrument_info.instrument_infos.AddRange(_book.BinaryInstruments());
                    break;
                case RequestResponseType.BINARY_OPTIONS_EXPIRATION_INFO:
                    if (_book.Market.Find(r.request_binary_options_expiration_info.symbol)?.Binary != true) return Error("Unknown symbol.");
                    reply.response_binary_options_expiration_info = new ResponseBinaryOptionsExpirationInfo();
                    reply.response_binary_options_expiration_info.expiration_infos.AddRange(_book.Expirations());
                    break;
                case RequestResponseType.BINARY_OPTIONS_POSITION_INFO:
                    reply.response_binary_options_positions_info = new ResponseBinaryOptionsPositionsInfo { server_local_unix_time = Book.Now() };
                    reply.response_binary_options_positions_info.positions.AddRange(_book.BinaryPositions(a));
                    break;
                case RequestResponseType.BINARY_OPTIONS_OPEN_ORDER:
                    var o = r.request_binary_options_open_position;
                    reply.response_binary_options_open_position = _book.OpenBinary(a, o.extended_bo_kind != ExtendedBinaryOptionsKind.BO_KIND_UNKNOWN ? o.extended_bo_kind
                        : o.up ? ExtendedBinaryOptionsKind.UP : ExtendedBinaryOptionsKind.DOWN, o.symbol, o.volume, o.seconds, o.range_price_min, o.range_price_max);
                    break;
                case RequestResponseType.BINARY_OPTIONS_MANUAL_CLOSE:
                    reply.response_binary_options_manual_close = new ResponseBinaryOptionsManualClose { type = _book.CloseBinary(a, r.request_binary_options_manual_close.position_id) };
                    break;
                case RequestResponseType.BINARY_OPTIONS_PENDING_ORDERS:
                    reply.response_binary_options_list_pending_orders = new ResponseBinaryOptionsListPendingOrders { server_local_unix_time = Book.Now() };
                    reply.response_binary_options_list_pending_orders.pending_orders.AddRange(_book.BinaryPendingOrders(a));
                    break;
                case RequestResponseType.BINARY_OPTIONS_OPEN_PENDING_ORDER:
                    reply.response_binary_open_pending_order = _book.OpenBinaryPending(a, r.request_binary_options_open_pending_order);
                    break;
                case RequestResponseType.BINARY_OPTIONS_REMOVE_PENDING_ORDER:
                    reply.response_binary_options_remove_pending_order = new ResponseBinaryOptionsRemovePendingOrder { type = _book.RemoveBinaryPending(a, r.request_binary_options_remove_pending_order.order_id)
                        ? ResponseBinaryOptionsRemovePendingOrder.ResponseRemovePendingOrderType.ORDER_REMOVED : ResponseBinaryOptionsRemovePendingOrder.ResponseRemovePendingOrderType.ERROR };
                    break;
                case RequestResponseType.LIST_SUB_ACCOUNTS:
                    reply.response_list_sub_accounts = new ResponseListSubAccounts { response = a.Subs.Count > 0
                        ? ResponseListSubAccounts.ResponseListSubAccountsType.SUCCESS : ResponseListSubAccounts.ResponseListSubAccountsType.ERROR };
                    foreach (Account s in a.Subs) reply.response_list_sub_accounts.sub_accounts.Add(_book.Info(s));
                    break;
                case RequestResponseType.UPDATE_ALLOCATION_AND_SUBACCOUNTS:
                    reply.response_update_allocation_and_subaccounts = _book.UpdateAllocation(a, r.request_update_allocation_and_subaccounts);
                    break;
                case RequestResponseType.LIST_SUB_POSITIONS:
                    reply.response_list_sub_positions = _book.SubPositions(a, r.request_list_sub_positions.master_position_id);
                    break;
                case RequestResponseType.LIST_MAT_LOG:
                    reply.response_list_mat_log = new ResponseListMatLog();
                    reply.response_list_mat_log.mat_log_entries.AddRange(_book.MatLog(a, r.request_list_mat_log));
                    break;
                case RequestResponseType.BALANCE_OPERATION:
                    reply.response_balance_operation = _book.BalanceOperation(a, r.request_balance_operation);
                    break;
                default:
                    return Error("Request " + r.request_type + " is not served.");
            }
            return reply;
        }

        ServerInfo ServerInfo()
        {
            return new ServerInfo { name = "DradaRex local trade server", version = "1.0", server_local_unix_time = Book.Now(), server_gmt_difference = 0,
                bo_supported = true, client_is_money_manager = Account != null && Account.Subs.Count > 0 };
        }
    }
}
