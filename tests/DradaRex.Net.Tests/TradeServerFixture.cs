using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using DradaRex.Core;
using DradaRex.Net.Tcp;
using ErrorEventArgs = DradaRex.Core.ErrorEventArgs;
using Xunit;

namespace DradaRex.Net.Tests
{
    /// <summary>Starts stubs/TradeServer with mono on a free local port, and stops it after the tests.</summary>
    public sealed class TradeServerFixture : IDisposable
    {
        readonly Process _server;
        public string Address { get; }

        public TradeServerFixture()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TradeServer.exe");
            _server = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" --port " + port) { UseShellExecute = false, RedirectStandardOutput = true });
            string line = _server.StandardOutput.ReadLine();
            Assert.Contains("listening", line ?? "(server exited)");
            Address = "127.0.0.1:" + port;
        }

        public void Dispose()
        {
            if (!_server.HasExited) _server.Kill();
            _server.Dispose();
        }
    }

    [CollectionDefinition("server")]
    public class ServerCollection : ICollectionFixture<TradeServerFixture> { }

    /// <summary>A TcpTrade built and driven on its own thread with a WPF Dispatcher loop, as the terminal runs it.</summary>
    public sealed class Client : IDisposable
    {
        static readonly TimeSpan Timeout = TimeSpan.FromSeconds(15);
        readonly List<EventArgs> _events = new List<EventArgs>();
        Dispatcher _dispatcher;
        readonly DispatcherFrame _frame = new DispatcherFrame();
        public TcpTrade Trade { get; private set; }

        public Client()
        {
            var ready = new ManualResetEventSlim();
            new Thread(() =>
            {
                Trade = new TcpTrade("DradaRex.Net.Tests");
                _dispatcher = Dispatcher.CurrentDispatcher;
                Trade.Connected += (s, e) => Add(e);
                Trade.DemoUserCreated += (s, e) => Add(e);
                Trade.GotResponse += (s, e) => Add(e);
                ready.Set();
                Dispatcher.PushFrame(_frame);  // Mono's Dispatcher.Run shares one static frame between threads
            }) { IsBackground = true }.Start();
            ready.Wait();
        }

        void Add(EventArgs e)
        {
            lock (_events) { _events.Add(e); Monitor.PulseAll(_events); }
        }

        /// <summary>Runs the call on the client's thread (Mono's WindowsBase implements only the BeginInvoke overloads that take a priority).</summary>
        public T Call<T>(Func<TcpTrade, T> call)
        {
            var result = new TaskCompletionSource<T>();
            _dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => { try { result.SetResult(call(Trade)); } catch (Exception e) { result.SetException(e); } }));
            return result.Task.Result;
        }

        /// <summary>Waits for the first event not yet taken that matches, and takes it.</summary>
        public T WaitFor<T>(Func<T, bool> match = null) where T : EventArgs
        {
            DateTime end = DateTime.UtcNow + Timeout;
            lock (_events)
            {
                while (true)
                {
                    T found = _events.OfType<T>().FirstOrDefault(e => match == null || match(e));
                    if (found != null) { _events.Remove(found); return found; }
                    TimeSpan left = end - DateTime.UtcNow;
                    if (left <= TimeSpan.Zero || !Monitor.Wait(_events, left)) throw new TimeoutException("No " + typeof(T).Name);
                }
            }
        }

        /// <summary>Sends a request and returns the reply with its id, failing on an ErrorEventArgs unless that is asked for.</summary>
        public T Request<T>(Func<TcpTrade, long> request) where T : ResponseEventArgs
        {
            long id = Call(request);
            ResponseEventArgs reply = WaitFor<ResponseEventArgs>(e => e.RequestId == id);
            if (reply is ErrorEventArgs error && typeof(T) != typeof(ErrorEventArgs)) throw new Exception("Server error: " + error.Message);
            return (T)reply;
        }

        public LoginEventArgs Connect(string server, string login, string password)
        {
            Call(t => { t.Connect(server, login, password); return 0; });
            return WaitFor<LoginEventArgs>();
        }

        /// <summary>Creates a demo account with a fresh login and logs in with it.</summary>
        public string LoginAsNewDemoUser(string server, string password = "secret1")
        {
            string login = "user" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Call(t => { t.CreateDemoUser(server, login, password, login + "@example.org", "demo"); return 0; });
            Assert.Null(WaitFor<ResultEventArgs>(e => !(e is LoginEventArgs)).Error);
            Assert.True(Connect(server, login, password).Authenticated);
            return login;
        }

        public DradaRex.Core.AccountInfo Account() { return Request<AccountInfoEventArgs>(t => t.RequestAccountInfo()).Accounts.Single(); }

        public void Dispose()
        {
            Call(t => { t.Disconnect(); _frame.Continue = false; return 0; });
        }
    }
}
