/*
 * Asks to remove a pending order by its identifier, which is required and always written under tag
 * 1. An optional comment goes under tag 2 and is left off when empty.
 */
namespace com.solralio.tradeplatform.commons.protobufs
{
    using ProtoBuf;
    
    [global::ProtoBuf.ProtoContract(Name=@"RequestRemovePendingOrder")]
    public class RequestRemovePendingOrder : global::ProtoBuf.IExtensible
    {
        public RequestRemovePendingOrder() {}
        
        private long _pending_order_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"pending_order_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long pending_order_id
        {
            get { return _pending_order_id; }
            set { _pending_order_id = value; }
        }
        private string _comment = "";
        /// <summary>
        /// The field starts empty and DefaultValue matches, so an unset comment adds no bytes and
        /// an absent one reads back as empty.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"comment", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string comment
        {
            get { return _comment; }
            set { _comment = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
