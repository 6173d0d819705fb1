/*
 * Describes a pending-order request as a protobuf-net contract. It carries the OpenOrder to place
 * later under tag 1, plus an optional order type, stop-limit price and expiration time. It reuses
 * the OpenOrder contract but has its own PendingOrderType enum, whose six members match
 * PendingOrder.PendingOrderType number for number.
 */
namespace com.solralio.tradeplatform.commons.protobufs
{
    using ProtoBuf;
    
    [global::ProtoBuf.ProtoContract(Name=@"RequestPendingOrder")]
    public class RequestPendingOrder : global::ProtoBuf.IExtensible
    {
        public RequestPendingOrder() {}
        
        /// <summary>
        /// Starts at BUY_LIMIT, and DefaultValue is also BUY_LIMIT. A BUY_LIMIT request is
        /// therefore sent without tag 2, and a message lacking tag 2 reads back as BUY_LIMIT.
        /// </summary>
        private RequestPendingOrder.PendingOrderType _type = RequestPendingOrder.PendingOrderType.BUY_LIMIT;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(RequestPendingOrder.PendingOrderType.BUY_LIMIT)]
        public RequestPendingOrder.PendingOrderType type
        {
            get { return _type; }
            set { _type = value; }
        }
        private long _stopLimitPrice = default(long);
        /// <summary>
        /// 0 is the start value and the DefaultValue, so a stop-limit price of 0 is not written.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"stopLimitPrice", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long stopLimitPrice
        {
            get { return _stopLimitPrice; }
            set { _stopLimitPrice = value; }
        }
        private OpenOrder _pending_open_order;
        /// <summary>
        /// Uses tag 1 even though it is declared third. It is required and travels as a
        /// length-prefixed embedded message.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"pending_open_order", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public OpenOrder pending_open_order
        {
            get { return _pending_open_order; }
            set { _pending_open_order = value; }
        }
        private long _expiration_time = default(long);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"expiration_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
        /// Declared separately from PendingOrder.PendingOrderType, so values move between the two
        /// only by cast. The numbers 1 to 6 line up, so BUY_STOP_LIMIT stays 5 either way.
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
