/*
 * Shows position history for a chosen period. The segment control and the refresh toolbar item
 * both go through one handler, which maps the selected segment index to a period and asks the view
 * model to load positions. Tapped list rows are deselected.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DradaRex.BO
{
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class HistoryPage : ContentPage
  {

    public HistoryPage()
    {
      InitializeComponent();

      ToolbarItems.Add(new ToolbarItem(Localization.LocaleStrings.GEN_Refresh, "Images/Refresh.png", () =>
      {
        // Refresh replays the period handler with the current segment, so it reloads the same
        // period.
        SegmentControlPeriod_ValueChanged(segmentcontrolPeriod, new SegmentedControl.FormsPlugin.Abstractions.ValueChangedEventArgs() { NewValue = segmentcontrolPeriod.SelectedSegment });
      }));

      segmentcontrolPeriod.ValueChanged += SegmentControlPeriod_ValueChanged;

      BindingContext = new HistoryPageViewModel();
    }

    //--------------------------------------------------------------------------------

    private void SegmentControlPeriod_ValueChanged(object sender, SegmentedControl.FormsPlugin.Abstractions.ValueChangedEventArgs e)
    {
      // Indexes 0 to 3 map to Today, Week, Month and Year; any other value loads nothing.
      switch (e.NewValue)
      {
        case 0: ((HistoryPageViewModel)Content.BindingContext).DoViewPositions(HistoryPageViewModel.HistoryPeriod.Today); break;
        case 1: ((HistoryPageViewModel)Content.BindingContext).DoViewPositions(HistoryPageViewModel.HistoryPeriod.Week); break;
        case 2: ((HistoryPageViewModel)Content.BindingContext).DoViewPositions(HistoryPageViewModel.HistoryPeriod.Month); break;
        case 3: ((HistoryPageViewModel)Content.BindingContext).DoViewPositions(HistoryPageViewModel.HistoryPeriod.Year); break;
      }
    }

    //--------------------------------------------------------------------------------

    private void listviewPositions_ItemTapped(object sender, ItemTappedEventArgs e)
    {
      // Clearing the selection removes the row highlight after each tap.
      listviewPositions.SelectedItem = null;
    }

  }
}
