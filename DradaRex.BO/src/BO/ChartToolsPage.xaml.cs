/*
 * Lists chart tools and routes user actions to the shared view model's commands: the toolbar Add
 * button, tapping an item to edit it, and single-tapping a remove view.
 */
using DradaRex.BO.Controls;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DradaRex.BO
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChartToolsPage : ContentPage
    {
        ChartPageViewModel _chartPageViewModel;
        
        public ChartToolsPage(ChartPageViewModel chartPageViewModel)
        {
            InitializeComponent();
            _chartPageViewModel = chartPageViewModel;
            ToolbarItems.Add(new ToolbarItem
            {
                Text = "Add",
                IconImageSource = ImageSource.FromFile("Images/Add.png"),
                Command = _chartPageViewModel.AddToolCommand,
                CommandParameter = this
            });
            BindingContext = chartPageViewModel;
        }

        private void listviewTools_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Clearing the selection leaves no item highlighted, so the same item can be tapped
            // again.
            listviewTools.SelectedItem = null;
            // The edit command takes a two-element array holding this page and the tapped tool.
            _chartPageViewModel.EditToolCommand.Execute(new object[] { this, e.Item});
        }

        private void viewToolRemove_GestureRecognized(object sender, GestureEventArgs e)
        {
            // Other gesture types are ignored.
            if (e.GestureType == GestureType.SingleTap)
            {
                _chartPageViewModel.RemoveToolCommand.Execute(e.Param);
            }
        }
    }
}
