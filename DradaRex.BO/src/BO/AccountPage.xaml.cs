/*
 * Shows the account page, whose toolbar Logout item disconnects trading and returns to login;
 * bindings come from a new view model.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using DradaRex.BO.Localization;

namespace DradaRex.BO
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class AccountPage : ContentPage
	{

		public AccountPage ()
		{
			InitializeComponent ();

            ToolbarItems.Add(new ToolbarItem(LocaleStrings.GEN_Logout, null, () => {

                // The trade connection is closed before the login page is shown.
                App.Controller.TradeManager.Disconnect();
                App.ShowLoginPage();

            }, ToolbarItemOrder.Primary));

            BindingContext = new AccountPageViewModel();

        }



    }
}
