/*
 * Saves and restores a list of chart view models as XML: a Charts root with one Chart element per
 * chart. ChartViewModel itself writes and reads the content of each Chart element. Reading stops
 * at the first child element not named Chart.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace DradaRex.Terminal.Model.Serialization
{
    class XmlChartModelSerializer
    {
        #region Serializer Methods

        public void Serialize(TextWriter writer, IEnumerable<ChartViewModel> data)
        {
            // Output is indented. Disposing the XmlWriter flushes it but leaves the passed
            // TextWriter open for the caller.
            XmlWriterSettings writerSettings = new XmlWriterSettings {Indent = true};
            using (XmlWriter xmlWriter = XmlWriter.Create(writer, writerSettings))
            {
                xmlWriter.WriteStartElement("Charts");
                foreach (ChartViewModel chart in data)
                {
                    xmlWriter.WriteStartElement("Chart");
                    chart.WriteXml(xmlWriter);
                    xmlWriter.WriteEndElement();
                }
                xmlWriter.WriteEndElement();
            }
        }

        public ChartViewModel[] Deserialize(TextReader reader)
        {
            List<ChartViewModel> charts = new List<ChartViewModel>();

            using (XmlReader xmlReader = XmlReader.Create(reader))
            {
                // Throws XmlException when the first element is not Charts.
                xmlReader.ReadStartElement("Charts");
                xmlReader.MoveToContent();
                while (xmlReader.Name == "Chart")
                {
                    ChartViewModel chart = new ChartViewModel();
                    // chart.ReadXml must leave the reader on the Chart end tag, which
                    // ReadEndElement then consumes. MoveToContent then skips whitespace so the
                    // loop test sees the next element's name.
                    chart.ReadXml(xmlReader);
                    charts.Add(chart);
                    xmlReader.ReadEndElement(); xmlReader.MoveToContent();
                }
                // Consumes the closing Charts tag when the reader stands on it after the last
                // chart.
                if (xmlReader.NodeType == XmlNodeType.EndElement)
                    xmlReader.ReadEndElement();
            }

            return charts.ToArray();
        }

        #endregion
    }
}
