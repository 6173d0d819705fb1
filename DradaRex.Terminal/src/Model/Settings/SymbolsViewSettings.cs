/*
 * Stores the symbol list view's preferences: which columns and the grid are shown, and the user's
 * ordering of symbol names. Setting any flag or changing the order list raises PropertyChanged.
 * The exception is InitializeSymbolsOrder, which appends missing symbols and raises one
 * notification at the end. ReadXml and WriteXml keep the flags as attributes of the caller's
 * element and the order as a SymbolsOrder child holding one Symbol element per name.
 */
using DradaRex.Core;
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace DradaRex.Terminal.Model.Settings
{
    public class SymbolsViewSettings : ModelBase, IXmlSerializable
    {
        #region Fields

        private ObservableCollection<string> _symbolsOrder;
        private bool _columnHighLowVisible;
        private bool _columnTimeVisible;
        private bool _gridVisible;

        #endregion

        #region Constructors

        public SymbolsViewSettings()
        {
            _symbolsOrder = new ObservableCollection<string>();
            // Forwards every add, remove, move or reset of the order list as a change of the
            // SymbolsOrder property, so code that watches only PropertyChanged also sees list
            // edits.
            _symbolsOrder.CollectionChanged += SymbolsOrder_CollectionChanged;
        }

        #endregion

        #region Properties

        public bool ColumnHighLowVisible
        {
            get { return _columnHighLowVisible; }
            set
            {
                _columnHighLowVisible = value;
                OnPropertyChanged("ColumnHighLowVisible");
            }
        }

        public bool ColumnTimeVisible
        {
            get { return _columnTimeVisible; }
            set
            {
                _columnTimeVisible = value;
                OnPropertyChanged("ColumnTimeVisible");
            }
        }

        public bool GridVisible
        {
            get { return _gridVisible; }
            set
            {
                _gridVisible = value;
                OnPropertyChanged("GridVisible");
            }
        }

        public ObservableCollection<string> SymbolsOrder
        {
            get { return _symbolsOrder; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Appends each symbol known to TradeManager that is not yet listed, keeping existing
        /// entries and their positions. Stored names no longer in TradeManager stay in the list.
        /// The handler is detached meanwhile so that adding, say, 30 symbols raises one
        /// SymbolsOrder notification instead of 30. Other CollectionChanged subscribers still see
        /// each add.
        /// </summary>
        public void InitializeSymbolsOrder()
        {
            _symbolsOrder.CollectionChanged -= SymbolsOrder_CollectionChanged;

            foreach (Symbol symbol in TradeManager.Instance.Symbols)
            {
                if (!_symbolsOrder.Contains(symbol.Symbol))
                    _symbolsOrder.Add(symbol.Symbol);
            }

            _symbolsOrder.CollectionChanged += SymbolsOrder_CollectionChanged;

            OnPropertyChanged("SymbolsOrder");
        }

        #endregion

        #region Private Methods
        private void SymbolsOrder_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged("SymbolsOrder");
        }

        #endregion

        #region IXmlSerializable implementation

        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Convert.ToBoolean accepts "True" or "False" in any letter case, as WriteXml writes them,
        /// and throws FormatException on other text. Symbols read here are appended to the existing
        /// order rather than replacing it.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToAttribute("ColumnHighLowVisible"))
                ColumnHighLowVisible = Convert.ToBoolean(reader.Value);

            if (reader.MoveToAttribute("ColumnTimeVisible"))
                ColumnTimeVisible = Convert.ToBoolean(reader.Value);

            if (reader.MoveToAttribute("GridVisible"))
                GridVisible = Convert.ToBoolean(reader.Value);

            // Read leaves the attributes and moves into the element's content; MoveToContent skips
            // whitespace so the name test sees the SymbolsOrder element.
            reader.Read();
            reader.MoveToContent();
            if (reader.Name == "SymbolsOrder")
            {
                // An empty order is written as "<SymbolsOrder />", which has no end tag.
                // ReadStartElement then moves straight past it, and the Symbol test fails, so no
                // ReadEndElement is attempted.
                reader.ReadStartElement(); reader.MoveToContent();

                if (reader.Name == "Symbol")
                {
                    while (reader.Name == "Symbol")
                    {
                        reader.ReadStartElement();
                        // Each Add also triggers the CollectionChanged handler, so one
                        // SymbolsOrder notification is raised per symbol read.
                        _symbolsOrder.Add(reader.ReadContentAsString());
                        reader.ReadEndElement();
                        reader.MoveToContent();
                    }
                    reader.ReadEndElement();
                }
            }

            // Steps past the end tag of the caller's element, so this method consumes that element
            // whole.
            reader.MoveToContent();
            reader.Read();

        }

        public void WriteXml(XmlWriter writer)
        {
            // Attributes must come before the SymbolsOrder child, because XmlWriter rejects
            // attributes once element content has started. bool.ToString writes "True" or "False",
            // which ReadXml parses back.
            writer.WriteAttributeString("ColumnHighLowVisible", ColumnHighLowVisible.ToString());
            writer.WriteAttributeString("ColumnTimeVisible", ColumnTimeVisible.ToString());
            writer.WriteAttributeString("GridVisible", GridVisible.ToString());

            writer.WriteStartElement("SymbolsOrder");
            foreach (string symbol in _symbolsOrder)
            {
                writer.WriteStartElement("Symbol");
                writer.WriteValue(symbol);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        #endregion
    }
}
