/*
 * Builds the active brand once, in the static constructor, and exposes it as CurrentBrand. It also
 * keeps a small table that maps server names to network addresses. The static constructor makes
 * sure the WPF pack URI scheme is usable before it loads the brand's icon from a pack URI.
 * GetServerAddress looks a name up in the table and returns the name unchanged when it has no
 * entry.
 */
using System;
using System.Collections.Generic;
using System.IO;

using System.Windows;
using System.Windows.Media.Imaging;

namespace DradaRex.Terminal.Controllers
{
	internal static class BrandingController
	{
		private static Dictionary<string, string> _customServerNames;

		static BrandingController()
		{
			if (!UriParser.IsKnownScheme("pack")
				&& Application.Current == null)
			{
				new Application();
			}

			// Keys are server names as they appear in lists such as ServersList. Values are the
			// host names or IP addresses to connect to.
			_customServerNames = new Dictionary<string, string>();
			_customServerNames.Add("RenleLix-Trading", "trade.options-desk.example");
			_customServerNames.Add("NorsaVio-Trading", "203.0.113.10");
			_customServerNames.Add("CryptoTrader-Trading", "203.0.113.20");

			CurrentBrand = new BrandConfig()
			{
				ShortName = "CTX",
				FullName = "GalneTor",
				TerminalName = "GalneTor CryptoTrader",
				ServersList = "CryptoTrader-Trading",
				CreateDemoGroup = "cryptotrader",
				CanCreateDemo = true,
				ShowFavorites = true,
				ShowTradeRobots = true,
				ShowTradeRobotsDev = false,
				ShowBinaryOptions = true,
				ShowForexPanels = false,
				ShowMatPanels = false,
				ShowMatExtraAccountSettings = false,
				AppIcon = BitmapFrame.Create(new Uri("pack://application:,,,/DradaRex.Terminal;component/Resources/App.ico", UriKind.RelativeOrAbsolute)),
				LogoUri = new Uri("/DradaRex.Terminal;component/Resources/GalneTor.png", UriKind.Relative),
				LogoWidth = 230.0,
				LogoHeight = 170.0,
				LoginLogoMargin = new Thickness(0.0, 0.0, 0.0, 0.0),
				AboutLogoMargin = new Thickness(0.0, 0.0, 0.0, 0.0),
				AboutCopyrightVisibility = Visibility.Collapsed,
				AboutWindowHeight = 320.0
			};
		}

		#region Properties

		/// <summary>
		/// Passes unmapped names through as they are, so a plain host name also works as an
		/// address. For example, "CryptoTrader-Trading" returns its configured IP, while any other
		/// string comes back unchanged. A null name makes Dictionary.ContainsKey throw
		/// ArgumentNullException.
		/// </summary>
		public static string GetServerAddress(string name)
		{
			if (_customServerNames.ContainsKey(name))
			{
				return _customServerNames[name];
			}

			return name;
		}

		public static BrandConfig CurrentBrand { get; private set; }

		#endregion Properties
	}
}
