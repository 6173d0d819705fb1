/*
 * Holds the app's UI theme and the two colors for rising and falling values, raises a
 * property-change notification from each setter, and round-trips all three through
 * IXmlSerializable as child elements named after the properties. WriteXml emits the elements, and
 * ReadXml matches them by name, so their order in the file does not matter.
 */
using DradaRex.Trade.Models;
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Xamarin.Forms;

namespace DradaRex.BO
{
    partial class CommonSettings: ModelBase, IXmlSerializable
    {
        UITheme _uiTheme;

        /// <summary>
        /// Defaults are Light, green for up and red for down. ReadXml falls back to whatever values
        /// the object already holds, so these defaults also fill in for elements missing from the
        /// XML.
        /// </summary>
        public CommonSettings()
        {
            _uiTheme = UITheme.Light;
            _colorUp = Color.Green;
            _colorDown = Color.Red;
        }

        public UITheme UITheme
        {
            get
            {
                return _uiTheme;
            }
            set
            {
                _uiTheme = value;
                OnPropertyChanged("UITheme");
            }
        }

        public Color ColorUp
        {
            get
            {
                return _colorUp;
            }
            set
            {
                _colorUp = value;
                OnPropertyChanged("ColorUp");
            }
        }

        public Color ColorDown
        {
            get
            {
                return _colorDown;
            }
            set
            {
                _colorDown = value;
                OnPropertyChanged("ColorDown");
            }
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // Seeding the lookup with the current values makes every element optional: an XML with
            // only a ColorUp element leaves the theme and ColorDown unchanged.
            var items = new Dictionary<string, string>();
            items.Add("UITheme", UITheme.ToString());
            items.Add("ColorUp", ColorUp.ToHex());
            items.Add("ColorDown", ColorDown.ToHex());

            // Steps past the wrapper's start tag and any whitespace to the first child element.
            reader.Read();
            reader.MoveToContent();
            while (reader.NodeType != XmlNodeType.EndElement)
            {
                string nodeName = reader.Name;
                reader.ReadStartElement();
                if (items.ContainsKey(nodeName))
                {
                    items[nodeName] = reader.ReadContentAsString();
                }
                else
                {
                    // Unknown elements are read and discarded, so the loop can go on to the next
                    // sibling.
                    reader.ReadContentAsString();
                }
                reader.ReadEndElement();
                reader.MoveToContent();
            }
            reader.ReadEndElement();

            // Fields are assigned directly, so loading raises no property-change notifications.
            // Enum.Parse throws if the stored theme name matches no UITheme member.
            _uiTheme = (UITheme)Enum.Parse(typeof(UITheme), items["UITheme"]);
            _colorUp = Color.FromHex(items["ColorUp"]);
            _colorDown = Color.FromHex(items["ColorDown"]);
        }

        public void WriteXml(XmlWriter writer)
        {
            var items = new List<Tuple<string, string>>();
            items.Add(Tuple.Create("UITheme", UITheme.ToString()));
            items.Add(Tuple.Create("ColorUp", ColorUp.ToHex()));
            items.Add(Tuple.Create("ColorDown", ColorDown.ToHex()));

            foreach (var item in items)
            {
                writer.WriteStartElement(item.Item1);
                writer.WriteValue(item.Item2);
                writer.WriteEndElement();
            }
        }
    }
}
