using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace DradaRex.Phone.Tests
{
    /// <summary>
    /// The phone app as the README starts it: the local TradeServer on a free port, and PhoneHost
    /// with its stored server list pointing there and a settings folder of its own, driven through
    /// its standard input.
    /// </summary>
    public sealed class PhoneAppTests : IDisposable
    {
        readonly Process _server, _phone;
        readonly List<string> _output = new List<string>();
        readonly string _settings = Path.Combine(Path.GetTempPath(), "phone-" + Guid.NewGuid().ToString("N"));

        public PhoneAppTests()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            _server = Start("TradeServer.exe", "--port " + port);
            Assert.Contains("listening", _server.StandardOutput.ReadLine());

            _phone = Start("PhoneHost.exe", "--server 127.0.0.1:" + port);
            _phone.OutputDataReceived += (s, e) => { lock (_output) { _output.Add(e.Data); Monitor.PulseAll(_output); } };
            _phone.BeginOutputReadLine();
        }

        Process Start(string exe, string arguments)
        {
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, exe) + "\" " + arguments)
            { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true };
            start.EnvironmentVariables["XDG_CONFIG_HOME"] = _settings;
            return Process.Start(start);
        }

        /// <summary>Waits until the phone's output so far matches.</summary>
        void WaitFor(Func<List<string>, bool> match, string what)
        {
            lock (_output)
                while (!match(_output)) Assert.True(Monitor.Wait(_output, 30000), "no " + what + ":\n" + string.Join("\n", _output));
        }

        /// <summary>Sends "show" until the drawn screen matches; returns it.</summary>
        string ShowUntil(Func<string, bool> match)
        {
            DateTime end = DateTime.UtcNow.AddSeconds(30);
            while (true)
            {
                int from;
                lock (_output) from = _output.Count;
                _phone.StandardInput.WriteLine("show");
                WaitFor(lines => lines.Skip(from).Contains("---"), "screen");
                string screen;
                lock (_output) screen = string.Join("\n", _output.Skip(from));
                if (match(screen)) return screen;
                Assert.True(DateTime.UtcNow < end, "screen never matched:\n" + screen);
                Thread.Sleep(200);
            }
        }

        /// <summary>The number of the first item whose line holds the text.</summary>
        static string Item(string screen, string text) =>
            Regex.Match(screen, @"\[(\d+)\] [^\n]*" + Regex.Escape(text)).Groups[1].Value;

        /// <summary>Types login and password into the login page's fields (after the read-only server) and taps the button below them.</summary>
        string LogIn(string login, string password)
        {
            string screen = ShowUntil(s => s.Contains("(read-only)"));
            int server = int.Parse(Item(screen, "(read-only)"));
            // server, its "..." button, login, password, Login
            _phone.StandardInput.WriteLine($"type {server + 2} {login}");
            _phone.StandardInput.WriteLine($"type {server + 3} {password}");
            _phone.StandardInput.WriteLine($"tap {server + 4}");
            return screen;
        }

        [Fact]
        public void LoginWithAWrongPasswordShowsTheServersError()
        {
            string screen = LogIn("demo", "wrong");
            Assert.Contains("127.0.0.1", screen);
            WaitFor(lines => lines.Any(l => l != null && l.StartsWith("[alert]")), "alert");
        }

        [Fact]
        public void LoginLandsOnTheRatesTabWithTheServersSymbolsAndTicks()
        {
            LogIn("demo", "demo123");
            string rates = ShowUntil(s => s.Contains("*tab*") && s.Contains("EURUSD") && s.Contains("USDJPY"));
            string row = rates.Split('\n').First(l => l.Contains("EURUSD"));
            ShowUntil(s => !s.Contains(row));
        }

        public void Dispose()
        {
            _phone.StandardInput.WriteLine("quit");
            if (!_phone.WaitForExit(5000)) _phone.Kill();
            _server.Kill();
            if (Directory.Exists(_settings)) Directory.Delete(_settings, true);
        }
    }
}
