/*
 * Dialog that registers a demo account and then logs in with it. The create button validates the
 * fields, disables input and asks TradeManager to create the account. The DemoAccountCreated
 * handler then connects with the same name and password. The ConnectionStateChanged handler either
 * shows the error and re-enables input, or saves the login list and closes with a true result.
 * Known logins are read from and written back to the configuration value "logins" as XML, newest
 * first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DradaRex.Core;
using DradaRex.Terminal.Controllers;
using DradaRex.Terminal.Localization;
using DradaRex.Terminal.Model;
using DradaRex.Terminal.Model.Serialization;

namespace DradaRex.Terminal.Windows {

    public partial class DemoAccountWindow : System.Windows.Window {

        private List<LoginData> _logins = new List<LoginData>();


        public DemoAccountWindow() {
            InitializeComponent();
            
            InitializeLogins();

            TradeManager.Instance.ConnectionStateChanged += TradeManager_ConnectionStateChanged;
            TradeManager.Instance.DemoAccountCreated += TradeManager_DemoAccountCreated;

            foreach(var server in _logins.Select(l => l.Server).Distinct()) {
                comboboxServer.Items.Add(server);
            }

            // Needs at least one entry. The first entry is the most recently used login because
            // SaveLogins inserts at the front.
            comboboxServer.Text = _logins[0].Server;
            textblockState.Visibility = System.Windows.Visibility.Collapsed;
        }


        private void InitializeLogins() {
            var logins = ConfigurationController.Instance.GetValue("logins");
            if(logins != null) {
                using(var sr = new StringReader(logins)) {
                    var serializer = new XmlLoginDataSerializer();
                    _logins.AddRange(serializer.Deserialize(sr));
                }
            } else {
                // With no saved logins, the brand's pipe-separated server list is filtered
                // case-insensitively: a name containing "live" or "real" is dropped, so
                // "Demo|Live" yields only Demo.
                var servers = BrandingController.CurrentBrand.ServersList.Split(new char[] { '|' });
                foreach(var server in servers) {
                    if(!server.ToLower().Contains("live") && !server.ToLower().Contains("real"))
                        _logins.Add(new LoginData() { Server = server });
                }
            }
        }

        protected override void OnClosed(EventArgs e) {
            base.OnClosed(e);
            // TradeManager.Instance is shared and outlives this window; removing the handlers
            // stops a closed window from reacting to later connection events.
            TradeManager.Instance.ConnectionStateChanged -= TradeManager_ConnectionStateChanged;
            TradeManager.Instance.DemoAccountCreated -= TradeManager_DemoAccountCreated;
        }


        private void TradeManager_ConnectionStateChanged(object sender, ConnectionStateEventArgs e) {
            // Runs for every state change, so the wait cursor set in buttonCreate_Click ends
            // whether the connection succeeds or fails.
            this.Cursor = Cursors.Arrow;
            if(e.State == ConnectionState.Failed) {
                // The failed session is disconnected before input is re-enabled so the user can
                // retry.
                TradeManager.Instance.Disconnect();
                textblockState.Visibility = System.Windows.Visibility.Visible;
                textblockState.Text = e.Error.Message;
                EnableControls(true);
            }
            if(e.State == ConnectionState.Connected) {
                SaveLogins();
                DialogResult = true;
            }
        }

        private void TradeManager_DemoAccountCreated(object sender, ResultEventArgs e) {
            if(e.Error == null) {
                // Creation succeeded, so log in with the same values; the outcome arrives through
                // TradeManager_ConnectionStateChanged.
                TradeManager.Instance.Connect(
                    BrandingController.GetServerAddress(comboboxServer.Text),
                    textboxLogin.Text,
                    passboxPassword.Password);
            } else {
                textblockState.Visibility = System.Windows.Visibility.Visible;
                textblockState.Text = e.Error.Message;
                EnableControls(true);
                this.Cursor = Cursors.Arrow;
            }
        }


        private void buttonCreate_Click(object sender, RoutedEventArgs e) {
            // Fields are checked in order and the first failure stops the attempt. An empty server
            // returns silently; the other checks show a localized message.
            if(string.IsNullOrWhiteSpace(comboboxServer.Text)) return;

            if(string.IsNullOrWhiteSpace(textboxLogin.Text)) {
                textblockState.Visibility = System.Windows.Visibility.Visible;
                textblockState.Text = Strings.LOGIN_EnterName;
                return;
            }

            if(string.IsNullOrWhiteSpace(passboxPassword.Password)) {
                textblockState.Visibility = System.Windows.Visibility.Visible;
                textblockState.Text = Strings.LOGIN_EnterPassword;
                return;
            }

            if(string.IsNullOrWhiteSpace(textboxEmail.Text)) {
                textblockState.Visibility = System.Windows.Visibility.Visible;
                textblockState.Text = Strings.LOGIN_EnterEmail;
                return;
            }

            var match = Regex.IsMatch(textboxEmail.Text, "[A-Z0-9._%+-]+@[A-Z0-9.-]+\\.[A-Z]{2,4}", RegexOptions.IgnoreCase);
            if(!match) {
                textblockState.Visibility = System.Windows.Visibility.Visible;
                textblockState.Text = Strings.LOGIN_EnterValidEmail;
                return;
            }

            this.Cursor = Cursors.Wait;
            // Cancel is disabled too, so the dialog's buttons cannot dismiss it while a request is
            // pending.
            EnableControls(false);
            textblockState.Visibility = System.Windows.Visibility.Collapsed;

            TradeManager.Instance.CreateDemoAccount(
                BrandingController.GetServerAddress(comboboxServer.Text),
                textboxLogin.Text,
                passboxPassword.Password,
                textboxEmail.Text,
                BrandingController.CurrentBrand.CreateDemoGroup);
        }

        private void buttonCancel_Click(object sender, RoutedEventArgs e) {
            DialogResult = false;
        }

        private void EnableControls(bool enable) {
            textboxLogin.IsEnabled = enable;
            passboxPassword.IsEnabled = enable;
            comboboxServer.IsEnabled = enable;
            textboxEmail.IsEnabled = enable;
            buttonCreate.IsEnabled = enable;
            buttonCancel.IsEnabled = enable;
        }

        private void SaveLogins() {
            // An earlier entry with the same login and server is removed so the list holds no
            // duplicate and the new entry can go to the front.
            var login = _logins.FirstOrDefault(l => l.Login == textboxLogin.Text && l.Server == comboboxServer.Text);
            if(login != null) {
                _logins.Remove(login);
            }
            login = new LoginData();
            login.Login = textboxLogin.Text;
            login.Password = passboxPassword.Password;
            login.Server = comboboxServer.Text;
            _logins.Insert(0, login);

            var sb = new StringBuilder();
            var serializer = new XmlLoginDataSerializer();
            using(var sw = new StringWriter(sb))
                serializer.Serialize(sw, _logins);

            // Stored under the same key InitializeLogins reads, so the next window opens with this
            // server selected.
            ConfigurationController.Instance.SetValue("logins", sb.ToString());
        }
    }
}
