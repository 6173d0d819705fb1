/*
 * Runs a trading client over one TCP connection. Each public Request method builds a protobuf
 * Request, stamps it with a fresh id through SendRequest, serializes it to the connector and
 * returns that id, so the caller can match the later answer. Incoming bytes go from the
 * connector's DataReceived event through deserialization into ProcessResponse, which switches on
 * response_type to a Process method; that method converts protocol values into client types and
 * raises OnGotResponse with the same request id. Login takes two steps: Connect or CreateDemoUser
 * stores the credentials as the connector's user token, and once the socket connects, the token's
 * type decides which request is sent. The _authenticated flag, set by the authenticate response,
 * decides whether errors and disconnects are reported as login results or as ordinary events.
 * Server redirects and the start of encryption are handled inside the client, by reconnecting or
 * by keying the connector.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Net;
using ProtoBuf;
using DradaRex.Core;
using ErrorEventArgs = DradaRex.Core.ErrorEventArgs;

namespace DradaRex.Net.Tcp
{
    /// <summary>
    /// DradaRex client for TCP server
    /// </summary>
    public class TcpTradeClient : TradeClientBase
    {
        /// <summary>
        /// Used when the server string has no ":port" part, or has more than one colon. In both
        /// cases Connect and CreateDemoUser connect on this port.
        /// </summary>
        private const int TradeServerDefaultPort = 4520;

        /// <summary>
        /// Protobuf-net type model used in both directions, for serializing outgoing Requests and
        /// deserializing incoming Responses. The constructor assigns the library's shared default
        /// RuntimeTypeModel.
        /// </summary>
        private readonly ProtoBuf.Meta.TypeModel _dtoSerializer;

        /// <summary>
        /// True only from a LOGIN_OK authenticate response until the next failed login or
        /// disconnect. It decides whether a generic ERROR response fails one request or the whole
        /// login, whether connector failures are reported, and whether a disconnect raises
        /// OnDisconnected.
        /// </summary>
        private bool _authenticated = false;

        /// <summary>
        /// One connector, reused for every connect, redirect and demo-user session. Its UserToken
        /// holds the credentials from Connect until the Connected callback, where
        /// SendAuthenticateRequest reads them back.
        /// </summary>
        private TcpConnector _serverConnector;

        /// <summary>
        /// Request id counter. It starts at 1 and SendRequest increments it before use, so the
        /// first request goes out with id 2. Nothing here resets it, so ids keep rising across
        /// disconnects and redirects.
        /// </summary>
        private long _requestCount = 1;

        /// <summary>
        /// Result of the last SERVER_INFO response. It is null until RequestServerInfo is answered
        /// and is set back to null on every disconnect. The operations log reads its TimeZone to
        /// estimate the current server time.
        /// </summary>
        private ServerInfo _serverInfo;

        /// <summary>
        /// Initializes a new instance of the <see cref="TcpTradeClient"/> class.
        /// </summary>
        public TcpTradeClient()
            : base()
        {
            _dtoSerializer = ProtoBuf.Meta.RuntimeTypeModel.Default;

            // The four handlers are attached here once and never detached, so this client owns the
            // connector for its whole life, and Connect, redirects and demo-user creation only
            // reopen it.
            _serverConnector = new TcpConnector();
            _serverConnector.Connected += Connector_Connected;
            _serverConnector.Disconnected += Connector_Disconnected;
            _serverConnector.Failed += Connector_Failed;
            _serverConnector.DataReceived += Connector_DataReceived;
        }

        /// <summary>
        /// Gets the name of the server.
        /// </summary>
        /// <value>
        /// The name of the server.
        /// </value>
        public override string ServerName
        {
            get
            {
                // While the connector reports no connection this returns an empty string, not the
                // last host that was used.
                return _serverConnector.IsConnected ? _serverConnector.ServerName : string.Empty;
            }
        }

        /// <summary>
        /// Gets the server information.
        /// </summary>
        /// <value>
        /// The server information.
        /// </value>
        public override ServerInfo ServerInfo
        {
            get { return _serverInfo; }
        }

        /// <summary>
        /// Gets the total bytes sent to server.
        /// </summary>
        /// <value>
        /// The total sent bytes.
        /// </value>
        public override long TotalBytesSent
        {
            get { return _serverConnector.TotalBytesSent; }
        }

        /// <summary>
        /// Gets the total bytes received from server.
        /// </summary>
        /// <value>
        /// The total bytes received from server.
        /// </value>
        public override long TotalBytesRecieved
        {
            get { return _serverConnector.TotalBytesRecieved; }
        }

        /// <summary>
        /// Looks up the client's public address with a blocking HTTP GET to an external echo
        /// service. It returns null when the request throws for any reason, and also when the reply
        /// is longer than 16 characters. In both cases the authenticate request then carries a null
        /// connection string.
        /// </summary>
        private string GetMyIP()
        {
            try
            {
                // The WebClient is disposed after its single download. DownloadString blocks the
                // calling thread; here that is the pool thread started by Connector_Connected, not
                // the connector's own callback.
                using (var wc = new WebClient())
                {
                    var myip = wc.DownloadString("http://api.ipify.org");
                    // A longer body is treated as not being an address and is replaced with null
                    // instead of being sent to the server.
                    if (myip.Length > 16) myip = null;
                    return myip;
                }
            }
            catch (Exception)
            {
                return null;
            }
        
        }
        /// <summary>
        /// Runs when a socket attempt finishes. If it failed, the error goes straight to the login
        /// callback and no request is sent. If it succeeded, the login or demo-user step starts,
        /// because a new connection is never authenticated yet.
        /// </summary>
        private void Connector_Connected(object sender, ResultEventArgs e)
        {
            if (e.Error != null)
            {
                OnConnected(new LoginEventArgs(e.Error));
                return;
            }

            // The address lookup and the request run together on a thread-pool thread through
            // delegate BeginInvoke, so the connector's callback returns at once. EndInvoke is
            // never called, so an exception thrown there is not observed.
            var callback = new Action(() => {                 
                SendAuthenticateRequest(GetMyIP());
            } );

            callback.BeginInvoke(null, null);
        }

        /// <summary>
        /// Every disconnect clears the cached server info. OnDisconnected is raised only if the
        /// session had logged in. A connection lost during login does not raise it here; such a
        /// failure reaches the caller through Connector_Failed or an error response instead.
        /// </summary>
        private void Connector_Disconnected(object sender, EventArgs e)
        {
            _serverInfo = null;
            if (_authenticated)
            {
                // The flag is cleared before the event is raised, so a handler that reconnects
                // from OnDisconnected starts in the logged-out state.
                _authenticated = false;
                OnDisconnected();
            }
        }

        /// <summary>
        /// Each DataReceived event carries one serialized Response. Parse errors that point to a
        /// corrupt or truncated frame (a protobuf format error, end of stream or numeric overflow)
        /// close the whole connection. Any other exception is dropped and the connection stays
        /// open.
        /// </summary>
        private void Connector_DataReceived(object sender, DataReceivedEventArgs e)
        {
            try
            {
                // ProcessResponse catches all of its own exceptions, so the typed catches below
                // see only exceptions thrown while e.Data is being parsed.
                var response = GetResponseFromByteArray(e.Data);
                ProcessResponse(response);
            }
            catch (ProtoBuf.ProtoException)
            {
                // A frame that cannot be parsed ends the connection instead of being skipped. The
                // cleanup runs through the normal Disconnect path.
                Disconnect();
            }
            catch (EndOfStreamException)
            {
                Disconnect();
            }
            catch (OverflowException)
            {
                Disconnect();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Failures after login are ignored here. Before login they become a failed login result
        /// that carries the connector's error, in the same shape as a refused socket in
        /// Connector_Connected.
        /// </summary>
        private void Connector_Failed(object sender, ResultEventArgs e)
        {
            if (!_authenticated)
            {
                OnConnected(new LoginEventArgs(e.Error));
            }
        }

        /// <summary>
        /// Deserializes the whole byte array as one Response. If the model returns some other type,
        /// the "as" cast gives null; ProcessResponse then fails on that null inside its own try,
        /// and the frame is dropped without any event.
        /// </summary>
        private com.solralio.tradeplatform.commons.protobufs.Response GetResponseFromByteArray(byte[] data)
        {
            using (var stream = new MemoryStream(data))
            {
                return _dtoSerializer.Deserialize(stream, null, typeof(com.solralio.tradeplatform.commons.protobufs.Response)) as com.solralio.tradeplatform.commons.protobufs.Response;
            }
        }

        /// <summary>
        /// Serializes a Request into a new byte array. SendRequest sets the request id before
        /// calling this, so the id is part of the bytes.
        /// </summary>
        private byte[] GetRequestAsByteArray(com.solralio.tradeplatform.commons.protobufs.Request request)
        {
            using (var stream = new MemoryStream())
            {
                _dtoSerializer.Serialize(stream, request);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Common exit for every request: it stamps a new id, writes the bytes only if the
        /// connector reports a live connection, and returns the id in both cases. When there is no
        /// connection the request is simply not written, so the caller holds an id whose answer
        /// never comes.
        /// </summary>
        private long SendRequest(com.solralio.tradeplatform.commons.protobufs.Request request)
        {
            // Interlocked is used because requests are sent both from caller threads and from the
            // pool threads started in SendAuthenticateRequest. Example: with the counter at 41
            // this request gets id 42, and the field now holds 42.
            request.request_id = System.Threading.Interlocked.Increment(ref _requestCount);

            if (_serverConnector.IsConnected)
            {
                _serverConnector.SendData(GetRequestAsByteArray(request));
            }

            return request.request_id;
        }

        /// <summary>
        /// Processes the response from server.
        /// </summary>
        /// <param name="response">The response.</param>
        private void ProcessResponse(com.solralio.tradeplatform.commons.protobufs.Response response)
        {
            // Every handler runs inside this try. An exception, for example from reading a
            // sub-message that a malformed response lacks, is swallowed, and no event is raised
            // for that request id.
            try
            {
                // The response's type field alone chooses the handler, and each handler reads only
                // the matching response_* sub-message. CLIENT_DEALER_CONFIRMATION, the type
                // RequestClientDealerConfirmation sends, has no case here.
                switch (response.response_type)
                {
                    case com.solralio.tradeplatform.commons.protobufs.RequestResponseType.ERROR:
                        ProcessErrorResponse(response);
                        break;

                    // REDIRECT and START_ENCRYPTION change the connection itself and raise no
                    // OnGotResponse, so no caller waits on their request ids.
                    case com.solralio.tradeplatform.commons.protobufs.RequestResponseType.REDIRECT:
                        ProcessRedirectResponse(response);
                        break;

                    case com.solralio.tradeplatform.commons.protobufs.RequestResponseType.START_ENCRYPTION:
                        ProcessStartEncryptionResponse(response);
                        break;

                    // The demo-user and authenticate answers come from the requests
                    // SendAuthenticateRequest sends. Their handlers report through the login and
                    // demo-user events, not through OnGotResponse.
                    case com.solralio.tradeplatform.commons.protobufs.RequestResponseType.CREATE_DEMO_USER:
                        ProcessCreateDemoUserResponse(response);
                        break;

                    case com.solralio.tradeplatform.commons.protobufs.RequestResponseType.AUTHENTICATE:
                        ProcessAuthenticateResponse(response);
                        break;

                    // No Request method in this class sends TICK, so these frames are handled as a
                    // price stream through OnTick and are not matched to any request id.
                    case com.solralio.tradeplatform.commons.protobufs.RequestResponseType.TICK:
                        ProcessTickResponse(response);
                        break;

                    case com.solralio.tradeplatform.commons.protobufs.RequestResponseType.SERVER_INFO:
                        ProcessServerInfoResponse(response);
                        break;

                    case com.solralio.tradeplatform.commons.protobufs.RequestResponseType.ACCOUNT_INFO:
                        ProcessAccountInfoResponse(response);
                        break;

                    case com.solralio.tradeplatform.commons.protobufs.RequestResponseType.INSTRUMENT_INFO:
                        ProcessInstrumentInfoResponse(response);
                        break;

                    case com.solralio.tradeplatform.commons.protobufs.RequestResponseType.POSITION_INFO:
                        ProcessPositionInfoResponse(response);
                        break;

                    case com.solralio.tradeplatform.commons.protobufs.RequestResponseType.QUOTATION_HISTORY:
                        ProcessQuotationHistoryResponse(response);
                        break;

                    case com.solralio.tradeplatform.commons.protobufs.RequestResponseType.OPEN_ORDER:
                        ProcessOpenOrderResponse(response);
                        break;

                    case com.solralio.tradeplatform.commons.protobufs.RequestResponseType.CLOSE_ORDER:
                        ProcessCloseOrderResponse(response);
                        break;

                    case com.solralio.tradeplatform.commons.protobufs.RequestResponseType.UPDATE_POSITION_ORDER:
                        ProcessUpdatePositionOrderResponse(response);
                        break;

                    case com.solralio.tradeplatform.commons.protobufs.RequestResponseType.PENDING_ORDER:
                        ProcessPendingOrderResponse(response);
                        break;

                    case com.solralio.tradeplatform.commons.protobufs.RequestResponseType.UPDATE_PENDING_ORDER:
                        ProcessUpdatePendingOrderResponse(response);
                        break;

                    case com.solralio.tradeplatform.commons.protobufs.RequestResponseType.REMOVE_PENDING_ORDER:
                        ProcessRemovePendingOrderResponse(response);
                        break;

                    case com.solralio.tradeplatform.commons.protobufs.RequestResponseType.LIST_PENDING_ORDERS:
                        ProcessListPendingOrdersResponse(response);
                        break;

                    case com.solralio.tradeplatform.commons.protobufs.RequestResponseType.LIST_CLOBS:
                        ProcessListClobsResponse(response);
                        break;

                    case com.solralio.tradeplatform.commons.protobufs.RequestResponseType.LOAD_CLOB:
                        ProcessLoadClobResponse(response);
                        break;

                    case com.solralio.tradeplatform.commons.protobufs.RequestResponseType.SAVE_CLOB:
                        ProcessSaveClobResponse(response);
                        break;

                    case com.solralio.tradeplatform.commons.protobufs.RequestResponseType.DELETE_CLOB:
                        ProcessDeleteClobResponse(response);
                        break;

                    case com.solralio.tradeplatform.commons.protobufs.RequestResponseType.OPERATIONS_LOG:
                        ProcessOperationsLogResponse(response);
                        break;

                    case com.solralio.tradeplatform.commons.protobufs.RequestResponseType.LIST_SUB_ACCOUNTS:
                        ProcessMatSubAccountsResponse(response);
                        break;

                    case com.solralio.tradeplatform.commons.protobufs.RequestResponseType.CHANGE_PASSWORD:
                        ProcessChangePasswordResponse(response);
                        break;

                    case com.solralio.tradeplatform.commons.protobufs.RequestResponseType.DEALER_PROPOSAL:
                        ProcessDealerProposalResponse(response);
                        break;

                    case com.solralio.tradeplatform.commons.protobufs.RequestResponseType.BINARY_OPTIONS_INSTRUMENT_INFO:
                        ProcessBinaryInstrumentInfoResponse(response);
                        break;

                    case com.solralio.tradeplatform.commons.protobufs.RequestResponseType.BINARY_OPTIONS_EXPIRATION_INFO:
                        ProcessBinaryExpirationInfoResponse(response);
                        break;

                    case com.solralio.tradeplatform.commons.protobufs.RequestResponseType.BINARY_OPTIONS_POSITION_INFO:
                        ProcessBinaryPositionInfoResponse(response);
                        break;

                    case com.solralio.tradeplatform.commons.protobufs.RequestResponseType.BINARY_OPTIONS_OPEN_ORDER:
                        ProcessBinaryOpenPositionResponse(response);
                        break;

                    case com.solralio.tradeplatform.commons.protobufs.RequestResponseType.BINARY_OPTIONS_MANUAL_CLOSE:
                        ProcessBinaryClosePositionResponse(response);
                        break;

                    case com.solralio.tradeplatform.commons.protobufs.RequestResponseType.BINARY_OPTIONS_PENDING_ORDERS:
                        ProcessBinaryPendingOrdersResponse(response);
                        break;

                    case com.solralio.tradeplatform.commons.protobufs.RequestResponseType.BINARY_OPTIONS_OPEN_PENDING_ORDER:
                        ProcessBinaryOpenPendingOrderResponse(response);
                        break;

                    case com.solralio.tradeplatform.commons.protobufs.RequestResponseType.BINARY_OPTIONS_REMOVE_PENDING_ORDER:
                        ProcessBinaryRemovePendingOrderResponse(response);
                        break;

                    case com.solralio.tradeplatform.commons.protobufs.RequestResponseType.UPDATE_ALLOCATION_AND_SUBACCOUNTS:
                        ProcessUpdateMatSubAccountsResponse(response);
                        break;

                    case com.solralio.tradeplatform.commons.protobufs.RequestResponseType.LIST_SUB_POSITIONS:
                        ProcessMatSubPositionsResponse(response);
                        break;

                    case com.solralio.tradeplatform.commons.protobufs.RequestResponseType.LIST_MAT_LOG:
                        ProcessMatActivityLogResponse(response);
                        break;

                    case com.solralio.tradeplatform.commons.protobufs.RequestResponseType.BALANCE_OPERATION:
                        ProcessBalanceOperationResponse(response);
                        break;

                    // Response types with no case here are ignored.
                    default:
                        break;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Connects the specified server.
        /// </summary>
        /// <param name="server">The server.</param>
        /// <param name="login">The login.</param>
        /// <param name="password">The password.</param>
        public override void Connect(string server, string login, string password)
        {
            // Any earlier session is closed first, even if the port below then turns out to be
            // invalid, so a failed call still leaves the client disconnected.
            Disconnect();

            int serverPort = TradeServerDefaultPort;
            // [host name]:[port] format.
            string[] address = server.Split(':');
            // Only a string with exactly one colon is split into host and port. Example:
            // "srv:4600" connects to srv on 4600; "srv" uses the default 4520; "srv:x" fails with
            // InvalidData; a string with two or more colons is passed whole as the host, on the
            // default port.
            if (address.Length == 2)
            {
                server = address[0];
                if (!int.TryParse(address[1], out serverPort))
                {
                    // A bad port is reported through the login callback, like any other failed
                    // connect, and no socket attempt is made.
                    OnConnected(new LoginEventArgs(new TradeException("Wrong port number", TradeError.InvalidData)));
                    return;
                }
            }

            // The LoginInfo token stays on the connector until Connector_Connected.
            // SendAuthenticateRequest reads it there to build the AUTHENTICATE request, and
            // ProcessRedirectResponse and RequestChangePassword read it as well.
            _serverConnector.Connect(server, serverPort, new LoginInfo { Login = login, Password = password });
        }

        /// <summary>
        /// Disconnects this instance.
        /// </summary>
        public override void Disconnect()
        {
            _serverConnector.Disconnect();
        }

        /// <summary>
        /// Creates the demo user.
        /// </summary>
        /// <param name="server">Server connection string</param>
        /// <param name="login">The user's login</param>
        /// <param name="password">The user's password</param>
        /// <param name="email">The user's email</param>
        /// <param name="group">Name of the group.</param>
        public override void CreateDemoUser(string server, string login, string password, string email, string group)
        {
            // Takes the same connection path as Connect. Only the token's type differs, and that
            // type alone makes SendAuthenticateRequest send CREATE_DEMO_USER instead of
            // AUTHENTICATE.
            Disconnect();

            int serverPort = TradeServerDefaultPort;
            // [host name]:[port] format.
            string[] address = server.Split(':');
            if (address.Length == 2)
            {
                server = address[0];
                if (!int.TryParse(address[1], out serverPort))
                {
                    // A bad port here is reported through OnConnected, not OnDemoUserCreated, so
                    // this failure shows up on the login event.
                    OnConnected(new LoginEventArgs(new TradeException("Wrong port number", TradeError.InvalidData)));
                    return;
                }
            }

            // Whether the account was created is reported later, as OnDemoUserCreated from
            // ProcessCreateDemoUserResponse. The session itself is never marked authenticated.
            _serverConnector.Connect(server, serverPort, new DemoUserInfo
            {
                Login = login,
                Password = password,
                Email = email,
                Group = group
            });
        }

        /// <summary>
        /// Sends the authenticate request.
        /// </summary>
        /// <param name="clientIP">The client's IP address.</param>
        public void SendAuthenticateRequest(string clientIP)
        {
            // Usually called by Connector_Connected on a pool thread, with the looked-up address,
            // which may be null. The token's type chooses the request: LoginInfo sends
            // AUTHENTICATE, DemoUserInfo sends CREATE_DEMO_USER, and a token of neither type sends
            // nothing.
            if (_serverConnector.UserToken is LoginInfo)
            {
                var loginInfo = (LoginInfo)_serverConnector.UserToken;

                var request = new com.solralio.tradeplatform.commons.protobufs.Request();
                request.request_type = com.solralio.tradeplatform.commons.protobufs.RequestResponseType.AUTHENTICATE;
                request.request_authenticate = new com.solralio.tradeplatform.commons.protobufs.RequestAuthenticate();
                request.request_authenticate.login = loginInfo.Login;
                // The credentials are copied from the token exactly as Connect received them. No
                // hashing or trimming is done here.
                request.request_authenticate.password = loginInfo.Password;

                request.request_authenticate.client_support_instant_orders = false;
                request.request_authenticate.client_connection_string = clientIP;

                request.request_authenticate.client_version = "FXGO Android 3.0.0";


                // Sending is moved to another pool thread, so this method returns before the bytes
                // go out and the new request id is thrown away. The answer is recognised by its
                // AUTHENTICATE type, not by its id.
                var callback = new Action(() => { SendRequest(request); });

                callback.BeginInvoke(null, null);
            }

            if (_serverConnector.UserToken is DemoUserInfo)
            {
                var demouserInfo = (DemoUserInfo)_serverConnector.UserToken;

                var request = new com.solralio.tradeplatform.commons.protobufs.Request();
                request.request_type = com.solralio.tradeplatform.commons.protobufs.RequestResponseType.CREATE_DEMO_USER;
                request.request_create_demo_user = new com.solralio.tradeplatform.commons.protobufs.RequestCreateDemouser();
                request.request_create_demo_user.login = demouserInfo.Login;
                request.request_create_demo_user.password = demouserInfo.Password;
                request.request_create_demo_user.email = demouserInfo.Email;
                // The group goes into the server's group hint field, so the server may place the
                // user in a different group.
                request.request_create_demo_user.mt4Group_hint = demouserInfo.Group;


                // As for login, the CREATE_DEMO_USER answer is recognised by its response type,
                // because the id returned by SendRequest is thrown away.
                var callback = new Action(() => { SendRequest(request); });

                callback.BeginInvoke(null, null);
            }
        }

        /// <summary>
        /// A generic ERROR means different things in each phase. After login it fails only the
        /// request with the given id; before login it fails the login itself. Both paths use the
        /// server's description text and the BusyTrade code.
        /// </summary>
        private void ProcessErrorResponse(com.solralio.tradeplatform.commons.protobufs.Response response)
        {
            if (_authenticated)
            {
                OnGotResponse(new ErrorEventArgs(response.request_id, response.response_error.error_description, TradeError.BusyTrade));
            }
            else
            {
                OnConnected(new LoginEventArgs(new TradeException(response.response_error.error_description, TradeError.BusyTrade)));
            }
        }

        /// <summary>
        /// Moves the session to an endpoint named by the server. A host of "*" means the same host
        /// on a new port. The saved token goes to the new Connect, so Connector_Connected sends the
        /// same login or demo-user request to the new endpoint.
        /// </summary>
        private void ProcessRedirectResponse(com.solralio.tradeplatform.commons.protobufs.Response response)
        {
            string host = response.response_redirect.host;
            int port = response.response_redirect.port;

            if (host == "*")
            {
                host = _serverConnector.ServerName;
            }

            // Read before Disconnect, so the credentials reach the new endpoint whatever
            // Disconnect does to the connector's state.
            object savedUserToken = _serverConnector.UserToken;

            Disconnect();

            _serverConnector.Connect(host, port, savedUserToken);
        }

        /// <summary>
        /// Only an OK result keys the connector with the server's key. Any other result leaves the
        /// connection as it was and is not reported to the caller.
        /// </summary>
        private void ProcessStartEncryptionResponse(com.solralio.tradeplatform.commons.protobufs.Response response)
        {
            if (response.response_start_encryption.type == com.solralio.tradeplatform.commons.protobufs.ResponseStartEncryption.StartEncryptionResponseType.OK)
            {
                // From here on the connector encrypts with this key. Any frame already read under
                // the old settings is not handled again.
                _serverConnector.SetCryptPassword(response.response_start_encryption.encryption_parameters.server_key);
            }
        }

        /// <summary>
        /// USER_CREATED reports the new login and its account login on the server. Every other
        /// result is reported as Forbidden, whatever reason the server gave.
        /// </summary>
        private void ProcessCreateDemoUserResponse(com.solralio.tradeplatform.commons.protobufs.Response response)
        {
            if (response.response_create_demo_user.response == com.solralio.tradeplatform.commons.protobufs.ResponseCreateDemouser.ResponseCreateDemouserType.USER_CREATED)
            {
                OnDemoUserCreated(new LoginEventArgs(response.response_create_demo_user.login, response.response_create_demo_user.mt_login));
            }
            else
            {
                OnDemoUserCreated(new LoginEventArgs(new TradeException("Forbidden", TradeError.Forbidden)));
            }
        }


        /// <summary>
        /// The only place that sets _authenticated to true. Any result other than LOGIN_OK is
        /// reported as a wrong login or password, and the socket is left open.
        /// </summary>
        private void ProcessAuthenticateResponse(com.solralio.tradeplatform.commons.protobufs.Response response)
        {

            if (response.response_authenticate.result == com.solralio.tradeplatform.commons.protobufs.ResponseAuthenticate.AUTHENTICATION_RESULT.LOGIN_OK)
            {
                _authenticated = true;
                // The login event carries both the login name the server confirmed and its account
                // login, which may differ from the text the user typed.
                OnConnected(new LoginEventArgs(response.response_authenticate.login, response.response_authenticate.mt_login));
            }
            else
            {
                _authenticated = false;
                OnConnected(new LoginEventArgs(new TradeException("Invalid login or password", TradeError.Unauthorized)));
            }
        }



        /// <summary>
        /// Raises one OnTick per quotation in the batch, in message order. Bid and ask are
        /// converted from protocol longs, and the timestamp from Unix time.
        /// </summary>
        private void ProcessTickResponse(com.solralio.tradeplatform.commons.protobufs.Response response)
        {
            foreach (var qt in response.response_tick.quotation_tick)
            {
                OnTick(new TickEventArgs(qt.symbol, ProtocolLongToDecimal(qt.bid), ProtocolLongToDecimal(qt.ask), DateTimeFromUnixTime(qt.timestamp)));
            }
        }

        /// <summary>
        /// Requests the server information.
        /// </summary>
        /// <returns></returns>
        public override long RequestServerInfo()
        {
            // Takes no parameters. When the answer arrives it is also cached for the ServerInfo
            // property and for the time estimate in the operations log.
            com.solralio.tradeplatform.commons.protobufs.Request request = new com.solralio.tradeplatform.commons.protobufs.Request();
            request.request_type = com.solralio.tradeplatform.commons.protobufs.RequestResponseType.SERVER_INFO;

            return SendRequest(request);
        }

        private void ProcessServerInfoResponse(com.solralio.tradeplatform.commons.protobufs.Response response)
        {
            // The server info is cached before the event is raised, so a listener that reads
            // ServerInfo already sees the new value. The GMT difference is cast to int before it
            // is stored.
            _serverInfo = new ServerInfo(response.response_server_info.server_info.name, 
                response.response_server_info.server_info.version, DateTimeFromUnixTime(response.response_server_info.server_info.server_local_unix_time), (int)response.response_server_info.server_info.server_gmt_difference);
            OnGotResponse(new ServerInfoEventArgs(response.request_id, _serverInfo));
        }

        /// <summary>
        /// Requests the account information.
        /// </summary>
        /// <returns></returns>
        public override long RequestAccountInfo()
        {
            // Asks for every account the login can see. The answer comes as one
            // AccountInfoEventArgs array, matched by the returned id.
            var request = new com.solralio.tradeplatform.commons.protobufs.Request();
            request.request_type = com.solralio.tradeplatform.commons.protobufs.RequestResponseType.ACCOUNT_INFO;

            return SendRequest(request);
        }

        /// <summary>
        /// Converts every account in the list. The currency multiplier is taken from the first
        /// account only and set before the loop, so conversions done inside NewAccountInfo that
        /// read it already see the new value. An empty list leaves the old multiplier and gives an
        /// empty array.
        /// </summary>
        private void ProcessAccountInfoResponse(com.solralio.tradeplatform.commons.protobufs.Response response)
        {
            List<AccountInfo> list = new List<AccountInfo>();
            if (response.response_account_info.accounts_info.Count > 0)
            {
                SetCurrencyMultiplier(ProtocolLongToDecimal(response.response_account_info.accounts_info[0].currencyMultiplier));
            }
            for (int i = 0; i < response.response_account_info.accounts_info.Count; i++)
            {
                var accountInfo = NewAccountInfo(response.response_account_info.accounts_info[i]);
                list.Add(accountInfo);
            }

            OnGotResponse(new AccountInfoEventArgs(response.request_id, list.ToArray()));
        }

        /// <summary>
        /// Requests the instruments information.
        /// </summary>
        /// <returns></returns>
        public override long RequestInstrumentsInfo()
        {
            // Takes no parameters. The server answers with the full instrument list, which
            // ProcessInstrumentInfoResponse turns into one array.
            var request = new com.solralio.tradeplatform.commons.protobufs.Request
                              {
                                  request_type = com.solralio.tradeplatform.commons.protobufs.RequestResponseType.INSTRUMENT_INFO
                              };

            return SendRequest(request);
        }
            
        /// <summary>
        /// Builds one InstrumentInfo per entry. Tick size, tick value and the lot minimum, maximum
        /// and step go through ProtocolLongToDecimal; precision, stop level and spread difference
        /// are passed on unchanged; execution type and trade mode go through the Convert overloads.
        /// </summary>
        private void ProcessInstrumentInfoResponse(com.solralio.tradeplatform.commons.protobufs.Response response)
        {
            var list = new List<InstrumentInfo>();
            for (int i = 0; i < response.response_instrument_info.instrument_infos.Count; i++)
            {
                var instrInfo = new InstrumentInfo(response.response_instrument_info.instrument_infos[i].code,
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
                list.Add(instrInfo);
            }

            OnGotResponse(new InstrumentInfoEventArgs(response.request_id, list.ToArray()));
        }

        /// <summary>
        /// Requests the position information.
        /// </summary>
        /// <returns></returns>
        public override long RequestPositionsInfo()
        {
            // Asks for all open positions. The same PositionInfoEventArgs shape is used for
            // sub-positions in ProcessMatSubPositionsResponse.
            var request = new com.solralio.tradeplatform.commons.protobufs.Request();
            request.request_type = com.solralio.tradeplatform.commons.protobufs.RequestResponseType.POSITION_INFO;

            return SendRequest(request);
        }

        /// <summary>
        /// Reports all open positions as one array event. An empty list gives an empty array, not
        /// an error.
        /// </summary>
        private void ProcessPositionInfoResponse(com.solralio.tradeplatform.commons.protobufs.Response response)
        {
            var list = new List<PositionInfo>();
            for (int i = 0; i < response.response_position_info.position_infos.Count; i++)
            {
                var posInfo = NewPositionInfo(response.response_position_info.position_infos[i]);
                list.Add(posInfo);
            }

            OnGotResponse(new PositionInfoEventArgs(response.request_id, list.ToArray()));
        }

        /// <summary>
        /// Requests the quotation history.
        /// </summary>
        /// <param name="symbol">Symbol.</param>
        /// <param name="period">Type of period OHLC : M1,..., MN.</param>
        /// <param name="count">The nums of last buffer items to request.</param>
        /// <returns></returns>
        public override long RequestQuotationHistory(string symbol, HistoryPeriod period, long count)
        {
            // Nine client periods map one to one to named OHLC ranges. Any other period is cast by
            // number after adding 100, so a period whose enum value is N goes out as range N +
            // 100.
            var request = new com.solralio.tradeplatform.commons.protobufs.Request {
                request_type = com.solralio.tradeplatform.commons.protobufs.RequestResponseType.QUOTATION_HISTORY, 
                request_quotation_history = new com.solralio.tradeplatform.commons.protobufs.RequestQuotationHistory()
            };
            request.request_quotation_history.symbol = symbol;
            // count is passed on unchanged; the client sets no date range.
            request.request_quotation_history.count = count;
            // Any period without a mapping here (M10, H2) is sent by Core's numbering, MINUTE1 = 100.
            request.request_quotation_history.time_range =
                (period == HistoryPeriod.M1) ? com.solralio.tradeplatform.commons.protobufs.RequestQuotationHistory.OHLCRange.MINUTE1
                    : (period == HistoryPeriod.M5) ? com.solralio.tradeplatform.commons.protobufs.RequestQuotationHistory.OHLCRange.MINUTE5
                    : (period == HistoryPeriod.M15) ? com.solralio.tradeplatform.commons.protobufs.RequestQuotationHistory.OHLCRange.MINUTE15
                    : (period == HistoryPeriod.M30) ? com.solralio.tradeplatform.commons.protobufs.RequestQuotationHistory.OHLCRange.MINUTE30
                    : (period == HistoryPeriod.H1) ? com.solralio.tradeplatform.commons.protobufs.RequestQuotationHistory.OHLCRange.HOUR1
                    : (period == HistoryPeriod.H4) ? com.solralio.tradeplatform.commons.protobufs.RequestQuotationHistory.OHLCRange.HOUR4
                    : (period == HistoryPeriod.D1) ? com.solralio.tradeplatform.commons.protobufs.RequestQuotationHistory.OHLCRange.DAY1
                    : (period == HistoryPeriod.W1) ? com.solralio.tradeplatform.commons.protobufs.RequestQuotationHistory.OHLCRange.WEEK1
                    : (period == HistoryPeriod.MN) ? com.solralio.tradeplatform.commons.protobufs.RequestQuotationHistory.OHLCRange.MONTH1
                    : (com.solralio.tradeplatform.commons.protobufs.RequestQuotationHistory.OHLCRange)((int)period + 100);
            

            return SendRequest(request);
        }

        /// <summary>
        /// Bars keep the server's order. Prices are converted with ProtocolLongToDecimal, volume is
        /// copied as it is, and each bar's timestamp comes from Unix time.
        /// </summary>
        private void ProcessQuotationHistoryResponse(com.solralio.tradeplatform.commons.protobufs.Response response)
        {
            var list = new List<QuotationInfo>();
            foreach (var qh in response.response_quotation_history.quotation_ohlc)
            {
                var histInfo = new QuotationInfo(ProtocolLongToDecimal(qh.open), ProtocolLongToDecimal(qh.high),
                    ProtocolLongToDecimal(qh.low), ProtocolLongToDecimal(qh.close), qh.volume, DateTimeFromUnixTime(qh.timestamp));
                list.Add(histInfo);
            }
            OnGotResponse(new QuotationHistoryEventArgs(response.request_id, list.ToArray()));
        }

        /// <summary>
        /// Opens the order.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="symbol">Currency pair for trading.</param>
        /// <param name="volume">Order volume.</param>
        /// <param name="price">Open price. Must be 0 for market orders.</param>
        /// <param name="stopLoss">The stop loss.</param>
        /// <param name="takeProfit">The take profit.</param>
        /// <param name="trailingStop">The trailing stop in 10E shares.</param>
        /// <param name="comment">The comment.</param>
        /// <returns></returns>
        public override long RequestOpenOrder(TradeCommand command, string symbol, decimal volume, decimal price, decimal stopLoss,
            decimal takeProfit, decimal trailingStop, string comment)
        {
            
            var request = new com.solralio.tradeplatform.commons.protobufs.Request();
            request.request_type = com.solralio.tradeplatform.commons.protobufs.RequestResponseType.OPEN_ORDER;

            request.request_open_order = new com.solralio.tradeplatform.commons.protobufs.RequestOpenOrder();
            request.request_open_order.open_order = new com.solralio.tradeplatform.commons.protobufs.OpenOrder();
            // sell is true only for Sell; any other command, pending types included, goes out as a
            // buy. The order type is not sent, so this always asks for a market-side open.
            request.request_open_order.open_order.sell = command == TradeCommand.Sell;
            request.request_open_order.open_order.symbol = symbol;
            // Volume, price, stop loss, take profit and trailing stop all use the same
            // DecimalToProtocolLong scaling, so each is sent as a protocol long.
            request.request_open_order.open_order.volume = DecimalToProtocolLong(volume);
            request.request_open_order.open_order.price = DecimalToProtocolLong(price);
            request.request_open_order.open_order.stop_loss = DecimalToProtocolLong(stopLoss);
            request.request_open_order.open_order.take_profit = DecimalToProtocolLong(takeProfit);
            request.request_open_order.open_order.trailing_stop = DecimalToProtocolLong(trailingStop);
            request.request_open_order.open_order.comment = comment;


            return SendRequest(request);
        }

        /// <summary>
        /// There are three kinds of outcome. POSITION_OPENED gives the new position. SENT_TO_DEALER
        /// gives a dealer order id; the dealer's quote then arrives as DEALER_PROPOSAL and is
        /// answered with RequestClientDealerConfirmation. Every other type becomes an
        /// ErrorEventArgs.
        /// </summary>
        private void ProcessOpenOrderResponse(com.solralio.tradeplatform.commons.protobufs.Response response)
        {
            if (response.response_open_order.type == com.solralio.tradeplatform.commons.protobufs.ResponseOpenOrder.OpenOrderResponseType.POSITION_OPENED)
            {
                var posInfo = NewPositionInfo(response.response_open_order.position);
                OnGotResponse(new OpenOrderEventArgs(response.request_id, posInfo));
                return;
            }
            if (response.response_open_order.type == com.solralio.tradeplatform.commons.protobufs.ResponseOpenOrder.OpenOrderResponseType.SENT_TO_DEALER)
            {
                var dealerOrderId = response.response_open_order.dealer_order_id;
                OnGotResponse(new OpenOrderEventArgs(response.request_id, dealerOrderId));
                return;
            }
            
            // Default text and code for any result type the switch below does not list.
            var error = "Error";
            var errorCode = TradeError.Unknown;

            switch (response.response_open_order.type)
            {
                case com.solralio.tradeplatform.commons.protobufs.ResponseOpenOrder.OpenOrderResponseType.REJECTED:
                    error = "Rejected";
                    errorCode = TradeError.InvalidTrade;
                    break;
                case com.solralio.tradeplatform.commons.protobufs.ResponseOpenOrder.OpenOrderResponseType.TIMEOUT:
                    error = "Timeout";
                    errorCode = TradeError.TimeOut;
                    break;
                case com.solralio.tradeplatform.commons.protobufs.ResponseOpenOrder.OpenOrderResponseType.FORBIDDEN:
                    error = "Forbidden";
                    errorCode = TradeError.Forbidden;
                    break;
                case com.solralio.tradeplatform.commons.protobufs.ResponseOpenOrder.OpenOrderResponseType.MARGIN_CALL:
                    error = "Margin call";
                    errorCode = TradeError.MarginCall;
                    break;
                case com.solralio.tradeplatform.commons.protobufs.ResponseOpenOrder.OpenOrderResponseType.STOP_OUT:
                    error = "Stop out";
                    errorCode = TradeError.StopOut;
                    break;
                case com.solralio.tradeplatform.commons.protobufs.ResponseOpenOrder.OpenOrderResponseType.NOT_ENOUGH_FREEMARGIN:
                    error = "Not enough free margin";
                    errorCode = TradeError.OutOfMoney;
                    break;
            }
            // Each failure keeps the request id, so the caller can tell which open attempt failed.
            OnGotResponse(new ErrorEventArgs(response.request_id, error, errorCode));
        }

        /// <summary>
        /// Closes the order.
        /// </summary>
        /// <param name="orderId">The order id.</param>
        /// <param name="volume">Volume for closing partially. Must be 0 for closing order completely.</param>
        /// <param name="price">Close price. Must be 0 for market orders.</param>
        /// <returns></returns>
        public override long RequestCloseOrder(long orderId, decimal volume, decimal price)
        {
            var request = new com.solralio.tradeplatform.commons.protobufs.Request();
            request.request_type = com.solralio.tradeplatform.commons.protobufs.RequestResponseType.CLOSE_ORDER;

            request.request_close_order = new com.solralio.tradeplatform.commons.protobufs.RequestCloseOrder();
            request.request_close_order.close_order = new com.solralio.tradeplatform.commons.protobufs.CloseOrder();
            // The position id alone picks the position. No sub_account_id is set here, unlike in
            // RequestCloseSubOrder, so that field keeps its protobuf default.
            request.request_close_order.close_order.position_id = orderId;
            request.request_close_order.close_order.volume = DecimalToProtocolLong(volume);
            request.request_close_order.close_order.price = DecimalToProtocolLong(price);


            return SendRequest(request);
        }

        public override long RequestCloseSubOrder(long subAccountId, long orderId, decimal volume, decimal price)
        {
            // Sends the same CLOSE_ORDER request as RequestCloseOrder plus the sub-account id, so
            // its answer also goes through ProcessCloseOrderResponse.
            var request = new com.solralio.tradeplatform.commons.protobufs.Request();
            request.request_type = com.solralio.tradeplatform.commons.protobufs.RequestResponseType.CLOSE_ORDER;

            request.request_close_order = new com.solralio.tradeplatform.commons.protobufs.RequestCloseOrder();
            request.request_close_order.close_order = new com.solralio.tradeplatform.commons.protobufs.CloseOrder();
            request.request_close_order.close_order.position_id = orderId;
            request.request_close_order.close_order.sub_account_id = subAccountId;
            request.request_close_order.close_order.volume = DecimalToProtocolLong(volume);
            request.request_close_order.close_order.price = DecimalToProtocolLong(price);

            return SendRequest(request);
        }

        /// <summary>
        /// ERROR and SENT_TO_DEALER are handled first. Every other type is treated as carrying a
        /// position: the Convert overload maps the types it knows to a CloseOrderResult and the
        /// rest to Undefined, and a position is built in both cases.
        /// </summary>
        private void ProcessCloseOrderResponse(com.solralio.tradeplatform.commons.protobufs.Response response)
        {
            if (response.response_close_order.type == com.solralio.tradeplatform.commons.protobufs.ResponseCloseOrder.CloseOrderResponseType.ERROR)
            {
                OnGotResponse(new ErrorEventArgs(response.request_id, "Error", TradeError.Unknown));
                return;
            }
            if (response.response_close_order.type == com.solralio.tradeplatform.commons.protobufs.ResponseCloseOrder.CloseOrderResponseType.SENT_TO_DEALER)
            {
                var dealerOrderId = response.response_close_order.dealer_order_id;
                OnGotResponse(new CloseOrderEventArgs(response.request_id, dealerOrderId));
                return;
            }

            PositionInfo posInfo = NewPositionInfo(response.response_close_order.position);
            CloseOrderResult closeOrderResult = Convert(response.response_close_order.type);

            OnGotResponse(new CloseOrderEventArgs(response.request_id, posInfo, closeOrderResult));
        }

        /// <summary>
        /// Updates the position order.
        /// </summary>
        /// <param name="positionId">The position id.</param>
        /// <param name="stopLoss">The stop loss.</param>
        /// <param name="takeProfit">The take profit.</param>
        /// <param name="trailingStop">The trailing stop in 10E shares.</param>
        /// <returns></returns>
        public override long RequestUpdatePositionOrder(long positionId, decimal stopLoss,
            decimal takeProfit, decimal trailingStop)
        {
            // Sends new stop loss, take profit and trailing stop for one position in one request,
            // each scaled with DecimalToProtocolLong.
            var request = new com.solralio.tradeplatform.commons.protobufs.Request();
            request.request_type = com.solralio.tradeplatform.commons.protobufs.RequestResponseType.UPDATE_POSITION_ORDER;

            request.request_update_position_order = new com.solralio.tradeplatform.commons.protobufs.RequestUpdatePositionOrder();
            request.request_update_position_order.update_position_order = new com.solralio.tradeplatform.commons.protobufs.UpdatePositionOrder();
            request.request_update_position_order.update_position_order.position_id = positionId;
            request.request_update_position_order.update_position_order.new_stop_loss = DecimalToProtocolLong(stopLoss); 
            request.request_update_position_order.update_position_order.new_take_profit = DecimalToProtocolLong(takeProfit); 
            request.request_update_position_order.update_position_order.new_trailing_stop = DecimalToProtocolLong(trailingStop); 

            return SendRequest(request);
        }

        /// <summary>
        /// The answer reuses OpenOrderEventArgs for both the dealer-id case and the updated
        /// position, so listeners get it in the same shape as an open-order result.
        /// </summary>
        private void ProcessUpdatePositionOrderResponse(com.solralio.tradeplatform.commons.protobufs.Response response)
        {
            if (response.response_update_position_order.type == com.solralio.tradeplatform.commons.protobufs.ResponseUpdatePositionOrder.UpdatePositionOrderResponseType.ERROR)
            {
                OnGotResponse(new ErrorEventArgs(response.request_id, "Error", TradeError.Unknown));
                return;
            }

            if (response.response_update_position_order.type == com.solralio.tradeplatform.commons.protobufs.ResponseUpdatePositionOrder.UpdatePositionOrderResponseType.SENT_TO_DEALER)
            {
                var dealerOrderId = response.response_update_position_order.dealer_order_id;
                OnGotResponse(new OpenOrderEventArgs(response.request_id, dealerOrderId));
                return;
            }
                        
            var posInfo = NewPositionInfo(response.response_update_position_order.position);
            OnGotResponse(new OpenOrderEventArgs(response.request_id, posInfo));
        }

        /// <summary>
        /// Opens the pending order.
        /// </summary>
        /// <param name="command">The order type.</param>
        /// <param name="symbol">Currency pair for trading.</param>
        /// <param name="volume">Order volume.</param>
        /// <param name="price">Open price.</param>
        /// <param name="stopLoss">The stop loss.</param>
        /// <param name="takeProfit">The take profit.</param>
        /// <param name="trailingStop">The trailing stop in 10E shares.</param>
        /// <param name="comment">The comment.</param>
        /// <param name="expiration">Order expiration time.</param>
        /// <returns></returns>
        public override long RequestPendingOrder(TradeCommand command, string symbol, decimal volume, decimal price,
            decimal stopLoss, decimal takeProfit, decimal trailingStop, string comment, DateTime? expiration)
        {
            // The order type, side, prices and expiration all come from the arguments. The order
            // type is set through the Convert overload below.
            var request = new com.solralio.tradeplatform.commons.protobufs.Request();
            request.request_type = com.solralio.tradeplatform.commons.protobufs.RequestResponseType.PENDING_ORDER;

            request.request_pending_order = new com.solralio.tradeplatform.commons.protobufs.RequestPendingOrder();
            // The order type travels in the request itself; left unset it would always be BUY_LIMIT.
            request.request_pending_order.type = (com.solralio.tradeplatform.commons.protobufs.RequestPendingOrder.PendingOrderType)Convert(command);
            request.request_pending_order.pending_open_order = new com.solralio.tradeplatform.commons.protobufs.OpenOrder();
            // Only the three Sell pending types set sell. Every buy type and any non-pending
            // command leave it false.
            request.request_pending_order.pending_open_order.sell = (command == TradeCommand.SellLimit ||
                command == TradeCommand.SellStop || command == TradeCommand.SellStopLimit);
            request.request_pending_order.pending_open_order.symbol = symbol;
            request.request_pending_order.pending_open_order.volume = DecimalToProtocolLong(volume);
            request.request_pending_order.pending_open_order.price = DecimalToProtocolLong(price);
            request.request_pending_order.pending_open_order.stop_loss = DecimalToProtocolLong(stopLoss);
            request.request_pending_order.pending_open_order.take_profit = DecimalToProtocolLong(takeProfit);
            request.request_pending_order.pending_open_order.trailing_stop = DecimalToProtocolLong(trailingStop);
            request.request_pending_order.pending_open_order.comment = comment;

            // The expiration is passed as a nullable DateTime and turned into Unix time by
            // UnixTimeFromDateTime. Reading it back in NewPendingOrderInfo treats 0 as no
            // expiration.
            request.request_pending_order.expiration_time = UnixTimeFromDateTime(expiration);

            return SendRequest(request);
        }

        /// <summary>
        /// Same pattern as the update and remove handlers: ERROR becomes a generic error,
        /// SENT_TO_DEALER gives a dealer order id, and any other type is read as the created
        /// pending order.
        /// </summary>
        private void ProcessPendingOrderResponse(com.solralio.tradeplatform.commons.protobufs.Response response)
        {
            if (response.response_pending_order.type == com.solralio.tradeplatform.commons.protobufs.ResponsePendingOrder.PendingOrderResponseType.ERROR)
            {
                OnGotResponse(new ErrorEventArgs(response.request_id, "Error", TradeError.Unknown));
                return;
            }

            if (response.response_pending_order.type == com.solralio.tradeplatform.commons.protobufs.ResponsePendingOrder.PendingOrderResponseType.SENT_TO_DEALER)
            {
                var dealerOrderId = response.response_pending_order.dealer_order_id;
                OnGotResponse(new PendingOrderEventArgs(response.request_id, dealerOrderId));
                return;
            }
            
            var pendOrderInfo = NewPendingOrderInfo(response.response_pending_order.pending_order);
            OnGotResponse(new PendingOrderEventArgs(response.request_id, pendOrderInfo));
        }

        /// <summary>
        /// Updates the pending order.
        /// </summary>
        /// <param name="orderId">Order id.</param>
        /// <param name="command">The order type.</param>
        /// <param name="symbol">Currency pair for trading.</param>
        /// <param name="volume">Order volume.</param>
        /// <param name="price">Open price.</param>
        /// <param name="stopLoss">The stop loss.</param>
        /// <param name="takeProfit">The take profit.</param>
        /// <param name="trailingStop">The trailing stop in 10E shares.</param>
        /// <param name="expiration">Order expiration time.</param>
        /// <returns></returns>
        public override long RequestUpdatePendingOrder(long orderId, TradeCommand command, string symbol, decimal volume, decimal price,
            decimal stopLoss, decimal takeProfit, decimal trailingStop, DateTime? expiration)
        {
            // Rebuilds the whole pending order: the order id selects it, and every field below
            // replaces the stored value. There is no comment field.
            var request = new com.solralio.tradeplatform.commons.protobufs.Request();
            request.request_type = com.solralio.tradeplatform.commons.protobufs.RequestResponseType.UPDATE_PENDING_ORDER;

            request.request_update_pending_order = new com.solralio.tradeplatform.commons.protobufs.RequestUpdatePendingOrder();
            // A command that is not a pending-order type is sent as BUY_LIMIT by the Convert
            // overload below.
            request.request_update_pending_order.type = Convert(command);
            request.request_update_pending_order.pending_order_id = orderId;
            request.request_update_pending_order.pending_open_order = new com.solralio.tradeplatform.commons.protobufs.OpenOrder();
            request.request_update_pending_order.pending_open_order.symbol = symbol;
            // The side rule matches RequestPendingOrder: only the Sell pending types set sell.
            request.request_update_pending_order.pending_open_order.sell = (command == TradeCommand.SellLimit ||
                command == TradeCommand.SellStop || command == TradeCommand.SellStopLimit);
            request.request_update_pending_order.pending_open_order.volume = DecimalToProtocolLong(volume);
            request.request_update_pending_order.pending_open_order.price = DecimalToProtocolLong(price);
            request.request_update_pending_order.pending_open_order.stop_loss = DecimalToProtocolLong(stopLoss);
            request.request_update_pending_order.pending_open_order.take_profit = DecimalToProtocolLong(takeProfit);
            request.request_update_pending_order.pending_open_order.trailing_stop = DecimalToProtocolLong(trailingStop);
            request.request_update_pending_order.expiration_time = UnixTimeFromDateTime(expiration);
            
            return SendRequest(request);
        }

        /// <summary>
        /// ERROR becomes a generic error, SENT_TO_DEALER a dealer order id, and any other result
        /// the modified order converted by NewPendingOrderInfo.
        /// </summary>
        private void ProcessUpdatePendingOrderResponse(com.solralio.tradeplatform.commons.protobufs.Response response)
        {
            if (response.response_update_pending_order.type == com.solralio.tradeplatform.commons.protobufs.ResponseUpdatePendingOrder.PendingOrderResponseType.ERROR)
            {
                OnGotResponse(new ErrorEventArgs(response.request_id, "Error", TradeError.Unknown));
                return;
            }

            if (response.response_update_pending_order.type == 
                com.solralio.tradeplatform.commons.protobufs.ResponseUpdatePendingOrder.PendingOrderResponseType.SENT_TO_DEALER)
            {
                var dealerOrderId = response.response_update_pending_order.dealer_order_id;
                OnGotResponse(new PendingOrderEventArgs(response.request_id, dealerOrderId));
                return;
            }
            
            var pendOrderInfo = NewPendingOrderInfo(response.response_update_pending_order.pending_order);
            OnGotResponse(new PendingOrderEventArgs(response.request_id, pendOrderInfo));
        }

        /// <summary>
        /// Removes the pending order.
        /// </summary>
        /// <param name="orderId">The order id.</param>
        /// <returns></returns>
        public override long RequestRemovePendingOrder(long orderId)
        {
            // Only the order id is sent. The answer reports success without order data, or a
            // dealer id.
            var request = new com.solralio.tradeplatform.commons.protobufs.Request();
            request.request_type = com.solralio.tradeplatform.commons.protobufs.RequestResponseType.REMOVE_PENDING_ORDER;

            request.request_remove_pending_order = new com.solralio.tradeplatform.commons.protobufs.RequestRemovePendingOrder();
            request.request_remove_pending_order.pending_order_id = orderId;
            
            return SendRequest(request);
        }

        /// <summary>
        /// ORDER_REMOVED and SENT_TO_DEALER are the only successful results. Anything else becomes
        /// a generic error with TradeError.Unknown.
        /// </summary>
        private void ProcessRemovePendingOrderResponse(com.solralio.tradeplatform.commons.protobufs.Response response)
        {
            if (response.response_remove_pending_order.type == com.solralio.tradeplatform.commons.protobufs.ResponseRemovePendingOrder.ResponseRemovePendingOrderType.ORDER_REMOVED)
            {
                // Success carries no order data. The null is cast so the constructor overload that
                // takes a PendingOrderInfo is chosen.
                OnGotResponse(new PendingOrderEventArgs(response.request_id, (PendingOrderInfo)null));
                return;
            }
            
            if (response.response_remove_pending_order.type == com.solralio.tradeplatform.commons.protobufs.ResponseRemovePendingOrder.ResponseRemovePendingOrderType.SENT_TO_DEALER)
            {
                var dealerOrderId = response.response_remove_pending_order.dealer_order_id;
                OnGotResponse(new PendingOrderEventArgs(response.request_id, dealerOrderId));
                return;
            }
            
            OnGotResponse(new ErrorEventArgs(response.request_id, "Error", TradeError.Unknown));
        }

        /// <summary>
        /// Requests the list of pending orders.
        /// </summary>
        /// <returns></returns>
        public override long RequestListPendingOrders()
        {
            // Takes no parameters. The answer lists every pending order as one array.
            var request = new com.solralio.tradeplatform.commons.protobufs.Request();
            request.request_type = com.solralio.tradeplatform.commons.protobufs.RequestResponseType.LIST_PENDING_ORDERS;

            return SendRequest(request);
        }

        /// <summary>
        /// An empty pending list gives an empty array. Each entry goes through NewPendingOrderInfo,
        /// so an expiration of 0 becomes null.
        /// </summary>
        private void ProcessListPendingOrdersResponse(com.solralio.tradeplatform.commons.protobufs.Response response)
        {
            var list = new List<PendingOrderInfo>();
            foreach (var item in response.response_list_pending_orders.pending_orders)
            {
                var pendOrderInfo = NewPendingOrderInfo(item);
                list.Add(pendOrderInfo);
            }

            OnGotResponse(new PendingOrdersListEventArgs(response.request_id, list.ToArray()));
        }

        /// <summary>
        /// Requests the list of clob items.
        /// </summary>
        /// <returns></returns>
        public override long RequestListClobs()
        {
            // Asks for the keys of stored data items. The values come separately through
            // RequestLoadClob.
            var request = new com.solralio.tradeplatform.commons.protobufs.Request();
            request.request_type = com.solralio.tradeplatform.commons.protobufs.RequestResponseType.LIST_CLOBS;

            return SendRequest(request);
        }

        /// <summary>
        /// Only the key of each descriptor is kept; the rest of the descriptor is dropped.
        /// </summary>
        private void ProcessListClobsResponse(com.solralio.tradeplatform.commons.protobufs.Response response)
        {
            var list = new List<string>();
            foreach (var item in response.response_list_clob_items.descriptors)
            {
                list.Add(item.key);
            }

            OnGotResponse(new ClobsListEventArgs(response.request_id, list.ToArray()));

        }

        /// <summary>
        /// Requests the load clobs item.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        public override long RequestLoadClob(string key)
        {
            // The key alone picks the item to load. The answer reports the key together with its
            // data string.
            var request = new com.solralio.tradeplatform.commons.protobufs.Request();
            request.request_type = com.solralio.tradeplatform.commons.protobufs.RequestResponseType.LOAD_CLOB;


            request.request_load_clob_item = new com.solralio.tradeplatform.commons.protobufs.RequestLoadClobItem();
            request.request_load_clob_item.key = key;

            return SendRequest(request);
        }

        private void ProcessLoadClobResponse(com.solralio.tradeplatform.commons.protobufs.Response response)
        {

            // OK reports the key and data. KEY_NOT_FOUND becomes a NotExists error; any other
            // result becomes a generic Unknown error.
            if (response.response_load_clob_item.response_type == com.solralio.tradeplatform.commons.protobufs.ResponseLoadClobItem.LoadClobItemResponseType.OK)
            {
                OnGotResponse(new ClobDataEventArgs(response.request_id, response.response_load_clob_item.data.key, response.response_load_clob_item.data.data));
            }
            else
            {
                var error = "Error";
                var errorCode = TradeError.Unknown;

                if (response.response_load_clob_item.response_type == com.solralio.tradeplatform.commons.protobufs.ResponseLoadClobItem.LoadClobItemResponseType.KEY_NOT_FOUND)
                {
                    error = "Key not found";
                    errorCode = TradeError.NotExists;
                }
                OnGotResponse(new ErrorEventArgs(response.request_id, error, errorCode));
            }
        }

        /// <summary>
        /// Requests the save clobs item.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="data">The data.</param>
        /// <returns></returns>
        public override long RequestSaveClob(string key, string data)
        {
            // Key and data are sent together in one item. Storing over an existing key depends on
            // the server.
            var request = new com.solralio.tradeplatform.commons.protobufs.Request();
            request.request_type = com.solralio.tradeplatform.commons.protobufs.RequestResponseType.SAVE_CLOB;

            request.request_save_clob_item = new com.solralio.tradeplatform.commons.protobufs.RequestSaveClobItem();
            request.request_save_clob_item.data = new com.solralio.tradeplatform.commons.protobufs.ClobItem();
            request.request_save_clob_item.data.key = key;
            request.request_save_clob_item.data.data = data;
            
            return SendRequest(request);
        }

        /// <summary>
        /// Any result other than OK becomes the same generic error; the server's reason is not
        /// passed on.
        /// </summary>
        private void ProcessSaveClobResponse(com.solralio.tradeplatform.commons.protobufs.Response response)
        {
            if (response.response_save_clob_item.response_type == com.solralio.tradeplatform.commons.protobufs.ResponseSaveClobItem.SaveClobItemResponseType.OK)
            {
                OnGotResponse(new SuccessEventArgs(response.request_id));
            }
            else
            {
                OnGotResponse(new ErrorEventArgs(response.request_id, "Error", TradeError.Unknown));
            }
        }
        
        /// <summary>
        /// Deletes the item from Clob data.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        public override long RequestDeleteClob(string key)
        {
            // The key alone picks the item to delete.
            var request = new com.solralio.tradeplatform.commons.protobufs.Request();
            request.request_type = com.solralio.tradeplatform.commons.protobufs.RequestResponseType.DELETE_CLOB;

            request.request_delete_clob_item = new com.solralio.tradeplatform.commons.protobufs.RequestDeleteClobItem();
            request.request_delete_clob_item.key = key;

            return SendRequest(request);
        }

        /// <summary>
        /// Mirrors ProcessLoadClobResponse: OK becomes success, KEY_NOT_FOUND a NotExists error,
        /// and everything else a generic Unknown error.
        /// </summary>
        private void ProcessDeleteClobResponse(com.solralio.tradeplatform.commons.protobufs.Response response)
        {
            if (response.response_delete_clob_item.response_type == com.solralio.tradeplatform.commons.protobufs.ResponseDeleteClobItem.DeleteClobItemResponseType.OK)
            {
                OnGotResponse(new SuccessEventArgs(response.request_id));
            }
            else
            {
                var error = "Error";
                var errorCode = TradeError.Unknown;

                if (response.response_delete_clob_item.response_type == com.solralio.tradeplatform.commons.protobufs.ResponseDeleteClobItem.DeleteClobItemResponseType.KEY_NOT_FOUND)
                {
                    error = "Key not found";
                    errorCode = TradeError.NotExists;
                }
                OnGotResponse(new ErrorEventArgs(response.request_id, error, errorCode));
            }
        }

        /// <summary>
        /// Requests the operations log.
        /// </summary>
        /// <param name="count">Requested operations count.</param>
        /// <returns></returns>
        public override long RequestOperationsLog(long count)
        {
            // Asks for the latest count entries of every type. The time-range methods below send
            // the same request type with a filter instead of a count.
            var request = new com.solralio.tradeplatform.commons.protobufs.Request();
            request.request_type = com.solralio.tradeplatform.commons.protobufs.RequestResponseType.OPERATIONS_LOG;
            request.request_operations_log = new com.solralio.tradeplatform.commons.protobufs.RequestOperationsLog();
            request.request_operations_log.count = count;
            
            return SendRequest(request);
        }

        /// <summary>
        /// A time-range query limited to DEPOSIT entries. No count is set, so the range alone
        /// bounds the result.
        /// </summary>
        public override long RequestOperationsLogDeposits(DateTime from, DateTime to)
        {
            var request = new com.solralio.tradeplatform.commons.protobufs.Request();
            request.request_type = com.solralio.tradeplatform.commons.protobufs.RequestResponseType.OPERATIONS_LOG;
            request.request_operations_log = new com.solralio.tradeplatform.commons.protobufs.RequestOperationsLog();
            request.request_operations_log.start_timestamp = UnixTimeFromDateTime(from);
            request.request_operations_log.stop_timestamp = UnixTimeFromDateTime(to);
            request.request_operations_log.include_filter.Add(com.solralio.tradeplatform.commons.protobufs.AccountLogEntryInfo.AccountLogEntryType.DEPOSIT);

            return SendRequest(request);
        }

        /// <summary>
        /// The filter includes both ordinary and binary closes, so the answer may mix
        /// OperationCloseOrderInfo and OperationCloseBinaryPositionInfo entries.
        /// </summary>
        public override long RequestOperationsLogClosedTrades(DateTime from, DateTime to)
        {
            var request = new com.solralio.tradeplatform.commons.protobufs.Request();
            request.request_type = com.solralio.tradeplatform.commons.protobufs.RequestResponseType.OPERATIONS_LOG;
            request.request_operations_log = new com.solralio.tradeplatform.commons.protobufs.RequestOperationsLog();
            request.request_operations_log.start_timestamp = UnixTimeFromDateTime(from);
            request.request_operations_log.stop_timestamp = UnixTimeFromDateTime(to);
            request.request_operations_log.include_filter.Add(com.solralio.tradeplatform.commons.protobufs.AccountLogEntryInfo.AccountLogEntryType.BINARY_OPTIONS_CLOSE_ORDER);
            request.request_operations_log.include_filter.Add(com.solralio.tradeplatform.commons.protobufs.AccountLogEntryInfo.AccountLogEntryType.CLOSE_ORDER);

            return SendRequest(request);
        }
        
        /// <summary>
        /// Turns each log entry into an OperationInfo subtype chosen by operation_type. The checks
        /// are separate ifs on that one field, so at most one of them matches. An entry whose type
        /// matches none of them adds null to the array. Every entry keeps its id and a timestamp
        /// taken from Unix time.
        /// </summary>
        private void ProcessOperationsLogResponse(com.solralio.tradeplatform.commons.protobufs.Response response)
        {
            var list = new List<OperationInfo>();
            foreach (var item in response.response_operations_log.operations_log)
            {
                OperationInfo operation = null;

                // Client log entries are split by their override tag: "BO" marks a binary-option
                // entry, and any other value a generic client entry. Both keep the raw entry text.
                if (item.operation_type == com.solralio.tradeplatform.commons.protobufs.AccountLogEntryInfo.AccountLogEntryType.CLIENT_LOG_ENTRY)
                {
                    // Binary
                    if (item.client_log_entry_type_override == "BO")
                    {
                        operation = new OperationBinaryOptionInfo(item.entry_id, 
                            DateTimeFromUnixTime(item.timestamp), item.client_log_entry);
                    }
                        
                    else
                    {
                        operation = new OperationClientLogEntryInfo(item.entry_id, 
                            DateTimeFromUnixTime(item.timestamp), item.client_log_entry);
                    }
                }

                if (item.operation_type == com.solralio.tradeplatform.commons.protobufs.AccountLogEntryInfo.AccountLogEntryType.DEPOSIT)
                {
                    // A deposit can point to a position through an attached close response.
                    // Without one, or if that response has no position, the id stays 0.
                    long positionId = 0;
                    if (item.response_close_order != null && item.response_close_order.position != null)
                    {
                        positionId = item.response_close_order.position.id;
                    }
                    // The balance change uses ServerMoneyToClient, the money scaling, not the
                    // price scaling used for positions.
                    operation = new OperationDepositInfo(item.entry_id, 
                        DateTimeFromUnixTime(item.timestamp), positionId, ServerMoneyToClient(item.balance_change), item.client_log_entry);
                }

                if (item.operation_type == com.solralio.tradeplatform.commons.protobufs.AccountLogEntryInfo.AccountLogEntryType.OPEN_ORDER)
                {
                    // Mirrors ProcessOpenOrderResponse, but gives a result value instead of an
                    // error. Only POSITION_OPENED carries a position; SENT_TO_DEALER and any
                    // unlisted type stay Undefined with a null position.
                    OpenOrderResult openOrderResult = OpenOrderResult.Undefined;
                    PositionInfo posInfo = null;
                    if (item.response_open_order.type == com.solralio.tradeplatform.commons.protobufs.ResponseOpenOrder.OpenOrderResponseType.POSITION_OPENED)
                    {
                        openOrderResult = OpenOrderResult.PositionOpened;
                        posInfo = NewPositionInfo(item.response_open_order.position);
                    }
                    else
                    {
                        switch (item.response_open_order.type)
                        {
                            case com.solralio.tradeplatform.commons.protobufs.ResponseOpenOrder.OpenOrderResponseType.REJECTED:
                                openOrderResult = OpenOrderResult.Rejected;
                                break;

                            case com.solralio.tradeplatform.commons.protobufs.ResponseOpenOrder.OpenOrderResponseType.TIMEOUT:
                                openOrderResult = OpenOrderResult.Timeout;
                                break;

                            case com.solralio.tradeplatform.commons.protobufs.ResponseOpenOrder.OpenOrderResponseType.FORBIDDEN:
                                openOrderResult = OpenOrderResult.Forbidden;
                                break;

                            case com.solralio.tradeplatform.commons.protobufs.ResponseOpenOrder.OpenOrderResponseType.MARGIN_CALL:
                                openOrderResult = OpenOrderResult.MarginCall;
                                break;

                            case com.solralio.tradeplatform.commons.protobufs.ResponseOpenOrder.OpenOrderResponseType.STOP_OUT:
                                openOrderResult = OpenOrderResult.StopOut;
                                break;

                            case com.solralio.tradeplatform.commons.protobufs.ResponseOpenOrder.OpenOrderResponseType.NOT_ENOUGH_FREEMARGIN:
                                openOrderResult = OpenOrderResult.NotEnoughFreemargin;
                                break;
                        }

                    }

                    operation = new OperationOpenOrderInfo(item.entry_id,
                        DateTimeFromUnixTime(item.timestamp), openOrderResult, posInfo);
                }

                if (item.operation_type == com.solralio.tradeplatform.commons.protobufs.AccountLogEntryInfo.AccountLogEntryType.CLOSE_ORDER)
                {
                    PositionInfo posInfo = null;
                    // The position is read only if Convert knows the close result. For ERROR,
                    // SENT_TO_DEALER and any other type it stays null. The close price always
                    // comes from the close request stored in the entry.
                    CloseOrderResult closeOrderResult = Convert(item.response_close_order.type);
                    if (closeOrderResult != CloseOrderResult.Undefined)
                    {
                        posInfo = NewPositionInfo(item.response_close_order.position);
                    }

                    operation = new OperationCloseOrderInfo(item.entry_id,
                        DateTimeFromUnixTime(item.timestamp), closeOrderResult, posInfo, ProtocolLongToDecimal(item.response_close_order.close_order.price));

                }

                if (item.operation_type == com.solralio.tradeplatform.commons.protobufs.AccountLogEntryInfo.AccountLogEntryType.PENDING_ORDER)
                {
                    // Created is reported only if the entry carries the order. Otherwise the
                    // result stays Undefined and the info null.
                    PendingOrderInfo pendOrderInfo = null;
                    PendingOrderResult pendOrderResult = PendingOrderResult.Undefined;
                    if (item.pending_order != null)
                    {
                        pendOrderResult = PendingOrderResult.Created;
                        pendOrderInfo = NewPendingOrderInfo(item.pending_order);
                    }

                    operation = new OperationPendingOrderInfo(item.entry_id,
                        DateTimeFromUnixTime(item.timestamp), pendOrderResult, pendOrderInfo);
                }

                if (item.operation_type == com.solralio.tradeplatform.commons.protobufs.AccountLogEntryInfo.AccountLogEntryType.UPDATE_PENDING_ORDER)
                {
                    // Same rule as the create case, with Modified as the result when the order is
                    // present.
                    PendingOrderInfo pendOrderInfo = null;
                    PendingOrderResult pendOrderResult = PendingOrderResult.Undefined;
                    if (item.pending_order != null)
                    {
                        pendOrderResult = PendingOrderResult.Modified;
                        pendOrderInfo = NewPendingOrderInfo(item.pending_order);
                    }

                    operation = new OperationPendingOrderInfo(item.entry_id,
                        DateTimeFromUnixTime(item.timestamp), pendOrderResult, pendOrderInfo);
                }

                if (item.operation_type == com.solralio.tradeplatform.commons.protobufs.AccountLogEntryInfo.AccountLogEntryType.REMOVE_PENDING_ORDER)
                {
                    // Same rule, with Removed as the result when the entry still carries the
                    // removed order.
                    PendingOrderInfo pendOrderInfo = null;
                    PendingOrderResult pendOrderResult = PendingOrderResult.Undefined;
                    if (item.pending_order != null)
                    {
                        pendOrderResult = PendingOrderResult.Removed;
                        pendOrderInfo = NewPendingOrderInfo(item.pending_order);
                    }

                    operation = new OperationPendingOrderInfo(item.entry_id,
                        DateTimeFromUnixTime(item.timestamp), pendOrderResult, pendOrderInfo);
                }

                // Builds a close record for the closed part only, changing the parsed entry in
                // place. If the whole remaining position was closed, its profit is kept. Otherwise
                // the profit is scaled by closeVolume / (positionVolume − closeVolume). Example:
                // position volume 300, closed volume 100 and profit 50000 give 100 × 50000 / 200 =
                // 25000.
                if (item.operation_type == com.solralio.tradeplatform.commons.protobufs.AccountLogEntryInfo.AccountLogEntryType.PARTIAL_CLOSE_ORDER)
                {
                    if (item.response_close_order.position.volume == item.response_close_order.close_order.volume)
                        item.response_close_order.position.profit = (item.response_close_order.position.profit);
                    else
                        item.response_close_order.position.profit = (item.response_close_order.close_order.volume
                                                                     * item.response_close_order.position.profit
                                                                     /
                                                                     (item.response_close_order.position.volume -
                                                                      item.response_close_order.close_order.volume));
                    // Cuts the profit toward zero to a multiple of 10000. Example: 25000 becomes
                    // 20000, and -25000 becomes -20000, because the remainder keeps the sign.
                    item.response_close_order.position.profit =
                        item.response_close_order.position.profit - item.response_close_order.position.profit%10000;
                    // The position's volume is replaced with the closed volume, so the record
                    // shows only the part that was closed.
                    item.response_close_order.position.volume = item.response_close_order.close_order.volume;
                    PositionInfo posInfo = NewPositionInfo(item.response_close_order.position);
                    operation = new OperationCloseOrderInfo(item.entry_id,
                        DateTimeFromUnixTime(item.timestamp), CloseOrderResult.PartialClose, posInfo,
                        ProtocolLongToDecimal(item.response_close_order.close_order.price));
                }

                // The position is attached only if the update result is POSITION_UPDATED.
                // Otherwise the record carries a null position.
                if (item.operation_type == com.solralio.tradeplatform.commons.protobufs.AccountLogEntryInfo.AccountLogEntryType.UPDATE_ORDER)
                {
                    PositionInfo posInfo = null;
                    if (item.response_update_position_order.type == com.solralio.tradeplatform.commons.protobufs.ResponseUpdatePositionOrder.UpdatePositionOrderResponseType.POSITION_UPDATED)
                    { 
                        posInfo = NewPositionInfo(item.response_update_position_order.position);
                    }

                    operation = new OperationUpdateOrderInfo(item.entry_id,
                        DateTimeFromUnixTime(item.timestamp), posInfo);
                }

                // The binary position's clock offset is measured against the server time stored in
                // this entry, not against the current time.
                if (item.operation_type == com.solralio.tradeplatform.commons.protobufs.AccountLogEntryInfo.AccountLogEntryType.BINARY_OPTIONS_OPEN_ORDER)
                {
                    System.DateTime timeNow = DateTimeFromUnixTime(item.response_binary_options_open_position.server_local_unix_time);
                    BinaryPositionInfo posInfo = NewBinaryPositionInfo(item.response_binary_options_open_position.position, timeNow);

                    operation = new OperationOpenBinaryPositionInfo(item.entry_id, 
                        DateTimeFromUnixTime(item.timestamp), posInfo);
                }
                
                if (item.operation_type == com.solralio.tradeplatform.commons.protobufs.AccountLogEntryInfo.AccountLogEntryType.BINARY_OPTIONS_CLOSE_ORDER)
                {
                    // Closed binary entries carry no server time, so it is estimated: UTC now plus
                    // the cached server time zone in hours, or the local clock if server info was
                    // never fetched. Example: a TimeZone of 2 gives UtcNow plus 2 hours.
                    System.DateTime timeNow = (_serverInfo != null) ? System.DateTime.UtcNow.AddHours(_serverInfo.TimeZone) : System.DateTime.Now;
                    BinaryPositionInfo posInfo = NewBinaryPositionInfo(item.binary_options_closed_position, timeNow);

                    operation = new OperationCloseBinaryPositionInfo(item.entry_id,
                        DateTimeFromUnixTime(item.timestamp), posInfo);
                }

                // Added in both cases, matched or not, so the array keeps one element per log
                // entry in server order.
                list.Add(operation);
            }

            OnGotResponse(new OperationHistoryEventArgs(response.request_id, list.ToArray()));
        }

        public override long RequestChangePassword(string oldPassword, string newPassword)
        {
            // Takes the login from the connector's token, so a session opened with Connect is
            // required. With a DemoUserInfo token the cast throws; with no token, reading Login
            // throws. In both cases nothing is sent.
            var loginInfo = (LoginInfo)_serverConnector.UserToken;

            var request = new com.solralio.tradeplatform.commons.protobufs.Request();
            request.request_type = com.solralio.tradeplatform.commons.protobufs.RequestResponseType.CHANGE_PASSWORD;
            request.request_change_password = new com.solralio.tradeplatform.commons.protobufs.RequestChangePassword();
            request.request_change_password.login = loginInfo.Login;
            request.request_change_password.old_password = oldPassword;
            request.request_change_password.new_password = newPassword;
            
            return SendRequest(request);
        }

        private void ProcessChangePasswordResponse(com.solralio.tradeplatform.commons.protobufs.Response response)
        {
            // Each known result becomes either success or a specific error. LOGIN_INCORRECT and
            // ERROR both use BusyTrade with fixed texts. A result type not listed raises no event,
            // so that request id gets no answer.
            switch (response.response_change_password.response)
            {
                case com.solralio.tradeplatform.commons.protobufs.ResponseChangePassword.ResponseChangePasswordType.PASSWORD_CHANGED_OK:
                    OnGotResponse(new SuccessEventArgs(response.request_id));
                    break;
                
                case com.solralio.tradeplatform.commons.protobufs.ResponseChangePassword.ResponseChangePasswordType.OLD_PASSWORD_INCORRECT:
                    OnGotResponse(new ErrorEventArgs(response.request_id, "Current password incorrect", TradeError.WrongOldPassword));
                    break;
                
                case com.solralio.tradeplatform.commons.protobufs.ResponseChangePassword.ResponseChangePasswordType.NEW_PASSWORD_INVALID:
                    OnGotResponse(new ErrorEventArgs(response.request_id, "New password invalid", TradeError.InvalidNewPassword));
                    break;
                
                case com.solralio.tradeplatform.commons.protobufs.ResponseChangePassword.ResponseChangePasswordType.LOGIN_INCORRECT:
                    OnGotResponse(new ErrorEventArgs(response.request_id, "Account not found", TradeError.BusyTrade));
                    break;
                
                case com.solralio.tradeplatform.commons.protobufs.ResponseChangePassword.ResponseChangePasswordType.ERROR:
                    OnGotResponse(new ErrorEventArgs(response.request_id, "Change password disabled", TradeError.BusyTrade));
                    break;
            }
        }

        private void ProcessDealerProposalResponse(com.solralio.tradeplatform.commons.protobufs.Response response)
        {
            // Passes on a dealer's quote for an order that earlier came back SENT_TO_DEALER. The
            // caller answers with RequestClientDealerConfirmation, using this dealer order id.
            OnGotResponse(new DealerProposalEventArgs(response.request_id,
                response.response_dealer_proposal.dealer_order_id,
                ProtocolLongToDecimal(response.response_dealer_proposal.bid),
                ProtocolLongToDecimal(response.response_dealer_proposal.ask)));
        }

        public override long RequestClientDealerConfirmation(long dealerRequestId, bool confirm)
        {
            var request = new com.solralio.tradeplatform.commons.protobufs.Request();
            request.request_type = com.solralio.tradeplatform.commons.protobufs.RequestResponseType.CLIENT_DEALER_CONFIRMATION;
            request.request_client_dealer_confirmation = new com.solralio.tradeplatform.commons.protobufs.RequestClientDealerConfirmation();
            request.request_client_dealer_confirmation.dealer_order_id = dealerRequestId;
            // CLIENT_CONFIRM accepts the dealer's proposal and CLIENT_CANCEL declines it.
            // ProcessResponse has no case for this type, so any reply to it raises no event.
            request.request_client_dealer_confirmation.type = (confirm ? com.solralio.tradeplatform.commons.protobufs.RequestClientDealerConfirmation.RequestClientDealerConfirmationType.CLIENT_CONFIRM : com.solralio.tradeplatform.commons.protobufs.RequestClientDealerConfirmation.RequestClientDealerConfirmationType.CLIENT_CANCEL);

            return SendRequest(request);
        }

        public override long RequestBinaryInstrumentsInfo()
        {
            // Takes no parameters. It asks for the binary-option settings of every instrument.
            var request = new com.solralio.tradeplatform.commons.protobufs.Request();
            request.request_type = com.solralio.tradeplatform.commons.protobufs.RequestResponseType.BINARY_OPTIONS_INSTRUMENT_INFO;
            return SendRequest(request);
        }

        /// <summary>
        /// Binary volume limits go through ServerMoneyToClient, unlike the lot limits of ordinary
        /// instruments, which use ProtocolLongToDecimal. The allowed operations become TradeCommand
        /// values, one per enabled kind.
        /// </summary>
        private void ProcessBinaryInstrumentInfoResponse(com.solralio.tradeplatform.commons.protobufs.Response response)
        {

            var list = new List<BinaryInstrumentInfo>();
            
            for (int i = 0; i < response.response_binary_options_instrument_info.instrument_infos.Count; i++)
            {
                var allowedOperations = new List<TradeCommand>();
                // Each enabled extended operation is mapped without the "up" flag, so unknown
                // kinds appear as None commands.
                foreach (var operation in response.response_binary_options_instrument_info.instrument_infos[i].enabled_extended_operations)
                {
                    allowedOperations.Add(GetBinaryPositionCommand(operation));
                }

                var instrInfo = new BinaryInstrumentInfo(response.response_binary_options_instrument_info.instrument_infos[i].symbol,
                    response.response_binary_options_instrument_info.instrument_infos[i].precision,
                    ServerMoneyToClient(response.response_binary_options_instrument_info.instrument_infos[i].min_volume),
                    ServerMoneyToClient(response.response_binary_options_instrument_info.instrument_infos[i].max_volume),
                    ServerMoneyToClient(response.response_binary_options_instrument_info.instrument_infos[i].step_volume),
                    allowedOperations.ToArray(),
                    response.response_binary_options_instrument_info.instrument_infos[i].pending_orders_enabled,
                    response.response_binary_options_instrument_info.instrument_infos[i].limit_stop_level);
                
                list.Add(instrInfo);
            }
            OnGotResponse(new BinaryInstrumentInfoEventArgs(response.request_id, list.ToArray()));
        }

        public override long RequestBinaryExpirationsInfo(string symbol)
        {
            // The symbol alone picks which expirations are listed.
            var request = new com.solralio.tradeplatform.commons.protobufs.Request();
            request.request_type = com.solralio.tradeplatform.commons.protobufs.RequestResponseType.BINARY_OPTIONS_EXPIRATION_INFO;
            request.request_binary_options_expiration_info = new com.solralio.tradeplatform.commons.protobufs.RequestBinaryOptionsExpirationInfo();
            request.request_binary_options_expiration_info.symbol = symbol;
            return SendRequest(request);
        }

        /// <summary>
        /// Payout terms per expiration for one symbol. Profit part, loss percent and payout limits
        /// use ProtocolLongToDecimal; the period and the range values are passed on unchanged.
        /// </summary>
        private void ProcessBinaryExpirationInfoResponse(com.solralio.tradeplatform.commons.protobufs.Response response)
        {
            var list = new List<BinaryExpirationInfo>();

            for (int i = 0; i < response.response_binary_options_expiration_info.expiration_infos.Count; i++)
            {
                var expInfo = new BinaryExpirationInfo(response.response_binary_options_expiration_info.expiration_infos[i].period_seconds,
                    ProtocolLongToDecimal(response.response_binary_options_expiration_info.expiration_infos[i].profit_part),
                    ProtocolLongToDecimal(response.response_binary_options_expiration_info.expiration_infos[i].loss_percent),
                    response.response_binary_options_expiration_info.expiration_infos[i].range_expiration,
                    response.response_binary_options_expiration_info.expiration_infos[i].range_offset,
                    response.response_binary_options_expiration_info.expiration_infos[i].range_min,
                    response.response_binary_options_expiration_info.expiration_infos[i].range_max,
                    ProtocolLongToDecimal(response.response_binary_options_expiration_info.expiration_infos[i].payout_range_min),
                    ProtocolLongToDecimal(response.response_binary_options_expiration_info.expiration_infos[i].payout_range_max));

                list.Add(expInfo);
            }
            OnGotResponse(new BinaryExpirationInfoEventArgs(response.request_id, list.ToArray()));
        }

        public override long RequestBinaryPositionsInfo()
        {
            // Takes no parameters. The answer also carries the server's current time, which is
            // used for every position in the batch.
            var request = new com.solralio.tradeplatform.commons.protobufs.Request();
            request.request_type = com.solralio.tradeplatform.commons.protobufs.RequestResponseType.BINARY_OPTIONS_POSITION_INFO;
            return SendRequest(request);
        }

        /// <summary>
        /// One server timestamp for the whole batch gives every position the same offset between
        /// the server and local clocks.
        /// </summary>
        private void ProcessBinaryPositionInfoResponse(com.solralio.tradeplatform.commons.protobufs.Response response)
        {
            var list = new List<BinaryPositionInfo>();

            var timeNow = DateTimeFromUnixTime(response.response_binary_options_positions_info.server_local_unix_time);

            for (int i = 0; i < response.response_binary_options_positions_info.positions.Count; i++)
            {
                BinaryPositionInfo posInfo = NewBinaryPositionInfo(response.response_binary_options_positions_info.positions[i], timeNow);

                list.Add(posInfo);
            }

            OnGotResponse(new BinaryPositionInfoEventArgs(response.request_id, list.ToArray()));
        }

        public override long RequestBinaryOpenPosition(TradeCommand command, string symbol, decimal volume, long seconds, decimal priceMin, decimal priceMax)
        {
            var request = new com.solralio.tradeplatform.commons.protobufs.Request();
            request.request_type = com.solralio.tradeplatform.commons.protobufs.RequestResponseType.BINARY_OPTIONS_OPEN_ORDER;
            request.request_binary_options_open_position = new com.solralio.tradeplatform.commons.protobufs.RequestBinaryOptionsOpenPosition();
            
            // The command chooses the binary kind; a command that is not a binary kind goes out as
            // BO_KIND_UNKNOWN.
            request.request_binary_options_open_position.extended_bo_kind = GetBinaryPositionKind(command);
            request.request_binary_options_open_position.symbol = symbol;
            // Volume is a money amount and uses ClientMoneyToServer, while the range bounds are
            // prices and use DecimalToProtocolLong.
            request.request_binary_options_open_position.volume = ClientMoneyToServer(volume);
            request.request_binary_options_open_position.seconds = seconds;
            request.request_binary_options_open_position.range_price_min = DecimalToProtocolLong(priceMin);
            request.request_binary_options_open_position.range_price_max = DecimalToProtocolLong(priceMax);
            
            return SendRequest(request);
        }

        private void ProcessBinaryOpenPositionResponse(com.solralio.tradeplatform.commons.protobufs.Response response)
        {
            // On success the position is built against the server time sent with this response.
            // Other results map to Rejected, Timeout or Forbidden, or to a generic error.
            if (response.response_binary_options_open_position.type == com.solralio.tradeplatform.commons.protobufs.ResponseBinaryOptionsOpenPosition.BinaryOptionsOpenOrderResponseType.POSITION_OPENED)
            {
                System.DateTime timeNow = DateTimeFromUnixTime(response.response_binary_options_open_position.server_local_unix_time);
                BinaryPositionInfo posInfo = NewBinaryPositionInfo(response.response_binary_options_open_position.position, timeNow);
                OnGotResponse(new BinaryOpenPositionEventArgs(response.request_id, posInfo));
                return;
            }

            var error = "Error";
            var errorCode = TradeError.Unknown;

            switch (response.response_binary_options_open_position.type)
            {
                case com.solralio.tradeplatform.commons.protobufs.ResponseBinaryOptionsOpenPosition.BinaryOptionsOpenOrderResponseType.REJECTED:
                    error = "Rejected";
                    errorCode = TradeError.InvalidTrade;
                    break;
                case com.solralio.tradeplatform.commons.protobufs.ResponseBinaryOptionsOpenPosition.BinaryOptionsOpenOrderResponseType.TIMEOUT:
                    error = "Timeout";
                    errorCode = TradeError.TimeOut;
                    break;
                case com.solralio.tradeplatform.commons.protobufs.ResponseBinaryOptionsOpenPosition.BinaryOptionsOpenOrderResponseType.FORBIDDEN:
                    error = "Forbidden";
                    errorCode = TradeError.Forbidden;
                    break;
            }
            OnGotResponse(new ErrorEventArgs(response.request_id, error, errorCode));
        }

        public override long RequestBinaryClosePosition(long positionId)
        {
            var request = new com.solralio.tradeplatform.commons.protobufs.Request();
            request.request_type = com.solralio.tradeplatform.commons.protobufs.RequestResponseType.BINARY_OPTIONS_MANUAL_CLOSE;
            request.request_binary_options_manual_close = new com.solralio.tradeplatform.commons.protobufs.RequestBinaryOptionsManualClose();
            // Only the position id is sent. Whether manual close is allowed and what it costs come
            // from the position's own manual-close settings.
            request.request_binary_options_manual_close.position_id = positionId;

            return SendRequest(request);
        }

        private void ProcessBinaryClosePositionResponse(com.solralio.tradeplatform.commons.protobufs.Response response)
        {
            // POSITION_CLOSED gives a plain success without position data.
            // POSITION_ALREADY_EXPIRED gets its own error code, and everything else a generic
            // error.
            if (response.response_binary_options_manual_close.type == 
                com.solralio.tradeplatform.commons.protobufs.ResponseBinaryOptionsManualClose.BinaryOptionsManualCloseType.POSITION_CLOSED)
            {
                OnGotResponse(new SuccessEventArgs(response.request_id));
                return;
            }

            var error = "Error";
            var errorCode = TradeError.Unknown;

            if (response.response_binary_options_manual_close.type == 
                com.solralio.tradeplatform.commons.protobufs.ResponseBinaryOptionsManualClose.BinaryOptionsManualCloseType.POSITION_ALREADY_EXPIRED)
            {
                error = "Position already expired";
                errorCode = TradeError.AlreadyExpired;
            }

            OnGotResponse(new ErrorEventArgs(response.request_id, error, errorCode));
        }

        public override long RequestBinaryClosedPosition(DateTime from, DateTime to)
        {
            // The same OPERATIONS_LOG request as RequestOperationsLogClosedTrades, with only the
            // binary close filter, so the answer arrives as OperationHistoryEventArgs and not as
            // binary position info.
            var request = new com.solralio.tradeplatform.commons.protobufs.Request();
            request.request_type = com.solralio.tradeplatform.commons.protobufs.RequestResponseType.OPERATIONS_LOG;
            request.request_operations_log = new com.solralio.tradeplatform.commons.protobufs.RequestOperationsLog();
            request.request_operations_log.start_timestamp = UnixTimeFromDateTime(from);
            request.request_operations_log.stop_timestamp = UnixTimeFromDateTime(to);
            request.request_operations_log.include_filter.Add(com.solralio.tradeplatform.commons.protobufs.AccountLogEntryInfo.AccountLogEntryType.BINARY_OPTIONS_CLOSE_ORDER);

            return SendRequest(request);
        }

        public override long RequestBinaryPendingOrders()
        {
            // Takes no parameters. The answer carries every binary pending order plus the server's
            // current time.
            var request = new com.solralio.tradeplatform.commons.protobufs.Request();
            request.request_type = com.solralio.tradeplatform.commons.protobufs.RequestResponseType.BINARY_OPTIONS_PENDING_ORDERS;
            return SendRequest(request);
        }

        private void ProcessBinaryPendingOrdersResponse(com.solralio.tradeplatform.commons.protobufs.Response response)
        {
            var list = new List<BinaryPendingOrderInfo>();

            // The server time is read here and passed to NewBinaryPendingOrderInfo for each order.
            var timeNow = DateTimeFromUnixTime(response.response_binary_options_list_pending_orders.server_local_unix_time);

            for (int i = 0; i < response.response_binary_options_list_pending_orders.pending_orders.Count; i++)
            {
                BinaryPendingOrderInfo posInfo = NewBinaryPendingOrderInfo(response.response_binary_options_list_pending_orders.pending_orders[i], timeNow);

                list.Add(posInfo);
            }

            OnGotResponse(new BinaryPendingOrdersEventArgs(response.request_id, list.ToArray()));
        }

        public override long RequestBinaryOpenPendingOrder(TradeCommand command, string symbol, decimal volume, long seconds, decimal openPrice)
        {
            var request = new com.solralio.tradeplatform.commons.protobufs.Request();
            request.request_type = com.solralio.tradeplatform.commons.protobufs.RequestResponseType.BINARY_OPTIONS_OPEN_PENDING_ORDER;
            request.request_binary_options_open_pending_order = new com.solralio.tradeplatform.commons.protobufs.RequestBinaryOptionsOpenPendingOrder();

            // The kind rule matches RequestBinaryOpenPosition: a command that is not a binary kind
            // goes out as BO_KIND_UNKNOWN.
            request.request_binary_options_open_pending_order.extended_bo_kind = GetBinaryPositionKind(command);
            request.request_binary_options_open_pending_order.symbol = symbol;
            // Volume uses money scaling and openPrice uses price scaling, the same split as in
            // RequestBinaryOpenPosition.
            request.request_binary_options_open_pending_order.volume = ClientMoneyToServer(volume);
            request.request_binary_options_open_pending_order.period_seconds = seconds;
            request.request_binary_options_open_pending_order.open_price = DecimalToProtocolLong(openPrice);

            return SendRequest(request);
        }

        private void ProcessBinaryOpenPendingOrderResponse(com.solralio.tradeplatform.commons.protobufs.Response response)
        {
            // A created binary pending order comes back with the POSITION_OPENED type and carries
            // the new order, not a position.
            if (response.response_binary_open_pending_order.type == com.solralio.tradeplatform.commons.protobufs.ResponseBinaryOptionsOpenPendingOrder.ResponseOpenPendingOrderType.POSITION_OPENED)
            {
                System.DateTime timeNow = DateTimeFromUnixTime(response.response_binary_open_pending_order.server_local_unix_time);
                BinaryPendingOrderInfo posInfo = NewBinaryPendingOrderInfo(response.response_binary_open_pending_order.order, timeNow);
                OnGotResponse(new BinaryOpenPendingOrderEventArgs(response.request_id, posInfo));
                return;
            }

            var error = "Error";
            var errorCode = TradeError.Unknown;

            switch (response.response_binary_open_pending_order.type)
            {
                case com.solralio.tradeplatform.commons.protobufs.ResponseBinaryOptionsOpenPendingOrder.ResponseOpenPendingOrderType.REJECTED:
                    error = "Rejected";
                    errorCode = TradeError.InvalidTrade;
                    break;
                case com.solralio.tradeplatform.commons.protobufs.ResponseBinaryOptionsOpenPendingOrder.ResponseOpenPendingOrderType.TIMEOUT:
                    error = "Timeout";
                    errorCode = TradeError.TimeOut;
                    break;
                case com.solralio.tradeplatform.commons.protobufs.ResponseBinaryOptionsOpenPendingOrder.ResponseOpenPendingOrderType.FORBIDDEN:
                    error = "Forbidden";
                    errorCode = TradeError.Forbidden;
                    break;
            }
            OnGotResponse(new ErrorEventArgs(response.request_id, error, errorCode));
        }

        public override long RequestBinaryRemovePendingOrder(long orderId)
        {
            var request = new com.solralio.tradeplatform.commons.protobufs.Request();
            request.request_type = com.solralio.tradeplatform.commons.protobufs.RequestResponseType.BINARY_OPTIONS_REMOVE_PENDING_ORDER;
            request.request_binary_options_remove_pending_order = new com.solralio.tradeplatform.commons.protobufs.RequestBinaryOptionsRemovePendingOrder();
            // Only the order id is sent.
            request.request_binary_options_remove_pending_order.order_id = orderId;

            return SendRequest(request);
        }

        private void ProcessBinaryRemovePendingOrderResponse(com.solralio.tradeplatform.commons.protobufs.Response response)
        {
            // Every result other than ORDER_REMOVED becomes the same generic error with
            // TradeError.Unknown.
            if (response.response_binary_options_remove_pending_order.type == 
                com.solralio.tradeplatform.commons.protobufs.ResponseBinaryOptionsRemovePendingOrder.ResponseRemovePendingOrderType.ORDER_REMOVED)
            {
                OnGotResponse(new SuccessEventArgs(response.request_id));
                return;
            }

            var error = "Error";
            var errorCode = TradeError.Unknown;
            
            OnGotResponse(new ErrorEventArgs(response.request_id, error, errorCode));
        }

        public override long RequestMatSubAccounts()
        {
            // Takes no parameters. On success the answer comes as AccountInfoEventArgs, the same
            // shape as RequestAccountInfo.
            var request = new com.solralio.tradeplatform.commons.protobufs.Request();
            request.request_type = com.solralio.tradeplatform.commons.protobufs.RequestResponseType.LIST_SUB_ACCOUNTS;
            return SendRequest(request);
        }

        private void ProcessMatSubAccountsResponse(com.solralio.tradeplatform.commons.protobufs.Response response)
        {
            // Only SUCCESS gives a list. Each sub-account goes through NewAccountInfo, so one that
            // lists allocation types would come back as a master account.
            if (response.response_list_sub_accounts.response ==
                com.solralio.tradeplatform.commons.protobufs.ResponseListSubAccounts.ResponseListSubAccountsType.SUCCESS)
            {
                var list = new List<AccountInfo>();

                for (int i = 0; i < response.response_list_sub_accounts.sub_accounts.Count; i++)
                {
                    var accountInfo = NewAccountInfo(response.response_list_sub_accounts.sub_accounts[i]);
                    list.Add(accountInfo);
                }

                OnGotResponse(new AccountInfoEventArgs(response.request_id, list.ToArray()));
                return;
            }

            OnGotResponse(new ErrorEventArgs(response.request_id, "Error", TradeError.Unknown));
        }

        public override long RequestUpdateMatSubAccounts(MatSubAccountUpdateInfo[] subAccountsUpdates, MatAllocationType allocationType,
            bool preciseMode, bool enforceFullAllocation, bool prohibitSubAccountClosePositions)
        {
            var request = new com.solralio.tradeplatform.commons.protobufs.Request();
            request.request_type = com.solralio.tradeplatform.commons.protobufs.RequestResponseType.UPDATE_ALLOCATION_AND_SUBACCOUNTS;
            // The allocation settings and every per-sub-account change go in one request.
            request.request_update_allocation_and_subaccounts = new com.solralio.tradeplatform.commons.protobufs.RequestUpdateAllocationAndSubAccounts();
            // An unmapped allocation type is sent as UNKNOWN.
            request.request_update_allocation_and_subaccounts.allocation_type = Convert(allocationType);
            request.request_update_allocation_and_subaccounts.precise_mode = preciseMode;
            request.request_update_allocation_and_subaccounts.enforce_full_allocation = enforceFullAllocation;
            request.request_update_allocation_and_subaccounts.prohibit_sub_account_close_positions = prohibitSubAccountClosePositions;
            // subAccountsUpdates must not be null, because the loop enumerates it. An empty array
            // sends only the settings.
            foreach (var update in subAccountsUpdates)
            {
                var subAccountInfo = new com.solralio.tradeplatform.commons.protobufs.SubAccountUpdateInfo();
                subAccountInfo.sub_account_id = update.AccountId;
                subAccountInfo.enabled = update.Enabled;
                // percent_or_lot uses price scaling, the same scaling NewAccountInfo applies to
                // subaccount_percent_or_lot when accounts are read back.
                subAccountInfo.percent_or_lot = DecimalToProtocolLong(update.PercentOrLots);
                request.request_update_allocation_and_subaccounts.subaccounts_to_update.Add(subAccountInfo);
            }

            return SendRequest(request);
        }

        private void ProcessUpdateMatSubAccountsResponse(com.solralio.tradeplatform.commons.protobufs.Response response)
        {
            // On success the server's refreshed sub-account list is returned in the same shape as
            // RequestMatSubAccounts. Any other result is a generic error.
            if (response.response_update_allocation_and_subaccounts.response ==
                com.solralio.tradeplatform.commons.protobufs.ResponseUpdateAllocationAndSubAccounts.ResponseUpdateAllocationAndSubAccountsType.SUCCESS)
            {
                var list = new List<AccountInfo>();

                for (int i = 0; i < response.response_update_allocation_and_subaccounts.sub_accounts.Count; i++)
                {
                    var accountInfo = NewAccountInfo(response.response_update_allocation_and_subaccounts.sub_accounts[i]);
                    list.Add(accountInfo);
                }

                OnGotResponse(new AccountInfoEventArgs(response.request_id, list.ToArray()));
                return;
            }

            OnGotResponse(new ErrorEventArgs(response.request_id, "Error", TradeError.Unknown));
        }

        public override long RequestMatSubPositions(long masterPositionId)
        {
            var request = new com.solralio.tradeplatform.commons.protobufs.Request();
            request.request_type = com.solralio.tradeplatform.commons.protobufs.RequestResponseType.LIST_SUB_POSITIONS;
            request.request_list_sub_positions = new com.solralio.tradeplatform.commons.protobufs.RequestListSubPositions();
            // The master position id selects whose sub-positions are listed.
            request.request_list_sub_positions.master_position_id = masterPositionId;

            return SendRequest(request);
        }

        private void ProcessMatSubPositionsResponse(com.solralio.tradeplatform.commons.protobufs.Response response)
        {
            // SUCCESS gives an array of positions built by NewPositionInfo. Any other result is a
            // generic error.
            if (response.response_list_sub_positions.type ==
                com.solralio.tradeplatform.commons.protobufs.ResponseListSubPositions.ResponseListSubPositionsType.SUCCESS)
            {
                var list = new List<PositionInfo>();

                for (int i = 0; i < response.response_list_sub_positions.sub_positions.Count; i++)
                {
                    var positInfo = NewPositionInfo(response.response_list_sub_positions.sub_positions[i]);
                    list.Add(positInfo);
                }

                OnGotResponse(new PositionInfoEventArgs(response.request_id, list.ToArray()));
                return;
            }

            OnGotResponse(new ErrorEventArgs(response.request_id, "Error", TradeError.Unknown));
        }
        
        public override long RequestMatActivityLog(DateTime from, DateTime to, long count)
        {
            var request = new com.solralio.tradeplatform.commons.protobufs.Request();
            request.request_type = com.solralio.tradeplatform.commons.protobufs.RequestResponseType.LIST_MAT_LOG;
            request.request_list_mat_log = new com.solralio.tradeplatform.commons.protobufs.RequestListMatLog();
            // count limits the number of entries inside the from–to range. Both bounds are sent as
            // Unix time.
            request.request_list_mat_log.max_count = count;
            request.request_list_mat_log.from_timestamp = UnixTimeFromDateTime(from);
            request.request_list_mat_log.to_timestamp = UnixTimeFromDateTime(to);

            return SendRequest(request);
        }

        /// <summary>
        /// Every log entry becomes a MatLogItem with its id, timestamp and message. An empty log
        /// gives an empty array.
        /// </summary>
        private void ProcessMatActivityLogResponse(com.solralio.tradeplatform.commons.protobufs.Response response)
        {
            var list = new List<MatLogItem>();

            foreach (var item in response.response_list_mat_log.mat_log_entries)
            {
                var logItem = new MatLogItem(item.log_id, DateTimeFromUnixTime(item.timestamp), item.message);
                list.Add(logItem);
            }

            OnGotResponse(new MatLogEventArgs(response.request_id, list.ToArray()));
        }

        public override long RequestBalanceOperation(decimal amount, string addressTo)
        {
            var request = new com.solralio.tradeplatform.commons.protobufs.Request();
            request.request_type = com.solralio.tradeplatform.commons.protobufs.RequestResponseType.BALANCE_OPERATION;
            request.request_balance_operation = new com.solralio.tradeplatform.commons.protobufs.RequestBalanceOperation();
            // The amount uses money scaling. addressTo is sent unchanged as the payment address
            // string.
            request.request_balance_operation.amount = ClientMoneyToServer(amount);
            request.request_balance_operation.payment_address = addressTo;

            return SendRequest(request);
            
        }

        private void ProcessBalanceOperationResponse(com.solralio.tradeplatform.commons.protobufs.Response response)
        {
            // Failures carry the server's own info text with the BusyTrade code. Success carries
            // only the request id.
            if (response.response_balance_operation.type == 
                com.solralio.tradeplatform.commons.protobufs.ResponseBalanceOperation.ResponseBalanceOperationType.SUCCESS)
            {
                OnGotResponse(new SuccessEventArgs(response.request_id));
            }
            else
            {
                OnGotResponse(new ErrorEventArgs(response.request_id,  response.response_balance_operation.info_string, TradeError.BusyTrade));
            }
        }
        /// <summary>
        /// An account that lists any available allocation types is treated as a master account and
        /// gains allocation settings. Otherwise a plain AccountInfo carries the sub-account
        /// percent-or-lot. In both cases a money precision of 0 or less falls back to 2.
        /// </summary>
        private AccountInfo NewAccountInfo(com.solralio.tradeplatform.commons.protobufs.AccountInfo account)
        {
            if (account.available_sub_account_allocation_types.Count > 0)
            {
                var availAllocTypes = new MatAllocationType[account.available_sub_account_allocation_types.Count];

                for (int i = 0; i < account.available_sub_account_allocation_types.Count; i++)
                {
                    availAllocTypes[i] = Convert(account.available_sub_account_allocation_types[i]);
                }

                // Balance, credit, equity, margin and free margin use ServerMoneyToClient.
                // Leverage and margin level use ProtocolLongToDecimal.
                return new MatMasterAccountInfo(account.id, account.demo, account.enabled, account.account_readonly,
                    account.enable_trailing_stops, account.enable_expiration_pending_orders,
                    account.moneyPrecision > 0 ? account.moneyPrecision : 2,
                    account.currency, account.description, account.payment_address,
                    ProtocolLongToDecimal(account.leverage), ServerMoneyToClient(account.balance),
                    ServerMoneyToClient(account.credit), 
                    ServerMoneyToClient(account.equity),
                    ServerMoneyToClient(account.margin),
                    ServerMoneyToClient(account.free_margin),
                    ProtocolLongToDecimal(account.margin_level),
                    availAllocTypes, Convert(account.sub_account_allocation_type), account.precise_mode, account.enforce_full_allocation, account.prohibit_sub_account_close_positions);
            }

            return new AccountInfo(account.id, account.demo, account.enabled, account.account_readonly,
                account.enable_trailing_stops, account.enable_expiration_pending_orders,
                account.moneyPrecision > 0 ? account.moneyPrecision : 2, account.currency, account.description,
                account.payment_address,
                ProtocolLongToDecimal(account.leverage), ServerMoneyToClient(account.balance),
                ServerMoneyToClient(account.credit), 
                ServerMoneyToClient(account.equity),
                ServerMoneyToClient(account.margin),
                ServerMoneyToClient(account.free_margin),
                ProtocolLongToDecimal(account.margin_level),
                ProtocolLongToDecimal(account.subaccount_percent_or_lot));
        }

        private PositionInfo NewPositionInfo(com.solralio.tradeplatform.commons.protobufs.PositionInfo position)
        {
            // The side is only Buy or Sell, taken from the sell flag. Prices, stops and volume use
            // price scaling; profit, swap and commission use money scaling.
            return new PositionInfo(position.id, position.account_id, position.sell ? TradeCommand.Sell : TradeCommand.Buy,
                position.symbol,
                DateTimeFromUnixTime(position.open_time), ProtocolLongToDecimal(position.open_price),
                ProtocolLongToDecimal(position.stop_loss), ProtocolLongToDecimal(position.take_profit),
                ProtocolLongToDecimal(position.trailing_stop),
                ProtocolLongToDecimal(position.volume), ServerMoneyToClient(position.profit), ServerMoneyToClient(position.swap), ServerMoneyToClient(position.commission), position.comment);
        }

        private PendingOrderInfo NewPendingOrderInfo(com.solralio.tradeplatform.commons.protobufs.PendingOrder order)
        {
            var pendingOrderId = order.pending_order_id;
            var command = Convert(order.type);
            var symbol = order.pending_open_order.symbol;
            var volume = ProtocolLongToDecimal(order.pending_open_order.volume);
            var openPrice = ProtocolLongToDecimal(order.pending_open_order.price);
            var stopLoss = ProtocolLongToDecimal(order.pending_open_order.stop_loss);
            var takeProfit = ProtocolLongToDecimal(order.pending_open_order.take_profit);
            var trailingStop = ProtocolLongToDecimal(order.pending_open_order.trailing_stop);

            DateTime? expiration = null;
            // An expiration of 0 means there is none and becomes null rather than the Unix epoch.
            if (order.expiration_time != 0)
            {
                expiration = DateTimeFromUnixTime(order.expiration_time);
            }
            return new PendingOrderInfo(pendingOrderId, command, symbol, volume, openPrice,
                                        stopLoss, takeProfit, trailingStop, expiration);
        }

        private BinaryPositionInfo NewBinaryPositionInfo(com.solralio.tradeplatform.commons.protobufs.BinaryOptionsPositionInfo position, System.DateTime nowServerTime)
        {
            // The up flag is passed so that BO_KIND_UNKNOWN resolves to UP or DOWN. The last
            // argument is the server clock minus the local clock at conversion time. Example:
            // server time 12:00:05 against local 12:00:00 gives +5 seconds.
            return new BinaryPositionInfo(position.position_id, 
                GetBinaryPositionCommand(position.extended_bo_kind, position.up),
                position.symbol,
                DateTimeFromUnixTime(position.open_time), ProtocolLongToDecimal(position.open_price),
                DateTimeFromUnixTime(position.close_time), ProtocolLongToDecimal(position.close_price),
                ServerMoneyToClient(position.volume), ServerMoneyToClient(position.profit),
                DateTimeFromUnixTime(position.expire_time), ProtocolLongToDecimal(position.profit_part), ProtocolLongToDecimal(position.loss_percent),
                Convert(position.type), Convert(position.manualCloseMode), ProtocolLongToDecimal(position.manual_close_commission_percent),
                position.freezeTimeInSeconds, ProtocolLongToDecimal(position.range_price_min), ProtocolLongToDecimal(position.range_price_max),
                nowServerTime - System.DateTime.Now);
        }

        private BinaryPendingOrderInfo NewBinaryPendingOrderInfo(com.solralio.tradeplatform.commons.protobufs.BinaryOptionsPendingOrderInfo pendingOrder, System.DateTime nowServerTime)
        {
            // The pending-order kind is read without the "up" flag, so BO_KIND_UNKNOWN maps to
            // None here.
            return new BinaryPendingOrderInfo(pendingOrder.pending_order_id, 
                GetBinaryPositionCommand(pendingOrder.extended_bo_kind),
                pendingOrder.symbol,
                DateTimeFromUnixTime(pendingOrder.open_time), ProtocolLongToDecimal(pendingOrder.open_price),
                ProtocolLongToDecimal(pendingOrder.volume), pendingOrder.period_seconds);
        }

        /// <summary>
        /// Maps the server pending-order type to a client command. Unknown types become None.
        /// </summary>
        private TradeCommand Convert(com.solralio.tradeplatform.commons.protobufs.PendingOrder.PendingOrderType pendingOrderType)
        {
            switch (pendingOrderType)
            {
                case com.solralio.tradeplatform.commons.protobufs.PendingOrder.PendingOrderType.BUY_LIMIT:
                    return TradeCommand.BuyLimit;
                    
                    case com.solralio.tradeplatform.commons.protobufs.PendingOrder.PendingOrderType.BUY_STOP:
                    return TradeCommand.BuyStop;
                    
                    case com.solralio.tradeplatform.commons.protobufs.PendingOrder.PendingOrderType.BUY_STOP_LIMIT:
                    return TradeCommand.BuyStopLimit;
                    
                    case com.solralio.tradeplatform.commons.protobufs.PendingOrder.PendingOrderType.SELL_LIMIT:
                    return TradeCommand.SellLimit;
                    
                    case com.solralio.tradeplatform.commons.protobufs.PendingOrder.PendingOrderType.SELL_STOP:
                    return TradeCommand.SellStop;
                    
                    case com.solralio.tradeplatform.commons.protobufs.PendingOrder.PendingOrderType.SELL_STOP_LIMIT:
                    return TradeCommand.SellStopLimit;
                    
                    default:
                    return TradeCommand.None;
            }
        }

        private com.solralio.tradeplatform.commons.protobufs.RequestUpdatePendingOrder.PendingOrderType Convert(TradeCommand command)
        {
            // Used by both pending-order requests. RequestPendingOrder casts the result to its own
            // enum by number, so the two enums must keep the same numbering.
            switch (command)
            {
                case TradeCommand.BuyLimit:
                    return com.solralio.tradeplatform.commons.protobufs.RequestUpdatePendingOrder.PendingOrderType.BUY_LIMIT;

                case TradeCommand.BuyStop:
                    return com.solralio.tradeplatform.commons.protobufs.RequestUpdatePendingOrder.PendingOrderType.BUY_STOP;

                case TradeCommand.BuyStopLimit:
                    return com.solralio.tradeplatform.commons.protobufs.RequestUpdatePendingOrder.PendingOrderType.BUY_STOP_LIMIT;

                case TradeCommand.SellLimit:
                    return com.solralio.tradeplatform.commons.protobufs.RequestUpdatePendingOrder.PendingOrderType.SELL_LIMIT;

                case TradeCommand.SellStop:
                    return com.solralio.tradeplatform.commons.protobufs.RequestUpdatePendingOrder.PendingOrderType.SELL_STOP;

                case TradeCommand.SellStopLimit:
                    return com.solralio.tradeplatform.commons.protobufs.RequestUpdatePendingOrder.PendingOrderType.SELL_STOP_LIMIT;
            }

            // Commands that are not pending-order types fall back to BUY_LIMIT instead of
            // signalling an error.
            return com.solralio.tradeplatform.commons.protobufs.RequestUpdatePendingOrder.PendingOrderType.BUY_LIMIT;
        }

        /// <summary>
        /// Close results not listed here, including SENT_TO_DEALER and ERROR, map to Undefined.
        /// </summary>
        private CloseOrderResult Convert(com.solralio.tradeplatform.commons.protobufs.ResponseCloseOrder.CloseOrderResponseType closeOrderResponseType)
        {
            switch (closeOrderResponseType)
            {
                case com.solralio.tradeplatform.commons.protobufs.ResponseCloseOrder.CloseOrderResponseType.POSITION_CLOSED:
                    return CloseOrderResult.PositionClosed;

                case com.solralio.tradeplatform.commons.protobufs.ResponseCloseOrder.CloseOrderResponseType.PARTIAL_CLOSE:
                    return CloseOrderResult.PartialClose;

                case com.solralio.tradeplatform.commons.protobufs.ResponseCloseOrder.CloseOrderResponseType.STOP_LOSS:
                    return CloseOrderResult.StopLoss;

                case com.solralio.tradeplatform.commons.protobufs.ResponseCloseOrder.CloseOrderResponseType.TAKE_PROFIT:
                    return CloseOrderResult.TakeProfit;

                case com.solralio.tradeplatform.commons.protobufs.ResponseCloseOrder.CloseOrderResponseType.STOP_OUT:
                    return CloseOrderResult.StopOut;

            }

            return CloseOrderResult.Undefined;
        }

        private ExecutionType Convert(com.solralio.tradeplatform.commons.protobufs.InstrumentExecution instrumentExecution)
        {
            // Anything other than MARKET or INSTANT maps to Request execution.
            switch (instrumentExecution)
            {
                case com.solralio.tradeplatform.commons.protobufs.InstrumentExecution.MARKET:
                    return ExecutionType.Market;
                case com.solralio.tradeplatform.commons.protobufs.InstrumentExecution.INSTANT:
                    return ExecutionType.Instant;
                default:
                    return ExecutionType.Request;
            }
        }

        /// <summary>
        /// Any trade mode other than read-only or close-only is treated as fully enabled.
        /// </summary>
        private InstrumentTradeMode Convert(com.solralio.tradeplatform.commons.protobufs.InstrumentTradeMode tradeMode)
        {
            switch (tradeMode)
            {
                case com.solralio.tradeplatform.commons.protobufs.InstrumentTradeMode.READ_ONLY:
                    return InstrumentTradeMode.No;
                case com.solralio.tradeplatform.commons.protobufs.InstrumentTradeMode.CLOSE_ONLY:
                    return InstrumentTradeMode.CloseOnly;
                default:
                    return InstrumentTradeMode.FullAccess;
            }
        }

        private BinaryPositionStatus Convert(com.solralio.tradeplatform.commons.protobufs.BinaryOptionsPositionInfo.BinaryOptionsPositionType positionType)
        {
            // An unknown status is reported as LIVE, so the position looks open to the caller.
            switch (positionType)
            {
                case com.solralio.tradeplatform.commons.protobufs.BinaryOptionsPositionInfo.BinaryOptionsPositionType.LIVE:
                    return BinaryPositionStatus.LIVE;
                case com.solralio.tradeplatform.commons.protobufs.BinaryOptionsPositionInfo.BinaryOptionsPositionType.WIN:
                    return BinaryPositionStatus.WIN;
                case com.solralio.tradeplatform.commons.protobufs.BinaryOptionsPositionInfo.BinaryOptionsPositionType.LOSS:
                    return BinaryPositionStatus.LOSS;
                case com.solralio.tradeplatform.commons.protobufs.BinaryOptionsPositionInfo.BinaryOptionsPositionType.DRAW:
                    return BinaryPositionStatus.DRAW;
                default:
                    return BinaryPositionStatus.LIVE;
            }
        }

        /// <summary>
        /// An unknown manual-close mode is reported as Static.
        /// </summary>
        private BinaryPositionManualCloseMode Convert(com.solralio.tradeplatform.commons.protobufs.BinaryOptionsPositionInfo.BinaryOptionsPositionManualCloseMode manualCloseMode)
        {
            switch (manualCloseMode)
            {
                case com.solralio.tradeplatform.commons.protobufs.BinaryOptionsPositionInfo.BinaryOptionsPositionManualCloseMode.STATIC:
                    return BinaryPositionManualCloseMode.Static;
                case com.solralio.tradeplatform.commons.protobufs.BinaryOptionsPositionInfo.BinaryOptionsPositionManualCloseMode.DYNAMIC:
                    return BinaryPositionManualCloseMode.Dynamic;
                case com.solralio.tradeplatform.commons.protobufs.BinaryOptionsPositionInfo.BinaryOptionsPositionManualCloseMode.DISABLED:
                    return BinaryPositionManualCloseMode.Disabled;
                default:
                    return BinaryPositionManualCloseMode.Static;
            }
        }

        /// <summary>
        /// Server allocation types missing from this list become Unknown. The reverse mapping
        /// below matches this one case for case.
        /// </summary>
        private MatAllocationType Convert(com.solralio.tradeplatform.commons.protobufs.SubAccountAllocationType allocationType)
        {
            switch (allocationType)
            {
                case com.solralio.tradeplatform.commons.protobufs.SubAccountAllocationType.BALANCE:
                    return MatAllocationType.Balance;
                case com.solralio.tradeplatform.commons.protobufs.SubAccountAllocationType.EQUITY:
                    return MatAllocationType.Equity;
                case com.solralio.tradeplatform.commons.protobufs.SubAccountAllocationType.FREE_MARGIN:
                    return MatAllocationType.FreeMargin;
                case com.solralio.tradeplatform.commons.protobufs.SubAccountAllocationType.MIRROR_TRADING:
                    return MatAllocationType.MirrorTrading;
                case com.solralio.tradeplatform.commons.protobufs.SubAccountAllocationType.LOTS:
                    return MatAllocationType.Lots;
                case com.solralio.tradeplatform.commons.protobufs.SubAccountAllocationType.TRADE_COPY:
                    return MatAllocationType.TradeCopy;
                case com.solralio.tradeplatform.commons.protobufs.SubAccountAllocationType.EQUITY_PL:
                    return MatAllocationType.EquityPL;
                case com.solralio.tradeplatform.commons.protobufs.SubAccountAllocationType.PERCENT:
                    return MatAllocationType.Percent;
                case com.solralio.tradeplatform.commons.protobufs.SubAccountAllocationType.LOTS_PL:
                    return MatAllocationType.LotsPL;
                case com.solralio.tradeplatform.commons.protobufs.SubAccountAllocationType.BALANCE_POST_TRADE:
                    return MatAllocationType.BalancePostTrade;
                case com.solralio.tradeplatform.commons.protobufs.SubAccountAllocationType.EQUITY_POST_TRADE:
                    return MatAllocationType.EquityPostTrade;
                case com.solralio.tradeplatform.commons.protobufs.SubAccountAllocationType.BALANCE_PL:
                    return MatAllocationType.BalancePL;
                default:
                    return MatAllocationType.Unknown;
            }
        }

        private com.solralio.tradeplatform.commons.protobufs.SubAccountAllocationType Convert(MatAllocationType allocationType)
        {
            switch (allocationType)
            {
                case MatAllocationType.Balance:
                    return com.solralio.tradeplatform.commons.protobufs.SubAccountAllocationType.BALANCE;
                case MatAllocationType.Equity:
                    return com.solralio.tradeplatform.commons.protobufs.SubAccountAllocationType.EQUITY;
                case MatAllocationType.FreeMargin:
                    return com.solralio.tradeplatform.commons.protobufs.SubAccountAllocationType.FREE_MARGIN;
                case MatAllocationType.MirrorTrading:
                    return com.solralio.tradeplatform.commons.protobufs.SubAccountAllocationType.MIRROR_TRADING;
                case MatAllocationType.Lots:
                    return com.solralio.tradeplatform.commons.protobufs.SubAccountAllocationType.LOTS;
                case MatAllocationType.TradeCopy:
                    return com.solralio.tradeplatform.commons.protobufs.SubAccountAllocationType.TRADE_COPY;
                case MatAllocationType.EquityPL:
                    return com.solralio.tradeplatform.commons.protobufs.SubAccountAllocationType.EQUITY_PL;
                case MatAllocationType.Percent:
                    return com.solralio.tradeplatform.commons.protobufs.SubAccountAllocationType.PERCENT;
                case MatAllocationType.LotsPL:
                    return com.solralio.tradeplatform.commons.protobufs.SubAccountAllocationType.LOTS_PL;
                case MatAllocationType.BalancePostTrade:
                    return com.solralio.tradeplatform.commons.protobufs.SubAccountAllocationType.BALANCE_POST_TRADE;
                case MatAllocationType.EquityPostTrade:
                    return com.solralio.tradeplatform.commons.protobufs.SubAccountAllocationType.EQUITY_POST_TRADE;
                case MatAllocationType.BalancePL:
                    return com.solralio.tradeplatform.commons.protobufs.SubAccountAllocationType.BALANCE_PL;
                default:
                    return com.solralio.tradeplatform.commons.protobufs.SubAccountAllocationType.UNKNOWN;
            }
        }

        /// <summary>
        /// The "up" flag matters only for BO_KIND_UNKNOWN, where it chooses UP or DOWN. Without the
        /// flag, or for any other unlisted kind, the result is None.
        /// </summary>
        private TradeCommand GetBinaryPositionCommand(com.solralio.tradeplatform.commons.protobufs.ExtendedBinaryOptionsKind binaryKind, bool? up = null)
        {
            switch (binaryKind)
            {
                case com.solralio.tradeplatform.commons.protobufs.ExtendedBinaryOptionsKind.UP:
                    return TradeCommand.UP;
                case com.solralio.tradeplatform.commons.protobufs.ExtendedBinaryOptionsKind.DOWN:
                    return TradeCommand.DOWN;
                case com.solralio.tradeplatform.commons.protobufs.ExtendedBinaryOptionsKind.BIG:
                    return TradeCommand.BIG;
                case com.solralio.tradeplatform.commons.protobufs.ExtendedBinaryOptionsKind.SMALL:
                    return TradeCommand.SMALL;
                case com.solralio.tradeplatform.commons.protobufs.ExtendedBinaryOptionsKind.RANGE:
                    return TradeCommand.RANGE;
                case com.solralio.tradeplatform.commons.protobufs.ExtendedBinaryOptionsKind.EVEN:
                    return TradeCommand.EVEN;
                case com.solralio.tradeplatform.commons.protobufs.ExtendedBinaryOptionsKind.ODD:
                    return TradeCommand.ODD;
                case com.solralio.tradeplatform.commons.protobufs.ExtendedBinaryOptionsKind.BO_KIND_UNKNOWN:
                    if (up == null)
                    {
                        return TradeCommand.None;
                    }
                    return (up.Value == true) ? TradeCommand.UP : TradeCommand.DOWN;
            }
            return TradeCommand.None;
        }

        /// <summary>
        /// Commands that are not binary kinds are sent as BO_KIND_UNKNOWN.
        /// </summary>
        private com.solralio.tradeplatform.commons.protobufs.ExtendedBinaryOptionsKind GetBinaryPositionKind(TradeCommand command)
        {
            switch (command)
            {
                case TradeCommand.UP:
                    return com.solralio.tradeplatform.commons.protobufs.ExtendedBinaryOptionsKind.UP;
                case TradeCommand.DOWN:
                    return com.solralio.tradeplatform.commons.protobufs.ExtendedBinaryOptionsKind.DOWN;
                case TradeCommand.BIG:
                    return com.solralio.tradeplatform.commons.protobufs.ExtendedBinaryOptionsKind.BIG;
                case TradeCommand.SMALL:
                    return com.solralio.tradeplatform.commons.protobufs.ExtendedBinaryOptionsKind.SMALL;
                case TradeCommand.RANGE:
                    return com.solralio.tradeplatform.commons.protobufs.ExtendedBinaryOptionsKind.RANGE;
                case TradeCommand.EVEN:
                    return com.solralio.tradeplatform.commons.protobufs.ExtendedBinaryOptionsKind.EVEN;
                case TradeCommand.ODD:
                    return com.solralio.tradeplatform.commons.protobufs.ExtendedBinaryOptionsKind.ODD;                
            }
            return com.solralio.tradeplatform.commons.protobufs.ExtendedBinaryOptionsKind.BO_KIND_UNKNOWN;
        }
    }
}
