/*
 * Wraps a UserInfo as the single required field of a protobuf-net request message, with extension
 * storage for fields whose tags are not declared.
 */
namespace com.solralio.tradeplatform.commons.protobufs
{
    [global::ProtoBuf.ProtoContract(Name = @"RequestChangeUserInfo")]
    public class RequestChangeUserInfo : global::ProtoBuf.IExtensible
    {
        private UserInfo _user_info;
        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// Tag 1, written length-prefixed as a nested message under the key byte 0x0A.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"user_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public UserInfo user_info
        {
            get { return _user_info; }
            set { _user_info = value; }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
