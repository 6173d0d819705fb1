/*
 * Holds one saved login (login name, password and server) and reads or writes it as attributes of
 * the current XML element. The caller supplies the enclosing element.
 */
using DradaRex.Core;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace DradaRex.Terminal.Model
{
    class LoginData : ModelBase, IXmlSerializable
    {
        public string Login { get; set; }
        public string Password { get; set; }
        public string Server { get; set; }
           
        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToAttribute("Login"))
                this.Login = reader.Value;
            // The stored attribute holds Utils.EncryptToBase64 output and is passed back through
            // DecryptFromBase64. A missing attribute leaves Password unchanged.
            if (reader.MoveToAttribute("Password"))
                this.Password = Utils.DecryptFromBase64(reader.Value);
            if (reader.MoveToAttribute("Server"))
                this.Server = reader.Value;

            // Leaves the attributes and steps past the element. For the empty element that
            // WriteXml produces, this lands on the next node after it.
            reader.Read();
        }

        public void WriteXml(XmlWriter writer)
        {
            // Null fields are written as empty strings, so after a round trip a null value reads
            // back as empty.
            writer.WriteAttributeString("Login", this.Login ?? string.Empty);
            writer.WriteAttributeString("Password", Utils.EncryptToBase64(this.Password ?? string.Empty));
            writer.WriteAttributeString("Server", this.Server ?? string.Empty);
        }

        #endregion
    }
}
