/*
 * Backs one chart window. It keeps the bar list for a symbol and period, loads history from
 * TradeManager, grows the last bar from live ticks, and saves or restores its layout and trade
 * robots as XML. History is fetched only when the connection is up and the bars are marked dirty,
 * so changing Period or reconnecting triggers a reload. Ticks arrive through the symbol model's
 * PropertyChanged and either extend the last bar or append a new one once the rounded tick time
 * passes _timeLastQuotationExpired. The constructor subscribes to singleton events, so Dispose
 * must be called to detach them and stop the chart's robots.
 */
using DradaRex.Core;
using DradaRex.Terminal.Controllers;
using DradaRex.Terminal.Model.Settings;
using DradaRex.Terminal.TradeRobots;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace DradaRex.Terminal.Model
{
    public class ChartViewModel : ModelBase, IXmlSerializable, IDisposable
    {
        ObservableCollection<QuotationModel> _quotations;

        /// <summary>
        /// Start time of the bar that ticks currently extend. MinValue means unknown, in which case
        /// the next tick takes the time from the last bar. Any change to _quotations resets it to
        /// MinValue.
        /// </summary>
        DateTime _timeLastQuotationExpired;

        SymbolBase _symbolModel;

        ChartType _chartType;

        HistoryPeriod _period;

        ChartSettings _chartSettings;

        List<TradeRobotExecutor> _tradeRobotsExecutors;

        string _symbol;

        /// <summary>
        /// True until a history request completes; LoadQuotations does nothing while it is false.
        /// </summary>
        bool _isDirty;

        /// <summary>
        /// Set while UpdateQuotations refills the list, so the per-item handler stays silent and a
        /// single QuotationsChanged is raised at the end.
        /// </summary>
        bool _batchUpdateQuotations;

        public event EventHandler QuotationsChanged;

        public event EventHandler Disposed;

        public event EventHandler<TradeRobotEventArgs> TradeRobotAdded;

        public event EventHandler<TradeRobotEventArgs> TradeRobotRemoved;

        public ChartViewModel()
        { 
            _isDirty = true;

            _timeLastQuotationExpired = DateTime.MinValue;
            _quotations = new ObservableCollection<QuotationModel>();
            _quotations.CollectionChanged += Quotations_CollectionChanged;

            _chartSettings = new ChartSettings();
            _chartSettings.PropertyChanged += ChartSettings_PropertyChanged;

            SettingsController.Instance.GlobalSettings.PropertyChanged += GlobalSettings_PropertyChanged;

            TradeManager.Instance.ConnectionStateChanged += TradeManager_ConnectionStateChanged;
            TradeManager.Instance.SymbolsLoaded += TradeManager_SymbolsLoaded;

            _tradeRobotsExecutors = new List<TradeRobotExecutor>();
        }

        /// <summary>
        /// Detaches the handlers added in the constructor and from the current symbol model, since
        /// the singletons would otherwise keep this chart alive and keep calling it. Robots
        /// attached to the chart are stopped before Disposed is raised.
        /// </summary>
        public void Dispose()
        {
            _quotations.CollectionChanged -= Quotations_CollectionChanged;

            _chartSettings.PropertyChanged -= ChartSettings_PropertyChanged;

            if (_symbolModel != null)
            {
                _symbolModel.PropertyChanged -= SymbolModel_PropertyChanged;
            }

            SettingsController.Instance.GlobalSettings.PropertyChanged -= GlobalSettings_PropertyChanged;

            TradeManager.Instance.ConnectionStateChanged -= TradeManager_ConnectionStateChanged;
            TradeManager.Instance.SymbolsLoaded -= TradeManager_SymbolsLoaded;

            TradeRobotsController.Instance.StopTradeRobots(this);

            if (Disposed != null)
                Disposed(this, EventArgs.Empty);
        }

        public string ContentId { get; set; }

        public string Symbol
        {
            get
            {
                return _symbol;
            }
            set
            {
                _symbol = value;

                // When FindSymbol gives null, no ticks reach the chart and PriceFormat uses N5
                // until TradeManager_SymbolsLoaded finds the symbol.
                _symbolModel = TradeManager.Instance.FindSymbol(_symbol);

                if (_symbolModel != null)
                {
                    _symbolModel.PropertyChanged += SymbolModel_PropertyChanged;
                }

                OnPropertyChanged("Symbol");
            }
        }

        public ChartType ChartType
        {
            get { return _chartType; }
            set
            {
                _chartType = value;
                OnPropertyChanged("ChartType");
            }
        }

        public HistoryPeriod Period
        {
            get
            {
                return _period;
            }
            set
            {
                _period = value;

                // Bars of the old period are stale, so the chart is marked dirty and tick grouping
                // restarts. LoadQuotations replaces the bars if connected; otherwise the next
                // connection change does.
                _isDirty = true;
                _timeLastQuotationExpired = DateTime.MinValue;

                OnPropertyChanged("Period");

                LoadQuotations();
            }
        }

        public ChartSettings Settings
        {
            get
            {
                return _chartSettings;
            }
        }

        public string Title
        {
            get
            {
                // For example, symbol X with period H1 gives "X, H1", using the enum name.
                return this.Symbol + ", " + Period;
            }
        }

        public string PriceFormat
        {
            get
            {
                if (_symbolModel == null)
                    return "N5";

                return _symbolModel.PriceFormat;
            }
        }

        public ObservableCollection<QuotationModel> Quotations
        {
            get
            {
                return _quotations;
            }
        }

        /// <summary>
        /// Returns a copy, so callers can enumerate it while robots are added or removed.
        /// </summary>
        public TradeRobotExecutor[] TradeRobotsExecutors
        {
            get { return _tradeRobotsExecutors.ToArray(); }
        }

        public void AddTradeRobotExecutor(TradeRobotExecutor robotExecutor)
        {
            _tradeRobotsExecutors.Add(robotExecutor);

            if (TradeRobotAdded != null)
                TradeRobotAdded(this, new TradeRobotEventArgs(robotExecutor));
        }

        /// <summary>
        /// TradeRobotRemoved is raised even if the executor was not in the list.
        /// </summary>
        public void RemoveTradeRobotExecutor(TradeRobotExecutor robotExecutor)
        {
            _tradeRobotsExecutors.Remove(robotExecutor);

            if (TradeRobotRemoved != null)
                TradeRobotRemoved(this, new TradeRobotEventArgs(robotExecutor));
        }

        /// <summary>
        /// Only notifies listeners, as if the executor had been added; the list itself is not
        /// changed. TradeRobotExecutorStopped does the same with TradeRobotRemoved.
        /// </summary>
        public void TradeRobotExecutorStarted(TradeRobotExecutor robotExecutor)
        {
            if (TradeRobotAdded != null)
                TradeRobotAdded(this, new TradeRobotEventArgs(robotExecutor));
        }

        public void TradeRobotExecutorStopped(TradeRobotExecutor robotExecutor)
        {
            if (TradeRobotRemoved != null)
                TradeRobotRemoved(this, new TradeRobotEventArgs(robotExecutor));
        }

        private void ChartSettings_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Prefixes the name so listeners can tell a chart setting from a chart property of the
            // same name.
            OnPropertyChanged("Settings." + e.PropertyName);
        }

        private void GlobalSettings_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OnPropertyChanged("GlobalSettings." + e.PropertyName);
        }

        private void TradeManager_ConnectionStateChanged(object sender, ConnectionStateEventArgs e)
        {
            LoadQuotations();
        }

        /// <summary>
        /// After symbols are reloaded, the old model object is detached before the new one is
        /// looked up, so ticks are not handled twice.
        /// </summary>
        void TradeManager_SymbolsLoaded(object sender, EventArgs e)
        {
            if (_symbolModel != null)
            {
                _symbolModel.PropertyChanged -= SymbolModel_PropertyChanged;
            }

            _symbolModel = TradeManager.Instance.FindSymbol(Symbol);

            if (_symbolModel != null)
            {
                _symbolModel.PropertyChanged += SymbolModel_PropertyChanged;
            }

            OnPropertyChanged("PriceFormat");
        }

        private void LoadQuotations()
        {
            // Both conditions must hold; a call made while disconnected or after a completed load
            // does nothing.
            if (TradeManager.Instance.ConnectionState == ConnectionState.Connected && _isDirty)
            {
                // Asks for 200 bars. The callback replaces the whole list, so a null result clears
                // the chart. Decimal prices become doubles for QuotationModel.
                TradeManager.Instance.RequestQuotationHistory(Symbol, Period, 200, quotations =>
                {
                    ObservableCollection<QuotationModel> quotationsModels = new ObservableCollection<QuotationModel>();

                    if (quotations != null)
                    {
                        foreach (var quot in quotations)
                        {
                            quotationsModels.Add(new QuotationModel((double)quot.Open, (double)quot.High, (double)quot.Low, (double)quot.Close, quot.Volume, quot.Time));
                        }
                    }

                    UpdateQuotations(quotationsModels);

                    // Cleared only after the list is filled, so later connection changes do not
                    // reload the same period.
                    _isDirty = false;
                });
            }
        }

        /// <summary>
        /// Replaces the bars in place, keeping the same collection instance that bindings hold.
        /// Each Clear and Add still runs Quotations_CollectionChanged, which resets tick grouping.
        /// </summary>
        public void UpdateQuotations(ObservableCollection<QuotationModel> quotations)
        {
            _batchUpdateQuotations = true;

            _quotations.Clear();

            foreach (var quot in quotations)
            {
                _quotations.Add(quot);
            }

            _batchUpdateQuotations = false;

            if (QuotationsChanged != null)
                QuotationsChanged(this, EventArgs.Empty);
        }

        void Quotations_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Any change, including a bar appended by SymbolModel_PropertyChanged, sets this back
            // to MinValue. The next tick then reads it again from the last bar, whose time is the
            // same value.
            _timeLastQuotationExpired = DateTime.MinValue;

            if (QuotationsChanged != null && !_batchUpdateQuotations)
                QuotationsChanged(this, EventArgs.Empty);
        }

        private void SymbolModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // A BinarySymbol tick raises both names, so it passes here twice with the same price
            // and time; the second pass leaves the bar as it is.
            if (e.PropertyName == "Bid" || e.PropertyName == "Price")
            {
                QuotationModel lastQuotation = _quotations.LastOrDefault();

                // Ticks are ignored until the list holds at least one bar.
                if (lastQuotation == null)
                    return;

                if (_timeLastQuotationExpired == DateTime.MinValue)
                {
                    _timeLastQuotationExpired = lastQuotation.Time;
                }

                double price = 0;
                DateTime time = DateTime.MinValue;

                Symbol symbol;

                if (_symbolModel is Symbol)
                {
                    symbol = (Symbol)_symbolModel;

                    price = (double)symbol.Bid;
                    time = RoundTime(symbol.Time);
                }
                else if (_symbolModel is BinarySymbol)
                {
                    BinarySymbol binarySymbol = (BinarySymbol)_symbolModel;

                    price = (double)binarySymbol.Price;
                    time = RoundTime(binarySymbol.Time);
                }

                // Example on M5 with the last bar at 10:05: a tick at 10:07:30 rounds to 10:05 and
                // updates that bar. A tick at 10:10:02 rounds to 10:10, which is later, so a new
                // bar opens at 10:10 with all four prices equal to the tick and a volume of 0.
                if (time > _timeLastQuotationExpired)
                {
                    _timeLastQuotationExpired = time;
                    lastQuotation = new QuotationModel(price, price, price, price, 0, _timeLastQuotationExpired);
                    _quotations.Add(lastQuotation);
                }

                // High and Low only widen, while Close always takes the latest price.
                if (lastQuotation.Low > price)
                    lastQuotation.Low = price;

                if (lastQuotation.High < price)
                    lastQuotation.High = price;

                lastQuotation.Close = price;
            }
        }

        /// <summary>
        /// Floors a tick time to the start of its bar for the current Period. On M15, 10:47:20
        /// gives 47 % 15 = 2, so the minutes become 45 and the result is 10:45.
        /// </summary>
        private DateTime RoundTime(DateTime time)
        {
            int minutes;
            int hours;

            switch (Period)
            {
                case HistoryPeriod.M1:
                    minutes = time.Minute;
                    return time.Date.AddHours(time.Hour).AddMinutes(minutes);

                case HistoryPeriod.M5:
                    minutes = time.Minute % 5;
                    minutes = time.Minute - minutes;
                    return time.Date.AddHours(time.Hour).AddMinutes(minutes);

                case HistoryPeriod.M10:
                    minutes = time.Minute % 10;
                    minutes = time.Minute - minutes;
                    return time.Date.AddHours(time.Hour).AddMinutes(minutes);

                case HistoryPeriod.M15:
                    minutes = time.Minute % 15;
                    minutes = time.Minute - minutes;
                    return time.Date.AddHours(time.Hour).AddMinutes(minutes);

                case HistoryPeriod.M30:
                    minutes = time.Minute % 30;
                    minutes = time.Minute - minutes;
                    return time.Date.AddHours(time.Hour).AddMinutes(minutes);

                case HistoryPeriod.H1:
                    hours = time.Hour;
                    return time.Date.AddHours(hours);

                case HistoryPeriod.H2:
                    hours = time.Hour % 2;
                    hours = time.Hour - hours;
                    return time.Date.AddHours(hours);

                case HistoryPeriod.H4:
                    hours = time.Hour % 4;
                    hours = time.Hour - hours;
                    return time.Date.AddHours(hours);

                case HistoryPeriod.D1:
                    return time.Date;

                case HistoryPeriod.W1:
                    // DayOfWeek counts from Sunday as 0, so weeks start on Sunday; a Wednesday
                    // goes back three days.
                    time = time.AddDays(-(int)time.DayOfWeek);
                    return time.Date;

                case HistoryPeriod.MN:
                    return new DateTime(time.Year, time.Month, 1);
            }

            // Any period not listed leaves the time unrounded.
            return time;
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Symbol is assigned before Period because setting Period may request history for the
        /// current Symbol. Attributes must be read before reader.Read moves to the child elements.
        /// Each section is optional but must appear in the order WriteXml writes it.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToAttribute("ContentId"))
                ContentId = reader.Value;

            if (reader.MoveToAttribute("Symbol"))
                Symbol = reader.Value;

            if (reader.MoveToAttribute("Period"))
                Period = (HistoryPeriod)Enum.Parse(typeof(HistoryPeriod), reader.Value);

            if (reader.MoveToAttribute("ChartType"))
                ChartType = (ChartType)Enum.Parse(typeof(ChartType), reader.Value);

            // Moves past the chart element's start tag to its first child.
            reader.Read();
            reader.MoveToContent();
            if (reader.Name == "Settings")
            {
                reader.Read();

                // The ReadEndElement below requires ChartSettings.ReadXml to leave the reader on
                // the Settings end tag.
                _chartSettings.ReadXml(reader);

                reader.ReadEndElement();
                reader.MoveToContent();
            }

            if (reader.Name == "TradeRobots")
            {
                if (reader.IsEmptyElement)
                {
                    reader.Read();
                    reader.MoveToContent();
                }
                else
                {
                    reader.Read();
                    reader.MoveToContent();

                    while (reader.Name == "TradeRobot")
                    {
                        bool isEmptyRobot = reader.IsEmptyElement;

                        string name = null;

                        if (reader.MoveToAttribute("Name"))
                            name = reader.Value;

                        // A missing Running attribute means running. An unparsable value leaves
                        // false, because TryParse sets its output to false on failure.
                        bool isRunning = true;

                        if (reader.MoveToAttribute("Running"))
                            bool.TryParse(reader.Value, out isRunning);
 
                        reader.Read();
                        reader.MoveToContent();

                        TradeRobotProperty[] properties = ReadXmlTradeRobotProperties(reader);

                        // A robot without a Name is skipped, but its properties were still read so
                        // the reader stays in step.
                        if (name != null)
                        {
                            // Robots saved as running are started straight away; the others go
                            // through AddTradeRobot instead.
                            if (isRunning)
                                TradeRobotsController.Instance.StartTradeRobot(name, properties, this);
                            else
                                TradeRobotsController.Instance.AddTradeRobot(name, properties, this);
                        }

                        // An empty TradeRobot element has no end tag, so the end tag is consumed
                        // only for a non-empty one.
                        if (!isEmptyRobot && reader.NodeType == XmlNodeType.EndElement)
                        {
                            reader.ReadEndElement();
                            reader.MoveToContent();
                        }
                    }

                    reader.ReadEndElement();
                    reader.MoveToContent();
                }
            }
        }

        /// <summary>
        /// Reads consecutive Property elements and leaves the reader on the first node that is not
        /// one. An entry is dropped when any of its four attributes is missing, its Type name does
        /// not resolve, or its type's converter cannot read strings.
        /// </summary>
        private TradeRobotProperty[] ReadXmlTradeRobotProperties(XmlReader reader)
        {
            List<TradeRobotProperty> robotProperties = new List<TradeRobotProperty>();

            while (reader.Name == "Property")
            {
                string name = null;

                if (reader.MoveToAttribute("Name"))
                    name = reader.Value;

                string displayName = null;

                if (reader.MoveToAttribute("DisplayName"))
                    displayName = reader.Value;

                string propertyValue = null;

                if (reader.MoveToAttribute("Value"))
                    propertyValue = reader.Value;

                string propertyType = null;

                if (reader.MoveToAttribute("Type"))
                    propertyType = reader.Value;

                reader.Read();
                reader.MoveToContent();

                if (name != null && displayName != null && propertyValue!= null && propertyType != null)
                {
                    // Type holds an assembly-qualified name, as WriteXml stores it. GetType
                    // returns null rather than throwing when the type cannot be found.
                    Type type = Type.GetType(propertyType);

                    if (type != null)
                    {
                        System.ComponentModel.TypeConverter converter = System.ComponentModel.TypeDescriptor.GetConverter(type);

                        if (converter != null && converter.CanConvertFrom(typeof(String)))
                        {
                            // Values are written with the invariant culture; a value that does not
                            // convert that way is read with the current culture, as older layouts
                            // were written.
                            object value;
                            try { value = converter.ConvertFromInvariantString(propertyValue); }
                            catch (Exception) { value = converter.ConvertFrom(propertyValue); }

                            robotProperties.Add(new TradeRobotProperty
                            {
                                Name = name,
                                DisplayName = displayName,
                                PropertyType = type,
                                Value = value
                            });
                        }
                    }
                }
            }
            return robotProperties.ToArray();
        }

        /// <summary>
        /// Writes the layout that ReadXml expects: attributes first, then Settings, then
        /// TradeRobots with one TradeRobot per executor, stopped ones included. Their Running value
        /// is "True" or "False", which bool.TryParse reads back.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString("ContentId", ContentId);
            writer.WriteAttributeString("Symbol", Symbol);
            writer.WriteAttributeString("Period", Period.ToString());
            writer.WriteAttributeString("ChartType", ChartType.ToString());

            writer.WriteStartElement("Settings");
            _chartSettings.WriteXml(writer);
            writer.WriteEndElement();

            writer.WriteStartElement("TradeRobots");
            foreach (var robotExecutor in _tradeRobotsExecutors)
            {
                writer.WriteStartElement("TradeRobot");
                writer.WriteAttributeString("Name", robotExecutor.TradeRobotDescription.Name);
                writer.WriteAttributeString("Running", robotExecutor.IsRunning.ToString());

                WriteXmlTradeRobotProperties(writer, robotExecutor.TradeRobotProperies);

                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        private void WriteXmlTradeRobotProperties(XmlWriter writer, TradeRobotProperty[] robotProperties)
        {
            foreach (var robotProperty in robotProperties)
            {
                // Properties with a null value are left out, so they come back missing on load.
                if (robotProperty.Value != null)
                {
                    writer.WriteStartElement("Property");
                    writer.WriteAttributeString("Name", robotProperty.Name);
                    writer.WriteAttributeString("DisplayName", robotProperty.DisplayName);

                    System.ComponentModel.TypeConverter converter = System.ComponentModel.TypeDescriptor.GetConverter(robotProperty.PropertyType);

                    // The invariant culture keeps numbers and dates in one form regardless of
                    // regional settings, matching the form ReadXml tries first.
                    if (converter != null && converter.CanConvertTo(typeof(String)))
                        writer.WriteAttributeString("Value", converter.ConvertToInvariantString(robotProperty.Value));
                    else
                        writer.WriteAttributeString("Value", Convert.ToString(robotProperty.Value, CultureInfo.InvariantCulture));

                    // The assembly-qualified name lets Type.GetType find the type again in
                    // ReadXmlTradeRobotProperties.
                    writer.WriteAttributeString("Type", robotProperty.PropertyType.AssemblyQualifiedName);
                    writer.WriteEndElement();
                }
            }
        }
    }
}
