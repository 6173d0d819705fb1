/*
 * Lists the chart's indicators and hands adding, editing and removing them to the shared chart
 * page view model, which is also the binding context for the page's bindings.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DradaRex.BO {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChartIndicatorsPage : ContentPage {
        ChartPageViewModel _chartPageViewModel;

        public ChartIndicatorsPage(ChartPageViewModel chartPageViewModel) {
            InitializeComponent ();

            _chartPageViewModel = chartPageViewModel;
            // The Add toolbar item passes this page as its command parameter, so the add command
            // receives the page itself.
            this.ToolbarItems.Add(new ToolbarItem {
                Text = "Add",
                IconImageSource = ImageSource.FromFile("Images/Add.png"),
                Command = _chartPageViewModel.AddIndicatorCommand,
                CommandParameter = this
            });

            BindingContext = chartPageViewModel;
        }

        void listviewIndicators_ItemTapped(object sender, ItemTappedEventArgs e) {
            // Clearing the selection removes the row highlight after each tap.
            listviewIndicators.SelectedItem = null;
            // The edit command gets a two-element array: this page, then the tapped item.
            _chartPageViewModel.EditIndicatorCommand.Execute(new object[] { this, e.Item });
        }

        /// <summary>
        /// e.Param is passed unchanged to the remove command.
        /// </summary>
        void viewIndicatorRemove_GestureRecognized(object sender, Controls.GestureEventArgs e) {
            if (e.GestureType == Controls.GestureType.SingleTap) {
                // Acting only on the single tap means the remove command runs once per touch,
                // not again on later gesture phases.
                _chartPageViewModel.RemoveIndicatorCommand.Execute(e.Param);
            }
        }
    }
}
