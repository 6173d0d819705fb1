/*
 * Defines protobuf-net message contracts for a trading proxy's wire protocol: server information
 * and redirect, login and logout, an auto-trade sub-protocol, an envelope message, and price
 * quotes. Each class is a plain data holder whose ProtoMember numbers, not property names or
 * declaration order, fix the binary layout, so renumbering a member breaks compatibility with
 * peers. ProxyMessage wraps optional request, response and auto-trade sections;
 * AutoTradesServerMessage carries a type field plus payload slots; ServerInfo is nested inside the
 * server-info, redirect and authentication replies. Every class implements IExtensible so fields
 * this build does not declare survive a read-then-write round trip.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace com.solralio.tradeplatform.commons.protobufs {
  /// <summary>
  /// Response with one repeated field of PositionInfo messages under tag 1; an empty list writes no
  /// bytes, so an empty reply and one with the field absent look the same on the wire.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"ResponseListSubAccountPositions")]
  public class ResponseListSubAccountPositions : global::ProtoBuf.IExtensible
  {
    public ResponseListSubAccountPositions() {}
    
    /// <summary>
    /// Readonly and created up front so the list is never null; protobuf-net fills a getter-only
    /// list by adding to the existing instance on read, which is why no setter is needed. Callers
    /// add or clear items rather than replacing the list.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PositionInfo> _sub_account_position_infos = new global::System.Collections.Generic.List<PositionInfo>();
    /// <summary>
    /// Repeated message field: each entry is written as its own length-prefixed record with tag 1,
    /// in list order, and read back in that order.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"sub_account_position_infos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PositionInfo> sub_account_position_infos
    {
      get { return _sub_account_position_infos; }
    }

    /// <summary>
    /// Holds fields read from the wire that this contract does not declare, so protobuf-net can
    /// write them back out on serialize instead of dropping them when a message is relayed. It is
    /// created lazily by the method below and stays null for messages with no unknown fields.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Explicit interface implementation, reachable only through an IExtensible reference;
    /// Extensible.GetExtensionObject returns the current store, creating it first when
    /// createIfMissing is true.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Server capabilities and clock data; every member is optional with a DefaultValue matching its
  /// initializer, so an instance left at defaults serializes to zero bytes and each boolean is
  /// written only when true.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"ServerInfo")]
  public class ServerInfo : global::ProtoBuf.IExtensible
  {
    public ServerInfo() {}
    
    /// <summary>
    /// Initialized to "" to match DefaultValue(""): an unset name is omitted on write, and a
    /// received empty name cannot be told apart from one that was never sent.
    /// </summary>
    private string _name = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }
    /// <summary>
    /// Same empty-string default as name, so an empty version is not sent.
    /// </summary>
    private string _version = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"version", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string version
    {
      get { return _version; }
      set { _version = value; }
    }
    /// <summary>
    /// ZigZag maps signed values to unsigned before varint encoding so small negatives stay short:
    /// 0 becomes 0, -1 becomes 1, 1 becomes 2, -2 becomes 3. A plain varint would spend ten bytes
    /// on any negative long.
    /// </summary>
    private long _server_local_unix_time = default(long);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"server_local_unix_time", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long server_local_unix_time
    {
      get { return _server_local_unix_time; }
      set { _server_local_unix_time = value; }
    }
    /// <summary>
    /// Zero is the default and is omitted, so a peer that sends nothing and one that sends 0 are
    /// read identically; the unit is not fixed by this code.
    /// </summary>
    private long _server_gmt_difference = default(long);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"server_gmt_difference", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long server_gmt_difference
    {
      get { return _server_gmt_difference; }
      set { _server_gmt_difference = value; }
    }
    /// <summary>
    /// Booleans travel as varints 0 or 1; false equals the default and is not written.
    /// </summary>
    private bool _bo_supported = default(bool);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"bo_supported", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool bo_supported
    {
      get { return _bo_supported; }
      set { _bo_supported = value; }
    }
    private bool _server_supports_instant_orders = default(bool);
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"server_supports_instant_orders", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool server_supports_instant_orders
    {
      get { return _server_supports_instant_orders; }
      set { _server_supports_instant_orders = value; }
    }
    private bool _client_is_money_manager = default(bool);
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"client_is_money_manager", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool client_is_money_manager
    {
      get { return _client_is_money_manager; }
      set { _client_is_money_manager = value; }
    }
    private bool _show_trial_version_text = default(bool);
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"show_trial_version_text", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool show_trial_version_text
    {
      get { return _show_trial_version_text; }
      set { _show_trial_version_text = value; }
    }
    private bool _autotrade_supported = default(bool);
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"autotrade_supported", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool autotrade_supported
    {
      get { return _autotrade_supported; }
      set { _autotrade_supported = value; }
    }
    /// <summary>
    /// Field 10 is the highest tag in this message; tags 1 to 15 all fit the field key in a single
    /// byte, e.g. 10 with varint wire type gives key 80.
    /// </summary>
    private bool _autochartist_analytics_supported = default(bool);
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"autochartist_analytics_supported", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool autochartist_analytics_supported
    {
      get { return _autochartist_analytics_supported; }
      set { _autochartist_analytics_supported = value; }
    }

    /// <summary>
    /// Unknown-field store, one per instance, as in the other contracts.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Wrapper whose single field, server_info, is marked required, so protobuf-net writes it on
  /// every serialize rather than skipping it at a default.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"ResponseServerInfo")]
  public class ResponseServerInfo : global::ProtoBuf.IExtensible
  {
    public ResponseServerInfo() {}
    
    /// <summary>
    /// Starts null; a reader sees null until a value is assigned or deserialized.
    /// </summary>
    private ServerInfo _server_info = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"server_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public ServerInfo server_info
    {
      get { return _server_info; }
      set { _server_info = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Points a client at another endpoint: host and port are required and always written, while
  /// ssl_port, server_version and server_info are optional and omitted at their defaults of 0, ""
  /// and null.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"ResponseRedirect")]
  public class ResponseRedirect : global::ProtoBuf.IExtensible
  {
    public ResponseRedirect() {}
    
    /// <summary>
    /// No initializer, so host starts null, unlike the optional strings in these contracts that
    /// start as "".
    /// </summary>
    private string _host;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"host", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string host
    {
      get { return _host; }
      set { _host = value; }
    }

    private int _port;
    /// <summary>
    /// For non-negative ports ZigZag doubles the encoded value: port 443 goes out as 886, which
    /// still fits in a two-byte varint.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"port", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public int port
    {
      get { return _port; }
      set { _port = value; }
    }

    /// <summary>
    /// 0 is the default, so a zero ssl_port is not written and reads back as 0.
    /// </summary>
    private int _ssl_port = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"ssl_port", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int ssl_port
    {
      get { return _ssl_port; }
      set { _ssl_port = value; }
    }

    private string _server_version = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"server_version", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string server_version
    {
      get { return _server_version; }
      set { _server_version = value; }
    }

    /// <summary>
    /// Optional nested ServerInfo; null means nothing is written for tag 5.
    /// </summary>
    private ServerInfo _server_info = null;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"server_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public ServerInfo server_info
    {
      get { return _server_info; }
      set { _server_info = value; }
    }

    /// <summary>
    /// Same per-instance unknown-field store.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Login request: login and password are required fields, and the remaining four are optional and
  /// omitted at their defaults.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"RequestAuthenticate")]
  public class RequestAuthenticate : global::ProtoBuf.IExtensible
  {
    public RequestAuthenticate() {}
    
    /// <summary>
    /// login and password have no initializer and start null, unlike the optional strings that
    /// start as "".
    /// </summary>
    private string _login;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"login", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string login
    {
      get { return _login; }
      set { _login = value; }
    }

    private string _password;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"password", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string password
    {
      get { return _password; }
      set { _password = value; }
    }

    /// <summary>
    /// client_version, mt4group_hint and client_connection_string share the "" default, so empty
    /// values are not sent and read back as "".
    /// </summary>
    private string _client_version = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"client_version", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string client_version
    {
      get { return _client_version; }
      set { _client_version = value; }
    }

    private string _mt4group_hint = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"mt4group_hint", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string mt4group_hint
    {
      get { return _mt4group_hint; }
      set { _mt4group_hint = value; }
    }

    /// <summary>
    /// Sent only when true; a message without tag 5 reads back as false.
    /// </summary>
    private bool _client_support_instant_orders = default(bool);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"client_support_instant_orders", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool client_support_instant_orders
    {
      get { return _client_support_instant_orders; }
      set { _client_support_instant_orders = value; }
    }

    private string _client_connection_string = "";
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"client_connection_string", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string client_connection_string
    {
      get { return _client_connection_string; }
      set { _client_connection_string = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Authentication reply: result is the only required field; the account details and nested
  /// ServerInfo are optional.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"ResponseAuthenticate")]
  public class ResponseAuthenticate : global::ProtoBuf.IExtensible
  {
    public ResponseAuthenticate() {}

    /// <summary>
    /// Nested enum, so its contract name is scoped to this message; values are carried as their
    /// integers, not their names.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"AUTHENTICATION_RESULT")]
    public enum AUTHENTICATION_RESULT
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"ERROR", Value=1)]
      ERROR = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"LOGIN_OK", Value=2)]
      LOGIN_OK = 2,
            
      [global::ProtoBuf.ProtoEnum(Name=@"LOGIN_FAILED", Value=3)]
      LOGIN_FAILED = 3,
            
      [global::ProtoBuf.ProtoEnum(Name=@"ACCOUNT_DISABLED", Value=4)]
      ACCOUNT_DISABLED = 4
    }
  
    /// <summary>
    /// Required, so it is written on every serialize even when it still holds its starting value.
    /// </summary>
    private AUTHENTICATION_RESULT _result;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public AUTHENTICATION_RESULT result
    {
      get { return _result; }
      set { _result = value; }
    }

    /// <summary>
    /// The optional strings start as "", so a reply that omits them, such as one reporting
    /// LOGIN_FAILED, still reads back with empty strings rather than nulls.
    /// </summary>
    private string _login = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"login", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string login
    {
      get { return _login; }
      set { _login = value; }
    }

    private string _mt_login = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"mt_login", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string mt_login
    {
      get { return _mt_login; }
      set { _mt_login = value; }
    }

    /// <summary>
    /// An optional string here, separate from the request's required password; omitted when empty.
    /// </summary>
    private string _password = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"password", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string password
    {
      get { return _password; }
      set { _password = value; }
    }

    private string _email = "";
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"email", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string email
    {
      get { return _email; }
      set { _email = value; }
    }

    private string _client_version = "";
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"client_version", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string client_version
    {
      get { return _client_version; }
      set { _client_version = value; }
    }

    /// <summary>
    /// Optional ServerInfo; null means tag 7 is not written.
    /// </summary>
    private ServerInfo _server_info = null;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"server_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public ServerInfo server_info
    {
      get { return _server_info; }
      set { _server_info = value; }
    }
    /// <summary>
    /// Same per-instance unknown-field store.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Logout request with a single optional login; left at its default "" the message serializes to
  /// zero bytes.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"RequestLogout")]
  public class RequestLogout : global::ProtoBuf.IExtensible
  {
    public RequestLogout() {}
    
    private string _login = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"login", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string login
    {
      get { return _login; }
      set { _login = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Logout reply carrying login and mt_login as optional strings.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"ResponseLogout")]
  public class ResponseLogout : global::ProtoBuf.IExtensible
  {
    public ResponseLogout() {}
    
    [global::ProtoBuf.ProtoContract(Name=@"LOGOUT_RESULT")]
    public enum LOGOUT_RESULT
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"ERROR", Value=1)]
      ERROR = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"LOGOUT_OK", Value=2)]
      LOGOUT_OK = 2
    }
  
    /// <summary>
    /// Both fields default to "" and are omitted when empty.
    /// </summary>
    private string _login = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"login", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string login
    {
      get { return _login; }
      set { _login = value; }
    }

    private string _mt_login = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"mt_login", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string mt_login
    {
      get { return _mt_login; }
      set { _mt_login = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Auto-trade sub-protocol message: a type discriminator plus eight optional payload slots, one
  /// per request or response kind. This class does not link type to the populated slot or stop
  /// several slots being set at once, so readers should check type and then the matching property
  /// for null.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"AutoTradesServerMessage")]
  public class AutoTradesServerMessage : global::ProtoBuf.IExtensible
  {
    public AutoTradesServerMessage() {}
    
    /// <summary>
    /// Kinds come in request/response pairs, even values for requests and odd for responses from 2
    /// to 9; UNKNOWN_AUTO_TRADES_SERVER_MESSAGE_TYPE (0) is the field's default.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"Type")]
    public enum Type
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"UNKNOWN_AUTO_TRADES_SERVER_MESSAGE_TYPE", Value=0)]
      UNKNOWN_AUTO_TRADES_SERVER_MESSAGE_TYPE = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"ERROR_AUTO_TRADES_SERVER", Value=1)]
      ERROR_AUTO_TRADES_SERVER = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"REQUEST_AUTO_TRADES_SERVER_LIST", Value=2)]
      REQUEST_AUTO_TRADES_SERVER_LIST = 2,
            
      [global::ProtoBuf.ProtoEnum(Name=@"RESPONSE_AUTO_TRADES_SERVER_LIST", Value=3)]
      RESPONSE_AUTO_TRADES_SERVER_LIST = 3,
            
      [global::ProtoBuf.ProtoEnum(Name=@"REQUEST_AUTO_TRADES_SERVER_UPSERT", Value=4)]
      REQUEST_AUTO_TRADES_SERVER_UPSERT = 4,
            
      [global::ProtoBuf.ProtoEnum(Name=@"RESPONSE_AUTO_TRADES_SERVER_UPSERT", Value=5)]
      RESPONSE_AUTO_TRADES_SERVER_UPSERT = 5,
            
      [global::ProtoBuf.ProtoEnum(Name=@"REQUEST_AUTO_TRADES_SERVER_DELETE", Value=6)]
      REQUEST_AUTO_TRADES_SERVER_DELETE = 6,
            
      [global::ProtoBuf.ProtoEnum(Name=@"RESPONSE_AUTO_TRADES_SERVER_DELETE", Value=7)]
      RESPONSE_AUTO_TRADES_SERVER_DELETE = 7,
            
      [global::ProtoBuf.ProtoEnum(Name=@"REQUEST_AUTO_TRADES_SERVER_TRADE_HISTORY", Value=8)]
      REQUEST_AUTO_TRADES_SERVER_TRADE_HISTORY = 8,
            
      [global::ProtoBuf.ProtoEnum(Name=@"RESPONSE_AUTO_TRADES_SERVER_TRADE_HISTORY", Value=9)]
      RESPONSE_AUTO_TRADES_SERVER_TRADE_HISTORY = 9
    }
  
    /// <summary>
    /// Starts at UNKNOWN, which equals the DefaultValue, so an unset type is not written and a
    /// message without tag 1 reads back as UNKNOWN.
    /// </summary>
    private AutoTradesServerMessage.Type _type = AutoTradesServerMessage.Type.UNKNOWN_AUTO_TRADES_SERVER_MESSAGE_TYPE;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(AutoTradesServerMessage.Type.UNKNOWN_AUTO_TRADES_SERVER_MESSAGE_TYPE)]
    public AutoTradesServerMessage.Type type
    {
      get { return _type; }
      set { _type = value; }
    }

    /// <summary>
    /// Payload slots use tags 1000 to 1007 in the same order as Type values 2 to 9, so tag = 998 +
    /// type. Tags above 15 need a two-byte key: for 1000 with the length-delimited wire type the
    /// key is 1000*8+2 = 8002, which fits in two varint bytes.
    /// </summary>
    private RequestAutoTradesServerList _request_auto_trades_server_list = null;
    [global::ProtoBuf.ProtoMember(1000, IsRequired = false, Name=@"request_auto_trades_server_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public RequestAutoTradesServerList request_auto_trades_server_list
    {
      get { return _request_auto_trades_server_list; }
      set { _request_auto_trades_server_list = value; }
    }

    /// <summary>
    /// Paired with RESPONSE_AUTO_TRADES_SERVER_LIST (3) by the numbering above; null means tag 1001
    /// is absent.
    /// </summary>
    private ResponseAutoTradesServerList _response_auto_trades_server_list = null;
    [global::ProtoBuf.ProtoMember(1001, IsRequired = false, Name=@"response_auto_trades_server_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public ResponseAutoTradesServerList response_auto_trades_server_list
    {
      get { return _response_auto_trades_server_list; }
      set { _response_auto_trades_server_list = value; }
    }

    private RequestAutoTradesServerUpsert _request_auto_trades_server_upsert = null;
    [global::ProtoBuf.ProtoMember(1002, IsRequired = false, Name=@"request_auto_trades_server_upsert", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public RequestAutoTradesServerUpsert request_auto_trades_server_upsert
    {
      get { return _request_auto_trades_server_upsert; }
      set { _request_auto_trades_server_upsert = value; }
    }

    private ResponseAutoTradesServerUpsert _response_auto_trades_server_upsert = null;
    [global::ProtoBuf.ProtoMember(1003, IsRequired = false, Name=@"response_auto_trades_server_upsert", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public ResponseAutoTradesServerUpsert response_auto_trades_server_upsert
    {
      get { return _response_auto_trades_server_upsert; }
      set { _response_auto_trades_server_upsert = value; }
    }

    /// <summary>
    /// Delete request slot, tag 1004, matching Type value 6.
    /// </summary>
    private RequestAutoTradesServerDelete _request_auto_trades_server_delete = null;
    [global::ProtoBuf.ProtoMember(1004, IsRequired = false, Name=@"request_auto_trades_server_delete", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public RequestAutoTradesServerDelete request_auto_trades_server_delete
    {
      get { return _request_auto_trades_server_delete; }
      set { _request_auto_trades_server_delete = value; }
    }

    private ResponseAutoTradesServerDelete _response_auto_trades_server_delete = null;
    [global::ProtoBuf.ProtoMember(1005, IsRequired = false, Name=@"response_auto_trades_server_delete", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public ResponseAutoTradesServerDelete response_auto_trades_server_delete
    {
      get { return _response_auto_trades_server_delete; }
      set { _response_auto_trades_server_delete = value; }
    }

    private RequestAutoTradesServerTradeHistory _request_auto_trades_server_trade_history = null;
    [global::ProtoBuf.ProtoMember(1006, IsRequired = false, Name=@"request_auto_trades_server_trade_history", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public RequestAutoTradesServerTradeHistory request_auto_trades_server_trade_history
    {
      get { return _request_auto_trades_server_trade_history; }
      set { _request_auto_trades_server_trade_history = value; }
    }

    /// <summary>
    /// Null, like every slot, means nothing is written for tag 1007.
    /// </summary>
    private ResponseAutoTradesServerTradeHistory _response_auto_trades_server_trade_history = null;
    [global::ProtoBuf.ProtoMember(1007, IsRequired = false, Name=@"response_auto_trades_server_trade_history", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public ResponseAutoTradesServerTradeHistory response_auto_trades_server_trade_history
    {
      get { return _response_auto_trades_server_trade_history; }
      set { _response_auto_trades_server_trade_history = value; }
    }
    /// <summary>
    /// Same per-instance unknown-field store.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Envelope carrying a correlation id and account id together with optional request, response and
  /// auto-trade sections; each section is null when absent and then emits nothing.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"ProxyMessage")]
  public class ProxyMessage : global::ProtoBuf.IExtensible
  {
    public ProxyMessage() {}

    /// <summary>
    /// Defaults to -1, matched by DefaultValue(-1L), so -1 is never written and an envelope lacking
    /// tag 1 reads back as -1 rather than 0; a correlation id of 0 is therefore a real value that
    /// is sent.
    /// </summary>
    private long _correlation_id = -1L;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"correlation_id", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(-1L)]
    public long correlation_id
    {
      get { return _correlation_id; }
      set { _correlation_id = value; }
    }
    /// <summary>
    /// Same -1 convention as correlation_id: 0 is sent, -1 is treated as absent and omitted.
    /// </summary>
    private long _accountId = -1L;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"accountId", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(-1L)]
    public long accountId
    {
      get { return _accountId; }
      set { _accountId = value; }
    }
    /// <summary>
    /// A null request emits nothing for tag 3; reading a message without tag 3 leaves it null.
    /// </summary>
    private Request _request = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"request", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public Request request
    {
      get { return _request; }
      set { _request = value; }
    }

    private Response _response = null;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"response", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public Response response
    {
      get { return _response; }
      set { _response = value; }
    }

    /// <summary>
    /// Nests AutoTradesServerMessage, so reaching an auto-trade payload takes two hops: this
    /// property, then the slot matching its type.
    /// </summary>
    private AutoTradesServerMessage _autotrades_server_message = null;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"autotrades_server_message", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public AutoTradesServerMessage autotrades_server_message
    {
      get { return _autotrades_server_message; }
      set { _autotrades_server_message = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Single price tick: all five fields are required and written on every serialize, even when
  /// zero.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"QuotationTick")]
  public class QuotationTick : global::ProtoBuf.IExtensible
  {
    
    public QuotationTick() {}

    /// <summary>
    /// No initializer; symbol starts null.
    /// </summary>
    private string _symbol;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"symbol", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string symbol
    {
      get { return _symbol; }
      set { _symbol = value; }
    }

    /// <summary>
    /// ZigZag keeps small magnitudes compact but costs positive values about one bit: 63 encodes as
    /// 126 in one byte, while 64 becomes 128 and needs two.
    /// </summary>
    private long _timestamp;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"timestamp", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public long timestamp
    {
      get { return _timestamp; }
      set { _timestamp = value; }
    }

    /// <summary>
    /// Prices are carried as longs; the scale that maps them to decimal prices is not defined in
    /// this class.
    /// </summary>
    private long _ask;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"ask", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public long ask
    {
      get { return _ask; }
      set { _ask = value; }
    }

    private long _bid;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"bid", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public long bid
    {
      get { return _bid; }
      set { _bid = value; }
    }

    private long _volume;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"volume", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public long volume
    {
      get { return _volume; }
      set { _volume = value; }
    }
    /// <summary>
    /// Same per-instance unknown-field store.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// One bar of price data with six required integer fields; unlike QuotationTick it has no symbol
  /// field.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"QuotationOHLC")]
  public class QuotationOHLC : global::ProtoBuf.IExtensible
  {
    
    public QuotationOHLC() {}

    private long _timestamp;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"timestamp", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public long timestamp
    {
      get { return _timestamp; }
      set { _timestamp = value; }
    }

    /// <summary>
    /// Tag order is timestamp 1, open 2, close 3, low 4, high 5, volume 6, not open-high-low-close;
    /// code that maps fields by number must follow these tags, not the name order.
    /// </summary>
    private long _open;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"open", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public long open
    {
      get { return _open; }
      set { _open = value; }
    }

    private long _close;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"close", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public long close
    {
      get { return _close; }
      set { _close = value; }
    }

    private long _low;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"low", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public long low
    {
      get { return _low; }
      set { _low = value; }
    }

    private long _high;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"high", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public long high
    {
      get { return _high; }
      set { _high = value; }
    }

    /// <summary>
    /// Volume is tag 6 here but tag 5 in QuotationTick; tags are scoped per message, so the two
    /// never clash.
    /// </summary>
    private long _volume;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"volume", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public long volume
    {
      get { return _volume; }
      set { _volume = value; }
    }
    /// <summary>
    /// Same per-instance unknown-field store as the other contracts.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
