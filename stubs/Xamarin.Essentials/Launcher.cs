// Stand-in for Xamarin.Essentials' Launcher and DeviceInfo: the host has no browser, so an
// address the app opens is printed; the device's version is the host system's.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Launcher
    {
        public static Task OpenAsync(Uri uri)
        {
            Console.WriteLine("open " + uri);
            return Task.CompletedTask;
        }
    }

    public static class DeviceInfo
    {
        public static Version Version => Environment.OSVersion.Version;
    }
}
