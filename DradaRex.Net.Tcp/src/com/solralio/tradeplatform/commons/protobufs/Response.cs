/*
 * Defines the reply envelope exchanged as a protobuf-net message. request_id and a required
 * response_type lead, followed by an optional error and one nullable slot per kind of reply
 * payload, each bound to its own tag. Only non-null slots and non-default optional values reach
 * the wire, so the tag present identifies the payload. Setters only store values: setting one slot
 * never clears another, and nothing here ties response_type to the filled slot. Fields with
 * undeclared tags are kept in extension storage so they survive decoding and re-encoding. The
 * nested ResponseError holds a numeric code and text.
 */
namespace com.solralio.tradeplatform.commons.protobufs
{
    [global::ProtoBuf.ProtoContract(Name = @"Response")]
    public class Response : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Backing field for tag 1. It starts at 0, which equals its DefaultValue, so a fresh
        /// instance writes no request_id at all.
        /// </summary>
        private long _request_id;
        /// <summary>
        /// Starts at the enum's zero value. Because the member is required, it is still written,
        /// unlike the optional fields below it.
        /// </summary>
        private RequestResponseType _response_type;
        /// <summary>
        /// Initialized to the same empty string its DefaultValue names, so a fresh instance omits
        /// tag 3 from the wire instead of writing an empty string.
        /// </summary>
        private string _on_behalf_of_session_id = "";
        /// <summary>
        /// Every slot from here down starts null, matching its DefaultValue(null). A slot left null
        /// contributes no bytes to the encoded message.
        /// </summary>
        private Response.ResponseError _response_error = null;
        private ResponseUserInfo _response_user_info = null;
        private ResponseChangeUserInfo _response_change_user_info = null;
        private ResponseAccountInfo _response_account_info = null;
        private ResponseCurrencyInfo _response_currency_info = null;
        private ResponseInstrumentInfo _response_instrument_info = null;
        private ResponseQuotationHistory _response_quotation_history = null;
        private ResponsePositionInfo _response_position_info = null;
        private ResponseListSubPositions _response_list_sub_positions = null;
        private ResponseOpenOrder _response_open_order = null;
        private ResponseCloseOrder _response_close_order = null;
        private ResponsePendingOrder _response_pending_order = null;
        private ResponseUpdatePendingOrder _response_update_pending_order = null;
        private ResponseRemovePendingOrder _response_remove_pending_order = null;
        private ResponseListPendingOrders _response_list_pending_orders = null;
        private ResponseUpdatePositionOrder _response_update_position_order = null;
        private ResponseRedirect _response_redirect = null;
        private ResponseAuthenticate _response_authenticate = null;
        private ResponseTick _response_tick = null;
        private ResponseOperationsLog _response_operations_log = null;
        private ResponseListClobItems _response_list_clob_items = null;
        private ResponseLoadClobItem _response_load_clob_item = null;
        private ResponseSaveClobItem _response_save_clob_item = null;
        private ResponseDeleteClobItem _response_delete_clob_item = null;
        private ResponseCreateDemouser _response_create_demo_user = null;
        private ResponsePutClientLogEntry _response_put_client_log_entry = null;
        private ResponseCreateSubAccount _response_create_sub_account = null;
        private ResponseUpdateSubAccount _response_update_sub_account = null;
        private ResponseDepositSubAccount _response_deposit_sub_account = null;
        private ResponseDeleteSubAccount _response_delete_sub_account = null;
        private ResponseListSubAccounts _response_list_sub_accounts = null;
        private ResponseListSubAccountPositions _response_list_sub_account_positions = null;
        /// <summary>
        /// Same type as _response_authenticate but a separate slot. A receiver can tell the two
        /// apart only by tag, 1200 versus 3200.
        /// </summary>
        private ResponseAuthenticate _response_on_behalf_authenticate = null;
        /// <summary>
        /// Shares ResponseCreateDemouser with _response_create_demo_user. Tag 2400 versus 3300
        /// decides which of the two properties a decoded payload lands in.
        /// </summary>
        private ResponseCreateDemouser _response_on_behalf_create_demo_user = null;
        private ResponseStartEncryption _response_start_encryption = null;
        private ResponseChangePassword _response_change_password = null;
        private ResponseServerInfo _response_server_info = null;
        private ResponseBinaryOptionsInstrumentInfo _response_binary_options_instrument_info = null;
        private ResponseBinaryOptionsExpirationInfo _response_binary_options_expiration_info = null;
        private ResponseBinaryOptionsOpenPosition _response_binary_options_open_position = null;
        private ResponseBinaryOptionsPositionsInfo _response_binary_options_positions_info = null;
        private ResponseBinaryOptionsManualClose _response_binary_options_manual_close = null;
        private ResponseBinaryOptionsOpenPendingOrder _response_binary_open_pending_order = null;
        private ResponseBinaryOptionsRemovePendingOrder _response_binary_options_remove_pending_order = null;
        private ResponseBinaryOptionsListPendingOrders _response_binary_options_list_pending_orders = null;
        private ResponseDealerProposal _response_dealer_proposal = null;
        private ResponseUpdateAllocationAndSubAccounts _response_update_allocation_and_subaccounts = null;
        private ResponseListMatLog _response_list_mat_log = null;
        private ResponseLogout _response_logout = null;
        private ResponseListAutoTrades _response_list_auto_trades = null;
        private ResponseOperateAutoTrade _response_operate_auto_trade = null;
        private ResponseListAutoTradeHistory _response_list_auto_trade_history = null;
        private ResponseAutochartistAnalyticsInfo _response_autochartist_analytics_info = null;
        private ResponseBalanceOperation _response_balance_operation = null;
        /// <summary>
        /// Holds fields whose tags this class does not declare. It is created lazily through
        /// GetExtensionObject at the end of the class.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// Tag 1 with varint wire type gives the key byte (1 &lt;&lt; 3) | 0 = 0x08, so request_id
        /// 5 encodes as 08 05. TwosComplement writes negatives as ten-byte varints, so -1 costs
        /// eleven bytes with its key. A value of 0 is not written at all.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"request_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long request_id
        {
            get { return _request_id; }
            set { _request_id = value; }
        }

        /// <summary>
        /// Required, so it is written even when equal to the enum's default value. Its key is (2
        /// &lt;&lt; 3) | 0 = 16, the single byte 0x10.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"response_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public RequestResponseType response_type
        {
            get { return _response_type; }
            set { _response_type = value; }
        }

        /// <summary>
        /// Tag 3, length-delimited, with key (3 &lt;&lt; 3) | 2 = 0x1A. A two-character ASCII value
        /// is written as 1A 02 followed by its two UTF-8 bytes, while the empty default is skipped.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"on_behalf_of_session_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string on_behalf_of_session_id
        {
            get { return _on_behalf_of_session_id; }
            set { _on_behalf_of_session_id = value; }
        }

        /// <summary>
        /// Tag 100 gives key (100 &lt;&lt; 3) | 2 = 802, which needs two varint bytes, A2 06. Tags
        /// 16 to 2047 each cost two key bytes; lower tags cost one.
        /// </summary>
        [global::ProtoBuf.ProtoMember(100, IsRequired = false, Name=@"response_error", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public Response.ResponseError response_error
        {
            // Plain pass-through: assigning an error leaves every payload slot as it was, so a
            // payload set earlier on the same instance is still encoded alongside the error.
            get { return _response_error; }
            set { _response_error = value; }
        }

        /// <summary>
        /// Sub-messages are written length-prefixed. The key (200 &lt;&lt; 3) | 2 = 1602 encodes as
        /// C2 0C, followed by the payload's byte length and then the payload itself.
        /// </summary>
        [global::ProtoBuf.ProtoMember(200, IsRequired = false, Name=@"response_user_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ResponseUserInfo response_user_info
        {
            get { return _response_user_info; }
            set { _response_user_info = value; }
        }

        /// <summary>
        /// Payload slots are spaced 100 tags apart, leaving unused numbers between them. A tag that
        /// peers decode by cannot be renumbered or reused without breaking decoding on the other
        /// side.
        /// </summary>
        [global::ProtoBuf.ProtoMember(300, IsRequired = false, Name=@"response_change_user_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ResponseChangeUserInfo response_change_user_info
        {
            get { return _response_change_user_info; }
            set { _response_change_user_info = value; }
        }

        [global::ProtoBuf.ProtoMember(400, IsRequired = false, Name=@"response_account_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ResponseAccountInfo response_account_info
        {
            get { return _response_account_info; }
            set { _response_account_info = value; }
        }

        [global::ProtoBuf.ProtoMember(500, IsRequired = false, Name=@"response_currency_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ResponseCurrencyInfo response_currency_info
        {
            get { return _response_currency_info; }
            set { _response_currency_info = value; }
        }

        [global::ProtoBuf.ProtoMember(600, IsRequired = false, Name=@"response_instrument_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ResponseInstrumentInfo response_instrument_info
        {
            get { return _response_instrument_info; }
            set { _response_instrument_info = value; }
        }

        [global::ProtoBuf.ProtoMember(700, IsRequired = false, Name=@"response_quotation_history", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ResponseQuotationHistory response_quotation_history
        {
            get { return _response_quotation_history; }
            set { _response_quotation_history = value; }
        }

        [global::ProtoBuf.ProtoMember(800, IsRequired = false, Name=@"response_position_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ResponsePositionInfo response_position_info
        {
            get { return _response_position_info; }
            set { _response_position_info = value; }
        }

        /// <summary>
        /// Tag 801 is the one slot placed between the hundreds, directly after 800. Numbers need
        /// not follow the 100 spacing, only stay unique within this message.
        /// </summary>
        [global::ProtoBuf.ProtoMember(801, IsRequired = false, Name=@"response_list_sub_positions", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ResponseListSubPositions response_list_sub_positions
        {
            get { return _response_list_sub_positions; }
            set { _response_list_sub_positions = value; }
        }

        [global::ProtoBuf.ProtoMember(900, IsRequired = false, Name=@"response_open_order", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ResponseOpenOrder response_open_order
        {
            get { return _response_open_order; }
            set { _response_open_order = value; }
        }

        /// <summary>
        /// Declaration order here does not set wire order, because protobuf-net writes members
        /// sorted by tag. Tags 1100 to 1900, declared further down, still go out before 2000.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1000, IsRequired = false, Name=@"response_close_order", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ResponseCloseOrder response_close_order
        {
            get { return _response_close_order; }
            set { _response_close_order = value; }
        }

        /// <summary>
        /// Tag 2000 is the highest payload tag whose key still fits in two bytes: 2000 × 8 + 2 =
        /// 16002, under the 16384 limit of a two-byte varint.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2000, IsRequired = false, Name=@"response_pending_order", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ResponsePendingOrder response_pending_order
        {
            get { return _response_pending_order; }
            set { _response_pending_order = value; }
        }

        /// <summary>
        /// Declared ahead of 2100 and 2200 but carrying tag 2300. Its key, 18402, takes three
        /// bytes, and it is encoded after those two because its tag is higher.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2300, IsRequired = false, Name=@"response_update_pending_order", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ResponseUpdatePendingOrder response_update_pending_order
        {
            get { return _response_update_pending_order; }
            set { _response_update_pending_order = value; }
        }

        /// <summary>
        /// 2100 × 8 + 2 = 16802 passes 16384, so from this tag upward every key takes three bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2100, IsRequired = false, Name=@"response_remove_pending_order", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ResponseRemovePendingOrder response_remove_pending_order
        {
            get { return _response_remove_pending_order; }
            set { _response_remove_pending_order = value; }
        }

        [global::ProtoBuf.ProtoMember(2200, IsRequired = false, Name=@"response_list_pending_orders", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ResponseListPendingOrders response_list_pending_orders
        {
            get { return _response_list_pending_orders; }
            set { _response_list_pending_orders = value; }
        }

        /// <summary>
        /// Tag 1900 is declared after the 2000-range slots, yet on the wire it follows 1800 and
        /// precedes them.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1900, IsRequired = false, Name=@"response_update_position_order", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ResponseUpdatePositionOrder response_update_position_order
        {
            get { return _response_update_position_order; }
            set { _response_update_position_order = value; }
        }

        [global::ProtoBuf.ProtoMember(1100, IsRequired = false, Name=@"response_redirect", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ResponseRedirect response_redirect
        {
            get { return _response_redirect; }
            set { _response_redirect = value; }
        }

        /// <summary>
        /// Plain authentication result. The slot at 3200 uses the same type, so code reading a
        /// reply must choose the property by tag, not by type.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1200, IsRequired = false, Name=@"response_authenticate", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ResponseAuthenticate response_authenticate
        {
            get { return _response_authenticate; }
            set { _response_authenticate = value; }
        }

        [global::ProtoBuf.ProtoMember(1300, IsRequired = false, Name=@"response_tick", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ResponseTick response_tick
        {
            get { return _response_tick; }
            set { _response_tick = value; }
        }

        /// <summary>
        /// Every payload tag from 100 through 2000, this one included, encodes its key in two
        /// bytes. Only the declared tag decides that, not the position in this class.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1400, IsRequired = false, Name=@"response_operations_log", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ResponseOperationsLog response_operations_log
        {
            get { return _response_operations_log; }
            set { _response_operations_log = value; }
        }

        [global::ProtoBuf.ProtoMember(1500, IsRequired = false, Name=@"response_list_clob_items", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ResponseListClobItems response_list_clob_items
        {
            get { return _response_list_clob_items; }
            set { _response_list_clob_items = value; }
        }

        [global::ProtoBuf.ProtoMember(1600, IsRequired = false, Name=@"response_load_clob_item", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ResponseLoadClobItem response_load_clob_item
        {
            get { return _response_load_clob_item; }
            set { _response_load_clob_item = value; }
        }

        [global::ProtoBuf.ProtoMember(1700, IsRequired = false, Name=@"response_save_clob_item", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ResponseSaveClobItem response_save_clob_item
        {
            get { return _response_save_clob_item; }
            set { _response_save_clob_item = value; }
        }

        [global::ProtoBuf.ProtoMember(1800, IsRequired = false, Name=@"response_delete_clob_item", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ResponseDeleteClobItem response_delete_clob_item
        {
            get { return _response_delete_clob_item; }
            set { _response_delete_clob_item = value; }
        }

        /// <summary>
        /// Tag 2400. Its twin at 3300 has the same type, and a payload decoded from either tag
        /// lands only in the property bound to that tag.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2400, IsRequired = false, Name=@"response_create_demo_user", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ResponseCreateDemouser response_create_demo_user
        {
            get { return _response_create_demo_user; }
            set { _response_create_demo_user = value; }
        }

        [global::ProtoBuf.ProtoMember(2500, IsRequired = false, Name=@"response_put_client_log_entry", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ResponsePutClientLogEntry response_put_client_log_entry
        {
            get { return _response_put_client_log_entry; }
            set { _response_put_client_log_entry = value; }
        }

        /// <summary>
        /// Tags 2600 to 3100 form one consecutive run. Each is its own optional slot, so several
        /// can be filled in one message and the serializer writes them all.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2600, IsRequired = false, Name=@"response_create_sub_account", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ResponseCreateSubAccount response_create_sub_account
        {
            get { return _response_create_sub_account; }
            set { _response_create_sub_account = value; }
        }

        [global::ProtoBuf.ProtoMember(2700, IsRequired = false, Name=@"response_update_sub_account", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ResponseUpdateSubAccount response_update_sub_account
        {
            get { return _response_update_sub_account; }
            set { _response_update_sub_account = value; }
        }

        [global::ProtoBuf.ProtoMember(2800, IsRequired = false, Name=@"response_deposit_sub_account", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ResponseDepositSubAccount response_deposit_sub_account
        {
            get { return _response_deposit_sub_account; }
            set { _response_deposit_sub_account = value; }
        }

        [global::ProtoBuf.ProtoMember(2900, IsRequired = false, Name=@"response_delete_sub_account", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ResponseDeleteSubAccount response_delete_sub_account
        {
            get { return _response_delete_sub_account; }
            set { _response_delete_sub_account = value; }
        }

        [global::ProtoBuf.ProtoMember(3000, IsRequired = false, Name=@"response_list_sub_accounts", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ResponseListSubAccounts response_list_sub_accounts
        {
            get { return _response_list_sub_accounts; }
            set { _response_list_sub_accounts = value; }
        }

        [global::ProtoBuf.ProtoMember(3100, IsRequired = false, Name=@"response_list_sub_account_positions", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ResponseListSubAccountPositions response_list_sub_account_positions
        {
            get { return _response_list_sub_account_positions; }
            set { _response_list_sub_account_positions = value; }
        }

        /// <summary>
        /// Tag 3200 shares ResponseAuthenticate with tag 1200. Nothing in this class links it to
        /// on_behalf_of_session_id at tag 3; each is set independently.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3200, IsRequired = false, Name=@"response_on_behalf_authenticate", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ResponseAuthenticate response_on_behalf_authenticate
        {
            get { return _response_on_behalf_authenticate; }
            set { _response_on_behalf_authenticate = value; }
        }

        /// <summary>
        /// Tag 3300, paired by type with tag 2400; the tag alone separates the two on the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3300, IsRequired = false, Name=@"response_on_behalf_create_demo_user", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ResponseCreateDemouser response_on_behalf_create_demo_user
        {
            get { return _response_on_behalf_create_demo_user; }
            set { _response_on_behalf_create_demo_user = value; }
        }

        /// <summary>
        /// Tags 3400 to 3600 stay in the three-byte key range. Like every slot here, this class
        /// only stores them for the serializer and never reads them itself.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3400, IsRequired = false, Name=@"response_start_encryption", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ResponseStartEncryption response_start_encryption
        {
            get { return _response_start_encryption; }
            set { _response_start_encryption = value; }
        }

        [global::ProtoBuf.ProtoMember(3500, IsRequired = false, Name=@"response_change_password", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ResponseChangePassword response_change_password
        {
            get { return _response_change_password; }
            set { _response_change_password = value; }
        }

        [global::ProtoBuf.ProtoMember(3600, IsRequired = false, Name=@"response_server_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ResponseServerInfo response_server_info
        {
            get { return _response_server_info; }
            set { _response_server_info = value; }
        }

        /// <summary>
        /// These slots run from 3700 to 4000 and then from 4400 to 4700, with 4100 to 4300 declared
        /// after them. Wire order follows the tags, not this listing.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3700, IsRequired = false, Name=@"response_binary_options_instrument_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ResponseBinaryOptionsInstrumentInfo response_binary_options_instrument_info
        {
            get { return _response_binary_options_instrument_info; }
            set { _response_binary_options_instrument_info = value; }
        }

        [global::ProtoBuf.ProtoMember(3800, IsRequired = false, Name=@"response_binary_options_expiration_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ResponseBinaryOptionsExpirationInfo response_binary_options_expiration_info
        {
            get { return _response_binary_options_expiration_info; }
            set { _response_binary_options_expiration_info = value; }
        }

        [global::ProtoBuf.ProtoMember(3900, IsRequired = false, Name=@"response_binary_options_open_position", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ResponseBinaryOptionsOpenPosition response_binary_options_open_position
        {
            get { return _response_binary_options_open_position; }
            set { _response_binary_options_open_position = value; }
        }

        [global::ProtoBuf.ProtoMember(4000, IsRequired = false, Name=@"response_binary_options_positions_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ResponseBinaryOptionsPositionsInfo response_binary_options_positions_info
        {
            get { return _response_binary_options_positions_info; }
            set { _response_binary_options_positions_info = value; }
        }

        /// <summary>
        /// Tag 4400 is declared before 4100 to 4300. Its key, 4400 × 8 + 2 = 35202, takes three
        /// bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4400, IsRequired = false, Name=@"response_binary_options_manual_close", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ResponseBinaryOptionsManualClose response_binary_options_manual_close
        {
            get { return _response_binary_options_manual_close; }
            set { _response_binary_options_manual_close = value; }
        }

        [global::ProtoBuf.ProtoMember(4500, IsRequired = false, Name=@"response_binary_open_pending_order", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ResponseBinaryOptionsOpenPendingOrder response_binary_open_pending_order
        {
            get { return _response_binary_open_pending_order; }
            set { _response_binary_open_pending_order = value; }
        }

        [global::ProtoBuf.ProtoMember(4600, IsRequired = false, Name=@"response_binary_options_remove_pending_order", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ResponseBinaryOptionsRemovePendingOrder response_binary_options_remove_pending_order
        {
            get { return _response_binary_options_remove_pending_order; }
            set { _response_binary_options_remove_pending_order = value; }
        }

        [global::ProtoBuf.ProtoMember(4700, IsRequired = false, Name=@"response_binary_options_list_pending_orders", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ResponseBinaryOptionsListPendingOrders response_binary_options_list_pending_orders
        {
            get { return _response_binary_options_list_pending_orders; }
            set { _response_binary_options_list_pending_orders = value; }
        }

        /// <summary>
        /// Tag 4100 is declared after 4700, but it is encoded between 4000 and 4400.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4100, IsRequired = false, Name=@"response_dealer_proposal", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ResponseDealerProposal response_dealer_proposal
        {
            get { return _response_dealer_proposal; }
            set { _response_dealer_proposal = value; }
        }

        [global::ProtoBuf.ProtoMember(4200, IsRequired = false, Name=@"response_update_allocation_and_subaccounts", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ResponseUpdateAllocationAndSubAccounts response_update_allocation_and_subaccounts
        {
            get { return _response_update_allocation_and_subaccounts; }
            set { _response_update_allocation_and_subaccounts = value; }
        }

        [global::ProtoBuf.ProtoMember(4300, IsRequired = false, Name=@"response_list_mat_log", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ResponseListMatLog response_list_mat_log
        {
            get { return _response_list_mat_log; }
            set { _response_list_mat_log = value; }
        }

        /// <summary>
        /// Tag 4800 resumes the ascending run after the 4100 to 4300 block.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4800, IsRequired = false, Name=@"response_logout", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ResponseLogout response_logout
        {
            get { return _response_logout; }
            set { _response_logout = value; }
        }

        [global::ProtoBuf.ProtoMember(4900, IsRequired = false, Name=@"response_list_auto_trades", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ResponseListAutoTrades response_list_auto_trades
        {
            get { return _response_list_auto_trades; }
            set { _response_list_auto_trades = value; }
        }

        [global::ProtoBuf.ProtoMember(5000, IsRequired = false, Name=@"response_operate_auto_trade", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ResponseOperateAutoTrade response_operate_auto_trade
        {
            get { return _response_operate_auto_trade; }
            set { _response_operate_auto_trade = value; }
        }

        [global::ProtoBuf.ProtoMember(5100, IsRequired = false, Name=@"response_list_auto_trade_history", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ResponseListAutoTradeHistory response_list_auto_trade_history
        {
            get { return _response_list_auto_trade_history; }
            set { _response_list_auto_trade_history = value; }
        }

        [global::ProtoBuf.ProtoMember(5200, IsRequired = false, Name=@"response_autochartist_analytics_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ResponseAutochartistAnalyticsInfo response_autochartist_analytics_info
        {
            get { return _response_autochartist_analytics_info; }
            set { _response_autochartist_analytics_info = value; }
        }

        /// <summary>
        /// Highest tag in the message. Its key, 5300 × 8 + 2 = 42402, still takes three bytes
        /// because it stays below 2097152, where four-byte varints begin.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5300, IsRequired = false, Name=@"response_balance_operation", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ResponseBalanceOperation response_balance_operation
        {
            get { return _response_balance_operation; }
            set { _response_balance_operation = value; }
        }

        /// <summary>
        /// Explicit IExtensible implementation used by protobuf-net. With createIfMissing true, it
        /// creates the store on first use; with false, it returns null when no unknown field has
        /// been kept.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        /// <summary>
        /// Error payload carried at tag 100 of Response. It is a separate contract with its own
        /// extension store, so unknown fields inside the error stay with the error object.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"ResponseError")]
        public class ResponseError : global::ProtoBuf.IExtensible
        {
            /// <summary>
            /// No initializers here: error_id starts at 0 and error_description at null until
            /// assigned or decoded.
            /// </summary>
            private long _error_id;
            private string _error_description;
            private global::ProtoBuf.IExtension extensionObject;

            /// <summary>
            /// Required, so error_id 0 is still written, as 08 00. TwosComplement makes any
            /// negative code a ten-byte varint.
            /// </summary>
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"error_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public long error_id
            {
                get { return _error_id; }
                set { _error_id = value; }
            }

            /// <summary>
            /// Required, tag 2, length-delimited with key 0x12. An empty description is written as
            /// 12 00 rather than skipped.
            /// </summary>
            [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"error_description", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string error_description
            {
                get { return _error_description; }
                set { _error_description = value; }
            }

            /// <summary>
            /// Same lazy extension handling as the outer class, but over this instance's own field.
            /// </summary>
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
            }
        }
    }
}
