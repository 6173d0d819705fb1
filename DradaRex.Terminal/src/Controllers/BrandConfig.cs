/*
 * Holds one brand's settings for the terminal: display names, the server list, which feature
 * panels are shown, the logo and icon, and layout values for the login and about windows. The
 * constructor sets defaults for a few fields, and an object initializer then overrides whichever
 * ones a brand sets. Fields that neither sets keep their CLR defaults: null strings, false flags
 * and zero sizes.
 */
using System;

using System.Windows;
using System.Windows.Media.Imaging;

namespace DradaRex.Terminal.Controllers
{
	// Class that represent brand specific configuration.
	internal class BrandConfig
	{
		#region Properties

		public string ShortName { get; set; }
		public string FullName { get; set; }
		public string TerminalName { get; set; }
		public string ServersList { get; set; }
		public string DefaultLayoutResourceName { get; set; }
		public string CreateDemoGroup { get; set; }
		public bool CanCreateDemo { get; set; }
		public bool ShowFavorites { get; set; }
		public bool ShowTradeRobots { get; set; }
		public bool ShowTradeRobotsDev { get; set; }
		public bool ShowBinaryOptions { get; set; }
		public bool ShowForexPanels { get; set; }
		public bool ShowMatPanels { get; set; }
		public bool ShowMatExtraAccountSettings { get; set; }
		public BitmapFrame AppIcon { get; set; }
		public Uri LogoUri { get; set; }
		public double LogoWidth { get; set; }
		public double LogoHeight { get; set; }
		public Thickness LoginLogoMargin { get; set; }
		public Visibility LoginPoweredByVisibility { get; set; }
		public double AboutWindowHeight { get; set; }
		public Thickness AboutLogoMargin { get; set; }
		public Visibility AboutCopyrightVisibility { get; set; }
		
		#endregion Properties

		#region Construction

		/// <summary>
		/// Object initializers run after this constructor, so these values survive only for
		/// properties a brand leaves unset. BrandingController sets neither
		/// DefaultLayoutResourceName nor LoginPoweredByVisibility, so those two keep the values
		/// given here, while its initializer replaces TerminalName, AboutWindowHeight (310.0
		/// becomes 320.0) and AboutCopyrightVisibility.
		/// </summary>
		public BrandConfig()
		{
			this.TerminalName = "Options Desk Terminal";
			this.DefaultLayoutResourceName = "Branding.BOA_default_layout.xml";
			this.LoginPoweredByVisibility = Visibility.Collapsed;
			this.AboutWindowHeight = 310.0;
			this.AboutCopyrightVisibility = Visibility.Visible;
		}

		#endregion Construction
	}
}
