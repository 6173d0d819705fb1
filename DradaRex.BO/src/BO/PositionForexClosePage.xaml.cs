/*
 * Xamarin.Forms page for closing a forex position. The constructor binds the content to the
 * supplied view model, sets a title that depends on the platform, and sizes the chart axis step
 * and font from display density. It then adds the view model's chart series to the chart.
 * Appearing and disappearing events are passed on to the view model, and a single tap on the
 * volume control asks it to change the close volume.
 */
using System;
using System.Collections.Generic;
using DradaRex.BO.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace DradaRex.BO
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PositionForexClosePage : ContentPage
    {
        private PositionForexClosePageViewModel _viewModel;

        public PositionForexClosePage(PositionForexClosePageViewModel viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;
            // Only the content gets the view model as its binding context; the page's own
            // BindingContext is not set here.
            Content.BindingContext = viewModel;

            float density = App.Controller.DisplayDensity;

            if (Device.RuntimePlatform == Device.iOS)
            {
                Title = Localization.LocaleStrings.GEN_ClosePosition;
            }

            if (Device.RuntimePlatform == Device.Android)
            {
                Title = "#" + viewModel.TradeItem.Id;
            }

            // Denser screens get a wider axis step. For example, density 2.5 gives 60, density 3
            // gives 80 and density 1.5 gives 40.
            tradechart.MainPane.YAxis.AxisStep = density >= 3 ? 80 : density >= 2 ? 60 : 40;
            tradechart.MainPane.XAxis.ItemWidth = 3;
            tradechart.TimeFormat = "HH:mm:ss";
            // The font size is 10 per density unit but never below 18. Density 1.5 yields 18,
            // while density 3 yields 30.
            tradechart.GridFontSize = (int)Math.Max(10 * density, 18);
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

        private void PositionVolumeChange_GestureRecognized(object sender, GestureEventArgs e)
        {
            // Gesture types other than a single tap are ignored.
            if (e.GestureType == GestureType.SingleTap)
            {
                _viewModel.ChangeCloseVolume();
            }
        }
    }
}
