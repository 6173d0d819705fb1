/*
 * Wraps a single OpenOrder as the request message, sent under required tag 1 as a length-prefixed
 * embedded message. The extension object keeps any incoming fields with other tags.
 */
namespace com.solralio.tradeplatform.commons.protobufs
{
    using ProtoBuf;
    
    [global::ProtoBuf.ProtoContract(Name=@"RequestOpenOrder")]
    public class RequestOpenOrder : global::ProtoBuf.IExtensible
    {
        public RequestOpenOrder() {}
        
        private OpenOrder _open_order;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"open_order", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public OpenOrder open_order
        {
            get { return _open_order; }
            set { _open_order = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
