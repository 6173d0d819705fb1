/*
 * Remembers the last order settings per symbol and persists them through custom XML serialization.
 * SetLastOrderSettings updates an existing entry or adds a new one, and GetLastOrderSettings looks
 * it up by symbol. WriteXml emits one attribute-only OrderSettings element per entry, and ReadXml
 * rebuilds the list from that same layout inside the wrapper element.
 */
using System.Linq;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Xml;

namespace DradaRex.Trade.Models.Settings
{
    public class OrderViewSettings : ModelBase, IXmlSerializable
    {
        private List<OrderSettings> settings = new List<OrderSettings>();

        public IEnumerable<OrderSettings> Settings { get { return settings; } }

        /// <summary>
        /// Returns null when no settings were stored for the symbol.
        /// </summary>
        public OrderSettings GetLastOrderSettings(string symbol)
        {
            return settings.FirstOrDefault(p => p.Symbol == symbol);
        }

        /// <summary>
        /// Keeps at most one entry per symbol: the first match is overwritten in place, otherwise a
        /// new entry is appended.
        /// </summary>
        public void SetLastOrderSettings(string symbol, BinaryGameType gameType, decimal investment, long periodSeconds)
        {
            var os = settings.FirstOrDefault(p => p.Symbol == symbol);

            if (os == null)
            {
                os = new OrderSettings { Symbol = symbol };
                settings.Add(os);
            }

            os.GameType = gameType;
            os.Investment = investment;
            os.PeriodSeconds = periodSeconds;

            OnPropertyChanged("Settings");
        }

        public XmlSchema GetSchema()
        {
            // Returning null is the usual answer for IXmlSerializable types with no schema.
            return null;
        }

        /// <summary>
        /// The reader starts on the wrapper element, and any earlier entries are discarded first.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            settings.Clear();

            // An empty wrapper such as a self-closing tag has no end element, so this must be
            // captured before moving inside.
            bool isEmptyWrapper = reader.IsEmptyElement;
            reader.Read();
            reader.MoveToContent();
            // The loop stops at the first node not named OrderSettings, normally the wrapper's end
            // tag.
            while (reader.Name == "OrderSettings")
            {
                OrderSettings newOrderSettings = new OrderSettings();

                reader.MoveToAttribute("Symbol");
                newOrderSettings.Symbol = reader.Value;
                
                reader.MoveToAttribute("Investment");
                decimal investment;
                // A value that fails to parse leaves 0, and a bad game type leaves None; both
                // parse with the current culture, as WriteXml formats with it.
                decimal.TryParse(reader.Value, out investment);
                newOrderSettings.Investment = investment;

                reader.MoveToAttribute("PeriodSeconds");
                long periodSeconds;
                long.TryParse(reader.Value, out periodSeconds);
                newOrderSettings.PeriodSeconds = periodSeconds;

                reader.MoveToAttribute("GameType");
                BinaryGameType gameType;
                System.Enum.TryParse<BinaryGameType>(reader.Value, out gameType);
                newOrderSettings.GameType = gameType;

                settings.Add(newOrderSettings);

                // Each entry is an empty element, so one Read moves past it to the next sibling.
                reader.Read();
                reader.MoveToContent();
            }

            if (!isEmptyWrapper)
            {
                reader.ReadEndElement();
            }
        }

        /// <summary>
        /// The wrapper element is written by the caller; only the child elements are produced here.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            foreach (var item in settings)
            {
                writer.WriteStartElement("OrderSettings");

                writer.WriteAttributeString("Symbol", item.Symbol);
                writer.WriteAttributeString("Investment", item.Investment.ToString());
                writer.WriteAttributeString("PeriodSeconds", item.PeriodSeconds.ToString());
                writer.WriteAttributeString("GameType", item.GameType.ToString());

                writer.WriteEndElement();
            }
        }
    }
}
