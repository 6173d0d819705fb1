/*
 * Backs a screen for opening a position. The constructor adds a Period toolbar button tied to the
 * view model, binds the content and sets up the trade chart from display density. The parameter
 * list's height tracks the Params collection. Lifecycle calls go to the view model, and the Period
 * listener is attached only while the page is visible. Arrow gestures and list taps are passed to
 * the view model read from Content.BindingContext.
 */
using System;
using DradaRex.BO.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DradaRex.BO {
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PositionOpenPage : ContentPage {
        private PositionOpenPageViewModel _viewModel;
        private ToolbarItem _toolbarItemPeriod;

        public PositionOpenPage (PositionOpenPageViewModel viewModel) {
		    InitializeComponent ();
            _viewModel = viewModel;

            // The label is set once here from Period; later changes reach it through
            // ViewModel_PropertyChanged and OnAppearing.
            _toolbarItemPeriod = new ToolbarItem {
                Text = _viewModel.Period.ToString(),
                Command = _viewModel.SelectPeriodCommand
            };
            ToolbarItems.Add(_toolbarItemPeriod);

            Title = viewModel.Symbol;
            Content.BindingContext = viewModel;
            // Each parameter row gets 45 units, so 4 parameters give a height of 180.
            listviewParams.HeightRequest = 45 * viewModel.ParamsCount;

            float displayDensity = App.Controller.DisplayDensity;

            // Density 3 or more gives a step of 80, from 2 up to 3 gives 60, and anything lower
            // gives 40; for example, 2.5 gives 60.
            tradechart.MainPane.YAxis.AxisStep = displayDensity >= 3 ? 80 : ((displayDensity >= 2 ? 60 : 40));
            tradechart.MainPane.XAxis.ItemWidth = 20;
            // The size is never below 18: density 1.5 gives max(15, 18) = 18, and 2.75 gives 27.5,
            // which the cast truncates to 27.
            tradechart.GridFontSize = (int)Math.Max(10 * displayDensity, 18);
            tradechart.MainPane.YAxis.Precision = viewModel.PricePrecision;
            tradechart.MainPane.AddSeries(viewModel.ChartSeries);

            // Unlike the PropertyChanged handler, this lambda is never detached, so the height
            // also follows changes made while the page is hidden.
            viewModel.Params.CollectionChanged += (sender, e) => {
                listviewParams.HeightRequest = 45 * viewModel.ParamsCount;
            };
        }

        protected override void OnAppearing() {
            base.OnAppearing();
            _viewModel.PageAppearing();
            // Subscribing only while the page is visible pairs with the unsubscribe in
            // OnDisappearing, so repeated appearances never attach the handler twice. The label is
            // refreshed here to pick up Period changes made while the page was hidden.
            _viewModel.PropertyChanged += ViewModel_PropertyChanged;
            _toolbarItemPeriod.Text = _viewModel.Period.ToString();
        }

        protected override void OnDisappearing() {
            base.OnDisappearing();
            _viewModel.PageDisappearing();
            _viewModel.PropertyChanged -= ViewModel_PropertyChanged;
        }

        private void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
            // Only Period changes are handled; all other properties are ignored.
            if (e.PropertyName == "Period") {
                _toolbarItemPeriod.Text = _viewModel.Period.ToString();
            }
        }

        private void imageDown_GestureRecognized(object sender, GestureEventArgs e) {
            // A tap and a long press each call their own change method, and Up calls
            // StopChangePendingOpenPrice to end what the press started.
            switch (e.GestureType) {
                case GestureType.SingleTap:
                    ((PositionOpenPageViewModel)Content.BindingContext).ChangePendingOpenPrice("-1");
                    break;
                case GestureType.LongPress:
                    ((PositionOpenPageViewModel)Content.BindingContext).ChangePendingOpenPriceByLongPress("-1");
                    break;
                case GestureType.Up:
                    ((PositionOpenPageViewModel)Content.BindingContext).StopChangePendingOpenPrice();
                    break;
            }
        }

        private void imageUp_GestureRecognized(object sender, GestureEventArgs e) {
            // This mirrors imageDown_GestureRecognized, but with "+1".
            switch (e.GestureType) {
                case GestureType.SingleTap:
                    ((PositionOpenPageViewModel)Content.BindingContext).ChangePendingOpenPrice("+1");
                    break;
                case GestureType.LongPress:
                    ((PositionOpenPageViewModel)Content.BindingContext).ChangePendingOpenPriceByLongPress("+1");
                    break;
                case GestureType.Up:
                    ((PositionOpenPageViewModel)Content.BindingContext).StopChangePendingOpenPrice();
                    break;
            }
        }

        private void listviewParams_ItemTapped(object sender, ItemTappedEventArgs e) {
            if (e.Item is PositionOpenParam item) {
                ((PositionOpenPageViewModel)Content.BindingContext).DoChangeParamValue(item);
            }
            // The selection is cleared after every tap, including taps on items that aren't
            // PositionOpenParam.
            listviewParams.SelectedItem = null;
        }
    }
}
