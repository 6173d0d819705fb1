/*
 * Returns PendingOrder messages as repeated tag 1; an empty list writes nothing.
 */
namespace com.solralio.tradeplatform.commons.protobufs
{
    using ProtoBuf;
    using System.Collections.Generic;
    
    [global::ProtoBuf.ProtoContract(Name=@"ResponseListPendingOrders")]
    public class ResponseListPendingOrders : global::ProtoBuf.IExtensible
    {
        public ResponseListPendingOrders() {}
        
        /// <summary>
        /// Readonly and created with the object, so the list is never null. Having no setter, it is
        /// filled in place by protobuf-net while reading, and each entry is written as its own
        /// tag-1 embedded message.
        /// </summary>
        private readonly global::System.Collections.Generic.List<PendingOrder> _pending_orders = new global::System.Collections.Generic.List<PendingOrder>();
        [global::ProtoBuf.ProtoMember(1, Name=@"pending_orders", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PendingOrder> pending_orders
        {
            get { return _pending_orders; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
