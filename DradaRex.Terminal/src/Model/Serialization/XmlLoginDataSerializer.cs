/*
 * Saves and restores the saved-login list as a Logins root with one Login element per entry. Each
 * LoginData writes and reads its own attributes.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace DradaRex.Terminal.Model.Serialization
{
    class XmlLoginDataSerializer
    {
        #region Serializer Methods

        public void Serialize(TextWriter writer, IEnumerable<LoginData> data)
        {
            XmlWriterSettings writerSettings = new XmlWriterSettings { Indent = true };
            using (XmlWriter xmlWriter = XmlWriter.Create(writer, writerSettings))
            {
                xmlWriter.WriteStartElement("Logins");
                foreach (LoginData login in data)
                {
                    // Each Login gets only attributes, so the XmlWriter emits it as an empty
                    // element ("<Login ... />").
                    xmlWriter.WriteStartElement("Login");
                    login.WriteXml(xmlWriter);
                    xmlWriter.WriteEndElement();
                }
                xmlWriter.WriteEndElement();
            }
        }

        public LoginData[] Deserialize(TextReader reader)
        {
            List<LoginData> logins = new List<LoginData>();

            using (XmlReader xmlReader = XmlReader.Create(reader))
            {
                // Throws XmlException when the first element is not Logins.
                xmlReader.ReadStartElement("Logins");
                xmlReader.MoveToContent();
                while (xmlReader.Name == "Login")
                {
                    LoginData login = new LoginData();
                    // No ReadEndElement follows, because the loop relies on each Login being an
                    // empty element, as Serialize writes it. The single Read inside
                    // LoginData.ReadXml already moves past that element.
                    login.ReadXml(xmlReader);
                    logins.Add(login);
                    xmlReader.MoveToContent();
                }
                if (xmlReader.NodeType == XmlNodeType.EndElement)
                    xmlReader.ReadEndElement();
            }

            return logins.ToArray();
        }

        #endregion
    }
}
