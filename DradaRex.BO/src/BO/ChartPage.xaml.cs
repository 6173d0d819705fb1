/*
 * Shows a trading chart whose view model wraps the tradechart control. The constructor sizes the
 * chart by display density, hands it the view model's chart context and adds four toolbar items
 * bound to view model commands. The symbol and period item labels are then kept current through
 * the view model's PropertyChanged event. On Android, the MainMasterDetailPage swipe gesture is
 * turned off while this page is shown and back on when it leaves.
 */
using DradaRex.BO.Controls;
using System;
using System.ComponentModel;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DradaRex.BO
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChartPage : ContentPage
    {
        ChartPageViewModel _viewModel;

        ToolbarItem _toolbarItemSymbol;
        ToolbarItem _toolbarItemPeriod;
        ToolbarItem _toolbarItemIndicators;
        ToolbarItem _toolbarItemTools;
    

        public ChartPage()
        {
            InitializeComponent();

            _viewModel = new ChartPageViewModel(tradechart);
            _viewModel.PropertyChanged += ViewModel_PropertyChanged;

            var Density = App.Controller.DisplayDensity;

            // Density picks one of three steps: 3 or more gives 80, from 2 up to 3 gives 60, and
            // anything lower gives 40, so 2.5 gives 60.
            tradechart.MainPane.YAxis.AxisStep = (Density >= 3) ? 80 : (Density >= 2) ? 60 : 40;
            tradechart.MainPane.XAxis.ItemWidth = 20;
            // Max keeps the font at 18 or above: density 1.5 gives 15, raised to 18, while density
            // 3 gives 30.
            tradechart.GridFontSize = (int)Math.Max(10 * Density, 18);
            tradechart.SetContext(_viewModel.ChartContext);


            // Set Top-right toolbar items

            _toolbarItemSymbol = new ToolbarItem();
            // A null symbol shows "?", the same fallback the property handler uses.
            _toolbarItemSymbol.Text = _viewModel.Symbol ?? "?";
            _toolbarItemSymbol.Command = _viewModel.SelectSymbolCommand;

            _toolbarItemPeriod = new ToolbarItem();
            _toolbarItemPeriod.Text = _viewModel.Period.ToString();
            _toolbarItemPeriod.Command = _viewModel.SelectPeriodCommand;

            _toolbarItemIndicators = new ToolbarItem();
            _toolbarItemIndicators.Text = "Indicators";
            _toolbarItemIndicators.IconImageSource = ImageSource.FromFile("Images/Indicators.png");
            _toolbarItemIndicators.Command = _viewModel.ViewIndicatorsCommand;
            // The page itself goes to the indicators command as its parameter, as it does for the
            // tools command below.
            _toolbarItemIndicators.CommandParameter = this;

            _toolbarItemTools = new ToolbarItem();
            _toolbarItemTools.Text = "Tools";
            _toolbarItemTools.IconImageSource = ImageSource.FromFile("Images/Tools.png");
            _toolbarItemTools.Command = _viewModel.ViewToolsCommand;
            _toolbarItemTools.CommandParameter = this;


            ToolbarItems.Add(_toolbarItemSymbol);
            ToolbarItems.Add(_toolbarItemPeriod);
            ToolbarItems.Add(_toolbarItemIndicators);
            ToolbarItems.Add(_toolbarItemTools);
        }


        void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the Symbol and Period names update labels; other property changes are ignored.
            switch (e.PropertyName)
            {
                case "Symbol":
                    _toolbarItemSymbol.Text = _viewModel.Symbol ?? "?";
                    break;
                case "Period":
                    _toolbarItemPeriod.Text = _viewModel.Period.ToString();
                    break;
            }
        }


        protected override void OnAppearing()
        {
            base.OnAppearing();

            if (Device.RuntimePlatform == Device.Android)
            {
                // The as cast yields null when the main page is another type, and then the gesture
                // setting is left alone.
                MainMasterDetailPage page = Xamarin.Forms.Application.Current.MainPage as MainMasterDetailPage;

                if (page is not null)
                    page.IsGestureEnabled = false;
            }
        }


        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            if (Device.RuntimePlatform == Device.Android)
            {
                // Turns back on the gesture that OnAppearing turned off.
                MainMasterDetailPage page = Xamarin.Forms.Application.Current.MainPage as MainMasterDetailPage;

                if (page is not null)
                    page.IsGestureEnabled = true;
            }
        }


    }
}
