/*
 * Drives a chart page by holding the current symbol, the period, the indicators and the drawing
 * tools, and feeding them into a TradeChartContext. The same state is stored as XML under the
 * "chartsettings" key of an ISettingsStorage. The constructor schedules a restore one second later
 * on the main thread, forwards trade-manager ticks for the current symbol to the context, and
 * turns tool updates into a debounced save. Changing Symbol or Period reloads 200 history bars
 * through RefreshChartData and saves at once. Adding or removing an indicator or tool updates both
 * the observable collection and the chart context, then saves. Dispose removes the tick
 * subscription.
 */
using DradaRex.Core;
using DradaRex.GO.Models.ChartTools;
using DradaRex.GO.Models.Indicators;
using DradaRex.GO.Models.TradeIndicators;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using Acr.UserDialogs;
using Xamarin.Forms;
using DradaRex.Trade;
using DradaRex.Trade.Models;
using DradaRex.BO.Controls;
using DradaRex.BO.Localization;


namespace DradaRex.BO
{
    public class ChartPageViewModel : Trade.Models.ModelBase, IDisposable
    {
        /// <summary>
        /// Stays null until RestoreState or the Symbol setter assigns it, so ticks and history
        /// loads are ignored until then.
        /// </summary>
        string _symbol;
        HistoryPeriod _period;
        /// <summary>
        /// Deadline of the pending debounced save; DateTime.MinValue means no background save loop
        /// is running.
        /// </summary>
        DateTime _saveTime;

        readonly TradeChart _tradechart;
        readonly TradeChartContext _chartContext;
        /// <summary>
        /// Kept in step with the indicators held by _chartContext; every add and remove path
        /// changes both.
        /// </summary>
        readonly ObservableCollection<TradeIndicator> _indicators;
        readonly ObservableCollection<TradeChartTool> _tools;

        public ChartPageViewModel(TradeChart tradechart)
        {
            _symbol = null;
            _period = HistoryPeriod.M5;
            _saveTime = DateTime.MinValue;

            _tradechart = tradechart;
            _chartContext = new TradeChartContext();
            _indicators = new ObservableCollection<TradeIndicator>();
            _tools = new ObservableCollection<TradeChartTool>();

            SelectSymbolCommand = new Command(() => DoSelectSymbol());
            SelectPeriodCommand = new Command(() => DoSelectPeriod());
            ViewIndicatorsCommand = new Command(page => DoViewIndicators(page));
            AddIndicatorCommand = new Command(page => DoAddIndicator(page));
            EditIndicatorCommand = new Command(a => DoEditIndicator(a));
            RemoveIndicatorCommand = new Command(i => DoRemoveIndicator(i));
            ViewToolsCommand = new Command(page => DoViewTools(page));
            AddToolCommand = new Command(page => DoAddTool(page));
            EditToolCommand = new Command(t => DoEditTool(t));
            RemoveToolCommand = new Command(t => DoRemoveTool(t));

            // Deferred one second and then run on the main thread, so the first history load and
            // property notifications happen after construction has finished.
            RestoreStateDelayed();

            // Paired with the unsubscribe in Dispose; a view model that is never disposed keeps
            // receiving ticks.
            App.Controller.TradeManager.Tick += TradeManager_Tick;
            _chartContext.ToolsChanged += ChartContext_ToolsChanged;
        }

        /// <summary>
        /// Only Update changes trigger a save here; tools that are added or removed are saved by
        /// the methods that add or remove them.
        /// </summary>
        void ChartContext_ToolsChanged(object sender, ToolsChangedEventArgs e)
        {
            if (e.ChangeType == ToolChangeType.Update)
                SaveStateDelayed();
        }

        void TradeManager_Tick(object sender, TickEventArgs e)
        {
            // Ticks for every other symbol are dropped, so the chart only advances for the symbol
            // on display.
            if (e.Symbol == _symbol)
            {
                _chartContext.ProcessTick(e.Bid, e.Ask, e.Time);
            }
        }

        public Command SelectSymbolCommand { get; private set; }
        public Command SelectPeriodCommand { get; private set; }
        public Command ViewIndicatorsCommand { get; private set; }
        public Command AddIndicatorCommand { get; private set; }
        public Command EditIndicatorCommand { get; private set; }
        public Command RemoveIndicatorCommand { get; private set; }
        public Command ViewToolsCommand { get; private set; }
        public Command AddToolCommand { get; private set; }
        public Command EditToolCommand { get; private set; }
        public Command RemoveToolCommand { get; private set; }

        public string Symbol
        {
            get { return _symbol; }
            // Null or empty values are ignored without notice. There is no equality check, so
            // assigning the current symbol again still reloads the history and rewrites the saved
            // state.
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    _symbol = value;
                    OnPropertyChanged("Symbol");
                    RefreshChartData();
                    SaveState();
                }
            }
        }

        public HistoryPeriod Period
        {
            get { return _period; }
            // Always notifies, reloads and saves, even when the value is unchanged.
            set
            {
                _period = value;
                OnPropertyChanged("Period");
                RefreshChartData();
                SaveState();
            }
        }

        public TradeChartContext ChartContext
        {
            get { return _chartContext; }
        }

        public ObservableCollection<TradeIndicator> Indicators
        {
            get { return _indicators; }
        }

        public ObservableCollection<TradeChartTool> Tools
        {
            get { return _tools; }
        }

        void RestoreStateDelayed()
        {
            Task.Factory.StartNew(() =>
            {
                Task.Delay(1000).Wait();

                // RestoreState touches observable collections and raises property notifications,
                // so it is marshalled back to the UI thread after the delay.
                Device.BeginInvokeOnMainThread(() => RestoreState());
            });
        }

        /// <summary>
        /// Reads the XML written by SaveState. XmlReader only moves forward, so the optional
        /// elements Symbol, Period, Indicators and Tools are recognised only in that order. Any
        /// exception is swallowed and the rest is abandoned, but indicators and tools already added
        /// stay in place. If the stored symbol ends up empty, the fallback at the end of the method
        /// picks a visible symbol.
        /// </summary>
        public void RestoreState()
        {
            ISettingsStorage storage = DependencyService.Get<ISettingsStorage>();
            if (storage != null)
            {
                string xml = storage.GetValue("chartsettings");
                if (xml != null)
                {
                    try
                    {
                        using (StringReader sr = new StringReader(xml))
                        using (XmlReader xr = XmlReader.Create(sr))
                        {
                            string symbol = string.Empty;
                            string period = string.Empty;
                            // MoveToContent after each step skips whitespace so that xr.Name
                            // refers to the next element, because SaveState writes indented XML.
                            xr.ReadStartElement("Settings");
                            xr.MoveToContent();
                            if (xr.Name == "Symbol")
                            {
                                symbol = xr.ReadElementContentAsString();
                                xr.MoveToContent();
                            }
                            if (xr.Name == "Period")
                            {
                                period = xr.ReadElementContentAsString();
                                xr.MoveToContent();
                            }

                            if (xr.Name == "Indicators")
                            {
                                xr.ReadStartElement();
                                xr.MoveToContent();
                                while (xr.Name == "Indicator")
                                {
                                    // attributes
                                    string iname = string.Empty;
                                    Dictionary<string, string> parameters = new Dictionary<string, string>(8);
                                    // The Name attribute has to be read while the reader is still
                                    // on the Indicator start element, before Read moves on to the
                                    // child elements.
                                    if (xr.MoveToAttribute("Name"))
                                        iname = xr.Value;

                                    // sub elements
                                    xr.Read();
                                    xr.MoveToContent();
                                    // Each child element is one parameter; the loop ends at the
                                    // </Indicator> end tag, which ReadEndElement then consumes.
                                    while (xr.NodeType == XmlNodeType.Element)
                                    {
                                        // Reverses the encoding used in SaveState, where spaces in
                                        // a parameter name become "__" to form a valid element
                                        // name, e.g. "Fast__Period" becomes "Fast Period".
                                        string pname = xr.Name.Replace("__", " ");
                                        string pvalue = xr.ReadElementContentAsString();
                                        xr.MoveToContent();

                                        // A repeated parameter element throws ArgumentException,
                                        // which aborts the rest of the restore.
                                        parameters.Add(pname, pvalue);
                                    }

                                    // create indicator from data
                                    TradeIndicator newindicator = IndicatorsGallery.CreateIndicator(iname);
                                    if (newindicator != null)
                                    {
                                        // update default parameter values
                                        IndicatorParameter[] newparameters = newindicator.Parameters;
                                        // Only parameters the freshly created indicator defines
                                        // are filled in; unknown stored names are ignored and
                                        // missing ones keep their defaults.
                                        foreach (IndicatorParameter ip in newparameters)
                                        {
                                            string val;
                                            if (parameters.TryGetValue(ip.Name, out val))
                                                ip.Value = val;
                                        }

                                        // add to indicators collection and to trade chart context
                                        newindicator.SetParameters(newparameters);
                                        _indicators.Add(newindicator);
                                        _chartContext.AddIndicator(newindicator);
                                    }

                                    xr.ReadEndElement();
                                    xr.MoveToContent();
                                }
                                // Consumes </Indicators>. This works because SaveState always
                                // writes a full end tag, even for an empty list.
                                xr.ReadEndElement();
                                xr.MoveToContent();
                            }

                            if (xr.Name == "Tools")
                            {
                                xr.ReadStartElement();
                                xr.MoveToContent();
                                while (xr.Name == "Tool")
                                {
                                    // attributes
                                    string iname = string.Empty;
                                    Dictionary<string, string> parameters = new Dictionary<string, string>(8);
                                    if (xr.MoveToAttribute("Name"))
                                        iname = xr.Value;

                                    // sub elements
                                    xr.Read();
                                    xr.MoveToContent();
                                    while (xr.NodeType == XmlNodeType.Element)
                                    {
                                        string pname = xr.Name.Replace("__", " ");
                                        string pvalue = xr.ReadElementContentAsString();
                                        xr.MoveToContent();

                                        parameters.Add(pname, pvalue);
                                    }

                                    // create tool from data
                                    TradeChartTool newtool = ToolsGallery.CreateTool(iname);
                                    if (newtool != null)
                                    {
                                        _tools.Add(newtool);
                                        _chartContext.AddTool(newtool);

                                        // update default parameter values
                                        ChartToolParameter[] newparameters = newtool.Parameters;
                                        foreach (ChartToolParameter ctp in newparameters)
                                        {
                                            string val;
                                            if (parameters.TryGetValue(ctp.Name, out val))
                                                ctp.Value = val;
                                        }

                                        newtool.SetParameters(newparameters);
                                    }

                                    xr.ReadEndElement();
                                    xr.MoveToContent();
                                }
                                xr.ReadEndElement();
                                xr.MoveToContent();
                            }

                            // Assigned to the fields rather than through the properties, which
                            // would each reload history and save. A single RefreshChartData
                            // follows instead.
                            _symbol = symbol;
                            // Parses the saved enum name, e.g. "H1" becomes HistoryPeriod.H1. A
                            // missing Period element leaves the string empty, so Enum.Parse
                            // throws, symbol and period stay unchanged, and the fallback below
                            // applies.
                            _period = (HistoryPeriod)Enum.Parse(typeof(HistoryPeriod), period);

                            OnPropertyChanged("Symbol");
                            OnPropertyChanged("Period");
                            RefreshChartData();
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            // Chooses the first visible symbol, but takes any visible symbol containing "EURUSD"
            // instead. For example, with visible GBPUSD then EURUSD.m, _symbol is first GBPUSD,
            // then EURUSD.m, and the loop stops. With no visible symbols it stays empty and
            // RefreshChartData does nothing. This choice is not saved.
            if (string.IsNullOrEmpty(_symbol))
            {
                foreach (var item in App.Controller.TradeManager.AllSymbols)
                {
                    if (App.Settings.RatesViewSettings.IsSymbolVisible(item.Symbol))
                    {
                        if (string.IsNullOrEmpty(_symbol))
                            _symbol = item.Symbol;

                        if (item.Symbol.Contains("EURUSD"))
                        {
                            _symbol = item.Symbol;
                            break;
                        }
                    }
                }

                OnPropertyChanged("Symbol");
                RefreshChartData();
            }
        }

        /// <summary>
        /// Debounces saves. Every call moves the deadline to 15 seconds from now, but only a call
        /// with no pending deadline starts the background loop. For example, updates at t=0 and
        /// t=10 give one save at about t=25.
        /// </summary>
        void SaveStateDelayed()
        {
            if (_saveTime != DateTime.MinValue)
            {
                _saveTime = DateTime.Now.AddSeconds(15);
                return;
            }

            _saveTime = DateTime.Now.AddSeconds(15);

            Task.Factory.StartNew(() =>
                                      {
                                          // Polls once per second rather than sleeping for a fixed
                                          // time, so deadlines extended by later calls are
                                          // respected.
                                          while (DateTime.Now < _saveTime)
                                          {
                                              Task.Delay(1000).Wait();
                                          }

                                          // Cleared before the save is queued, so an update
                                          // arriving afterwards starts a new 15-second wait.
                                          _saveTime = DateTime.MinValue;

                                          Device.BeginInvokeOnMainThread(() => SaveState());
                                      });
        }

        /// <summary>
        /// Serialises the symbol, the period, and each indicator and tool with its parameters into
        /// indented XML under a Settings root. Storage is written only if serialisation completes,
        /// and exceptions are swallowed.
        /// </summary>
        public void SaveState()
        {
            ISettingsStorage storage = DependencyService.Get<ISettingsStorage>();
            if (storage != null)
            {
                try
                {
                    StringBuilder sb = new StringBuilder();
                    XmlWriterSettings settings = new XmlWriterSettings { Indent = true };
                    using (StringWriter sw = new StringWriter(sb))
                    using (XmlWriter xw = XmlWriter.Create(sw, settings))
                    {
                        xw.WriteStartElement("Settings");

                        // A null symbol is written as an empty element; RestoreState then falls
                        // back to picking a visible symbol.
                        xw.WriteElementString("Symbol", _symbol ?? string.Empty);
                        xw.WriteElementString("Period", _period.ToString());

                        xw.WriteStartElement("Indicators");
                        foreach (var i in _indicators)
                        {
                            // The type key is the public static Name field, read by reflection.
                            // Indicators whose type lacks it are not written, so they do not come
                            // back after a restore.
                            string indicatorname = i.GetType().GetField("Name", BindingFlags.Static | BindingFlags.Public)?.GetValue(null) as string;
                            if (!string.IsNullOrEmpty(indicatorname))
                            {
                                xw.WriteStartElement("Indicator");
                                xw.WriteAttributeString("Name", indicatorname);

                                foreach (IndicatorParameter ip in i.Parameters)
                                {
                                    // Spaces become "__" because element names cannot contain
                                    // spaces; RestoreState reverses this.
                                    xw.WriteElementString(ip.Name.Replace(" ", "__"), ip.Value.ToString());
                                }

                                xw.WriteEndElement();
                            }
                        }
                        // A full end tag keeps an empty list as <Indicators></Indicators>.
                        // RestoreState calls ReadEndElement after ReadStartElement, which a
                        // self-closing <Indicators/> would not satisfy.
                        xw.WriteFullEndElement();

                        xw.WriteStartElement("Tools");
                        foreach (var t in _tools)
                        {
                            string toolname = t.GetType().GetField("Name", BindingFlags.Static | BindingFlags.Public)?.GetValue(null) as string;
                            if (!string.IsNullOrEmpty(toolname))
                            {
                                xw.WriteStartElement("Tool");
                                xw.WriteAttributeString("Name", toolname);

                                foreach (ChartToolParameter ctp in t.Parameters)
                                {
                                    xw.WriteElementString(ctp.Name.Replace(" ", "__"), ctp.Value.ToString());
                                }

                                xw.WriteEndElement();
                            }
                        }
                        xw.WriteFullEndElement();

                        xw.WriteEndElement();
                    }

                    storage.SetValue("chartsettings", sb.ToString());
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Changes the parameters through the chart context and then saves immediately rather than
        /// through the debounce.
        /// </summary>
        public void SetIndicatorParameters(TradeIndicator indicator, IndicatorParameter[] parameters)
        {
            _chartContext.SetIndicatorParameters(indicator, parameters);
            SaveState();
        }

        public void SetToolParameters(TradeChartTool tool, ChartToolParameter[] parameters)
        {
            _chartContext.SetToolParameters(tool, parameters);
            SaveState();
        }

        void DoSelectSymbol()
        {
            ActionSheetConfig actionSheet = new ActionSheetConfig();
            foreach (var symbol in App.Controller.TradeManager.AllSymbols)
            {
                if (App.Settings.RatesViewSettings.IsSymbolVisible(symbol.Symbol))
                {
                    // Each option sets the Symbol property, so choosing one reloads history and
                    // saves. The lambda captures a per-iteration foreach variable, so each option
                    // keeps its own symbol.
                    actionSheet.Add(symbol.Symbol, () => Symbol = symbol.Symbol, null);
                }
            }
            App.Controller.UserDialogService.ActionSheet(actionSheet);
        }

        void DoSelectPeriod()
        {
            ActionSheetConfig actionSheet = new ActionSheetConfig();
            actionSheet.Add("M1", () => Period = HistoryPeriod.M1, null);
            actionSheet.Add("M5", () => Period = HistoryPeriod.M5, null);
            actionSheet.Add("M15", () => Period = HistoryPeriod.M15, null);
            actionSheet.Add("M30", () => Period = HistoryPeriod.M30, null);
            actionSheet.Add("H1", () => Period = HistoryPeriod.H1, null);
            actionSheet.Add("H4", () => Period = HistoryPeriod.H4, null);
            actionSheet.Add("D1", () => Period = HistoryPeriod.D1, null);
            actionSheet.Add("W1", () => Period = HistoryPeriod.W1, null);
            actionSheet.Add("MN", () => Period = HistoryPeriod.MN, null);
            App.Controller.UserDialogService.ActionSheet(actionSheet);
        }

        /// <summary>
        /// The command parameter must be a Page; anything else throws InvalidCastException.
        /// </summary>
        void DoViewIndicators(object page)
        {
            ((Page)page).Navigation.PushAsync(new ChartIndicatorsPage(this));
        }

        void DoAddIndicator(object page)
        {
            INavigation navigation = ((Page)page).Navigation;
            ActionSheetConfig actionSheet = new ActionSheetConfig();
            string[] names = IndicatorsGallery.GetAllNames();
            foreach (string indicatorName in names)
            {
                // Selecting a name adds the indicator at once with its default parameters.
                actionSheet.Add(indicatorName, () => AddIndicator(indicatorName, navigation), null);
            }
            actionSheet.Cancel = new ActionSheetOption(LocaleStrings.GEN_Cancel, null);
            App.Controller.UserDialogService.ActionSheet(actionSheet);
        }

        void AddIndicator(string name, INavigation navigation)
        {
            TradeIndicator indicator = IndicatorsGallery.CreateIndicator(name);
            // An unknown name yields null, and then nothing is added or saved.
            if (indicator != null)
            {
                _indicators.Add(indicator);
                _chartContext.AddIndicator(indicator);
                SaveState();
            }
        }

        /// <summary>
        /// Expects an object array whose first item is the Page and whose second is the
        /// TradeIndicator; any other shape is ignored. A null argument throws at GetType.
        /// </summary>
        void DoEditIndicator(object page_and_indicator)
        {
            if (page_and_indicator.GetType().IsArray)
            {
                object[] items = page_and_indicator as object[];
                if (items != null && items.Length >= 2)
                {
                    Page page = items[0] as Page;
                    TradeIndicator indicator = items[1] as TradeIndicator;
                    if (page != null && indicator != null)
                    {
                        page.Navigation.PushAsync(new ChartIndicatorParametersPage(this, indicator));
                    }
                }
            }
        }

        void DoRemoveIndicator(object indicator)
        {
            // Arguments that are not a TradeIndicator are ignored without notice.
            TradeIndicator ti = indicator as TradeIndicator;
            if (ti != null)
            {
                _indicators.Remove(ti);
                _chartContext.RemoveIndicator(ti);
                SaveState();
            }
        }

        void DoViewTools(object page)
        {
            ((Page)page).Navigation.PushAsync(new ChartToolsPage(this));
        }

        void DoAddTool(object page)
        {
            INavigation navigation = ((Page)page).Navigation;

            ActionSheetConfig actionSheet = new ActionSheetConfig();
            string[] names = ToolsGallery.GetAllNames();
            foreach (string toolName in names)
            {
                actionSheet.Add(toolName, () => AddTool(toolName, navigation), null);
            }
            actionSheet.Cancel = new ActionSheetOption(LocaleStrings.GEN_Cancel, null);
            App.Controller.UserDialogService.ActionSheet(actionSheet);
        }

        void AddTool(string name, INavigation navigation)
        {
            TradeChartTool tool = ToolsGallery.CreateTool(name);
            if (tool != null)
            {
                // Makes headers distinct by appending the period and the creation time, formatted
                // as day and month, a dot, then hours, minutes and seconds.
                tool.Header += " " + _period.ToString() + " " + DateTime.Now.ToString("ddMM.HHmmss");
                _tools.Add(tool);
                _chartContext.AddTool(tool);
                // Init runs after the tool has joined the chart context and receives the chart's
                // visible item range, so a new tool is placed within the current view.
                tool.Init(_tradechart.FirstVisibleItem, _tradechart.LastVisibleItem);
                // Pops the page whose navigation DoAddTool captured, then saves.
                navigation.PopAsync();
                SaveState();
            }
        }

        /// <summary>
        /// Same contract as DoEditIndicator: an object array holding the Page and then the
        /// TradeChartTool.
        /// </summary>
        void DoEditTool(object page_and_tool)
        {
            if (page_and_tool.GetType().IsArray)
            {
                object[] items = page_and_tool as object[];
                if (items != null && items.Length >= 2)
                {
                    Page page = items[0] as Page;
                    TradeChartTool tool = items[1] as TradeChartTool;
                    if (page != null && tool != null)
                    {
                        page.Navigation.PushAsync(new ChartToolParametersPage(this, tool));
                    }
                }
            }
        }

        void DoRemoveTool(object tool)
        {
            TradeChartTool  ctool = tool as TradeChartTool;
            if (ctool != null)
            {
                _tools.Remove(ctool);
                _chartContext.RemoveTool(ctool);
                SaveState();
            }
        }

        /// <summary>
        /// Loads the last 200 bars for the current symbol and period with a loading indicator
        /// shown. The callback reads _symbol and _period when it runs, not when the request was
        /// made.
        /// </summary>
        void RefreshChartData()
        {
            if (string.IsNullOrEmpty(_symbol))
                return;

            App.Controller.UserDialogService.ShowLoading(LocaleStrings.GEN_LoadingData);
            App.Controller.TradeManager.RequestQuotationHistory(_symbol, _period, 200,
                                                                (QuotationInfo[] quotations, DradaRex.Core.ErrorEventArgs error) =>
                                                                    {
                                                                        App.Controller.UserDialogService.HideLoading();
                                                                        if (error == null)
                                                                        {
                                                                            // Precision defaults to 5 digits when the symbol is
                                                                            // not found.
                                                                            int prec = 5;
                                                                            SymbolBase symbol = App.Controller.TradeManager.FindSymbol(_symbol);
                                                                            if (symbol != null)
                                                                            {
                                                                                prec = (int)symbol.Precision;
                                                                            }

                                                                            _chartContext.SetQuotations(_period, quotations, prec);

                                                                            if (symbol != null)
                                                                            {
                                                                                // Replays the symbol's latest bid and ask so the
                                                                                // chart reflects the current price right after the
                                                                                // history is set.
                                                                                _chartContext.ProcessTick(symbol.Bid, symbol.Ask, symbol.Time);                                                                                
                                                                            }
                                                                        }
                                                                        else
                                                                            App.ShowErrorMessage(Utils.GetErrorDescription(error));
                                                                    }
                );
        }

        #region IDisposable members

        public void Dispose()
        {
            App.Controller.TradeManager.Tick -= TradeManager_Tick;
        }
        #endregion
    
    }
}
