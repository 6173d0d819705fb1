/*
 * Backs the saved-logins screen: each stored login becomes a LoginDataModel with a theme-matched
 * server logo, with commands to log in with one, add one or delete one. The list is rebuilt
 * whenever LoginsSettings raises PropertyChanged; the constructor subscribes to that event and
 * Dispose removes the subscription. Logging in marks the login as current, may refresh and persist
 * the full server list, resolves App.Server and connects. The ConnectionStateChanged handler then
 * updates the last login time and navigates to rates, or shows the error.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.ComponentModel;
using Acr.UserDialogs;
using DradaRex.BO.Localization;
using DradaRex.Core;
using DradaRex.Trade;
using DradaRex.Trade.Models;
using Xamarin.Forms;

namespace DradaRex.BO
{
	public class LoginsPageViewModel : ModelBase, IDisposable
	{
		#region Constructors

		public LoginsPageViewModel()
		{
			LoginCommand = new Command<object>((data) => DoLogin(data));
			NewLoginCommand = new Command<object>((page) => DoNewLogin(page));
			DeleteLoginCommand = new Command<object>((data) => DoDeleteLogin(data));
			App.Settings.LoginsSettings.PropertyChanged += LoginsSettings_PropertyChanged;

			// Servers must be set before UpdateLoginsModels, which looks up each login's server in
			// it.
			LoadServersSettings();
			UpdateLoginsModels();
		}

		#endregion

		#region Properties

		public LoginDataModel[] Logins { get; private set; }
		public ServerData[] Servers { get; private set; }

		public Command LoginCommand { get; private set; }
		public Command NewLoginCommand { get; private set; }
		public Command DeleteLoginCommand { get; private set; }

		private DateTime ServersReloadedTime { get; set; }

		#endregion

		#region Methods

		private void LoginsSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			UpdateLoginsModels();
		}

		/// <summary>
		/// Builds a fresh array on each call and raises Logins. A login whose server name matches
		/// no entry gets a null logo URL, and unlike the login page this match ignores Enabled.
		/// </summary>
		private void UpdateLoginsModels()
		{
			List<LoginDataModel> models = new List<LoginDataModel>();

			foreach (var loginData in App.Settings.LoginsSettings.Logins)
			{
				string serverLogoUrl;
				var serverData = Servers.FirstOrDefault(s => s.Name == loginData.Server);
				if (!App.Theme.IsDarkTheme)
					serverLogoUrl = serverData?.UrlLogoOnWhite;
				else
					serverLogoUrl = serverData?.UrlLogoOnBlack;

				models.Add(new LoginDataModel(loginData, serverLogoUrl));
			}

			Logins = models.ToArray();
			OnPropertyChanged("Logins");
		}

		/// <summary>
		/// Same loading rule as on the login page: stored XML first, otherwise one built-in entry,
		/// here with an address that carries an explicit port.
		/// </summary>
		private void LoadServersSettings()
		{
			var settings = DependencyService.Get<ISettingsStorage>();
			if (settings != null)
			{
				var serversXml = settings.GetValue("servers");
				if (serversXml != null)
				{
					try
					{
						using (var reader = new StringReader(serversXml))
						{
							var formatter = new XmlServerDataSerializer();
							Servers = formatter.Deserialize(reader);
							return;
						}
					}
					catch
					{
					}
				}
			}

			// По умолчанию сервер данных на <<будущее>>
			Servers = new ServerData[]
			{
				new ServerData
				{
					Enabled = true,
					Name = "BELRADOR-FXGO-Demo",
					Address = "203.0.113.216:4522",
					Company = "SolraLio FX",
					UrlLogoOnWhite = "belrador.png",
					UrlLogoOnBlack = "belrador.png",
					CanCreateDemo = true,
					
					DemoGroup = null,
					AllowRollers = false,
					ForexTrading = true,
					BinaryTrading = false,
				},
			};
		}

		/// <summary>
		/// Stores the whole current list, not just one entry.
		/// </summary>
		private void SaveServersSettings()
		{
			var settings = DependencyService.Get<ISettingsStorage>();
			if (settings != null && Servers != null)
			{
				StringBuilder serversXml = new StringBuilder();
				var serializer = new XmlServerDataSerializer();
				using (var writer = new StringWriter(serversXml))
				{
					serializer.Serialize(writer, Servers);
				}
				settings.SetValue("servers", serversXml.ToString());
			}
		}

		private async void DoLogin(object data)
		{
			var model = data as LoginDataModel;
			if (model != null)
			{
				App.Controller.UserDialogService.ShowLoading(string.Empty);

				// The current login is set before connecting because the Connected handler reads
				// it back to update LastLoginTime.
				App.Settings.SetCurrentLoginData(model.LoginData);

                if ((DateTime.Now - ServersReloadedTime).TotalMinutes > 5.0)		// Перезагружаем сервера не чаще одного раза в 5 минут
                {
                    try
                    {
                        await ReloadServers();
                    }
                    catch
                    {
                    }
                }

                // Prefers an enabled server with the login's name; otherwise a bare ServerData
                // uses the stored server text as its address.
                App.Server = Servers?.FirstOrDefault(s => s.Enabled && s.Name == model.LoginData.Server) ?? new ServerData { Address = model.LoginData.Server };

				TradeOptions options = TradeOptions.None;
				if (App.Server.ForexTrading == true)
					options |= TradeOptions.Forex;
				if (App.Server.BinaryTrading == true)
					options |= TradeOptions.Binary;

				App.Controller.TradeManager.ConnectionStateChanged += TradeManager_ConnectionStateChanged;
				App.Controller.TradeManager.Connect(App.Server.Address, model.LoginData.Login, model.LoginData.Password, options);
			}
		}

		/// <summary>
		/// Opens a fresh login form on the given page's navigation stack; the parameter must be a
		/// Page.
		/// </summary>
		private void DoNewLogin(object page)
		{
			((Page)page).Navigation.PushAsync(new LoginPage());
		}

		private void DoDeleteLogin(object data)
		{
			var model = data as LoginDataModel;
			if (model != null)
			{
				var config = new ConfirmConfig();
				config.OkText = LocaleStrings.GEN_OK;
				config.CancelText = LocaleStrings.GEN_Cancel;
				config.Message = LocaleStrings.MSG_DeleteAccountInformation;
				config.Title = model.LoginData.Login;
				// Runs only after the user answers. On OK the list is copied, this entry is
				// removed, and a new array is assigned back to LoginsSettings.Logins.
				config.OnAction = result =>
				{
					if (result)
					{
						var logins = App.Settings.LoginsSettings.Logins.ToList();
						logins.Remove(model.LoginData);
						App.Settings.LoginsSettings.Logins = logins.ToArray();
					}
				};
				App.Controller.UserDialogService.Confirm(config);
			}
		}
		/// <summary>
		/// Detaches on its first event. On Connected, the current login's LastLoginTime is
		/// refreshed in the sortable "s" format and saved before navigating; on Failed, the
		/// indicator is hidden and the error is shown.
		/// </summary>
		private void TradeManager_ConnectionStateChanged(object sender, ConnectionStateEventArgs e)
		{
			App.Controller.TradeManager.ConnectionStateChanged -= TradeManager_ConnectionStateChanged;

			if (e.State == ConnectionState.Connected)
			{
				var loginData = App.Settings.CurrentLoginData;

				// Обновить данные о последнем входе
				loginData.LastLoginTime = DateTime.UtcNow.ToString("s");
				App.Settings.UpdateLoginData(loginData);

				App.NavigateTo(AppPage.Rates);
			}
			if (e.State == ConnectionState.Failed)
			{
				App.Controller.UserDialogService.HideLoading();
				App.ShowErrorMessage(e.Error.GetErrorDescription());
			}
		} 

		/// <summary>
		/// Same download as on the login page, but the full downloaded list is then saved to
		/// settings, so the next LoadServersSettings starts from it. An error before the save skips
		/// it and reaches the caller.
		/// </summary>
		public async Task ReloadServers()
		{
			if (DateTime.Now < new DateTime(2020, 11, 23))
				return;

			HttpClient c = new HttpClient();
			string xml = (await c.GetAsync(@"https://www.galnetor.example/fxliteservers/fxliteservers2.xml")).Content.ReadAsStringAsync().Result;
			using (var reader = new StringReader(xml))
			{
				var formatter = new XmlServerDataSerializer();
				Servers = formatter.Deserialize(reader);
				ServersReloadedTime = DateTime.Now;
			}
			SaveServersSettings();
		}

		public void Dispose()
		{
			App.Settings.LoginsSettings.PropertyChanged -= LoginsSettings_PropertyChanged;
		}

		#endregion
	}

	/// <summary>
	/// Pairs a saved login with the logo URL resolved for its server, as one row of the Logins
	/// list.
	/// </summary>
	public class LoginDataModel
	{
		#region Constructors

		public LoginDataModel(LoginData loginData, string serverLogoUrl)
		{
			this.LoginData = loginData;
			this.ServerLogoUrl = serverLogoUrl;
		}

		#endregion

		#region Methods

		public LoginData LoginData { get; set; }
		public string ServerLogoUrl { get; set; }

		#endregion
	}
}
