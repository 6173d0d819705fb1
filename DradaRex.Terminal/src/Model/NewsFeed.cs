/*
 * Stores a named news feed URL for binding in views, saved as two XML attributes on the element
 * XmlNewsFeedSerializer writes for each feed. Both setters raise a change notification on every
 * assignment, even when the value is the same.
 */
namespace DradaRex.Terminal.Model
{
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    public class NewsFeed : ModelBase, IXmlSerializable
    {
        private string _name;
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        private string _url;
        public string Url
        {
            get { return _url; }
            set
            {
                _url = value;
                OnPropertyChanged(nameof(Url));
            }
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// A missing attribute leaves that property as it was; the final Read steps past the
        /// self-closing element that WriteXml's attribute-only output produces.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToAttribute("Name"))
                Name = reader.Value;
            if (reader.MoveToAttribute("Url"))
                Url = reader.Value;
            reader.Read();
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString("Name", Name);
            writer.WriteAttributeString("Url", Url);
        }
    }
}
