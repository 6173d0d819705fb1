/*
 * Reports the result of an open request: a required outcome code from OpenOrderResponseType, plus
 * an optional position, OpenOrder, dealer order identifier, dealer message and error message. Each
 * optional field is skipped when null, 0 or empty. The position is embedded as a nested message.
 * The outcome enum puts ERROR at 0, which is also the value a new instance holds.
 */
namespace com.solralio.tradeplatform.commons.protobufs
{
    using ProtoBuf;
    
    [global::ProtoBuf.ProtoContract(Name=@"ResponseOpenOrder")]
    public class ResponseOpenOrder : global::ProtoBuf.IExtensible
    {
        public ResponseOpenOrder() {}
        
        private ResponseOpenOrder.OpenOrderResponseType _type;
        /// <summary>
        /// Required, so even ERROR (0) is written. With no initializer, a fresh response reads as
        /// ERROR until type is set.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ResponseOpenOrder.OpenOrderResponseType type
        {
            get { return _type; }
            set { _type = value; }
        }
        private PositionInfo _position = null;
        /// <summary>
        /// Null is both the start value and the DefaultValue, so a response without a position
        /// sends no tag 2 and reads back with position null.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"position", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public PositionInfo position
        {
            get { return _position; }
            set { _position = value; }
        }
        private OpenOrder _open_order = null;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"open_order", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public OpenOrder open_order
        {
            get { return _open_order; }
            set { _open_order = value; }
        }
        private long _dealer_order_id = default(long);
        /// <summary>
        /// Tags 4, 5 and 6 hold the dealer fields and error text, using the same numbers as the
        /// three pending-order responses.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"dealer_order_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long dealer_order_id
        {
            get { return _dealer_order_id; }
            set { _dealer_order_id = value; }
        }
        private string _dealer_message = "";
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"dealer_message", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string dealer_message
        {
            get { return _dealer_message; }
            set { _dealer_message = value; }
        }
        private string _error_message = "";
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"error_message", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string error_message
        {
            get { return _error_message; }
            set { _error_message = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        
        /// <summary>
        /// Numbers come from ProtoEnum Value, not declaration order, so ERROR is listed last yet
        /// encodes as 0. SENT_TO_DEALER (8) and DEALER_CANCEL (9) reappear with the same numbers in
        /// the pending-order response enums.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name=@"OpenOrderResponseType")]
        public enum OpenOrderResponseType
        {
            
            [global::ProtoBuf.ProtoEnum(Name=@"POSITION_OPENED", Value=1)]
            POSITION_OPENED = 1,
            [global::ProtoBuf.ProtoEnum(Name=@"REJECTED", Value=2)]
            REJECTED = 2,
            [global::ProtoBuf.ProtoEnum(Name=@"TIMEOUT", Value=3)]
            TIMEOUT = 3,
            [global::ProtoBuf.ProtoEnum(Name=@"FORBIDDEN", Value=4)]
            FORBIDDEN = 4,
            [global::ProtoBuf.ProtoEnum(Name=@"MARGIN_CALL", Value=5)]
            MARGIN_CALL = 5,
            [global::ProtoBuf.ProtoEnum(Name=@"STOP_OUT", Value=6)]
            STOP_OUT = 6,
            [global::ProtoBuf.ProtoEnum(Name=@"NOT_ENOUGH_FREEMARGIN", Value=7)]
            NOT_ENOUGH_FREEMARGIN = 7,
            [global::ProtoBuf.ProtoEnum(Name=@"SENT_TO_DEALER", Value=8)]
            SENT_TO_DEALER = 8,
            [global::ProtoBuf.ProtoEnum(Name=@"DEALER_CANCEL", Value=9)]
            DEALER_CANCEL = 9,
            [global::ProtoBuf.ProtoEnum(Name=@"ERROR", Value=0)]
            ERROR = 0
        }
        
    }
    
}
