/*
 * Shows a page for changing a forex position's parameters alongside a live price chart. The
 * constructor binds the view model, sizes the parameter list, sets a title that differs by
 * platform and configures the chart from the display density. The appearing and disappearing hooks
 * pass page visibility on to the view model. Gesture handlers turn taps, long presses and releases
 * on parameter controls into view-model commands.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DradaRex.BO.Controls;

namespace DradaRex.BO
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PositionForexModifyPage : ContentPage
    {
        /// <summary>
        /// Kept for the lifecycle and gesture handlers; it is the same object set as
        /// BindingContext.
        /// </summary>
        PositionForexModifyPageViewModel _viewModel;

        /// <summary>
        /// Создает страницу для менеджмента стоп лоссо, тейк профитов и записей позиции
        /// </summary>
        /// <param name="viewModel"></param>
        public PositionForexModifyPage(PositionForexModifyPageViewModel viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;
            BindingContext = viewModel;
            // Each parameter row gets 45 units of height, so 4 parameters give 180; the handler
            // further down recomputes this whenever Params changes.
            listviewParams.HeightRequest = 45 * viewModel.ParamsCount;

            float displayDensity = App.Controller.DisplayDensity;
            if (Device.RuntimePlatform == Device.iOS)
            {
                Title = Localization.LocaleStrings.GEN_Modify;
            }
            if (Device.RuntimePlatform == Device.Android)
            {
                Title = "#" + viewModel.TradeItem.Id.ToString();
            }
            #region График

            // The step widens on denser screens: density 3.5 gives 80, 2.0 gives 60 and 1.5 gives
            // 40.
            tradechart.MainPane.YAxis.AxisStep = displayDensity >= 3.0f ? 80 : displayDensity >= 2 ? 60 : 40;
            tradechart.MainPane.XAxis.ItemWidth = 3;
            tradechart.TimeFormat = "HH:mm:ss";
            // The font is never below 18: density 1.5 gives 15, which is raised to 18, while
            // density 3 gives 30.
            tradechart.GridFontSize = (int)Math.Max(10 * displayDensity, 18);
            tradechart.MainPane.YAxis.Precision = viewModel.PricePrecision;
            tradechart.MainPane.AddSeries(viewModel.ChartSeries);
            viewModel.Params.CollectionChanged += (sender, e) => { listviewParams.HeightRequest = 45 * viewModel.ParamsCount; };
            #endregion
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Pairs with PageDisappearing below, so the view model sees each time the page is
            // shown and hidden.
            _viewModel.PageAppearing();
        }
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            _viewModel.PageDisappearing();
        }
        private void PositionParamDown_GestureRecognized(object sender, GestureEventArgs e)
        {
            // Each gesture type runs its own command with e.Param passed unchanged; any other
            // gesture type is ignored.
            switch (e.GestureType)
            {
                case GestureType.SingleTap:
                    _viewModel.SingleTapParamDecreaseCommand.Execute(e.Param);
                    break;
                case GestureType.LongPress:
                    _viewModel.LongPressParamDecreaseCommand.Execute(e.Param);
                    break;
                // Up reports that the press has ended, so it follows a LongPress on the same
                // control.
                case GestureType.Up:
                    _viewModel.UnPressParamDecreaseCommand.Execute(e.Param);
                    break;
            }
        }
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
            }
        }
        private void PositionParamClear_GestureRecognized(object sender, GestureEventArgs e)
        {
            // Only single taps are handled here; long presses and releases do nothing.
            switch (e.GestureType)
            {
                case GestureType.SingleTap:
                    _viewModel.SingleTapParamClearCommand.Execute(e.Param);
                    break;
            }
        }
        private void PositionParamChange_GestureRecognized(object sender, GestureEventArgs e)
        {
            switch (e.GestureType)
            {
                case GestureType.SingleTap:
                    _viewModel.SingleTapParamChangeCommand.Execute(e.Param);
                    break;
            }
        }
        void listviewParams_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Clearing the selection stops the row from staying highlighted and lets the same row
            // be tapped again.
            listviewParams.SelectedItem = null; //disable selection
        }
    }
}
