/*
 * Reports the result of removing a pending order: a required outcome code, plus an optional dealer
 * order identifier, dealer message and error message, each omitted when 0 or empty. Unlike the
 * other pending-order responses, it returns no PendingOrder.
 */
namespace com.solralio.tradeplatform.commons.protobufs
{
    using ProtoBuf;
    
    [global::ProtoBuf.ProtoContract(Name=@"ResponseRemovePendingOrder")]
    public class ResponseRemovePendingOrder : global::ProtoBuf.IExtensible
    {
        public ResponseRemovePendingOrder() {}
        
        private ResponseRemovePendingOrder.ResponseRemovePendingOrderType _type;
        /// <summary>
        /// Required and starting at 0, so an unset response is written as ERROR.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ResponseRemovePendingOrder.ResponseRemovePendingOrderType type
        {
            get { return _type; }
            set { _type = value; }
        }
        private long _dealer_order_id = default(long);
        /// <summary>
        /// Optional long under tag 4. Its DefaultValue of 0 matches the initializer, so 0 is not
        /// written and a missing tag reads as 0.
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
        /// ORDER_REMOVED takes 1, the number ORDER_SCHEDULED has in the other pending-order
        /// response enums, while 8, 9 and 0 keep the same names. Only numbers travel on the wire,
        /// so a reader decoding with the wrong enum would see ORDER_SCHEDULED for a removal.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name=@"ResponseRemovePendingOrderType")]
        public enum ResponseRemovePendingOrderType
        {
            
            [global::ProtoBuf.ProtoEnum(Name=@"ORDER_REMOVED", Value=1)]
            ORDER_REMOVED = 1,
            [global::ProtoBuf.ProtoEnum(Name=@"SENT_TO_DEALER", Value=8)]
            SENT_TO_DEALER = 8,
            [global::ProtoBuf.ProtoEnum(Name=@"DEALER_CANCEL", Value=9)]
            DEALER_CANCEL = 9,
            [global::ProtoBuf.ProtoEnum(Name=@"ERROR", Value=0)]
            ERROR = 0
        }
        
    }
    
}
