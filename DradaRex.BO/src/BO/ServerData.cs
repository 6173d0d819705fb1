/*
 * Describes one server entry, all stored as attributes of one XML element: flags for demo mode,
 * enabling and trading kinds, names, an address, links, demo options, and investment and volume
 * lists kept as raw strings. XmlServerDataSerializer creates each element and calls these methods,
 * and ReadXml leaves the reader on the following node so that loop can continue.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;


namespace DradaRex.BO
{
    public class ServerData : IXmlSerializable
    {
        public bool DemoMode { get; set; }

        public bool Enabled { get; set; }

        public string Name { get; set; }

        public string Address { get; set; }

        public string Company { get; set; }

        public string UrlLogoOnWhite { get; set; }

        public string UrlLogoOnBlack { get; set; }

        public string UrlDeposit { get; set; }

        public string UrlStatements { get; set; }

        public bool CanCreateDemo { get; set; }

        public string DemoGroup { get; set; }

        /// <summary>
        /// Investments and Volumes are copied as text in both directions and are not parsed here.
        /// </summary>
        public string Investments { get; set; }

        public string Volumes { get; set; }

        public bool AllowRollers { get; set; }

        public bool AllowSounds { get; set; }

        public bool ForexTrading { get; set; }

        public bool BinaryTrading { get; set; } 

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // Every attribute is optional, and a missing one leaves its property unchanged. The
            // boolean attributes go through bool.Parse, which accepts True or False in any letter
            // case and throws FormatException on anything else.
            if (reader.MoveToAttribute("DemoMode"))
            {
                DemoMode = bool.Parse(reader.Value);
            }
            if (reader.MoveToAttribute("Enabled"))
            {
                Enabled = bool.Parse(reader.Value);
            }
            if (reader.MoveToAttribute("Name"))
            {
                Name = reader.Value;
            }
            if (reader.MoveToAttribute("Address"))
            {
                Address = reader.Value;
            }
            if (reader.MoveToAttribute("Company"))
            {
                Company = reader.Value;
            }
            if (reader.MoveToAttribute("UrlLogoOnWhite"))
            {
                UrlLogoOnWhite = reader.Value;
            }
            if (reader.MoveToAttribute("UrlLogoOnBlack"))
            {
                UrlLogoOnBlack = reader.Value;
            }
            if (reader.MoveToAttribute("UrlDeposit"))
            {
                UrlDeposit = reader.Value;
            }
            if (reader.MoveToAttribute("UrlStatements"))
            {
                UrlStatements = reader.Value;
            }
            if (reader.MoveToAttribute("CanCreateDemo"))
            {
                CanCreateDemo = bool.Parse(reader.Value);
            }
            if (reader.MoveToAttribute("DemoGroup"))
            {
                DemoGroup = reader.Value;
            }
            if (reader.MoveToAttribute("Investments"))
            {
                Investments = reader.Value;
            }
            if (reader.MoveToAttribute("Volumes"))
            {
                Volumes = reader.Value;
            }
            if (reader.MoveToAttribute("AllowRollers"))
            {
                AllowRollers = bool.Parse(reader.Value);
            }
            if (reader.MoveToAttribute("AllowSounds"))
            {
                AllowSounds = bool.Parse(reader.Value);
            }
            if (reader.MoveToAttribute("ForexTrading"))
            {
                ForexTrading = bool.Parse(reader.Value);
            }
            if (reader.MoveToAttribute("BinaryTrading"))
            {
                BinaryTrading = bool.Parse(reader.Value);
            }
            // At least one trading kind is enabled after reading: an entry with neither attribute,
            // or with both set to False, ends with ForexTrading true and BinaryTrading false.
            if ((!ForexTrading) && (!BinaryTrading))
            {
                ForexTrading = true;
            }
            // Moves past the element. This relies on the element having no child content, which
            // holds for what WriteXml produces, since it writes attributes only.
            reader.Read();
        }

        public void WriteXml(XmlWriter writer)
        {
            // Booleans are written with ToString as True or False, the form bool.Parse reads back.
            writer.WriteAttributeString("DemoMode", DemoMode.ToString());
            writer.WriteAttributeString("Enabled", Enabled.ToString());
            // String properties are written as they are, under the same attribute names ReadXml
            // looks for.
            writer.WriteAttributeString("Name", Name); 
            writer.WriteAttributeString("Address", Address);
            writer.WriteAttributeString("Company", Company);
            writer.WriteAttributeString("UrlLogoOnWhite", UrlLogoOnWhite); 
            writer.WriteAttributeString("UrlLogoOnBlack", UrlLogoOnBlack);
            writer.WriteAttributeString("UrlDeposit", UrlDeposit);
            writer.WriteAttributeString("UrlStatements", UrlStatements);
            writer.WriteAttributeString("CanCreateDemo", CanCreateDemo.ToString());
            writer.WriteAttributeString("DemoGroup", DemoGroup);
            writer.WriteAttributeString("Investments", Investments);
            writer.WriteAttributeString("Volumes", Volumes);
            writer.WriteAttributeString("AllowRollers", AllowRollers.ToString());
            writer.WriteAttributeString("AllowSounds", AllowSounds.ToString());
            writer.WriteAttributeString("ForexTrading", ForexTrading.ToString());
            writer.WriteAttributeString("BinaryTrading", BinaryTrading.ToString());
        }
    }
}
