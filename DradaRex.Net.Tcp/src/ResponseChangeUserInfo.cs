/*
 * Protobuf-net contract for the reply to a user-info change: field 1 carries the resulting
 * UserInfo message and field 2 a success flag. Both are marked required, and the extension object
 * holds fields not declared here so that they survive reading and writing again.
 */
namespace com .solralio .tradeplatform .commons .protobufs
{
  
  [global::ProtoBuf.ProtoContract(Name=@"ResponseChangeUserInfo")]
  public partial class ResponseChangeUserInfo : global::ProtoBuf.IExtensible
  {
    
    private com .solralio .tradeplatform .commons .protobufs .UserInfo _user_info;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"user_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public com .solralio .tradeplatform .commons .protobufs .UserInfo user_info
    {
      get { return _user_info; }
      set { _user_info = value; }
    }
    private bool _success;
    /// <summary>
    /// IsRequired makes the serializer write the flag even when it is false.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"success", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool success
    {
      get { return _success; }
      set { _success = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// The extension object is created only when createIfMissing is true and none exists yet.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
