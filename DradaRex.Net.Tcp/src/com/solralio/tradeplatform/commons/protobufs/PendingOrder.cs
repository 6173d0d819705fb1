/*
 * Describes a stored pending order as a protobuf-net contract. Its identifier, initial price,
 * order type and the full OpenOrder it will place are required. The stop-limit price and
 * expiration time are optional and dropped when 0. The nested PendingOrderType enum maps each
 * order kind to a fixed wire number from 1 to 6, and ResponsePendingOrder,
 * ResponseUpdatePendingOrder and ResponseListPendingOrders carry instances of this class.
 */
namespace com.solralio.tradeplatform.commons.protobufs
{
    using ProtoBuf;
    
    [global::ProtoBuf.ProtoContract(Name=@"PendingOrder")]
    public class PendingOrder : global::ProtoBuf.IExtensible
    {
        public PendingOrder() {}
        
        private long _pending_order_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"pending_order_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long pending_order_id
        {
            get { return _pending_order_id; }
            set { _pending_order_id = value; }
        }
        private long _initialPrice;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"initialPrice", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long initialPrice
        {
            get { return _initialPrice; }
            set { _initialPrice = value; }
        }
        private long _stopLimitPrice = default(long);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"stopLimitPrice", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long stopLimitPrice
        {
            get { return _stopLimitPrice; }
            set { _stopLimitPrice = value; }
        }
        /// <summary>
        /// Has no initializer, so a new instance holds 0 here, a number that none of the
        /// PendingOrderType members uses.
        /// </summary>
        private PendingOrder.PendingOrderType _type;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public PendingOrder.PendingOrderType type
        {
            get { return _type; }
            set { _type = value; }
        }
        private OpenOrder _pending_open_order;
        /// <summary>
        /// Required nested OpenOrder, written as a length-prefixed embedded message. It has no
        /// initializer, so it is null until assigned.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"pending_open_order", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public OpenOrder pending_open_order
        {
            get { return _pending_open_order; }
            set { _pending_open_order = value; }
        }
        private long _expiration_time = default(long);
        /// <summary>
        /// Optional; 0 is both the start value and the DefaultValue, so an expiration time of 0 is
        /// never written.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"expiration_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long expiration_time
        {
            get { return _expiration_time; }
            set { _expiration_time = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        
        /// <summary>
        /// Each ProtoEnum Value equals the C# constant, so the wire number and the cast integer are
        /// the same. RequestPendingOrder and RequestUpdatePendingOrder declare their own enums with
        /// the same six names and numbers, so a cast through the integer keeps the name.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name=@"PendingOrderType")]
        public enum PendingOrderType
        {
            
            [global::ProtoBuf.ProtoEnum(Name=@"BUY_LIMIT", Value=1)]
            BUY_LIMIT = 1,
            [global::ProtoBuf.ProtoEnum(Name=@"BUY_STOP", Value=2)]
            BUY_STOP = 2,
            [global::ProtoBuf.ProtoEnum(Name=@"SELL_LIMIT", Value=3)]
            SELL_LIMIT = 3,
            [global::ProtoBuf.ProtoEnum(Name=@"SELL_STOP", Value=4)]
            SELL_STOP = 4,
            [global::ProtoBuf.ProtoEnum(Name=@"BUY_STOP_LIMIT", Value=5)]
            BUY_STOP_LIMIT = 5,
            [global::ProtoBuf.ProtoEnum(Name=@"SELL_STOP_LIMIT", Value=6)]
            SELL_STOP_LIMIT = 6
        }
        
    }
    
}
