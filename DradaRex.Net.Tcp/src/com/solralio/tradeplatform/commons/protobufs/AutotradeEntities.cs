/*
 * Defines protobuf-net message contracts for automated trading. A strategy (AutoTrade) carries
 * display text, a status, a symbol and a period, an ordered list of typed parameters and a set of
 * limits, while other messages carry an analytics response, log entries and a list request. Each
 * typed parameter message pairs a current value with a default and, depending on the kind, bounds,
 * a step or a list of allowed values, and AutoTradeParameter wraps them behind a Type tag. Every
 * class keeps an IExtension object so fields with tags it does not declare survive a
 * read-and-write round trip. Optional scalars equal to their DefaultValue are left off the wire,
 * so each field initializer must match its attribute.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace com.solralio.tradeplatform.commons.protobufs
{
    /// <summary>
    /// Response carrying a list of analytics entries under tag 1. An empty list is written as no
    /// field at all, so a reader cannot tell an empty response from one that never set the field.
    /// </summary>
    [ProtoContract(Name = @"ResponseAutochartistAnalyticsInfo")]
    public class ResponseAutochartistAnalyticsInfo : IExtensible
    {
        /// <summary>
        /// Holds fields whose tags this contract does not declare. Extensible.GetExtensionObject
        /// creates it only when called with createIfMissing true, so it stays null for messages
        /// that had no such fields.
        /// </summary>
        private IExtension extensionObject;
        /// <summary>
        /// Readonly and exposed through a getter only: protobuf-net appends decoded entries to this
        /// existing list instead of assigning a new one, and callers add items rather than replace
        /// the list.
        /// </summary>
        private readonly List<AutochartistAnalyticsInfo> _info_entries = new List<AutochartistAnalyticsInfo>();
        [ProtoMember(1, Name = @"info_entries", DataFormat = DataFormat.Default)]
        public List<AutochartistAnalyticsInfo> info_entries
        {
            get { return _info_entries; }
        }
        /// <summary>
        /// Explicit interface implementation, so the extension store is reachable only through an
        /// IExtensible reference, not as a public member of the message.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }


    /// <summary>
    /// Display text used by strategies, parameters and enum choices: a code plus a human-readable
    /// name and description. Tags here run from 2 to 4, and a new member needs a tag outside them.
    /// </summary>
    [ProtoContract(Name = @"AutoTradeUIData")]
    public class AutoTradeUIData : IExtensible
    {
        private IExtension extensionObject;
        /// <summary>
        /// Initialized to "" to match DefaultValue(""), so an empty code is not written and a
        /// reader that finds no tag 2 keeps this "". The setter accepts null; protobuf-net writes
        /// nothing for it, so the value comes back as "" after a round trip.
        /// </summary>
        private string _code = "";
        [DefaultValue("")]
        [ProtoMember(2, IsRequired = false, Name = @"code", DataFormat = DataFormat.Default)]
        public string code
        {
            get { return _code; }
            set { _code = value; }
        }
        /// <summary>
        /// Same rule as code: "" is both the initializer and the DefaultValue, so an empty name is
        /// omitted on write and restored as "" on read.
        /// </summary>
        private string _name = "";
        [DefaultValue("")]
        [ProtoMember(3, IsRequired = false, Name = @"name", DataFormat = DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        private string _description = "";
        [ProtoMember(4, IsRequired = false, Name = @"description", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string description
        {
            get { return _description; }
            set { _description = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Boolean parameter holding the current value and the value the parameter starts from. Because
    /// false is the DefaultValue for both, a message with both false serializes to nothing except
    /// any extension fields.
    /// </summary>
    [ProtoContract(Name = @"ParameterBool")]
    public class ParameterBool : IExtensible
    {
        private IExtension extensionObject;
        private bool _value;
        [DefaultValue(false)]
        [ProtoMember(1, IsRequired = false, Name = @"value", DataFormat = DataFormat.Default)]
        public bool value
        {
            get { return _value; }
            set { _value = value; }
        }
        private bool _default_value;
        [DefaultValue(false)]
        [ProtoMember(2, IsRequired = false, Name = @"default_value", DataFormat = DataFormat.Default)]
        public bool default_value
        {
            get { return _default_value; }
            set { _default_value = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// String parameter with length bounds. The bounds are carried as sent; nothing in this class
    /// checks the length of value against them.
    /// </summary>
    [ProtoContract(Name = @"ParameterString")]
    public class ParameterString : IExtensible
    {
        private IExtension extensionObject;
        private string _value = "";
        [DefaultValue("")]
        [ProtoMember(1, IsRequired = false, Name = @"value", DataFormat = DataFormat.Default)]
        public string value
        {
            get { return _value; }
            set { _value = value; }
        }
        private string _default_value = "";
        [ProtoMember(2, IsRequired = false, Name = @"default_value", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string default_value
        {
            get { return _default_value; }
            set { _default_value = value; }
        }
        /// <summary>
        /// Encoded as a plain varint (TwosComplement), so 5 costs one byte while a negative length
        /// such as -1 would take ten bytes; 0 equals the DefaultValue and is left out.
        /// </summary>
        private long _min_length;
        [ProtoMember(3, IsRequired = false, Name = @"min_length", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long min_length
        {
            get { return _min_length; }
            set { _min_length = value; }
        }
        private long _max_length;
        [ProtoMember(4, IsRequired = false, Name = @"max_length", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long max_length
        {
            get { return _max_length; }
            set { _max_length = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Choice parameter: value and default_value hold strings, and available_values lists the
    /// choices with their display text. The class does not require value to appear among
    /// available_values.
    /// </summary>
    [ProtoContract(Name = @"ParameterEnum")]
    public class ParameterEnum : IExtensible
    {
        private IExtension extensionObject;
        private string _value = "";
        [ProtoMember(1, IsRequired = false, Name = @"value", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string value
        {
            get { return _value; }
            set { _value = value; }
        }
        private string _default_value = "";
        [ProtoMember(2, IsRequired = false, Name = @"default_value", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string default_value
        {
            get { return _default_value; }
            set { _default_value = value; }
        }
        private readonly List<AutoTradeUIData> _available_values = new List<AutoTradeUIData>();
        [ProtoMember(3, Name = @"available_values", DataFormat = DataFormat.Default)]
        public List<AutoTradeUIData> available_values
        {
            get { return _available_values; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Period parameter over RequestQuotationHistory.OHLCRange, with a current value, a default and
    /// the list of allowed periods.
    /// </summary>
    [ProtoContract(Name = @"ParameterPeriod")]
    public class ParameterPeriod : IExtensible
    {
        private IExtension extensionObject;
        /// <summary>
        /// Initialized to MINUTE1 to match the DefaultValue attribute. If the two differed, a
        /// MINUTE1 value would be skipped on write and then read back as the initializer's value
        /// instead.
        /// </summary>
        private RequestQuotationHistory.OHLCRange _value = RequestQuotationHistory.OHLCRange.MINUTE1;
        [ProtoMember(1, IsRequired = false, Name = @"value", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(RequestQuotationHistory.OHLCRange.MINUTE1)]
        public RequestQuotationHistory.OHLCRange value
        {
            get { return _value; }
            set { _value = value; }
        }
        private RequestQuotationHistory.OHLCRange _default_value = RequestQuotationHistory.OHLCRange.MINUTE1;
        [DefaultValue(RequestQuotationHistory.OHLCRange.MINUTE1)]
        [ProtoMember(2, IsRequired = false, Name = @"default_value", DataFormat = DataFormat.TwosComplement)]
        public RequestQuotationHistory.OHLCRange default_value
        {
            get { return _default_value; }
            set { _default_value = value; }
        }
        /// <summary>
        /// Repeated enum written with TwosComplement, so each period goes out as its numeric enum
        /// value; an empty list writes nothing.
        /// </summary>
        private readonly List<RequestQuotationHistory.OHLCRange> _available_values = new List<RequestQuotationHistory.OHLCRange>();
        [ProtoMember(3, Name = @"available_values", DataFormat = DataFormat.TwosComplement)]
        public List<RequestQuotationHistory.OHLCRange> available_values
        {
            get { return _available_values; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Same shape as ParameterPeriod but over ExtendedBinaryOptionsKind, with UP as both the
    /// initializer and the DefaultValue, so an UP value is omitted on the wire and restored on
    /// read.
    /// </summary>
    [ProtoContract(Name = @"ParameterBoKind")]
    public class ParameterBoKind : IExtensible
    {
        private IExtension extensionObject;
        private ExtendedBinaryOptionsKind _value = ExtendedBinaryOptionsKind.UP;
        [DefaultValue(ExtendedBinaryOptionsKind.UP)]
        [ProtoMember(1, IsRequired = false, Name = @"value", DataFormat = DataFormat.TwosComplement)]
        public ExtendedBinaryOptionsKind value
        {
            get { return _value; }
            set { _value = value; }
        }
        private ExtendedBinaryOptionsKind _default_value = ExtendedBinaryOptionsKind.UP;
        [DefaultValue(ExtendedBinaryOptionsKind.UP)]
        [ProtoMember(2, IsRequired = false, Name = @"default_value", DataFormat = DataFormat.TwosComplement)]
        public ExtendedBinaryOptionsKind default_value
        {
            get { return _default_value; }
            set { _default_value = value; }
        }
        private readonly List<ExtendedBinaryOptionsKind> _available_values = new List<ExtendedBinaryOptionsKind>();
        [ProtoMember(3, Name = @"available_values", DataFormat = DataFormat.TwosComplement)]
        public List<ExtendedBinaryOptionsKind> available_values
        {
            get { return _available_values; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Integer parameter carrying current value, default, lower and upper bound, step and an
    /// optional list of allowed values. Nothing here checks value against min, max or step; for
    /// example min 1, max 10, step 3 with value 5 is stored and sent unchanged.
    /// </summary>
    [ProtoContract(Name = @"ParameterInt64")]
    public class ParameterInt64 : IExtensible
    {
        private IExtension extensionObject;
        /// <summary>
        /// No initializer is needed: default(long) is 0, which equals the DefaultValue, so an unset
        /// value is not written and reads back as 0.
        /// </summary>
        private long _value;
        [ProtoMember(1, IsRequired = false, Name = @"value", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long value
        {
            get { return _value; }
            set { _value = value; }
        }
        private long _default_value;
        [DefaultValue(default(long))]
        [ProtoMember(2, IsRequired = false, Name = @"default_value", DataFormat = DataFormat.TwosComplement)]
        public long default_value
        {
            get { return _default_value; }
            set { _default_value = value; }
        }
        private long _min;
        [DefaultValue(default(long))]
        [ProtoMember(3, IsRequired = false, Name = @"min", DataFormat = DataFormat.TwosComplement)]
        public long min
        {
            get { return _min; }
            set { _min = value; }
        }
        private long _max;
        [ProtoMember(4, IsRequired = false, Name = @"max", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long max
        {
            get { return _max; }
            set { _max = value; }
        }
        private long _step;
        [DefaultValue(default(long))]
        [ProtoMember(5, IsRequired = false, Name = @"step", DataFormat = DataFormat.TwosComplement)]
        public long step
        {
            get { return _step; }
            set { _step = value; }
        }
        /// <summary>
        /// Tag 6 is a repeated field; protobuf-net adds each decoded number to this list, so a
        /// message holding 5 and then 10 yields a two-item list in that order.
        /// </summary>
        private readonly List<long> _available_values = new List<long>();
        [ProtoMember(6, Name = @"available_values", DataFormat = DataFormat.TwosComplement)]
        public List<long> available_values
        {
            get { return _available_values; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Floating-point counterpart of ParameterInt64 with current value, default, bounds and step,
    /// but no list of allowed values. 0.0 is the DefaultValue of every member, so zero-valued
    /// members are omitted when written.
    /// </summary>
    [ProtoContract(Name = @"ParameterDouble")]
    public class ParameterDouble : IExtensible
    {
        private IExtension extensionObject;
        private double _value;
        [DefaultValue(default(double))]
        [ProtoMember(1, IsRequired = false, Name = @"value", DataFormat = DataFormat.TwosComplement)]
        public double value
        {
            get { return _value; }
            set { _value = value; }
        }
        private double _default_value;
        [ProtoMember(2, IsRequired = false, Name = @"default_value", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(double))]
        public double default_value
        {
            get { return _default_value; }
            set { _default_value = value; }
        }
        private double _min;
        [DefaultValue(default(double))]
        [ProtoMember(3, IsRequired = false, Name = @"min", DataFormat = DataFormat.TwosComplement)]
        public double min
        {
            get { return _min; }
            set { _min = value; }
        }
        private double _max;
        [ProtoMember(4, IsRequired = false, Name = @"max", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(double))]
        public double max
        {
            get { return _max; }
            set { _max = value; }
        }
        private double _step;
        [DefaultValue(default(double))]
        [ProtoMember(5, IsRequired = false, Name = @"step", DataFormat = DataFormat.TwosComplement)]
        public double step
        {
            get { return _step; }
            set { _step = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// One strategy parameter: a Type tag, display text and one member per kind of typed payload
    /// under tags 3 to 9. The class does not tie type to which payload member is set, so a reader
    /// should check the member named by type for null rather than assume it is present.
    /// </summary>
    [ProtoContract(Name = @"AutoTradeParameter")]
    public class AutoTradeParameter : IExtensible
    {
        private IExtension extensionObject;
        /// <summary>
        /// Left without an initializer because default(Type) is 0, which is TYPE_ERROR, the same as
        /// the DefaultValue; a parameter whose type was never set is sent without tag 1 and reads
        /// back as TYPE_ERROR.
        /// </summary>
        private Type _type;
        [DefaultValue(Type.TYPE_ERROR)]
        [ProtoMember(1, IsRequired = false, Name = @"type", DataFormat = DataFormat.TwosComplement)]
        public Type type
        {
            get { return _type; }
            set { _type = value; }
        }
        /// <summary>
        /// DefaultValue(null) on a message member: a null reference is simply not written, and a
        /// reader that finds no tag 2 leaves this null.
        /// </summary>
        private AutoTradeUIData _ui_data;
        [ProtoMember(2, IsRequired = false, Name = @"ui_data", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public AutoTradeUIData ui_data
        {
            get { return _ui_data; }
            set { _ui_data = value; }
        }
        private ParameterBool _parameter_bool;
        [DefaultValue(null)]
        [ProtoMember(3, IsRequired = false, Name = @"parameter_bool", DataFormat = DataFormat.Default)]
        public ParameterBool parameter_bool
        {
            get { return _parameter_bool; }
            set { _parameter_bool = value; }
        }
        private ParameterString _parameter_string;
        [DefaultValue(null)]
        [ProtoMember(4, IsRequired = false, Name = @"parameter_string", DataFormat = DataFormat.Default)]
        public ParameterString parameter_string
        {
            get { return _parameter_string; }
            set { _parameter_string = value; }
        }
        private ParameterEnum _parameter_enum;
        [DefaultValue(null)]
        [ProtoMember(5, IsRequired = false, Name = @"parameter_enum", DataFormat = DataFormat.Default)]
        public ParameterEnum parameter_enum
        {
            get { return _parameter_enum; }
            set { _parameter_enum = value; }
        }
        private ParameterPeriod _parameter_period;
        [ProtoMember(6, IsRequired = false, Name = @"parameter_period", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public ParameterPeriod parameter_period
        {
            get { return _parameter_period; }
            set { _parameter_period = value; }
        }
        private ParameterInt64 _parameter_int64;
        [ProtoMember(7, IsRequired = false, Name = @"parameter_int64", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public ParameterInt64 parameter_int64
        {
            get { return _parameter_int64; }
            set { _parameter_int64 = value; }
        }
        private ParameterDouble _parameter_double;
        [DefaultValue(null)]
        [ProtoMember(8, IsRequired = false, Name = @"parameter_double", DataFormat = DataFormat.Default)]
        public ParameterDouble parameter_double
        {
            get { return _parameter_double; }
            set { _parameter_double = value; }
        }
        private ParameterBoKind _parameter_bokind;
        [ProtoMember(9, IsRequired = false, Name = @"parameter_bokind", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public ParameterBoKind parameter_bokind
        {
            get { return _parameter_bokind; }
            set { _parameter_bokind = value; }
        }
        /// <summary>
        /// Wire values 0 to 7 are fixed by the ProtoEnum attributes; renumbering a member changes
        /// what existing peers decode, so a new kind needs a new number.
        /// </summary>
        [ProtoContract(Name = @"Type")]
        public enum Type
        {
            [ProtoEnum(Name = @"TYPE_ERROR", Value = 0)]
            TYPE_ERROR = 0,
            [ProtoEnum(Name = @"TYPE_BOOL", Value = 1)]
            TYPE_BOOL = 1,
            [ProtoEnum(Name = @"TYPE_STRING", Value = 2)]
            TYPE_STRING = 2,
            [ProtoEnum(Name = @"TYPE_ENUM", Value = 3)]
            TYPE_ENUM = 3,
            [ProtoEnum(Name = @"TYPE_PERIOD", Value = 4)]
            TYPE_PERIOD = 4,
            [ProtoEnum(Name = @"TYPE_INT", Value = 5)]
            TYPE_INT = 5,
            [ProtoEnum(Name = @"TYPE_DOUBLE", Value = 6)]
            TYPE_DOUBLE = 6,
            [ProtoEnum(Name = @"TYPE_BOKIND", Value = 7)]
            TYPE_BOKIND = 7
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Limits on a strategy, each wrapped in ParameterInt64 or ParameterDouble so a limit carries
    /// its own value, default and bounds. Any of them may be null when the sender left it out.
    /// </summary>
    [ProtoContract(Name = @"AutoTradeLimits")]
    public class AutoTradeLimits : IExtensible
    {
        private IExtension extensionObject;
        private ParameterInt64 _total_trade_operations;
        [ProtoMember(1, IsRequired = false, Name = @"total_trade_operations", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public ParameterInt64 total_trade_operations
        {
            get { return _total_trade_operations; }
            set { _total_trade_operations = value; }
        }
        private ParameterInt64 _trade_operations_min;
        [ProtoMember(2, IsRequired = false, Name = @"trade_operations_min", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public ParameterInt64 trade_operations_min
        {
            get { return _trade_operations_min; }
            set { _trade_operations_min = value; }
        }
        private ParameterInt64 _trade_operations_sec;
        [DefaultValue(null)]
        [ProtoMember(3, IsRequired = false, Name = @"trade_operations_sec", DataFormat = DataFormat.Default)]
        public ParameterInt64 trade_operations_sec
        {
            get { return _trade_operations_sec; }
            set { _trade_operations_sec = value; }
        }
        /// <summary>
        /// Declared here but tagged 10. Wire identity comes from the tag, not the source position,
        /// so moving this declaration changes nothing on the wire while changing the number would.
        /// </summary>
        private ParameterInt64 _max_live_positions;
        [ProtoMember(10, IsRequired = false, Name = @"max_live_positions", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public ParameterInt64 max_live_positions
        {
            get { return _max_live_positions; }
            set { _max_live_positions = value; }
        }
        private ParameterDouble _total_volume;
        [DefaultValue(null)]
        [ProtoMember(4, IsRequired = false, Name = @"total_volume", DataFormat = DataFormat.Default)]
        public ParameterDouble total_volume
        {
            get { return _total_volume; }
            set { _total_volume = value; }
        }
        private ParameterDouble _volume_min;
        [ProtoMember(5, IsRequired = false, Name = @"volume_min", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public ParameterDouble volume_min
        {
            get { return _volume_min; }
            set { _volume_min = value; }
        }
        private ParameterDouble _volume_sec;
        [DefaultValue(null)]
        [ProtoMember(6, IsRequired = false, Name = @"volume_sec", DataFormat = DataFormat.Default)]
        public ParameterDouble volume_sec
        {
            get { return _volume_sec; }
            set { _volume_sec = value; }
        }
        private ParameterDouble _max_loss;
        [ProtoMember(7, IsRequired = false, Name = @"max_loss", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public ParameterDouble max_loss
        {
            get { return _max_loss; }
            set { _max_loss = value; }
        }
        private ParameterDouble _max_profit;
        [DefaultValue(null)]
        [ProtoMember(8, IsRequired = false, Name = @"max_profit", DataFormat = DataFormat.Default)]
        public ParameterDouble max_profit
        {
            get { return _max_profit; }
            set { _max_profit = value; }
        }
        private ParameterInt64 _stop_at_timestamp;
        [ProtoMember(9, IsRequired = false, Name = @"stop_at_timestamp", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public ParameterInt64 stop_at_timestamp
        {
            get { return _stop_at_timestamp; }
            set { _stop_at_timestamp = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// A strategy record: id, display text, predefined and template flags, a built-in strategy id,
    /// status, symbol, period, ordered parameters and limits. Every scalar uses the
    /// skip-when-default rule, so a fresh instance with no members set encodes only its extension
    /// fields.
    /// </summary>
    [ProtoContract(Name = @"AutoTrade")]
    public class AutoTrade : IExtensible
    {
        private IExtension extensionObject;
        /// <summary>
        /// 0 is the DefaultValue and is not written, so an id of 0 and a missing id read back the
        /// same.
        /// </summary>
        private long _autotrade_id;
        [ProtoMember(1, IsRequired = false, Name = @"autotrade_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long autotrade_id
        {
            get { return _autotrade_id; }
            set { _autotrade_id = value; }
        }
        /// <summary>
        /// Null when no display text was sent, so reading ui_data.name needs a null check first.
        /// </summary>
        private AutoTradeUIData _ui_data;
        [ProtoMember(2, IsRequired = false, Name = @"ui_data", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public AutoTradeUIData ui_data
        {
            get { return _ui_data; }
            set { _ui_data = value; }
        }
        private bool _predefined;
        [DefaultValue(false)]
        [ProtoMember(3, IsRequired = false, Name = @"predefined", DataFormat = DataFormat.Default)]
        public bool predefined
        {
            get { return _predefined; }
            set { _predefined = value; }
        }
        private bool _template;
        [DefaultValue(false)]
        [ProtoMember(4, IsRequired = false, Name = @"template", DataFormat = DataFormat.Default)]
        public bool template
        {
            get { return _template; }
            set { _template = value; }
        }
        private long _built_in_strategy_id;
        [ProtoMember(5, IsRequired = false, Name = @"built_in_strategy_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long built_in_strategy_id
        {
            get { return _built_in_strategy_id; }
            set { _built_in_strategy_id = value; }
        }
        /// <summary>
        /// Status has no member with value 0, so default(Status) would be an unnamed value. The
        /// explicit STOPPED initializer, matching the DefaultValue, makes a new or field-less
        /// AutoTrade read as STOPPED, and a stopped status is never put on the wire.
        /// </summary>
        private Status _status = Status.STOPPED;
        [ProtoMember(6, IsRequired = false, Name = @"status", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(Status.STOPPED)]
        public Status status
        {
            get { return _status; }
            set { _status = value; }
        }
        private string _symbol = "";
        [ProtoMember(7, IsRequired = false, Name = @"symbol", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string symbol
        {
            get { return _symbol; }
            set { _symbol = value; }
        }
        /// <summary>
        /// MINUTE1 is both initializer and DefaultValue, so a MINUTE1 strategy omits tag 8 and a
        /// reader restores it from the initializer.
        /// </summary>
        private RequestQuotationHistory.OHLCRange _period = RequestQuotationHistory.OHLCRange.MINUTE1;
        [DefaultValue(RequestQuotationHistory.OHLCRange.MINUTE1)]
        [ProtoMember(8, IsRequired = false, Name = @"period", DataFormat = DataFormat.TwosComplement)]
        public RequestQuotationHistory.OHLCRange period
        {
            get { return _period; }
            set { _period = value; }
        }
        /// <summary>
        /// Parameters keep the order in which they were added or decoded, since protobuf-net
        /// appends repeated entries one at a time to this list.
        /// </summary>
        private readonly List<AutoTradeParameter> _parameters = new List<AutoTradeParameter>();
        [ProtoMember(9, Name = @"parameters", DataFormat = DataFormat.Default)]
        public List<AutoTradeParameter> parameters
        {
            get { return _parameters; }
        }

        /// <summary>
        /// Single nested limits message; null when the sender left tag 10 out, so callers need a
        /// null check before reading any limit.
        /// </summary>
        private AutoTradeLimits _limits;
        [ProtoMember(10, IsRequired = false, Name = @"limits", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public AutoTradeLimits limits
        {
            get { return _limits; }
            set { _limits = value; }
        }
        /// <summary>
        /// Wire values 1 and 2 come from the ProtoEnum attributes; there is no zero member, which
        /// is why the status field is initialized explicitly.
        /// </summary>
        [ProtoContract(Name = @"Status")]
        public enum Status
        {
            [ProtoEnum(Name = @"STOPPED", Value = 1)]
            STOPPED = 1,
            [ProtoEnum(Name = @"RUNNING", Value = 2)]
            RUNNING = 2
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// Log record pairing an account log entry with a live binary-options position. Both members
    /// default to null and are not written when null, so either may be null after reading.
    /// </summary>
    [ProtoContract(Name = @"AutoTradeLogEntry")]
    public class AutoTradeLogEntry : IExtensible
    {
        private IExtension extensionObject;
        private AccountLogEntryInfo _log_entry;
        [ProtoMember(1, IsRequired = false, Name = @"log_entry", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public AccountLogEntryInfo log_entry
        {
            get { return _log_entry; }
            set { _log_entry = value; }
        }
        private BinaryOptionsPositionInfo _live_position;
        [DefaultValue(null)]
        [ProtoMember(2, IsRequired = false, Name = @"live_position", DataFormat = DataFormat.Default)]
        public BinaryOptionsPositionInfo live_position
        {
            get { return _live_position; }
            set { _live_position = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Request to list strategies. With only_instances at its false default the message carries no
    /// declared fields and encodes to zero bytes apart from any extension fields.
    /// </summary>
    [ProtoContract(Name = @"RequestListAutoTrades")]
    public class RequestListAutoTrades : IExtensible
    {
        private IExtension extensionObject;
        private bool _only_instances;
        [DefaultValue(false)]
        [ProtoMember(1, IsRequired = false, Name = @"only_instances", DataFormat = DataFormat.Default)]
        public bool only_instances
        {
            get { return _only_instances; }
            set { _only_instances = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
