/*
 * Saves and loads a whole favorites list as indented XML under a Favorites root, with one Item
 * element per FavoriteItem; each item writes and reads its own attributes.
 */
namespace DradaRex.Terminal.Model.Serialization
{
    using System.Collections.Generic;
    using System.IO;
    using System.Xml;


    class XmlFavoriteItemsSerializer
    {
        public void Serialize(TextWriter writer, IEnumerable<FavoriteItem> data)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            using (XmlWriter xmlWriter = XmlWriter.Create(writer, settings))
            {
                xmlWriter.WriteStartElement("Favorites");
                foreach (FavoriteItem item in data)
                {
                    xmlWriter.WriteStartElement("Item");
                    item.WriteXml(xmlWriter);
                    xmlWriter.WriteEndElement();
                }
                xmlWriter.WriteEndElement();
            }
        }

        /// <summary>
        /// ReadStartElement throws unless the root is Favorites. MoveToContent skips whitespace so
        /// the loop visits each Item in turn and stops at the first other node. An empty Favorites
        /// root is consumed whole by ReadStartElement and leaves no end tag, hence the EndElement
        /// check; the result is then an empty array.
        /// </summary>
        public FavoriteItem[] Deserialize(TextReader reader)
        {
            List<FavoriteItem> data = new List<FavoriteItem>();
            using (XmlReader xmlReader = XmlReader.Create(reader))
            {
                xmlReader.ReadStartElement("Favorites");
                xmlReader.MoveToContent();
                while (xmlReader.Name == "Item")
                {
                    FavoriteItem item = new FavoriteItem();
                    item.ReadXml(xmlReader);
                    data.Add(item);
                    xmlReader.MoveToContent();
                }
                if (xmlReader.NodeType == XmlNodeType.EndElement)
                    xmlReader.ReadEndElement();
            }
            return data.ToArray();
        }
    }
}
