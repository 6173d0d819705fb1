/*
 * Sets up a change-password page from compiled XAML and binds it to a new view model.
 */
using System.CodeDom.Compiler;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DradaRex.BO
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ChangePasswordPage : ContentPage
	{
		public ChangePasswordPage()
		{
			// Builds the XAML controls first, so buttonChange exists before its height is set
			// below.
			InitializeComponent();

			if (Device.RuntimePlatform == Device.iOS)
			{
				buttonChange.HeightRequest = 30;
			}

			BindingContext = new ChangePasswordPageViewModel();
		}
	}
}
