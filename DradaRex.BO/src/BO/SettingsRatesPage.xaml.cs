/*
 * Shows a Xamarin.Forms page that builds one view model in its constructor, binds it as the page
 * appears and disposes it as the page disappears.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DradaRex.BO
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsRatesPage : ContentPage
    {
        private SettingsRatesPageViewModel _viewModel;

        public SettingsRatesPage()
        {
            InitializeComponent();
            _viewModel = new SettingsRatesPageViewModel();
        }

        #region OVERRIDE
        protected override void OnAppearing()
        {
            base.OnAppearing();

            BindingContext = _viewModel;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            // Runs on every disappearance, and the next OnAppearing binds this same instance
            // again, because only the constructor creates it.
            _viewModel.Dispose();
        }
        #endregion
    }
}
