/*
 * Declares protobuf-net message contracts for binary options trading: a position record, open and
 * manual-close requests with their responses, instrument and expiration lists, and pending orders.
 * Each property is bound to a fixed protobuf field number through ProtoMember, and the serializer
 * matches fields by those numbers, not by member names or source order. Each optional scalar
 * member has a DefaultValue equal to its field initializer. A value equal to that default is left
 * off the wire, and an absent field reads back as the same value.
 * ResponseBinaryOptionsOpenPosition embeds a BinaryOptionsPositionInfo, and
 * ResponseBinaryOptionsPositionsInfo holds a list of them. Every class keeps fields with
 * undeclared tags in a lazily created extension object, so they survive being read and written
 * again.
 */
namespace com.solralio.tradeplatform.commons.protobufs
{
		/// <summary>
		/// Position record used alone in the open-position response and as the items of the
		/// positions-list response. Tags 1 to 8 are required and always written. Tags 9 to 22 are
		/// optional and skipped when they equal their DefaultValue. Tags 20 and 21 are declared
		/// between 10 and 11, which is harmless because only the numbers identify fields.
		/// </summary>
		[global::ProtoBuf.ProtoContract()]
		public class BinaryOptionsPositionInfo : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// Starts at LIVE to agree with the DefaultValue on type, not at the enum's zero member
			/// ERROR. A LIVE position therefore sends no type field, and a receiver that finds none
			/// keeps LIVE. Without this initializer, that receiver would read ERROR instead.
			/// </summary>
			private BinaryOptionsPositionType _type = BinaryOptionsPositionInfo.BinaryOptionsPositionType.LIVE;

			/// <summary>
			/// Required, so it is written even when zero. TwosComplement encodes the long as a
			/// plain varint: small positive values take one or two bytes, and any negative value
			/// takes ten.
			/// </summary>
			[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"position_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long position_id
			{
				get { return _position_id; }
				set { _position_id = value; }
			}
			private long _position_id;

			/// <summary>
			/// Required, so false is written rather than omitted.
			/// </summary>
			[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"up", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public bool up
			{
				get { return _up; }
				set { _up = value; }
			}
			private bool _up;

			[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"symbol", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public string symbol
			{
				get { return _symbol; }
				set { _symbol = value; }
			}
			private string _symbol;

			[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"open_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long open_time
			{
				get { return _open_time; }
				set { _open_time = value; }
			}
			private long _open_time;

			/// <summary>
			/// The class stores open_time and expire_time as given; any ordering between them is up
			/// to the code that fills them.
			/// </summary>
			[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"expire_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long expire_time
			{
				get { return _expire_time; }
				set { _expire_time = value; }
			}
			private long _expire_time;

			/// <summary>
			/// Prices travel as integers, and this class applies no scaling to them.
			/// </summary>
			[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"open_price", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long open_price
			{
				get { return _open_price; }
				set { _open_price = value; }
			}
			private long _open_price;

			[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"volume", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long volume
			{
				get { return _volume; }
				set { _volume = value; }
			}
			private long _volume;

			[global::ProtoBuf.ProtoMember(8, IsRequired = true, Name = @"potential_payout", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long potential_payout
			{
				get { return _potential_payout; }
				set { _potential_payout = value; }
			}
			private long _potential_payout;

			/// <summary>
			/// An enum with TwosComplement is written as its integer value, so peers exchange the
			/// ProtoEnum numbers below, not the member names.
			/// </summary>
			[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue(BinaryOptionsPositionInfo.BinaryOptionsPositionType.LIVE)]
			public BinaryOptionsPositionType type
			{
				get { return _type; }
				set { _type = value; }
			}

			/// <summary>
			/// A profit of exactly zero is omitted and reads back as zero, because the backing
			/// field also starts at zero. A negative profit is written as a ten-byte varint.
			/// </summary>
			[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"profit", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue((long)0)]
			public long profit
			{
				get { return _profit; }
				set { _profit = value; }
			}
			private long _profit;

			/// <summary>
			/// Tags 20 and 21 can move anywhere in the source, but renumbering them would break
			/// peers built against the current tags.
			/// </summary>
			[global::ProtoBuf.ProtoMember(20, IsRequired = false, Name = @"range_price_min", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue((long)0)]
			public long range_price_min
			{
				get { return _range_price_min; }
				set { _range_price_min = value; }
			}
			private long _range_price_min;

			[global::ProtoBuf.ProtoMember(21, IsRequired = false, Name = @"range_price_max", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue((long)0)]
			public long range_price_max
			{
				get { return _range_price_max; }
				set { _range_price_max = value; }
			}
			private long _range_price_max;

			/// <summary>
			/// This attribute and the initializer on the backing field both say -5 and must stay
			/// equal. With both at -5, a sender holding -5 writes nothing, and the receiver's new
			/// object already holds -5. If only the initializer changed to 0, that receiver would
			/// read 0 where the sender meant -5.
			/// </summary>
			[global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"manual_close_commission_percent", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue((long)-5)]
			public long manual_close_commission_percent
			{
				get { return _manual_close_commission_percent; }
				set { _manual_close_commission_percent = value; }
			}
			private long _manual_close_commission_percent = -5;

			/// <summary>
			/// The default is the enum's zero member, so the mode is written only when it is
			/// DISABLED, STATIC or DYNAMIC.
			/// </summary>
			[global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = @"manualCloseMode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue(BinaryOptionsPositionInfo.BinaryOptionsPositionManualCloseMode.MANUAL_CLOSE_MODE_ERROR)]
			public BinaryOptionsPositionManualCloseMode manualCloseMode
			{
				get { return _manualCloseMode; }
				set { _manualCloseMode = value; }
			}
			private BinaryOptionsPositionManualCloseMode _manualCloseMode = BinaryOptionsPositionInfo.BinaryOptionsPositionManualCloseMode.MANUAL_CLOSE_MODE_ERROR;

			/// <summary>
			/// Zero is omitted and reads back as zero. The tag 13 is what binary peers match on,
			/// not the camelCase name.
			/// </summary>
			[global::ProtoBuf.ProtoMember(13, IsRequired = false, Name = @"freezeTimeInSeconds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue((long)0)]
			public long freezeTimeInSeconds
			{
				get { return _freezeTimeInSeconds; }
				set { _freezeTimeInSeconds = value; }
			}
			private long _freezeTimeInSeconds;

			/// <summary>
			/// profit_part and loss_percent both default to zero and are only written when
			/// non-zero.
			/// </summary>
			[global::ProtoBuf.ProtoMember(14, IsRequired = false, Name = @"profit_part", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue((long)0)]
			public long profit_part
			{
				get { return _profit_part; }
				set { _profit_part = value; }
			}
			private long _profit_part;

			[global::ProtoBuf.ProtoMember(15, IsRequired = false, Name = @"loss_percent", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue((long)0)]
			public long loss_percent
			{
				get { return _loss_percent; }
				set { _loss_percent = value; }
			}
			private long _loss_percent;

			[global::ProtoBuf.ProtoMember(16, IsRequired = false, Name = @"close_price", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue((long)0)]
			public long close_price
			{
				get { return _close_price; }
				set { _close_price = value; }
			}
			private long _close_price;

			/// <summary>
			/// Tag 18 is declared before tag 17; source order has no effect on which field is
			/// which.
			/// </summary>
			[global::ProtoBuf.ProtoMember(18, IsRequired = false, Name = @"extended_bo_kind", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue(ExtendedBinaryOptionsKind.BO_KIND_UNKNOWN)]
			public ExtendedBinaryOptionsKind extended_bo_kind
			{
				get { return _extended_bo_kind; }
				set { _extended_bo_kind = value; }
			}
			private ExtendedBinaryOptionsKind _extended_bo_kind = ExtendedBinaryOptionsKind.BO_KIND_UNKNOWN;

			/// <summary>
			/// Defaults to -1, so an absent field reads as -1. An explicit 0 differs from that
			/// default and is written.
			/// </summary>
			[global::ProtoBuf.ProtoMember(17, IsRequired = false, Name = @"symbol_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue((long)-1)]
			public long symbol_id
			{
				get { return _symbol_id; }
				set { _symbol_id = value; }
			}
			private long _symbol_id = -1L;

			/// <summary>
			/// A zero account_id is omitted and reads back as zero.
			/// </summary>
			[global::ProtoBuf.ProtoMember(19, IsRequired = false, Name = @"account_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue((long)0)]
			public long account_id
			{
				get { return _account_id; }
				set { _account_id = value; }
			}
			private long _account_id;

			/// <summary>
			/// Tag 22 is the highest number in this class; a new field needs an unused number, not
			/// just a new position in the source.
			/// </summary>
			[global::ProtoBuf.ProtoMember(22, IsRequired = false, Name = @"close_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue((long)0)]
			public long close_time
			{
				get { return _close_time; }
				set { _close_time = value; }
			}
			private long _close_time;

			/// <summary>
			/// Null until GetExtensionObject creates it. It holds fields whose tags this class does
			/// not declare, and those fields are written back out when the object is serialized
			/// again.
			/// </summary>
			private global::ProtoBuf.IExtension extensionObject;
			/// <summary>
			/// Explicit interface implementation, so callers reach it only through an IExtensible
			/// reference. When createIfMissing is false and nothing was stored, the helper returns
			/// the current, still null, field.
			/// </summary>
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}

			/// <summary>
			/// ERROR holds 0 although it is listed last. Each ProtoEnum Value must equal the C#
			/// value beside it, since those numbers are what travel.
			/// </summary>
			[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"BinaryOptionsPositionType")]
			public enum BinaryOptionsPositionType
			{
				[global::ProtoBuf.ProtoEnum(Name = @"LIVE", Value = 1)]
				LIVE = 1,
				
				[global::ProtoBuf.ProtoEnum(Name = @"WIN", Value = 2)]
				WIN = 2,
				
				[global::ProtoBuf.ProtoEnum(Name = @"LOSS", Value = 3)]
				LOSS = 3,
				
				[global::ProtoBuf.ProtoEnum(Name = @"DRAW", Value = 4)]
				DRAW = 4,
				
				[global::ProtoBuf.ProtoEnum(Name = @"ERROR", Value = 0)]
				ERROR = 0,
			}

			/// <summary>
			/// Zero is MANUAL_CLOSE_MODE_ERROR, the same member used as the manualCloseMode default
			/// above.
			/// </summary>
			[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"BinaryOptionsPositionManualCloseMode")]
			public enum BinaryOptionsPositionManualCloseMode
			{
				[global::ProtoBuf.ProtoEnum(Name = @"MANUAL_CLOSE_MODE_ERROR", Value = 0)]
				MANUAL_CLOSE_MODE_ERROR = 0,
				
				[global::ProtoBuf.ProtoEnum(Name = @"DISABLED", Value = 1)]
				DISABLED = 1,
				
				[global::ProtoBuf.ProtoEnum(Name = @"STATIC", Value = 2)]
				STATIC = 2,
				
				[global::ProtoBuf.ProtoEnum(Name = @"DYNAMIC", Value = 3)]
				DYNAMIC = 3,
			}
		}
	

		/// <summary>
		/// Response that carries a repeated list of BinaryOptionsInstrumentInfo under tag 1; an
		/// empty list produces no bytes for that field.
		/// </summary>
		[global::ProtoBuf.ProtoContract()]
		public class ResponseBinaryOptionsInstrumentInfo : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// Readonly and created up front, so instrument_infos is never null and needs no
			/// setter, because the serializer adds decoded items to this existing list.
			/// Deserializing into an instance that already holds items appends to them.
			/// </summary>
			private readonly global::System.Collections.Generic.List<BinaryOptionsInstrumentInfo> _instrument_infos = new global::System.Collections.Generic.List<BinaryOptionsInstrumentInfo>();
			[global::ProtoBuf.ProtoMember(1, Name = @"instrument_infos", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public global::System.Collections.Generic.List<BinaryOptionsInstrumentInfo> instrument_infos
			{
				get { return _instrument_infos; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}
	

		/// <summary>
		/// symbol is required while symbol_id is optional with default -1, so a request can carry
		/// just the symbol text.
		/// </summary>
		[global::ProtoBuf.ProtoContract()]
		public class RequestBinaryOptionsExpirationInfo : global::ProtoBuf.IExtensible
		{
			[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"symbol", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public string symbol
			{
				get { return _symbol; }
				set { _symbol = value; }
			}
			private string _symbol;

			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"symbol_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue((long)-1)]
			public long symbol_id
			{
				get { return _symbol_id; }
				set { _symbol_id = value; }
			}
			private long _symbol_id = -1L;

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}
	

		/// <summary>
		/// Response holding a repeated list of BinaryOptionsExpirationInfo under tag 1.
		/// </summary>
		[global::ProtoBuf.ProtoContract()]
		public class ResponseBinaryOptionsExpirationInfo : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// Filled in place by the serializer like the other get-only lists; a new instance
			/// starts empty, not null.
			/// </summary>
			private readonly global::System.Collections.Generic.List<BinaryOptionsExpirationInfo> _expiration_infos = new global::System.Collections.Generic.List<BinaryOptionsExpirationInfo>();
			[global::ProtoBuf.ProtoMember(1, Name = @"expiration_infos", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public global::System.Collections.Generic.List<BinaryOptionsExpirationInfo> expiration_infos
			{
				get { return _expiration_infos; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}
	

		/// <summary>
		/// Symbol, volume, seconds and direction use tags 1 to 4 and are required. symbol_id, the
		/// range bounds, extended_bo_kind and comment use tags 9 to 13 and are optional.
		/// </summary>
		[global::ProtoBuf.ProtoContract()]
		public class RequestBinaryOptionsOpenPosition : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// Starts empty to match the DefaultValue on comment, so an unset or empty comment is
			/// left off the wire and reads back on the receiver as the empty string.
			/// </summary>
			private string _comment = "";

			[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"symbol", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public string symbol
			{
				get { return _symbol; }
				set { _symbol = value; }
			}
			private string _symbol;

			[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"symbol_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue((long)-1)]
			public long symbol_id
			{
				get { return _symbol_id; }
				set { _symbol_id = value; }
			}
			private long _symbol_id = -1L;

			[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"volume", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long volume
			{
				get { return _volume; }
				set { _volume = value; }
			}
			private long _volume;

			/// <summary>
			/// Required long, written even when zero; nothing in the class bounds its range.
			/// </summary>
			[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"seconds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long seconds
			{
				get { return _seconds; }
				set { _seconds = value; }
			}
			private long _seconds;

			[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"up", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public bool up
			{
				get { return _up; }
				set { _up = value; }
			}
			private bool _up;

			/// <summary>
			/// Both range bounds default to 0 and are omitted at 0; nothing in the class checks
			/// that the minimum is below the maximum.
			/// </summary>
			[global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = @"range_price_min", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue((long)0)]
			public long range_price_min
			{
				get { return _range_price_min; }
				set { _range_price_min = value; }
			}
			private long _range_price_min;

			[global::ProtoBuf.ProtoMember(13, IsRequired = false, Name = @"range_price_max", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue((long)0)]
			public long range_price_max
			{
				get { return _range_price_max; }
				set { _range_price_max = value; }
			}
			private long _range_price_max;

			/// <summary>
			/// Defaults to BO_KIND_UNKNOWN in both the attribute and the initializer, so a request
			/// that never sets a kind sends no field 11.
			/// </summary>
			[global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"extended_bo_kind", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue(ExtendedBinaryOptionsKind.BO_KIND_UNKNOWN)]
			public ExtendedBinaryOptionsKind extended_bo_kind
			{
				get { return _extended_bo_kind; }
				set { _extended_bo_kind = value; }
			}
			private ExtendedBinaryOptionsKind _extended_bo_kind = ExtendedBinaryOptionsKind.BO_KIND_UNKNOWN;

			[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"comment", DataFormat = global::ProtoBuf.DataFormat.Default)]
			[global::System.ComponentModel.DefaultValue("")]
			public string comment
			{
				get { return _comment; }
				set { _comment = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}
	

		/// <summary>
		/// type is required and always present. position, server_local_unix_time and error_message
		/// are optional and appear only when they differ from their defaults.
		/// </summary>
		[global::ProtoBuf.ProtoContract()]
		public class ResponseBinaryOptionsOpenPosition : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// Starts empty like its DefaultValue, so a response with no error text carries no
			/// field 4.
			/// </summary>
			private string _error_message = "";

			/// <summary>
			/// The backing field has no initializer, so a new response starts at 0, which is ERROR.
			/// Because the field is required, that value is still written.
			/// </summary>
			[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public BinaryOptionsOpenOrderResponseType type
			{
				get { return _type; }
				set { _type = value; }
			}
			private BinaryOptionsOpenOrderResponseType _type;

			/// <summary>
			/// default(BinaryOptionsPositionInfo) is null, so a null position is not written and
			/// the receiver's position stays null. Readers must check for null before using it.
			/// </summary>
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"position", DataFormat = global::ProtoBuf.DataFormat.Default)]
			[global::System.ComponentModel.DefaultValue(default(BinaryOptionsPositionInfo))]
			public BinaryOptionsPositionInfo position
			{
				get { return _position; }
				set { _position = value; }
			}
			private BinaryOptionsPositionInfo _position;

			/// <summary>
			/// Optional here with default 0, so a missing value reads as 0.
			/// ResponseBinaryOptionsPositionsInfo uses the same name under tag 3 as a required
			/// field.
			/// </summary>
			[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"server_local_unix_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue((long)0)]
			public long server_local_unix_time
			{
				get { return _server_local_unix_time; }
				set { _server_local_unix_time = value; }
			}
			private long _server_local_unix_time;

			[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"error_message", DataFormat = global::ProtoBuf.DataFormat.Default)]
			[global::System.ComponentModel.DefaultValue("")]
			public string error_message
			{
				get { return _error_message; }
				set { _error_message = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}

			/// <summary>
			/// ERROR is the zero member, and that is the value type holds until it is set.
			/// </summary>
			[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"BinaryOptionsOpenOrderResponseType")]
			public enum BinaryOptionsOpenOrderResponseType
			{
				[global::ProtoBuf.ProtoEnum(Name = @"POSITION_OPENED", Value = 1)]
				POSITION_OPENED = 1,
				
				[global::ProtoBuf.ProtoEnum(Name = @"REJECTED", Value = 2)]
				REJECTED = 2,
				
				[global::ProtoBuf.ProtoEnum(Name = @"TIMEOUT", Value = 3)]
				TIMEOUT = 3,
				
				[global::ProtoBuf.ProtoEnum(Name = @"FORBIDDEN", Value = 4)]
				FORBIDDEN = 4,
				
				[global::ProtoBuf.ProtoEnum(Name = @"ERROR", Value = 0)]
				ERROR = 0,
			}
		}
	

		/// <summary>
		/// Declares tags 1 and 3 only. A field 2 sent by a peer has no matching member and is kept
		/// in the extension object.
		/// </summary>
		[global::ProtoBuf.ProtoContract()]
		public class ResponseBinaryOptionsPositionsInfo : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// Get-only list created with the instance; decoded positions are added to it rather
			/// than assigned.
			/// </summary>
			private readonly global::System.Collections.Generic.List<BinaryOptionsPositionInfo> _positions = new global::System.Collections.Generic.List<BinaryOptionsPositionInfo>();
			[global::ProtoBuf.ProtoMember(1, Name = @"positions", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public global::System.Collections.Generic.List<BinaryOptionsPositionInfo> positions
			{
				get { return _positions; }
			}
  
			/// <summary>
			/// Required, so it is written even when zero.
			/// </summary>
			[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"server_local_unix_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long server_local_unix_time
			{
				get { return _server_local_unix_time; }
				set { _server_local_unix_time = value; }
			}
			private long _server_local_unix_time;

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}
	

		/// <summary>
		/// Carries only the id of the position to close, as a required field.
		/// </summary>
		[global::ProtoBuf.ProtoContract()]
		public class RequestBinaryOptionsManualClose : global::ProtoBuf.IExtensible
		{
			[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"position_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long position_id
			{
				get { return _position_id; }
				set { _position_id = value; }
			}
			private long _position_id;

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}
	

		[global::ProtoBuf.ProtoContract()]
		public class ResponseBinaryOptionsManualClose : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// Starts empty like its DefaultValue, so an empty error message is omitted and reads
			/// back as empty.
			/// </summary>
			private string _error_message = "";

			/// <summary>
			/// The backing field starts at 0, which is ERROR, until set. Being required, the value
			/// is written either way.
			/// </summary>
			[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public BinaryOptionsManualCloseType type
			{
				get { return _type; }
				set { _type = value; }
			}
			private BinaryOptionsManualCloseType _type;
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"error_message", DataFormat = global::ProtoBuf.DataFormat.Default)]
			[global::System.ComponentModel.DefaultValue("")]
			public string error_message
			{
				get { return _error_message; }
				set { _error_message = value; }
			}

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}

			/// <summary>
			/// ERROR is the zero member even though it is declared last.
			/// </summary>
			[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"BinaryOptionsManualCloseType")]
			public enum BinaryOptionsManualCloseType
			{
				[global::ProtoBuf.ProtoEnum(Name = @"POSITION_CLOSED", Value = 1)]
				POSITION_CLOSED = 1,
				
				[global::ProtoBuf.ProtoEnum(Name = @"POSITION_ALREADY_EXPIRED", Value = 2)]
				POSITION_ALREADY_EXPIRED = 2,
				
				[global::ProtoBuf.ProtoEnum(Name = @"ERROR", Value = 0)]
				ERROR = 0,
			}
		}
	

		/// <summary>
		/// Unlike in the position record and the open request, extended_bo_kind is required here
		/// and has no initializer. A new instance therefore holds the zero value of
		/// ExtendedBinaryOptionsKind until it is set.
		/// </summary>
		[global::ProtoBuf.ProtoContract()]
		public class BinaryOptionsPendingOrderInfo : global::ProtoBuf.IExtensible
		{
			[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"pending_order_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long pending_order_id
			{
				get { return _pending_order_id; }
				set { _pending_order_id = value; }
			}
			private long _pending_order_id;

			[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"extended_bo_kind", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public ExtendedBinaryOptionsKind extended_bo_kind
			{
				get { return _extended_bo_kind; }
				set { _extended_bo_kind = value; }
			}
			private ExtendedBinaryOptionsKind _extended_bo_kind;

			[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"symbol", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public string symbol
			{
				get { return _symbol; }
				set { _symbol = value; }
			}
			private string _symbol;

			/// <summary>
			/// Defaults to -1, so only an id other than -1 is written.
			/// </summary>
			[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"symbol_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue((long)-1)]
			public long symbol_id
			{
				get { return _symbol_id; }
				set { _symbol_id = value; }
			}
			private long _symbol_id = -1L;

			[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"open_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long open_time
			{
				get { return _open_time; }
				set { _open_time = value; }
			}
			private long _open_time;

			[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"open_price", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long open_price
			{
				get { return _open_price; }
				set { _open_price = value; }
			}
			private long _open_price;

			[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"volume", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long volume
			{
				get { return _volume; }
				set { _volume = value; }
			}
			private long _volume;

			/// <summary>
			/// Required, so a zero period is still written.
			/// </summary>
			[global::ProtoBuf.ProtoMember(8, IsRequired = true, Name = @"period_seconds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long period_seconds
			{
				get { return _period_seconds; }
				set { _period_seconds = value; }
			}
			private long _period_seconds;

			/// <summary>
			/// Optional; a zero account_id is omitted and reads back as zero.
			/// </summary>
			[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"account_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue((long)0)]
			public long account_id
			{
				get { return _account_id; }
				set { _account_id = value; }
			}
			private long _account_id;

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}
	

		/// <summary>
		/// Holds the same data as BinaryOptionsPendingOrderInfo except pending_order_id, open_time
		/// and account_id. Every shared field has a different tag number, for example symbol is 2
		/// here and 3 there, so bytes of one type must not be parsed as the other.
		/// </summary>
		[global::ProtoBuf.ProtoContract()]
		public class RequestBinaryOptionsOpenPendingOrder : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// Required and without an initializer, so it starts at the enum's zero value and is
			/// written whatever it holds.
			/// </summary>
			[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"extended_bo_kind", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public ExtendedBinaryOptionsKind extended_bo_kind
			{
				get { return _extended_bo_kind; }
				set { _extended_bo_kind = value; }
			}
			private ExtendedBinaryOptionsKind _extended_bo_kind;

			[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"symbol", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public string symbol
			{
				get { return _symbol; }
				set { _symbol = value; }
			}
			private string _symbol;

			[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"symbol_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue((long)-1)]
			public long symbol_id
			{
				get { return _symbol_id; }
				set { _symbol_id = value; }
			}
			private long _symbol_id = -1L;

			/// <summary>
			/// Required, so a zero price is still written.
			/// </summary>
			[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"open_price", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long open_price
			{
				get { return _open_price; }
				set { _open_price = value; }
			}
			private long _open_price;

			[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"volume", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long volume
			{
				get { return _volume; }
				set { _volume = value; }
			}
			private long _volume;

			[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"period_seconds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public long period_seconds
			{
				get { return _period_seconds; }
				set { _period_seconds = value; }
			}
			private long _period_seconds;

			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{
				return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
			}
		}
	
}
