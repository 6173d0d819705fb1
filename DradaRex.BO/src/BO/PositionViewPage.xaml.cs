/*
 * Shows one trade item in a chart, titled with the item's id and bound to the given view model,
 * with sizes scaled to screen density, and passes page appear and disappear events on to the view
 * model.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DradaRex.BO
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PositionViewPage : ContentPage
    {
        PositionViewPageViewModel _viewModel;

        public PositionViewPage(PositionViewPageViewModel viewModel)
        {
            // This must run before anything touches tradechart, because it creates the controls
            // declared in XAML.
            InitializeComponent();

            _viewModel = viewModel;

            Title = $"#{viewModel.TradeItem.Id.ToString()}";

            Content.BindingContext = viewModel;

            float dpi = App.Controller.DisplayDensity;

            // For example, a density of 2.5 gives a step of 60.
            tradechart.MainPane.YAxis.AxisStep = dpi >= 3 ? 80 : dpi >= 2 ? 60 : 40;
            tradechart.MainPane.XAxis.ItemWidth = 3;
            tradechart.TimeFormat = "HH:mm:ss";
            // The font size never drops below 18, so a density of 1 gives 18 and a density of 3
            // gives 30.
            tradechart.GridFontSize = (int) Math.Max((10 * dpi), 18);
            tradechart.MainPane.YAxis.Precision = viewModel.PricePrecision;
            tradechart.MainPane.AddSeries(viewModel.ChartSeries);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            _viewModel.PageAppearing();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            _viewModel.PageDisappearing();
        }
    }
}
