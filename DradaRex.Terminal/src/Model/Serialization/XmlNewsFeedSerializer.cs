/*
 * Saves and loads the list of news feeds as indented XML: a NewsFeeds root with one NewsFeed
 * element per feed, whose attributes each NewsFeed writes and reads itself.
 */
namespace DradaRex.Terminal.Model.Serialization
{
    using System.Collections.Generic;
    using System.IO;
    using System.Xml;


    class XmlNewsFeedSerializer
    {
        public void Serialize(TextWriter writer, IEnumerable<NewsFeed> data)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            using (XmlWriter xmlWriter = XmlWriter.Create(writer, settings))
            {
                xmlWriter.WriteStartElement("NewsFeeds");
                foreach (NewsFeed feed in data)
                {
                    xmlWriter.WriteStartElement("NewsFeed");
                    feed.WriteXml(xmlWriter);
                    xmlWriter.WriteEndElement();
                }
                xmlWriter.WriteEndElement();
            }
        }

        /// <summary>
        /// Throws unless the root element is NewsFeeds. Feeds are collected while the current node
        /// is a NewsFeed element, with MoveToContent skipping whitespace between them.
        /// ReadStartElement consumes an empty NewsFeeds root whole and leaves no end tag, which is
        /// why ReadEndElement is guarded; the result is then an empty array.
        /// </summary>
        public NewsFeed[] Deserialize(TextReader reader)
        {
            List<NewsFeed> data = new List<NewsFeed>();
            using (XmlReader xmlReader = XmlReader.Create(reader))
            {
                xmlReader.ReadStartElement("NewsFeeds");
                xmlReader.MoveToContent();
                while (xmlReader.Name == "NewsFeed")
                {
                    NewsFeed feed = new NewsFeed();
                    feed.ReadXml(xmlReader);
                    data.Add(feed);
                    xmlReader.MoveToContent();
                }
                if (xmlReader.NodeType == XmlNodeType.EndElement)
                    xmlReader.ReadEndElement();
            }
            return data.ToArray();
        }
    }
}
