/*
 * Reports the result of a pending-order request: a required outcome code, plus an optional
 * PendingOrder, dealer order identifier, dealer message and error message. The optional fields are
 * not written when null, 0 or empty. The nested enum has four members numbered 0, 1, 8 and 9.
 */
namespace com.solralio.tradeplatform.commons.protobufs
{
    using ProtoBuf;
    
    [global::ProtoBuf.ProtoContract(Name=@"ResponsePendingOrder")]
    public class ResponsePendingOrder : global::ProtoBuf.IExtensible
    {
        public ResponsePendingOrder() {}
        
        private ResponsePendingOrder.PendingOrderResponseType _type;
        /// <summary>
        /// Required with no initializer, so a new response has type ERROR, the member at 0, and
        /// that value is still written.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ResponsePendingOrder.PendingOrderResponseType type
        {
            get { return _type; }
            set { _type = value; }
        }
        private PendingOrder _pending_order = null;
        /// <summary>
        /// Embedded PendingOrder that starts as null and is then not written, so a reader has to
        /// allow for it being null.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"pending_order", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public PendingOrder pending_order
        {
            get { return _pending_order; }
            set { _pending_order = value; }
        }
        private long _dealer_order_id = default(long);
        /// <summary>
        /// Uses the same tags 4 to 6 and defaults as the dealer and error fields of
        /// ResponseOpenOrder.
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
        /// SENT_TO_DEALER and DEALER_CANCEL keep 8 and 9, the numbers they have in
        /// ResponseOpenOrder.OpenOrderResponseType, so casting by integer keeps these names.
        /// ORDER_SCHEDULED at 1 would instead cast to POSITION_OPENED.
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
