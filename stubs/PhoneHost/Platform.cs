// Stand-in for the phone's platform layer under Xamarin.Forms (what Forms.Init sets up on
// Android): the main thread's loop, timers, the device facts and the platform services.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace PhoneHost
{
    /// <summary>The main thread's message loop: runs posted work one item at a time on its thread.</summary>
    sealed class MainLoop : SynchronizationContext
    {
        readonly BlockingCollection<Action> _work = new BlockingCollection<Action>();
        readonly HashSet<Timer> _timers = new HashSet<Timer>();
        public readonly int ThreadId = Thread.CurrentThread.ManagedThreadId;
        public bool Quit;

        public override void Post(SendOrPostCallback d, object state) => _work.Add(() => d(state));

        public override void Send(SendOrPostCallback d, object state)
        {
            if (Thread.CurrentThread.ManagedThreadId == ThreadId) { d(state); return; }
            using (var done = new ManualResetEventSlim())
            {
                Post(_ => { try { d(state); } finally { done.Set(); } }, null);
                done.Wait();
            }
        }

        public override SynchronizationContext CreateCopy() => this;

        /// <summary>Runs one posted item, waiting up to timeoutMs for it; false when none came.</summary>
        public bool RunOne(int timeoutMs)
        {
            if (!_work.TryTake(out Action action, timeoutMs)) return false;
            try { action(); }
            catch (Exception e) { Console.WriteLine("! " + e); }
            return true;
        }

        /// <summary>Calls callback on this loop every interval until it returns false (Android's Handler.PostDelayed).</summary>
        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => Post(__ =>
            {
                bool again = false;
                try { again = callback(); }
                finally
                {
                    if (again) timer.Change(interval, Timeout.InfiniteTimeSpan);
                    else lock (_timers) { _timers.Remove(timer); timer.Dispose(); }
                }
            }, null));
            lock (_timers) _timers.Add(timer);
            timer.Change(interval, Timeout.InfiniteTimeSpan);
        }
    }

    sealed class PlatformServices : IPlatformServices
    {
        readonly MainLoop _loop;

        public PlatformServices(MainLoop loop) { _loop = loop; }

        public bool IsInvokeRequired => Thread.CurrentThread.ManagedThreadId != _loop.ThreadId;
        /// <summary>
        /// Always Light, where Android reports the device's dark or light setting.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;
        public string RuntimePlatform => Device.Android;

        public void BeginInvokeOnMainThread(Action action) => _loop.Post(_ => action(), null);
        public void StartTimer(TimeSpan interval, Func<bool> callback) => _loop.StartTimer(interval, callback);
        public Ticker CreateTicker() => new LoopTicker(_loop);
        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input)
        {
            using (var md5 = MD5.Create())
            {
                var hash = new StringBuilder();
                foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(input))) hash.Append(b.ToString("x2"));
                return hash.ToString();
            }
        }

        public Color GetNamedColor(string name) => Color.Default;

        /// <summary>Android's sizes in scaled pixels.</summary>
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 12;
                case NamedSize.Medium: return 14;
                case NamedSize.Large: return 18;
                case NamedSize.Body: return 16;
                case NamedSize.Caption: return 12;
                case NamedSize.Header: return 96;
                case NamedSize.Subtitle: return 16;
                case NamedSize.Title: return 24;
                default: return 14;
            }
        }

        /// <summary>The screen is text: nothing is measured in pixels.</summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(Size.Zero);

        /// <summary>Only image views load from addresses, and this screen draws no images.</summary>
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException("This screen loads no images.");

        /// <summary>
        /// Throws, where Android gives the app its own isolated storage.
        /// </summary>
        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException("This screen loads no images.");

        /// <summary>
        /// The address is only printed, where Android opens it in another app such as the browser.
        /// </summary>
        public void OpenUriAction(Uri uri) => Console.WriteLine("[open] " + uri);

        /// <summary>
        /// Only sets the flag that the host's loop checks, where Android finishes the activity.
        /// </summary>
        public void QuitApplication() => _loop.Quit = true;
    }

    /// <summary>Animation frames every 16 ms on the main loop.</summary>
    sealed class LoopTicker : Ticker
    {
        readonly MainLoop _loop;
        Timer _timer;

        public LoopTicker(MainLoop loop) { _loop = loop; }

        protected override void EnableTimer() => _timer = new Timer(_ => _loop.Post(__ => SendSignals(16), null), null, 16, 16);

        protected override void DisableTimer()
        {
            _timer?.Dispose();
            _timer = null;
        }
    }

    sealed class PhoneDeviceInfo : DeviceInfo
    {
        public PhoneDeviceInfo(double density) { ScalingFactor = density; }

        /// <summary>
        /// A fixed size, where Android reads the device's display.
        /// </summary>
        public override Size PixelScreenSize => new Size(1080, 1920);
        public override Size ScaledScreenSize => new Size(PixelScreenSize.Width / ScalingFactor, PixelScreenSize.Height / ScalingFactor);
        public override double ScalingFactor { get; }
    }

    /// <summary>The platform's own styles: this host has none.</summary>
    sealed class SystemResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }
}
