/*
 * Declares protobuf-net message contracts for request and reply payloads. The groups are
 * binary-options pending-order replies and removal, keyed text items in a category (load, save,
 * delete, list), currency and instrument listings, and a start-encryption reply. Each property is
 * bound to a numbered field by ProtoMember, and those tag numbers, not names or declaration order,
 * decide the wire format, so changing one breaks peers. Optional members pair a DefaultValue with
 * an equal field initializer, so a default value is left out when writing and comes back from the
 * initializer when reading. Required members are written every time, and every class keeps fields
 * it does not declare in a per-instance extension object.
 */
#pragma warning disable 1591, 0612
#region Designer generated code

using pb = global::ProtoBuf;
namespace com.solralio.tradeplatform.commons.protobufs {
  
  /// <summary>
  /// Reply to an open-pending-order call: an outcome code, the order itself, a server time and an
  /// error text. Only type is required; the other three are written only when they differ from
  /// their defaults.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"ResponseBinaryOptionsOpenPendingOrder")]
  public class ResponseBinaryOptionsOpenPendingOrder : pb::IExtensible {
    /// <summary>
    /// No initializer, so a new instance starts at 0, which is ERROR; because type is required,
    /// that ERROR is sent unless a caller sets another outcome.
    /// </summary>
    private com.solralio.tradeplatform.commons.protobufs.ResponseBinaryOptionsOpenPendingOrder.ResponseOpenPendingOrderType _type;
    private string _error_message = "";
    private com.solralio.tradeplatform.commons.protobufs.BinaryOptionsPendingOrderInfo _order = null;
    private long _server_local_unix_time = default(long);
    /// <summary>
    /// Sent as its numeric value in varint form. ERROR is declared last but holds 0, the value an
    /// unset field has.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"ResponseOpenPendingOrderType")]
    public enum ResponseOpenPendingOrderType {
            
      [global::ProtoBuf.ProtoEnum(Name=@"POSITION_OPENED", Value=1)]
      POSITION_OPENED = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"REJECTED", Value=2)]
      REJECTED = 2,
            
      [global::ProtoBuf.ProtoEnum(Name=@"TIMEOUT", Value=3)]
      TIMEOUT = 3,
            
      [global::ProtoBuf.ProtoEnum(Name=@"FORBIDDEN", Value=4)]
      FORBIDDEN = 4,
            
      [global::ProtoBuf.ProtoEnum(Name=@"ERROR", Value=0)]
      ERROR = 0
    }
  
    /// <summary>
    /// Tag 1 and required, so it is written on every serialize, even when it is ERROR (0).
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public com.solralio.tradeplatform.commons.protobufs.ResponseBinaryOptionsOpenPendingOrder.ResponseOpenPendingOrderType type {
      get { return _type; }
      set { _type = value; }
    }
    /// <summary>
    /// Optional nested message: null is left out on write, and an absent tag 2 leaves the
    /// initializer's null in place, so readers must test for null before using the order.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"order", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public com.solralio.tradeplatform.commons.protobufs.BinaryOptionsPendingOrderInfo order {
      get { return _order; }
      set { _order = value; }
    }
    /// <summary>
    /// DefaultValue equals the initializer 0L, so a time of 0 is not written and reads back as 0.
    /// If the initializer became -1 while DefaultValue stayed 0, a sent 0 would be dropped and
    /// arrive as -1; keep the two equal.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"server_local_unix_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long server_local_unix_time {
      get { return _server_local_unix_time; }
      set { _server_local_unix_time = value; }
    }
    /// <summary>
    /// Tag 4 though declared before the extension object. An empty string is not written, and an
    /// absent field reads back as "" from the initializer.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"error_message", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string error_message {
      get { return _error_message; }
      set { _error_message = value; }
    }
    /// <summary>
    /// Holds fields read under tags this class does not declare, so they survive a read and are
    /// written back on the next serialize; stays null until something needs it.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Explicit interface implementation, kept off the public surface;
    /// Extensible.GetExtensionObject builds the backing store only when createIfMissing is true and
    /// may otherwise return null.
    /// </summary>
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Removal request that carries only the id of the pending order.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"RequestBinaryOptionsRemovePendingOrder")]
  public class RequestBinaryOptionsRemovePendingOrder : pb::IExtensible {
    private long _order_id;
    /// <summary>
    /// Required varint: small positive ids take one or two bytes, while any negative long takes ten
    /// under TwosComplement.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"order_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long order_id {
      get { return _order_id; }
      set { _order_id = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Reply to a removal request: a required outcome and an optional error text.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"ResponseBinaryOptionsRemovePendingOrder")]
  public class ResponseBinaryOptionsRemovePendingOrder : pb::IExtensible {
    private com.solralio.tradeplatform.commons.protobufs.ResponseBinaryOptionsRemovePendingOrder.ResponseRemovePendingOrderType _type;
    private string _error_message = "";
    /// <summary>
    /// Two outcomes only; with no initializer on _type a fresh reply reports ERROR (0).
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"ResponseRemovePendingOrderType")]
    public enum ResponseRemovePendingOrderType {
            
      [global::ProtoBuf.ProtoEnum(Name=@"ORDER_REMOVED", Value=1)]
      ORDER_REMOVED = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"ERROR", Value=0)]
      ERROR = 0
    }
  
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public com.solralio.tradeplatform.commons.protobufs.ResponseBinaryOptionsRemovePendingOrder.ResponseRemovePendingOrderType type {
      get { return _type; }
      set { _type = value; }
    }
    /// <summary>
    /// Left out when "", so detail text travels only when the sender fills it in.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"error_message", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string error_message {
      get { return _error_message; }
      set { _error_message = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Reply listing pending orders together with a required server time.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"ResponseBinaryOptionsListPendingOrders")]
  public class ResponseBinaryOptionsListPendingOrders : pb::IExtensible {
    private long _server_local_unix_time;
    /// <summary>
    /// Readonly list created with the instance; the property has no setter, so the serializer adds
    /// decoded orders into this list. It is never null, and an empty list writes nothing and reads
    /// back empty.
    /// </summary>
    private readonly global::System.Collections.Generic.List<com.solralio.tradeplatform.commons.protobufs.BinaryOptionsPendingOrderInfo> _pending_orders = new global::System.Collections.Generic.List<com.solralio.tradeplatform.commons.protobufs.BinaryOptionsPendingOrderInfo>();
    /// <summary>
    /// Repeated message field: each order is written as its own tag-1 entry, in list order.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"pending_orders", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<com.solralio.tradeplatform.commons.protobufs.BinaryOptionsPendingOrderInfo> pending_orders {
      get { return _pending_orders; }
    }
  
    /// <summary>
    /// Required here, unlike the optional time in the open-order reply, so a value of 0 is still
    /// written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"server_local_unix_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long server_local_unix_time {
      get { return _server_local_unix_time; }
      set { _server_local_unix_time = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Keyed text entry within a category; key and data are required, and category falls back to
  /// "user".
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"ClobItem")]
  public class ClobItem : pb::IExtensible {
    private string _key;
    private string _data;
    private string _category = "user";
    /// <summary>
    /// Tag 3 though declared first. A category of "user" equals the DefaultValue, so it is not sent
    /// and the reader's initializer restores it; initializer and DefaultValue must stay identical.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"category", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("user")]
    public string category {
      get { return _category; }
      set { _category = value; }
    }
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"key", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string key {
      get { return _key; }
      set { _key = value; }
    }
    /// <summary>
    /// Carried as a length-delimited string under tag 2; required, so an empty string is still
    /// written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"data", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string data {
      get { return _data; }
      set { _data = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Request for one item by key and category. Category sits at tag 2 here but at tag 3 in
  /// ClobItem, so bytes of one message cannot be read as the other.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"RequestLoadClobItem")]
  public class RequestLoadClobItem : pb::IExtensible {
    private string _key;
    private string _category = "user";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"category", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("user")]
    public string category {
      get { return _category; }
      set { _category = value; }
    }
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"key", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string key {
      get { return _key; }
      set { _key = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Reply to a load request: a required outcome and the item when one is returned.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"ResponseLoadClobItem")]
  public class ResponseLoadClobItem : pb::IExtensible {
    private com.solralio.tradeplatform.commons.protobufs.ResponseLoadClobItem.LoadClobItemResponseType _response_type;
    private com.solralio.tradeplatform.commons.protobufs.ClobItem _data = null;
    /// <summary>
    /// ERROR 0, KEY_NOT_FOUND 1, OK 2; with no initializer on _response_type a fresh reply reports
    /// ERROR.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"LoadClobItemResponseType")]
    public enum LoadClobItemResponseType {
            
      [global::ProtoBuf.ProtoEnum(Name=@"ERROR", Value=0)]
      ERROR = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"KEY_NOT_FOUND", Value=1)]
      KEY_NOT_FOUND = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"OK", Value=2)]
      OK = 2
    }
  
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"response_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public com.solralio.tradeplatform.commons.protobufs.ResponseLoadClobItem.LoadClobItemResponseType response_type {
      get { return _response_type; }
      set { _response_type = value; }
    }
    /// <summary>
    /// Null whenever tag 2 is absent, so a reply that carries no item yields data == null and must
    /// be checked.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"data", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public com.solralio.tradeplatform.commons.protobufs.ClobItem data {
      get { return _data; }
      set { _data = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Wraps a whole ClobItem as a required nested message under tag 1, so key, data and category
  /// travel together.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"RequestSaveClobItem")]
  public class RequestSaveClobItem : pb::IExtensible {
    private com.solralio.tradeplatform.commons.protobufs.ClobItem _data;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"data", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public com.solralio.tradeplatform.commons.protobufs.ClobItem data {
      get { return _data; }
      set { _data = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::ProtoBuf.ProtoContract(Name=@"ResponseSaveClobItem")]
  public class ResponseSaveClobItem : pb::IExtensible {
    private com.solralio.tradeplatform.commons.protobufs.ResponseSaveClobItem.SaveClobItemResponseType _response_type;
    /// <summary>
    /// Only 0 and 2 are defined; no member has value 1, which the load and delete replies use for
    /// KEY_NOT_FOUND, so OK keeps the number 2 in all three enums.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"SaveClobItemResponseType")]
    public enum SaveClobItemResponseType {
            
      [global::ProtoBuf.ProtoEnum(Name=@"ERROR", Value=0)]
      ERROR = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"OK", Value=2)]
      OK = 2
    }
  
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"response_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public com.solralio.tradeplatform.commons.protobufs.ResponseSaveClobItem.SaveClobItemResponseType response_type {
      get { return _response_type; }
      set { _response_type = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Delete request with the same tag layout as the load request: key at 1, category at 2 with the
  /// "user" default.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"RequestDeleteClobItem")]
  public class RequestDeleteClobItem : pb::IExtensible {
    private string _key;
    private string _category = "user";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"category", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("user")]
    public string category {
      get { return _category; }
      set { _category = value; }
    }
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"key", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string key {
      get { return _key; }
      set { _key = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::ProtoBuf.ProtoContract(Name=@"ResponseDeleteClobItem")]
  public class ResponseDeleteClobItem : pb::IExtensible {
    private com.solralio.tradeplatform.commons.protobufs.ResponseDeleteClobItem.DeleteClobItemResponseType _response_type;
    /// <summary>
    /// Numbers match the load reply's enum: 0 ERROR, 1 KEY_NOT_FOUND, 2 OK.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"DeleteClobItemResponseType")]
    public enum DeleteClobItemResponseType {
            
      [global::ProtoBuf.ProtoEnum(Name=@"ERROR", Value=0)]
      ERROR = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"KEY_NOT_FOUND", Value=1)]
      KEY_NOT_FOUND = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"OK", Value=2)]
      OK = 2
    }
  
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"response_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public com.solralio.tradeplatform.commons.protobufs.ResponseDeleteClobItem.DeleteClobItemResponseType response_type {
      get { return _response_type; }
      set { _response_type = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Listing entry for an item: key, category and a size in place of the data. Key (1) and category
  /// (3) share ClobItem's tags, with size at tag 2 where ClobItem has data.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"ClobItemDescriptor")]
  public class ClobItemDescriptor : pb::IExtensible {
    private string _key;
    private string _category = "user";
    private long _size;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"category", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("user")]
    public string category {
      get { return _category; }
      set { _category = value; }
    }
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"key", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string key {
      get { return _key; }
      set { _key = value; }
    }
    /// <summary>
    /// Required long in varint form; written even when 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"size", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long size {
      get { return _size; }
      set { _size = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Reply that lists item descriptors.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"ResponseListClobItems")]
  public class ResponseListClobItems : pb::IExtensible {
    /// <summary>
    /// Readonly and filled in place by the serializer; with no entries the message body is empty.
    /// </summary>
    private readonly global::System.Collections.Generic.List<com.solralio.tradeplatform.commons.protobufs.ClobItemDescriptor> _descriptors = new global::System.Collections.Generic.List<com.solralio.tradeplatform.commons.protobufs.ClobItemDescriptor>();
    [global::ProtoBuf.ProtoMember(1, Name=@"descriptors", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<com.solralio.tradeplatform.commons.protobufs.ClobItemDescriptor> descriptors {
      get { return _descriptors; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Currency record; all three members are required and so are written even when empty or 0.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"CurrencyInfo")]
  public class CurrencyInfo : pb::IExtensible {
    private string _code;
    private string _name;
    /// <summary>
    /// Varint long; required, so a precision of 0 is still sent.
    /// </summary>
    private long _precision;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string code {
      get { return _code; }
      set { _code = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string name {
      get { return _name; }
      set { _name = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"precision", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long precision {
      get { return _precision; }
      set { _precision = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Reply that lists currency records.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"ResponseCurrencyInfo")]
  public class ResponseCurrencyInfo : pb::IExtensible {
    private readonly global::System.Collections.Generic.List<com.solralio.tradeplatform.commons.protobufs.CurrencyInfo> _currency_infos = new global::System.Collections.Generic.List<com.solralio.tradeplatform.commons.protobufs.CurrencyInfo>();
    /// <summary>
    /// Uses tag 2 and declares no tag 1, so any tag-1 data from a sender maps to no property and is
    /// kept in the extension object.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"currency_infos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<com.solralio.tradeplatform.commons.protobufs.CurrencyInfo> currency_infos {
      get { return _currency_infos; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Holds one required string, server_key; nothing in this class interprets its content.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"EncryptionParameters")]
  public class EncryptionParameters : pb::IExtensible {
    private string _server_key;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"server_key", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string server_key {
      get { return _server_key; }
      set { _server_key = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Reply to a start-encryption request. The parameters sit at tag 1 and the outcome at tag 2, the
  /// reverse of the other replies here, which put the outcome first.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"ResponseStartEncryption")]
  public class ResponseStartEncryption : pb::IExtensible {
    private com.solralio.tradeplatform.commons.protobufs.EncryptionParameters _encryption_parameters;
    /// <summary>
    /// Initialized to ERROR to match the DefaultValue below, so a reply without tag 2 reads as
    /// ERROR.
    /// </summary>
    private com.solralio.tradeplatform.commons.protobufs.ResponseStartEncryption.StartEncryptionResponseType _type = com.solralio.tradeplatform.commons.protobufs.ResponseStartEncryption.StartEncryptionResponseType.ERROR;
    [global::ProtoBuf.ProtoContract(Name=@"StartEncryptionResponseType")]
    public enum StartEncryptionResponseType {
            
      [global::ProtoBuf.ProtoEnum(Name=@"ERROR", Value=0)]
      ERROR = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"NOT_SUPPORTED", Value=1)]
      NOT_SUPPORTED = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"OK", Value=2)]
      OK = 2
    }
  
    /// <summary>
    /// Required even though the outcome may be ERROR or NOT_SUPPORTED, so a reply must carry a
    /// parameters object whatever the outcome.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"encryption_parameters", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public com.solralio.tradeplatform.commons.protobufs.EncryptionParameters encryption_parameters {
      get { return _encryption_parameters; }
      set { _encryption_parameters = value; }
    }
    /// <summary>
    /// Optional: ERROR equals the default and is never written, so only NOT_SUPPORTED and OK show
    /// up on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(com.solralio.tradeplatform.commons.protobufs.ResponseStartEncryption.StartEncryptionResponseType.ERROR)]
    public com.solralio.tradeplatform.commons.protobufs.ResponseStartEncryption.StartEncryptionResponseType type {
      get { return _type; }
      set { _type = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Instrument record: code, id, category, currencies, precision, lot limits, levels, tick data,
  /// execution and trade mode. Only code and precision are required. Tags 2 and 9 to 13 are not
  /// declared, so data under them goes to the extension object.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"InstrumentInfo")]
  public class InstrumentInfo : pb::IExtensible {
    private string _code;
    /// <summary>
    /// Defaults to -1L, matching DefaultValue: -1 is not written and an absent tag 22 reads back as
    /// -1, while any other negative value costs ten bytes.
    /// </summary>
    private long _symbol_id = -1L;
    private string _category = "";
    /// <summary>
    /// Null unless sent; a CurrencyInfo nested here still has its own required members.
    /// </summary>
    private com.solralio.tradeplatform.commons.protobufs.CurrencyInfo _base_currency = null;
    private com.solralio.tradeplatform.commons.protobufs.CurrencyInfo _quote_currency = null;
    private long _precision;
    private long _pip_precision = default(long);
    /// <summary>
    /// The lot fields default to 0, which is never written, so a reader cannot tell a sent 0 from a
    /// missing field.
    /// </summary>
    private long _lotMin = default(long);
    private long _lotMax = default(long);
    private long _lotStep = default(long);
    private long _limit_stop_level = default(long);
    private long _mt4_spread_difference = default(long);
    /// <summary>
    /// Initializer matches the DefaultValue below, so MARKET is never written and an absent tag 16
    /// reads back as MARKET.
    /// </summary>
    private com.solralio.tradeplatform.commons.protobufs.InstrumentExecution _instrument_execution = com.solralio.tradeplatform.commons.protobufs.InstrumentExecution.MARKET;
    private long _tick_size = default(long);
    private long _tick_value = default(long);
    /// <summary>
    /// Declared among the data fields, but it has no ProtoMember, so its position has no effect on
    /// the wire.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    private string _description = "";
    /// <summary>
    /// FULL_ACCESS is both initializer and DefaultValue, so an instrument with full access sends no
    /// tag 20.
    /// </summary>
    private com.solralio.tradeplatform.commons.protobufs.InstrumentTradeMode _trade_mode = com.solralio.tradeplatform.commons.protobufs.InstrumentTradeMode.FULL_ACCESS;
    private bool _long_only = false;
    /// <summary>
    /// Tag 1 and required: the only string that is always written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string code {
      get { return _code; }
      set { _code = value; }
    }
    /// <summary>
    /// Declared second but tagged 22; the tag, not the declaration order, places it on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(22, IsRequired = false, Name=@"symbol_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(-1L)]
    public long symbol_id {
      get { return _symbol_id; }
      set { _symbol_id = value; }
    }
    [global::ProtoBuf.ProtoMember(23, IsRequired = false, Name=@"category", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string category {
      get { return _category; }
      set { _category = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"base_currency", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public com.solralio.tradeplatform.commons.protobufs.CurrencyInfo base_currency {
      get { return _base_currency; }
      set { _base_currency = value; }
    }
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"quote_currency", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public com.solralio.tradeplatform.commons.protobufs.CurrencyInfo quote_currency {
      get { return _quote_currency; }
      set { _quote_currency = value; }
    }
    /// <summary>
    /// Required, so written even when 0; separate from the optional pip_precision at tag 24, which
    /// is left out when 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"precision", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long precision {
      get { return _precision; }
      set { _precision = value; }
    }
    [global::ProtoBuf.ProtoMember(24, IsRequired = false, Name=@"pip_precision", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long pip_precision {
      get { return _pip_precision; }
      set { _pip_precision = value; }
    }
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"lotMin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long lotMin {
      get { return _lotMin; }
      set { _lotMin = value; }
    }
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"lotMax", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long lotMax {
      get { return _lotMax; }
      set { _lotMax = value; }
    }
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"lotStep", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long lotStep {
      get { return _lotStep; }
      set { _lotStep = value; }
    }
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"limit_stop_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long limit_stop_level {
      get { return _limit_stop_level; }
      set { _limit_stop_level = value; }
    }
    /// <summary>
    /// Optional varint, left out when 0 like the other long settings of this class.
    /// </summary>
    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"mt4_spread_difference", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long mt4_spread_difference {
      get { return _mt4_spread_difference; }
      set { _mt4_spread_difference = value; }
    }
    [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"instrument_execution", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(com.solralio.tradeplatform.commons.protobufs.InstrumentExecution.MARKET)]
    public com.solralio.tradeplatform.commons.protobufs.InstrumentExecution instrument_execution {
      get { return _instrument_execution; }
      set { _instrument_execution = value; }
    }
    [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"tick_size", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long tick_size {
      get { return _tick_size; }
      set { _tick_size = value; }
    }
    [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"tick_value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long tick_value {
      get { return _tick_value; }
      set { _tick_value = value; }
    }
    [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name=@"description", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string description {
      get { return _description; }
      set { _description = value; }
    }
    [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name=@"trade_mode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(com.solralio.tradeplatform.commons.protobufs.InstrumentTradeMode.FULL_ACCESS)]
    public com.solralio.tradeplatform.commons.protobufs.InstrumentTradeMode trade_mode {
      get { return _trade_mode; }
      set { _trade_mode = value; }
    }
    /// <summary>
    /// A bool is sent as varint 1 for true; false equals the default and is left out.
    /// </summary>
    [global::ProtoBuf.ProtoMember(21, IsRequired = false, Name=@"long_only", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(false)]
    public bool long_only {
      get { return _long_only; }
      set { _long_only = value; }
    }
    /// <summary>
    /// Same lazy extension store as the other contracts, backed by the field declared among the
    /// data fields.
    /// </summary>
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Reply that lists instrument records.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"ResponseInstrumentInfo")]
  public class ResponseInstrumentInfo : pb::IExtensible {
    /// <summary>
    /// Readonly list the serializer fills in place; each instrument is its own tag-1 entry, and an
    /// empty list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<com.solralio.tradeplatform.commons.protobufs.InstrumentInfo> _instrument_infos = new global::System.Collections.Generic.List<com.solralio.tradeplatform.commons.protobufs.InstrumentInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"instrument_infos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<com.solralio.tradeplatform.commons.protobufs.InstrumentInfo> instrument_infos {
      get { return _instrument_infos; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

#endregion
