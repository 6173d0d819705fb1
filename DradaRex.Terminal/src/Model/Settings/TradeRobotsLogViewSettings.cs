/*
 * Stores the grid visibility of the trade robots log view as one GridVisible attribute; assigning
 * the flag always raises a change notification, even with the same value.
 */
namespace DradaRex.Terminal.Model.Settings
{
    using System;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    public class TradeRobotsLogViewSettings :
        ModelBase, IXmlSerializable
    {
        private bool _gridVisible;
        public bool GridVisible
        {
            get { return _gridVisible; }
            set
            {
                _gridVisible = value;
                OnPropertyChanged("GridVisible");
            }
        }

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Convert.ToBoolean reads WriteXml's "True" or "False" regardless of case and throws on
        /// anything else; with no attribute the flag is unchanged. Read then leaves the element.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToAttribute("GridVisible"))
                GridVisible = Convert.ToBoolean(reader.Value);
            reader.Read();
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString("GridVisible", GridVisible.ToString());
        }

        #endregion
    }
}
