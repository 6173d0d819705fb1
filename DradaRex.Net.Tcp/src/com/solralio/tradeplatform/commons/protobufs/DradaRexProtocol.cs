/*
 * Declares five protobuf-net enums that give names to the integer codes carried in serialized
 * messages: request and response kinds, instrument trade modes, execution styles, sub-account
 * allocation types and binary option kinds. Every member has a ProtoEnum attribute whose Name and
 * Value repeat its C# name and number, so the number in code and the number on the wire are the
 * same. The types hold no state and run no logic. The numbers, not the order in the source, are
 * the contract, so renumbering a member changes what any peer using the same schema reads.
 */
namespace com.solralio.tradeplatform.commons.protobufs
{
  /// <summary>
  /// Codes for each kind of request or response. Values run from 1 to 60, with 31, 32 and 43
  /// unused. No member is 0, so default(RequestResponseType) is an unnamed value. The members are
  /// not listed in numeric order, so find a code by its value rather than by its position.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"RequestResponseType")]
  public enum RequestResponseType
  {
    /// <summary>
    /// Every value in this enum lies between 1 and 60, so as a protobuf varint each one encodes in
    /// a single byte; a varint stays one byte up to 127.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"ERROR", Value=1)]
    ERROR = 1,
    [global::ProtoBuf.ProtoEnum(Name=@"USER_INFO", Value=2)]
    USER_INFO = 2,
    [global::ProtoBuf.ProtoEnum(Name=@"CHANGE_USER_INFO", Value=3)]
    CHANGE_USER_INFO = 3,
    [global::ProtoBuf.ProtoEnum(Name=@"ACCOUNT_INFO", Value=4)]
    ACCOUNT_INFO = 4,
    [global::ProtoBuf.ProtoEnum(Name=@"CURRENCY_INFO", Value=5)]
    CURRENCY_INFO = 5,
    [global::ProtoBuf.ProtoEnum(Name=@"INSTRUMENT_INFO", Value=6)]
    INSTRUMENT_INFO = 6,
    [global::ProtoBuf.ProtoEnum(Name=@"QUOTATION_HISTORY", Value=7)]
    QUOTATION_HISTORY = 7,
    [global::ProtoBuf.ProtoEnum(Name=@"POSITION_INFO", Value=8)]
    POSITION_INFO = 8,
    [global::ProtoBuf.ProtoEnum(Name=@"OPEN_ORDER", Value=9)]
    OPEN_ORDER = 9,
    [global::ProtoBuf.ProtoEnum(Name=@"CLOSE_ORDER", Value=10)]
    CLOSE_ORDER = 10,
    /// <summary>
    /// This pending-order group is declared as 20, 23, 21, 22, so source position does not track
    /// the number. Adding a member between these lines does not shift any existing value.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"PENDING_ORDER", Value=20)]
    PENDING_ORDER = 20,
    [global::ProtoBuf.ProtoEnum(Name=@"UPDATE_PENDING_ORDER", Value=23)]
    UPDATE_PENDING_ORDER = 23,
    [global::ProtoBuf.ProtoEnum(Name=@"REMOVE_PENDING_ORDER", Value=21)]
    REMOVE_PENDING_ORDER = 21,
    [global::ProtoBuf.ProtoEnum(Name=@"LIST_PENDING_ORDERS", Value=22)]
    LIST_PENDING_ORDERS = 22,
    /// <summary>
    /// UPDATE_POSITION_ORDER is 19, although it is declared after the pending-order members
    /// numbered 20 to 23 and before REDIRECT at 11.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"UPDATE_POSITION_ORDER", Value=19)]
    UPDATE_POSITION_ORDER = 19,
    [global::ProtoBuf.ProtoEnum(Name=@"REDIRECT", Value=11)]
    REDIRECT = 11,
    [global::ProtoBuf.ProtoEnum(Name=@"AUTHENTICATE", Value=12)]
    AUTHENTICATE = 12,
    [global::ProtoBuf.ProtoEnum(Name=@"TICK", Value=13)]
    TICK = 13,
    [global::ProtoBuf.ProtoEnum(Name=@"OPERATIONS_LOG", Value=14)]
    OPERATIONS_LOG = 14,
    [global::ProtoBuf.ProtoEnum(Name=@"LIST_CLOBS", Value=15)]
    LIST_CLOBS = 15,
    [global::ProtoBuf.ProtoEnum(Name=@"LOAD_CLOB", Value=16)]
    LOAD_CLOB = 16,
    [global::ProtoBuf.ProtoEnum(Name=@"SAVE_CLOB", Value=17)]
    SAVE_CLOB = 17,
    [global::ProtoBuf.ProtoEnum(Name=@"DELETE_CLOB", Value=18)]
    DELETE_CLOB = 18,
    [global::ProtoBuf.ProtoEnum(Name=@"CREATE_DEMO_USER", Value=24)]
    CREATE_DEMO_USER = 24,
    [global::ProtoBuf.ProtoEnum(Name=@"PUT_CLIENT_LOG_ENTRY", Value=25)]
    PUT_CLIENT_LOG_ENTRY = 25,
    [global::ProtoBuf.ProtoEnum(Name=@"CREATE_SUB_ACCOUNT", Value=26)]
    CREATE_SUB_ACCOUNT = 26,
    [global::ProtoBuf.ProtoEnum(Name=@"UPDATE_SUB_ACCOUNT", Value=27)]
    UPDATE_SUB_ACCOUNT = 27,
    [global::ProtoBuf.ProtoEnum(Name=@"DEPOSIT_SUB_ACCOUNT", Value=28)]
    DEPOSIT_SUB_ACCOUNT = 28,
    [global::ProtoBuf.ProtoEnum(Name=@"DELETE_SUB_ACCOUNT", Value=29)]
    DELETE_SUB_ACCOUNT = 29,
    [global::ProtoBuf.ProtoEnum(Name=@"LIST_SUB_ACCOUNTS", Value=30)]
    LIST_SUB_ACCOUNTS = 30,
    /// <summary>
    /// The numbering jumps here: LIST_SUB_ACCOUNT_POSITIONS is 33 after 30, then 46 and 47, and
    /// then drops back to 34 for ON_BEHALF_AUTHENTICATE. Check the whole list before choosing a
    /// number for a new member.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"LIST_SUB_ACCOUNT_POSITIONS", Value=33)]
    LIST_SUB_ACCOUNT_POSITIONS = 33,
    [global::ProtoBuf.ProtoEnum(Name=@"LIST_SUB_POSITIONS", Value=46)]
    LIST_SUB_POSITIONS = 46,
    [global::ProtoBuf.ProtoEnum(Name=@"UPDATE_ALLOCATION_AND_SUBACCOUNTS", Value=47)]
    UPDATE_ALLOCATION_AND_SUBACCOUNTS = 47,
    [global::ProtoBuf.ProtoEnum(Name=@"ON_BEHALF_AUTHENTICATE", Value=34)]
    ON_BEHALF_AUTHENTICATE = 34,
    [global::ProtoBuf.ProtoEnum(Name=@"ON_BEHALF_CREATE_DEMO_USER", Value=35)]
    ON_BEHALF_CREATE_DEMO_USER = 35,
    [global::ProtoBuf.ProtoEnum(Name=@"START_ENCRYPTION", Value=36)]
    START_ENCRYPTION = 36,
    [global::ProtoBuf.ProtoEnum(Name=@"CHANGE_PASSWORD", Value=37)]
    CHANGE_PASSWORD = 37,
    [global::ProtoBuf.ProtoEnum(Name=@"SERVER_INFO", Value=38)]
    SERVER_INFO = 38,
    [global::ProtoBuf.ProtoEnum(Name=@"BINARY_OPTIONS_INSTRUMENT_INFO", Value=39)]
    BINARY_OPTIONS_INSTRUMENT_INFO = 39,
    [global::ProtoBuf.ProtoEnum(Name=@"BINARY_OPTIONS_EXPIRATION_INFO", Value=40)]
    BINARY_OPTIONS_EXPIRATION_INFO = 40,
    [global::ProtoBuf.ProtoEnum(Name=@"BINARY_OPTIONS_OPEN_ORDER", Value=41)]
    BINARY_OPTIONS_OPEN_ORDER = 41,
    [global::ProtoBuf.ProtoEnum(Name=@"BINARY_OPTIONS_POSITION_INFO", Value=42)]
    BINARY_OPTIONS_POSITION_INFO = 42,
    /// <summary>
    /// BINARY_OPTIONS_MANUAL_CLOSE is 49, placed between 42 and 44. 43 appears nowhere in this
    /// enum.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"BINARY_OPTIONS_MANUAL_CLOSE", Value=49)]
    BINARY_OPTIONS_MANUAL_CLOSE = 49,
    [global::ProtoBuf.ProtoEnum(Name=@"DEALER_PROPOSAL", Value=44)]
    DEALER_PROPOSAL = 44,
    [global::ProtoBuf.ProtoEnum(Name=@"CLIENT_DEALER_CONFIRMATION", Value=45)]
    CLIENT_DEALER_CONFIRMATION = 45,
    [global::ProtoBuf.ProtoEnum(Name=@"LIST_MAT_LOG", Value=48)]
    LIST_MAT_LOG = 48,
    [global::ProtoBuf.ProtoEnum(Name=@"BINARY_OPTIONS_PENDING_ORDERS", Value=50)]
    BINARY_OPTIONS_PENDING_ORDERS = 50,
    [global::ProtoBuf.ProtoEnum(Name=@"BINARY_OPTIONS_OPEN_PENDING_ORDER", Value=51)]
    BINARY_OPTIONS_OPEN_PENDING_ORDER = 51,
    [global::ProtoBuf.ProtoEnum(Name=@"BINARY_OPTIONS_REMOVE_PENDING_ORDER", Value=52)]
    BINARY_OPTIONS_REMOVE_PENDING_ORDER = 52,
    [global::ProtoBuf.ProtoEnum(Name=@"LOGOUT", Value=53)]
    LOGOUT = 53,
    [global::ProtoBuf.ProtoEnum(Name=@"HEARTBEAT", Value=54)]
    HEARTBEAT = 54,
    [global::ProtoBuf.ProtoEnum(Name=@"AUTOTRADES_LIST_AUTOTRADES", Value=55)]
    AUTOTRADES_LIST_AUTOTRADES = 55,
    [global::ProtoBuf.ProtoEnum(Name=@"AUTOTRADES_OPERATE_AUTOTRADE", Value=56)]
    AUTOTRADES_OPERATE_AUTOTRADE = 56,
    [global::ProtoBuf.ProtoEnum(Name=@"AUTOTRADES_LIST_TRADEHISTORY", Value=57)]
    AUTOTRADES_LIST_TRADEHISTORY = 57,
    [global::ProtoBuf.ProtoEnum(Name=@"AUTOCHARTIS_ANALYTICS_INFO", Value=58)]
    AUTOCHARTIS_ANALYTICS_INFO = 58,
    [global::ProtoBuf.ProtoEnum(Name=@"BALANCE_OPERATION", Value=59)]
    BALANCE_OPERATION = 59,
    /// <summary>
    /// RESERVED14 holds the highest value, 60. A new member needs a number not already used
    /// anywhere above, and because the order is not numeric, the last line does not show the
    /// largest free value. Remember to add a comma after this line first.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"RESERVED14", Value=60)]
    RESERVED14 = 60
  }
  
  /// <summary>
  /// Three trade modes numbered 1 to 3. No member is 0, so an uninitialized field of this type
  /// holds a value that matches no name.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"InstrumentTradeMode")]
  public enum InstrumentTradeMode
  {
    /// <summary>
    /// READ_ONLY, CLOSE_ONLY and FULL_ACCESS use the explicit values 1, 2 and 3. A peer reads these
    /// numbers, so the names can change without breaking the wire format, but the values cannot.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"READ_ONLY", Value=1)]
    READ_ONLY = 1,
    [global::ProtoBuf.ProtoEnum(Name=@"CLOSE_ONLY", Value=2)]
    CLOSE_ONLY = 2,
    [global::ProtoBuf.ProtoEnum(Name=@"FULL_ACCESS", Value=3)]
    FULL_ACCESS = 3
  }
  
  /// <summary>
  /// Three execution styles numbered 1 to 3. As with InstrumentTradeMode, no member is 0, so
  /// default(InstrumentExecution) is unnamed.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"InstrumentExecution")]
  public enum InstrumentExecution
  {
    [global::ProtoBuf.ProtoEnum(Name=@"REQUEST", Value=1)]
    REQUEST = 1,
    [global::ProtoBuf.ProtoEnum(Name=@"INSTANT", Value=2)]
    INSTANT = 2,
    [global::ProtoBuf.ProtoEnum(Name=@"MARKET", Value=3)]
    MARKET = 3
  }
  
  /// <summary>
  /// Allocation types for sub-accounts. This is the one enum here that names 0 (UNKNOWN), so
  /// default(SubAccountAllocationType) maps to a declared member.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"SubAccountAllocationType")]
  public enum SubAccountAllocationType
  {
    /// <summary>
    /// UNKNOWN is 0, the value C# gives a new field or array element of this type.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"UNKNOWN", Value=0)]
    UNKNOWN = 0,
    [global::ProtoBuf.ProtoEnum(Name=@"FREE_MARGIN", Value=1)]
    FREE_MARGIN = 1,
    [global::ProtoBuf.ProtoEnum(Name=@"LOTS", Value=2)]
    LOTS = 2,
    [global::ProtoBuf.ProtoEnum(Name=@"BALANCE", Value=3)]
    BALANCE = 3,
    [global::ProtoBuf.ProtoEnum(Name=@"EQUITY", Value=4)]
    EQUITY = 4,
    [global::ProtoBuf.ProtoEnum(Name=@"PERCENT", Value=5)]
    PERCENT = 5,
    [global::ProtoBuf.ProtoEnum(Name=@"TRADE_FOLLOWER", Value=6)]
    TRADE_FOLLOWER = 6,
    [global::ProtoBuf.ProtoEnum(Name=@"MIRROR_TRADING", Value=7)]
    MIRROR_TRADING = 7,
    [global::ProtoBuf.ProtoEnum(Name=@"TRADE_COPY", Value=8)]
    TRADE_COPY = 8,
    /// <summary>
    /// EQUITY_PL, LOTS_PL and BALANCE_PL are 9 to 11 and follow the same plain ascending order as
    /// the earlier members, so here the source order does match the numbers.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"EQUITY_PL", Value=9)]
    EQUITY_PL = 9,
    [global::ProtoBuf.ProtoEnum(Name=@"LOTS_PL", Value=10)]
    LOTS_PL = 10,
    [global::ProtoBuf.ProtoEnum(Name=@"BALANCE_PL", Value=11)]
    BALANCE_PL = 11,
    [global::ProtoBuf.ProtoEnum(Name=@"BALANCE_POST_TRADE", Value=12)]
    BALANCE_POST_TRADE = 12,
    [global::ProtoBuf.ProtoEnum(Name=@"EQUITY_POST_TRADE", Value=13)]
    EQUITY_POST_TRADE = 13,
    /// <summary>
    /// The number in each SATRESERVED name is 6 less than its value: SATRESERVED08 is 14 and
    /// SATRESERVED14 is 20. Match by Value, not by the digits in the name.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"SATRESERVED08", Value=14)]
    SATRESERVED08 = 14,
    [global::ProtoBuf.ProtoEnum(Name=@"SATRESERVED09", Value=15)]
    SATRESERVED09 = 15,
    [global::ProtoBuf.ProtoEnum(Name=@"SATRESERVED10", Value=16)]
    SATRESERVED10 = 16,
    [global::ProtoBuf.ProtoEnum(Name=@"SATRESERVED11", Value=17)]
    SATRESERVED11 = 17,
    [global::ProtoBuf.ProtoEnum(Name=@"SATRESERVED12", Value=18)]
    SATRESERVED12 = 18,
    [global::ProtoBuf.ProtoEnum(Name=@"SATRESERVED13", Value=19)]
    SATRESERVED13 = 19,
    /// <summary>
    /// SATRESERVED14 is 20, the highest value in this enum. Entries 14 to 20 are all declared, so a
    /// new member needs 21 or above, or 1 to 13 only if the existing one there is removed.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"SATRESERVED14", Value=20)]
    SATRESERVED14 = 20
  }
  
  /// <summary>
  /// Binary option kinds. Named kinds run 1 to 7, reserved slots 8 to 30, and BO_KIND_UNKNOWN is
  /// -1. No member is 0, so default(ExtendedBinaryOptionsKind) is unnamed and is not
  /// BO_KIND_UNKNOWN.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"ExtendedBinaryOptionsKind")]
  public enum ExtendedBinaryOptionsKind
  {
    /// <summary>
    /// BO_KIND_UNKNOWN is the only negative value in this file. Protobuf encodes an int32 enum as a
    /// varint sign-extended to 64 bits, so -1 takes ten bytes on the wire, while every other member
    /// here takes one.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"BO_KIND_UNKNOWN", Value=-1)]
    BO_KIND_UNKNOWN = -1,
    /// <summary>
    /// UP through RANGE use 1 to 7 in declaration order, so here the source position and the value
    /// agree.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"UP", Value=1)]
    UP = 1,
    [global::ProtoBuf.ProtoEnum(Name=@"DOWN", Value=2)]
    DOWN = 2,
    [global::ProtoBuf.ProtoEnum(Name=@"BIG", Value=3)]
    BIG = 3,
    [global::ProtoBuf.ProtoEnum(Name=@"SMALL", Value=4)]
    SMALL = 4,
    [global::ProtoBuf.ProtoEnum(Name=@"EVEN", Value=5)]
    EVEN = 5,
    [global::ProtoBuf.ProtoEnum(Name=@"ODD", Value=6)]
    ODD = 6,
    [global::ProtoBuf.ProtoEnum(Name=@"RANGE", Value=7)]
    RANGE = 7,
    /// <summary>
    /// From here on, the number in each BO_KIND_RESERVED name equals its value: BO_KIND_RESERVED_08
    /// is 8 and BO_KIND_RESERVED_30 is 30.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"BO_KIND_RESERVED_08", Value=8)]
    BO_KIND_RESERVED_08 = 8,
    [global::ProtoBuf.ProtoEnum(Name=@"BO_KIND_RESERVED_09", Value=9)]
    BO_KIND_RESERVED_09 = 9,
    [global::ProtoBuf.ProtoEnum(Name=@"BO_KIND_RESERVED_10", Value=10)]
    BO_KIND_RESERVED_10 = 10,
    [global::ProtoBuf.ProtoEnum(Name=@"BO_KIND_RESERVED_11", Value=11)]
    BO_KIND_RESERVED_11 = 11,
    [global::ProtoBuf.ProtoEnum(Name=@"BO_KIND_RESERVED_12", Value=12)]
    BO_KIND_RESERVED_12 = 12,
    [global::ProtoBuf.ProtoEnum(Name=@"BO_KIND_RESERVED_13", Value=13)]
    BO_KIND_RESERVED_13 = 13,
    [global::ProtoBuf.ProtoEnum(Name=@"BO_KIND_RESERVED_14", Value=14)]
    BO_KIND_RESERVED_14 = 14,
    [global::ProtoBuf.ProtoEnum(Name=@"BO_KIND_RESERVED_15", Value=15)]
    BO_KIND_RESERVED_15 = 15,
    [global::ProtoBuf.ProtoEnum(Name=@"BO_KIND_RESERVED_16", Value=16)]
    BO_KIND_RESERVED_16 = 16,
    [global::ProtoBuf.ProtoEnum(Name=@"BO_KIND_RESERVED_17", Value=17)]
    BO_KIND_RESERVED_17 = 17,
    [global::ProtoBuf.ProtoEnum(Name=@"BO_KIND_RESERVED_18", Value=18)]
    BO_KIND_RESERVED_18 = 18,
    [global::ProtoBuf.ProtoEnum(Name=@"BO_KIND_RESERVED_19", Value=19)]
    BO_KIND_RESERVED_19 = 19,
    [global::ProtoBuf.ProtoEnum(Name=@"BO_KIND_RESERVED_20", Value=20)]
    BO_KIND_RESERVED_20 = 20,
    [global::ProtoBuf.ProtoEnum(Name=@"BO_KIND_RESERVED_21", Value=21)]
    BO_KIND_RESERVED_21 = 21,
    [global::ProtoBuf.ProtoEnum(Name=@"BO_KIND_RESERVED_22", Value=22)]
    BO_KIND_RESERVED_22 = 22,
    [global::ProtoBuf.ProtoEnum(Name=@"BO_KIND_RESERVED_23", Value=23)]
    BO_KIND_RESERVED_23 = 23,
    [global::ProtoBuf.ProtoEnum(Name=@"BO_KIND_RESERVED_24", Value=24)]
    BO_KIND_RESERVED_24 = 24,
    [global::ProtoBuf.ProtoEnum(Name=@"BO_KIND_RESERVED_25", Value=25)]
    BO_KIND_RESERVED_25 = 25,
    [global::ProtoBuf.ProtoEnum(Name=@"BO_KIND_RESERVED_26", Value=26)]
    BO_KIND_RESERVED_26 = 26,
    [global::ProtoBuf.ProtoEnum(Name=@"BO_KIND_RESERVED_27", Value=27)]
    BO_KIND_RESERVED_27 = 27,
    [global::ProtoBuf.ProtoEnum(Name=@"BO_KIND_RESERVED_28", Value=28)]
    BO_KIND_RESERVED_28 = 28,
    [global::ProtoBuf.ProtoEnum(Name=@"BO_KIND_RESERVED_29", Value=29)]
    BO_KIND_RESERVED_29 = 29,
    /// <summary>
    /// BO_KIND_RESERVED_30 is the highest value and the last entry. Every value from 1 to 30 is
    /// taken, so a new kind needs 31 or above, or must take over one of the reserved slots.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"BO_KIND_RESERVED_30", Value=30)]
    BO_KIND_RESERVED_30 = 30
  }
  
}
