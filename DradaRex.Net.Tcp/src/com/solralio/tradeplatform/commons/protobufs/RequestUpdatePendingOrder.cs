/*
 * Describes a change to an existing pending order: a required identifier and a required
 * replacement OpenOrder, plus an optional type, stop-limit price and expiration time.
 * pending_open_order, type and stopLimitPrice keep tags 1 to 3 as in RequestPendingOrder. The
 * identifier takes tag 4, and expiration_time moves to tag 5.
 */
namespace com.solralio.tradeplatform.commons.protobufs
{
    using ProtoBuf;
    
    [global::ProtoBuf.ProtoContract(Name=@"RequestUpdatePendingOrder")]
    public class RequestUpdatePendingOrder : global::ProtoBuf.IExtensible
    {
        public RequestUpdatePendingOrder() {}

        private long _pending_order_id;
        /// <summary>
        /// Uses tag 4 though it is declared first. The identifier is required, so this
        /// TwosComplement long is written as a varint even when 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"pending_order_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long pending_order_id
        {
            get { return _pending_order_id; }
            set { _pending_order_id = value; }
        }
        /// <summary>
        /// A type left at BUY_LIMIT is omitted because it equals the DefaultValue, and a message
        /// without tag 2 is read as BUY_LIMIT from the initializer. A receiver therefore sees
        /// BUY_LIMIT whether it was set explicitly or never set.
        /// </summary>
        private RequestUpdatePendingOrder.PendingOrderType _type = RequestUpdatePendingOrder.PendingOrderType.BUY_LIMIT;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(RequestUpdatePendingOrder.PendingOrderType.BUY_LIMIT)]
        public RequestUpdatePendingOrder.PendingOrderType type
        {
            get { return _type; }
            set { _type = value; }
        }
        private long _stopLimitPrice = default(long);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"stopLimitPrice", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long stopLimitPrice
        {
            get { return _stopLimitPrice; }
            set { _stopLimitPrice = value; }
        }
        private OpenOrder _pending_open_order;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"pending_open_order", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public OpenOrder pending_open_order
        {
            get { return _pending_open_order; }
            set { _pending_open_order = value; }
        }
        private long _expiration_time = default(long);
        /// <summary>
        /// Uses tag 5 here but tag 4 in RequestPendingOrder. Bytes of a RequestPendingOrder read as
        /// this type would put the expiration into pending_order_id.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"expiration_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
        /// Has the same six names and numbers as PendingOrder.PendingOrderType but is a distinct
        /// type, so assignments between them need a cast.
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
