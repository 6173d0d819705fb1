/*
 * Defines protobuf-net message contracts for auto-trade operations and binary-options instrument
 * data. Each class maps its properties to numbered wire fields, which the serializer reads and
 * writes from the ProtoContract and ProtoMember attributes. The messages cover list, operate and
 * history calls and a set of server-side list, upsert, delete and trade-history calls, and they
 * nest AutoTrade, AutoTradeLogEntry and related types as embedded messages. No class holds logic:
 * the state is plain fields plus an extension slot that keeps fields with unknown tags, so
 * decoding and re-encoding a message does not drop them. Wire compatibility depends on tag numbers
 * and default values, not on member order or names.
 */
using System.Collections.Generic;

namespace com.solralio.tradeplatform.commons.protobufs {
	/// <summary>
	/// Carries the auto-trade list as one repeated field. An empty list writes no bytes, so a reply
	/// with no trades decodes to an empty list rather than null.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"ResponseListAutoTrades")]
    public  class ResponseListAutoTrades : global::ProtoBuf.IExtensible
    {
		/// <summary>
		/// The serializer creates the instance through this parameterless constructor and then
		/// assigns the fields it reads from the wire.
		/// </summary>
		public ResponseListAutoTrades() {}
		
		/// <summary>
		/// The list is created once and is readonly, and the property has no setter.
		/// Deserialization adds each decoded AutoTrade to this same instance, so callers fill it
		/// with Add rather than assigning a new list.
		/// </summary>
		private readonly global::System.Collections.Generic.List<AutoTrade> _autotrades = new global::System.Collections.Generic.List<AutoTrade>();
		[global::ProtoBuf.ProtoMember(1, Name=@"autotrades", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<AutoTrade> autotrades
		{
			get { return _autotrades; }
		}
		/// <summary>
		/// Holds fields whose tags this class does not declare. It stays null until the serializer
		/// or a caller asks for it with createIfMissing set to true.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Explicit interface implementation, reachable only through IExtensible.
		/// Extensible.GetExtensionObject creates the buffer lazily in the ref field when
		/// createIfMissing is true.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Names an Operation to apply to the auto-trade given by autotrade_id, with optional
	/// parameters, limits, symbol and candle period. The tags run from 1 to 6, but period (tag 6)
	/// is declared first. Only the numbers fix the wire layout, so reordering members changes
	/// nothing while renumbering breaks every peer.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"RequestOperateAutoTrade")]
    public  class RequestOperateAutoTrade : global::ProtoBuf.IExtensible
    {
		public RequestOperateAutoTrade() {}
		
		/// <summary>
		/// The initializer and the DefaultValue attribute agree. The serializer skips the field
		/// when it equals MINUTE1, and a reader that starts from the same initializer gets MINUTE1
		/// back when the tag is absent.
		/// </summary>
		private RequestQuotationHistory.OHLCRange _period = RequestQuotationHistory.OHLCRange.MINUTE1;
		/// <summary>
		/// TwosComplement writes the enum's numeric value as a plain varint, so OHLCRange numbers
		/// must match on both ends.
		/// </summary>
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"period", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(RequestQuotationHistory.OHLCRange.MINUTE1)]
		public RequestQuotationHistory.OHLCRange period
		{
			get { return _period; }
			set { _period = value; }
		}
		/// <summary>
		/// A request sent without setting operation is handled as COPY. COPY is the default, so it
		/// is never written, and the reader falls back to this same initializer.
		/// </summary>
		private Operation _operation = Operation.COPY;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"operation", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(Operation.COPY)]
		public Operation operation
		{
			get { return _operation; }
			set { _operation = value; }
		}
		/// <summary>
		/// Zero is the default, so an id of 0 is never put on the wire and reads back as 0. A
		/// nonzero id such as 300 is written as the varint bytes 0xAC 0x02 after the tag.
		/// </summary>
		private long _autotrade_id;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"autotrade_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(long))]
		public long autotrade_id
		{
			get { return _autotrade_id; }
			set { _autotrade_id = value; }
		}
		/// <summary>
		/// Repeated message field with no setter. Each parameter is written as its own tag-3 entry,
		/// so list order is wire order, and a reader appends the entries in that order.
		/// </summary>
		private readonly global::System.Collections.Generic.List<AutoTradeParameter> _parameters = new global::System.Collections.Generic.List<AutoTradeParameter>();
		[global::ProtoBuf.ProtoMember(3, Name=@"parameters", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<AutoTradeParameter> parameters
		{
			get { return _parameters; }
		}
		/// <summary>
		/// Null by default and omitted when null, so the reader leaves limits null when none were
		/// sent. Callers must test for null before reading its members.
		/// </summary>
		private AutoTradeLimits _limits;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"limits", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public AutoTradeLimits limits
		{
			get { return _limits; }
			set { _limits = value; }
		}
		/// <summary>
		/// The empty string is the default, so an empty symbol is omitted and reads back as an
		/// empty string rather than null.
		/// </summary>
		private string _symbol = "";
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"symbol", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string symbol
		{
			get { return _symbol; }
			set { _symbol = value; }
		}
		
		/// <summary>
		/// The wire values start at 1 and must keep their numbers. The enum has no member with
		/// value 0, so the field initializer supplies COPY as the starting value.
		/// </summary>
		[global::ProtoBuf.ProtoContract(Name=@"Operation")]
		public enum Operation
		{
			
			[global::ProtoBuf.ProtoEnum(Name=@"COPY", Value=1)]
			COPY = 1,
			[global::ProtoBuf.ProtoEnum(Name=@"UPDATE", Value=2)]
			UPDATE = 2,
			[global::ProtoBuf.ProtoEnum(Name=@"DELETE", Value=3)]
			DELETE = 3,
			[global::ProtoBuf.ProtoEnum(Name=@"START", Value=4)]
			START = 4,
			[global::ProtoBuf.ProtoEnum(Name=@"STOP", Value=5)]
			STOP = 5
		}
		
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Answers an operate request with a status kind, an optional single auto-trade in updated, and
	/// a repeated auto-trade list.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"ResponseOperateAutoTrade")]
    public  class ResponseOperateAutoTrade : global::ProtoBuf.IExtensible
    {
		public ResponseOperateAutoTrade() {}
		
		/// <summary>
		/// A reply that omits kind decodes as ERROR. Because ERROR is the default it is never
		/// written, so a reader cannot tell an explicit ERROR from a missing field.
		/// </summary>
		private ResponseOperateAutoTradeKind _kind = ResponseOperateAutoTradeKind.ERROR;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"kind", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(ResponseOperateAutoTradeKind.ERROR)]
		public ResponseOperateAutoTradeKind kind
		{
			get { return _kind; }
			set { _kind = value; }
		}
		/// <summary>
		/// Stays null unless the sender sets it. When it is null, tag 2 is left out entirely.
		/// </summary>
		private AutoTrade _updated;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"updated", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public AutoTrade updated
		{
			get { return _updated; }
			set { _updated = value; }
		}
		/// <summary>
		/// Same readonly pattern as the other lists: decoded entries are appended to this instance,
		/// and an empty list costs no bytes.
		/// </summary>
		private readonly global::System.Collections.Generic.List<AutoTrade> _autotrades = new global::System.Collections.Generic.List<AutoTrade>();
		[global::ProtoBuf.ProtoMember(3, Name=@"autotrades", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<AutoTrade> autotrades
		{
			get { return _autotrades; }
		}
		
		[global::ProtoBuf.ProtoContract(Name=@"ResponseOperateAutoTradeKind")]
		public enum ResponseOperateAutoTradeKind
		{
			
			[global::ProtoBuf.ProtoEnum(Name=@"ERROR", Value=1)]
			ERROR = 1,
			[global::ProtoBuf.ProtoEnum(Name=@"OK", Value=2)]
			OK = 2
		}
		
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Requests the operation log of one auto-trade. Both fields default to 0 and a 0 is not
	/// transmitted, so any field left unset reaches the server as 0.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"RequestListAutoTradeHistory")]
    public  class RequestListAutoTradeHistory : global::ProtoBuf.IExtensible
    {
		public RequestListAutoTradeHistory() {}
		
		private long _autotrade_id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"autotrade_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(long))]
		public long autotrade_id
		{
			get { return _autotrade_id; }
			set { _autotrade_id = value; }
		}
		/// <summary>
		/// Zero is both the initializer and the declared default, so leaving limit unset sends no
		/// tag 2 at all.
		/// </summary>
		private long _limit;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"limit", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(long))]
		public long limit
		{
			get { return _limit; }
			set { _limit = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Returns the log as repeated AutoTradeLogEntry messages, decoded in the order the sender
	/// listed them.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"ResponseListAutoTradeHistory")]
    public  class ResponseListAutoTradeHistory : global::ProtoBuf.IExtensible
    {
		public ResponseListAutoTradeHistory() {}
		
		private readonly global::System.Collections.Generic.List<AutoTradeLogEntry> _operations_log = new global::System.Collections.Generic.List<AutoTradeLogEntry>();
		[global::ProtoBuf.ProtoMember(1, Name=@"operations_log", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<AutoTradeLogEntry> operations_log
		{
			get { return _operations_log; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Declares no fields, so a fresh instance encodes to zero bytes. Only fields stored in the
	/// extension slot can add content.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"RequestAutoTradesServerList")]
    public  class RequestAutoTradesServerList : global::ProtoBuf.IExtensible
    {
		public RequestAutoTradesServerList() {}
		
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Server-side counterpart of the list reply. It uses the same tag 1 for autotrades, so both
	/// classes decode the same bytes identically.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"ResponseAutoTradesServerList")]
    public  class ResponseAutoTradesServerList : global::ProtoBuf.IExtensible
    {
		public ResponseAutoTradesServerList() {}
		
		private readonly global::System.Collections.Generic.List<AutoTrade> _autotrades = new global::System.Collections.Generic.List<AutoTrade>();
		[global::ProtoBuf.ProtoMember(1, Name=@"autotrades", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<AutoTrade> autotrades
		{
			get { return _autotrades; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Wraps the single AutoTrade to insert or update. A null autotrade is omitted, which leaves
	/// the request empty on the wire.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"RequestAutoTradesServerUpsert")]
    public  class RequestAutoTradesServerUpsert : global::ProtoBuf.IExtensible
    {
		public RequestAutoTradesServerUpsert() {}
		
		private AutoTrade _autotrade;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"autotrade", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public AutoTrade autotrade
		{
			get { return _autotrade; }
			set { _autotrade = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Returns one AutoTrade under tag 1, the same layout as the upsert request, so a reader
	/// decodes null when the field is absent.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"ResponseAutoTradesServerUpsert")]
    public  class ResponseAutoTradesServerUpsert : global::ProtoBuf.IExtensible
    {
		public ResponseAutoTradesServerUpsert() {}
		
		private AutoTrade _autotrade;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"autotrade", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public AutoTrade autotrade
		{
			get { return _autotrade; }
			set { _autotrade = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// The only field uses tag 2 and no tag 1 is declared, so peers must use tag 2 for the id. A
	/// tag-1 value from another sender would go into the extension object rather than autotrade_id.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"RequestAutoTradesServerDelete")]
    public  class RequestAutoTradesServerDelete : global::ProtoBuf.IExtensible
    {
		public RequestAutoTradesServerDelete() {}
		
		private long _autotrade_id;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"autotrade_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(long))]
		public long autotrade_id
		{
			get { return _autotrade_id; }
			set { _autotrade_id = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// success defaults to false and false is never written, so a reply without the field reads as
	/// failure.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"ResponseAutoTradesServerDelete")]
    public  class ResponseAutoTradesServerDelete : global::ProtoBuf.IExtensible
    {
		public ResponseAutoTradesServerDelete() {}
		
		private bool _success;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"success", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool success
		{
			get { return _success; }
			set { _success = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Uses the same tags, formats and defaults as RequestListAutoTradeHistory, so equal values
	/// produce identical bytes in both messages.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"RequestAutoTradesServerTradeHistory")]
    public  class RequestAutoTradesServerTradeHistory : global::ProtoBuf.IExtensible
    {
		public RequestAutoTradesServerTradeHistory() {}
		
		private long _autotrade_id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"autotrade_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(long))]
		public long autotrade_id
		{
			get { return _autotrade_id; }
			set { _autotrade_id = value; }
		}
		private long _limit;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"limit", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(long))]
		public long limit
		{
			get { return _limit; }
			set { _limit = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Carries the log under tag 1 as log_entries. The layout matches ResponseListAutoTradeHistory,
	/// even though the member names differ.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"ResponseAutoTradesServerTradeHistory")]
    public  class ResponseAutoTradesServerTradeHistory : global::ProtoBuf.IExtensible
    {
		public ResponseAutoTradesServerTradeHistory() {}
		
		private readonly global::System.Collections.Generic.List<AutoTradeLogEntry> _log_entries = new global::System.Collections.Generic.List<AutoTradeLogEntry>();
		[global::ProtoBuf.ProtoMember(1, Name=@"log_entries", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<AutoTradeLogEntry> log_entries
		{
			get { return _log_entries; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// The first three fields are marked IsRequired, so the serializer writes them even when they
	/// are 0. The other seven are optional and dropped whenever they equal their 0 or false
	/// defaults.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"BinaryOptionsExpirationInfo")]
    public  class BinaryOptionsExpirationInfo : global::ProtoBuf.IExtensible
    {
		public BinaryOptionsExpirationInfo() {}
		
		/// <summary>
		/// A required field carries no DefaultValue and is always emitted, so a value of 0 still
		/// costs a tag byte and one value byte.
		/// </summary>
		private long _period_seconds;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"period_seconds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long period_seconds
		{
			get { return _period_seconds; }
			set { _period_seconds = value; }
		}
		private long _profit_part;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"profit_part", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long profit_part
		{
			get { return _profit_part; }
			set { _profit_part = value; }
		}
		private long _loss_percent;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"loss_percent", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long loss_percent
		{
			get { return _loss_percent; }
			set { _loss_percent = value; }
		}
		private long _manual_close_commission_percent;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"manual_close_commission_percent", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(long))]
		public long manual_close_commission_percent
		{
			get { return _manual_close_commission_percent; }
			set { _manual_close_commission_percent = value; }
		}
		/// <summary>
		/// range_expiration and the four range and payout values are independent optional fields.
		/// This class applies no relation between them, such as ordering of the minimum and
		/// maximum.
		/// </summary>
		private bool _range_expiration;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"range_expiration", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool range_expiration
		{
			get { return _range_expiration; }
			set { _range_expiration = value; }
		}
		private long _range_offset;
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"range_offset", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(long))]
		public long range_offset
		{
			get { return _range_offset; }
			set { _range_offset = value; }
		}
		private long _range_min;
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"range_min", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(long))]
		public long range_min
		{
			get { return _range_min; }
			set { _range_min = value; }
		}
		private long _range_max;
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"range_max", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(long))]
		public long range_max
		{
			get { return _range_max; }
			set { _range_max = value; }
		}
		private long _payout_range_min;
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"payout_range_min", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(long))]
		public long payout_range_min
		{
			get { return _payout_range_min; }
			set { _payout_range_min = value; }
		}
		private long _payout_range_max;
		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"payout_range_max", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(long))]
		public long payout_range_max
		{
			get { return _payout_range_max; }
			set { _payout_range_max = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Describes one tradable symbol: a required name, precision and volume bounds, plus an
	/// optional id, pending-order settings, repeated expiration entries and a list of enabled
	/// extended kinds.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"BinaryOptionsInstrumentInfo")]
    public  class BinaryOptionsInstrumentInfo : global::ProtoBuf.IExtensible
    {
		public BinaryOptionsInstrumentInfo() {}
		
		/// <summary>
		/// This field is required and has no initializer, so it starts as null, unlike the
		/// empty-string symbol in RequestOperateAutoTrade. Callers set it before serializing.
		/// </summary>
		private string _symbol;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"symbol", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string symbol
		{
			get { return _symbol; }
			set { _symbol = value; }
		}
		/// <summary>
		/// -1 is the default, so -1 is omitted. This saves space because TwosComplement encodes any
		/// negative long as a ten-byte varint, while omitting the field costs nothing.
		/// </summary>
		private long _symbol_id = -1L;
		/// <summary>
		/// Tag 7 sits between tags 1 and 2 in source order. Only the number matters on the wire, so
		/// a new field needs a free tag, currently 11 or higher.
		/// </summary>
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"symbol_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(-1L)]
		public long symbol_id
		{
			get { return _symbol_id; }
			set { _symbol_id = value; }
		}
		private long _precision;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"precision", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long precision
		{
			get { return _precision; }
			set { _precision = value; }
		}
		/// <summary>
		/// The volume bounds and step are required and always sent as raw longs. No relation
		/// between them is enforced here, so consumers validate any such relation themselves.
		/// </summary>
		private long _min_volume;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"min_volume", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long min_volume
		{
			get { return _min_volume; }
			set { _min_volume = value; }
		}
		private long _max_volume;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"max_volume", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long max_volume
		{
			get { return _max_volume; }
			set { _max_volume = value; }
		}
		private long _step_volume;
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"step_volume", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long step_volume
		{
			get { return _step_volume; }
			set { _step_volume = value; }
		}
		private bool _pending_orders_enabled;
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"pending_orders_enabled", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool pending_orders_enabled
		{
			get { return _pending_orders_enabled; }
			set { _pending_orders_enabled = value; }
		}
		private long _limit_stop_level;
		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"limit_stop_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(long))]
		public long limit_stop_level
		{
			get { return _limit_stop_level; }
			set { _limit_stop_level = value; }
		}
		/// <summary>
		/// Repeated embedded messages under tag 6. Each BinaryOptionsExpirationInfo is
		/// length-prefixed and appended in list order, and an empty list writes nothing.
		/// </summary>
		private readonly global::System.Collections.Generic.List<BinaryOptionsExpirationInfo> _expiration_infos = new global::System.Collections.Generic.List<BinaryOptionsExpirationInfo>();
		[global::ProtoBuf.ProtoMember(6, Name=@"expiration_infos", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<BinaryOptionsExpirationInfo> expiration_infos
		{
			get { return _expiration_infos; }
		}
		/// <summary>
		/// An enum list with no IsPacked, so each entry is written as its own tag-8 varint. A list
		/// of three kinds costs three tag bytes plus three value bytes.
		/// </summary>
		private readonly global::System.Collections.Generic.List<ExtendedBinaryOptionsKind> _enabled_extended_operations = new global::System.Collections.Generic.List<ExtendedBinaryOptionsKind>();
		[global::ProtoBuf.ProtoMember(8, Name=@"enabled_extended_operations", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<ExtendedBinaryOptionsKind> enabled_extended_operations
		{
			get { return _enabled_extended_operations; }
		}
		/// <summary>
		/// Keeps any fields outside tags 1 to 10 that this class does not declare, so they are
		/// written back out when the instance is serialized again.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
