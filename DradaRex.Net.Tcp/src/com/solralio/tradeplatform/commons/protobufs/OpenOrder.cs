/*
 * Describes a new order as a protobuf-net contract, embedded by the request, pending-order and
 * response messages of this namespace. Symbol, volume, price and side are required. Stop loss,
 * take profit, trailing stop, deviation, comment and symbol_id are optional and skipped at their
 * defaults. Only the tag numbers, not the declaration order, decide how fields match on the wire.
 */
namespace com.solralio.tradeplatform.commons.protobufs
{
    using ProtoBuf;
    
    [global::ProtoBuf.ProtoContract(Name=@"OpenOrder")]
    public class OpenOrder : global::ProtoBuf.IExtensible
    {
        public OpenOrder() {}
        
        private string _symbol;
        /// <summary>
        /// Required string with no initializer, so a new instance holds null here until it is set.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"symbol", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string symbol
        {
            get { return _symbol; }
            set { _symbol = value; }
        }
        /// <summary>
        /// Starts at -1, and DefaultValue is also -1, so -1 is never written and a message without
        /// tag 10 reads back as -1 rather than 0. If -1 were written, TwosComplement would spend
        /// ten bytes on it.
        /// </summary>
        private long _symbol_id = -1L;
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"symbol_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(-1L)]
        public long symbol_id
        {
            get { return _symbol_id; }
            set { _symbol_id = value; }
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
        private bool _sell;
        /// <summary>
        /// Required bool, so the side is written even when false.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"sell", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool sell
        {
            get { return _sell; }
            set { _sell = value; }
        }
        private long _stop_loss;
        /// <summary>
        /// There is no field initializer, but the DefaultValue of 0 agrees with the zero the field
        /// starts at, so 0 is not sent. The same pairing holds for take_profit and trailing_stop
        /// below.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"stop_loss", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(0L)]
        public long stop_loss
        {
            get { return _stop_loss; }
            set { _stop_loss = value; }
        }
        private long _take_profit;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"take_profit", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(0L)]
        public long take_profit
        {
            get { return _take_profit; }
            set { _take_profit = value; }
        }
        private long _trailing_stop;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"trailing_stop", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(0L)]
        public long trailing_stop
        {
            get { return _trailing_stop; }
            set { _trailing_stop = value; }
        }
        private string _comment = "";
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"comment", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string comment
        {
            get { return _comment; }
            set { _comment = value; }
        }
        private long _instant_order_deviation;
        /// <summary>
        /// Uses tag 8 although it follows comment at tag 9. protobuf-net writes fields by tag, so
        /// the declaration order here has no effect on the bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"instant_order_deviation", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(0L)]
        public long instant_order_deviation
        {
            get { return _instant_order_deviation; }
            set { _instant_order_deviation = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
