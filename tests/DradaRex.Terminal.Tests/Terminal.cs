using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using DradaRex.Core;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DradaRex.Terminal.Tests
{
    /// <summary>The local TradeServer as a process on a free port, one per test class.</summary>
    public sealed class ServerFixture : IDisposable
    {
        readonly int _port;
        Process _server;
        public readonly string Address;

        public ServerFixture()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            _port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Address = "127.0.0.1:" + _port;
            Start();
        }

        public void Start()
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TradeServer.exe");
            _server = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" --port " + _port) { UseShellExecute = false, RedirectStandardOutput = true });
            Assert.StartsWith("TradeServer listening", _server.StandardOutput.ReadLine());
        }

        public void Dispose()
        {
            if (!_server.HasExited) _server.Kill();
            _server.WaitForExit();
            _server.Dispose();
        }
    }

    /// <summary>
    /// The terminal's UI thread: a thread running a Dispatcher loop, on which TradeManager.Instance is made
    /// and called, as the windows call it.
    /// </summary>
    public static class Ui
    {
        static readonly Dispatcher Dispatcher = Start();

        static Dispatcher Start()
        {
            Dispatcher dispatcher = null;
            var ready = new ManualResetEventSlim();
            new Thread(() => { dispatcher = Dispatcher.CurrentDispatcher; ready.Set(); Dispatcher.Run(); }) { IsBackground = true }.Start();
            ready.Wait();
            return dispatcher;
        }

        /// <summary>The singleton, for use inside Run and Until only.</summary>
        public static TradeManager M { get { return TradeManager.Instance; } }

        /// <summary>Runs the call on the UI thread (Mono's WindowsBase has only the BeginInvoke forms with a priority).</summary>
        public static T Run<T>(Func<T> call)
        {
            var result = new TaskCompletionSource<T>();
            Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => { try { result.SetResult(call()); } catch (Exception e) { result.SetException(e); } }));
            return result.Task.Result;
        }

        public static void Run(Action call) { Run(() => { call(); return 0; }); }

        /// <summary>Checks the condition on the UI thread until it holds; fails after the timeout.</summary>
        public static void Until(Func<bool> done, int seconds = 10)
        {
            DateTime end = DateTime.UtcNow.AddSeconds(seconds);
            while (!Run(done))
            {
                Assert.True(DateTime.UtcNow < end, "timed out");
                Thread.Sleep(50);
            }
        }

        /// <summary>Starts a request on the UI thread and waits for its handler's result.</summary>
        public static T Await<T>(Action<TradeManager, Action<T>> request, int seconds = 10)
        {
            var result = new TaskCompletionSource<T>();
            Run(() => request(TradeManager.Instance, r => result.TrySetResult(r)));
            Assert.True(result.Task.Wait(TimeSpan.FromSeconds(seconds)), "timed out");
            return result.Task.Result;
        }

        /// <summary>Logs in as the login window does, and waits until the symbols with their prices and the account are in.</summary>
        public static void Login(string server, string login, string password)
        {
            Run(() => TradeManager.Instance.Connect(server, login, password));
            Until(() => M.ConnectionState == ConnectionState.Connected && M.Account != null && M.Symbols.Count > 0 && M.Symbols.All(s => s.Bid > 0) && M.BinarySymbols.Count > 0);
        }

        /// <summary>
        /// Opens a demo account as DemoAccountWindow does, logs in with it and waits until its history (the
        /// opening deposit) is in; returns the login.
        /// </summary>
        public static string LoginAsNewDemo(string server)
        {
            string login = "t" + Guid.NewGuid().ToString("N").Substring(0, 8);
            ResultEventArgs created = Await<ResultEventArgs>((m, done) =>
            {
                m.DemoAccountCreated += (s, e) => done(e);
                m.CreateDemoAccount(server, login, "secret1", login + "@example.org", "cryptotrader");
            });
            Assert.Null(created.Error);
            Login(server, login, "secret1");
            Until(() => M.HistoryOperations.Count == 1);
            return login;
        }
    }
}
