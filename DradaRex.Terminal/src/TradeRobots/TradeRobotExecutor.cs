/*
 * Runs one loaded robot on its own background thread. Initialize links it to a TradeRobotHost and
 * a TradeRobotContext; Start runs the robot's Init, builds the view buffers, starts WorkThread and
 * subscribes to TradeManager ticks. Ticks are not queued: the handler overwrites a single slot,
 * and the worker takes it atomically and runs the robot under the context lock. Stop unsubscribes,
 * lets the loop end (the robot's Deinit runs on the worker), joins, and snapshots the robot's
 * properties. While no host is attached, properties set from outside are kept in a local list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using DradaRex.TradeRobots.Api;
using DradaRex.Terminal.Model;
using DradaRex.Core;

namespace DradaRex.Terminal.TradeRobots
{
    public class TradeRobotExecutor
    {
        private bool _isRunning;
        private Thread _execThread;
        private TradeRobotDescription _robotDescription;
        private TradeRobotContext _context;
        private TradeRobotHost _robotHost;

        /// <summary>
        /// Holds the newest unprocessed tick, or null. The tick handler writes it, and the worker
        /// takes it with Interlocked.Exchange.
        /// </summary>
        private TickEventArgs _lastTick;

        private List<TradeRobotProperty> _robotProperties;

        public TradeRobotExecutor()
        {
            _isRunning = false;
            _robotProperties = new List<TradeRobotProperty>();
        }

        public TradeRobotDescription TradeRobotDescription
        {
            get { return _robotDescription; }
        }

        internal TradeRobotContext Context
        {
            get { return _context; }
        }

        /// <summary>
        /// With a host attached, returns the robot's current values. Without one, returns the last
        /// snapshot from Stop or the values stored by SetTradeRobotProperty.
        /// </summary>
        public TradeRobotProperty[] TradeRobotProperies
        {
            get
            {
                if (_robotHost != null)
                {
                    _robotProperties.Clear();
                    _robotProperties.AddRange(_robotHost.GetTradeRobotProperties());
                }

                return _robotProperties.ToArray();
            }
        }

        public bool IsIndicator
        {
            get { return _robotHost.IsIndicator; }
        }

        public bool IsIndicatorSeparateWindow
        {
            get { return _robotHost.IsIndicatorSeparateWindow; }
        }

        public bool IsRunning
        {
            get { return _isRunning; }
        }

        internal void Initialize(TradeRobotDescription robotDescription)
        {
            _robotDescription = robotDescription;
        }

        /// <summary>
        /// The context is injected into the robot here, so it is in place before Start can call
        /// TradeRobotInit.
        /// </summary>
        internal void Initialize(TradeRobotHost robotHost, TradeRobotContext context)
        {
            _context = context;
            _robotHost = robotHost;
            _robotDescription = robotHost.TradeRobotDescription;
            _robotHost.SetTradeRobotContext(context);
        }

        private void WorkThread()
        {
            while (_isRunning)
            {
                // Exchange takes the tick and empties the slot in one step, so each tick is run at
                // most once. Ticks that arrive during a run overwrite each other, and only the
                // latest is seen.
                TickEventArgs tick = Interlocked.Exchange(ref _lastTick, null);
                if (tick != null)
                {
                    double bid = (double)tick.Bid;
                    double ask = (double)tick.Ask;

                    try
                    {
                        lock (_context)
                        {
                            _robotHost.TradeRobotStart(bid, ask);
                            _context.BarsCounted = _context.Bars.Length;
                            _context.RefreshViewBuffers();
                        }
                    }
                    catch (Exception ex)
                    {
                        // An exception from the robot is written to its log and ends the loop;
                        // Deinit below still runs.
                        _context.Print(ex.ToString());
                        break;
                    }
                }
                else
                {
                    // With nothing pending, the worker polls again after 1 ms.
                    Thread.Sleep(1);
                }
            }

            _robotHost.TradeRobotDeinit();
        }

        /// <summary>
        /// Ticks for other symbols are ignored, and a matching tick replaces any tick not yet
        /// taken.
        /// </summary>
        private void TradeManager_Tick(object sender, TickEventArgs e)
        {
            if (e.Symbol == _context.Symbol)
            {
                _lastTick = e;
            }
        }

        /// <summary>
        /// Does nothing if already running or if no host is loaded. An indicator gets a synthetic
        /// tick with zero prices, so it calculates once at once instead of waiting for a market
        /// tick.
        /// </summary>
        public void Start()
        {
            if (!_isRunning && _robotHost != null)
            {
                _robotHost.TradeRobotInit();
                _context.InitViewBuffers();

                if (_robotHost.IsIndicator)
                {
                    _lastTick = new TickEventArgs(_context.Symbol, 0, 0, DateTime.MinValue);
                }

                _isRunning = true;
                _execThread = new Thread(WorkThread);
                _execThread.IsBackground = true;
                _execThread.Start();

                TradeManager.Instance.Tick += TradeManager_Tick;
            }
        }

        /// <summary>
        /// Unsubscribing first stops new ticks. Clearing _isRunning ends the loop, and Join waits
        /// for the current run and Deinit. The snapshot keeps properties readable after the host is
        /// unloaded.
        /// </summary>
        public void Stop()
        {
            if (_isRunning)
            {
                TradeManager.Instance.Tick -= TradeManager_Tick;

                _isRunning = false;
                _execThread.Join();
                _execThread = null;

                _robotProperties.Clear();
                _robotProperties.AddRange(_robotHost.GetTradeRobotProperties());
            }
        }

        /// <summary>
        /// Unloading the AppDomain drops the robot's assembly. With the host null, property reads
        /// fall back to the cached list.
        /// </summary>
        public void UnloadTradeRobot()
        {
            if (_robotHost != null)
            {
                AppDomain.Unload(_robotHost.AppDomain);
                _robotHost = null;
            }
        }

        /// <summary>
        /// Used for running indicators only. It re-runs Init and a full calculation from
        /// BarsCounted 0 with zero prices, inside the context lock so it cannot overlap the worker.
        /// Unlike the worker, an exception here is only logged.
        /// </summary>
        public void Reinit()
        {
            if (_isRunning && _robotHost.IsIndicator)
            {
                try
                {
                    lock (_context)
                    {
                        _robotHost.TradeRobotInit();
                        _context.InitViewBuffers();
                        _context.BarsCounted = 0;
                        _robotHost.TradeRobotStart(0, 0);
                        _context.BarsCounted = _context.Bars.Length;
                        _context.RefreshViewBuffers();
                    }
                }
                catch (Exception ex)
                {
                    _context.Print(ex.ToString());
                }
            }
        }

        public void SetTradeRobotProperties(TradeRobotProperty[] robotProperties)
        {
            foreach (TradeRobotProperty property in robotProperties)
            {
                SetTradeRobotProperty(property);
            }
        }

        /// <summary>
        /// With a host, the value goes straight to the robot. Otherwise the cached entry with the
        /// same name is replaced, or the property is added.
        /// </summary>
        public void SetTradeRobotProperty(TradeRobotProperty property)
        {
            if (_robotHost != null)
            {
                _robotHost.SetTradeRobotProperty(property.Name, property.Value);
            }
            else
            {
                int index = _robotProperties.FindIndex(p => p.Name == property.Name);

                if (index < 0)
                {
                    _robotProperties.Add(property);
                }
                else
                {
                    _robotProperties[index] = property;
                }
            }
        }
    }
}
