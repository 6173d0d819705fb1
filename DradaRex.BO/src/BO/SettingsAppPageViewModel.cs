/*
 * Supplies the rows of the app settings page, one for the theme and one for chart colours, and
 * handles a tap on either. The theme row opens an action sheet whose choices apply a theme and
 * refresh that row's description. The chart row opens a child page, which sends the chosen colours
 * back through ChangeChartSettings.
 */
using Acr.UserDialogs;
using DradaRex.BO.Localization;
using DradaRex.Trade.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace DradaRex.BO
{
    public class SettingsAppPageViewModel : IDisposable
    {
        private List<SettingsViewParam> _settings;

        public SettingsAppPageViewModel()
        {
            _settings = new List<SettingsViewParam>();

            _settings.Add(new SettingsViewParam(SettingsViewParamType.UITheme, "Images/Theme.png",     LocaleStrings.GEN_Theme, App.Settings.CommonSettings.UITheme, GetUIThemeName()));
            _settings.Add(new SettingsViewParam(SettingsViewParamType.ChartColors, "Images/Chart.png", LocaleStrings.GEN_Chart, null, LocaleStrings.GEN_ColorSettings));
        }

        public List<SettingsViewParam> Settings { get { return _settings; } }

        public void ChangeSettingsParam(SettingsViewParam param, Page page)
        {
            // Any type other than the two rows built in the constructor falls through and does
            // nothing.
            switch (param.Type)
            {
                case SettingsViewParamType.UITheme:
                    ActionSheetConfig actionSheet = new ActionSheetConfig();

                    actionSheet.Add(LocaleStrings.GEN_ThemeLight, () => ChangeTheme(UITheme.Light));
                    actionSheet.Add(LocaleStrings.GEN_ThemeDark, () => ChangeTheme(UITheme.Dark));

                    if (Device.RuntimePlatform == Device.iOS)
                        actionSheet.SetTitle(LocaleStrings.GEN_Theme);

                    App.Controller.UserDialogService.ActionSheet(actionSheet);
                break;

                case SettingsViewParamType.ChartColors:

                    page.Navigation.PushAsync(new SettingsChartPage(this));

                    break;
            }
        }

        /// <summary>
        /// Stores the value of each colour row, read as a hex string, in the common settings; rows
        /// of any other type are skipped.
        /// </summary>
        public void ChangeChartSettings(IEnumerable<SettingsViewParam> parameters)
        {
            foreach (SettingsViewParam param in parameters)
            {
                switch (param.Type)
                {
                    case SettingsViewParamType.ChartColorUp:
                        App.Settings.CommonSettings.ColorUp = Color.FromHex((string)param.Value);
                    break;

                    case SettingsViewParamType.ChartColorDown:
                        App.Settings.CommonSettings.ColorDown = Color.FromHex((string)param.Value);
                        break;
                }
            }
        }

        private void ChangeTheme(UITheme uiTheme)
        {
            App.ChangeTheme(uiTheme);

            // The constructor always adds the theme row, so this lookup finds it. Updating its
            // description keeps the shown name in step with the newly applied theme.
            _settings.FirstOrDefault(p => p.Type == SettingsViewParamType.UITheme).Description = GetUIThemeName();
        }

        /// <summary>
        /// Maps the stored theme to its localized name, and falls back to the enum's own name for
        /// any other value.
        /// </summary>
        private string GetUIThemeName()
        {
            switch (App.Settings.CommonSettings.UITheme)
            {
                case UITheme.Light:
                    return LocaleStrings.GEN_ThemeLight;

                case UITheme.Dark:
                    return LocaleStrings.GEN_ThemeDark;
            }

            return App.Settings.CommonSettings.UITheme.ToString();
        }

        public void Dispose()
        {
        }
    }
}
