/*
 * Backs the main menu with navigation commands and values for the logo and account state. Five
 * commands (rates, chart, positions, history and deposits) are enabled only while the trade
 * manager holds an account. The constructor subscribes to the trade manager's AccountChanged
 * event, and each change re-queries those commands and refreshes the computed properties. The logo
 * comes from the connected server or, failing that, from the stored server list that matches a
 * saved login. Dispose must be called to detach the handler, because until then the trade
 * manager's event keeps this instance reachable.
 */
using DradaRex.BO.Localization;
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Serialization;
using Xamarin.Forms;

namespace DradaRex.BO
{
    public class MainMenuPageViewModel : Trade.Models.ModelBase, IDisposable
    {
        public MainMenuPageViewModel()
        {
            // CanTrade is the canExecute delegate, and bound controls only query it again when
            // ChangeCanExecute raises CanExecuteChanged, so the gating depends on the
            // AccountChanged handler below.
            ShowRatesCommand = new Command(async (obj) => await App.NavigateTo(AppPage.Rates), CanTrade);
            ShowChartCommand = new Command(async (obj) => await App.NavigateTo(AppPage.Chart), CanTrade);
            ShowPositionsCommand = new Command(async (obj) => await App.NavigateTo(AppPage.Positions), CanTrade);
            ShowHistoryCommand = new Command(async (obj) => await App.NavigateTo(AppPage.History), CanTrade);
            ShowDepositsCommand = new Command(async (obj) => await App.NavigateTo(AppPage.Deposits), CanTrade);
            // Account and settings are not gated, so they work while logged out, and the account
            // command sends the user to login instead.
            ShowAccountCommand = new Command(async (obj) => await ExecuteShowAccountCommand());
            ShowSettingsCommand = new Command(async (obj) => await ExecuteShowSettingsCommand());
            LogoutCommand = new Command((obj) => ExecuteLogoutCommand());

            App.Controller.TradeManager.AccountChanged += TradeManager_AccountChanged;
        }

        private void TradeManager_AccountChanged(object sender, EventArgs e)
        {
            ShowRatesCommand.ChangeCanExecute();
            ShowChartCommand.ChangeCanExecute();
            ShowPositionsCommand.ChangeCanExecute();
            ShowHistoryCommand.ChangeCanExecute();
            ShowDepositsCommand.ChangeCanExecute();

            // These properties are computed and have no backing fields, so these notifications are
            // the only way bindings see a new account or server.
            OnPropertyChanged(nameof(RealMode));
            OnPropertyChanged(nameof(ServerLogoUrl));
            OnPropertyChanged(nameof(AccountAuthenticated));
        }

        private bool CanTrade(object arg)
        {
            return AccountAuthenticated;
        }

        public bool RealMode
        {
            // With a null server the lifted comparison null == false yields false, so RealMode
            // reads false until a server is set.
            get { return App.Server?.DemoMode == false; }
        }

        public bool AccountAuthenticated
        {
            get { return App.Controller.TradeManager.Account != null; }
        }

        public string ServerLogoUrl
        {
            get
            {
                ServerData serverData = GetCurrentServerData();
                if (serverData == null)
                {
                    // A fixed image name is the fallback when no server data can be resolved.
                    return "belrador.png";
                }
                return App.Theme.IsDarkTheme ? serverData.UrlLogoOnBlack : serverData.UrlLogoOnWhite;
            }
        }

        public Command ShowRatesCommand { get; private set; }

        public Command ShowChartCommand { get; private set; }

        public Command ShowPositionsCommand { get; private set; }

        public Command ShowHistoryCommand { get; private set; }

        public Command ShowDepositsCommand { get; private set; }

        public Command ShowAccountCommand { get; private set; }

        public Command ShowSettingsCommand { get; private set; }

        public Command LogoutCommand { get; private set; }

        private async Task ExecuteShowAccountCommand()
        {
            if (App.Controller.TradeManager.Account == null)
            {
                await App.NavigateTo(AppPage.Login);
            }
            else
            {
                await App.NavigateTo(AppPage.Account);
            }
        }

        private async Task ExecuteShowSettingsCommand()
        {
            await App.NavigateTo(AppPage.Settings);
        }

        private void ExecuteLogoutCommand()
        {
            // The trade manager is disconnected before the login page is shown.
            App.Controller.TradeManager.Disconnect();
            App.ShowLoginPage();
        }

        /// <summary>
        /// If there is <see cref="App.Server"/> returns that.
        /// Else returns the enabled stored server that matches the current or first saved login.
        /// </summary>
        private ServerData GetCurrentServerData()
        {
            if (App.Server != null)
            {
                return App.Server;
            }
            else
            {
                // The lookup order is the current login's server name, then the server of the
                // first saved login.
                string server = App.Settings.CurrentLoginData?.Server;
                if (string.IsNullOrEmpty(server))
                {
                    server = App.Settings.LoginsSettings.Logins?.FirstOrDefault()?.Server;
                }

                ISettingsStorage storage = DependencyService.Get<ISettingsStorage>();
                // When no storage service is registered, the method returns null even if a server
                // name is known.
                if (storage != null)
                {
                    if (string.IsNullOrEmpty(server))
                    {
                        return null;
                    }

                    // The stored value is XML for a server list. A parse failure is swallowed and
                    // yields null, and only an enabled entry whose Name exactly equals the server
                    // name matches. With duplicate names, the first one wins.
                    string value = storage.GetValue("servers");
                    if (value != null)
                    {
                        try
                        {
                            using (StringReader reader = new StringReader(value))
                            {
                                XmlServerDataSerializer serializer = new XmlServerDataSerializer();
                                var serverData = serializer.Deserialize(reader);
                                return serverData.FirstOrDefault(s => s.Enabled && s.Name == server);
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }

            return null;
        }

        public void Dispose()
        {
            App.Controller.TradeManager.AccountChanged -= TradeManager_AccountChanged;
        }
    }
}
