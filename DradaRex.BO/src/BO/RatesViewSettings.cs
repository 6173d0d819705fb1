/*
 * Filters which symbols the rates view shows. A null list means every symbol is visible, and the
 * list is stored as repeated Symbol child elements.
 */
using DradaRex.Trade.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace DradaRex.BO
{
    class RatesViewSettings : ModelBase, IXmlSerializable
    {
        string[] _visibleSymbols;

        public string[] VisibleSymbols
        {
            get => _visibleSymbols;

            set
            {
                _visibleSymbols = value;
                OnPropertyChanged("VisibleSymbols");
            }
        }

        public bool IsSymbolVisible(string symbol)
        {
            // Null shows all symbols, while an empty array set through VisibleSymbols shows none.
            // Contains matches strings exactly and is case-sensitive.
            if (_visibleSymbols == null)
            {
                return true;
            }

            return _visibleSymbols.Contains(symbol);
        }

        public void Clear()
        {
            // Writes the field directly, so no change notification is raised.
            _visibleSymbols = null;
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            var symbols = new List<string>();
            reader.Read();
            reader.MoveToContent();
            if (reader.Name == "Symbol")
            {
                while (reader.Name == "Symbol")
                {                    
                    reader.ReadStartElement();
                    symbols.Add(reader.ReadContentAsString());
                    reader.ReadEndElement();
                    reader.MoveToContent();
                }                
                reader.ReadEndElement();
            }            

            // Reading no Symbol elements yields null rather than an empty array, so an empty or
            // null list written by WriteXml reads back as all symbols visible.
            _visibleSymbols = null;
            if (symbols.Count > 0)
            {
                _visibleSymbols = symbols.ToArray();
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            // Nothing is written for a null list.
            if (_visibleSymbols != null)
            {
                foreach (var symbol in _visibleSymbols)
                {
                    writer.WriteStartElement("Symbol");
                    writer.WriteValue(symbol);
                    writer.WriteEndElement();
                }
            }
        }
    }
}
