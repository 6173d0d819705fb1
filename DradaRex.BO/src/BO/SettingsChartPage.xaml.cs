/*
 * Lets the user edit the chart's price-up and price-down colors. The constructor seeds two
 * parameters with the current colors as hex strings and binds them to the list view. Tapping a row
 * opens a color picker whose choice overwrites that parameter's Value. OK hands the whole list to
 * the view model and then leaves the page.
 */
using System;
using System.Collections.Generic;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Extensions;
using DradaRex.BO.Localization;
using DradaRex.BO.Controls;


namespace DradaRex.BO
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SettingsChartPage : ContentPage
	{
        SettingsAppPageViewModel _viewModel;
        /// <summary>
        /// The list view and the view model share this one list, so popup edits reach the view
        /// model through it.
        /// </summary>
        List<SettingsViewParam> _parameters;

        public SettingsChartPage(SettingsAppPageViewModel viewModel)
        {
            InitializeComponent();
            _viewModel = viewModel;

            _parameters = new List<SettingsViewParam>();
            _parameters.Add(new SettingsViewParam(SettingsViewParamType.ChartColorUp, "", LocaleStrings.CHART_PriceUp, App.Settings.CommonSettings.ColorUp.ToHex(), null));
            _parameters.Add(new SettingsViewParam(SettingsViewParamType.ChartColorDown, "", LocaleStrings.CHART_PriceDown, App.Settings.CommonSettings.ColorDown.ToHex(), null));

            listviewParams.ItemsSource = _parameters;            

            ToolbarItems.Add(new ToolbarItem { Text = LocaleStrings.GEN_OK, IconImageSource = ImageSource.FromFile("Images/OK.png"), Command = new Command(
              async () => {
                  _viewModel.ChangeChartSettings(_parameters);

                  await Navigation.PopAsync();
              })});
        }

        async void listviewParams_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Clearing the selection keeps the tapped row from staying highlighted.
            listviewParams.SelectedItem = null;

            SettingsViewParam param = e.Item as SettingsViewParam;
            if (param != null)
            {
                // Components run from 0 to 1 and become two-digit uppercase hex, with alpha
                // dropped: R=1, G=0.5, B=0 gives 255, 127 and 0, so "#FF7F00".
                var popup = new ColorPickerPopup
                {
                    OnAction = color => { param.Value = $"#{(int)(color.R * 255):X2}{(int)(color.G * 255):X2}{(int)(color.B * 255):X2}"; }
                };

                // On iOS the popup gets explicit background, header and cancel colors.
                if (Device.RuntimePlatform == Device.iOS)
                {
                    popup.PopupBackgroundColor = Color.LightGray;
                    popup.HeaderTextColor = Color.Black;
                    popup.CancelTextColor = Color.Red;
                }

                popup.Title = param.Name;

                await Navigation.PushPopupAsync(popup);
            }
        }

        /// <summary>
        /// Saves, then pops the page, in the same order as the toolbar command.
        /// </summary>
        async void OnOK()
        {
            this._viewModel.ChangeChartSettings(_parameters);

            await Navigation.PopAsync();
        }
	}
}
