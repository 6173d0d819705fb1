/*
 * Shows one open forex position: the constructor builds a toolbar item for the chart period, binds
 * the page content to the view model, sizes the parameter list and sets up the trade chart's axes
 * and font from the screen density. While the page is visible, it forwards lifecycle calls to the
 * view model and listens for Period changes to relabel the toolbar item. Gesture and tap handlers
 * turn touches on parameter rows into view model commands, passing along the tapped parameter.
 */
using DradaRex.BO.Controls;
using System;
using System.ComponentModel;
using System.Linq;
using Plugin.SimpleAudioPlayer;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DradaRex.BO
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PositionForexOpenPage : ContentPage
    {
        private PositionForexOpenPageViewModel _viewModel;
        private ToolbarItem _toolbarItemPeriod;
        public PositionForexOpenPage(PositionForexOpenPageViewModel viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;

            _toolbarItemPeriod = new ToolbarItem();
            // The label is set once here and kept current by ViewModel_PropertyChanged and
            // OnAppearing; tapping the item runs the view model's period selection command.
            _toolbarItemPeriod.Text = _viewModel.Period.ToString();
            _toolbarItemPeriod.Command = _viewModel.SelectPeriodCommand;

            ToolbarItems.Add(_toolbarItemPeriod);

            Title = viewModel.Symbol;

            Content.BindingContext = viewModel;
            // Each parameter row gets 45 units of height, so four parameters give a height request
            // of 180.
            listviewParams.HeightRequest = 45 * viewModel.ParamsCount;

            float density = App.Controller.DisplayDensity;
            // Denser screens get a wider Y-axis step: density 3 gives 80, 2.5 gives 60 and 1.5
            // gives 40.
            tradechart.MainPane.YAxis.AxisStep = density >= 3 ? 80 : density >= 2 ? 60 : 40;
            tradechart.MainPane.XAxis.ItemWidth = 20;
            // The font size never drops below 18: density 1.5 gives 15, which is raised to 18,
            // while density 3 gives 30.
            tradechart.GridFontSize = (int)Math.Max(10 * density, 18);
            tradechart.MainPane.YAxis.Precision = viewModel.PricePrecision;
            tradechart.MainPane.AddSeries(viewModel.ChartSeries);

            // Recomputes the list height whenever parameters are added or removed, so the list
            // stays sized to its rows.
            viewModel.Params.CollectionChanged += (sender, e) =>
            {
                listviewParams.HeightRequest = 45 * viewModel.ParamsCount;
            };
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            _viewModel.PageAppearing();
            // The handler is attached only while the page is shown and detached in OnDisappearing,
            // so the label is refreshed here to pick up Period changes made while the page was hidden.
            _viewModel.PropertyChanged += ViewModel_PropertyChanged;
            _toolbarItemPeriod.Text = _viewModel.Period.ToString();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            _viewModel.PageDisappearing();
            // This removal pairs with the subscription in OnAppearing; without it, each new
            // appearance would attach one more handler.
            _viewModel.PropertyChanged -= ViewModel_PropertyChanged;
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only Period changes matter here; all other property names are ignored.
            if (e.PropertyName == nameof(_viewModel.Period))
            {
                _toolbarItemPeriod.Text = _viewModel.Period.ToString();
            }
        }

        /// <summary>
        /// Sends a single tap, a long press or a release on the decrease control to the matching
        /// view model command with the gesture's Param; other gesture types do nothing.
        /// </summary>
        private void PositionParamDown_GestureRecognized(object sender, GestureEventArgs e)
        {
            switch (e.GestureType)
            {
                case GestureType.SingleTap:
                    _viewModel.SingleTapParamDecreaseCommand.Execute(e.Param);
                    break;
                case GestureType.LongPress:
                    _viewModel.LongPressParamDecreaseCommand.Execute(e.Param);
                    break;
                case GestureType.Up:
                    _viewModel.UnPressParamDecreaseCommand.Execute(e.Param);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Handles the increase control the same way as PositionParamDown_GestureRecognized, using
        /// the increase commands.
        /// </summary>
        private void PositionParamUp_GestureRecognized(object sender, GestureEventArgs e)
        {
            switch (e.GestureType)
            {
                case GestureType.SingleTap:
                    _viewModel.SingleTapParamIncreaseCommand.Execute(e.Param);
                    break;
                case GestureType.LongPress:
                    _viewModel.LongPressParamIncreaseCommand.Execute(e.Param);
                    break;
                case GestureType.Up:
                    _viewModel.UnPressParamIncreaseCommand.Execute(e.Param);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Only single taps clear a parameter; every other gesture type is ignored.
        /// </summary>
        private void PositionParamClear_GestureRecognized(object sender, GestureEventArgs e)
        {
            if (e.GestureType == GestureType.SingleTap)
            {
                _viewModel.SingleTapParamClearCommand.Execute(e.Param);
            }
        }

        private void PositionParamChange_GestureRecognized(object sender, GestureEventArgs e)
        {
            if (e.GestureType == GestureType.SingleTap)
            {
                _viewModel.SingleTapParamChangeCommand.Execute(e.Param);
            }
        }

        private void listviewParams_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            if (e.Item is PositionOpenParam param)
            {
                _viewModel.DoChangeParamValue(param);
            }

            // The selection is cleared after every tap, even when the item is not a
            // PositionOpenParam, so no row stays highlighted.
            listviewParams.SelectedItem = null;
        }
    }
}
