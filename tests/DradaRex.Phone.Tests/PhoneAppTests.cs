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

// Each test runs a phone and a server of its own; one at a time, so a busy machine still starts them in time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DradaRex.Phone.Tests
{
    /// <summary>
    /// The phone app as the README starts it: the local TradeServer on a free port, and PhoneHost
    /// with its stored server list pointing there and a settings folder of its own, driven through
    /// its standard input.
    /// </summary>
    public sealed class PhoneAppTests : IDisposable
    {
        readonly Process _server;
        Process _phone;
        readonly List<string> _output = new List<string>();
        readonly string _settings = Path.Combine(Path.GetTempPath(), "phone-" + Guid.NewGuid().ToString("N"));

        public PhoneAppTests() : this(null) { }

        /// <summary>The app with its stored "uisettings" (the sounds page has no way in) set before it starts.</summary>
        internal PhoneAppTests(string uiSettings)
        {
            if (uiSettings != null)
            {
                Directory.CreateDirectory(_settings);
                File.WriteAllText(Path.Combine(_settings, "uisettings"), uiSettings);
            }
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            _server = Start("TradeServer.exe", "--port " + Port);
            Assert.Contains("listening", _server.StandardOutput.ReadLine());
            StartPhone("--server 127.0.0.1:" + Port);
        }

        internal int Port { get; }

        void StartPhone(string arguments)
        {
            _phone = Start("PhoneHost.exe", arguments);
            _phone.OutputDataReceived += (s, e) => { lock (_output) { _output.Add(e.Data); Monitor.PulseAll(_output); } };
            _phone.BeginOutputReadLine();
        }

        /// <summary>Quits the phone and starts it again on what it stored (its server list included).</summary>
        internal void Restart()
        {
            Quit();
            StartPhone("");
        }

        void Quit()
        {
            _phone.StandardInput.WriteLine("quit");
            if (!_phone.WaitForExit(5000)) _phone.Kill();
        }

        /// <summary>The phone's stored setting (a file of its settings folder).</summary>
        internal string Stored(string key) => File.ReadAllText(Path.Combine(_settings, key));

        internal void Store(string key, string value) => File.WriteAllText(Path.Combine(_settings, key), value);

        Process Start(string exe, string arguments)
        {
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, exe) + "\" " + arguments)
            { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true };
            start.EnvironmentVariables["XDG_CONFIG_HOME"] = _settings;
            return Process.Start(start);
        }

        /// <summary>Waits until the phone's output so far matches.</summary>
        internal void WaitFor(Func<List<string>, bool> match, string what)
        {
            lock (_output)
                while (!match(_output)) Assert.True(Monitor.Wait(_output, 30000), "no " + what + ":\n" + string.Join("\n", _output));
        }

        /// <summary>Sends "show" until the drawn screen matches; returns it.</summary>
        internal string ShowUntil(Func<string, bool> match, int seconds = 30)
        {
            DateTime end = DateTime.UtcNow.AddSeconds(seconds);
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

        /// <summary>The last screen that Show drew.</summary>
        internal string Screen;

        /// <summary>Draws until the screen shows all the texts.</summary>
        internal string Show(params string[] texts) => Screen = ShowUntil(s => texts.All(s.Contains));

        /// <summary>Taps the first item of the last drawing whose line holds the text, then answers its dialog.</summary>
        internal void Tap(string text, params string[] answers)
        {
            string item = Item(Screen, text);
            Assert.True(item != "", "no item " + text + ":\n" + Screen);
            Send(new[] { "tap " + item }.Concat(answers).ToArray());
        }

        internal void Printed(string text) => WaitFor(l => l.Any(x => x != null && x.Contains(text)), text);

        /// <summary>The number of the first item whose line holds the text.</summary>
        internal static string Item(string screen, string text) =>
            Regex.Match(screen, @"\[(\d+)\] [^\n]*" + Regex.Escape(text)).Groups[1].Value;

        /// <summary>Types login and password into the login page's fields (after the read-only server) and taps the button below them.</summary>
        internal string LogIn(string login, string password)
        {
            string screen = ShowUntil(s => s.Contains("(read-only)"));
            int server = int.Parse(Item(screen, "(read-only)"));
            // server, its "..." button, login, password, Login
            _phone.StandardInput.WriteLine($"type {server + 2} {login}");
            _phone.StandardInput.WriteLine($"type {server + 3} {password}");
            _phone.StandardInput.WriteLine($"tap {server + 4}");
            return screen;
        }

        /// <summary>Types lines into the phone: commands, or answers to the dialog it shows.</summary>
        internal void Send(params string[] lines)
        {
            foreach (string line in lines) _phone.StandardInput.WriteLine(line);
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
            Quit();
            _server.Kill();
            if (Directory.Exists(_settings)) Directory.Delete(_settings, true);
        }
    }
}
