/*
 * Shows a chart tool's parameters in a list, lets the user edit each one by tapping it, and passes
 * the edited array to the chart view model when OK is pressed. The tap handler picks an editor
 * from the parameter's TypeName: an action sheet, a text or number prompt, or a colour picker
 * popup. Each dialog callback writes the new value into the tapped parameter object, which is an
 * element of the array the list shows.
 */
using DradaRex.BO.Localization;
using DradaRex.GO.Models.ChartTools;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Extensions;
using Acr.UserDialogs;

namespace DradaRex.BO
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChartToolParametersPage : ContentPage
    {
        TradeChartTool _tool;
        ChartToolParameter[] _parameters;
        public ChartToolParametersPage(ChartPageViewModel chartPageViewModel, DradaRex.GO.Models.ChartTools.TradeChartTool tool)
        {
            InitializeComponent();
            Title = tool.Header;

            _tool = tool;
            // _parameters refers to the same array returned by tool.Parameters, so the dialogs
            // change its parameter objects before OK is pressed.
            _parameters = tool.Parameters;

            listviewParams.ItemsSource = _parameters;

            ToolbarItems.Add(new ToolbarItem
            {
                Text = LocaleStrings.GEN_OK,
                IconImageSource = ImageSource.FromFile("Images/OK.png"),
                Command = new Command(async () =>
                {
                    // Leaving with Back skips this call, but the parameter objects have still been
                    // changed by any dialogs.
                    chartPageViewModel.SetToolParameters(tool, _parameters);
                    await Navigation.PopAsync();
                })
            });
        }

        async void listviewParams_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Clearing the selection keeps the row from staying highlighted, so tapping the same
            // row again raises ItemTapped again.
            listviewParams.SelectedItem = null;
            ChartToolParameter param = e.Item as ChartToolParameter;
            if (param == null) return;

            // Any TypeName not listed below falls through and opens no editor.
            switch (param.TypeName)
            {
                case "Enum":
                    // A null or empty value list opens no sheet.
                    if (param.Values == null || param.Values.Length == 0) return;

                    var actionSheetConfig = new ActionSheetConfig();
                    actionSheetConfig.Title = param.Name;
                    foreach (var value in param.Values)
                    {
                        // Each option's lambda captures its own foreach value, so picking an
                        // option stores that exact object.
                        actionSheetConfig.Add(value.ToString(), () => ((ChartToolParameter)param).Value = value);
                    }
                    App.Controller.UserDialogService.ActionSheet(actionSheetConfig);
                    break;
                case "String":
                    App.Controller.UserDialogService.Prompt(new PromptConfig
                    {
                        Title = param.Name,
                        Text = param.Value.ToString(),
                        OkText = LocaleStrings.GEN_OK,
                        CancelText = LocaleStrings.GEN_Cancel,
                        InputType = InputType.Default,
                        OnAction = (result) =>
                        {
                            // Cancel leaves the value unchanged; on OK the text is stored as
                            // typed.
                            if (result.Ok)
                                param.Value = result.Value;
                        }
                    });
                    break;
                case "Int32":
                    App.Controller.UserDialogService.Prompt(new PromptConfig
                    {
                        Title = param.Name,
                        Text = param.Value.ToString(),
                        OkText = LocaleStrings.GEN_OK,
                        CancelText = LocaleStrings.GEN_Cancel,
                        InputType = InputType.Number,
                        OnAction = (result) =>
                        {
                            // A blank entry becomes "0" and stores 0. Text that does not parse,
                            // such as "12a", leaves the value unchanged.
                            if (result.Ok && int.TryParse(this.GetValueOrZero(result.Value), out var intValue))
                                param.Value = intValue;
                        }
                    });
                    break;
                case "Float":
                    App.Controller.UserDialogService.Prompt(new PromptConfig
                    {
                        Title = param.Name,
                        Text = param.Value.ToString(),
                        OkText = LocaleStrings.GEN_OK,
                        CancelText = LocaleStrings.GEN_Cancel,
                        InputType = InputType.DecimalNumber,
                        OnAction = (result) =>
                        {
                            // Parsing uses the current culture, and a "Float" parameter is stored
                            // as a double.
                            if (result.Ok && double.TryParse(this.GetValueOrZero(result.Value), out var doubleValue))
                                param.Value = doubleValue;
                        }
                    });
                    break;
                case "Color":
                    var customPopup = new Controls.ColorPickerPopup();
                    // Only iOS gets explicit popup colours; other platforms keep the popup's
                    // defaults.
                    if (Device.RuntimePlatform == Device.iOS)
                    {
                        customPopup.PopupBackgroundColor = Color.LightGray;
                        customPopup.HeaderTextColor = Color.Black;
                        customPopup.CancelTextColor = Color.Red;
                    }
                    customPopup.Title = param.Name;
                    // Components run from 0 to 1 and the cast truncates. For example, R=1, G=0.5,
                    // B=0 gives 255, 127 and 0, which is stored as the string "#FF7F00".
                    customPopup.OnAction = (color) => param.Value = string.Format("#{0:X2}{1:X2}{2:X2}", (int)(color.R * 255), (int)(color.G * 255), (int)(color.B * 255));

                    // The await covers only showing the popup; the value is written later by
                    // OnAction.
                    await Navigation.PushPopupAsync(customPopup);
                    break;
            }
        }

        /// <summary>
        /// A null, empty or whitespace-only entry returns "0" so that TryParse stores zero.
        /// </summary>
        private string GetValueOrZero(string value)
            => string.IsNullOrWhiteSpace(value) ? "0" : value;
    }
}
