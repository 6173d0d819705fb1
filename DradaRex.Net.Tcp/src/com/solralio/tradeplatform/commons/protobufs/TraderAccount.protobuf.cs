/*
 * Declares protobuf-net message contracts for account records, an account operations log, demo
 * user creation and password change; the classes hold data and contain no logic beyond property
 * access. The ProtoMember tag number on each property fixes its binary identity. Property names
 * and declaration order do not affect the bytes, so peers stay compatible only while tags and
 * value types stay the same. ResponseAccountInfo and ResponseOperationsLog wrap lists of
 * AccountInfo and AccountLogEntryInfo, and RequestOperationsLog filters on the AccountLogEntryType
 * values that AccountLogEntryInfo declares. Each class implements IExtensible, so fields read from
 * the wire that no property claims are kept in an extension object and written back out when the
 * object is serialized again.
 */
using pb = global::ProtoBuf;
namespace com.solralio.tradeplatform.commons.protobufs {
  
  /// <summary>
  /// Holds one account's figures and settings. Tags 1 and 3 to 10 are IsRequired, so protobuf-net
  /// writes them even when they are 0 or false. Currency (tag 2) and tags 11 to 19 and 21 to 27 are
  /// optional and are written only when they differ from their DefaultValue. Tag 20 is a list.
  /// </summary>
  [global::ProtoBuf.ProtoContractAttribute(Name=@"AccountInfo")]
  public class AccountInfo : global::ProtoBuf.IExtensible {
    /// <summary>
    /// protobuf-net uses the parameterless constructor to create the instance before it assigns
    /// decoded fields, so any field missing from the stream keeps its initializer value.
    /// </summary>
    public AccountInfo() {}
    
    private long _id;
    /// <summary>
    /// TwosComplement writes the long as a plain varint. A value of 127 takes 1 byte and
    /// long.MaxValue takes 9, but any negative value, for example -1, takes 10 bytes because all 64
    /// sign-extended bits are encoded.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long id
    {
      get { return _id; }
      set { _id = value; }
    }
    /// <summary>
    /// The initializer and the DefaultValue are both the empty string, so an empty currency is not
    /// written and an absent tag 2 reads back as the empty string. If the two ever differed, an
    /// omitted value would decode as the initializer instead of the value the sender held.
    /// </summary>
    private string _currency = "";
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"currency", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string currency
    {
      get { return _currency; }
      set { _currency = value; }
    }
    /// <summary>
    /// Equity and the required longs that follow are always written, so a receiver gets an explicit
    /// 0 rather than an absent field. A negative value costs 10 bytes under this encoding.
    /// </summary>
    private long _equity;
    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true, Name=@"equity", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long equity
    {
      get { return _equity; }
      set { _equity = value; }
    }
    private long _leverage;
    [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = true, Name=@"leverage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long leverage
    {
      get { return _leverage; }
      set { _leverage = value; }
    }
    private long _balance;
    [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = true, Name=@"balance", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long balance
    {
      get { return _balance; }
      set { _balance = value; }
    }
    private long _margin;
    [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = true, Name=@"margin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long margin
    {
      get { return _margin; }
      set { _margin = value; }
    }
    private long _free_margin;
    [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = true, Name=@"free_margin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long free_margin
    {
      get { return _free_margin; }
      set { _free_margin = value; }
    }
    private long _margin_level;
    [global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = true, Name=@"margin_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long margin_level
    {
      get { return _margin_level; }
      set { _margin_level = value; }
    }
    private bool _demo;
    /// <summary>
    /// A required bool is always written as a one-byte varint, 0 or 1, after its tag, so false
    /// still adds 2 bytes to the message.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(9, IsRequired = true, Name=@"demo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool demo
    {
      get { return _demo; }
      set { _demo = value; }
    }
    
    /// <summary>
    /// Written as the enum's numeric wire value, 1 to 3, in a varint. MarginState has no member
    /// with value 0, so a new AccountInfo holds 0 here, which names none of the states, until it is
    /// assigned.
    /// </summary>
    private AccountInfo.MarginState _margin_state;
    [global::ProtoBuf.ProtoMemberAttribute(10, IsRequired = true, Name=@"margin_state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public AccountInfo.MarginState margin_state
    {
      get { return _margin_state; }
      set { _margin_state = value; }
    }

      /// <summary>
      /// From here the optional members are declared out of tag order (11, 17, 20, 18, 19, 21, 22,
      /// 23, 12, ...). protobuf-net orders members by tag number, so moving a declaration changes
      /// nothing on the wire, but changing a tag number does.
      /// </summary>
      private bool _master_account = default(bool);
		[global::ProtoBuf.ProtoMemberAttribute(11, IsRequired = false, Name=@"master_account", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
      public bool master_account
      {
          get { return _master_account; }
          set { _master_account = value; }
      }
		/// <summary>
		/// Starts as UNKNOWN, matching its DefaultValue. An UNKNOWN value is therefore never
		/// written, and a message without tag 17 reads back as UNKNOWN.
		/// </summary>
		private SubAccountAllocationType _sub_account_allocation_type = SubAccountAllocationType.UNKNOWN;
		[global::ProtoBuf.ProtoMemberAttribute(17, IsRequired = false, Name=@"sub_account_allocation_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(SubAccountAllocationType.UNKNOWN)]
      public SubAccountAllocationType sub_account_allocation_type
      {
          get { return _sub_account_allocation_type; }
          set { _sub_account_allocation_type = value; }
      }
      /// <summary>
      /// A readonly field behind a getter-only property: protobuf-net adds each decoded element to
      /// this existing list instead of replacing it. Merging into an instance that already holds
      /// items therefore appends to them. The list is not packed, so each element is written under
      /// its own tag 20.
      /// </summary>
      private readonly global::System.Collections.Generic.List<SubAccountAllocationType> _available_sub_account_allocation_types = new global::System.Collections.Generic.List<SubAccountAllocationType>();
      [global::ProtoBuf.ProtoMemberAttribute(20, Name=@"available_sub_account_allocation_types", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public global::System.Collections.Generic.List<SubAccountAllocationType> available_sub_account_allocation_types
      {
          get { return _available_sub_account_allocation_types; }
      }

      /// <summary>
      /// An optional long defaulting to 0. A value of 0 is not written, so a receiver sees 0 both
      /// when the sender held 0 and when the field was omitted.
      /// </summary>
      private long _subaccount_percent_or_lot = default(long);
		[global::ProtoBuf.ProtoMemberAttribute(18, IsRequired = false, Name=@"subaccount_percent_or_lot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(long))]
      public long subaccount_percent_or_lot
      {
          get { return _subaccount_percent_or_lot; }
          set { _subaccount_percent_or_lot = value; }
      }
      /// <summary>
      /// Starts true, with DefaultValue(true), so only false is written and a message without tag
      /// 19 reads back as true. If the initializer became false while the DefaultValue stayed true,
      /// a sender's true would be omitted and decode as false.
      /// </summary>
      private bool _enabled = true;
		[global::ProtoBuf.ProtoMemberAttribute(19, IsRequired = false, Name=@"enabled", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(true)]
      public bool enabled
      {
          get { return _enabled; }
          set { _enabled = value; }
      }
      /// <summary>
      /// This and the following optional bools start false and are written only when true. An
      /// absent tag reads back as false.
      /// </summary>
      private bool _precise_mode = default(bool);
		[global::ProtoBuf.ProtoMemberAttribute(21, IsRequired = false, Name=@"precise_mode", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
      public bool precise_mode
      {
          get { return _precise_mode; }
          set { _precise_mode = value; }
      }
      private bool _enforce_full_allocation = default(bool);
		[global::ProtoBuf.ProtoMemberAttribute(22, IsRequired = false, Name=@"enforce_full_allocation", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
      public bool enforce_full_allocation
      {
          get { return _enforce_full_allocation; }
          set { _enforce_full_allocation = value; }
      }
      private bool _prohibit_sub_account_close_positions = default(bool);
		[global::ProtoBuf.ProtoMemberAttribute(23, IsRequired = false, Name=@"prohibit_sub_account_close_positions", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
      public bool prohibit_sub_account_close_positions
      {
          get { return _prohibit_sub_account_close_positions; }
          set { _prohibit_sub_account_close_positions = value; }
      }
      /// <summary>
      /// Tag 12 is declared after tag 23, but it is still written between tags 11 and 13 because
      /// tag order governs the output.
      /// </summary>
      private string _description = "";
		[global::ProtoBuf.ProtoMemberAttribute(12, IsRequired = false, Name=@"description", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
      public string description
      {
          get { return _description; }
          set { _description = value; }
      }
      /// <summary>
      /// The optional long defaults to 0. A negative credit is written as a 10-byte varint, the
      /// same as the required longs.
      /// </summary>
      private long _credit = default(long);
		[global::ProtoBuf.ProtoMemberAttribute(13, IsRequired = false, Name=@"credit", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(long))]
      public long credit
      {
          get { return _credit; }
          set { _credit = value; }
      }
      private bool _account_readonly = default(bool);
		[global::ProtoBuf.ProtoMemberAttribute(14, IsRequired = false, Name=@"account_readonly", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
      public bool account_readonly
      {
          get { return _account_readonly; }
          set { _account_readonly = value; }
      }
      /// <summary>
      /// Like enabled, this starts true with DefaultValue(true). Only false goes on the wire as tag
      /// 15, and a missing tag 15 decodes as true.
      /// </summary>
      private bool _enable_trailing_stops = true;
		[global::ProtoBuf.ProtoMemberAttribute(15, IsRequired = false, Name=@"enable_trailing_stops", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(true)]
      public bool enable_trailing_stops
      {
          get { return _enable_trailing_stops; }
          set { _enable_trailing_stops = value; }
      }
      private bool _enable_expiration_pending_orders = default(bool);
		[global::ProtoBuf.ProtoMemberAttribute(16, IsRequired = false, Name=@"enable_expiration_pending_orders", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
      public bool enable_expiration_pending_orders
      {
          get { return _enable_expiration_pending_orders; }
          set { _enable_expiration_pending_orders = value; }
      }
      private string _payment_address = "";
		[global::ProtoBuf.ProtoMemberAttribute(24, IsRequired = false, Name=@"payment_address", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
      public string payment_address
      {
          get { return _payment_address; }
          set { _payment_address = value; }
      }
      /// <summary>
      /// The Name value is used for schema and text naming only. The binary encoding carries tag
      /// 25, so renaming the property or the Name does not break existing binary peers.
      /// </summary>
      private long _currencyMultiplier = default(long);
		[global::ProtoBuf.ProtoMemberAttribute(25, IsRequired = false, Name=@"currencyMultiplier", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(long))]
      public long currencyMultiplier
      {
          get { return _currencyMultiplier; }
          set { _currencyMultiplier = value; }
      }
      private long _moneyPrecision = default(long);
		[global::ProtoBuf.ProtoMemberAttribute(26, IsRequired = false, Name=@"moneyPrecision", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(long))]
      public long moneyPrecision
      {
          get { return _moneyPrecision; }
          set { _moneyPrecision = value; }
      }
      private string _extra_code = "";
      [global::ProtoBuf.ProtoMemberAttribute(27, IsRequired = false, Name=@"extra_code", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
      public string extra_code
      {
          get { return _extra_code; }
          set { _extra_code = value; }
      }

    /// <summary>
    /// Holds fields from the wire whose tags no property claims, for example a tag 28 sent by
    /// another peer, so that serializing this object again writes them back out. It stays null
    /// until an extension object is requested with createIfMissing set to true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// This is an explicit interface implementation, so it is reachable only through an IExtensible
    /// reference. The field is passed by ref so the library helper can create the extension object
    /// and store it here on first use.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    /// <summary>
    /// ProtoEnum Value fixes each member's wire number. The C# value and the wire value are kept
    /// equal here, and changing either one changes what existing peers decode.
    /// </summary>
    [global::ProtoBuf.ProtoContractAttribute(Name=@"MarginState")]
    public enum MarginState
    {
      
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"OK", Value=1)]
      OK = 1,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"MARGIN_CALL", Value=2)]
      MARGIN_CALL = 2,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"STOP_OUT", Value=3)]
      STOP_OUT = 3
    }
  
  }

  /// <summary>
  /// Wraps any number of AccountInfo records under repeated tag 1. Each record is written as a
  /// length-prefixed nested message, and an empty list writes nothing, so an empty response encodes
  /// as zero bytes apart from any extension data.
  /// </summary>
  [global::ProtoBuf.ProtoContractAttribute(Name=@"ResponseAccountInfo")]
  public class ResponseAccountInfo : global::ProtoBuf.IExtensible {
    public ResponseAccountInfo() {}
    
    private readonly global::System.Collections.Generic.List<AccountInfo> _accounts_info = new global::System.Collections.Generic.List<AccountInfo>();
    [global::ProtoBuf.ProtoMemberAttribute(1, Name=@"accounts_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<AccountInfo> accounts_info
    {
      get { return _accounts_info; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Represents one operations-log entry. It has required entry_id, balance, timestamp and
  /// operation_type fields, plus optional nested messages that stay null unless their tags arrive.
  /// Nothing in the class ties which nested message is set to operation_type, so a reader must
  /// null-check each one.
  /// </summary>
  [global::ProtoBuf.ProtoContractAttribute(Name=@"AccountLogEntryInfo")]
  public class AccountLogEntryInfo : global::ProtoBuf.IExtensible {
    public AccountLogEntryInfo() {}
    
    private long _entry_id;
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name=@"entry_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long entry_id
    {
      get { return _entry_id; }
      set { _entry_id = value; }
    }
    private long _balance;
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name=@"balance", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long balance
    {
      get { return _balance; }
      set { _balance = value; }
    }
    private long _timestamp;
    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true, Name=@"timestamp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long timestamp
    {
      get { return _timestamp; }
      set { _timestamp = value; }
    }
    
    /// <summary>
    /// A required enum with wire values 1 to 9, 16 and 17. A new instance holds 0, which names no
    /// member, until it is assigned.
    /// </summary>
    private AccountLogEntryInfo.AccountLogEntryType _operation_type;
    [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = true, Name=@"operation_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public AccountLogEntryInfo.AccountLogEntryType operation_type
    {
      get { return _operation_type; }
      set { _operation_type = value; }
    }
    /// <summary>
    /// The field has no initializer but still starts at 0, which matches its DefaultValue. A zero
    /// change is therefore omitted and reads back as 0.
    /// </summary>
    private long _balance_change;
    [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name=@"balance_change", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long balance_change
    {
      get { return _balance_change; }
      set { _balance_change = value; }
    }
    /// <summary>
    /// For these nested messages, DefaultValue(null) means a null reference is not written and an
    /// absent tag leaves the property null. A non-null value is written length-prefixed under its
    /// tag, and every nested field travels inside that prefix.
    /// </summary>
    private ResponseOpenOrder _response_open_order = null;
    [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name=@"response_open_order", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public ResponseOpenOrder response_open_order
    {
      get { return _response_open_order; }
      set { _response_open_order = value; }
    }
    private ResponseCloseOrder _response_close_order = null;
    [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = false, Name=@"response_close_order", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public ResponseCloseOrder response_close_order
    {
      get { return _response_close_order; }
      set { _response_close_order = value; }
    }
    private ResponseUpdatePositionOrder _response_update_position_order = null;
    [global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = false, Name=@"response_update_position_order", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public ResponseUpdatePositionOrder response_update_position_order
    {
      get { return _response_update_position_order; }
      set { _response_update_position_order = value; }
    }
    private PendingOrder _pending_order = null;
    [global::ProtoBuf.ProtoMemberAttribute(9, IsRequired = false, Name=@"pending_order", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PendingOrder pending_order
    {
      get { return _pending_order; }
      set { _pending_order = value; }
    }

      /// <summary>
      /// Tag 13 is declared before tags 10 to 12, but it is written after them. Both strings here
      /// start empty and are omitted when empty.
      /// </summary>
      private string _client_log_entry_type_override = "";
		[global::ProtoBuf.ProtoMemberAttribute(13, IsRequired = false, Name=@"client_log_entry_type_override", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
      public string client_log_entry_type_override
      {
          get { return _client_log_entry_type_override; }
          set { _client_log_entry_type_override = value; }
      }
      private string _client_log_entry = "";
		[global::ProtoBuf.ProtoMemberAttribute(10, IsRequired = false, Name=@"client_log_entry", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
      public string client_log_entry
      {
          get { return _client_log_entry; }
          set { _client_log_entry = value; }
      }
      /// <summary>
      /// These two are further nested messages under tags 11 and 12, following the same
      /// null-means-absent rule as the members above.
      /// </summary>
      private ResponseBinaryOptionsOpenPosition _response_binary_options_open_position = null;
		[global::ProtoBuf.ProtoMemberAttribute(11, IsRequired = false, Name=@"response_binary_options_open_position", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
      public ResponseBinaryOptionsOpenPosition response_binary_options_open_position
      {
          get { return _response_binary_options_open_position; }
          set { _response_binary_options_open_position = value; }
      }
      private BinaryOptionsPositionInfo _binary_options_closed_position = null;
		[global::ProtoBuf.ProtoMemberAttribute(12, IsRequired = false, Name=@"binary_options_closed_position", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
      public BinaryOptionsPositionInfo binary_options_closed_position
      {
          get { return _binary_options_closed_position; }
          set { _binary_options_closed_position = value; }
      }

    /// <summary>
    /// This works as in AccountInfo: it keeps unclaimed tags from decoded log entries so they
    /// survive a read and a rewrite.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    /// <summary>
    /// UPDATE_PENDING_ORDER (8) is declared before REMOVE_PENDING_ORDER (7). Only the numbers
    /// matter on the wire and in comparisons, so moving members is harmless but renumbering is not.
    /// No member uses the values 10 to 15.
    /// </summary>
    [global::ProtoBuf.ProtoContractAttribute(Name=@"AccountLogEntryType")]
    public enum AccountLogEntryType
    {
      
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"DEPOSIT", Value=1)]
      DEPOSIT = 1,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"OPEN_ORDER", Value=2)]
      OPEN_ORDER = 2,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"CLOSE_ORDER", Value=3)]
      CLOSE_ORDER = 3,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"PARTIAL_CLOSE_ORDER", Value=4)]
      PARTIAL_CLOSE_ORDER = 4,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"UPDATE_ORDER", Value=5)]
      UPDATE_ORDER = 5,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"PENDING_ORDER", Value=6)]
      PENDING_ORDER = 6,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"UPDATE_PENDING_ORDER", Value=8)]
      UPDATE_PENDING_ORDER = 8,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"REMOVE_PENDING_ORDER", Value=7)]
      REMOVE_PENDING_ORDER = 7,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"CLIENT_LOG_ENTRY", Value=9)]
      CLIENT_LOG_ENTRY = 9,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"BINARY_OPTIONS_OPEN_ORDER", Value=16)]
      BINARY_OPTIONS_OPEN_ORDER = 16,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"BINARY_OPTIONS_CLOSE_ORDER", Value=17)]
      BINARY_OPTIONS_CLOSE_ORDER = 17
    }
  
  }

  /// <summary>
  /// Count is required and is always written. The two timestamps default to 0 and are omitted when
  /// 0, so a receiver cannot tell an explicit 0 bound from an unset one.
  /// </summary>
  [global::ProtoBuf.ProtoContractAttribute(Name=@"RequestOperationsLog")]
  public class RequestOperationsLog : global::ProtoBuf.IExtensible {
    public RequestOperationsLog() {}
    
    private long _count;
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name=@"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long count
    {
      get { return _count; }
      set { _count = value; }
    }
    private long _start_timestamp = default(long);
    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"start_timestamp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long start_timestamp
    {
      get { return _start_timestamp; }
      set { _start_timestamp = value; }
    }
    private long _stop_timestamp = default(long);
    [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name=@"stop_timestamp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long stop_timestamp
    {
      get { return _stop_timestamp; }
      set { _stop_timestamp = value; }
    }
    /// <summary>
    /// A repeated enum that is not packed. Each value is written as its own tag 5 varint, so
    /// [DEPOSIT, CLOSE_ORDER] becomes two entries carrying 1 and 3, and an empty list writes
    /// nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<AccountLogEntryInfo.AccountLogEntryType> _include_filter = new global::System.Collections.Generic.List<AccountLogEntryInfo.AccountLogEntryType>();
    [global::ProtoBuf.ProtoMemberAttribute(5, Name=@"include_filter", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<AccountLogEntryInfo.AccountLogEntryType> include_filter
    {
      get { return _include_filter; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Account_id (tag 2) is declared before operations_log (tag 1), but the log entries are written
  /// first because output follows tag order.
  /// </summary>
  [global::ProtoBuf.ProtoContractAttribute(Name=@"ResponseOperationsLog")]
  public class ResponseOperationsLog : global::ProtoBuf.IExtensible {
    public ResponseOperationsLog() {}
    
    private long _account_id = default(long);
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"account_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long account_id
    {
      get { return _account_id; }
      set { _account_id = value; }
    }
    /// <summary>
    /// A getter-only list, so decoding appends entries in wire order to the existing list. Each
    /// entry is written as a length-prefixed AccountLogEntryInfo.
    /// </summary>
    private readonly global::System.Collections.Generic.List<AccountLogEntryInfo> _operations_log = new global::System.Collections.Generic.List<AccountLogEntryInfo>();
    [global::ProtoBuf.ProtoMemberAttribute(1, Name=@"operations_log", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<AccountLogEntryInfo> operations_log
    {
      get { return _operations_log; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Login, password and email are required and have no initializer, so they start as null. The
  /// optional strings start as the empty string and are omitted while empty.
  /// </summary>
  [global::ProtoBuf.ProtoContractAttribute(Name=@"RequestCreateDemouser")]
  public class RequestCreateDemouser : global::ProtoBuf.IExtensible {
    public RequestCreateDemouser() {}
    
    private string _login;
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name=@"login", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string login
    {
      get { return _login; }
      set { _login = value; }
    }
    private string _password;
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name=@"password", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string password
    {
      get { return _password; }
      set { _password = value; }
    }
    private string _email;
    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true, Name=@"email", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string email
    {
      get { return _email; }
      set { _email = value; }
    }
    private string _mt4Group_hint = "";
    [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name=@"mt4Group_hint", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string mt4Group_hint
    {
      get { return _mt4Group_hint; }
      set { _mt4Group_hint = value; }
    }
    private bool _mat_account = default(bool);
    [global::ProtoBuf.ProtoMemberAttribute(10, IsRequired = false, Name=@"mat_account", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool mat_account
    {
      get { return _mat_account; }
      set { _mat_account = value; }
    }
    private string _client_connection_string = "";
    [global::ProtoBuf.ProtoMemberAttribute(11, IsRequired = false, Name=@"client_connection_string", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string client_connection_string
    {
      get { return _client_connection_string; }
      set { _client_connection_string = value; }
    }
    /// <summary>
    /// Initial_deposit and leverage default to 0 and are not written when 0. Tag 7 is declared
    /// after tags 10 and 11, which has no effect on the output.
    /// </summary>
    private long _initial_deposit = default(long);
    [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = false, Name=@"initial_deposit", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long initial_deposit
    {
      get { return _initial_deposit; }
      set { _initial_deposit = value; }
    }
    private long _leverage = default(long);
    [global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = false, Name=@"leverage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long leverage
    {
      get { return _leverage; }
      set { _leverage = value; }
    }

      private string _currency = "";
		[global::ProtoBuf.ProtoMemberAttribute(9, IsRequired = false, Name=@"currency", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
      public string currency
      {
          get { return _currency; }
          set { _currency = value; }
      }
      private string _extra_code = "";
		[global::ProtoBuf.ProtoMemberAttribute(12, IsRequired = false, Name=@"extra_code", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
      public string extra_code
      {
          get { return _extra_code; }
          set { _extra_code = value; }
      }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Response is the only required field. The other fields are optional, omitted when empty or 0,
  /// and read back as the empty string or 0 when absent.
  /// </summary>
  [global::ProtoBuf.ProtoContractAttribute(Name=@"ResponseCreateDemouser")]
  public class ResponseCreateDemouser : global::ProtoBuf.IExtensible {
    public ResponseCreateDemouser() {}
    
    /// <summary>
    /// ResponseCreateDemouserType has no member with value 0, so a new instance holds 0 here, which
    /// names neither ERROR nor USER_CREATED, until it is assigned.
    /// </summary>
    private ResponseCreateDemouser.ResponseCreateDemouserType _response;
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name=@"response", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ResponseCreateDemouser.ResponseCreateDemouserType response
    {
      get { return _response; }
      set { _response = value; }
    }
    private string _login = "";
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"login", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string login
    {
      get { return _login; }
      set { _login = value; }
    }
    private string _mt_login = "";
    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"mt_login", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string mt_login
    {
      get { return _mt_login; }
      set { _mt_login = value; }
    }
    private string _password = "";
    [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name=@"password", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string password
    {
      get { return _password; }
      set { _password = value; }
    }
    private string _email = "";
    [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name=@"email", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string email
    {
      get { return _email; }
      set { _email = value; }
    }
    private string _client_version = "";
    [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name=@"client_version", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string client_version
    {
      get { return _client_version; }
      set { _client_version = value; }
    }
    private long _initial_deposit = default(long);
    [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = false, Name=@"initial_deposit", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long initial_deposit
    {
      get { return _initial_deposit; }
      set { _initial_deposit = value; }
    }
    private long _leverage = default(long);
    [global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = false, Name=@"leverage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long leverage
    {
      get { return _leverage; }
      set { _leverage = value; }
    }

      private string _currency = "";
		[global::ProtoBuf.ProtoMemberAttribute(9, IsRequired = false, Name=@"currency", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
      public string currency
      {
          get { return _currency; }
          set { _currency = value; }
      }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    /// <summary>
    /// The wire numbers are fixed by the ProtoEnum Value: ERROR is 1 and USER_CREATED is 2.
    /// </summary>
    [global::ProtoBuf.ProtoContractAttribute(Name=@"ResponseCreateDemouserType")]
    public enum ResponseCreateDemouserType
    {
      
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"ERROR", Value=1)]
      ERROR = 1,
            
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"USER_CREATED", Value=2)]
      USER_CREATED = 2
    }
  
  }

  /// <summary>
  /// All three strings are required and start as null. The class checks nothing and only carries
  /// the values to and from the wire.
  /// </summary>
  [global::ProtoBuf.ProtoContractAttribute(Name=@"RequestChangePassword")]
  public class RequestChangePassword : global::ProtoBuf.IExtensible {
    public RequestChangePassword() {}
    
    private string _login;
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name=@"login", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string login
    {
      get { return _login; }
      set { _login = value; }
    }
    private string _old_password;
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name=@"old_password", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string old_password
    {
      get { return _old_password; }
      set { _old_password = value; }
    }
    private string _new_password;
    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true, Name=@"new_password", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string new_password
    {
      get { return _new_password; }
      set { _new_password = value; }
    }
  
    /// <summary>
    /// Keeps unclaimed tags the same way as the other contracts, created on demand through the
    /// interface method below.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
