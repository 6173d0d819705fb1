/*
 * Keeps two trade view flags, commission column and grid visibility, and saves them as attributes;
 * both setters notify on every assignment, changed or not.
 */
namespace DradaRex.Terminal.Model.Settings
{
    using System;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    public class TradeViewSettings :
        ModelBase, IXmlSerializable
    {
        private bool _columnCommissionVisible;
        public bool ColumnCommissionVisible
        {
            get { return _columnCommissionVisible; }
            set
            {
                _columnCommissionVisible = value;
                OnPropertyChanged("ColumnCommissionVisible");
            }
        }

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
        /// Each attribute is optional; Convert.ToBoolean accepts the "True"/"False" text WriteXml
        /// emits, in any case, and throws on other text. The closing Read leaves the self-closing
        /// element that WriteXml's attribute-only output forms.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToAttribute("ColumnCommissionVisible"))
                ColumnCommissionVisible = Convert.ToBoolean(reader.Value);
            if (reader.MoveToAttribute("GridVisible"))
                GridVisible = Convert.ToBoolean(reader.Value);
            reader.Read();
        }

        /// <summary>
        /// Both flags go out as attributes through bool.ToString, giving "True" or "False".
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString("ColumnCommissionVisible", ColumnCommissionVisible.ToString());
            writer.WriteAttributeString("GridVisible", GridVisible.ToString());
        }

        #endregion
    }
}
