/*
 * Binds the page to a new settings view model, hands each tapped settings row to it, and, only
 * while the page is visible, listens to the app theme to recolor the navigation bar that directly
 * hosts it.
 */
using DradaRex.BO.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DradaRex.BO
{    
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsPage : ContentPage
    {
        SettingsAppPageViewModel _viewModel;
        public SettingsPage()
        {
            InitializeComponent();

            _viewModel = new SettingsAppPageViewModel();
            BindingContext = _viewModel;
        }


        private void listviewSettings_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var data = e.Item as SettingsViewParam;
            if (data != null)
            {
                // The page itself is passed so the view model can act on it.
                _viewModel.ChangeSettingsParam(data,this);
            }
            // Clearing the selection, even for a non-settings item, removes the highlight and lets
            // the same row be tapped again.
            listviewSettings.SelectedItem = null;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Paired with the removal in OnDisappearing, so repeated appearances never stack
            // duplicate handlers.
            App.Theme.PropertyChanged += Theme_PropertyChanged;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            App.Theme.PropertyChanged -= Theme_PropertyChanged;
        }

        private void Theme_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only a background color change triggers the update, but the bar's text color is
            // refreshed with it.
            if ("NavigationBarBackgroundColor" == e.PropertyName)
            {
                var navPage = this.Parent as NavigationPage;
                if (navPage != null)
                {
                    navPage.BarBackgroundColor = App.Theme.NavigationBarBackgroundColor;
                    navPage.BarTextColor = App.Theme.NavigationBarTextColor;
                }
            }
        }
    }
}
