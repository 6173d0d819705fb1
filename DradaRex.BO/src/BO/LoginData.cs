/*
 * Stores one saved login as attributes on the current XML element. The password is written through
 * Utils.EncryptToBase64 and read back through Utils.DecryptFromBase64, and LoginOnStart is not
 * part of the XML form.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace DradaRex.BO
{
    public class LoginData : IXmlSerializable
    {
        public string Server { get; set; }

        public string Login { get; set; }

        public string Password { get; set; }

        public string LastLoginTime { get; set; }

        public bool LoginOnStart { get; set; }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // Each attribute is optional, and a missing one leaves its property as it was.
            if (reader.MoveToAttribute("Server"))
            {
                Server = reader.Value;
            }
            if (reader.MoveToAttribute("Login"))
            {
                Login = reader.Value;
            }
            if (reader.MoveToAttribute("Password"))
            {
                Password = Utils.DecryptFromBase64(reader.Value);
            }
            if (reader.MoveToAttribute("LastLoginTime"))
            {
                LastLoginTime = reader.Value;
            }
            // Moves the reader off the element, so a caller looping over sibling Login elements
            // lands on the next one.
            reader.Read();
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString("Server", Server);
            writer.WriteAttributeString("Login", Login);
            writer.WriteAttributeString("Password", Utils.EncryptToBase64(Password));
            // A null LastLoginTime is written as an empty attribute.
            writer.WriteAttributeString("LastLoginTime", LastLoginTime ?? "");
        }
    }
}
