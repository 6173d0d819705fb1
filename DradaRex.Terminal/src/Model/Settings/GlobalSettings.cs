/*
 * Holds the application-wide brushes for rising and falling prices and the flag for showing trade
 * items on the chart. Loading changes the brushes' colors in place, and the flag notifies only on
 * an actual change.
 */
namespace DradaRex.Terminal.Model.Settings
{
    using System.Windows.Media;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    public class GlobalSettings :
        ModelBase, IXmlSerializable
    {
        private SolidColorBrush _priceUpBrush = new SolidColorBrush(Colors.Blue);
        private SolidColorBrush _priceDownBrush = new SolidColorBrush(Colors.Red);
        private bool _showTradeItemsOnChart;
        public SolidColorBrush PriceUpBrush { get { return _priceUpBrush; } }
        public SolidColorBrush PriceDownBrush { get { return _priceDownBrush; } }
        public bool ShowTradeItemsOnChart
        {
            get { return _showTradeItemsOnChart; }
            set
            {
                if (_showTradeItemsOnChart != value)
                {
                    _showTradeItemsOnChart = value;
                    OnPropertyChanged(nameof(ShowTradeItemsOnChart));
                }
            }
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Expects the reader on the enclosing element: the first Read steps into its children and
        /// the last Read consumes its end tag. Values are requested in the order WriteXml writes
        /// them, with MoveToContent skipping whitespace before each.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            reader.Read();
            reader.MoveToContent();
            PriceUpBrush.Color = Utils.DeserializeColor(reader, "PriceUpColor", Colors.Blue);
            reader.MoveToContent();
            PriceDownBrush.Color = Utils.DeserializeColor(reader, "PriceDownColor", Colors.Red);
            reader.MoveToContent();
            // The element name comes from nameof, so renaming the property changes the name both
            // written and looked for.
            ShowTradeItemsOnChart = Utils.DeserializeBoolean(reader, nameof(ShowTradeItemsOnChart), true);
            reader.MoveToContent();
            reader.Read();
        }

        public void WriteXml(XmlWriter writer)
        {
            Utils.SerializeColor(writer, PriceUpBrush.Color, "PriceUpColor");
            Utils.SerializeColor(writer, PriceDownBrush.Color, "PriceDownColor");
            writer.WriteStartElement(nameof(ShowTradeItemsOnChart));
            writer.WriteValue(ShowTradeItemsOnChart.ToString());
            writer.WriteEndElement();
        }
    }
}
