/*
 * Lists an indicator's parameters and lets the user edit each one in a dialog chosen by its
 * TypeName: an action sheet for enums, a numeric prompt for integers and floats, and a color
 * picker popup for colors. Each edit is written directly into the tapped parameter object inside
 * _parameters. Only the toolbar OK button passes that array to the chart view model and then pops
 * the page. Leaving the page any other way skips SetIndicatorParameters, but the edits already
 * made to the listed objects stay in them.
 */
using System;
using Acr.UserDialogs;
using DradaRex.BO.Controls;
using DradaRex.BO.Localization;
using DradaRex.GO.Models.TradeIndicators;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DradaRex.BO
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChartIndicatorParametersPage : ContentPage
    {
        TradeIndicator _indicator;
        /// <summary>
        /// Bound as the list's items and handed back on OK, so every edit to its elements is what
        /// gets submitted.
        /// </summary>
        IndicatorParameter[] _parameters;

        public ChartIndicatorParametersPage(ChartPageViewModel chartPageViewModel, TradeIndicator indicator)
        {
            InitializeComponent();
            Title = indicator.Header;

            _indicator = indicator;
            _parameters = indicator.Parameters;
            listviewParams.ItemsSource = _parameters;

            ToolbarItems.Add(new ToolbarItem
            {
                Text = LocaleStrings.GEN_OK,
                IconImageSource = ImageSource.FromFile("Images/OK.png"),
                Command = new Command(async () =>
                {
                    chartPageViewModel.SetIndicatorParameters(indicator, _parameters);
                    await Navigation.PopAsync();
                })
            });
        }

        async void listviewParams_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Clearing the selection removes the row highlight after each tap.
            listviewParams.SelectedItem = null;

            // Items that are not IndicatorParameter are ignored, and a TypeName other than the
            // four handled cases does nothing.
            var param = e.Item as IndicatorParameter;
            if (param == null)
                return;
            switch (param.TypeName)
            {
                case "Enum":
                    if (param.Values == null || param.Values.Length == 0)
                        return;
                    var actionSheetConfig = new ActionSheetConfig();
                    actionSheetConfig.Title = param.Name;
                    for (int i = 0; i < param.Values.Length; i++)
                    {
                        var value = param.Values[i];
                        // The loop-local copy gives each closure its own option. Capturing i
                        // instead would fail: with three values, i ends at 3, so every option
                        // would read past the end of Values.
                        actionSheetConfig.Add(value.ToString(), () => param.Value = value);
                    }
                    App.Controller.UserDialogService.ActionSheet(actionSheetConfig);
                    break;

                case "Int32":
                    var promptConfigInt32 = new PromptConfig();
                    promptConfigInt32.Title = param.Name;
                    promptConfigInt32.Text = param.Value.ToString();
                    promptConfigInt32.OkText = LocaleStrings.GEN_OK;
                    promptConfigInt32.CancelText = LocaleStrings.GEN_Cancel;
                    promptConfigInt32.InputType = Acr.UserDialogs.InputType.Number;
                    promptConfigInt32.OnAction = (result) =>
                    {
                        // A blank or whitespace-only entry becomes "0", so confirming an empty
                        // prompt sets the value to 0. Text that does not parse, or pressing
                        // Cancel, leaves the value unchanged.
                        if (result.Ok && int.TryParse(GetValueOrZero(result.Value), out var parsedInt32))
                            param.Value = parsedInt32;
                    };
                    App.Controller.UserDialogService.Prompt(promptConfigInt32);
                    break;

                case "Float":
                    var promptConfigDouble = new PromptConfig();
                    promptConfigDouble.Title = param.Name;
                    promptConfigDouble.Text = param.Value.ToString();
                    promptConfigDouble.OkText = LocaleStrings.GEN_OK;
                    promptConfigDouble.CancelText = LocaleStrings.GEN_Cancel;
                    promptConfigDouble.InputType = Acr.UserDialogs.InputType.DecimalNumber;
                    promptConfigDouble.OnAction = (result) =>
                    {
                        // double.TryParse uses the current culture, so the decimal separator the
                        // user types must match that culture's separator.
                        if (result.Ok && double.TryParse(GetValueOrZero(result.Value), out var parsedDouble))
                            param.Value = parsedDouble;
                    };
                    App.Controller.UserDialogService.Prompt(promptConfigDouble);
                    break;

                case "Color":
                    var colorPickerPopup = new ColorPickerPopup();
                    if (Device.RuntimePlatform == Device.iOS)
                    {
                        colorPickerPopup.PopupBackgroundColor = Color.LightGray;
                        colorPickerPopup.HeaderTextColor = Color.Black;
                        colorPickerPopup.CancelTextColor = Color.Red;
                    }
                    colorPickerPopup.Title = param.Name;
                    colorPickerPopup.OnAction = (color) =>
                    {
                        // Each color channel is a fraction from 0 to 1, scaled to 0–255 and
                        // written as two hex digits; alpha is dropped. For example, R=1, G=0.5,
                        // B=0 gives 255, 127 (127.5 is truncated), 0, which is stored as
                        // "#FF7F00".
                        param.Value = $"#{(int)(color.R * 255):X2}{(int)(color.G * 255):X2}{(int)(color.B * 255):X2}";
                    };
                    await Navigation.PushPopupAsync(colorPickerPopup);
                    break;
            }
        }

        /// <summary>
        /// Only null, empty or whitespace-only input is replaced; any other text is returned
        /// unchanged for the caller's TryParse to accept or reject.
        /// </summary>
        string GetValueOrZero(string value)
        {
            if (String.IsNullOrWhiteSpace(value))
                return "0";
            return value;
        }
    }
}
