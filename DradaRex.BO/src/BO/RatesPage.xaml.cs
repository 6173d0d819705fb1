/*
 * Shows a symbol list bound to one view model that the constructor creates. Tapping a row clears
 * its selection and, outside demo mode, passes the tapped symbol to the view model to open a
 * position. A toolbar item pushes the rate settings page.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Acr.UserDialogs;
using DradaRex.Core;
using Xamarin.Forms.Internals;
using DradaRex.Trade.Models;
using System.Runtime.CompilerServices;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.PlatformConfiguration;

namespace DradaRex.BO
{ 
    [XamlCompilation(XamlCompilationOptions.Compile)] 
    public partial class RatesPage : ContentPage
    {
        public RatesPage()
        {
            InitializeComponent();
            _viewModel = new RatesPageViewModel();

            ToolbarItems.Add(new ToolbarItem("Edit", "Images/Edit.png", () =>
            {
                Navigation.PushAsync(new SettingsRatesPage());
            }));
        }
        private void listviewSymbols_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Clearing the selection keeps the tapped row from staying highlighted.
            listviewSymbols.SelectedItem = null;
        
            if (App.Server.DemoMode)
            {
                return;
            }
            
            // Tapped items that are not a SymbolBase are ignored.
            SymbolBase t = e.Item as SymbolBase;
            if (t != null)
            {
                _viewModel.DoOpenPosition(Navigation, t);
            }
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The binding context is assigned on every appearance rather than in the constructor.
            BindingContext = _viewModel;
        }

        RatesPageViewModel _viewModel;
    }
}
