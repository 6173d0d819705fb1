/*
 * Defines the Request envelope that protobuf-net serialises from attributes alone. It has two
 * required header fields (an id and a type), two optional strings, and a long run of optional
 * nested payload messages, each under its own tag. A sender fills the header and sets the payload
 * properties it needs. Every payload left null is skipped on write, and after a read only the
 * payloads present in the input are non-null. The class does not check which payloads are set or
 * whether they agree with request_type; that pairing is left to the code that builds and reads
 * these messages.
 */
using System.Net.Sockets;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

using ProtoBuf;
using ProtoBuf.Meta;
using com.solralio.tradeplatform.commons.protobufs;

namespace com.solralio.tradeplatform.commons.protobufs
{
  /// <summary>
  /// Tag numbers, not declaration order, identify each member on the wire; several members here are
  /// declared out of numeric order, and moving a declaration changes nothing, while changing a
  /// number changes what peers decode.
  /// </summary>
  [global::ProtoBuf.ProtoContractAttribute(Name=@"Request")]
  public class Request : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// A new instance has request_id 0, request_type at its numeric 0, both strings empty and every
    /// payload null until the caller assigns them.
    /// </summary>
    public Request() {}
    
    private long _request_id;
    /// <summary>
    /// Required, so written on every message even when 0; the key is one byte (1 &lt;&lt; 3 | 0 =
    /// 8), a small positive id such as 5 takes one more byte, and a negative id takes ten bytes
    /// under TwosComplement.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name=@"request_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long request_id
    {
      get { return _request_id; }
      set { _request_id = value; }
    }
    private RequestResponseType _request_type;
    /// <summary>
    /// Also required and always written; an unassigned field holds the enum's numeric 0, and that
    /// number is what gets sent.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name=@"request_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public RequestResponseType request_type
    {
      get { return _request_type; }
      set { _request_type = value; }
    }
    /// <summary>
    /// Initializer and DefaultValue are both the empty string, so an empty value is omitted on
    /// write and a message without this field reads back as empty string rather than null.
    /// </summary>
    private string _on_behalf_of_session_id = "";
    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"on_behalf_of_session_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [DefaultValue("")]
    public string on_behalf_of_session_id
    {
      get { return _on_behalf_of_session_id; }
      set { _on_behalf_of_session_id = value; }
    }
    /// <summary>
    /// Follows the same rule as on_behalf_of_session_id: an empty locale is not sent, and a missing
    /// one reads back as empty.
    /// </summary>
    private string _client_locale = "";
    [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name=@"client_locale", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [DefaultValue("")]
    public string client_locale
    {
      get { return _client_locale; }
      set { _client_locale = value; }
    }
    private com.solralio.tradeplatform.commons.protobufs.RequestChangeUserInfo _request_change_user_info;

    /// <summary>
    /// DefaultValue(null) keeps a null payload off the wire; a non-null one is written as a
    /// length-delimited sub-message. Tags 16 through 2047 need a two-byte key: here 201 &lt;&lt; 3
    /// | 2 = 1610, sent as bytes CA 0C.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(201, IsRequired = false, Name=@"request_change_user_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [DefaultValue(null)]
    public com.solralio.tradeplatform.commons.protobufs.RequestChangeUserInfo request_change_user_info
    {
      get { return _request_change_user_info; }
      set { _request_change_user_info = value; }
    }
    private com.solralio.tradeplatform.commons.protobufs.RequestQuotationHistory _request_quotation_history;

    /// <summary>
    /// Worked key: 301 &lt;&lt; 3 | 2 = 2410, sent as varint bytes EA 12; a reader that meets this
    /// key decodes the length-prefixed bytes that follow into RequestQuotationHistory, whose own
    /// required symbol and time_range then apply inside that sub-message.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(301, IsRequired = false, Name=@"request_quotation_history", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [DefaultValue(null)]
    public com.solralio.tradeplatform.commons.protobufs.RequestQuotationHistory request_quotation_history
    {
      get { return _request_quotation_history; }
      set { _request_quotation_history = value; }
    }
    private com.solralio.tradeplatform.commons.protobufs.RequestPositionInfo _request_position_info;

    /// <summary>
    /// Tags 301, 302 and 303 sit together numerically even though 303 is declared much further
    /// down; protobuf-net rejects two members sharing a number, so a new member must avoid all
    /// three.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(302, IsRequired = false, Name=@"request_position_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [DefaultValue(null)]
    public com.solralio.tradeplatform.commons.protobufs.RequestPositionInfo request_position_info
    {
      get { return _request_position_info; }
      set { _request_position_info = value; }
    }
    private com.solralio.tradeplatform.commons.protobufs.RequestOpenOrder _request_open_order;

    [global::ProtoBuf.ProtoMemberAttribute(401, IsRequired = false, Name=@"request_open_order", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [DefaultValue(null)]
    public com.solralio.tradeplatform.commons.protobufs.RequestOpenOrder request_open_order
    {
      get { return _request_open_order; }
      set { _request_open_order = value; }
    }
    private com.solralio.tradeplatform.commons.protobufs.RequestCloseOrder _request_close_order;

    [global::ProtoBuf.ProtoMemberAttribute(501, IsRequired = false, Name=@"request_close_order", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [DefaultValue(null)]
    public com.solralio.tradeplatform.commons.protobufs.RequestCloseOrder request_close_order
    {
      get { return _request_close_order; }
      set { _request_close_order = value; }
    }
    private com.solralio.tradeplatform.commons.protobufs.RequestPendingOrder _request_pending_order;

    [global::ProtoBuf.ProtoMemberAttribute(1201, IsRequired = false, Name=@"request_pending_order", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [DefaultValue(null)]
    public com.solralio.tradeplatform.commons.protobufs.RequestPendingOrder request_pending_order
    {
      get { return _request_pending_order; }
      set { _request_pending_order = value; }
    }
    private com.solralio.tradeplatform.commons.protobufs.RequestUpdatePendingOrder _request_update_pending_order;

    /// <summary>
    /// This member is tag 1401 while request_remove_pending_order, declared after it, is 1301;
    /// meaning follows the numbers, so swapping the two declarations would not swap what each field
    /// carries.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(1401, IsRequired = false, Name=@"request_update_pending_order", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [DefaultValue(null)]
    public com.solralio.tradeplatform.commons.protobufs.RequestUpdatePendingOrder request_update_pending_order
    {
      get { return _request_update_pending_order; }
      set { _request_update_pending_order = value; }
    }
    private com.solralio.tradeplatform.commons.protobufs.RequestRemovePendingOrder _request_remove_pending_order;

    [global::ProtoBuf.ProtoMemberAttribute(1301, IsRequired = false, Name=@"request_remove_pending_order", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [DefaultValue(null)]
    public com.solralio.tradeplatform.commons.protobufs.RequestRemovePendingOrder request_remove_pending_order
    {
      get { return _request_remove_pending_order; }
      set { _request_remove_pending_order = value; }
    }
    private com.solralio.tradeplatform.commons.protobufs.RequestUpdatePositionOrder _request_update_position_order;

    /// <summary>
    /// Tag 1101 is declared after 1201, 1401 and 1301 but is numbered below them; its two-byte key
    /// is 1101 &lt;&lt; 3 | 2 = 8810.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(1101, IsRequired = false, Name=@"request_update_position_order", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [DefaultValue(null)]
    public com.solralio.tradeplatform.commons.protobufs.RequestUpdatePositionOrder request_update_position_order
    {
      get { return _request_update_position_order; }
      set { _request_update_position_order = value; }
    }
    private com.solralio.tradeplatform.commons.protobufs.RequestAuthenticate _request_authenticate;

    /// <summary>
    /// RequestAuthenticate appears twice, here under 601 and as request_on_behalf_authenticate
    /// under 2201; the sub-message bytes have the same layout, so only the tag tells a reader which
    /// property to fill.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(601, IsRequired = false, Name=@"request_authenticate", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [DefaultValue(null)]
    public com.solralio.tradeplatform.commons.protobufs.RequestAuthenticate request_authenticate
    {
      get { return _request_authenticate; }
      set { _request_authenticate = value; }
    }
    private com.solralio.tradeplatform.commons.protobufs.RequestOperationsLog _request_operations_log;

    [global::ProtoBuf.ProtoMemberAttribute(701, IsRequired = false, Name=@"request_operations_log", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [DefaultValue(null)]
    public com.solralio.tradeplatform.commons.protobufs.RequestOperationsLog request_operations_log
    {
      get { return _request_operations_log; }
      set { _request_operations_log = value; }
    }
    private com.solralio.tradeplatform.commons.protobufs.RequestLoadClobItem _request_load_clob_item;

    [global::ProtoBuf.ProtoMemberAttribute(801, IsRequired = false, Name=@"request_load_clob_item", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [DefaultValue(null)]
    public com.solralio.tradeplatform.commons.protobufs.RequestLoadClobItem request_load_clob_item
    {
      get { return _request_load_clob_item; }
      set { _request_load_clob_item = value; }
    }
    private com.solralio.tradeplatform.commons.protobufs.RequestSaveClobItem _request_save_clob_item;

    [global::ProtoBuf.ProtoMemberAttribute(901, IsRequired = false, Name=@"request_save_clob_item", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [DefaultValue(null)]
    public com.solralio.tradeplatform.commons.protobufs.RequestSaveClobItem request_save_clob_item
    {
      get { return _request_save_clob_item; }
      set { _request_save_clob_item = value; }
    }
    private com.solralio.tradeplatform.commons.protobufs.RequestDeleteClobItem _request_delete_clob_item;

    [global::ProtoBuf.ProtoMemberAttribute(1001, IsRequired = false, Name=@"request_delete_clob_item", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [DefaultValue(null)]
    public com.solralio.tradeplatform.commons.protobufs.RequestDeleteClobItem request_delete_clob_item
    {
      get { return _request_delete_clob_item; }
      set { _request_delete_clob_item = value; }
    }
    private com.solralio.tradeplatform.commons.protobufs.RequestCreateDemouser _request_create_demo_user;

    /// <summary>
    /// RequestCreateDemouser is likewise used twice, here under 1501 and again under 2301 as
    /// request_on_behalf_create_demo_user.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(1501, IsRequired = false, Name=@"request_create_demo_user", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [DefaultValue(null)]
    public com.solralio.tradeplatform.commons.protobufs.RequestCreateDemouser request_create_demo_user
    {
      get { return _request_create_demo_user; }
      set { _request_create_demo_user = value; }
    }
    private com.solralio.tradeplatform.commons.protobufs.RequestPutClientLogEntry _request_put_client_log_entry;

    [global::ProtoBuf.ProtoMemberAttribute(1601, IsRequired = false, Name=@"request_put_client_log_entry", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [DefaultValue(null)]
    public com.solralio.tradeplatform.commons.protobufs.RequestPutClientLogEntry request_put_client_log_entry
    {
      get { return _request_put_client_log_entry; }
      set { _request_put_client_log_entry = value; }
    }
    private com.solralio.tradeplatform.commons.protobufs.RequestCreateSubAccount _request_create_sub_account;

    [global::ProtoBuf.ProtoMemberAttribute(1701, IsRequired = false, Name=@"request_create_sub_account", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [DefaultValue(null)]
    public com.solralio.tradeplatform.commons.protobufs.RequestCreateSubAccount request_create_sub_account
    {
      get { return _request_create_sub_account; }
      set { _request_create_sub_account = value; }
    }
    private com.solralio.tradeplatform.commons.protobufs.RequestUpdateSubAccount _request_update_sub_account;

    [global::ProtoBuf.ProtoMemberAttribute(1801, IsRequired = false, Name=@"request_update_sub_account", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [DefaultValue(null)]
    public com.solralio.tradeplatform.commons.protobufs.RequestUpdateSubAccount request_update_sub_account
    {
      get { return _request_update_sub_account; }
      set { _request_update_sub_account = value; }
    }
    private com.solralio.tradeplatform.commons.protobufs.RequestDepositSubAccount _request_deposit_sub_account;

    [global::ProtoBuf.ProtoMemberAttribute(1901, IsRequired = false, Name=@"request_deposit_sub_account", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [DefaultValue(null)]
    public com.solralio.tradeplatform.commons.protobufs.RequestDepositSubAccount request_deposit_sub_account
    {
      get { return _request_deposit_sub_account; }
      set { _request_deposit_sub_account = value; }
    }
    private com.solralio.tradeplatform.commons.protobufs.RequestDeleteSubAccount _request_delete_sub_account;

    /// <summary>
    /// 2001 &lt;&lt; 3 | 2 = 16010 is still below 16384, so this is the highest-numbered member
    /// whose key fits in two bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(2001, IsRequired = false, Name=@"request_delete_sub_account", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [DefaultValue(null)]
    public com.solralio.tradeplatform.commons.protobufs.RequestDeleteSubAccount request_delete_sub_account
    {
      get { return _request_delete_sub_account; }
      set { _request_delete_sub_account = value; }
    }
    private com.solralio.tradeplatform.commons.protobufs.RequestListSubAccountPositions _request_list_sub_account_positions;

    /// <summary>
    /// This tag and every member declared after it, except the one numbered 303, is 2048 or above,
    /// so each key takes three bytes: 2101 &lt;&lt; 3 | 2 = 16810 exceeds 16383, the largest
    /// two-byte varint.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(2101, IsRequired = false, Name=@"request_list_sub_account_positions", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [DefaultValue(null)]
    public com.solralio.tradeplatform.commons.protobufs.RequestListSubAccountPositions request_list_sub_account_positions
    {
      get { return _request_list_sub_account_positions; }
      set { _request_list_sub_account_positions = value; }
    }
    private com.solralio.tradeplatform.commons.protobufs.RequestListSubPositions _request_list_sub_positions;

    /// <summary>
    /// Declared after 2101 but numbered 303, next to 301 and 302, so its key stays at two bytes
    /// (303 &lt;&lt; 3 | 2 = 2426).
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(303, IsRequired = false, Name=@"request_list_sub_positions", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [DefaultValue(null)]
    public com.solralio.tradeplatform.commons.protobufs.RequestListSubPositions request_list_sub_positions
    {
      get { return _request_list_sub_positions; }
      set { _request_list_sub_positions = value; }
    }
    private com.solralio.tradeplatform.commons.protobufs.RequestAuthenticate _request_on_behalf_authenticate;

    /// <summary>
    /// Shares its type with request_authenticate under 601; nothing in this class stops both from
    /// being set, and if they are, each is written under its own tag and read back into its own
    /// property.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(2201, IsRequired = false, Name=@"request_on_behalf_authenticate", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [DefaultValue(null)]
    public com.solralio.tradeplatform.commons.protobufs.RequestAuthenticate request_on_behalf_authenticate
    {
      get { return _request_on_behalf_authenticate; }
      set { _request_on_behalf_authenticate = value; }
    }
    private com.solralio.tradeplatform.commons.protobufs.RequestCreateDemouser _request_on_behalf_create_demo_user;

    /// <summary>
    /// Same type as request_create_demo_user under 1501; the tags 1501 and 2301 are what keep the
    /// two apart on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(2301, IsRequired = false, Name=@"request_on_behalf_create_demo_user", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [DefaultValue(null)]
    public com.solralio.tradeplatform.commons.protobufs.RequestCreateDemouser request_on_behalf_create_demo_user
    {
      get { return _request_on_behalf_create_demo_user; }
      set { _request_on_behalf_create_demo_user = value; }
    }
    private com.solralio.tradeplatform.commons.protobufs.RequestChangePassword _request_change_password;

    [global::ProtoBuf.ProtoMemberAttribute(2401, IsRequired = false, Name=@"request_change_password", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [DefaultValue(null)]
    public com.solralio.tradeplatform.commons.protobufs.RequestChangePassword request_change_password
    {
      get { return _request_change_password; }
      set { _request_change_password = value; }
    }
    private com.solralio.tradeplatform.commons.protobufs.RequestBinaryOptionsExpirationInfo _request_binary_options_expiration_info;

    [global::ProtoBuf.ProtoMemberAttribute(2501, IsRequired = false, Name=@"request_binary_options_expiration_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [DefaultValue(null)]
    public com.solralio.tradeplatform.commons.protobufs.RequestBinaryOptionsExpirationInfo request_binary_options_expiration_info
    {
      get { return _request_binary_options_expiration_info; }
      set { _request_binary_options_expiration_info = value; }
    }
    private com.solralio.tradeplatform.commons.protobufs.RequestBinaryOptionsOpenPosition _request_binary_options_open_position;

    [global::ProtoBuf.ProtoMemberAttribute(2601, IsRequired = false, Name=@"request_binary_options_open_position", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [DefaultValue(null)]
    public com.solralio.tradeplatform.commons.protobufs.RequestBinaryOptionsOpenPosition request_binary_options_open_position
    {
      get { return _request_binary_options_open_position; }
      set { _request_binary_options_open_position = value; }
    }
    private com.solralio.tradeplatform.commons.protobufs.RequestBinaryOptionsManualClose _request_binary_options_manual_close;

    /// <summary>
    /// Numbering jumps from 2601 to 3001 here, and tags 2701 to 2901 are declared further down; the
    /// declaration order has no effect on decoding.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(3001, IsRequired = false, Name=@"request_binary_options_manual_close", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [DefaultValue(null)]
    public com.solralio.tradeplatform.commons.protobufs.RequestBinaryOptionsManualClose request_binary_options_manual_close
    {
      get { return _request_binary_options_manual_close; }
      set { _request_binary_options_manual_close = value; }
    }
    private com.solralio.tradeplatform.commons.protobufs.RequestBinaryOptionsOpenPendingOrder _request_binary_options_open_pending_order;

    [global::ProtoBuf.ProtoMemberAttribute(3101, IsRequired = false, Name=@"request_binary_options_open_pending_order", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [DefaultValue(null)]
    public com.solralio.tradeplatform.commons.protobufs.RequestBinaryOptionsOpenPendingOrder request_binary_options_open_pending_order
    {
      get { return _request_binary_options_open_pending_order; }
      set { _request_binary_options_open_pending_order = value; }
    }
    private com.solralio.tradeplatform.commons.protobufs.RequestBinaryOptionsRemovePendingOrder _request_binary_options_remove_pending_order;

    [global::ProtoBuf.ProtoMemberAttribute(3201, IsRequired = false, Name=@"request_binary_options_remove_pending_order", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [DefaultValue(null)]
    public com.solralio.tradeplatform.commons.protobufs.RequestBinaryOptionsRemovePendingOrder request_binary_options_remove_pending_order
    {
      get { return _request_binary_options_remove_pending_order; }
      set { _request_binary_options_remove_pending_order = value; }
    }
    private com.solralio.tradeplatform.commons.protobufs.RequestClientDealerConfirmation _request_client_dealer_confirmation;

    /// <summary>
    /// Numbered 2701, between request_binary_options_open_position (2601) and
    /// request_update_allocation_and_subaccounts (2801), though it is declared after the 3001 to
    /// 3201 group.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(2701, IsRequired = false, Name=@"request_client_dealer_confirmation", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [DefaultValue(null)]
    public com.solralio.tradeplatform.commons.protobufs.RequestClientDealerConfirmation request_client_dealer_confirmation
    {
      get { return _request_client_dealer_confirmation; }
      set { _request_client_dealer_confirmation = value; }
    }
    private com.solralio.tradeplatform.commons.protobufs.RequestUpdateAllocationAndSubAccounts _request_update_allocation_and_subaccounts;

    [global::ProtoBuf.ProtoMemberAttribute(2801, IsRequired = false, Name=@"request_update_allocation_and_subaccounts", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [DefaultValue(null)]
    public com.solralio.tradeplatform.commons.protobufs.RequestUpdateAllocationAndSubAccounts request_update_allocation_and_subaccounts
    {
      get { return _request_update_allocation_and_subaccounts; }
      set { _request_update_allocation_and_subaccounts = value; }
    }
    private com.solralio.tradeplatform.commons.protobufs.RequestListMatLog _request_list_mat_log;

    [global::ProtoBuf.ProtoMemberAttribute(2901, IsRequired = false, Name=@"request_list_mat_log", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [DefaultValue(null)]
    public com.solralio.tradeplatform.commons.protobufs.RequestListMatLog request_list_mat_log
    {
      get { return _request_list_mat_log; }
      set { _request_list_mat_log = value; }
    }
    private com.solralio.tradeplatform.commons.protobufs.RequestLogout _request_logout;

    [global::ProtoBuf.ProtoMemberAttribute(3301, IsRequired = false, Name=@"request_logout", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [DefaultValue(null)]
    public com.solralio.tradeplatform.commons.protobufs.RequestLogout request_logout
    {
      get { return _request_logout; }
      set { _request_logout = value; }
    }
    private com.solralio.tradeplatform.commons.protobufs.RequestListAutoTrades _request_list_auto_trades;

    /// <summary>
    /// Declared before 3401 and 3501 but numbered 3601; protobuf-net matches by number, so a reader
    /// finds this payload at 3601 wherever the declaration sits.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(3601, IsRequired = false, Name=@"request_list_auto_trades", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [DefaultValue(null)]
    public com.solralio.tradeplatform.commons.protobufs.RequestListAutoTrades request_list_auto_trades
    {
      get { return _request_list_auto_trades; }
      set { _request_list_auto_trades = value; }
    }
    private com.solralio.tradeplatform.commons.protobufs.RequestOperateAutoTrade _request_operate_auto_trade;

    [global::ProtoBuf.ProtoMemberAttribute(3401, IsRequired = false, Name=@"request_operate_auto_trade", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [DefaultValue(null)]
    public com.solralio.tradeplatform.commons.protobufs.RequestOperateAutoTrade request_operate_auto_trade
    {
      get { return _request_operate_auto_trade; }
      set { _request_operate_auto_trade = value; }
    }
    private com.solralio.tradeplatform.commons.protobufs.RequestListAutoTradeHistory _request_list_auto_trade_history;

    [global::ProtoBuf.ProtoMemberAttribute(3501, IsRequired = false, Name=@"request_list_auto_trade_history", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [DefaultValue(null)]
    public com.solralio.tradeplatform.commons.protobufs.RequestListAutoTradeHistory request_list_auto_trade_history
    {
      get { return _request_list_auto_trade_history; }
      set { _request_list_auto_trade_history = value; }
    }
    private com.solralio.tradeplatform.commons.protobufs.RequestBalanceOperation _request_balance_operation;

    /// <summary>
    /// Highest tag in the message: 3701 &lt;&lt; 3 | 2 = 29610, a three-byte key sent as AA E7 01;
    /// a new member numbered above 16383 would need a four-byte key.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(3701, IsRequired = false, Name=@"request_balance_operation", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [DefaultValue(null)]
    public com.solralio.tradeplatform.commons.protobufs.RequestBalanceOperation request_balance_operation
    {
      get { return _request_balance_operation; }
      set { _request_balance_operation = value; }
    }
    /// <summary>
    /// Holds fields whose tags none of the members above declare, so a Request that is read and
    /// then written again still carries them. The storage is created on first need when
    /// GetExtensionObject is called with createIfMissing true, and it stays null while no unknown
    /// field has been seen.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}

#pragma warning restore CS1591, CS0612, CS3021
