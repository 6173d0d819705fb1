/*
 * Protocol Buffers message contracts for the protobuf-net serializer, covering four things:
 * closing an order, changing the stop loss, take profit or trailing stop of a position, a dealer's
 * price proposal and the client's answer, and queries for positions and sub-positions. Each
 * Request class wraps a payload or a single key. Each Response class carries a required type enum
 * followed by optional details. A dealer_order_id long appears in both responses, the dealer
 * proposal and the client confirmation, so a value read from one message can be copied into
 * another. Every class keeps a private extension object in which the serializer holds fields it
 * does not recognise.
 */
namespace com.solralio.tradeplatform.commons.protobufs
{

    [global::ProtoBuf.ProtoContract(Name=@"RequestCloseOrder")]
    public partial class RequestCloseOrder : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Tag 1 with IsRequired, so the serializer writes it even when it equals a default.
        /// DataFormat.Default on a contract type means CloseOrder is written as a nested,
        /// length-prefixed message.
        /// </summary>
        private CloseOrder _close_order;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"close_order", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public CloseOrder close_order
        {
            get { return _close_order; }
            set { _close_order = value; }
        }
        /// <summary>
        /// Starts null. The explicit IExtensible implementation below creates it lazily, and only
        /// when createIfMissing is true. While reading, protobuf-net stores any tag this class does
        /// not map, so serializing the object again writes those fields back out instead of
        /// dropping them.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::ProtoBuf.ProtoContract(Name=@"ResponseCloseOrder")]
    public partial class ResponseCloseOrder : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Members are identified on the wire by their Value, not by their order, so listing ERROR
        /// last changes nothing. ERROR is 0, which makes it the default of any field of this enum
        /// type. No member exists for 6 or 7.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name=@"CloseOrderResponseType")]
        public enum CloseOrderResponseType
        {
            [global::ProtoBuf.ProtoEnum(Name=@"POSITION_CLOSED", Value=1)]
            POSITION_CLOSED = 1,
            [global::ProtoBuf.ProtoEnum(Name=@"STOP_OUT", Value=2)]
            STOP_OUT = 2,
            [global::ProtoBuf.ProtoEnum(Name=@"PARTIAL_CLOSE", Value=3)]
            PARTIAL_CLOSE = 3,
            [global::ProtoBuf.ProtoEnum(Name=@"STOP_LOSS", Value=4)]
            STOP_LOSS = 4,
            [global::ProtoBuf.ProtoEnum(Name=@"TAKE_PROFIT", Value=5)]
            TAKE_PROFIT = 5,
            [global::ProtoBuf.ProtoEnum(Name=@"SENT_TO_DEALER", Value=8)]
            SENT_TO_DEALER = 8,
            [global::ProtoBuf.ProtoEnum(Name=@"DEALER_CANCEL", Value=9)]
            DEALER_CANCEL = 9,
            [global::ProtoBuf.ProtoEnum(Name=@"ERROR", Value=0)]
            ERROR = 0
        }
    
        /// <summary>
        /// Has no initializer, so a freshly constructed ResponseCloseOrder reports ERROR (0) until
        /// type is assigned. Because the field is required, ERROR is still written: a one-byte
        /// varint after the tag.
        /// </summary>
        private CloseOrderResponseType _type;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public CloseOrderResponseType type
        {
            get { return _type; }
            set { _type = value; }
        }
        /// <summary>
        /// DefaultValue(null) makes this optional. A null reference is left out of the output, and
        /// a message without tag 2 leaves the field null, so readers must test it before using any
        /// PositionInfo member.
        /// </summary>
        private PositionInfo _position;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"position", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public PositionInfo position
        {
            get { return _position; }
            set { _position = value; }
        }
        /// <summary>
        /// Tag 3 reuses the CloseOrder contract from the request as a nested message.
        /// </summary>
        private CloseOrder _close_order;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"close_order", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public CloseOrder close_order
        {
            get { return _close_order; }
            set { _close_order = value; }
        }
        /// <summary>
        /// The initial value 0 matches DefaultValue, so 0 is never written. A reader therefore
        /// cannot tell an explicit 0 from an absent field; both read back as 0.
        /// </summary>
        private long _dealer_order_id;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"dealer_order_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long dealer_order_id
        {
            get { return _dealer_order_id; }
            set { _dealer_order_id = value; }
        }
        /// <summary>
        /// The initializer and DefaultValue are both the empty string. An empty message is not
        /// written, and an absent tag 5 reads back as the empty string rather than null.
        /// </summary>
        private string _dealer_message = @"";
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"dealer_message", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(@"")]
        public string dealer_message
        {
            get { return _dealer_message; }
            set { _dealer_message = value; }
        }
        /// <summary>
        /// TwosComplement writes the long as a plain varint. Positive values take one to nine
        /// bytes; 0 is omitted because it is the default.
        /// </summary>
        private long _actual_close_price;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"actual_close_price", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long actual_close_price
        {
            get { return _actual_close_price; }
            set { _actual_close_price = value; }
        }
        /// <summary>
        /// This can be negative. Under TwosComplement, -1 becomes a ten-byte varint, whereas ZigZag
        /// would need one byte. Switching DataFormat changes the bytes on the wire, so both ends
        /// must agree on it.
        /// </summary>
        private long _actual_close_order_profit;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"actual_close_order_profit", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long actual_close_order_profit
        {
            get { return _actual_close_order_profit; }
            set { _actual_close_order_profit = value; }
        }
        /// <summary>
        /// Same pattern as dealer_message: the empty string is the unwritten default, and an absent
        /// tag 8 reads as the empty string.
        /// </summary>
        private string _error_message = @"";
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"error_message", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(@"")]
        public string error_message
        {
            get { return _error_message; }
            set { _error_message = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::ProtoBuf.ProtoContract(Name=@"UpdatePositionOrder")]
    public partial class UpdatePositionOrder : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Required key, tag 1. The optional fields that follow use tags 3 to 6 and this class maps
        /// no tag 2, so a tag 2 arriving in input ends up in the extension object instead.
        /// </summary>
        private long _position_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"position_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long position_id
        {
            get { return _position_id; }
            set { _position_id = value; }
        }
        /// <summary>
        /// The default 0 is not written, so a receiver sees 0 both when no new stop loss was set
        /// and when 0 was set on purpose.
        /// </summary>
        private long _new_stop_loss;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"new_stop_loss", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long new_stop_loss
        {
            get { return _new_stop_loss; }
            set { _new_stop_loss = value; }
        }
        /// <summary>
        /// Same rule as new_stop_loss: 0 is the unwritten default and cannot be told apart from an
        /// unset value.
        /// </summary>
        private long _new_take_profit;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"new_take_profit", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long new_take_profit
        {
            get { return _new_take_profit; }
            set { _new_take_profit = value; }
        }
        /// <summary>
        /// Same rule as the two fields above; an absent tag 5 reads as 0.
        /// </summary>
        private long _new_trailing_stop;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"new_trailing_stop", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long new_trailing_stop
        {
            get { return _new_trailing_stop; }
            set { _new_trailing_stop = value; }
        }
        /// <summary>
        /// Empty-string default; an empty comment is not written, and absent input reads as the
        /// empty string.
        /// </summary>
        private string _comment = @"";
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"comment", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(@"")]
        public string comment
        {
            get { return _comment; }
            set { _comment = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::ProtoBuf.ProtoContract(Name=@"RequestUpdatePositionOrder")]
    public partial class RequestUpdatePositionOrder : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Required nested message, tag 1, holding the whole UpdatePositionOrder payload.
        /// </summary>
        private UpdatePositionOrder _update_position_order;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"update_position_order", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public UpdatePositionOrder update_position_order
        {
            get { return _update_position_order; }
            set { _update_position_order = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::ProtoBuf.ProtoContract(Name=@"ResponseUpdatePositionOrder")]
    public partial class ResponseUpdatePositionOrder : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// The numbers match the close response enum for SENT_TO_DEALER (8), DEALER_CANCEL (9) and
        /// ERROR (0). The two are still separate C# types, though, so comparing values across them
        /// needs a cast.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name=@"UpdatePositionOrderResponseType")]
        public enum UpdatePositionOrderResponseType
        {
            [global::ProtoBuf.ProtoEnum(Name=@"POSITION_UPDATED", Value=1)]
            POSITION_UPDATED = 1,
            [global::ProtoBuf.ProtoEnum(Name=@"SENT_TO_DEALER", Value=8)]
            SENT_TO_DEALER = 8,
            [global::ProtoBuf.ProtoEnum(Name=@"DEALER_CANCEL", Value=9)]
            DEALER_CANCEL = 9,
            [global::ProtoBuf.ProtoEnum(Name=@"ERROR", Value=0)]
            ERROR = 0
        }
    
        /// <summary>
        /// No initializer, so a new instance reports ERROR (0). As a required field, that value is
        /// written anyway.
        /// </summary>
        private UpdatePositionOrderResponseType _type;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public UpdatePositionOrderResponseType type
        {
            get { return _type; }
            set { _type = value; }
        }
        /// <summary>
        /// Optional nested position. Null is not written, and absent input leaves it null.
        /// </summary>
        private PositionInfo _position;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"position", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public PositionInfo position
        {
            get { return _position; }
            set { _position = value; }
        }
        /// <summary>
        /// Tag 3 carries an UpdatePositionOrder message in the response. It uses the same contract
        /// as the request payload and is null when absent.
        /// </summary>
        private UpdatePositionOrder _update_position_order;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"update_position_order", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public UpdatePositionOrder update_position_order
        {
            get { return _update_position_order; }
            set { _update_position_order = value; }
        }
        /// <summary>
        /// Optional here, with 0 as the unwritten default, so a response without a dealer order
        /// reads 0.
        /// </summary>
        private long _dealer_order_id;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"dealer_order_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long dealer_order_id
        {
            get { return _dealer_order_id; }
            set { _dealer_order_id = value; }
        }
        /// <summary>
        /// Empty string is the unwritten default.
        /// </summary>
        private string _dealer_message = @"";
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"dealer_message", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(@"")]
        public string dealer_message
        {
            get { return _dealer_message; }
            set { _dealer_message = value; }
        }
        /// <summary>
        /// Empty string is the unwritten default; absent tag 6 reads back as the empty string.
        /// </summary>
        private string _error_message = @"";
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"error_message", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(@"")]
        public string error_message
        {
            get { return _error_message; }
            set { _error_message = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::ProtoBuf.ProtoContract(Name=@"ResponseDealerProposal")]
    public partial class ResponseDealerProposal : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Unlike the other response enums, DEALER_CANCEL is 2 here, not 9. Raw numbers therefore
        /// cannot be carried from one of those enums into this one; converting by name is required.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name=@"ResponseDealerProposalType")]
        public enum ResponseDealerProposalType
        {
            [global::ProtoBuf.ProtoEnum(Name=@"NEW_PRICES", Value=1)]
            NEW_PRICES = 1,
            [global::ProtoBuf.ProtoEnum(Name=@"DEALER_CANCEL", Value=2)]
            DEALER_CANCEL = 2,
            [global::ProtoBuf.ProtoEnum(Name=@"ERROR", Value=0)]
            ERROR = 0
        }
    
        /// <summary>
        /// Required and defaulting to ERROR (0) on a new instance.
        /// </summary>
        private ResponseDealerProposalType _type;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ResponseDealerProposalType type
        {
            get { return _type; }
            set { _type = value; }
        }
        /// <summary>
        /// Required here, unlike in the close and update responses, so the id is written even when
        /// it is 0.
        /// </summary>
        private long _dealer_order_id;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"dealer_order_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long dealer_order_id
        {
            get { return _dealer_order_id; }
            set { _dealer_order_id = value; }
        }
        private string _dealer_message = @"";
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"dealer_message", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(@"")]
        public string dealer_message
        {
            get { return _dealer_message; }
            set { _dealer_message = value; }
        }
        /// <summary>
        /// Optional long varint. A value of 0 is not written and reads back as 0.
        /// </summary>
        private long _ask;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"ask", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long ask
        {
            get { return _ask; }
            set { _ask = value; }
        }
        /// <summary>
        /// Same encoding and default as ask: 0 is left out.
        /// </summary>
        private long _bid;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"bid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long bid
        {
            get { return _bid; }
            set { _bid = value; }
        }
        /// <summary>
        /// Empty string is the unwritten default.
        /// </summary>
        private string _error_message = @"";
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"error_message", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(@"")]
        public string error_message
        {
            get { return _error_message; }
            set { _error_message = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::ProtoBuf.ProtoContract(Name=@"RequestClientDealerConfirmation")]
    public partial class RequestClientDealerConfirmation : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// The numbers 1 and 2 here happen to equal NEW_PRICES and DEALER_CANCEL in the proposal
        /// enum, but they are a distinct type with their own meaning.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name=@"RequestClientDealerConfirmationType")]
        public enum RequestClientDealerConfirmationType
        {
            [global::ProtoBuf.ProtoEnum(Name=@"CLIENT_CONFIRM", Value=1)]
            CLIENT_CONFIRM = 1,
            [global::ProtoBuf.ProtoEnum(Name=@"CLIENT_CANCEL", Value=2)]
            CLIENT_CANCEL = 2,
            [global::ProtoBuf.ProtoEnum(Name=@"ERROR", Value=0)]
            ERROR = 0
        }
    
        /// <summary>
        /// Required. A new instance holds ERROR (0), which is written if the value is never
        /// assigned.
        /// </summary>
        private RequestClientDealerConfirmationType _type;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public RequestClientDealerConfirmationType type
        {
            get { return _type; }
            set { _type = value; }
        }
        /// <summary>
        /// Required, so it is written even when 0.
        /// </summary>
        private long _dealer_order_id;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"dealer_order_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long dealer_order_id
        {
            get { return _dealer_order_id; }
            set { _dealer_order_id = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::ProtoBuf.ProtoContract(Name=@"PositionInfo")]
    public partial class PositionInfo : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// This enum has no member with value 0. The field that uses it gets its starting value
        /// from an explicit initializer instead of the enum default.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name=@"PositionSymbolType")]
        public enum PositionSymbolType
        {
            [global::ProtoBuf.ProtoEnum(Name=@"FORWARD", Value=1)]
            FORWARD = 1,
            [global::ProtoBuf.ProtoEnum(Name=@"BACKWARD", Value=2)]
            BACKWARD = 2,
            [global::ProtoBuf.ProtoEnum(Name=@"CROSS", Value=3)]
            CROSS = 3
        }
    
        /// <summary>
        /// Tags 1 to 8 and 10 to 11 are required. The serializer writes each of them whatever its
        /// value, including 0 and false.
        /// </summary>
        private long _id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long id
        {
            get { return _id; }
            set { _id = value; }
        }
        private long _account_id;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"account_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long account_id
        {
            get { return _account_id; }
            set { _account_id = value; }
        }
        /// <summary>
        /// Required string with no initializer, so it is null on a freshly constructed PositionInfo
        /// until assigned.
        /// </summary>
        private string _symbol;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"symbol", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string symbol
        {
            get { return _symbol; }
            set { _symbol = value; }
        }
        /// <summary>
        /// Tag 28, declared here beside symbol. Position in the source has no effect on the wire;
        /// the tag does. The initializer and DefaultValue are both -1, so -1 is not written and an
        /// absent tag 28 reads back as -1. A symbol_id of 0, by contrast, is written as a one-byte
        /// varint. Changing one of the two -1 values without the other makes an omitted field read
        /// back differently.
        /// </summary>
        private long _symbol_id = -1L;
        [global::ProtoBuf.ProtoMember(28, IsRequired = false, Name=@"symbol_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(-1L)]
        public long symbol_id
        {
            get { return _symbol_id; }
            set { _symbol_id = value; }
        }
        /// <summary>
        /// Required bool, written as a varint 0 or 1 even when false.
        /// </summary>
        private bool _sell;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"sell", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool sell
        {
            get { return _sell; }
            set { _sell = value; }
        }
        /// <summary>
        /// Required long varint. Negative values would take ten bytes under TwosComplement.
        /// </summary>
        private long _volume;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"volume", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long volume
        {
            get { return _volume; }
            set { _volume = value; }
        }
        /// <summary>
        /// Required long. The unit of the stored number is not set by this class.
        /// </summary>
        private long _open_time;
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"open_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long open_time
        {
            get { return _open_time; }
            set { _open_time = value; }
        }
        /// <summary>
        /// Required long. The scale of the stored number is decided by whoever fills it.
        /// </summary>
        private long _open_price;
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"open_price", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long open_price
        {
            get { return _open_price; }
            set { _open_price = value; }
        }
        /// <summary>
        /// Required long, tag 8. The next field uses tag 10, and this class maps no tag 9, so a tag
        /// 9 in input lands in the extension object.
        /// </summary>
        private long _margin;
        [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"margin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long margin
        {
            get { return _margin; }
            set { _margin = value; }
        }
        /// <summary>
        /// Required long, tag 10.
        /// </summary>
        private long _current_price;
        [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"current_price", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long current_price
        {
            get { return _current_price; }
            set { _current_price = value; }
        }
        /// <summary>
        /// Required long, written even when 0. A negative profit costs ten bytes on the wire under
        /// TwosComplement.
        /// </summary>
        private long _profit;
        [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"profit", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long profit
        {
            get { return _profit; }
            set { _profit = value; }
        }
        /// <summary>
        /// Optional, with 0 as the unwritten default.
        /// </summary>
        private long _cross_price;
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"cross_price", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long cross_price
        {
            get { return _cross_price; }
            set { _cross_price = value; }
        }
        /// <summary>
        /// The initializer FORWARD matches DefaultValue, so FORWARD is not written and an absent
        /// tag 13 reads back as FORWARD. If the initializer were changed to BACKWARD while the
        /// attribute stayed FORWARD, a FORWARD value would be skipped on write and read back as
        /// BACKWARD.
        /// </summary>
        private PositionSymbolType _symbol_type = PositionSymbolType.FORWARD;
        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"symbol_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(PositionSymbolType.FORWARD)]
        public PositionSymbolType symbol_type
        {
            get { return _symbol_type; }
            set { _symbol_type = value; }
        }
        /// <summary>
        /// Optional long with 0 as the unwritten default, so an unset stop loss and one of 0 look
        /// the same to a reader.
        /// </summary>
        private long _stop_loss;
        [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"stop_loss", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long stop_loss
        {
            get { return _stop_loss; }
            set { _stop_loss = value; }
        }
        /// <summary>
        /// Same rule as stop_loss: 0 is omitted.
        /// </summary>
        private long _take_profit;
        [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"take_profit", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long take_profit
        {
            get { return _take_profit; }
            set { _take_profit = value; }
        }
        /// <summary>
        /// Same rule: 0 is omitted and reads back as 0.
        /// </summary>
        private long _trailing_stop;
        [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"trailing_stop", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long trailing_stop
        {
            get { return _trailing_stop; }
            set { _trailing_stop = value; }
        }
        /// <summary>
        /// Optional long, tag 17. 0 is the unwritten default.
        /// </summary>
        private long _master_account_balance_at_open;
        [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"master_account_balance_at_open", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long master_account_balance_at_open
        {
            get { return _master_account_balance_at_open; }
            set { _master_account_balance_at_open = value; }
        }
        /// <summary>
        /// Optional long, tag 18. 0 is the unwritten default.
        /// </summary>
        private long _sub_account_balance_at_open;
        [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"sub_account_balance_at_open", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long sub_account_balance_at_open
        {
            get { return _sub_account_balance_at_open; }
            set { _sub_account_balance_at_open = value; }
        }
        /// <summary>
        /// Optional long, tag 19. 0 is omitted, so a position with no value here reads 0.
        /// </summary>
        private long _master_position_id;
        [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name=@"master_position_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long master_position_id
        {
            get { return _master_position_id; }
            set { _master_position_id = value; }
        }
        /// <summary>
        /// Optional long, 0 omitted. Negative values take ten bytes.
        /// </summary>
        private long _swap;
        [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name=@"swap", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long swap
        {
            get { return _swap; }
            set { _swap = value; }
        }
        /// <summary>
        /// Optional long, 0 omitted.
        /// </summary>
        private long _commission;
        [global::ProtoBuf.ProtoMember(21, IsRequired = false, Name=@"commission", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long commission
        {
            get { return _commission; }
            set { _commission = value; }
        }
        /// <summary>
        /// Empty string is the unwritten default.
        /// </summary>
        private string _comment = @"";
        [global::ProtoBuf.ProtoMember(22, IsRequired = false, Name=@"comment", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(@"")]
        public string comment
        {
            get { return _comment; }
            set { _comment = value; }
        }
        /// <summary>
        /// Tag 25. Tags 23, 24 and 26 are not mapped by this class, so input carrying them goes to
        /// the extension object. The default false is not written.
        /// </summary>
        private bool _has_sub_positions;
        [global::ProtoBuf.ProtoMember(25, IsRequired = false, Name=@"has_sub_positions", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool has_sub_positions
        {
            get { return _has_sub_positions; }
            set { _has_sub_positions = value; }
        }
        /// <summary>
        /// Optional long, tag 27, with 0 as the unwritten default.
        /// </summary>
        private long _sub_position_profit_percent;
        [global::ProtoBuf.ProtoMember(27, IsRequired = false, Name=@"sub_position_profit_percent", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long sub_position_profit_percent
        {
            get { return _sub_position_profit_percent; }
            set { _sub_position_profit_percent = value; }
        }
        /// <summary>
        /// Holds any of the unmapped tags above, such as 9, 23, 24 or 26, so re-serializing keeps
        /// them.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::ProtoBuf.ProtoContract(Name=@"RequestPositionInfo")]
    public partial class RequestPositionInfo : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Required bool, so the request is written even when the flag is false.
        /// </summary>
        private bool _collect_sub_positions_info;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"collect_sub_positions_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool collect_sub_positions_info
        {
            get { return _collect_sub_positions_info; }
            set { _collect_sub_positions_info = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::ProtoBuf.ProtoContract(Name=@"ResponsePositionInfo")]
    public partial class ResponsePositionInfo : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Repeated field with only a getter. The serializer fills the existing list through that
        /// getter, so no setter is needed. Each PositionInfo is written as its own length-prefixed
        /// tag 1 entry. An empty list writes nothing and reads back as an empty list, not null.
        /// Deserializing into an instance that already holds items appends to them.
        /// </summary>
        private readonly global::System.Collections.Generic.List<PositionInfo> _position_infos = new global::System.Collections.Generic.List<PositionInfo>();
        [global::ProtoBuf.ProtoMember(1, Name=@"position_infos", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PositionInfo> position_infos
        {
            get { return _position_infos; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::ProtoBuf.ProtoContract(Name=@"RequestListSubPositions")]
    public partial class RequestListSubPositions : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Required key, tag 1, written even when 0.
        /// </summary>
        private long _master_position_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"master_position_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long master_position_id
        {
            get { return _master_position_id; }
            set { _master_position_id = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::ProtoBuf.ProtoContract(Name=@"ResponseListSubPositions")]
    public partial class ResponseListSubPositions : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// ERROR is 0, so a new response reports ERROR until the type is set.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name=@"ResponseListSubPositionsType")]
        public enum ResponseListSubPositionsType
        {
            [global::ProtoBuf.ProtoEnum(Name=@"SUCCESS", Value=1)]
            SUCCESS = 1,
            [global::ProtoBuf.ProtoEnum(Name=@"NON_MANAGED_POSITION", Value=2)]
            NON_MANAGED_POSITION = 2,
            [global::ProtoBuf.ProtoEnum(Name=@"ERROR", Value=0)]
            ERROR = 0
        }
    
        /// <summary>
        /// Required, written even when it holds ERROR (0).
        /// </summary>
        private ResponseListSubPositionsType _type;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ResponseListSubPositionsType type
        {
            get { return _type; }
            set { _type = value; }
        }
        /// <summary>
        /// Required nested PositionInfo. It has no initializer, so it is null until assigned.
        /// </summary>
        private PositionInfo _master_position;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"master_position", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public PositionInfo master_position
        {
            get { return _master_position; }
            set { _master_position = value; }
        }
        /// <summary>
        /// Repeated field with only a getter, filled in place as described for position_infos. No
        /// entries means nothing is written, and a read gives an empty list.
        /// </summary>
        private readonly global::System.Collections.Generic.List<PositionInfo> _sub_positions = new global::System.Collections.Generic.List<PositionInfo>();
        [global::ProtoBuf.ProtoMember(3, Name=@"sub_positions", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PositionInfo> sub_positions
        {
            get { return _sub_positions; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::ProtoBuf.ProtoContract(Name=@"RequestListSubAccountPositions")]
    public partial class RequestListSubAccountPositions : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Required key, tag 1, written as a varint even when 0.
        /// </summary>
        private long _sub_account_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"sub_account_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long sub_account_id
        {
            get { return _sub_account_id; }
            set { _sub_account_id = value; }
        }
        /// <summary>
        /// Holds unrecognised tags read into this request so that they survive re-serialization.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
