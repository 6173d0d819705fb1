/*
 * Sets up the login screen, giving it top padding and resized server, login and demo buttons on
 * iOS only, and binds its content to a new view model.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DradaRex.BO
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class LoginPage : ContentPage
	{
		public LoginPage()
		{
			InitializeComponent();
			if (Device.RuntimePlatform == Device.iOS)
			{
				Padding = new Thickness(0, 30, 0, 0);

				buttonChooseServer.HeightRequest = 38;
				buttonChooseServer.WidthRequest = 38;
				buttonChooseServer.BorderWidth = 0.6;

				buttonLogin.HeightRequest = 30;
				buttonRegisterDemo.HeightRequest = 30;
			}
			Content.BindingContext = new LoginPageViewModel();
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();
			if (Device.RuntimePlatform == Device.iOS)
			{
				// Set on every appearance rather than in the constructor, so a theme change shows
				// the next time the page appears.
				buttonChooseServer.BorderColor = App.Theme.IsDarkTheme ? Color.FromHex("#262626") : Color.Silver;
			}
		}
	}
}
