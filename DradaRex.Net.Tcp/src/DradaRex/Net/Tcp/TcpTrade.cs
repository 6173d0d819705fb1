using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using com.solralio.tradeplatform.commons.protobufs;
using DradaRex.Core;
using DradaRex.Net.Tcp.Localization;
using CloseOrderEventArgs = DradaRex.Core.CloseOrderEventArgs;
using ErrorEventArgs = DradaRex.Core.ErrorEventArgs;
using OpenOrderEventArgs = DradaRex.Core.OpenOrderEventArgs;
using PendingOrderEventArgs = DradaRex.Core.PendingOrderEventArgs;
using PendingOrdersListEventArgs = DradaRex.Core.PendingOrdersListEventArgs;
using AccountInfoEventArgs = DradaRex.Core.AccountInfoEventArgs;
using PositionInfoEventArgs = DradaRex.Core.PositionInfoEventArgs;
using InstrumentInfoEventArgs = DradaRex.Core.InstrumentInfoEventArgs;
using QuotationHistoryEventArgs = DradaRex.Core.QuotationHistoryEventArgs;
using ClobDataEventArgs = DradaRex.Core.ClobDataEventArgs;
using ClobsListEventArgs = DradaRex.Core.ClobsListEventArgs;
using OperationHistoryEventArgs = DradaRex.Core.OperationHistoryEventArgs;
using OperationCloseOrderInfo = DradaRex.Core.OperationCloseOrderInfo;
using OperationOpenOrderInfo = DradaRex.Core.OperationOpenOrderInfo;
using OperationPendingOrderInfo = DradaRex.Core.OperationPendingOrderInfo;
using OperationUpdateOrderInfo = DradaRex.Core.OperationUpdateOrderInfo;
using OperationClientLogEntryInfo = DradaRex.Core.OperationClientLogEntryInfo;
using OperationDepositInfo = DradaRex.Core.OperationDepositInfo;
using QuotationInfo = DradaRex.Core.QuotationInfo;
using AccountInfo = DradaRex.Core.AccountInfo;
using PositionInfo = DradaRex.Core.PositionInfo;
using ServerInfo = DradaRex.Core.ServerInfo;
using InstrumentInfo = DradaRex.Core.InstrumentInfo;
using PendingOrderInfo = DradaRex.Core.PendingOrderInfo;

namespace DradaRex.Net.Tcp
{
    public class TcpTrade : TradeBase
    {
        #region Members

        private const int TradeServerDefaultPort = 4520;

        private TcpConnector _serverConnector;
        private ServerInfo _serverInfo;
        private string _clientName;
        private long _requestCount = 1;
        private long _requestEncryption;
        private bool _authenticated;
        #endregion //Members

        #region Construction

        public TcpTrade(string clientName)
        {
            _clientName = clientName;
            _serverConnector = new TcpConnector();
            _serverConnector.Connected += Connector_Connected;
            _serverConnector.Disconnected += Connector_Disconnected;
            _serverConnector.Failed += Connector_Failed;
            _serverConnector.DataReceived += Connector_DataReceived;
        }

        public TcpTrade(string clientName, System.Windows.Threading.Dispatcher dispatcher):this(clientName)
        {
            Dispatcher = dispatcher;
        }

        #endregion //Construction

        #region Properties

        public override String ServerName
        {
            get
            {
                if (!_serverConnector.IsConnected)
                    return String.Empty;
                return _serverConnector.ServerName;
            }
        }

        public override DradaRex.Core.ServerInfo ServerInfo
        {
            get { return _serverInfo; }
        }

        public override long TotalBytesSent
        {
            get { return _serverConnector.TotalBytesSent; }
        }

        public override long TotalBytesRecieved
        {
            get { return _serverConnector.TotalBytesRecieved; }
        }

        #endregion //Properties

        #region Event Handlers

        private void Connector_Connected(object sender, ResultEventArgs e)
        {
            if (e.Error != null)
            {
                OnConnected(new LoginEventArgs(e.Error));
                return;
            }
            var request = new Request { request_type = RequestResponseType.START_ENCRYPTION };

            // The encryption handshake is the first request on a fresh connection. Login waits for
            // its response, see ProcessResponse. The send is posted to Dispatcher, which must be
            // set before connecting.
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() => SendRequest(request)));
        }

        private void Connector_Disconnected(object sender, EventArgs e)
        {
            // Server info belongs to one connection and is cleared so stale values are not reused
            // after a reconnect.
            _serverInfo = null;
            // OnDisconnected is raised only for a session that got past login. Drops during the
            // handshake are reported through OnConnected or not at all.
            if (_authenticated)
            {
                _authenticated = false;
                OnDisconnected();
            }
        }

        private void Connector_DataReceived(object sender, DataReceivedEventArgs e)
        {
            try
            {
                Response response = ProtoBufSerializer.FromByteArray<Response>(e.Data);

                ProcessResponse(response);
            }
            catch (ProtoBuf.ProtoException)
            {
                LoggerWrite(LogItemType.Error, "Connector_DataReceived", Strings.MSG_WrongDataReceived);
                Disconnect();
            }
            catch (EndOfStreamException)
            {
                LoggerWrite(LogItemType.Error, "Connector_DataReceived", Strings.MSG_WrongDataReceived);
                Disconnect();
            }
            catch (OverflowException)
            {
                LoggerWrite(LogItemType.Error, "Connector_DataReceived", Strings.MSG_WrongDataReceived);
                Disconnect();
            }
            catch (Exception ex)
            {
                LoggerWrite(LogItemType.Error, "Connector_DataReceived", ex.ToString());
            }
        }

        private void Connector_Failed(object sender, ResultEventArgs e)
        {
            // Once logged in, a failure is only logged; before that, it completes the pending
            // connect as a failed login.
            if (_authenticated)
                LoggerWrite(LogItemType.Error, string.Empty, e.Error.Message);
            else
                OnConnected(new LoginEventArgs(e.Error));
        }

        #endregion //Event Handlers

        #region Event Methods

        private void LoggerWrite(LogItemType type, string method, string message)
        {
            // Logger calls are posted to the Dispatcher thread because the connector raises its
            // events on its own threads.
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() => Logger.Write(type, method, message)));
        }

        #endregion //Event Methods

        #region Private Methods

        private long SendRequest(Request request)
        {
            // The id is used up even when nothing is sent, so ids stay unique. The caller gets an
            // id back in both cases.
            request.request_id = _requestCount++;
            if (_serverConnector.IsConnected)
            {
                // The encryption request id is kept only when the request is actually sent, so
                // ProcessResponse can tell which response answers it. It is kept before sending,
                // as the response may be processed on the connector's thread before SendData returns.
                if (request.request_type == RequestResponseType.START_ENCRYPTION)
                    _requestEncryption = request.request_id;

                _serverConnector.SendData(ProtoBufSerializer.ToByteArray(request));
            }
            return request.request_id;
        }

        private void ProcessResponse(Response response)
        {
            try
            {
                switch (response.response_type)
                {
                    case RequestResponseType.ERROR:
                        ProcessErrorResponse(response);
                        break;
                    case RequestResponseType.REDIRECT:
                        ProcessRedirectResponse(response);
                        break;
                    case RequestResponseType.START_ENCRYPTION:
                        ProcessStartEncryptionResponse(response);
                        break;
                    case RequestResponseType.CREATE_DEMO_USER:
                        ProcessCreateDemoUserResponse(response);
                        break;
                    case RequestResponseType.AUTHENTICATE:
                        ProcessAuthenticateResponse(response);
                        break;
                    case RequestResponseType.TICK:
                        ProcessTickResponse(response);
                        break;
                    case RequestResponseType.SERVER_INFO:
                        ProcessServerInfoResponse(response);
                        break;
                    case RequestResponseType.ACCOUNT_INFO:
                        ProcessAccountInfoResponse(response);
                        break;
                    case RequestResponseType.INSTRUMENT_INFO:
                        ProcessInstrumentInfoResponse(response);
                        break;
                    case RequestResponseType.POSITION_INFO:
                        ProcessPositionInfoResponse(response);
                        break;
                    case RequestResponseType.QUOTATION_HISTORY:
                        ProcessQuotationHistoryResponse(response);
                        break;
                    case RequestResponseType.OPEN_ORDER:
                        ProcessOpenOrderResponse(response);
                        break;
                    case RequestResponseType.CLOSE_ORDER:
                        ProcessCloseOrderResponse(response);
                        break;
                    case RequestResponseType.UPDATE_POSITION_ORDER:
                        ProcessUpdatePositionOrderResponse(response);
                        break;
                    case RequestResponseType.PENDING_ORDER:
                        ProcessPendingOrderResponse(response);
                        break;
                    case RequestResponseType.UPDATE_PENDING_ORDER:
                        ProcessUpdatePendingOrderResponse(response);
                        break;
                    case RequestResponseType.REMOVE_PENDING_ORDER:
                        ProcessRemovePendingOrderResponse(response);
                        break;
                    case RequestResponseType.LIST_PENDING_ORDERS:
                        ProcessListPendingOrdersResponse(response);
                        break;
                    case RequestResponseType.LIST_CLOBS:
                        ProcessListClobsResponse(response);
                        break;
                    case RequestResponseType.LOAD_CLOB:
                        ProcessLoadClobResponse(response);
                        break;
                    case RequestResponseType.SAVE_CLOB:
                        ProcessSaveClobResponse(response);
                        break;
                    case RequestResponseType.DELETE_CLOB:
                        ProcessDeleteClobResponse(response);
                        break;
                    case RequestResponseType.OPERATIONS_LOG:
                        ProcessOperationsLogResponse(response);
                        break;
                    case RequestResponseType.LIST_SUB_ACCOUNTS:
                        ProcessMatSubAccountsResponse(response);
                        break;
                    case RequestResponseType.CHANGE_PASSWORD:
                        ProcessChangePasswordResponse(response);
                        break;
                    case RequestResponseType.DEALER_PROPOSAL:
                        ProcessDealerProposalResponse(response);
                        break;
                    case RequestResponseType.BINARY_OPTIONS_INSTRUMENT_INFO:
                        ProcessBinaryInstrumentInfoResponse(response);
                        break;
                    case RequestResponseType.BINARY_OPTIONS_EXPIRATION_INFO:
                        ProcessBinaryExpirationInfoResponse(response);
                        break;
                    case RequestResponseType.BINARY_OPTIONS_POSITION_INFO:
                        ProcessBinaryPositionInfoResponse(response);
                        break;
                    case RequestResponseType.BINARY_OPTIONS_OPEN_ORDER:
                        ProcessBinaryOpenPositionResponse(response);
                        break;
                    case RequestResponseType.BINARY_OPTIONS_MANUAL_CLOSE:
                        ProcessBinaryClosePositionResponse(response);
                        break;
                    case RequestResponseType.UPDATE_ALLOCATION_AND_SUBACCOUNTS:
                        ProcessUpdateMatSubAccountsResponse(response);
                        break;
                    case RequestResponseType.LIST_SUB_POSITIONS:
                        ProcessMatSubPositionsResponse(response);
                        break;
                    case RequestResponseType.LIST_MAT_LOG:
                        ProcessMatActivityLogResponse(response);
                        break;
                    case RequestResponseType.BALANCE_OPERATION:
                        ProcessBalanceOperationResponse(response);
                        break;
                }

                // This runs after the switch, so the START_ENCRYPTION handler has already set the
                // key before the login or demo-user request goes out. Resetting the id to -1 makes
                // sure a later response cannot send the login a second time.
                if (response.request_id == _requestEncryption)
                {
                    _requestEncryption = -1;
                    // On a redirect the new connection starts encryption again; this check skips
                    // the login step if the session is already authenticated.
                    if (!_authenticated)
                        SendAuthenticateRequest();
                }

            }
            catch (Exception ex)
            {
                LoggerWrite(LogItemType.Error, "ProcessResponse", ex.ToString());
            }
        }

        #endregion //Private Methods

        #region ITrade Members

        public override void Connect(string server, string login, string password)
        {
            // Any earlier session is dropped before the new connection starts.
            Disconnect();

            int port = TradeServerDefaultPort;
            // Only the form "host:port" is split. A string with no colon, or with more than one,
            // is passed whole and uses the default port.
            string[] parts = server.Split(':');
            if (parts.Length == 2)
            {
                server = parts[0];
                if (!int.TryParse(parts[1], out port))
                {
                    OnConnected(new LoginEventArgs(new Exception(Strings.MSG_WrongPortNumber)));
                    return;
                }
            }

            // The LoginInfo travels as the connector's user token. SendAuthenticateRequest reads
            // it back once encryption is up.
            _serverConnector.Connect(server, port, new LoginInfo { Login = login, Password = password });
        }

        public override void Disconnect()
        {
            _serverConnector.Disconnect();
        }


        public override void CreateDemoUser(string server, string login, string password, string email, string group)
        {
            Disconnect();

            int port = TradeServerDefaultPort;
            string[] parts = server.Split(':');
            if (parts.Length == 2)
            {
                server = parts[0];
                if (!int.TryParse(parts[1], out port))
                {
                    OnConnected(new LoginEventArgs(new Exception(Strings.MSG_WrongPortNumber)));
                    return;
                }
            }

            // A DemoUserInfo token makes the post-encryption step send CREATE_DEMO_USER instead of
            // AUTHENTICATE.
            _serverConnector.Connect(server, port, new DemoUserInfo
            {
                Login = login,
                Password = password,
                Email = email,
                Group = group
            });
        }

        public void SendAuthenticateRequest()
        {
            // Exactly one of the two branches matches, depending on the token type passed to
            // Connect or CreateDemoUser.
            LoginInfo loginInfo = _serverConnector.UserToken as LoginInfo;
            if (loginInfo != null)
            {
                var request = new Request
                                  {
                                      request_type = RequestResponseType.AUTHENTICATE,
                                      request_authenticate = new RequestAuthenticate
                                                                 {
                                                                     login = loginInfo.Login,
                                                                     password = loginInfo.Password,
                                                                     client_version = _clientName,
                                                                     client_support_instant_orders = false
                                                                 }
                                  };

                Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() => SendRequest(request)));
            }

            DemoUserInfo demouserInfo = _serverConnector.UserToken as DemoUserInfo;
            if (demouserInfo != null)
            {
                var request = new Request
                                  {
                                      request_type = RequestResponseType.CREATE_DEMO_USER,
                                      request_create_demo_user = new RequestCreateDemouser
                                                                 {
                                                                     login = demouserInfo.Login,
                                                                     password = demouserInfo.Password,
                                                                     email = demouserInfo.Email,
                                                                     mt4Group_hint = demouserInfo.Group
                                                                 }
                                  };

                Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() => SendRequest(request)));
            }
        }

        private void ProcessErrorResponse(Response response)
        {
            // Before login completes, a server error is reported as a failed connect rather than
            // as the reply to a request.
            if (_authenticated)
                OnGotResponse(new ErrorEventArgs(response.request_id, response.response_error.error_description));
            else
                OnConnected(new LoginEventArgs(new Exception(response.response_error.error_description)));
        }

        private void ProcessRedirectResponse(Response response)
        {
            string host = response.response_redirect.host;
            int port = response.response_redirect.port;
            // "*" means the same host on the given port.
            if (host == "*")
                host = _serverConnector.ServerName;

            // The token is read before Disconnect, and the same login or demo data is reused, so
            // the handshake repeats on the new server.
            Object userToken = _serverConnector.UserToken;
            Disconnect();
            _serverConnector.Connect(host, port, userToken);
        }

        private void ProcessStartEncryptionResponse(Response response)
        {
            // Any result other than OK leaves the connector without a key. The login request is
            // still sent from ProcessResponse.
            if (response.response_start_encryption.type == ResponseStartEncryption.StartEncryptionResponseType.OK)
                _serverConnector.SetCryptPassword(response.response_start_encryption.encryption_parameters.server_key);
        }

        private void ProcessCreateDemoUserResponse(Response response)
        {
            // Every result other than USER_CREATED is reported as an existing account.
            if (response.response_create_demo_user.response == ResponseCreateDemouser.ResponseCreateDemouserType.USER_CREATED)
                OnDemoUserCreated(new ResultEventArgs());
            else
                OnDemoUserCreated(new ResultEventArgs(new Exception(Strings.MSG_AccountAlreadyExists)));
        }

        private void ProcessAuthenticateResponse(Response response)
        {
            // _authenticated controls how errors, failures and disconnects are reported from here
            // on.
            if (response.response_authenticate.result == ResponseAuthenticate.AUTHENTICATION_RESULT.LOGIN_OK)
            {
                _authenticated = true;
                OnConnected(
                    new LoginEventArgs(response.response_authenticate.login, response.response_authenticate.mt_login));
            }
            else
            {
                _authenticated = false;
                OnConnected(new LoginEventArgs(new Exception(Strings.MSG_InvalidLoginOrPassword)));
            }
        }

        private void ProcessTickResponse(Response response)
        {
            foreach (QuotationTick quoteTick in response.response_tick.quotation_tick)
            {
                OnTick(new TickEventArgs(quoteTick.symbol, ProtocolLongToDecimal(quoteTick.bid), ProtocolLongToDecimal(quoteTick.ask), DateTimeFromUnixTime(quoteTick.timestamp)));
            }
        }

        public override long RequestServerInfo()
        {
            var request = new Request { request_type = RequestResponseType.SERVER_INFO };
            return SendRequest(request);
        }

        private void ProcessServerInfoResponse(Response response)
        {
            // The GMT difference is narrowed to int. It is kept as TimeZone and used later to
            // estimate the server clock.
            _serverInfo = new ServerInfo(
                    response.response_server_info.server_info.name,
                    response.response_server_info.server_info.version,
                    DateTimeFromUnixTime(response.response_server_info.server_info.server_local_unix_time),
                    (int)response.response_server_info.server_info.server_gmt_difference);

            OnGotResponse(new ServerInfoEventArgs(response.request_id, _serverInfo));
        }

        public override long RequestAccountInfo()
        {
            var request = new Request { request_type = RequestResponseType.ACCOUNT_INFO };
            return SendRequest(request);
        }

        private void ProcessAccountInfoResponse(Response response)
        {
            var list = new List<AccountInfo>();
            // The multiplier is taken from the first account only and is set before any account is
            // converted below. An empty list leaves it unchanged.
            if (response.response_account_info.accounts_info.Count > 0)
            {
                SetCurrencyMultiplier(ProtocolLongToDecimal(response.response_account_info.accounts_info[0].currencyMultiplier));
            }
            for (int i = 0; i < response.response_account_info.accounts_info.Count; i++)
            {
                AccountInfo accountInfo = NewAccountInfo(response.response_account_info.accounts_info[i]);
                list.Add(accountInfo);
            }
            OnGotResponse(new AccountInfoEventArgs(response.request_id, list.ToArray()));
        }

        public override long RequestInstrumentsInfo()
        {
            var request = new Request { request_type = RequestResponseType.INSTRUMENT_INFO };
            return SendRequest(request);
        }

        private void ProcessInstrumentInfoResponse(Response response)
        {
            var list = new List<InstrumentInfo>();
            for (int i = 0; i < response.response_instrument_info.instrument_infos.Count; i++)
            {
                var info = new InstrumentInfo(response.response_instrument_info.instrument_infos[i].code,
                    response.response_instrument_info.instrument_infos[i].description,
                    response.response_instrument_info.instrument_infos[i].long_only,
                    response.response_instrument_info.instrument_infos[i].precision,
                    ProtocolLongToDecimal(response.response_instrument_info.instrument_infos[i].tick_size),
                    ProtocolLongToDecimal(response.response_instrument_info.instrument_infos[i].tick_value),
                    ProtocolLongToDecimal(response.response_instrument_info.instrument_infos[i].lotMin),
                    ProtocolLongToDecimal(response.response_instrument_info.instrument_infos[i].lotMax),
                    ProtocolLongToDecimal(response.response_instrument_info.instrument_infos[i].lotStep),
                    response.response_instrument_info.instrument_infos[i].limit_stop_level,
                    response.response_instrument_info.instrument_infos[i].mt4_spread_difference,
                    Convert(response.response_instrument_info.instrument_infos[i].instrument_execution),
                    Convert(response.response_instrument_info.instrument_infos[i].trade_mode));
                list.Add(info);
            }
            OnGotResponse(new InstrumentInfoEventArgs(response.request_id, list.ToArray()));
        }

        public override long RequestPositionsInfo()
        {
            var request = new Request { request_type = RequestResponseType.POSITION_INFO };
            return SendRequest(request);
        }

        private void ProcessPositionInfoResponse(Response response)
        {
            var list = new List<PositionInfo>();
            for (int i = 0; i < response.response_position_info.position_infos.Count; i++)
            {
                PositionInfo positionInfo = NewPositionInfo(response.response_position_info.position_infos[i]);
                list.Add(positionInfo);
            }
            OnGotResponse(new PositionInfoEventArgs(response.request_id, list.ToArray()));
        }

        public override long RequestQuotationHistory(string symbol, HistoryPeriod period, long count)
        {
            var request = new Request
                              {
                                  request_type = RequestResponseType.QUOTATION_HISTORY,
                                  request_quotation_history = new RequestQuotationHistory
                                                                  {
                                                                      symbol = symbol,
                                                                      count = count,
                                                                      time_range = (RequestQuotationHistory.OHLCRange)((int)period >= 0 && (int)period <= 9 ? (int)period + 100 : 110)
                                                                  }
                              };
            return SendRequest(request);
        }

        private void ProcessQuotationHistoryResponse(Response response)
        {
            var list = new List<DradaRex.Core.QuotationInfo>();
            foreach (QuotationOHLC item in response.response_quotation_history.quotation_ohlc)
            {
                var quotationInfo = new QuotationInfo(
                    ProtocolLongToDecimal(item.open),
                    ProtocolLongToDecimal(item.high),
                    ProtocolLongToDecimal(item.low),
                    ProtocolLongToDecimal(item.close),
                    item.volume,
                    DateTimeFromUnixTime(item.timestamp));
                list.Add(quotationInfo);
            }
            OnGotResponse(new QuotationHistoryEventArgs(response.request_id, list.ToArray()));
        }

        public override long RequestOpenOrder(TradeCommand command, String symbol, decimal volume, decimal price, decimal stopLoss,
            decimal takeProfit, decimal trailingStop, String comment)
        {
            var request = new Request
                              {
                                  request_type = RequestResponseType.OPEN_ORDER,
                                  request_open_order = new RequestOpenOrder
                                                           {
                                                               open_order = new com.solralio.tradeplatform.commons.protobufs.OpenOrder
                                                                                {
                                                                                    sell = command == TradeCommand.Sell,
                                                                                    symbol = symbol,
                                                                                    volume = DecimalToProtocolLong(volume),
                                                                                    price = DecimalToProtocolLong(price),
                                                                                    stop_loss = DecimalToProtocolLong(stopLoss),
                                                                                    take_profit = DecimalToProtocolLong(takeProfit),
                                                                                    trailing_stop = DecimalToProtocolLong(trailingStop),
                                                                                    comment = comment
                                                                                }
                                                           }
                              };

            return SendRequest(request);
        }

        private void ProcessOpenOrderResponse(Response response)
        {
            // POSITION_OPENED and SENT_TO_DEALER are the two success outcomes. The second carries
            // only a dealer order id, not a position.
            if (response.response_open_order.type == ResponseOpenOrder.OpenOrderResponseType.POSITION_OPENED)
            {
                PositionInfo positionInfo = NewPositionInfo(response.response_open_order.position);
                OnGotResponse(new OpenOrderEventArgs(response.request_id, positionInfo));
            }
            else if (response.response_open_order.type == ResponseOpenOrder.OpenOrderResponseType.SENT_TO_DEALER)
            {
                long dealerOrderId = response.response_open_order.dealer_order_id;
                OnGotResponse(new OpenOrderEventArgs(response.request_id, dealerOrderId));
            }
            else
            {
                // Result codes not listed below keep the generic error text.
                string message = Strings.ERR_Error;
                switch (response.response_open_order.type)
                {
                    case ResponseOpenOrder.OpenOrderResponseType.REJECTED:
                        message = Strings.ERR_Rejected;
                        break;
                    case ResponseOpenOrder.OpenOrderResponseType.TIMEOUT:
                        message = Strings.ERR_Timeout;
                        break;
                    case ResponseOpenOrder.OpenOrderResponseType.FORBIDDEN:
                        message = Strings.ERR_Forbidden;
                        break;
                    case ResponseOpenOrder.OpenOrderResponseType.MARGIN_CALL:
                        message = Strings.ERR_MarginCall;
                        break;
                    case ResponseOpenOrder.OpenOrderResponseType.STOP_OUT:
                        message = Strings.ERR_StopOut;
                        break;
                    case ResponseOpenOrder.OpenOrderResponseType.NOT_ENOUGH_FREEMARGIN:
                        message = Strings.ERR_NotEnoughFreeMargin;
                        break;
                }
                OnGotResponse(new ErrorEventArgs(response.request_id, message));
            }
        }

        public override long RequestCloseOrder(long orderId, decimal volume, decimal price)
        {
            var request = new Request
                              {
                                  request_type = RequestResponseType.CLOSE_ORDER,
                                  request_close_order = new RequestCloseOrder
                                                            {
                                                                close_order = new com.solralio.tradeplatform.commons.protobufs.CloseOrder
                                                                                  {
                                                                                      position_id = orderId,
                                                                                      volume = DecimalToProtocolLong(volume),
                                                                                      price = DecimalToProtocolLong(price)
                                                                                  }
                                                            }
                              };

            return SendRequest(request);
        }

        public override long RequestCloseSubOrder(long subAccountId, long orderId, decimal volume, decimal price)
        {
            var request = new Request
            {
                request_type = RequestResponseType.CLOSE_ORDER,
                request_close_order = new RequestCloseOrder
                {
                    close_order = new com.solralio.tradeplatform.commons.protobufs.CloseOrder
                    {
                        position_id = orderId,
                        sub_account_id = subAccountId,
                        volume = DecimalToProtocolLong(volume),
                        price = DecimalToProtocolLong(price)
                    }
                }
            };

            return SendRequest(request);
        }

        private void ProcessCloseOrderResponse(Response response)
        {
            // Every result other than ERROR and SENT_TO_DEALER carries a position, and
            // its type is mapped to a close reason.
            if (response.response_close_order.type == ResponseCloseOrder.CloseOrderResponseType.ERROR)
            {
                OnGotResponse(new ErrorEventArgs(response.request_id, Strings.ERR_Error));
            }
            else if (response.response_close_order.type == ResponseCloseOrder.CloseOrderResponseType.SENT_TO_DEALER)
            {
                long dealerOrderId = response.response_close_order.dealer_order_id;
                OnGotResponse(new CloseOrderEventArgs(response.request_id, dealerOrderId));
            }
            else
            {
                PositionInfo positionInfo = NewPositionInfo(response.response_close_order.position);
                CloseOrderResult result = Convert(response.response_close_order.type);
                OnGotResponse(new CloseOrderEventArgs(response.request_id, positionInfo, result));
            }
        }

        public override long RequestUpdatePositionOrder(long positionId, decimal stopLoss, decimal takeProfit, decimal trailingStop)
        {
            var request = new Request
                              {
                                  request_type = RequestResponseType.UPDATE_POSITION_ORDER,
                                  request_update_position_order = new RequestUpdatePositionOrder
                                                                      {
                                                                          update_position_order =
                                                                              new com.solralio.tradeplatform.commons.protobufs.UpdatePositionOrder
                                                                                  {
                                                                                      position_id = positionId,
                                                                                      new_stop_loss = DecimalToProtocolLong(stopLoss),
                                                                                      new_take_profit = DecimalToProtocolLong(takeProfit),
                                                                                      new_trailing_stop = DecimalToProtocolLong(trailingStop),
                                                                                  }
                                                                      }
                              };

            return SendRequest(request);
        }

        private void ProcessUpdatePositionOrderResponse(Response response)
        {
            if (response.response_update_position_order.type == ResponseUpdatePositionOrder.UpdatePositionOrderResponseType.ERROR)
            {
                OnGotResponse(new ErrorEventArgs(response.request_id, Strings.ERR_Error));
            }
            else if (response.response_update_position_order.type == ResponseUpdatePositionOrder.UpdatePositionOrderResponseType.SENT_TO_DEALER)
            {
                long dealerOrderId = response.response_update_position_order.dealer_order_id;
                // An update of a position is reported with the same argument type as an open.
                OnGotResponse(new OpenOrderEventArgs(response.request_id, dealerOrderId));
            }
            else
            {
                PositionInfo positionInfo = NewPositionInfo(response.response_update_position_order.position);
                OnGotResponse(new OpenOrderEventArgs(response.request_id, positionInfo));
            }
        }

        public override long RequestPendingOrder(TradeCommand command, String symbol, decimal volume, decimal price, decimal stopLoss,
            decimal takeProfit, decimal trailingStop, String comment, DateTime? expiration)
        {
            var request = new Request
                              {
                                  request_type = RequestResponseType.PENDING_ORDER,
                                  request_pending_order = new RequestPendingOrder
                                                              {
                                                                 type = (RequestPendingOrder.PendingOrderType)Convert(command),
                                                                 pending_open_order = new com.solralio.tradeplatform.commons.protobufs.OpenOrder
                                                                                          {
                                                                                              sell = command == TradeCommand.SellLimit || command == TradeCommand.SellStop || command == TradeCommand.SellStopLimit,
                                                                                              symbol = symbol,
                                                                                              volume = DecimalToProtocolLong(volume),
                                                                                              price = DecimalToProtocolLong(price),
                                                                                              stop_loss = DecimalToProtocolLong(stopLoss),
                                                                                              take_profit = DecimalToProtocolLong(takeProfit),
                                                                                              trailing_stop = DecimalToProtocolLong(trailingStop),
                                                                                              comment = comment
                                                                                          },
                                                                  expiration_time = UnixTimeFromDateTime(expiration)
                                                              }
                              };

            return SendRequest(request);
        }

        private void ProcessPendingOrderResponse(Response response)
        {
            if (response.response_pending_order.type == ResponsePendingOrder.PendingOrderResponseType.ERROR)
            {
                OnGotResponse(new ErrorEventArgs(response.request_id, Strings.ERR_Error));
            }
            else if (response.response_pending_order.type == ResponsePendingOrder.PendingOrderResponseType.SENT_TO_DEALER)
            {
                long dealerOrderId = response.response_pending_order.dealer_order_id;
                OnGotResponse(new PendingOrderEventArgs(response.request_id, dealerOrderId));
            }
            else
            {
                PendingOrderInfo pendingOrderInfo = NewPendingOrderInfo(response.response_pending_order.pending_order);
                OnGotResponse(new PendingOrderEventArgs(response.request_id, pendingOrderInfo));
            }
        }

        public override long RequestUpdatePendingOrder(long orderId, TradeCommand command, String symbol, decimal volume, decimal price,
            decimal stopLoss, decimal takeProfit, decimal trailingStop, DateTime? expiration)
        {
            // The order type travels twice: as the type field, and as the sell flag inside the
            // order body.
            var request = new Request
                              {
                                  request_type = RequestResponseType.UPDATE_PENDING_ORDER,
                                  request_update_pending_order = new RequestUpdatePendingOrder
                                                              {
                                                                  type = Convert(command),
                                                                  pending_order_id = orderId,
                                                                  pending_open_order = new com.solralio.tradeplatform.commons.protobufs.OpenOrder
                                                                                          {
                                                                                              symbol = symbol,
                                                                                              sell = command == TradeCommand.SellLimit || command == TradeCommand.SellStop || command == TradeCommand.SellStopLimit,
                                                                                              volume = DecimalToProtocolLong(volume),
                                                                                              price = DecimalToProtocolLong(price),
                                                                                              stop_loss = DecimalToProtocolLong(stopLoss),
                                                                                              take_profit = DecimalToProtocolLong(takeProfit),
                                                                                              trailing_stop = DecimalToProtocolLong(trailingStop)
                                                                                          },
                                                                  expiration_time = UnixTimeFromDateTime(expiration)
                                                              }
                              };

            return SendRequest(request);
        }

        private void ProcessUpdatePendingOrderResponse(Response response)
        {
            if (response.response_update_pending_order.type == ResponseUpdatePendingOrder.PendingOrderResponseType.ERROR)
            {
                OnGotResponse(new ErrorEventArgs(response.request_id, Strings.ERR_Error));
            }
            else if (response.response_update_pending_order.type == ResponseUpdatePendingOrder.PendingOrderResponseType.SENT_TO_DEALER)
            {
                long dealerOrderId = response.response_update_pending_order.dealer_order_id;
                OnGotResponse(new PendingOrderEventArgs(response.request_id, dealerOrderId));
            }
            else
            {
                PendingOrderInfo pendingOrderInfo = NewPendingOrderInfo(response.response_update_pending_order.pending_order);
                OnGotResponse(new PendingOrderEventArgs(response.request_id, pendingOrderInfo));
            }
        }

        public override long RequestRemovePendingOrder(long orderId)
        {
            var request = new Request
                              {
                                  request_type = RequestResponseType.REMOVE_PENDING_ORDER,
                                  request_remove_pending_order = new RequestRemovePendingOrder
                                                                     {
                                                                         pending_order_id = orderId
                                                                     }
                              };

            return SendRequest(request);
        }

        private void ProcessRemovePendingOrderResponse(Response response)
        {
            if (response.response_remove_pending_order.type == ResponseRemovePendingOrder.ResponseRemovePendingOrderType.ORDER_REMOVED)
            {
                // A successful removal carries no order data, so the info is null.
                OnGotResponse(new PendingOrderEventArgs(response.request_id, (PendingOrderInfo)null));
            }
            else if (response.response_remove_pending_order.type == ResponseRemovePendingOrder.ResponseRemovePendingOrderType.SENT_TO_DEALER)
            {
                long dealerOrderId = response.response_remove_pending_order.dealer_order_id;
                OnGotResponse(new PendingOrderEventArgs(response.request_id, dealerOrderId));
            }
            else
            {
                OnGotResponse(new ErrorEventArgs(response.request_id, Strings.ERR_Error));
            }
        }

        public override long RequestListPendingOrders()
        {
            var request = new Request { request_type = RequestResponseType.LIST_PENDING_ORDERS };

            return SendRequest(request);
        }

        private void ProcessListPendingOrdersResponse(Response response)
        {
            var list = new List<DradaRex.Core.PendingOrderInfo>();
            foreach (PendingOrder item in response.response_list_pending_orders.pending_orders)
            {
                DradaRex.Core.PendingOrderInfo order = NewPendingOrderInfo(item);
                list.Add(order);
            }
            OnGotResponse(new PendingOrdersListEventArgs(response.request_id, list.ToArray()));
        }

        public override long RequestListClobs()
        {
            var request = new Request { request_type = RequestResponseType.LIST_CLOBS };

            return SendRequest(request);
        }

        private void ProcessListClobsResponse(Response response)
        {
            var list = new List<String>();
            foreach (ClobItemDescriptor item in response.response_list_clob_items.descriptors)
            {
                list.Add(item.key);
            }
            OnGotResponse(new ClobsListEventArgs(response.request_id, list.ToArray()));
        }

        public override long RequestLoadClob(String key)
        {
            var request = new Request
                              {
                                  request_type = RequestResponseType.LOAD_CLOB,
                                  request_load_clob_item = new RequestLoadClobItem
                                                               {
                                                                  key = key
                                                               }
                              };

            return SendRequest(request);
        }

        private void ProcessLoadClobResponse(Response response)
        {
            if (response.response_load_clob_item.response_type == ResponseLoadClobItem.LoadClobItemResponseType.OK)
            {
                OnGotResponse(new ClobDataEventArgs(response.request_id, response.response_load_clob_item.data.key, response.response_load_clob_item.data.data));
            }
            else
            {
                String message = Strings.ERR_Error;
                if (response.response_load_clob_item.response_type == ResponseLoadClobItem.LoadClobItemResponseType.KEY_NOT_FOUND)
                    message = Strings.MSG_KeyNotFound;
                OnGotResponse(new ErrorEventArgs(response.request_id, message));
            }
        }

        public override long RequestSaveClob(String key, String data)
        {
            var request = new Request
                              {
                                  request_type = RequestResponseType.SAVE_CLOB,
                                  request_save_clob_item = new RequestSaveClobItem
                                                               {
                                                                   data = new ClobItem
                                                                              {
                                                                                  key = key,
                                                                                  data = data
                                                                              }
                                                               }
                              };

            return SendRequest(request);
        }

        private void ProcessSaveClobResponse(Response response)
        {
            if (response.response_save_clob_item.response_type == ResponseSaveClobItem.SaveClobItemResponseType.OK)
                OnGotResponse(new SuccessEventArgs(response.request_id));
            else
                OnGotResponse(new ErrorEventArgs(response.request_id, Strings.ERR_Error));
        }

        public override long RequestDeleteClob(String key)
        {
            var request = new Request
                              {
                                  request_type = RequestResponseType.DELETE_CLOB,
                                  request_delete_clob_item = new RequestDeleteClobItem
                                                                 {
                                                                     key = key
                                                                 }
                              };

            return SendRequest(request);
        }

        private void ProcessDeleteClobResponse(Response response)
        {
            if (response.response_delete_clob_item.response_type == ResponseDeleteClobItem.DeleteClobItemResponseType.OK)
            {
                OnGotResponse(new SuccessEventArgs(response.request_id));
            }
            else
            {
                String message = Strings.ERR_Error;
                if (response.response_delete_clob_item.response_type == ResponseDeleteClobItem.DeleteClobItemResponseType.KEY_NOT_FOUND)
                    message = Strings.MSG_KeyNotFound;
                OnGotResponse(new ErrorEventArgs(response.request_id, message));
            }
        }

        public override long RequestOperationsLog(long count)
        {
            var request = new Request
            {
                request_type = RequestResponseType.OPERATIONS_LOG,
                request_operations_log = new RequestOperationsLog
                {
                    count = count
                }
            };

            return SendRequest(request);
        }

        private void ProcessOperationsLogResponse(Response response)
        {
            var list = new List<DradaRex.Core.OperationInfo>();
            foreach (AccountLogEntryInfo item in response.response_operations_log.operations_log)
            {
                // Entries whose type matches none of the checks below stay null and are left out
                // of the result.
                DradaRex.Core.OperationInfo operationInfo = null;

                if (item.operation_type == AccountLogEntryInfo.AccountLogEntryType.CLIENT_LOG_ENTRY)
                {
                    // Client log entries marked "BO" become binary-option entries; all others stay
                    // plain client entries.
                    if (item.client_log_entry_type_override == "BO")
                        operationInfo = new OperationBinaryOptionInfo(item.entry_id, DateTimeFromUnixTime(item.timestamp), item.client_log_entry);
                    else
                        operationInfo = new OperationClientLogEntryInfo(item.entry_id, DateTimeFromUnixTime(item.timestamp), item.client_log_entry);
                }

                if (item.operation_type == AccountLogEntryInfo.AccountLogEntryType.DEPOSIT)
                    operationInfo = new OperationDepositInfo(item.entry_id, DateTimeFromUnixTime(item.timestamp),
                        ServerMoneyToClient(item.balance_change));

                if (item.operation_type == AccountLogEntryInfo.AccountLogEntryType.OPEN_ORDER)
                {
                    // Result codes not handled below stay Undefined and carry no position.
                    OpenOrderResult openOrderResult = OpenOrderResult.Undefined;
                    PositionInfo openPositionInfo = null;
                    if (item.response_open_order.type == ResponseOpenOrder.OpenOrderResponseType.POSITION_OPENED)
                    {
                        openOrderResult = OpenOrderResult.PositionOpened;
                        openPositionInfo = NewPositionInfo(item.response_open_order.position);
                    }
                    else
                    {
                        switch (item.response_open_order.type)
                        {
                            case ResponseOpenOrder.OpenOrderResponseType.REJECTED: openOrderResult = OpenOrderResult.Rejected;
                                break;
                            case ResponseOpenOrder.OpenOrderResponseType.TIMEOUT: openOrderResult = OpenOrderResult.Timeout;
                                break;
                            case ResponseOpenOrder.OpenOrderResponseType.FORBIDDEN: openOrderResult = OpenOrderResult.Forbidden;
                                break;
                            case ResponseOpenOrder.OpenOrderResponseType.MARGIN_CALL: openOrderResult = OpenOrderResult.MarginCall;
                                break;
                            case ResponseOpenOrder.OpenOrderResponseType.STOP_OUT: openOrderResult = OpenOrderResult.StopOut;
                                break;
                            case ResponseOpenOrder.OpenOrderResponseType.NOT_ENOUGH_FREEMARGIN: openOrderResult = OpenOrderResult.NotEnoughFreemargin;
                                break;
                        }
                    }
                    operationInfo = new OperationOpenOrderInfo(item.entry_id, DateTimeFromUnixTime(item.timestamp), openOrderResult, openPositionInfo);
                }

                // Close entries without a close response are skipped.
                if (item.operation_type == AccountLogEntryInfo.AccountLogEntryType.CLOSE_ORDER && item.response_close_order != null)
                {
                    PositionInfo closePositionInfo = null;
                    CloseOrderResult closeOrderResult = Convert(item.response_close_order.type);
                    // An unknown close type carries no position. The close price is still read
                    // from the request part.
                    if (closeOrderResult != CloseOrderResult.Undefined)
                        closePositionInfo = NewPositionInfo(item.response_close_order.position);
                    operationInfo = new OperationCloseOrderInfo(item.entry_id, DateTimeFromUnixTime(item.timestamp),
                                closeOrderResult, closePositionInfo,
                                ProtocolLongToDecimal(item.response_close_order.close_order.price));
                }

                if (item.operation_type == AccountLogEntryInfo.AccountLogEntryType.PENDING_ORDER)
                {
                    DradaRex.Core.PendingOrderInfo pendingOrderInfo = null;
                    PendingOrderResult pendingOrderResult = PendingOrderResult.Undefined;
                    // An entry without order data is kept, with an Undefined result.
                    if (item.pending_order != null)
                    {
                        pendingOrderResult = PendingOrderResult.Created;
                        pendingOrderInfo = NewPendingOrderInfo(item.pending_order);
                    }
                    operationInfo = new OperationPendingOrderInfo(item.entry_id, DateTimeFromUnixTime(item.timestamp), pendingOrderResult, pendingOrderInfo);
                }

                if (item.operation_type == AccountLogEntryInfo.AccountLogEntryType.REMOVE_PENDING_ORDER)
                {
                    DradaRex.Core.PendingOrderInfo pendingOrderInfo = null;
                    PendingOrderResult pendingOrderResult = PendingOrderResult.Undefined;
                    if (item.pending_order != null)
                    {
                        pendingOrderResult = PendingOrderResult.Removed;
                        pendingOrderInfo = NewPendingOrderInfo(item.pending_order);
                    }
                    operationInfo = new OperationPendingOrderInfo(item.entry_id, DateTimeFromUnixTime(item.timestamp), pendingOrderResult, pendingOrderInfo);
                }

                if (item.operation_type == AccountLogEntryInfo.AccountLogEntryType.UPDATE_PENDING_ORDER)
                {
                    DradaRex.Core.PendingOrderInfo pendingOrderInfo = null;
                    PendingOrderResult pendingOrderResult = PendingOrderResult.Undefined;
                    if (item.pending_order != null)
                    {
                        pendingOrderResult = PendingOrderResult.Modified;
                        pendingOrderInfo = NewPendingOrderInfo(item.pending_order);
                    }
                    operationInfo = new OperationPendingOrderInfo(item.entry_id, DateTimeFromUnixTime(item.timestamp), pendingOrderResult, pendingOrderInfo);
                }

                if (item.operation_type == AccountLogEntryInfo.AccountLogEntryType.PARTIAL_CLOSE_ORDER)
                {
                    if (item.response_close_order.position.volume == item.response_close_order.close_order.volume)
                        item.response_close_order.position.profit = item.response_close_order.position.profit;
                    else
                        item.response_close_order.position.profit = (item.response_close_order.close_order.volume*item.response_close_order.position.profit)/(item.response_close_order.position.volume - item.response_close_order.close_order.volume);
                    // Drops everything below a multiple of 10000 from the raw profit. For example,
                    // 123456 becomes 120000. C# % keeps the sign of the dividend, so -123456
                    // becomes -120000, rounding toward zero.
                    item.response_close_order.position.profit -= item.response_close_order.position.profit % 10000;
                    // The entry is then reported with the closed volume only, not the volume of
                    // the whole position.
                    item.response_close_order.position.volume = item.response_close_order.close_order.volume;
                    PositionInfo closePositionInfo = NewPositionInfo(item.response_close_order.position);
                    operationInfo = new OperationCloseOrderInfo(item.entry_id, DateTimeFromUnixTime(item.timestamp),
                            CloseOrderResult.PartialClose, closePositionInfo,
                            ProtocolLongToDecimal(item.response_close_order.close_order.price));
                }

                if (item.operation_type == AccountLogEntryInfo.AccountLogEntryType.UPDATE_ORDER)
                {
                    PositionInfo updatedPositionInfo = null;
                    if (item.response_update_position_order.type == ResponseUpdatePositionOrder.UpdatePositionOrderResponseType.POSITION_UPDATED)
                        updatedPositionInfo = NewPositionInfo(item.response_update_position_order.position);
                    operationInfo = new OperationUpdateOrderInfo(item.entry_id, DateTimeFromUnixTime(item.timestamp), updatedPositionInfo);
                }

                if (item.operation_type == AccountLogEntryInfo.AccountLogEntryType.BINARY_OPTIONS_OPEN_ORDER)
                {
                    // The open response carries its own server clock, which is used as the
                    // reference time.
                    DateTime serverTime = DateTimeFromUnixTime(item.response_binary_options_open_position.server_local_unix_time);
                    DradaRex.Core.BinaryPositionInfo openBinaryPositionInfo = NewBinaryPositionInfo(item.response_binary_options_open_position.position, serverTime);
                    operationInfo = new OperationOpenBinaryPositionInfo(item.entry_id, DateTimeFromUnixTime(item.timestamp),
                            openBinaryPositionInfo);
                }

                if (item.operation_type == AccountLogEntryInfo.AccountLogEntryType.BINARY_OPTIONS_CLOSE_ORDER)
                {
                    // The log entry has no server time, so it is estimated as UTC plus the server
                    // offset in hours. Local time is used when no server info has been received.
                    DateTime serverTime = _serverInfo != null
                        ? DateTime.UtcNow.AddHours(_serverInfo.TimeZone)
                        : DateTime.Now;
                    DradaRex.Core.BinaryPositionInfo closeBinaryPositionInfo = NewBinaryPositionInfo(item.binary_options_closed_position, serverTime);
                    operationInfo = new OperationCloseBinaryPositionInfo(item.entry_id, DateTimeFromUnixTime(item.timestamp),
                            closeBinaryPositionInfo);
                }

                if (operationInfo != null)
                    list.Add(operationInfo);
            }
            OnGotResponse(new OperationHistoryEventArgs(response.request_id, list.ToArray()));
        }

        public override long RequestChangePassword(string oldPassword, string newPassword)
        {
            // This cast needs a connection made with Connect, so that the token holds a LoginInfo.
            var loginInfo = (LoginInfo)_serverConnector.UserToken;

            var request = new Request
                              {
                                  request_type = RequestResponseType.CHANGE_PASSWORD,
                                  request_change_password = new RequestChangePassword
                                                                {
                                                                    login = loginInfo.Login,
                                                                    old_password = oldPassword,
                                                                    new_password = newPassword
                                                                }
                              };

            return SendRequest(request);
        }

        private void ProcessChangePasswordResponse(Response response)
        {
            switch (response.response_change_password.response)
            {
                case ResponseChangePassword.ResponseChangePasswordType.PASSWORD_CHANGED_OK:
                    OnGotResponse(new SuccessEventArgs(response.request_id)); break;
                case ResponseChangePassword.ResponseChangePasswordType.OLD_PASSWORD_INCORRECT:
                    OnGotResponse(new ErrorEventArgs(response.request_id, "Current password incorrect.")); break;
                case ResponseChangePassword.ResponseChangePasswordType.NEW_PASSWORD_INVALID:
                    OnGotResponse(new ErrorEventArgs(response.request_id, "New password invalid.")); break;
                case ResponseChangePassword.ResponseChangePasswordType.LOGIN_INCORRECT:
                    OnGotResponse(new ErrorEventArgs(response.request_id, "Account not failed.")); break;
                case ResponseChangePassword.ResponseChangePasswordType.ERROR:
                    OnGotResponse(new ErrorEventArgs(response.request_id, "Change password disabled.")); break;
            }
        }

        private void ProcessDealerProposalResponse(Response response)
        {
            OnGotResponse(new DealerProposalEventArgs(response.request_id, response.response_dealer_proposal.dealer_order_id, ProtocolLongToDecimal(response.response_dealer_proposal.bid), ProtocolLongToDecimal(response.response_dealer_proposal.ask)));
        }

        public override long RequestClientDealerConfirmation(long dealerRequestId, bool confirm)
        {
            var request = new Request
            {
                request_type = RequestResponseType.CLIENT_DEALER_CONFIRMATION,
                request_client_dealer_confirmation = new RequestClientDealerConfirmation
                {
                    dealer_order_id = dealerRequestId,
                    type = (RequestClientDealerConfirmation.RequestClientDealerConfirmationType)(confirm ? 1 : 2)
                }
            };

            return SendRequest(request);
        }

        public override long RequestBinaryInstrumentsInfo()
        {
            var request = new Request { request_type = RequestResponseType.BINARY_OPTIONS_INSTRUMENT_INFO };
            return SendRequest(request);
        }

        private void ProcessBinaryInstrumentInfoResponse(Response response)
        {
            var list = new List<DradaRex.Core.BinaryInstrumentInfo>();
            for (int i = 0; i < response.response_binary_options_instrument_info.instrument_infos.Count; i++)
            {
                var commands = new List<TradeCommand>();
                // Each enabled kind becomes a TradeCommand. Kinds with no mapping become
                // Undefined.
                foreach (ExtendedBinaryOptionsKind item in response.response_binary_options_instrument_info.instrument_infos[i].enabled_extended_operations)
                {
                    commands.Add(GetBinaryPositionCommand(item));
                }

                var info = new DradaRex.Core.BinaryInstrumentInfo(
                    response.response_binary_options_instrument_info.instrument_infos[i].symbol,
                    response.response_binary_options_instrument_info.instrument_infos[i].precision,
                    ServerMoneyToClient(response.response_binary_options_instrument_info.instrument_infos[i].min_volume),
                    ServerMoneyToClient(response.response_binary_options_instrument_info.instrument_infos[i].max_volume),
                    ServerMoneyToClient(response.response_binary_options_instrument_info.instrument_infos[i].step_volume),
                    commands.ToArray());
                list.Add(info);
            }
            OnGotResponse(new BinaryInstrumentInfoEventArgs(response.request_id, list.ToArray()));
        }

        public override long RequestBinaryExpirationsInfo(string symbol)
        {
            var request = new Request
            {
                request_type = RequestResponseType.BINARY_OPTIONS_EXPIRATION_INFO,
                request_binary_options_expiration_info = new RequestBinaryOptionsExpirationInfo
                {
                         symbol = symbol
                }
            };
            return SendRequest(request);
        }

        private void ProcessBinaryExpirationInfoResponse(Response response)
        {
            var list = new List<DradaRex.Core.BinaryExpirationInfo>();
            for (int i = 0; i < response.response_binary_options_expiration_info.expiration_infos.Count; i++)
            {
                var info = new DradaRex.Core.BinaryExpirationInfo(response.response_binary_options_expiration_info.expiration_infos[i].period_seconds,
                    ProtocolLongToDecimal(response.response_binary_options_expiration_info.expiration_infos[i].profit_part),
                    ProtocolLongToDecimal(response.response_binary_options_expiration_info.expiration_infos[i].loss_percent),
                    response.response_binary_options_expiration_info.expiration_infos[i].range_expiration,
                    response.response_binary_options_expiration_info.expiration_infos[i].range_offset,
                    response.response_binary_options_expiration_info.expiration_infos[i].range_min,
                    response.response_binary_options_expiration_info.expiration_infos[i].range_max,
                    ProtocolLongToDecimal(response.response_binary_options_expiration_info.expiration_infos[i].payout_range_min),
                    ProtocolLongToDecimal(response.response_binary_options_expiration_info.expiration_infos[i].payout_range_max));
                list.Add(info);
            }
            OnGotResponse(new BinaryExpirationInfoEventArgs(response.request_id, list.ToArray()));
        }

        public override long RequestBinaryPositionsInfo()
        {
            var request = new Request { request_type = RequestResponseType.BINARY_OPTIONS_POSITION_INFO };
            return SendRequest(request);
        }

        private void ProcessBinaryPositionInfoResponse(Response response)
        {
            var list = new List<DradaRex.Core.BinaryPositionInfo>();
            // One server timestamp applies to every position in this reply.
            DateTime serverTime = DateTimeFromUnixTime(response.response_binary_options_positions_info.server_local_unix_time);
            for (int i = 0; i < response.response_binary_options_positions_info.positions.Count; i++)
            {
                DradaRex.Core.BinaryPositionInfo positionInfo = NewBinaryPositionInfo(response.response_binary_options_positions_info.positions[i], serverTime);
                list.Add(positionInfo);
            }
            OnGotResponse(new BinaryPositionInfoEventArgs(response.request_id, list.ToArray()));
        }

        public override long RequestBinaryOpenPosition(TradeCommand command, string symbol, decimal volume, long seconds, decimal priceMin,
            decimal priceMax)
        {
            var request = new Request
                                {
                                    request_type = RequestResponseType.BINARY_OPTIONS_OPEN_ORDER,
                                    request_binary_options_open_position = new RequestBinaryOptionsOpenPosition
                                    {
                                        extended_bo_kind = GetBinaryPositionKind(command),
                                        symbol = symbol,
                                        volume = ClientMoneyToServer(volume),
                                        seconds = seconds,
                                        range_price_min = DecimalToProtocolLong(priceMin),
                                        range_price_max = DecimalToProtocolLong(priceMax)
                                    }
                                };

            return SendRequest(request);
        }

        private void ProcessBinaryOpenPositionResponse(Response response)
        {
            if (response.response_binary_options_open_position.type == ResponseBinaryOptionsOpenPosition.BinaryOptionsOpenOrderResponseType.POSITION_OPENED)
            {
                DateTime serverTime = DateTimeFromUnixTime(response.response_binary_options_open_position.server_local_unix_time);
                DradaRex.Core.BinaryPositionInfo positionInfo = NewBinaryPositionInfo(response.response_binary_options_open_position.position, serverTime);
                OnGotResponse(new BinaryOpenPositionEventArgs(response.request_id, positionInfo));
            }
            else
            {
                string message = Strings.ERR_Error;
                switch (response.response_binary_options_open_position.type)
                {
                    case ResponseBinaryOptionsOpenPosition.BinaryOptionsOpenOrderResponseType.REJECTED: message = Strings.ERR_Rejected; break;
                    case ResponseBinaryOptionsOpenPosition.BinaryOptionsOpenOrderResponseType.TIMEOUT: message = Strings.ERR_Timeout; break;
                    case ResponseBinaryOptionsOpenPosition.BinaryOptionsOpenOrderResponseType.FORBIDDEN: message = Strings.ERR_Forbidden; break;
                }
                OnGotResponse(new ErrorEventArgs(response.request_id, message));
            }
        }

        public override long RequestBinaryClosePosition(long positionId)
        {
            var request = new Request
                                {
                                    request_type = RequestResponseType.BINARY_OPTIONS_MANUAL_CLOSE,
                                    request_binary_options_manual_close = new RequestBinaryOptionsManualClose
                                    {
                                        position_id = positionId
                                    }
                                };

            return SendRequest(request);
        }

        private void ProcessBinaryClosePositionResponse(Response response)
        {
            if (response.response_binary_options_manual_close.type == ResponseBinaryOptionsManualClose.BinaryOptionsManualCloseType.POSITION_CLOSED)
            {
                OnGotResponse(new SuccessEventArgs(response.request_id));
            }
            else
            {
                string message = Strings.ERR_Error;
                switch (response.response_binary_options_manual_close.type)
                {
                    case ResponseBinaryOptionsManualClose.BinaryOptionsManualCloseType.POSITION_ALREADY_EXPIRED: message = Strings.ERR_PositionAlreadyExpired; break;
                }
                OnGotResponse(new ErrorEventArgs(response.request_id, message));
            }
        }

        public override long RequestBinaryClosedPosition(DateTime from, DateTime to)
        {
            var request = new Request
            {
                request_type = RequestResponseType.OPERATIONS_LOG,
                request_operations_log = new RequestOperationsLog
                {
                    start_timestamp = UnixTimeFromDateTime(from),
                    stop_timestamp = UnixTimeFromDateTime(to),
                    include_filter = {AccountLogEntryInfo.AccountLogEntryType.BINARY_OPTIONS_CLOSE_ORDER }
                }
            };

            return SendRequest(request);
        }

        public override long RequestMatSubAccounts()
        {
            var request = new Request { request_type = RequestResponseType.LIST_SUB_ACCOUNTS };
            return SendRequest(request);
        }

        private void ProcessMatSubAccountsResponse(Response response)
        {
            if (response.response_list_sub_accounts.response == ResponseListSubAccounts.ResponseListSubAccountsType.SUCCESS)
            {
                var list = new List<AccountInfo>();
                for (int i = 0; i < response.response_list_sub_accounts.sub_accounts.Count; i++)
                {
                    AccountInfo accountInfo = NewAccountInfo(response.response_list_sub_accounts.sub_accounts[i]);
                    list.Add(accountInfo);
                }
                OnGotResponse(new AccountInfoEventArgs(response.request_id, list.ToArray()));
            }
            else
            {
                OnGotResponse(new ErrorEventArgs(response.request_id, Strings.ERR_Error));
            }
        }

        public override long RequestUpdateMatSubAccounts(MatSubAccountUpdateInfo[] subAccountsUpdates, MatAllocationType allocationType, bool preciseMode, bool enforceFullAllocation, bool prohibitSubAccountClosePositions)
        {
            var request = new Request
                              {
                                  request_type = RequestResponseType.UPDATE_ALLOCATION_AND_SUBACCOUNTS,
                                  request_update_allocation_and_subaccounts = new RequestUpdateAllocationAndSubAccounts
                                                                                  {
                                                                                      allocation_type = Convert(allocationType),
                                                                                      precise_mode = preciseMode,
                                                                                      enforce_full_allocation = enforceFullAllocation,
                                                                                      prohibit_sub_account_close_positions = prohibitSubAccountClosePositions
                                                                                  }
                              };
            // Each update is copied into the request after it is built. An empty array sends no
            // sub-account changes.
            foreach (DradaRex.Core.MatSubAccountUpdateInfo update in subAccountsUpdates)
            {
                var info = new SubAccountUpdateInfo();
                info.sub_account_id = update.AccountId;
                info.enabled = update.Enabled;
                info.percent_or_lot = DecimalToProtocolLong(update.PercentOrLots);
                request.request_update_allocation_and_subaccounts.subaccounts_to_update.Add(info);
            }
            return SendRequest(request);
        }

        private void ProcessUpdateMatSubAccountsResponse(Response response)
        {
            if (response.response_update_allocation_and_subaccounts.response == ResponseUpdateAllocationAndSubAccounts.ResponseUpdateAllocationAndSubAccountsType.SUCCESS)
            {
                var list = new List<AccountInfo>();
                for (int i = 0; i < response.response_update_allocation_and_subaccounts.sub_accounts.Count; i++)
                {
                    AccountInfo accountInfo = NewAccountInfo(response.response_update_allocation_and_subaccounts.sub_accounts[i]);
                    list.Add(accountInfo);
                }
                OnGotResponse(new AccountInfoEventArgs(response.request_id, list.ToArray()));
            }
            else
            {
                OnGotResponse(new ErrorEventArgs(response.request_id, Strings.ERR_Error));
            }
        }

        public override long RequestMatSubPositions(long masterPositionId)
        {
            var request = new Request
                              {
                                  request_type = RequestResponseType.LIST_SUB_POSITIONS,
                                  request_list_sub_positions = new RequestListSubPositions
                                                                   {
                                                                       master_position_id = masterPositionId
                                                                   }
                              };
            return SendRequest(request);
        }

        private void ProcessMatSubPositionsResponse(Response response)
        {
            if (response.response_list_sub_positions.type == ResponseListSubPositions.ResponseListSubPositionsType.SUCCESS)
            {
                var list = new List<PositionInfo>();
                for (int i = 0; i < response.response_list_sub_positions.sub_positions.Count; i++)
                {
                    PositionInfo positionInfo = NewPositionInfo(response.response_list_sub_positions.sub_positions[i]);
                    list.Add(positionInfo);
                }
                OnGotResponse(new PositionInfoEventArgs(response.request_id, list.ToArray()));
            }
            else
            {
                OnGotResponse(new ErrorEventArgs(response.request_id, Strings.ERR_Error));
            }
        }

        public override long RequestMatActivityLog(DateTime from, DateTime to, long count)
        {
            var request = new Request
            {
                request_type = RequestResponseType.LIST_MAT_LOG,
                request_list_mat_log = new RequestListMatLog
                {
                    max_count = count,
                    from_timestamp = UnixTimeFromDateTime(from),
                    to_timestamp = UnixTimeFromDateTime(to),
                }
            };
            return SendRequest(request);
        }

        private void ProcessMatActivityLogResponse(Response response)
        {
            var list = new List<MatLogItem>();
            foreach (MatLogEntry entry in response.response_list_mat_log.mat_log_entries)
            {
                var log = new MatLogItem(entry.log_id, DateTimeFromUnixTime(entry.timestamp), entry.message);
                list.Add(log);
            }
            OnGotResponse(new MatLogEventArgs(response.request_id, list.ToArray()));
        }

        public override long RequestBalanceOperation(decimal amount, string addressTo)
        {
            var request = new Request
                              {
                                  request_type = RequestResponseType.BALANCE_OPERATION,
                                  request_balance_operation = new RequestBalanceOperation
                                                                  {
                                                                      amount = ClientMoneyToServer(amount),
                                                                      payment_address = addressTo
                                                                  }
                              };
            return SendRequest(request);
        }

        private void ProcessBalanceOperationResponse(Response response)
        {
            if (response.response_balance_operation.type == ResponseBalanceOperation.ResponseBalanceOperationType.SUCCESS)
            {
                OnGotResponse(new SuccessEventArgs(response.request_id));
            }
            else
            {
                // The server's own text is passed through as the error message.
                OnGotResponse(new ErrorEventArgs(response.request_id, response.response_balance_operation.info_string));
            }
        }

        #endregion //ITrade Members

        #region Conversion

        private DradaRex.Core.AccountInfo NewAccountInfo(com.solralio.tradeplatform.commons.protobufs.AccountInfo account)
        {
            // An account that offers allocation types is returned as a master account. Otherwise a
            // plain account is built, with its sub-account share.
            if (account.available_sub_account_allocation_types.Count > 0)
            {
                var types = new MatAllocationType[account.available_sub_account_allocation_types.Count];
                for (int i = 0; i < account.available_sub_account_allocation_types.Count; i++)
                {
                    types[i] = Convert(account.available_sub_account_allocation_types[i]);
                }

                return new MatMasterAccountInfo(account.id, account.demo, account.enabled, account.account_readonly, account.enable_trailing_stops,
                    account.enable_expiration_pending_orders, account.currency, account.description, account.payment_address,
                    ProtocolLongToDecimal(account.leverage), ServerMoneyToClient(account.balance), ServerMoneyToClient(account.credit),
                    ServerMoneyToClient(account.equity), ServerMoneyToClient(account.margin),
                    ServerMoneyToClient(account.free_margin), ProtocolLongToDecimal(account.margin_level), types,
                    Convert(account.sub_account_allocation_type), account.precise_mode, account.enforce_full_allocation, account.prohibit_sub_account_close_positions);
            }

            return new DradaRex.Core.AccountInfo(account.id, account.demo, account.enabled, account.account_readonly, account.enable_trailing_stops,
                    account.enable_expiration_pending_orders, account.currency, account.description, account.payment_address,
                    ProtocolLongToDecimal(account.leverage), ServerMoneyToClient(account.balance), ServerMoneyToClient(account.credit),
                    ServerMoneyToClient(account.equity), ServerMoneyToClient(account.margin),
                    ServerMoneyToClient(account.free_margin), ProtocolLongToDecimal(account.margin_level), ProtocolLongToDecimal(account.subaccount_percent_or_lot));
        }

        private DradaRex.Core.PositionInfo NewPositionInfo(com.solralio.tradeplatform.commons.protobufs.PositionInfo position)
        {
            return new DradaRex.Core.PositionInfo(position.id, position.account_id, position.sell ? TradeCommand.Sell : TradeCommand.Buy,
                    position.symbol, DateTimeFromUnixTime(position.open_time), ProtocolLongToDecimal(position.open_price),
                    ProtocolLongToDecimal(position.stop_loss), ProtocolLongToDecimal(position.take_profit), ProtocolLongToDecimal(position.trailing_stop),
                    ProtocolLongToDecimal(position.volume), ServerMoneyToClient(position.profit), ServerMoneyToClient(position.swap), ServerMoneyToClient(position.commission),
                    position.comment);
        }

        private DradaRex.Core.PendingOrderInfo NewPendingOrderInfo(PendingOrder order)
        {
            long orderId = order.pending_order_id;
            TradeCommand pendingOrderType = Convert(order.type);
            String symbol = order.pending_open_order.symbol;
            decimal volume = ProtocolLongToDecimal(order.pending_open_order.volume);
            decimal price = ProtocolLongToDecimal(order.pending_open_order.price);
            decimal stopLoss = ProtocolLongToDecimal(order.pending_open_order.stop_loss);
            decimal takeProfit = ProtocolLongToDecimal(order.pending_open_order.take_profit);
            decimal trailingStop = ProtocolLongToDecimal(order.pending_open_order.trailing_stop);
            // An expiration of 0 means none, and is returned as null rather than the epoch.
            DateTime? expiration = order.expiration_time != 0 ? (DateTime?)DateTimeFromUnixTime(order.expiration_time) : null;
            return new DradaRex.Core.PendingOrderInfo(orderId, pendingOrderType, symbol, volume, price, stopLoss, takeProfit, trailingStop, expiration);
        }

        private DradaRex.Core.BinaryPositionInfo NewBinaryPositionInfo(BinaryOptionsPositionInfo position, DateTime nowServerTime)
        {
            return new DradaRex.Core.BinaryPositionInfo(position.position_id, GetBinaryPositionCommand(position.extended_bo_kind, position.up), position.symbol, DateTimeFromUnixTime(position.open_time),
                ProtocolLongToDecimal(position.open_price),
                DateTimeFromUnixTime(position.close_time),
                ProtocolLongToDecimal(position.close_price),
                ServerMoneyToClient(position.volume),
                ServerMoneyToClient(position.profit),
                DateTimeFromUnixTime(position.expire_time),
                ProtocolLongToDecimal(position.profit_part),
                ProtocolLongToDecimal(position.loss_percent),
                Convert(position.type),
                Convert(position.manualCloseMode),
                ProtocolLongToDecimal(position.manual_close_commission_percent),
                position.freezeTimeInSeconds,
                ProtocolLongToDecimal(position.range_price_min),
                ProtocolLongToDecimal(position.range_price_max),
                nowServerTime - DateTime.Now);
        }

        private TradeCommand Convert(PendingOrder.PendingOrderType pendingOrderType)
        {
            switch (pendingOrderType)
            {
                case PendingOrder.PendingOrderType.BUY_LIMIT: return TradeCommand.BuyLimit;
                case PendingOrder.PendingOrderType.BUY_STOP: return TradeCommand.BuyStop;
                case PendingOrder.PendingOrderType.BUY_STOP_LIMIT: return TradeCommand.BuyStopLimit;
                case PendingOrder.PendingOrderType.SELL_LIMIT: return TradeCommand.SellLimit;
                case PendingOrder.PendingOrderType.SELL_STOP: return TradeCommand.SellStop;
                case PendingOrder.PendingOrderType.SELL_STOP_LIMIT: return TradeCommand.SellStopLimit;
            }
            // Unmapped pending types become None.
            return TradeCommand.None;
        }

        private RequestUpdatePendingOrder.PendingOrderType Convert(TradeCommand command)
        {
            switch (command)
            {
                case TradeCommand.BuyLimit: return com.solralio.tradeplatform.commons.protobufs.RequestUpdatePendingOrder.PendingOrderType.BUY_LIMIT;
                case TradeCommand.BuyStop: return com.solralio.tradeplatform.commons.protobufs.RequestUpdatePendingOrder.PendingOrderType.BUY_STOP;
                case TradeCommand.BuyStopLimit: return com.solralio.tradeplatform.commons.protobufs.RequestUpdatePendingOrder.PendingOrderType.BUY_STOP_LIMIT;
                case TradeCommand.SellLimit: return com.solralio.tradeplatform.commons.protobufs.RequestUpdatePendingOrder.PendingOrderType.SELL_LIMIT;
                case TradeCommand.SellStop: return com.solralio.tradeplatform.commons.protobufs.RequestUpdatePendingOrder.PendingOrderType.SELL_STOP;
                case TradeCommand.SellStopLimit: return com.solralio.tradeplatform.commons.protobufs.RequestUpdatePendingOrder.PendingOrderType.SELL_STOP_LIMIT;
            }
            // Commands that are not pending types are sent as BUY_LIMIT.
            return com.solralio.tradeplatform.commons.protobufs.RequestUpdatePendingOrder.PendingOrderType.BUY_LIMIT;
        }

        private CloseOrderResult Convert(ResponseCloseOrder.CloseOrderResponseType closeOrderResponseType)
        {
            switch (closeOrderResponseType)
            {
                case ResponseCloseOrder.CloseOrderResponseType.POSITION_CLOSED: return CloseOrderResult.PositionClosed;
                case ResponseCloseOrder.CloseOrderResponseType.STOP_OUT: return CloseOrderResult.StopOut;
                case ResponseCloseOrder.CloseOrderResponseType.PARTIAL_CLOSE: return CloseOrderResult.PartialClose;
                case ResponseCloseOrder.CloseOrderResponseType.STOP_LOSS: return CloseOrderResult.StopLoss;
                case ResponseCloseOrder.CloseOrderResponseType.TAKE_PROFIT: return CloseOrderResult.TakeProfit;
            }
            // Any other type, including SENT_TO_DEALER, maps to Undefined. The operations
            // log checks for this value.
            return CloseOrderResult.Undefined;
        }

        private ExecutionType Convert(InstrumentExecution instrumentExecution)
        {
            switch (instrumentExecution)
            {
                case InstrumentExecution.REQUEST: return ExecutionType.Request;
                case InstrumentExecution.INSTANT: return ExecutionType.Instant;
            }
            // Any value other than REQUEST or INSTANT is treated as market execution.
            return ExecutionType.Market;
        }

        private DradaRex.Core.InstrumentTradeMode Convert(com.solralio.tradeplatform.commons.protobufs.InstrumentTradeMode tradeMode)
        {
            switch (tradeMode)
            {
                case com.solralio.tradeplatform.commons.protobufs.InstrumentTradeMode.FULL_ACCESS: return DradaRex.Core.InstrumentTradeMode.FullAccess;
                case com.solralio.tradeplatform.commons.protobufs.InstrumentTradeMode.CLOSE_ONLY: return DradaRex.Core.InstrumentTradeMode.CloseOnly;
            }
            // An unknown trade mode disables trading.
            return DradaRex.Core.InstrumentTradeMode.No;
        }

        private BinaryPositionStatus Convert(BinaryOptionsPositionInfo.BinaryOptionsPositionType positionType)
        {
            switch (positionType)
            {
                case BinaryOptionsPositionInfo.BinaryOptionsPositionType.LIVE: return BinaryPositionStatus.LIVE;
                case BinaryOptionsPositionInfo.BinaryOptionsPositionType.DRAW: return BinaryPositionStatus.DRAW;
                case BinaryOptionsPositionInfo.BinaryOptionsPositionType.WIN: return BinaryPositionStatus.WIN;
                case BinaryOptionsPositionInfo.BinaryOptionsPositionType.LOSS: return BinaryPositionStatus.LOSS;
            }
            // An unknown status is shown as Live.
            return BinaryPositionStatus.LIVE;
        }

        private BinaryPositionManualCloseMode Convert(BinaryOptionsPositionInfo.BinaryOptionsPositionManualCloseMode manualCloseMode)
        {
            switch (manualCloseMode)
            {
                case BinaryOptionsPositionInfo.BinaryOptionsPositionManualCloseMode.DISABLED: return BinaryPositionManualCloseMode.Disabled;
                case BinaryOptionsPositionInfo.BinaryOptionsPositionManualCloseMode.STATIC: return BinaryPositionManualCloseMode.Static;
                case BinaryOptionsPositionInfo.BinaryOptionsPositionManualCloseMode.DYNAMIC: return BinaryPositionManualCloseMode.Dynamic;
            }
            return BinaryPositionManualCloseMode.Disabled;
        }

        private MatAllocationType Convert(SubAccountAllocationType allocationType)
        {
            switch (allocationType)
            {
                case SubAccountAllocationType.FREE_MARGIN: return MatAllocationType.FreeMargin;
                case SubAccountAllocationType.LOTS: return MatAllocationType.Lots;
                case SubAccountAllocationType.BALANCE: return MatAllocationType.Balance;
                case SubAccountAllocationType.EQUITY: return MatAllocationType.Equity;
                case SubAccountAllocationType.PERCENT: return MatAllocationType.Percent;
                case SubAccountAllocationType.MIRROR_TRADING: return MatAllocationType.MirrorTrading;
                case SubAccountAllocationType.TRADE_COPY: return MatAllocationType.TradeCopy;
                case SubAccountAllocationType.EQUITY_PL: return MatAllocationType.EquityPL;
                case SubAccountAllocationType.LOTS_PL: return MatAllocationType.LotsPL;
                case SubAccountAllocationType.BALANCE_PL: return MatAllocationType.BalancePL;
                case SubAccountAllocationType.BALANCE_POST_TRADE: return MatAllocationType.BalancePostTrade;
                case SubAccountAllocationType.EQUITY_POST_TRADE: return MatAllocationType.EquityPostTrade;
            }
            return MatAllocationType.Unknown;
        }

        private SubAccountAllocationType Convert(MatAllocationType allocationType)
        {
            switch (allocationType)
            {
                case MatAllocationType.FreeMargin: return SubAccountAllocationType.FREE_MARGIN;
                case MatAllocationType.Lots: return SubAccountAllocationType.LOTS;
                case MatAllocationType.Balance: return SubAccountAllocationType.BALANCE;
                case MatAllocationType.Equity: return SubAccountAllocationType.EQUITY;
                case MatAllocationType.Percent: return SubAccountAllocationType.PERCENT;
                case MatAllocationType.MirrorTrading: return SubAccountAllocationType.MIRROR_TRADING;
                case MatAllocationType.TradeCopy: return SubAccountAllocationType.TRADE_COPY;
                case MatAllocationType.EquityPL: return SubAccountAllocationType.EQUITY_PL;
                case MatAllocationType.LotsPL: return SubAccountAllocationType.LOTS_PL;
                case MatAllocationType.BalancePL: return SubAccountAllocationType.BALANCE_PL;
                case MatAllocationType.BalancePostTrade: return SubAccountAllocationType.BALANCE_POST_TRADE;
                case MatAllocationType.EquityPostTrade: return SubAccountAllocationType.EQUITY_POST_TRADE;
            }
            return SubAccountAllocationType.UNKNOWN;
        }

        private TradeCommand GetBinaryPositionCommand(ExtendedBinaryOptionsKind binaryKind, bool? up = null)
        {
            switch (binaryKind)
            {
                case ExtendedBinaryOptionsKind.UP: return TradeCommand.UP;
                case ExtendedBinaryOptionsKind.DOWN: return TradeCommand.DOWN;
                case ExtendedBinaryOptionsKind.BIG: return TradeCommand.BIG;
                case ExtendedBinaryOptionsKind.SMALL: return TradeCommand.SMALL;
                case ExtendedBinaryOptionsKind.EVEN: return TradeCommand.EVEN;
                case ExtendedBinaryOptionsKind.ODD: return TradeCommand.ODD;
                case ExtendedBinaryOptionsKind.RANGE: return TradeCommand.RANGE;
                // Older positions carry no kind, so the direction comes from the up flag. Without
                // that flag the result is None.
                case ExtendedBinaryOptionsKind.BO_KIND_UNKNOWN: 
                    if (!up.HasValue)
                        return TradeCommand.None;
                    return up == true ? TradeCommand.UP : TradeCommand.DOWN;
            }
            return TradeCommand.None;
        }

        private ExtendedBinaryOptionsKind GetBinaryPositionKind(TradeCommand command)
        {
            switch (command)
            {
                case TradeCommand.UP: return ExtendedBinaryOptionsKind.UP;
                case TradeCommand.DOWN: return ExtendedBinaryOptionsKind.DOWN;
                case TradeCommand.BIG: return ExtendedBinaryOptionsKind.BIG;
                case TradeCommand.SMALL: return ExtendedBinaryOptionsKind.SMALL;
                case TradeCommand.EVEN: return ExtendedBinaryOptionsKind.EVEN;
                case TradeCommand.ODD: return ExtendedBinaryOptionsKind.ODD;
                case TradeCommand.RANGE: return ExtendedBinaryOptionsKind.RANGE;
            }
            // Non-binary commands are sent as BO_KIND_UNKNOWN.
            return ExtendedBinaryOptionsKind.BO_KIND_UNKNOWN;
        }

        #endregion //Conversion

    }
}
