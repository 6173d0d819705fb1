/*
 * Defines the protobuf-net message types for asking for and returning quotation history. The
 * request names a symbol and a candle range from a nested enum, with optional date bounds, a count
 * and a numeric symbol id. Each of the two responses carries a single repeated list of nested
 * records. Each class only holds properties that protobuf-net reads and writes by tag number, and
 * each keeps an extension slot so fields it does not declare are kept for re-serialisation.
 */
using System.Collections.Generic;
using System.Net.Sockets;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

using ProtoBuf;
using ProtoBuf.Meta;
using com.solralio.tradeplatform.commons.protobufs;

namespace com.solralio.tradeplatform.commons.protobufs
{
  /// <summary>
  /// The contract name matters only for schema output; the encoded bytes carry tag numbers, so
  /// renaming the class or its properties leaves the wire format unchanged.
  /// </summary>
  [global::ProtoBuf.ProtoContractAttribute(Name=@"RequestQuotationHistory")]
  public class RequestQuotationHistory : global::ProtoBuf.IExtensible
  {
    public RequestQuotationHistory() {}
    
    private string _symbol;
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name=@"symbol", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string symbol
    {
      get { return _symbol; }
      set { _symbol = value; }
    }
    /// <summary>
    /// The backing field starts at default(OHLCRange), which is 0 and matches none of the named
    /// members, yet as a required field it is always written, so set time_range before serialising;
    /// TwosComplement sends the enum's number as a plain varint, so MINUTE5 goes out as 101.
    /// </summary>
    private RequestQuotationHistory.OHLCRange _time_range;
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name=@"time_range", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public RequestQuotationHistory.OHLCRange time_range
    {
      get { return _time_range; }
      set { _time_range = value; }
    }
    private long _first_date;
    /// <summary>
    /// With DefaultValue 0, protobuf-net omits these optional longs when they are 0, so a reader
    /// cannot tell an explicit 0 from an absent field; both read as 0.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"first_date", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [DefaultValue(default(long))]
    public long first_date
    {
      get { return _first_date; }
      set { _first_date = value; }
    }
    private long _last_date;
    [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name=@"last_date", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [DefaultValue(default(long))]
    public long last_date
    {
      get { return _last_date; }
      set { _last_date = value; }
    }
    private long _count;
    [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name=@"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [DefaultValue(default(long))]
    public long count
    {
      get { return _count; }
      set { _count = value; }
    }
    
    /// <summary>
    /// The initializer and DefaultValue must stay equal: -1 is omitted on write and restored by the
    /// initializer when the field is absent on read, while any other negative, such as -2, costs
    /// ten bytes as a TwosComplement varint.
    /// </summary>
    private long _symbolId = (long)-1;
    [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name=@"symbolId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [DefaultValue((long)-1)]
    public long symbolId
    {
      get { return _symbolId; }
      set { _symbolId = value; }
    }
    /// <summary>
    /// Holds fields whose tags this class does not declare, created lazily through
    /// GetExtensionObject and written back out, so they survive a read-then-write pass.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

    /// <summary>
    /// Wire values run from 100 to 110, not from 0; the numbers, not the member order, reach the
    /// peer, so adding a member must not renumber the others.
    /// </summary>
    [global::ProtoBuf.ProtoContractAttribute(Name=@"OHLCRange")]
    public enum OHLCRange
    {
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"MINUTE1", Value=100)]
      MINUTE1 = 100,
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"MINUTE5", Value=101)]
      MINUTE5 = 101,
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"MINUTE10", Value=102)]
      MINUTE10 = 102,
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"MINUTE15", Value=103)]
      MINUTE15 = 103,
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"MINUTE30", Value=104)]
      MINUTE30 = 104,
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"HOUR1", Value=105)]
      HOUR1 = 105,
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"HOUR2", Value=106)]
      HOUR2 = 106,
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"HOUR4", Value=107)]
      HOUR4 = 107,
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"DAY1", Value=108)]
      DAY1 = 108,
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"WEEK1", Value=109)]
      WEEK1 = 109,
      [global::ProtoBuf.ProtoEnumAttribute(Name=@"MONTH1", Value=110)]
      MONTH1 = 110
    }

  }

  [global::ProtoBuf.ProtoContractAttribute(Name=@"ResponseQuotationHistory")]
  public class ResponseQuotationHistory : global::ProtoBuf.IExtensible
  {
    public ResponseQuotationHistory() {}
    
    /// <summary>
    /// Created once with no setter, so the list is never null; callers add to it and protobuf-net
    /// appends decoded elements to this same instance, writing each as its own length-delimited
    /// entry under tag 2 and nothing for an empty list.
    /// </summary>
    private readonly global::System.Collections.Generic.List<com.solralio.tradeplatform.commons.protobufs.QuotationOHLC> _quotation_ohlc = new global::System.Collections.Generic.List<com.solralio.tradeplatform.commons.protobufs.QuotationOHLC>();
    [global::ProtoBuf.ProtoMemberAttribute(2, Name=@"quotation_ohlc", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<com.solralio.tradeplatform.commons.protobufs.QuotationOHLC> quotation_ohlc
    {
      get { return _quotation_ohlc; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Same shape as ResponseQuotationHistory, with QuotationTick entries in its single repeated
  /// field.
  /// </summary>
  [global::ProtoBuf.ProtoContractAttribute(Name=@"ResponseTick")]
  public class ResponseTick : global::ProtoBuf.IExtensible
  {
    public ResponseTick() {}
    
    private readonly global::System.Collections.Generic.List<com.solralio.tradeplatform.commons.protobufs.QuotationTick> _quotation_tick = new global::System.Collections.Generic.List<com.solralio.tradeplatform.commons.protobufs.QuotationTick>();
    [global::ProtoBuf.ProtoMemberAttribute(2, Name=@"quotation_tick", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<com.solralio.tradeplatform.commons.protobufs.QuotationTick> quotation_tick
    {
      get { return _quotation_tick; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}

#pragma warning restore CS1591, CS0612, CS3021
