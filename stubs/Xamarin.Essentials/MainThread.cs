// Stand-in for the Xamarin.Essentials package (its netstandard build throws off a device):
// runs actions on the host's main thread, captured by Platform.Init().
using System;
using System.Threading;

namespace Xamarin.Essentials
{
    public static class MainThread
    {
        public static void BeginInvokeOnMainThread(Action action)
        {
            if (Platform.MainContext == null)
                throw new InvalidOperationException("Platform.Init() was not called on the main thread.");
            Platform.MainContext.Post(_ => action(), null);
        }
    }

    public static class Platform
    {
        internal static SynchronizationContext MainContext;

        /// <summary>Takes the calling thread, which must run a SynchronizationContext loop, as the main thread.</summary>
        public static void Init()
        {
            MainContext = SynchronizationContext.Current
                ?? throw new InvalidOperationException("The main thread has no SynchronizationContext.");
        }
    }
}
