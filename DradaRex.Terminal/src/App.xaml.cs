/*
 * Wires up application-wide exception handling in the constructor, runs an uninstall shortcut at
 * startup, and offers static helpers for branded message boxes. An exception that reaches the
 * AppDomain is reported in a modal error window on the UI thread. Dispatcher exceptions are
 * swallowed only for one specific COM error code. Windows across the terminal call the helpers,
 * with or without an explicit owner.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows;
using DradaRex.Terminal.Windows;
using DradaRex.Terminal.Controllers;

namespace DradaRex.Terminal
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        public App()
        {
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(AppDomain_UnhandledException);
            Application.Current.DispatcherUnhandledException += App_DispatcherUnhandledException;
        }

        private void AppDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // AppDomain exceptions can arrive on any thread, so the window is created through the
            // dispatcher. Invoke blocks the failing thread until the modal dialog closes.
            Current.Dispatcher.Invoke(new Action(() =>
                new ExceptionWindow { Owner = Current.MainWindow }.ShowDialog((Exception)e.ExceptionObject)));
        }

        void App_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            // Only a COMException with exactly this error code is marked handled. Any other
            // exception stays unhandled.
            if (e.Exception is COMException && ((COMException)e.Exception).ErrorCode == -2147221040)
                e.Handled = true;
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            // With arguments such as "-uninstall X", MsiExec is started with "/x X" and the app
            // shuts down instead of continuing. A lone "-uninstall" falls through to normal
            // startup.
            if (e.Args.Length > 1 && e.Args[0] == "-uninstall")
            {
                Process.Start("MsiExec.exe", "/x " + e.Args[1]);
                Shutdown();
            }
        }

        public static void ShowMessageBox(string message)
        {
            ShowMessageBox(Current.MainWindow, message);
        }

        public static void ShowMessageBox(Window owner, string message)
        {
            // The caption comes from the current brand's terminal name, so every box carries the
            // brand title.
            MessageBox.Show(owner, message, BrandingController.CurrentBrand.TerminalName, MessageBoxButton.OK, MessageBoxImage.Information);
        }

        public static void ShowMessageBoxError(string message)
        {
            ShowMessageBoxError(Current.MainWindow, message);
        }

        public static void ShowMessageBoxError(Window owner, string message)
        {
            MessageBox.Show(owner, message, BrandingController.CurrentBrand.TerminalName, MessageBoxButton.OK, MessageBoxImage.Error);
        }
    }
}
