/*
 * Holds one favorites entry. A symbol name, volume, period and binary-option flags are saved as
 * XML attributes; a live SymbolBase reference and the bid/ask quotes are never saved. Price
 * format, volume limits and direction are read through the attached symbol, with fixed fallbacks
 * when neither a Symbol nor a BinarySymbol is attached. Assigning SymbolBase, and every
 * UpdatePrices call, raise notifications so bound views re-read those derived values.
 * XmlFavoriteItemsSerializer wraps each item in an Item element and calls WriteXml and ReadXml on
 * it.
 */
namespace DradaRex.Terminal.Model
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    public class FavoriteItem : ModelBase, IXmlSerializable
    {
        private SymbolBase _symbol;
        /// <summary>
        /// Only the four derived properties are notified, not SymbolBase itself or Direction;
        /// assigning the same reference again raises nothing.
        /// </summary>
        public SymbolBase SymbolBase
        {
            get { return _symbol; }
            set
            {
                if (_symbol != value)
                {
                    _symbol = value;
                    OnPropertyChanged(nameof(PriceFormat));
                    OnPropertyChanged(nameof(MinVolume));
                    OnPropertyChanged(nameof(MaxVolume));
                    OnPropertyChanged(nameof(StepVolume));
                }
            }
        }
        /// <summary>
        /// Falls back to "N5" when no symbol is attached, so 1.2345678 is shown with five decimals
        /// as 1.23457.
        /// </summary>
        public string PriceFormat { get { return _symbol == null ? "N5" : _symbol.PriceFormat; } }
        /// <summary>
        /// Symbol is tested before BinarySymbol. For null or any other SymbolBase subtype,
        /// MinVolume and MaxVolume both return the item's own Volume, so the current volume is the
        /// only one allowed.
        /// </summary>
        public decimal MinVolume
        {
            get
            {
                if (_symbol is Symbol)
                    return ((Symbol)_symbol).InstrumentInfo.MinVolume;
                if (_symbol is BinarySymbol)
                    return ((BinarySymbol)_symbol).InstrumentInfo.MinVolume;
                return this.Volume;
            }
        }
        public decimal MaxVolume
        {
            get
            {
                if (_symbol is Symbol)
                    return ((Symbol)_symbol).InstrumentInfo.MaxVolume;
                if (_symbol is BinarySymbol)
                    return ((BinarySymbol)_symbol).InstrumentInfo.MaxVolume;
                return this.Volume;
            }
        }
        /// <summary>
        /// With no recognised symbol the step is a fixed 0.01, while the limits follow Volume.
        /// </summary>
        public decimal StepVolume
        {
            get
            {
                if (_symbol is Symbol)
                    return ((Symbol)_symbol).InstrumentInfo.StepVolume;
                if (_symbol is BinarySymbol)
                    return ((BinarySymbol)_symbol).InstrumentInfo.StepVolume;
                return 0.01m;
            }
        }
        /// <summary>
        /// Returns 1 when no Symbol or BinarySymbol is attached; UpdatePrices tells bindings to
        /// re-read it, the SymbolBase setter does not.
        /// </summary>
        public int Direction
        {
            get
            {
                if (_symbol is Symbol)
                    return ((Symbol)_symbol).Direction;
                if (_symbol is BinarySymbol)
                    return ((BinarySymbol)_symbol).Direction;
                return 1;
            }
        }

        /// <summary>
        /// The persisted symbol name; nothing in this class links it to SymbolBase.
        /// </summary>
        public string Symbol { get; set; }
        /// <summary>
        /// IsBO and BOGameType are plain auto-properties without change notification; WriteXml and
        /// ReadXml save and restore them.
        /// </summary>
        public bool IsBO { get; set; }
        public BinaryGameType BOGameType { get; set; }

        private bool _isEnabled;
        public bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                if (_isEnabled != value)
                {
                    _isEnabled = value;
                    OnPropertyChanged(nameof(IsEnabled));
                }
            }
        }

        private decimal _volume;
        public decimal Volume
        {
            get { return _volume; }
            set
            {
                if (_volume != value)
                {
                    _volume = value;
                    OnPropertyChanged(nameof(Volume));
                }
            }
        }

        private decimal? _bid;
        public decimal? Bid
        {
            get { return _bid; }
            set
            {
                if (_bid != value)
                {
                    _bid = value;
                    OnPropertyChanged(nameof(Bid));
                }
            }
        }

        private decimal? _ask;
        public decimal? Ask
        {
            get { return _ask; }
            set
            {
                if (_ask != value)
                {
                    _ask = value;
                    OnPropertyChanged(nameof(Ask));
                }
            }
        }

        private long _periodSeconds;
        public long PeriodSeconds
        {
            get { return _periodSeconds; }
            set
            {
                if (_periodSeconds != value)
                {
                    _periodSeconds = value;
                    OnPropertyChanged(nameof(PeriodSeconds));
                }
            }
        }

        private long[] _allPeriodSeconds;
        public long[] AllPeriodSeconds
        {
            // With no list assigned, each call returns a new one-element array holding the current
            // PeriodSeconds, e.g. PeriodSeconds 60 gives {60}, so edits to that array are not
            // kept.
            get { return _allPeriodSeconds ?? new long[] { PeriodSeconds }; }
            set
            {
                if (_allPeriodSeconds != value)
                {
                    _allPeriodSeconds = value;
                    OnPropertyChanged(nameof(AllPeriodSeconds));
                }
            }
        }

        /// <summary>
        /// Bid and Ask notify only when their values change, while Direction is notified on every
        /// call so views re-read it after each quote.
        /// </summary>
        public void UpdatePrices(decimal bid, decimal ask, DateTime time)
        {
            Bid = bid;
            Ask = ask;
            OnPropertyChanged(nameof(Direction));
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Expects the reader on the Item element. Each attribute is optional and a missing one
        /// leaves its property unchanged, while a malformed bool, number or enum name throws from
        /// its Parse call. WriteXml writes only attributes, so XmlWriter emits Item as a
        /// self-closing tag and the closing Read moves past the whole item.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToAttribute("IsBO"))
                IsBO = bool.Parse(reader.Value);
            if (reader.MoveToAttribute("Symbol"))
                Symbol = reader.Value;
            // Volume is written with the invariant culture; a value that does not parse that way
            // is read with the current culture, as older files were written.
            decimal volume;
            // For example "1.5" parses invariantly, while "1,5" fails because NumberStyles.Float
            // allows no group separator, and is then parsed in the current culture.
            if (reader.MoveToAttribute("Volume"))
                Volume = decimal.TryParse(reader.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out volume)
                    ? volume
                    : decimal.Parse(reader.Value);
            if (reader.MoveToAttribute("PeriodSeconds"))
                PeriodSeconds = int.Parse(reader.Value);
            if (reader.MoveToAttribute("BOGameType"))
                BOGameType = (BinaryGameType)Enum.Parse(typeof(BinaryGameType), reader.Value);
            reader.Read();
        }

        /// <summary>
        /// Bools and the enum go out through ToString ("True", or the member name), the forms
        /// bool.Parse and Enum.Parse read back; SymbolBase, IsEnabled, Bid, Ask and
        /// AllPeriodSeconds are not written.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString("IsBO", IsBO.ToString());
            writer.WriteAttributeString("Symbol", Symbol);
            writer.WriteAttributeString("Volume", Volume.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("PeriodSeconds", PeriodSeconds.ToString());
            writer.WriteAttributeString("BOGameType", BOGameType.ToString());
        }
    }
}
