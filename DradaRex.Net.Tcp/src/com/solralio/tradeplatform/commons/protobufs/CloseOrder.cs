/*
 * Describes a close request as a protobuf-net contract. A position identifier, a volume and a
 * price are required and always written. An optional deviation, comment and sub-account identifier
 * are left off the wire when they equal their defaults. Serialization goes by the tag numbers in
 * the ProtoMember attributes, so those numbers, not the property order, must stay in step with
 * whatever peer reads the message.
 */
namespace com.solralio.tradeplatform.commons.protobufs
{
    using ProtoBuf;
    
    [global::ProtoBuf.ProtoContract(Name=@"CloseOrder")]
    public class CloseOrder : global::ProtoBuf.IExtensible
    {
        public CloseOrder() {}
        
        private long _position_id;
        /// <summary>
        /// Marked required, so protobuf-net writes this field even when it holds 0. TwosComplement
        /// sends it as a plain varint, where a negative value costs ten bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"position_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long position_id
        {
            get { return _position_id; }
            set { _position_id = value; }
        }
        private long _volume;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"volume", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long volume
        {
            get { return _volume; }
            set { _volume = value; }
        }
        private long _price;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"price", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long price
        {
            get { return _price; }
            set { _price = value; }
        }
        private long _instant_order_deviation = default(long);
        /// <summary>
        /// The DefaultValue of 0 matches the field initializer, so 0 is left out when writing, and
        /// an absent field reads back as 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"instant_order_deviation", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long instant_order_deviation
        {
            get { return _instant_order_deviation; }
            set { _instant_order_deviation = value; }
        }
        private string _comment = "";
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"comment", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string comment
        {
            get { return _comment; }
            set { _comment = value; }
        }
        private long _sub_account_id = default(long);
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"sub_account_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long sub_account_id
        {
            get { return _sub_account_id; }
            set { _sub_account_id = value; }
        }
        /// <summary>
        /// Holds fields whose tags this class does not declare, so such data survives a read and a
        /// rewrite. GetExtensionObject creates the store only when createIfMissing is true.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
