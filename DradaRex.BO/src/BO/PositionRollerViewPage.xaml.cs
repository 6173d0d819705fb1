/*
 * Loads the XAML, shows a localized title and binds the given view model to the page content,
 * disposing that view model when the page disappears.
 */
using DradaRex.BO.Localization;
using Xamarin.Forms;

namespace DradaRex.BO
{
    public partial class PositionRollerViewPage : ContentPage
    {
        public PositionRollerViewPage(PositionRollerViewPageViewModel viewModel)
        {
            InitializeComponent();
            Title = LocaleStrings.GEN_PositionsRoller;
            // The view model is set on Content, not the page, so OnDisappearing must read it back
            // from Content.
            this.Content.BindingContext = viewModel;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            ((PositionRollerViewPageViewModel)this.Content.BindingContext).Dispose();
        }
    }
}
