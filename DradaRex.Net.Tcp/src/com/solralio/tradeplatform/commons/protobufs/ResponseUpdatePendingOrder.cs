/*
 * Reports the result of updating a pending order. Its fields, tags and nested enum are laid out
 * exactly as in ResponsePendingOrder, so the same bytes decode into either class. The type code is
 * required and always written. The updated PendingOrder and the dealer and error fields are
 * optional and dropped when null, 0 or empty.
 */
namespace com.solralio.tradeplatform.commons.protobufs
{
    using ProtoBuf;
    
    [global::ProtoBuf.ProtoContract(Name=@"ResponseUpdatePendingOrder")]
    public class ResponseUpdatePendingOrder : global::ProtoBuf.IExtensible
    {
        public ResponseUpdatePendingOrder() {}
        
        private ResponseUpdatePendingOrder.PendingOrderResponseType _type;
        /// <summary>
        /// The type starts at 0, which names ERROR in this enum, and since it is required that 0
        /// still goes on the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ResponseUpdatePendingOrder.PendingOrderResponseType type
        {
            get { return _type; }
            set { _type = value; }
        }
        private PendingOrder _pending_order = null;
        /// <summary>
        /// Tag 2 embeds the PendingOrder as a nested message; left null, it adds nothing to the
        /// output.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"pending_order", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public PendingOrder pending_order
        {
            get { return _pending_order; }
            set { _pending_order = value; }
        }
        private long _dealer_order_id = default(long);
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
        /// <summary>
        /// An empty error_message matches its DefaultValue and is skipped, so a reader sees empty
        /// text both when none was sent and when an empty one was set.
        /// </summary>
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
        /// Nested in this class, so it is a separate type from
        /// ResponsePendingOrder.PendingOrderResponseType despite identical names and numbers.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name=@"PendingOrderResponseType")]
        public enum PendingOrderResponseType
        {
            
            [global::ProtoBuf.ProtoEnum(Name=@"ORDER_SCHEDULED", Value=1)]
            ORDER_SCHEDULED = 1,
            [global::ProtoBuf.ProtoEnum(Name=@"SENT_TO_DEALER", Value=8)]
            SENT_TO_DEALER = 8,
            [global::ProtoBuf.ProtoEnum(Name=@"DEALER_CANCEL", Value=9)]
            DEALER_CANCEL = 9,
            [global::ProtoBuf.ProtoEnum(Name=@"ERROR", Value=0)]
            ERROR = 0
        }

    }
    
}
