/*
 * Carries a binary game type, an investment amount and a period in seconds, and declares
 * IXmlSerializable with no schema.
 */
using DradaRex.Trade.Models;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace DradaRex.BO
{
    public class PositionOpenLastData : IXmlSerializable
    {
        public BinaryGameType GameType { get; set; }

        public decimal Investment { get; set; }

        public long PeriodSeconds { get; set; }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
        }

        public void WriteXml(XmlWriter writer)
        {
        }
    }
}
