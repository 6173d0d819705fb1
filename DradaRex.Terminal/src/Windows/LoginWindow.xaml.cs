/*
 * Collects login, password and server, then connects through the trade manager singleton, closing
 * with a true result once the connection succeeds. Known logins come from the "logins"
 * configuration value as XML; when that value is absent, the list holds one login-less entry per
 * server in the brand's pipe-separated server list. The outcome of Connect is handled through the
 * connection state event, which the window subscribes to in its constructor and drops on close.
 * Saving moves the used login to the front of the list, so the first entry pre-fills the fields
 * next time.
 */
namespace DradaRex.Terminal.Windows
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	using System.Windows;
	using System.Windows.Input;

	using DradaRex.Core;
	using DradaRex.Terminal.Controllers;
	using DradaRex.Terminal.Localization;
	using DradaRex.Terminal.Model;
	using DradaRex.Terminal.Model.Serialization;


	/// <summary>
	/// Interaction logic for LoginWindow.xaml
	/// </summary>
	public partial class LoginWindow : Window
	{
		private bool _createDemoAccountMode;

		private List<string> _servers = new List<string>();

		private List<LoginData> _logins = new List<LoginData>();

		public LoginWindow()
		{
			this.InitializeComponent();

			this.InitializeLogins();
			// Detached in OnClosed; otherwise the singleton would keep calling into this window
			// after it closes.
			TradeManager.Instance.ConnectionStateChanged += this.TradeManager_ConnectionStateChanged;

			// populate servers
			foreach (var server in this._logins.Select(l => l.Server).Distinct())
			{
				this.comboboxServer.Items.Add(server);
			}

			// Empty logins are skipped, so entries built from the branding server list add servers
			// but no login items.
			foreach (var login in this._logins.Select(l => l.Login).Distinct().Where(l => !string.IsNullOrEmpty(l)))
			{
				this.comboboxLogin.Items.Add(login);	
			}

			// Index 0 is the most recently used login, because SaveLogins always inserts or moves
			// the used entry to the front.
			this.comboboxLogin.Text = this._logins[0].Login;
			this.passboxPassword.Password = this._logins[0].Password;
			this.comboboxServer.Text = this._logins[0].Server;
		}

		private void InitializeLogins()
		{
			var loginsString = ConfigurationController.Instance.GetValue("logins");

			if (loginsString != null)
			{
				using (var textReader = new StringReader(loginsString))
				{
					var serializer = new XmlLoginDataSerializer();
					this._logins.AddRange(serializer.Deserialize(textReader));
				}
			}
			else
			{
				// Populate list from servers list branding
				var servers = BrandingController.CurrentBrand.ServersList.Split('|');
				foreach (var server in servers)
				{
					this._logins.Add(new LoginData { Server = server });
				}
			}
		}

		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed(e);

			TradeManager.Instance.ConnectionStateChanged -= this.TradeManager_ConnectionStateChanged;
		}

		private void LoginWindow_Loaded(object sender, RoutedEventArgs e)
		{
			this.comboboxLogin.Focus();
		}

		private void comboboxLogin_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            // Exact text match and first hit wins, so a login saved for two servers fills in the
            // one nearer the front, which is the most recent.
            var loginData = this._logins.FirstOrDefault(l => l.Login == this.comboboxLogin.Text);

            if (loginData != null)
            {
                this.passboxPassword.Password = loginData.Password;
                this.comboboxServer.Text = loginData.Server;
            }
        }

		private void buttonLogin_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				this.Cursor = Cursors.Wait;

				if (this._createDemoAccountMode)
				{
					// In demo mode the handler only checks that a password was entered; it does
					// not call Connect.
					if (string.IsNullOrWhiteSpace(this.passboxPassword.Password))
					{
						this.Cursor = Cursors.Arrow;
						MessageBox.Show(this, Strings.LOGIN_EnterPassword, "RenleLix", MessageBoxButton.OK, MessageBoxImage.Exclamation);

						return;
					}
				}
				else
				{
					// The controls stay disabled until the state event reports Failed, or the
					// window closes on Connected.
					this.EnableControls(false);

					TradeManager.Instance.Connect(BrandingController.GetServerAddress(this.comboboxServer.Text), this.comboboxLogin.Text, this.passboxPassword.Password);
				}
			}
			catch (Exception ex)
			{
				this.Cursor = Cursors.Arrow;
				MessageBox.Show(this, ex.Message, Strings.GEN_Error, MessageBoxButton.OK, MessageBoxImage.Error);
			}
		}

		private void buttonCreateDemo_Click(object sender, RoutedEventArgs e)
		{
			this._createDemoAccountMode = true;
			// Setting this text raises TextChanged, which finds no saved login with this text, so
			// the password and server are left as they were.
			this.comboboxLogin.Text = "A new login number will be created";
			this.comboboxLogin.IsEnabled = false;
			this.comboboxServer.IsEnabled = false;
			this.buttonLogin.Content = Strings.GEN_Create;
			this.checkboxCreateMatDemoAccount.Visibility = Visibility.Visible;
		}

		private void buttonCancel_Click(object sender, RoutedEventArgs e)
		{
			if (this._createDemoAccountMode)
			{
				this._createDemoAccountMode = false;
				this.comboboxLogin.Text = string.Empty;
				this.comboboxLogin.IsEnabled = true;
				this.comboboxServer.IsEnabled = true;
				this.buttonLogin.Content = Strings.GEN_Login;
				this.checkboxCreateMatDemoAccount.Visibility = Visibility.Hidden;
			}
			else
			{
				this.DialogResult = false;
			}
		}

		private void TradeManager_ConnectionStateChanged(object sender, ConnectionStateEventArgs e)
		{
			this.Cursor = Cursors.Arrow;

			if (e.State == ConnectionState.Failed)
			{
				// A failed attempt is disconnected before the error is shown and the controls are
				// re-enabled for another try.
				TradeManager.Instance.Disconnect();
				MessageBox.Show(this, e.Error.Message, Strings.GEN_Error, MessageBoxButton.OK, MessageBoxImage.Error);
				this.EnableControls(true);
			}

			if (e.State == ConnectionState.Connected)
			{
				// Saving comes first because assigning DialogResult closes the window.
				this.SaveLogins();

				this.DialogResult = true;
			}
		}

		private void EnableControls(bool enable)
		{
			this.comboboxLogin.IsEnabled = enable;
			this.passboxPassword.IsEnabled = enable;
			this.comboboxServer.IsEnabled = enable;
			this.checkboxSaveAccountInfo.IsEnabled = enable;
			this.buttonCancel.IsEnabled = enable;
			this.buttonLogin.IsEnabled = enable;
		}

		private void SaveLogins()
		{
			// IsChecked is nullable; comparing with true treats an indeterminate box as unchecked.
			if (this.checkboxSaveAccountInfo.IsChecked == true)
			{
				// Test if already in logins
				var loginData = this._logins.FirstOrDefault(l => l.Login == this.comboboxLogin.Text && l.Server == this.comboboxServer.Text);

				// Remove old version
				if (loginData != null)
				{
					this._logins.Remove(loginData);
				}

				// Add new one
				loginData = new LoginData();
				loginData.Login = this.comboboxLogin.Text;
				loginData.Password = this.passboxPassword.Password;
				loginData.Server = this.comboboxServer.Text;
				// Example: with the list [A, B, C] and a saved login as B, the list becomes [B',
				// A, C], where B' carries the current password.
				this._logins.Insert(0, loginData);

				//save login in config file
				var sb = new System.Text.StringBuilder();
				var serializer = new XmlLoginDataSerializer();
				using (var textWriter = new StringWriter(sb))
				{
					serializer.Serialize(textWriter, this._logins);
				}

				// The whole list is rewritten as one XML string under the same key the constructor
				// reads.
				ConfigurationController.Instance.SetValue("logins", sb.ToString());
			}
			else
			{
				// Test if already in logins
				var loginData = this._logins.FirstOrDefault(l => l.Login == this.comboboxLogin.Text && l.Server == this.comboboxServer.Text && l.Password == this.passboxPassword.Password);

				// Without the save box, only an entry whose login, server and password all match
				// is moved to the front, and nothing is written if it is already first. A new or
				// changed login is not stored.
				if (loginData != null && this._logins.IndexOf(loginData) != 0)
				{
					this._logins.Remove(loginData);
					this._logins.Insert(0, loginData);

					//save login in config file
					var sb = new System.Text.StringBuilder();
					var serializer = new XmlLoginDataSerializer();
					using (var textWriter = new StringWriter(sb))
					{
						serializer.Serialize(textWriter, this._logins);
					}

					ConfigurationController.Instance.SetValue("logins", sb.ToString());
				}
			}
		}
	}
}
