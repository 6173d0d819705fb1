/*
 * Wires the deposit history page's period selector and refresh button to a
 * HistoryDepositsPageViewModel, which is set as the page's BindingContext and read back through
 * Content.BindingContext, where Xamarin.Forms inheritance passes it down. Picking a segment or
 * tapping refresh calls DoRefreshTrades with the matching history period.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DradaRex.BO.Controls;
using SegmentedControl.FormsPlugin.Abstractions;
using ValueChangedEventArgs = SegmentedControl.FormsPlugin.Abstractions.ValueChangedEventArgs;
namespace DradaRex.BO
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class HistoryDepositsPage : global::Xamarin.Forms.ContentPage
	{
		public HistoryDepositsPage ()
		{
			InitializeComponent ();

            if (Device.RuntimePlatform == Device.iOS)
                buttonDeposit.Margin = new Thickness(0, 0, 0, 15);

            // Refresh replays the period handler with the currently selected segment, so it
            // reloads the same period instead of resetting the choice.
            ToolbarItems.Add(new ToolbarItem(Localization.LocaleStrings.GEN_Refresh, "Images/Refresh.png", () =>
            {
                SegmentControlPeriod_ValueChanged(segmentcontrolPeriod, new ValueChangedEventArgs { NewValue = segmentcontrolPeriod.SelectedSegment });
            }));

            segmentcontrolPeriod.ValueChanged += SegmentControlPeriod_ValueChanged;

            BindingContext = new HistoryDepositsPageViewModel();
        }

        void SegmentControlPeriod_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            // Segment index 0 loads Week, 1 loads Month and 2 loads All; any other index loads
            // nothing.
            switch (e.NewValue)
            {
                case 0:
                    (Content.BindingContext as HistoryDepositsPageViewModel).DoRefreshTrades(HistoryDepositsPageViewModel.HistoryPeriod.Week);
                    break;
                case 1:
                    (Content.BindingContext as HistoryDepositsPageViewModel).DoRefreshTrades(HistoryDepositsPageViewModel.HistoryPeriod.Month);
                    break;
                case 2:
                    (Content.BindingContext as HistoryDepositsPageViewModel).DoRefreshTrades(HistoryDepositsPageViewModel.HistoryPeriod.All);
                    break;
            }
        }

        void listviewTrades_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Clearing the selection after each tap keeps the tapped row from staying highlighted.
            listviewTrades.SelectedItem = null;
        }
	}
}
