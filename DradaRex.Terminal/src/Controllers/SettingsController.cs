/*
 * Keeps one shared set of UI settings objects and stores them as a single XML string under the
 * configuration key "uisettings". The constructor creates each settings object, sets grid
 * visibility on the view settings and subscribes to their PropertyChanged events. Any later
 * property change therefore calls Save, which rebuilds the whole XML through Serialize and hands
 * it to ConfigurationController. Load fetches the stored string and passes it to Deserialize.
 * Deserialize reads the child elements back in the same fixed order that Serialize writes them.
 */
using System.Text;
using DradaRex.Terminal.Model.Settings;
using System.IO;
using System.Xml;
using System.ComponentModel;

namespace DradaRex.Terminal.Controllers
{
    internal class SettingsController
    {
        /// <summary>
        /// Private, so the only instance is the one built by the static field initializer.
        /// GridVisible is set before each PropertyChanged subscription, so applying these defaults
        /// during construction never triggers a Save.
        /// </summary>
        private SettingsController()
        {
            GlobalSettings = new GlobalSettings();
            GlobalSettings.PropertyChanged += Settings_PropertyChanged;
            SymbolsViewSettings = new SymbolsViewSettings();
            SymbolsViewSettings.GridVisible = true;
            SymbolsViewSettings.PropertyChanged += Settings_PropertyChanged;
            BinarySymbolsViewSettings = new BinarySymbolsViewSettings();
            BinarySymbolsViewSettings.GridVisible = true;
            BinarySymbolsViewSettings.PropertyChanged += Settings_PropertyChanged;
            TradeViewSettings = new TradeViewSettings();
            TradeViewSettings.GridVisible = true;
            TradeViewSettings.PropertyChanged += Settings_PropertyChanged;
            BinaryPositionsViewSettings = new BinaryPositionsViewSettings();
            BinaryPositionsViewSettings.GridVisible = true;
            BinaryPositionsViewSettings.PropertyChanged += Settings_PropertyChanged;
            SubAccountsViewSettings = new SubAccountsViewSettings();
            SubAccountsViewSettings.GridVisible = true;
            SubAccountsViewSettings.PropertyChanged += Settings_PropertyChanged;
            MatLogViewSettings = new MatLogViewSettings();
            MatLogViewSettings.GridVisible = true;
            MatLogViewSettings.PropertyChanged += Settings_PropertyChanged;
            TradeRobotsLogViewSettings = new TradeRobotsLogViewSettings();
            TradeRobotsLogViewSettings.GridVisible = true;
            TradeRobotsLogViewSettings.PropertyChanged += Settings_PropertyChanged;
            TradeHistoryViewSettings = new TradeHistoryViewSettings(); ;
            TradeHistoryViewSettings.GridVisible = true;
            TradeHistoryViewSettings.PropertyChanged += Settings_PropertyChanged;
            BinaryPositionWindowSettings = new BinaryPositionWindowSettings();
        }

        /// <summary>
        /// Returns the instance created by the static field initializer, which runs before the
        /// class is first used.
        /// </summary>
        public static SettingsController Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Every change on any subscribed settings object rewrites the complete settings string;
        /// changes are not batched, so three property changes mean three full serializations.
        /// </summary>
        void Settings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Save();
        }

        public GlobalSettings GlobalSettings { get; private set; }
        public SymbolsViewSettings SymbolsViewSettings { get; private set; }
        public BinarySymbolsViewSettings BinarySymbolsViewSettings { get; private set; }
        public TradeViewSettings TradeViewSettings { get; private set; }
        public BinaryPositionsViewSettings BinaryPositionsViewSettings { get; private set; }
        public SubAccountsViewSettings SubAccountsViewSettings { get; private set; }
        public MatLogViewSettings MatLogViewSettings { get; private set; }
        public TradeHistoryViewSettings TradeHistoryViewSettings { get; private set; }
        public TradeRobotsLogViewSettings TradeRobotsLogViewSettings { get; private set; }
        public BinaryPositionWindowSettings BinaryPositionWindowSettings { get; private set; }

        public void Save()
        {
            ConfigurationController.Instance.SetValue("uisettings", Serialize());
        }

        /// <summary>
        /// Produces indented XML with a UISettings root and one wrapper element per view. The
        /// controller opens and closes each wrapper, and the object's WriteXml fills in its
        /// content. Deserialize depends on this element order, so adding or reordering a section
        /// must be mirrored there.
        /// </summary>
        public string Serialize()
        {
            StringBuilder sb = new StringBuilder();
            XmlWriterSettings settigns = new XmlWriterSettings { Indent = true };
            // The sb.ToString call comes after the using block because disposing the writer
            // flushes any buffered output into the StringBuilder.
            using (XmlWriter xmlWriter = XmlWriter.Create(sb, settigns))
            {
                xmlWriter.WriteStartElement("UISettings");

                xmlWriter.WriteStartElement("GlobalSettings");
                GlobalSettings.WriteXml(xmlWriter);
                xmlWriter.WriteEndElement();
               
                xmlWriter.WriteStartElement("SymbolsView");
                SymbolsViewSettings.WriteXml(xmlWriter);
                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement("BinarySymbolsView");
                BinarySymbolsViewSettings.WriteXml(xmlWriter);
                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement("TradeView");
                TradeViewSettings.WriteXml(xmlWriter);
                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement("BinaryPositionsView");
                BinaryPositionsViewSettings.WriteXml(xmlWriter);
                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement("SubAccountsView");
                SubAccountsViewSettings.WriteXml(xmlWriter);
                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement("MatLogView");
                MatLogViewSettings.WriteXml(xmlWriter);
                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement("TradeHistoryView");
                TradeHistoryViewSettings.WriteXml(xmlWriter);
                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement("TradeRobotsLogView");
                TradeRobotsLogViewSettings.WriteXml(xmlWriter);
                xmlWriter.WriteEndElement();

                xmlWriter.WriteEndElement();

            }
            return sb.ToString();
        }

        /// <summary>
        /// A null value means nothing was stored yet, so the defaults set in the constructor stay
        /// in effect.
        /// </summary>
        public void Load()
        {
            string settings = ConfigurationController.Instance.GetValue("uisettings");
            if (settings == null)
                return;
            Deserialize(settings);
        }

        /// <summary>
        /// The reader only moves forward, and each name check runs once. An absent section is
        /// simply skipped, but a section stored out of order would not be matched and would stay
        /// unread, along with sections after it that were also passed. Each later check only
        /// succeeds if the preceding ReadXml leaves the reader past its own element.
        /// </summary>
        public void Deserialize(string settingsString)
        {
            using (StringReader stringReader = new StringReader(settingsString))
            using (XmlReader xmlReader = XmlReader.Create(stringReader))
            {
                
                // ReadStartElement throws an XmlException unless the root is UISettings.
                // MoveToContent then skips the whitespace produced by the indented output so that
                // Name shows the first child element.
                xmlReader.ReadStartElement("UISettings");
                xmlReader.MoveToContent();

                if (xmlReader.Name == "GlobalSettings")
                {
                    GlobalSettings.ReadXml(xmlReader);
                    xmlReader.MoveToContent();
                }
                if (xmlReader.Name == "SymbolsView")
                {
                    SymbolsViewSettings.ReadXml(xmlReader);
                    xmlReader.MoveToContent();
                }
                if (xmlReader.Name == "BinarySymbolsView")
                {
                    BinarySymbolsViewSettings.ReadXml(xmlReader);
                    xmlReader.MoveToContent();
                }
                if (xmlReader.Name == "TradeView")
                {
                    TradeViewSettings.ReadXml(xmlReader);
                    xmlReader.MoveToContent();
                }
                if (xmlReader.Name == "BinaryPositionsView")
                {
                    BinaryPositionsViewSettings.ReadXml(xmlReader);
                    xmlReader.MoveToContent();
                }
                if (xmlReader.Name == "SubAccountsView")
                {
                    SubAccountsViewSettings.ReadXml(xmlReader);
                    xmlReader.MoveToContent();
                }
                if (xmlReader.Name == "MatLogView")
                {
                    MatLogViewSettings.ReadXml(xmlReader);
                    xmlReader.MoveToContent();
                }
                if (xmlReader.Name == "TradeHistoryView")
                {
                    TradeHistoryViewSettings.ReadXml(xmlReader);
                    xmlReader.MoveToContent();
                }
                if (xmlReader.Name == "TradeRobotsLogView")
                {
                    TradeRobotsLogViewSettings.ReadXml(xmlReader);
                    xmlReader.MoveToContent();
                }
            }
        }

        private static SettingsController _instance = new SettingsController();
    }
}
