/*
 * Shows trade positions; tapping a row passes its TradeItem and the page's Navigation to the view
 * model's DoViewPosition, and the view model is bound when the page first appears.
 */
using DradaRex.Trade;
using DradaRex.Trade.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DradaRex.BO
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PositionsPage : ContentPage
    {
        public PositionsPage()
        {
            InitializeComponent();
            _viewModel = new PositionsPageViewModel();
        }

        private PositionsPageViewModel _viewModel;

        private void listviewPositions_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            if (e.Item is TradeItem item)
                ((PositionsPageViewModel)Content.BindingContext).DoViewPosition(item, Navigation);

            // Clearing the selection lets the same row be tapped again.
            listviewPositions.SelectedItem = null;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // A binding context set beforehand by a caller is kept.
            if (BindingContext == null)
                BindingContext = _viewModel;
        }
    }
}
