using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using DradaRex.Core;
using DradaRex.Net.Tcp;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DradaRex.Trade.Tests
{
    /// <summary>
    /// The phone's side of a test: the local TradeServer as a process on a free port, the test thread as
    /// the main thread (a SynchronizationContext loop given to Platform.Init) and a TradeManager over
    /// TcpTradeClient, as the app's controller creates it.
    /// </summary>
    public sealed class Phone : SynchronizationContext, IDisposable
    {
        readonly BlockingCollection<Action> _posted = new BlockingCollection<Action>();
        Process _server;
        public readonly int Port;
        public readonly TradeManager Manager = new TradeManager(new TcpTradeClient());
        public string Server { get { return "127.0.0.1:" + Port; } }
        // As on stubs/PhoneHost: web requests (the client's address lookup) go to a local port bound but not listening.
        static readonly Socket Offline = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

        static Phone()
        {
            Offline.Bind(new IPEndPoint(IPAddress.Loopback, 0));
            WebRequest.DefaultWebProxy = new WebProxy("http://" + Offline.LocalEndPoint);
        }

        public Phone()
        {
            SetSynchronizationContext(this);
            Xamarin.Essentials.Platform.Init();
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            StartServer();
        }

        public void StartServer()
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TradeServer.exe");
            _server = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" --port " + Port) { UseShellExecute = false, RedirectStandardOutput = true });
            Assert.StartsWith("TradeServer listening", _server.StandardOutput.ReadLine());
        }

        public void StopServer()
        {
            _server.Kill();
            _server.WaitForExit();
        }

        public override void Post(SendOrPostCallback d, object state) { _posted.Add(() => d(state)); }

        /// <summary>Runs the main thread's queue until the condition holds; fails after the timeout.</summary>
        public void Until(Func<bool> done, int seconds = 10)
        {
            var end = DateTime.UtcNow.AddSeconds(seconds);
            while (!done())
            {
                Assert.True(DateTime.UtcNow < end, "timed out");
                if (_posted.TryTake(out Action action, 50)) action();
            }
        }

        public void Connect(string login, string password)
        {
            Manager.Connect(Server, login, password, TradeOptions.Forex | TradeOptions.Binary);
            Until(() => Manager.ConnectionState == ConnectionState.Connected && Manager.Account != null && Manager.AllSymbols.OfType<DradaRex.Trade.Models.BinarySymbol>().Any());
        }

        public void Dispose()
        {
            Manager.Disconnect();
            if (!_server.HasExited) StopServer();
        }
    }
}
