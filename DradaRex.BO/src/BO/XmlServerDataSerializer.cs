/*
 * Converts a list of ServerData to and from a Servers root holding one Server element per entry,
 * and ServerData handles each element's attributes.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace DradaRex.BO
{
    public class XmlServerDataSerializer
    {
        public void Serialize(TextWriter writer, IEnumerable<ServerData> data)
        {
            var settings = new XmlWriterSettings { Indent = true };
            using (var wr = XmlWriter.Create(writer, settings))
            {
                wr.WriteStartElement("Servers");
                foreach(var serverData in data)
                {
                    wr.WriteStartElement("Server");
                    serverData.WriteXml(wr);
                    wr.WriteEndElement();
                }
                wr.WriteEndElement();
            }
        }

        public ServerData[] Deserialize(TextReader reader)
        {
            var list = new List<ServerData>();
            using (var rd = XmlReader.Create(reader))
            {
                // Throws an XmlException when the root element is not named Servers.
                rd.ReadStartElement("Servers");
                rd.MoveToContent();
                // ServerData.ReadXml leaves the reader on the next node, so reading stops at the
                // first node that is not a Server element. No Server elements gives an empty
                // array.
                while (rd.Name == "Server")
                {
                    ServerData serverData = new ServerData();
                    serverData.ReadXml(rd);
                    list.Add(serverData);
                    rd.MoveToContent();
                }
                if (rd.NodeType == XmlNodeType.EndElement)
                {
                    rd.ReadEndElement();
                }
            }
            return list.ToArray();
        }
    }
}
