/*
 * Sound settings page: its view model is created once, bound each time the page appears and
 * disposed each time it disappears.
 */
using DradaRex.BO.Controls;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DradaRex.BO
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsSoundsPage : ContentPage
    {
        private SettingsSoundsPageViewModel _viewModel;

        public SettingsSoundsPage()
        {
            InitializeComponent();
            _viewModel = new SettingsSoundsPageViewModel();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Binding here rather than in the constructor attaches the view model only while the
            // page is shown.
            BindingContext = _viewModel;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            _viewModel.Dispose();
        }
    }
}
