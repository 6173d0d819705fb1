// Stand-in for the phone (Android's MainActivity and the screen): sets up Xamarin.Forms the way the
// platform does, gives the app its platform services, starts it, and takes its touches as text
// commands from standard input. Dialogs of the Acr.UserDialogs stand-in read their answers from the
// same input, one line each.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Acr.UserDialogs;
using DradaRex.BO;
using DradaRex.BO.Android;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace PhoneHost
{
    static class Program
    {
        // A 1080 x 1920 screen at 420 dpi, density 2.625 (Android's "420dpi" bucket).
        const float Density = 2.625f;
        const float Dpi = 420f;

        const string Usage = "show | tap N | type N TEXT | pick N INDEX | touch X Y | back | quit";

        static int Main(string[] args)
        {
            var loop = new MainLoop();
            SynchronizationContext.SetSynchronizationContext(loop);
            var input = new InputLines(Console.In);
            UserDialogs.Input = input;

            Device.PlatformServices = new PlatformServices(loop);
            Device.Info = new PhoneDeviceInfo(Density);
            Device.SetIdiom(TargetIdiom.Phone);
            SkiaSharp.Views.Forms.SKCanvasView.PixelScale = Density;
            Xamarin.Essentials.Platform.Init();

            // The phone's network reaches the trade server only: web requests (the app's server list
            // download, the client's address lookup) go to a local port bound but not listening,
            // and fail at once as they do offline.
            var offline = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            offline.Bind(new IPEndPoint(IPAddress.Loopback, 0));
            string proxy = "http://" + offline.LocalEndPoint;
            WebRequest.DefaultWebProxy = new WebProxy(proxy);
            Environment.SetEnvironmentVariable("http_proxy", proxy);
            Environment.SetEnvironmentVariable("https_proxy", proxy);

            DependencyService.Register<ISystemResourcesProvider, SystemResources>();
            DependencyService.Register<ISettingsStorage, SettingsStorage>();
            DependencyService.Register<ICryptography, Cryptography>();

            // --server HOST:PORT: the app's stored server list (the list it downloads otherwise) names that server,
            // with deposit and statements pages on this machine, their placeholders as the app fills them.
            int server = Array.IndexOf(args, "--server");
            if (server >= 0 && server + 1 < args.Length)
            {
                var list = new StringWriter();
                new XmlServerDataSerializer().Serialize(list, new[] { new ServerData
                {
                    Enabled = true, Name = args[server + 1], Address = args[server + 1], Company = args[server + 1],
                    UrlLogoOnWhite = "belrador.png", UrlLogoOnBlack = "belrador.png",
                    CanCreateDemo = true, ForexTrading = true, BinaryTrading = true, AllowRollers = true,
                    UrlDeposit = "http://localhost/deposit?account=@accountId&name=@accountName&amount=@amount",
                    UrlStatements = "http://localhost/statements?account=@accountId&name=@accountName",
                } });
                new SettingsStorage().SetValue("servers", list.ToString());
            }

            App.Controller = new ApplicationController(Density, Dpi);
            var app = new App();
            Application.Current = app;
            app.SendStart();
            var screen = new Screen(app);
            Console.WriteLine(Usage);

            bool changed = true;
            while (!loop.Quit)
            {
                while (!loop.Quit && loop.RunOne(0)) changed = true;
                if (changed) { screen.Sync(); changed = false; }
                if (input.TryTake(out string line))
                {
                    if (line == null) break;
                    Execute(screen, loop, line);
                    changed = true;
                }
                else if (loop.RunOne(15)) changed = true;
            }
            GC.KeepAlive(offline);
            return 0;
        }

        static void Execute(Screen screen, MainLoop loop, string line)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            string command = words.Length > 0 ? words[0] : "";
            try
            {
                if (command == "show") screen.Draw();
                else if (command == "tap" && words.Length == 2) screen.Tap(words[1]);
                else if (command == "type" && words.Length >= 2) screen.Type(words[1], words.Length == 3 ? words[2] : "");
                else if (command == "pick" && words.Length == 3) screen.Pick(words[1], words[2]);
                else if (command == "touch" && words.Length == 3) screen.Touch(words[1], words[2]);
                else if (command == "back") screen.Back();
                else if (command == "quit") loop.Quit = true;
                else if (command != "") Console.WriteLine("? " + Usage);
            }
            catch (Exception e)
            {
                Console.WriteLine("! " + e);
            }
        }
    }

    /// <summary>Standard input as lines, read on a thread of its own, shared by the host's commands and the dialogs.</summary>
    sealed class InputLines : TextReader
    {
        readonly BlockingCollection<string> _lines = new BlockingCollection<string>();

        public InputLines(TextReader source)
        {
            new Thread(() =>
            {
                string line;
                while ((line = source.ReadLine()) != null) _lines.Add(line);
                _lines.CompleteAdding();
            }) { IsBackground = true }.Start();
        }

        /// <summary>Waits for the next line; null at the end of the input.</summary>
        public override string ReadLine() => _lines.TryTake(out string line, Timeout.Infinite) ? line : null;

        /// <summary>The next line if one is waiting: true with null at the end of the input.</summary>
        public bool TryTake(out string line)
        {
            if (_lines.TryTake(out line)) return true;
            return _lines.IsCompleted;
        }
    }
}
