using System;
using System.Xml;
using System.Xml.Schema;
using DradaRex.Terminal.Properties;

namespace DradaRex.Terminal.Model
{
    /// <summary>
    /// Provides diagnostic and rendering functions for the specified trading robot.
    /// </summary>
    [Serializable]
    public class TradeRobotDescription: ModelBase, System.Xml.Serialization.IXmlSerializable 
    {
        #region Properties
        /// <summary>
        /// Gets or sets the name of trading robot.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the name of the file, which contains assembly with trading robot.
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Gets or sets the full name of the trading robot class, which is implementation of the <c>TradeRobot</c> class.
        /// </summary>
        public string TypeName { get; set; }

        /// <summary>
        /// Gets a value indicating whether the trade robot has been duplicated.
        /// </summary>
        public bool IsDuplicated { get; set; }

        /// <summary>
        /// Gets a value indicating whether the trade robot is indicator.
        /// </summary>
        public bool IsIndicator { get; set; }
        #endregion

        #region IXmlSerializable Members
        /// <summary>
        /// This method is reserved and should not be used.
        /// </summary>
        public XmlSchema GetSchema() { return null; }

        /// <summary>
        /// Reads the trading robot from the XML reader.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            // Missing attributes leave the current property values unchanged.
            if (reader.MoveToAttribute("Name"))
                this.Name = reader.Value;

            if (reader.MoveToAttribute("FileName"))
                this.FileName = reader.Value;

            if (reader.MoveToAttribute("TypeName"))
                this.TypeName = reader.Value;

            if (reader.MoveToAttribute("IsIndicator"))
                this.IsIndicator = bool.Parse(reader.Value);

            // Advances past the element so the caller's reader continues with the next node;
            // IsDuplicated is not read or written.
            reader.Read();
        }

        /// <summary>
        /// Writes the trading robot to the XML writer.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString("Name", Name);
            writer.WriteAttributeString("FileName", FileName);
            writer.WriteAttributeString("TypeName", TypeName);
            // bool.ToString writes "True" or "False", which bool.Parse in ReadXml accepts.
            writer.WriteAttributeString("IsIndicator", IsIndicator.ToString());
        }
        #endregion //  IXmlSerializable Members
    }
}
