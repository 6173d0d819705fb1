using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using DradaRex.Core;
using DradaRex.Terminal;
using DradaRex.Terminal.Model;
using DradaRex.Terminal.TradeRobots;
using DradaRex.TradeRobots.Api;
using Xunit;

namespace DradaRex.TradeRobots.Tests
{
    /// <summary>
    /// The terminal's robot side under Mono: plug-ins found in the TradeRobots folder beside the terminal,
    /// each run in its own AppDomain by TradeRobotExecutor against a TradeRobotContext made on the UI thread.
    /// </summary>
    public class TerminalRobotsTests
    {
        static readonly Dispatcher Ui = StartUi();

        static Dispatcher StartUi()
        {
            Dispatcher dispatcher = null;
            var ready = new ManualResetEventSlim();
            new Thread(() => { dispatcher = Dispatcher.CurrentDispatcher; ready.Set(); Dispatcher.Run(); }) { IsBackground = true }.Start();
            ready.Wait();
            return dispatcher;
        }

        /// <summary>Runs the call on the UI thread (Mono's WindowsBase has only the BeginInvoke forms with a priority).</summary>
        static T OnUi<T>(Func<T> call)
        {
            var result = new TaskCompletionSource<T>();
            Ui.BeginInvoke(DispatcherPriority.Normal, new Action(() => { try { result.SetResult(call()); } catch (Exception e) { result.SetException(e); } }));
            return result.Task.Result;
        }

        /// <summary>
        /// AppDomain.CreateDomain(name) as the controller calls it: Mono gives the new domain the default
        /// domain's base, which in the terminal is its own folder but here the test host's, so it is named.
        /// </summary>
        static AppDomain CreateDomain(string name)
        {
            return AppDomain.CreateDomain(name, null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory });
        }

        static void Until(Func<bool> done)
        {
            for (DateTime end = DateTime.UtcNow.AddSeconds(20); !done(); Thread.Sleep(20))
                Assert.True(DateTime.UtcNow < end, "timed out");
        }

        /// <summary>What TradeRobotsController.GetTradeRobotDescriptions does for the default folder.</summary>
        static TradeRobotDescription[] Describe()
        {
            AppDomain domain = CreateDomain("Temp");
            try
            {
                var loader = (TradeRobotLoader)domain.CreateInstanceAndUnwrap(typeof(TradeRobotLoader).Assembly.FullName, typeof(TradeRobotLoader).FullName);
                return Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TradeRobots"), "*.dll")
                    .Select(loader.GetTradeRobotDescription).Where(d => d != null).ToArray();
            }
            finally { AppDomain.Unload(domain); }
        }

        static readonly DateTime First = new DateTime(2026, 1, 1);

        /// <summary>
        /// A chart of the given bars (oldest first, one a minute from First, high = close + 1 and low = close - 1, so the median is
        /// the close). ChartViewModel's constructor needs WPF (its ChartSettings holds brushes), so the
        /// chart is made without it and given only its quotations and symbol.
        /// </summary>
        static ChartViewModel Chart(string symbol, IEnumerable<double> closes)
        {
            var chart = (ChartViewModel)FormatterServices.GetUninitializedObject(typeof(ChartViewModel));
            typeof(ChartViewModel).GetField("_quotations", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(chart,
                new ObservableCollection<QuotationModel>(closes.Select((c, i) => new QuotationModel(c, c + 1, c - 1, c, 1, First.AddMinutes(i)))));
            chart.Symbol = symbol;
            return chart;
        }

        /// <summary>TradeRobotsController.CreateTradeRobotExecutor, then the settings, then Start, on the UI thread.</summary>
        static TradeRobotExecutor Start(TradeRobotDescription description, string symbol, double[] closes, params object[] settings)
        {
            return OnUi(() =>
            {
                ChartViewModel chart = Chart(symbol, closes);
                AppDomain domain = CreateDomain(Guid.NewGuid().ToString());
                var host = (TradeRobotHost)domain.CreateInstanceAndUnwrap(typeof(TradeRobotHost).Assembly.FullName, typeof(TradeRobotHost).FullName);
                host.AppDomain = domain;
                host.CreateTradeRobot(description);
                var executor = new TradeRobotExecutor();
                executor.Initialize(host, new TradeRobotContext(description, chart, new ChartBars(chart)));
                for (int i = 0; i < settings.Length; i += 2)
                    executor.SetTradeRobotProperty(new TradeRobotProperty { Name = (string)settings[i], Value = settings[i + 1] });
                executor.Start();
                return executor;
            });
        }

        static void Stop(TradeRobotExecutor executor)
        {
            OnUi(() => { executor.Stop(); executor.UnloadTradeRobot(); return 0; });
        }

        [Fact]
        public void LoaderFindsTheEightIndicatorsInTheTradeRobotsFolder()
        {
            TradeRobotDescription[] found = Describe();
            Assert.Equal(new[] { "Accelerator", "Alligator", "EMA", "MACD", "RSI", "SMA", "Standard Deviation", "Stochastic" },
                found.Select(d => d.Name).OrderBy(n => n, StringComparer.Ordinal));
            Assert.All(found, d => Assert.True(d.IsIndicator));
        }

        // Closes oldest first: 1 3 2 4 6 5, so newest first c = 5 6 4 2 3 1 (index 0 = newest bar).
        static readonly double[] Closes = { 1, 3, 2, 4, 6, 5 };
        const double NaN = double.NaN;

        // One row per indicator: its settings and, per buffer, the values of bars 0, 1, ... (NaN: not drawn).
        public static IEnumerable<object[]> Indicators = new[]
        {
            // SMA(3) of c: (5+6+4)/3, (6+4+2)/3, (4+2+3)/3, (2+3+1)/3.
            new object[] { "SMA", Closes, new object[] { "MA_Period", 3 }, new[] { new[] { 5, 4, 3, 2, NaN } } },
            // EMA(3), k = 1/2, seeded with the oldest close 1: 3/2+1/2 = 2, 1+1 = 2, 2+1 = 3, 3+1.5 = 4.5, 2.5+2.25.
            new object[] { "EMA", Closes, new object[] { "MA_Period", 3 }, new[] { new[] { 4.75, 4.5, 3, 2, 2, 1 } } },
            // RSI(3): gains 2+2 and loss 1 over bars 4..2 give 4/3 and 1/3, RSI 100-100/5 = 80; bar 1 gains 2:
            // (8/3+2)/3 = 14/9 and 2/9, RS 7, 87.5; bar 0 loses 1: 28/27 and 13/27, 100-100/(1+28/13) = 2800/41.
            new object[] { "RSI", Closes, new object[] { "RSIPeriod", 3 }, new[] { new[] { 2800.0 / 41, 87.5, 80, NaN } } },
            // StdDev(3) over c: windows {5,6,4} mean 5, {6,4,2} mean 4, {4,2,3} mean 3: sqrt(2/3), sqrt(8/3), sqrt(2/3).
            new object[] { "Standard Deviation", Closes, new object[] { "ExtStdDevPeriod", 3 }, new[] { new[] { Math.Sqrt(2.0 / 3), Math.Sqrt(8.0 / 3), Math.Sqrt(2.0 / 3) } } },
            // EMA(2) seeded (3+1)/2 = 2 on bar 4, k = 2/3: 2, 10/3, 46/9, 136/27; EMA(3) seeded 2 on bar 3: 3, 4.5, 4.75.
            // MACD = 136/27-19/4, 46/9-9/2, 10/3-3, 2-2; no EMA(3) on bar 4. Signal = SMA(2) of MACD.
            new object[] { "MACD", Closes, new object[] { "FastEMA", 2, "SlowEMA", 3, "SignalSMA", 2 },
                new[] { new[] { 31.0 / 108, 11.0 / 18, 1.0 / 3, 0, NaN }, new[] { (31.0 / 108 + 11.0 / 18) / 2, (11.0 / 18 + 1.0 / 3) / 2, 1.0 / 6, NaN } } },
            // SMMA(3) seeded (2+3+1)/3 = 2 on bar 3: (2*2+4)/3 = 8/3, (16/3+6)/3 = 34/9, read one bar back (jaws);
            // SMMA(2) seeded (3+1)/2 = 2 on bar 4: (2+2)/2, (2+4)/2, (3+6)/2, (4.5+5)/2 (teeth), two bars back (lips).
            new object[] { "Alligator", Closes, new object[] { "JawsPeriod", 3, "JawsShift", 1, "TeethPeriod", 2, "TeethShift", 0, "LipsPeriod", 2, "LipsShift", 2 },
                new[] { new[] { 34.0 / 9, 8.0 / 3, 2, NaN }, new[] { 4.75, 4.5, 3, 2, 2, NaN }, new[] { 3, 2, 2, NaN } } },
            // Stochastic(2,2,1): lowest low of 2 bars (close-1) 4 3 1 1, highest high 7 7 5 4 on bars 0..3;
            // %K = (5-4)/3, (6-3)/4, (4-1)/4, (2-1)/3 in %; %D = SMA(2): (100/3+75)/2, 75, (75+100/3)/2.
            new object[] { "Stochastic", Closes, new object[] { "KPeriod", 2, "DPeriod", 2, "Slowing", 1 },
                new[] { new[] { 100.0 / 3, 75, 75, 100.0 / 3 }, new[] { 325.0 / 6, 75, 325.0 / 6, NaN } } },
            // Accelerator, 39 bars at 10 and the newest at 0: SMA5 - SMA34 is 8 - (10 - 10/34) = -29/17 on bar 0 and 0 on
            // bars 1-6; its SMA5 on bar 0 is -29/85, so AC(0) = -116/85 (falling from AC(1) = 0); buffers AC, up, down.
            new object[] { "Accelerator", Enumerable.Repeat(10.0, 39).Concat(new[] { 0.0 }).ToArray(), new object[0],
                new[] { new[] { -116.0 / 85, 0, 0 }, new[] { NaN, 0, 0 }, new[] { -116.0 / 85, NaN, NaN } } },
        };

        [Theory]
        [MemberData(nameof(Indicators))]
        public void IndicatorRunByTheExecutorDrawsItsValues(string name, double[] closes, object[] settings, double[][] expected)
        {
            TradeRobotExecutor executor = Start(Describe().Single(d => d.Name == name), "TEST", closes, settings);
            try
            {
                // The run's values reach the chart's view buffers (the checked buffers are all visible, and first)
                // on the UI thread; bar i (0 = newest) is drawn at its time.
                for (int b = 0; b < expected.Length; b++)
                {
                    Until(() => OnUi(() => executor.Context.ViewBuffers[b].Points.Count > 0));
                    ChartPoint[] points = OnUi(() => executor.Context.ViewBuffers[b].Points.ToArray());
                    for (int i = 0; i < expected[b].Length; i++)
                    {
                        ChartPoint point = points.SingleOrDefault(p => p.Time == First.AddMinutes(closes.Length - 1 - i));
                        Assert.True(double.IsNaN(expected[b][i]) ? point == null : point != null && Math.Abs(expected[b][i] - point.Value) < 1e-9,
                            "buffer " + b + ", bar " + i + ": " + point?.Value + ", expected " + expected[b][i]);
                    }
                }
            }
            finally { Stop(executor); }
        }

        [Fact]
        public void IndicatorBarZeroFollowsTheFormingBar()
        {
            TradeRobotExecutor executor = Start(Describe().Single(d => d.Name == "SMA"), "TEST", Closes, "MA_Period", 3);
            try
            {
                Func<double?> bar0 = () => OnUi(() => executor.Context.ViewBuffers[0].Points.SingleOrDefault(p => p.Time == First.AddMinutes(5))?.Value);
                Until(() => bar0() == 5);
                // A tick sets the forming bar's close (as ChartViewModel does on it) and reaches the executor through TradeManager.Tick.
                OnUi(() =>
                {
                    var chart = (ChartViewModel)typeof(TradeRobotContext).GetField("_chartViewModel", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(executor.Context);
                    chart.Quotations.Last().Close = 8;
                    return typeof(TradeManager).GetMethod("Trader_Tick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(TradeManager.Instance, new object[] { null, new TickEventArgs("TEST", 8m, 8m, DateTime.UtcNow) });
                });
                // SMA(3) of 8 6 4.
                Until(() => bar0() == 6);
            }
            finally { Stop(executor); }
        }

        /// <summary>A robot that buys 0.1 lot on the first tick and prints the ticket.</summary>
        public class BuyRobot : TradeRobot
        {
            bool _sent;

            public override void Start(double Bid, double Ask)
            {
                if (_sent) return;
                _sent = true;
                int ticket = Terminal.SendOrder(Terminal.Symbol, OrderType.Buy, 0.1, Ask, 0, 0, 0, "robot", 0, null);
                Terminal.Print(ticket, " ", Terminal.LastErrorDescription);
            }
        }

        [Fact]
        public void RobotOrderReachesTheServerThroughTheContext()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TradeServer.exe");
            using (Process server = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" --port " + port) { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                TradeRobotExecutor executor = null;
                try
                {
                    Assert.StartsWith("TradeServer listening", server.StandardOutput.ReadLine());
                    OnUi(() => { TradeManager.Instance.Connect("127.0.0.1:" + port, "demo", "demo123"); return 0; });
                    Until(() => OnUi(() => TradeManager.Instance.ConnectionState == ConnectionState.Connected));

                    var robot = new TradeRobotDescription { Name = "BuyRobot", FileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DradaRex.TradeRobots.Tests.dll"), TypeName = typeof(BuyRobot).FullName };
                    executor = Start(robot, "EURUSD", Closes);
                    LogItem printed = null;
                    Until(() => (printed = OnUi(() => Logger.LogItems.FirstOrDefault(l => l.Method == "BuyRobot"))) != null);

                    long ticket = long.Parse(printed.Message.Split(' ')[0]);
                    Assert.True(ticket > 0, printed.Message);
                    Assert.Contains(OnUi(() => TradeManager.Instance.TradeItems.ToList()), t => t.Id == ticket && t.Symbol == "EURUSD");
                }
                finally
                {
                    if (executor != null) Stop(executor);
                    OnUi(() => { TradeManager.Instance.Disconnect(); return 0; });
                    server.Kill();
                }
            }
        }
    }
}
