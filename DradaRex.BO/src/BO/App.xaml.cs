/*
 * Sets up the app and holds the state the rest of the app reads through static members:
 * Controller, Server, Theme, Culture and Settings. The constructor creates Theme and Settings,
 * loads the UI and login settings, applies the saved theme, then installs the master-detail main
 * page and takes the toast colors from the theme. Navigation and theme repainting act only when
 * the current main page is a MainMasterDetailPage, and alerts go through
 * Controller.UserDialogService.
 */
using Acr.UserDialogs;
using DradaRex.BO.Controls;
using DradaRex.BO.Localization;
using System;
using System.Globalization;
using System.Resources;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DradaRex.BO
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : Xamarin.Forms.Application
    {
        public App()
        {
            InitializeComponent();

            Theme = new Theme();
            Settings = new Settings();
            Settings.LoadUISettings();
            Settings.LoadLoginsSettings();
            // ChangeTheme reads Settings.CommonSettings, so Settings must already be loaded here.
            // MainPage is not set yet, so its final repaint step finds no MainMasterDetailPage and
            // is skipped; the page is created next with the theme already chosen.
            ChangeTheme(Settings.CommonSettings.UITheme);

            MainPage = new MainMasterDetailPage();

            // Default Toast message theme
            ToastConfig.DefaultBackgroundColor = Theme.MainTextColor;
            // The toast colors are the page colors swapped. They are read only once, here, and
            // ChangeTheme does not refresh them.
            ToastConfig.DefaultMessageTextColor = Theme.PageBackgroundColor;
        }

        /// <summary>
        /// This class never assigns Controller, but ShowErrorMessage and ShowInfoMessage
        /// dereference it, so it must be set before any alert is shown.
        /// </summary>
        public static IApplicationController Controller { get; set; }
        public static ServerData Server { get; set; }

        public static Theme Theme { get; set; }
        public static System.Globalization.CultureInfo Culture { get; set; }
        internal static Settings Settings { get; set; }

        /// <summary>
        /// Because this is async void, the caller cannot await it or catch a failure from the
        /// navigation.
        /// </summary>
        public static async void ShowLoginPage()
        {
            await NavigateTo(AppPage.Login);
        }

        public static async Task NavigateTo(AppPage apppage)
        {
            // If the main page is of any other type, the request is silently ignored.
            if (Current.MainPage is MainMasterDetailPage mdPage)
            {
                await mdPage.NavigateTo(apppage);
            }
        }

        /// <summary>
        /// Shows an alert with a localized Error title and OK button; ShowInfoMessage differs only
        /// in having no title.
        /// </summary>
        public static void ShowErrorMessage(string message)
        {
            AlertConfig alertConfig = new AlertConfig();

            alertConfig.OkText = LocaleStrings.GEN_OK;
            alertConfig.Title = LocaleStrings.GEN_Error;
            alertConfig.Message = message;

            Controller.UserDialogService.Alert(alertConfig);
        }

        public static void ShowInfoMessage(string message)
        {
            AlertConfig alertConfig = new AlertConfig();

            alertConfig.OkText = LocaleStrings.GEN_OK;
            alertConfig.Message = message;

            Controller.UserDialogService.Alert(alertConfig);
        }

        /// <summary>
        /// Stores the choice in the in-memory settings and picks one of four theme classes. Every
        /// platform other than iOS gets the Android themes, and any value other than Dark gets the
        /// light theme.
        /// </summary>
        internal static void ChangeTheme(UITheme uiTheme)
        {
            if (Settings.CommonSettings.UITheme != uiTheme)
            {
                Settings.CommonSettings.UITheme = uiTheme;
            }

            if (Device.RuntimePlatform == Device.iOS)
            {
                if (uiTheme == UITheme.Dark)
                {
                    Theme.SetCurrent(new iOSDarkTheme());
                }
                else
                {
                    Theme.SetCurrent(new iOSLightTheme());
                }
            }
            else
            {
                if (uiTheme == UITheme.Dark)
                {
                    Theme.SetCurrent(new AndroidDarkTheme());
                }
                else
                {
                    Theme.SetCurrent(new AndroidLightTheme());
                }
            }

            if (Current.MainPage is MainMasterDetailPage mdPage)
            {
                mdPage.ApplyThemeColors();
            }
        }

        /// <summary>
        /// The lifecycle overrides only write debug traces.
        /// </summary>
        protected override void OnStart()
        {
            System.Diagnostics.Debug.WriteLine("$$$$ App.OnStart !");
        }

        protected override void OnSleep()
        {
            System.Diagnostics.Debug.WriteLine("$$$$ App.OnSleep !");
        }


        protected override void OnResume()
        {
            System.Diagnostics.Debug.WriteLine("$$$$ App.OnResume !");
        }
    }
}
