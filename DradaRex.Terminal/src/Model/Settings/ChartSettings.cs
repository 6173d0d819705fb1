/*
 * Holds the colors and toggles used to draw a chart. Each brush is created once with a default
 * color and exposed without a setter; loading changes the brush's Color in place, so anything
 * already holding a brush sees the new color. Only the three booleans raise property change
 * notifications, and only when their value changes. The XML form is a sequence of child elements
 * that ReadXml requests in the same order WriteXml writes them.
 */
namespace DradaRex.Terminal.Model.Settings
{
    using System.Windows.Media;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    public class ChartSettings :
        ModelBase, IXmlSerializable
    {
        /// <summary>
        /// Starting colors, kept until ReadXml runs; Color.FromArgb(255, 33, 33, 33) is an opaque
        /// dark gray.
        /// </summary>
        SolidColorBrush _backgroundBrush = new SolidColorBrush(Colors.Black);
        SolidColorBrush _foregroundBrush = new SolidColorBrush(Colors.White);
        SolidColorBrush _gridBrush = new SolidColorBrush(Color.FromArgb(255, 33, 33, 33));

        SolidColorBrush _positiveBarBrush = new SolidColorBrush(Colors.Green);
        SolidColorBrush _positiveBarBorderBrush = new SolidColorBrush(Colors.Green);
        SolidColorBrush _negativeBarBrush = new SolidColorBrush(Colors.Red);
        SolidColorBrush _negativeBarBorderBrush = new SolidColorBrush(Colors.Red);

        SolidColorBrush _priceLineBrush = new SolidColorBrush(Colors.White);
        SolidColorBrush _priceLineTextBrush = new SolidColorBrush(Colors.Green);
        SolidColorBrush _tradeLineBrush = new SolidColorBrush(Colors.Yellow);
        SolidColorBrush _tradeLineTextBrush = new SolidColorBrush(Colors.Yellow);

        /// <summary>
        /// All three toggles start true, the same default ReadXml passes for their elements.
        /// </summary>
        bool _showPriceLine = true;
        bool _showScroller = true;
        bool _autoScroll = true;

        /// <summary>
        /// These accessors return the same brush objects for the settings' lifetime; callers change
        /// a brush's Color rather than replace the brush.
        /// </summary>
        public SolidColorBrush PositiveBarBrush { get { return _positiveBarBrush; } }
        public SolidColorBrush NegativeBarBrush { get { return _negativeBarBrush; } }
        public SolidColorBrush PositiveBarBorderBrush { get { return _positiveBarBorderBrush; } }
        public SolidColorBrush NegativeBarBorderBrush { get { return _negativeBarBorderBrush; } }
        public SolidColorBrush Background { get { return _backgroundBrush; } }
        public SolidColorBrush Foreground { get { return _foregroundBrush; } }
        public SolidColorBrush GridBrush { get { return _gridBrush; } }
        public SolidColorBrush PriceLineBrush { get { return _priceLineBrush; } }
        public SolidColorBrush PriceLineTextBrush { get { return _priceLineTextBrush; } }
        public SolidColorBrush TradeLineBrush { get { return _tradeLineBrush; } }
        public SolidColorBrush TradeLineTextBrush { get { return _tradeLineTextBrush; } }

        /// <summary>
        /// Compares before assigning, so loading a value equal to the current one raises no
        /// notification.
        /// </summary>
        public bool ShowPriceLine
        {
            get { return _showPriceLine; }
            set
            {
                if (_showPriceLine != value)
                {
                    _showPriceLine = value;
                    OnPropertyChanged(nameof(ShowPriceLine));
                }
            }
        }
        public bool ShowScroller
        {
            get { return _showScroller; }
            set
            {
                if (_showScroller != value)
                {
                    _showScroller = value;
                    OnPropertyChanged(nameof(ShowScroller));
                }
            }
        }
        public bool AutoScroll
        {
            get { return _autoScroll; }
            set
            {
                if (_autoScroll != value)
                {
                    _autoScroll = value;
                    OnPropertyChanged(nameof(AutoScroll));
                }
            }
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// The Utils helpers are called in the element order WriteXml writes, each given a default
        /// color or true. Before every call, MoveToContent skips whitespace and comments so the
        /// reader rests on a content node. Unlike GlobalSettings.ReadXml, nothing is read before
        /// the first call, so Background is looked for wherever the caller left the reader.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            reader.MoveToContent();
            Background.Color = Utils.DeserializeColor(reader, "Background", Colors.Black);
            reader.MoveToContent();
            Foreground.Color = Utils.DeserializeColor(reader, "Foreground", Colors.White);
            reader.MoveToContent();
            GridBrush.Color = Utils.DeserializeColor(reader, "GridColor", Colors.DarkGray);
            reader.MoveToContent();
            PositiveBarBrush.Color = Utils.DeserializeColor(reader, "PositiveBar", Colors.Green);
            reader.MoveToContent();
            PositiveBarBorderBrush.Color = Utils.DeserializeColor(reader, "PositiveBarBorder", Colors.Green);
            reader.MoveToContent();
            NegativeBarBrush.Color = Utils.DeserializeColor(reader, "NegativeBar", Colors.Red);
            reader.MoveToContent();
            NegativeBarBorderBrush.Color = Utils.DeserializeColor(reader, "NegativeBarBorder", Colors.Red);
            reader.MoveToContent();
            PriceLineBrush.Color = Utils.DeserializeColor(reader, "PriceLine", Colors.White);
            reader.MoveToContent();
            PriceLineTextBrush.Color = Utils.DeserializeColor(reader, "PriceLineText", Colors.Green);
            reader.MoveToContent();
            TradeLineBrush.Color = Utils.DeserializeColor(reader, "TradeLine", Colors.Yellow);
            reader.MoveToContent();
            TradeLineTextBrush.Color = Utils.DeserializeColor(reader, "TradeLineText", Colors.White);
            reader.MoveToContent();
            ShowPriceLine = Utils.DeserializeBoolean(reader, "ShowPriceLine", true);
            reader.MoveToContent();
            ShowScroller = Utils.DeserializeBoolean(reader, "ShowScroller", true);
            reader.MoveToContent();
            AutoScroll = Utils.DeserializeBoolean(reader, "AutoScroll", true);
        }

        /// <summary>
        /// This element order is the order ReadXml asks for, so a new setting must be added at the
        /// same place in both methods.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            Utils.SerializeColor(writer, Background.Color, "Background");
            Utils.SerializeColor(writer, Foreground.Color, "Foreground");
            Utils.SerializeColor(writer, GridBrush.Color, "GridColor");
            Utils.SerializeColor(writer, PositiveBarBrush.Color, "PositiveBar");
            Utils.SerializeColor(writer, PositiveBarBorderBrush.Color, "PositiveBarBorder");
            Utils.SerializeColor(writer, NegativeBarBrush.Color, "NegativeBar");
            Utils.SerializeColor(writer, NegativeBarBorderBrush.Color, "NegativeBarBorder");
            Utils.SerializeColor(writer, PriceLineBrush.Color, "PriceLine");
            Utils.SerializeColor(writer, PriceLineTextBrush.Color, "PriceLineText");
            Utils.SerializeColor(writer, TradeLineBrush.Color, "TradeLine");
            Utils.SerializeColor(writer, TradeLineTextBrush.Color, "TradeLineText");
            // The toggles are written as plain elements rather than through Utils, each holding
            // the "True" or "False" text from ToString.
            writer.WriteStartElement("ShowPriceLine");
            writer.WriteValue(ShowPriceLine.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("ShowScroller");
            writer.WriteValue(ShowScroller.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement("AutoScroll");
            writer.WriteValue(AutoScroll.ToString());
            writer.WriteEndElement();
        }
    }
}
