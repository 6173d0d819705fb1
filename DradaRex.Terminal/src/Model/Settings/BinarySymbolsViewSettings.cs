/*
 * Stores binary symbols view settings: a time-column flag, a grid flag and the user's ordering of
 * symbol names. The CollectionChanged handler hooked up in the constructor reports every change to
 * the order as a SymbolsOrder property change. ReadXml appends saved names, and
 * InitializeSymbolsOrder appends only known symbols not yet listed, so calling it after loading
 * keeps the saved order first.
 */
namespace DradaRex.Terminal.Model.Settings
{
    using System;
    using System.Collections.ObjectModel;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    public class BinarySymbolsViewSettings :
        ModelBase, IXmlSerializable
    {
        private ObservableCollection<string> _symbolsOrder;
        public BinarySymbolsViewSettings()
        {
            _symbolsOrder = new ObservableCollection<string>();
            _symbolsOrder.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(SymbolsOrder_CollectionChanged);
        }

        /// <summary>
        /// The handler is detached for the batch so the Adds raise one SymbolsOrder notification at
        /// the end; removing a new delegate instance works because delegates compare by target and
        /// method. Example: saved {B, A} with symbols A, B, C gives {B, A, C}, and names
        /// TradeManager lacks stay.
        /// </summary>
        public void InitializeSymbolsOrder()
        {
            _symbolsOrder.CollectionChanged -= new System.Collections.Specialized.NotifyCollectionChangedEventHandler(SymbolsOrder_CollectionChanged);
            foreach (BinarySymbol symbol in TradeManager.Instance.BinarySymbols)
            {
                if (!_symbolsOrder.Contains(symbol.Symbol))
                    _symbolsOrder.Add(symbol.Symbol);
            }
            _symbolsOrder.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(SymbolsOrder_CollectionChanged);
            OnPropertyChanged("SymbolsOrder");
        }

        private bool _columnTimeVisible;
        public bool ColumnTimeVisible
        {
            get { return _columnTimeVisible; }
            set
            {
                _columnTimeVisible = value;
                OnPropertyChanged("ColumnTimeVisible");
            }
        }

        private bool _gridVisible;
        public bool GridVisible
        {
            get { return _gridVisible; }
            set
            {
                _gridVisible = value;
                OnPropertyChanged("GridVisible");
            }
        }

        /// <summary>
        /// Getter only: the collection is created once and never replaced, so the handler and any
        /// bindings stay attached.
        /// </summary>
        public ObservableCollection<string> SymbolsOrder
        {
            get { return _symbolsOrder; }
        }

        private void SymbolsOrder_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged("SymbolsOrder");
        }

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Attributes are read first, then Read steps to the child content. An empty order is
        /// written as a self-closing SymbolsOrder, which ReadStartElement consumes whole, so its
        /// ReadEndElement runs only when Symbol elements exist. Names are appended without clearing
        /// or duplicate checks, each raising a notification; the last Read consumes this element's
        /// end tag.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToAttribute("ColumnTimeVisible"))
                ColumnTimeVisible = Convert.ToBoolean(reader.Value);
            if (reader.MoveToAttribute("GridVisible"))
                GridVisible = Convert.ToBoolean(reader.Value);
            reader.Read();
            reader.MoveToContent();
            if (reader.Name == "SymbolsOrder")
            {
                reader.ReadStartElement();
                reader.MoveToContent();
                if (reader.Name == "Symbol")
                {
                    while (reader.Name == "Symbol")
                    {
                        reader.ReadStartElement();
                        _symbolsOrder.Add(reader.ReadContentAsString());
                        reader.ReadEndElement();
                        reader.MoveToContent();
                    }
                    reader.ReadEndElement();
                }
            }
            reader.MoveToContent();
            reader.Read();
        }

        /// <summary>
        /// Attributes must come before the SymbolsOrder child, since XmlWriter refuses attributes
        /// once element content has started.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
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
