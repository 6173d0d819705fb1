/*
 * Creates a demo account on the server chosen in LoginPageViewModel, then logs into it. The Login,
 * Password and Email fields go to TradeManager.CreateDemoAccount. When the account is created, the
 * handler connects with the returned login. When the connection succeeds, the login data is saved
 * and the app navigates to the rates page. Both event handlers are attached for each attempt and
 * detached by whichever one fires, so each attempt handles a single sequence of replies.
 */
using System;
using System.Linq;
using Acr.UserDialogs;
using Xamarin.Forms;
using DradaRex.Core;
using DradaRex.Trade;

namespace DradaRex.BO
{
    public class DemoAccountPageViewModel : IDisposable
    {
        private LoginPageViewModel _loginPageViewModel;

        public DemoAccountPageViewModel(LoginPageViewModel loginPageViewModel)
        {
            _loginPageViewModel = loginPageViewModel;

            CreateDemoCommand = new Command(() => DoCreateDemoAccount());
            CancelCommand = new Command(page => ((Page)page).Navigation.PopAsync());
        }

        /// <summary>
        /// Matches an enabled server by name and returns null when there is no server list or no
        /// match. Callers then use the Server string itself as the address.
        /// </summary>
        private ServerData GetCurrentServerData()
        {
            if (_loginPageViewModel.Servers != null)
                return _loginPageViewModel.Servers.FirstOrDefault(s => s.Enabled && s.Name == this.Server);
            else
                return null;
        }

        private void SaveLoginSettings()
        {
            LoginData loginData = new LoginData();
            loginData.Server = this.Server;
            loginData.Login = this.LoginMT;
            loginData.Password = this.Password;
            // The "s" format gives a sortable UTC timestamp.
            loginData.LastLoginTime = DateTime.UtcNow.ToString("s");

            App.Settings.UpdateLoginData(loginData);
            App.Settings.SetCurrentLoginData(loginData);
        }

        #region Commands
        private void DoCreateDemoAccount()
        {      
            // Both handlers are attached before the request is sent, so a reply raised during the
            // call is not missed.
            App.Controller.TradeManager.DemoAccountCreated += TradeManager_DemoAccountCreated;
            App.Controller.TradeManager.ConnectionStateChanged += TradeManager_ConnectionStateChanged;

            ServerData data = GetCurrentServerData();
            string address = data != null ? data.Address : this.Server;
            string group = data != null ? data.DemoGroup : null;

            App.Controller.UserDialogService.ShowLoading(string.Empty);
            App.Controller.TradeManager.CreateDemoAccount(address, 
                this.Login, this.Password, this.Email, group);
        }

        private void TradeManager_DemoAccountCreated(object sender, LoginEventArgs e)
        {
            // Both handlers are detached first. On success only the connection handler is attached
            // again, to wait for the login that follows.
            App.Controller.TradeManager.DemoAccountCreated -= TradeManager_DemoAccountCreated;
            App.Controller.TradeManager.ConnectionStateChanged -= TradeManager_ConnectionStateChanged;

            if (e.Error == null)
            {
                App.Controller.TradeManager.ConnectionStateChanged += TradeManager_ConnectionStateChanged;
                
                //LogIn to created account
                ServerData data = GetCurrentServerData();
                string address = data != null ? data.Address : this.Server;
                // When the server is unknown, no trading option flags are set.
                TradeOptions options = TradeOptions.None;
                if (data != null && data.ForexTrading)
                    options |= TradeOptions.Forex;
                if (data != null && data.BinaryTrading)
                    options |= TradeOptions.Binary;
                this.LoginMT = e.LoginMT;
                App.Controller.TradeManager.Connect(address, this.LoginMT, this.Password, options);
            }
            else
            {
                //Error Occured
                App.Controller.UserDialogService.HideLoading();
                App.ShowErrorMessage(Utils.GetErrorDescription(e.Error));
            }
        }

        /// <summary>
        /// Detaches both handlers and hides the loading indicator for every state. Only Connected
        /// and Failed lead to further action; other states simply end listening for this attempt.
        /// </summary>
        private void TradeManager_ConnectionStateChanged(object sender, ConnectionStateEventArgs e)
        {
            App.Controller.TradeManager.DemoAccountCreated -= TradeManager_DemoAccountCreated;
            App.Controller.TradeManager.ConnectionStateChanged -= TradeManager_ConnectionStateChanged;

            App.Controller.UserDialogService.HideLoading();
            if (e.State == ConnectionState.Connected)
            {
                SaveLoginSettings();

                ServerData data = GetCurrentServerData();
                if (data == null)
                {
                    // A server missing from the list is represented by a ServerData holding only
                    // the typed address.
                    data = new ServerData()
                    {
                        Address = this.Server,
                    };
                }
                App.Server = data;
                App.NavigateTo(AppPage.Rates);
            }
            if (e.State == ConnectionState.Failed)
            {
                App.ShowErrorMessage(Utils.GetErrorDescription(e.Error));
            }
        }
        #endregion

        #region Properties
        public string ServerLogoUrl
        {
            get { return _loginPageViewModel.ServerLogoUrl; }
        }

        public string Server
        {
            get { return _loginPageViewModel.Server; }
        }

        public string Login
        {
            get; set;
        }

        public string LoginMT
        {
            get; set;
        }

        public string Password
        {
            get; set;
        }

        public string Email
        {
            get; set;
        }
        #endregion

        #region Commands
        public Command CreateDemoCommand { get; private set; }
        public Command CancelCommand { get; private set; }
        #endregion

        #region Dispose
        public void Dispose()
        {
        }
        #endregion
    }
}
