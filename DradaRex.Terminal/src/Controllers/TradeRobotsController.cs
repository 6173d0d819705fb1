/*
 * Keeps the list of folders scanned for trade robot DLLs and the robot descriptions found in them,
 * and saves both as XML under the configuration key "traderobots". It also creates, starts and
 * stops robot executors for charts. Start loads the saved configuration, or falls back to a
 * TradeRobots folder next to the executing assembly, and rescans. Only after that does it hook
 * path-collection changes and the config-folder watcher, so each later add or remove of a path
 * rescans and re-saves. Scanning uses a temporary AppDomain that is unloaded afterwards, and each
 * created robot gets its own AppDomain hosting a TradeRobotHost. All robots on one chart share a
 * single ChartBars kept in _tradeRobotBarsByChart.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Collections.ObjectModel;
using DradaRex.Terminal.Model;
using System.Xml;
using System.Reflection;
using System.IO;
using DradaRex.Terminal.TradeRobots;
using System.Collections.Specialized;
using System.Windows;
using System.Threading;
using DradaRex.Terminal.Controllers;

namespace DradaRex.Terminal.Controllers
{
    internal class TradeRobotsController
    {
        /// <summary>
        /// The watcher is only configured here and does not raise events until Start sets
        /// EnableRaisingEvents. The named mutex is requested with initial ownership.
        /// </summary>
        private TradeRobotsController()
        {
            _tradeRobotsPaths = new ObservableCollection<string>();
            _tradeRobotsDescriptions = new ObservableCollection<TradeRobotDescription>();
            _tradeRobotBarsByChart = new Dictionary<ChartViewModel, ChartBars>();

            _configFilesWatcher = new FileSystemWatcher(ConfigurationController.Instance.ConfigFilesPath);
            _configFilesWatcher.Changed += ConfigFilesWatcher_Changed;
            _configFilesWatcher.Created += ConfigFilesWatcher_Changed;

            _tradeRobotsMutex = new Mutex(true, "DRADAREX.Terminal.TradeRobots");
        }

        public static TradeRobotsController Instance
        {
            get { return _instance; }
        }

        public ObservableCollection<TradeRobotDescription> TradeRobotsDescriptions
        {
            get { return _tradeRobotsDescriptions; }
        }

        public ObservableCollection<string> TradeRobotsPaths
        {
            get { return _tradeRobotsPaths; }
        }

        /// <summary>
        /// LoadTradeRobots fills _tradeRobotsPaths before the CollectionChanged handler is
        /// attached, so the loaded paths cause one rescan at the end of loading rather than one
        /// rescan per path.
        /// </summary>
        public void Start()
        {
            LoadTradeRobots();
            _tradeRobotsPaths.CollectionChanged += TradeRobotsPaths_CollectionChanged;
            _configFilesWatcher.EnableRaisingEvents = true;
        }

        /// <summary>
        /// Charts are found through _tradeRobotBarsByChart, so only charts that received a robot
        /// through CreateTradeRobotExecutor or the executor overload of StartTradeRobot are
        /// stopped. ToList takes a snapshot of the keys before iterating.
        /// </summary>
        public void Stop()
        {
            _tradeRobotsMutex.Close();
            _configFilesWatcher.EnableRaisingEvents = false;
            foreach (ChartViewModel chartViewModel in _tradeRobotBarsByChart.ToList().Select(p => p.Key))
                StopTradeRobots(chartViewModel);
        }

        /// <summary>
        /// Expected layout: Configuration containing optional Directories, which holds Directory
        /// text elements, followed by optional TradeRobots, which holds TradeRobot elements. Each
        /// MoveToContent skips the indentation whitespace so that Name refers to the next element
        /// or end tag.
        /// </summary>
        private void LoadTradeRobots()
        {
            string configString = ConfigurationController.Instance.GetValue("traderobots");
            if (configString != null)
            {
                using (StringReader stringReader = new StringReader(configString))
                using (XmlReader xmlReader = XmlReader.Create(stringReader))
                {
                    xmlReader.ReadStartElement("Configuration"); // <Configuration
                    xmlReader.MoveToContent();
                    if (xmlReader.Name == "Directories")
                    {
                        xmlReader.ReadStartElement(); // <Directories
                        xmlReader.MoveToContent();
                        // The loop ends when MoveToContent reaches the Directories end tag,
                        // because its Name is then "Directories" rather than "Directory".
                        while (xmlReader.Name == "Directory")
                        {
                            xmlReader.ReadStartElement(); // <Directory
                            _tradeRobotsPaths.Add(xmlReader.ReadContentAsString());
                            xmlReader.ReadEndElement(); // Directory>
                            xmlReader.MoveToContent();
                        }
                        xmlReader.ReadEndElement(); // </Directories>
                        xmlReader.MoveToContent();
                    }
                    if (xmlReader.Name == "TradeRobots")
                    {
                        xmlReader.ReadStartElement();
                        xmlReader.MoveToContent();
                        // Each TradeRobotDescription.ReadXml call must leave the reader past its
                        // TradeRobot element, otherwise this loop would read the same element
                        // again.
                        while (xmlReader.Name == "TradeRobot")
                        {
                            TradeRobotDescription tradeRobotDescription = new TradeRobotDescription();
                            tradeRobotDescription.ReadXml(xmlReader);
                            xmlReader.MoveToContent();
                            _tradeRobotsDescriptions.Add(tradeRobotDescription);
                        }
                    }
                }
            }
            else
            {
                // With no stored configuration, the only scanned folder is "TradeRobots" beside
                // the executing assembly, for example bin\TradeRobots.
                string baseDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                _tradeRobotsPaths.Add(Path.Combine(baseDirectory, "TradeRobots"));
            }
            RefreshTradeRobots();
        }

        /// <summary>
        /// Writes into a MemoryStream using UTF-8 without a byte order mark, so the decoded string
        /// does not start with a BOM character. Flush is required before ToArray because XmlWriter
        /// buffers its output.
        /// </summary>
        private void SaveTradeRobotsDescriptions()
        {
            XmlWriterSettings settigns = new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false) };
            using (MemoryStream stream = new MemoryStream())
            using (XmlWriter xmlWriter = XmlWriter.Create(stream, settigns))
            {
                xmlWriter.WriteStartElement("Configuration");

                xmlWriter.WriteStartElement("Directories");
                foreach (string directory in _tradeRobotsPaths)
                {
                    xmlWriter.WriteStartElement("Directory");
                    xmlWriter.WriteValue(directory);
                    xmlWriter.WriteEndElement();
                }
                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement("TradeRobots");
                foreach (TradeRobotDescription tradeRobotDescription in _tradeRobotsDescriptions)
                {
                    xmlWriter.WriteStartElement("TradeRobot");
                    tradeRobotDescription.WriteXml(xmlWriter);
                    xmlWriter.WriteEndElement();
                }
                xmlWriter.WriteEndElement();

                xmlWriter.WriteEndElement();
                xmlWriter.Flush();
                ConfigurationController.Instance.SetValue("traderobots", Encoding.UTF8.GetString(stream.ToArray()));
            }
        }

        /// <summary>
        /// FileSystemWatcher raises this handler off the UI thread, so the path is added through
        /// the application Dispatcher. The resulting CollectionChanged rescan then runs on the UI
        /// thread. Only Created events for a file named "traderobots_deploy" are acted on, and
        /// Changed events fall through.
        /// </summary>
        private void ConfigFilesWatcher_Changed(object sender, FileSystemEventArgs e)
        {
            if (e.ChangeType == WatcherChangeTypes.Created)
            {
                if (e.Name == "traderobots_deploy")
                {
                    // The value is read before the file is deleted. A failed delete is ignored and
                    // processing continues.
                    string newDirectory = ConfigurationController.Instance.GetValue("traderobots_deploy");
                    try
                    {
                        File.Delete(e.FullPath);
                    }
                    catch
                    {
                    }
                    if (newDirectory != null)
                    {
                        // The stored value's parent folder becomes the candidate path, so
                        // "C:\Robots\Alpha.dll" yields "C:\Robots". The comparison ignores case
                        // and trailing backslashes on existing entries, so an existing
                        // "c:\robots\" counts as already present and nothing is added.
                        string deployDirectory = Path.GetDirectoryName(newDirectory);
                        if (!TradeRobotsPaths.Any(p => string.Compare(p.TrimEnd('\\'), deployDirectory, true) == 0))
                            Application.Current.Dispatcher.BeginInvoke(new Action(() => TradeRobotsPaths.Add(deployDirectory)));
                    }
                }
            }
        }

        /// <summary>
        /// Both adding and removing a path trigger a full rescan. Replace, Move and Reset actions
        /// are ignored.
        /// </summary>
        private void TradeRobotsPaths_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                RefreshTradeRobots();
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                RefreshTradeRobots();
            }
        }

        /// <summary>
        /// Every configured folder is rescanned into fresh description objects, so duplicate flags
        /// are computed anew each time. For example, if two folders each contain a robot named
        /// "Scalper", both entries get IsDuplicated set. The list is then sorted by name, replaces
        /// the collection and is saved.
        /// </summary>
        private void RefreshTradeRobots()
        {
            List<TradeRobotDescription> descriptions = new List<TradeRobotDescription>();
            foreach (string directory in _tradeRobotsPaths)
                descriptions.AddRange(GetTradeRobotDescriptions(directory));

            var duplicateNames = from tr in descriptions
                                 group tr by tr.Name
                                     into gr
                                     where gr.Count() > 1
                                     select gr;
            foreach (var gr in duplicateNames)
                gr.ForEach(d => d.IsDuplicated = true);

            _tradeRobotsDescriptions.Clear();
            _tradeRobotsDescriptions.AddRange(descriptions.OrderBy(r => r.Name));
            SaveTradeRobotsDescriptions();
        }

        /// <summary>
        /// The DLLs are inspected inside a temporary AppDomain through a TradeRobotLoader created
        /// there, and the finally block unloads that domain whether the scan succeeds or fails.
        /// Only top-level *.dll files are examined. A DLL that throws is skipped, while a failure
        /// of the folder itself, such as a missing directory, yields an empty array.
        /// </summary>
        private TradeRobotDescription[] GetTradeRobotDescriptions(string directory)
        {
            AppDomain domain = AppDomain.CreateDomain("Temp");
            List<TradeRobotDescription> values = new List<TradeRobotDescription>();
            try
            {
                TradeRobotLoader robotLoader = (TradeRobotLoader)domain.CreateInstanceAndUnwrap(
                    Assembly.GetCallingAssembly().FullName, typeof(TradeRobotLoader).FullName);
                foreach (string file in Directory.GetFiles(directory, "*.dll"))
                {
                    try
                    {
                        TradeRobotDescription descr = robotLoader.GetTradeRobotDescription(file);
                        if (descr != null)
                            values.Add(descr);
                    }
                    catch (System.Exception)
                    {
                        continue;
                    }
                }
                return values.ToArray();
            }
            catch (System.Exception)
            {
                return new TradeRobotDescription[0];
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        /// <summary>
        /// The executor is started before it is added to the chart, so a failure leaves the chart
        /// unchanged. Only TradeRobotLoadException reaches the caller; every other exception is
        /// swallowed.
        /// </summary>
        public void StartTradeRobot(TradeRobotDescription robotDescription, ChartViewModel chartViewModel)
        {
            try
            {
                TradeRobotExecutor robotExecutor = CreateTradeRobotExecutor(robotDescription, chartViewModel);
                robotExecutor.Start();
                chartViewModel.AddTradeRobotExecutor(robotExecutor);
            }
            catch (TradeRobotLoadException)
            {
                throw;
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Re-hosts an existing executor in a new AppDomain. Its current properties are captured
        /// before Initialize and applied again after it. The chart is then notified through
        /// TradeRobotExecutorStarted rather than receiving a new executor.
        /// </summary>
        public void StartTradeRobot(TradeRobotExecutor robotExecutor, ChartViewModel chartViewModel)
        {
            try
            {
                // Creates the chart's shared ChartBars on first use, so later robots on the same
                // chart reuse the same instance.
                if (!_tradeRobotBarsByChart.ContainsKey(chartViewModel))
                    _tradeRobotBarsByChart.Add(chartViewModel, new ChartBars(chartViewModel));

                AppDomain domain = AppDomain.CreateDomain(Guid.NewGuid().ToString());
                try
                {
                    TradeRobotHost host = (TradeRobotHost)domain.CreateInstanceAndUnwrap(
                        Assembly.GetCallingAssembly().FullName, typeof(TradeRobotHost).FullName);
                    host.AppDomain = domain;
                    host.CreateTradeRobot(robotExecutor.TradeRobotDescription);
                    TradeRobotContext context = new TradeRobotContext(robotExecutor.TradeRobotDescription, chartViewModel, _tradeRobotBarsByChart[chartViewModel]);
                    var properties = robotExecutor.TradeRobotProperies;
                    robotExecutor.Initialize(host, context);
                    robotExecutor.SetTradeRobotProperties(properties);

                    robotExecutor.Start();
                    chartViewModel.TradeRobotExecutorStarted(robotExecutor);
                }
                catch (TradeRobotLoadException ex)
                {
                    AppDomain.Unload(domain);
                    throw ex;
                }
                catch (System.Exception ex)
                {
                    AppDomain.Unload(domain);
                    throw ex;
                }
            }
            catch (TradeRobotLoadException)
            {
                throw;
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// The work is queued through Triggers instead of running immediately, and the name lookup
        /// happens only when it runs. If no description has that name then, nothing happens, and
        /// every exception inside the queued action is swallowed. Properties are applied before
        /// Start.
        /// </summary>
        public void StartTradeRobot(string name, TradeRobotProperty[] robotProperties, ChartViewModel chartViewModel)
        {
            Triggers.Add(750, 1, () =>
                {
                    TradeRobotDescription robotDescription = _tradeRobotsDescriptions.FirstOrDefault(rd => rd.Name == name);
                    if (robotDescription != null)
                    {
                        try
                        {
                            TradeRobotExecutor robotExecutor = CreateTradeRobotExecutor(robotDescription, chartViewModel);
                            robotExecutor.SetTradeRobotProperties(robotProperties);
                            robotExecutor.Start();
                            chartViewModel.AddTradeRobotExecutor(robotExecutor);
                        }
                        catch (TradeRobotLoadException)
                        {
                        }
                        catch (System.Exception)
                        {
                        }
                    }
                });
        }

        /// <summary>
        /// Same deferred name lookup as the named StartTradeRobot, but the executor is only
        /// initialized from the description and given properties. No host or AppDomain is created
        /// and nothing is started before it is added to the chart.
        /// </summary>
        public void AddTradeRobot(string name, TradeRobotProperty[] robotProperties, ChartViewModel chartViewModel)
        {
            Triggers.Add(750, 1, () =>
                {
                    TradeRobotDescription robotDescription = _tradeRobotsDescriptions.FirstOrDefault(rd => rd.Name == name);
                    if (robotDescription != null)
                    {
                        try
                        {
                            TradeRobotExecutor robotExecutor = new TradeRobotExecutor();
                            robotExecutor.Initialize(robotDescription);
                            robotExecutor.SetTradeRobotProperties(robotProperties);
                            chartViewModel.AddTradeRobotExecutor(robotExecutor);
                        }
                        catch (TradeRobotLoadException)
                        {
                        }
                        catch (System.Exception)
                        {
                        }
                    }
                });
        }

        /// <summary>
        /// Each executor gets its own AppDomain with a GUID name, and the host inside it is given a
        /// reference to that domain. If host creation or robot loading fails, the domain is
        /// unloaded and the exception rethrown; on success the domain stays loaded.
        /// </summary>
        private TradeRobotExecutor CreateTradeRobotExecutor(TradeRobotDescription robotDescription, ChartViewModel chartViewModel)
        {
            if (!_tradeRobotBarsByChart.ContainsKey(chartViewModel))
                _tradeRobotBarsByChart.Add(chartViewModel, new ChartBars(chartViewModel));

            AppDomain domain = AppDomain.CreateDomain(Guid.NewGuid().ToString());
            try
            {
                TradeRobotHost host = (TradeRobotHost)domain.CreateInstanceAndUnwrap(
                            Assembly.GetCallingAssembly().FullName, typeof(TradeRobotHost).FullName);
                host.AppDomain = domain;
                host.CreateTradeRobot(robotDescription);
                TradeRobotContext context = new TradeRobotContext(robotDescription, chartViewModel, _tradeRobotBarsByChart[chartViewModel]);
                TradeRobotExecutor robotExecutor = new TradeRobotExecutor();
                robotExecutor.Initialize(host, context);
                return robotExecutor;
            }
            catch (TradeRobotLoadException ex)
            {
                AppDomain.Unload(domain);
                throw ex;
            }
            catch (System.Exception ex)
            {
                AppDomain.Unload(domain);
                throw ex;
            }
        }

        public void StopTradeRobots(ChartViewModel chartViewModel)
        {
            foreach (TradeRobotExecutor robotExecutor in chartViewModel.TradeRobotsExecutors)
                StopTradeRobot(robotExecutor, chartViewModel);
        }

        /// <summary>
        /// Identical to RemoveTradeRobot except for the final chart call, which here reports
        /// TradeRobotExecutorStopped instead of removing the executor.
        /// </summary>
        public void StopTradeRobot(TradeRobotExecutor robotExecutor, ChartViewModel chartViewModel)
        {
            robotExecutor.Stop();
            robotExecutor.UnloadTradeRobot();
            chartViewModel.TradeRobotExecutorStopped(robotExecutor);
        }

        public void RemoveTradeRobot(TradeRobotExecutor robotExecutor, ChartViewModel chartViewModel)
        {
            robotExecutor.Stop();
            robotExecutor.UnloadTradeRobot();
            chartViewModel.RemoveTradeRobotExecutor(robotExecutor);
        }

        private ObservableCollection<string> _tradeRobotsPaths;
        private ObservableCollection<TradeRobotDescription> _tradeRobotsDescriptions;
        /// <summary>
        /// Holds one ChartBars per chart, created lazily when the first robot is set up on that
        /// chart. No code here removes an entry.
        /// </summary>
        private Dictionary<ChartViewModel, ChartBars> _tradeRobotBarsByChart;
        private FileSystemWatcher _configFilesWatcher;
        /// <summary>
        /// Named system mutex "DRADAREX.Terminal.TradeRobots", requested owned in the constructor
        /// and closed in Stop.
        /// </summary>
        private Mutex _tradeRobotsMutex;

        /// <summary>
        /// The single instance; the constructor is private, so all access goes through Instance.
        /// </summary>
        private static TradeRobotsController _instance = new TradeRobotsController();
    }
}
