/*
 * Backs the login screen: it holds the chosen server name, login and password, the known servers,
 * and commands to log in, open the demo account page and open the server chooser. Servers come
 * from stored XML or a built-in default, and the form is prefilled from the current or most recent
 * saved login. DoLogin may refresh the server list, builds trade options from the matching entry
 * and connects. The ConnectionStateChanged handler then saves settings and navigates to rates, or
 * shows the connection error.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Extensions;
using Acr.UserDialogs;
using DradaRex.Trade.Models;
using DradaRex.BO.Localization;
using DradaRex.Core;
using DradaRex.Trade;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace DradaRex.BO
{
	public class LoginPageViewModel : ModelBase, IDisposable
	{
		#region Constructors

		public LoginPageViewModel()
		{
			LoginCommand = new Command(() => DoLogin());
			CreateDemoCommand = new Command<object>((page) => DoShowDemoAccountPage(page));
			ChooseServerCommand = new Command<object>((page) => DoShowServersPage(page));

			// Servers must be loaded first, because LoadLoginSettings falls back to the first
			// server's name when no saved login exists.
			LoadServersSettings();
			LoadLoginSettings();
		}

		#endregion

		#region Properties

		/// <summary>
		/// Holds a server name matched against ServerData.Name, or free text that is used as the
		/// address when nothing matches.
		/// </summary>
		public string Server { get; set; }
		public string Login { get; set; }
		public string Password { get; set; }
		public ServerData[] Servers { get; set; }

		public string ServerLogoUrl
		{
			get
			{
				var server = GetCurrentServerData();
				// Falls back to a bundled image when the name matches no enabled server.
				if (server == null)
					return "belrador.png";

				if (App.Theme.IsDarkTheme)
					return server.UrlLogoOnBlack;
				else
					return server.UrlLogoOnWhite;
			}
		}

		public bool CanCreateDemo
		{
			get
			{
				var server = GetCurrentServerData();
				return server != null ? server.CanCreateDemo : false;
			}
		}

		public bool LoginOnStart
		{
			get { return App.Settings.CurrentLoginData?.LoginOnStart ?? false; }
		}

		public Command LoginCommand
		{
			get;
			private set;
		}

		public Command CreateDemoCommand
		{
			get;
			private set;
		}

		public Command ChooseServerCommand
		{
			get;
			private set;
		}

		/// <summary>
		/// Starts at DateTime.MinValue, so the first DoLogin on this instance passes the
		/// five-minute check and tries a reload.
		/// </summary>
		private DateTime ServersReloadedTime
		{
			get;
			set;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Notifies every property derived from Server, then stores the selected server as the
		/// saved server list.
		/// </summary>
		public void SetCurrentServer(string currentServer)
		{
			Server = currentServer;
			OnPropertyChanged("Server");
			OnPropertyChanged("ServerLogoUrl");
			OnPropertyChanged("CanCreateDemo");

			SaveServersSettings();
		}

		/// <summary>
		/// A missing stored value or any deserialization error falls through to the single built-in
		/// entry below.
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

			// По умолчанию только одна тестовая площадка
			Servers = new ServerData[]
			{
				new ServerData
				{
					Enabled = true,
					Name = "BELRADOR-FXGO-Demo",
					Address = "203.0.113.15",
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
		/// Overwrites the stored list with just the current server, so only that entry is loaded
		/// next time. Nothing is written when Server matches no enabled entry.
		/// </summary>
		private void SaveServersSettings()
		{
			var settings = DependencyService.Get<ISettingsStorage>();
			var server = GetCurrentServerData();
			if (settings != null && server != null)
			{
				StringBuilder serversXml = new StringBuilder();
				var serializer = new XmlServerDataSerializer();
				using (var writer = new StringWriter(serversXml))
				{
					serializer.Serialize(writer, new[] { server });
				}
				settings.SetValue("servers", serversXml.ToString());
			}
		}

		/// <summary>
		/// Returns the first enabled server whose name equals Server exactly, or null when Servers
		/// is null or nothing matches.
		/// </summary>
		private ServerData GetCurrentServerData()
		{
			if (Servers != null)
			{
				var server = Servers
					.FirstOrDefault(s => s.Enabled && s.Name == this.Server);
				return server;
			}

			return null;
		}

		private void LoadLoginSettings()
		{
			LoginData loginData = App.Settings.CurrentLoginData;

			// Without a current login, takes the saved login with the greatest LastLoginTime. The
			// "s" format written in SaveLoginSettings sorts chronologically as text.
			if (loginData == null && App.Settings.LoginsSettings.Logins != null)
			{
				loginData = App.Settings.LoginsSettings.Logins
							.OrderBy(ld => ld.LastLoginTime)
							.LastOrDefault();
			}

			if (loginData != null)
			{
				Server = loginData.Server;
				Login = loginData.Login;
				Password = loginData.Password;
			}
			else if (Servers != null && Servers.Length > 0)
			{
				Server = Servers[0].Name;
			}
			else
			{
				Server = "mt4.galnetor.example";
			}
		}

		private void SaveLoginSettings()
		{
			LoginData loginData = new LoginData
			{
				Server = Server,
				Login = Login,
				Password = Password,
				LastLoginTime = DateTime.UtcNow.ToString("s"),
				LoginOnStart = true
			};

			App.Settings.UpdateLoginData(loginData);
			App.Settings.SetCurrentLoginData(loginData);
		}

		private async void DoLogin()
		{
			// Only the Failed branch of TradeManager_ConnectionStateChanged hides this indicator.
			App.Controller.UserDialogService.ShowLoading(string.Empty);

			if ((DateTime.Now - ServersReloadedTime).TotalMinutes > 5.0)		// Перезагружаем сервера не чаще одного раза в 5 минут
			{
				// Reload failures are swallowed, so login proceeds with the server list already
				// loaded.
				try
				{
					await ReloadServers();
				}
                catch
				{
				}
			}

			// Определяем тип торговли которое поддерживает площадка - бинарная, форекс, бинарная\форекс
			var serverData = GetCurrentServerData();
			// Uses the entry's address when the name is known; otherwise the typed text goes
			// straight to Connect.
			var server = serverData != null ? serverData.Address : Server;
			// Flags combine: a server with ForexTrading true and BinaryTrading false gives Forex
			// only, and an unknown server gives None.
			TradeOptions options = TradeOptions.None;
			if (serverData != null && serverData.ForexTrading == true)
				options |= TradeOptions.Forex;
			if (serverData != null && serverData.BinaryTrading == true)
				options |= TradeOptions.Binary;

			// The handler is attached before Connect so that an early state change is not missed,
			// and it detaches itself on the first event it receives.
			App.Controller.TradeManager.ConnectionStateChanged += TradeManager_ConnectionStateChanged;
			App.Controller.TradeManager.Connect(server, Login, Password, options);
		}

		private void DoShowDemoAccountPage(object page)
		{
			if (string.IsNullOrWhiteSpace(Server))
			{
				App.ShowErrorMessage(LocaleStrings.MSG_PleaseChooseTheServer);
				return;
			}

			// The command parameter has to be a Page; its navigation stack receives the new page.
			var navigation = ((Page)page).Navigation;
			var vm = new DemoAccountPageViewModel(this);
			navigation.PushAsync(new DemoAccountPage(vm));
		}

		private void DoShowServersPage(object page)
		{
			var navigation = ((Page)page).Navigation;
			var vm = new ServersPageViewModel(this);
			navigation.PushAsync(new ServersPage(vm));
		}

		private void TradeManager_ConnectionStateChanged(object sender, ConnectionStateEventArgs e)
		{	
			App.Controller.TradeManager.ConnectionStateChanged -= TradeManager_ConnectionStateChanged;

			if (e.State == ConnectionState.Connected)
			{
				SaveLoginSettings();
				SaveServersSettings();

				var server = GetCurrentServerData();
				if (server == null)
				{
					// A name missing from the list still yields a ServerData that carries the
					// typed text as its address, so App.Server is set to a non-null value here.
					server = new ServerData();
					server.Address = this.Server;
				}
				App.Server = server;
				App.NavigateTo(AppPage.Rates);
			}
			if (e.State == ConnectionState.Failed)
			{
				App.Controller.UserDialogService.HideLoading();
				App.ShowErrorMessage(e.Error.GetErrorDescription());
			}
		}

		/// <summary>
		/// Downloads the server list XML, replaces Servers and stamps the reload time, but persists
		/// nothing. Network and parse errors propagate to the caller, and DoLogin ignores them.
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
		}

		public void Dispose()
		{
		}

		#endregion
	}
}
