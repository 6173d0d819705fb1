/*
 * Writes one LoginData as a standalone indented Login element and reads one back, leaving the
 * attributes to LoginData itself.
 */
using System.IO;
using System.Xml;

namespace DradaRex.BO
{
    public class XmlLoginDataSerializer
    {
        public void Serialize(TextWriter writer, LoginData loginData)
        {
            var settings = new XmlWriterSettings { Indent = true };
            using (var wr = XmlWriter.Create(writer, settings))
            {
                wr.WriteStartElement("Login");
                loginData.WriteXml(wr);
                wr.WriteEndElement();
            }
        }

        public LoginData Deserialize(TextReader reader)
        {
            using (var rd = XmlReader.Create(reader))
            {
                // Skips any declaration and whitespace to the root element, so ReadXml finds its
                // attributes; the root's name is not checked.
                rd.MoveToContent();
                var loginData = new LoginData();
                loginData.ReadXml(rd);
                return loginData;
            }
        }
    }
}
