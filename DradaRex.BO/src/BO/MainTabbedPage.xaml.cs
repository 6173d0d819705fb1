/*
 * Builds a four-tab page in which each tab (rates, chart, positions, history) is its own
 * navigation stack with a localized title. It applies theme colors to the tab bar and to each
 * tab's navigation bar. Callers can select a tab by its AppPage value, or return all tabs to their
 * root pages. NavigateTo relies on the child order set in the constructor.
 */
using DradaRex.BO.Controls;
using DradaRex.BO.Localization;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DradaRex.BO
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainTabbedPage : TabbedPage
    {
        /// <summary>
        /// One navigation stack per tab, in the order NavigateTo expects.
        /// </summary>
        public MainTabbedPage()
        {
            InitializeComponent();

            this.Children.Add(new NavigationPage(new RatesPage()) { Title = LocaleStrings.GEN_Rates });
            this.Children.Add(new NavigationPage(new ChartPage()) { Title = LocaleStrings.GEN_Chart });
            this.Children.Add(new NavigationPage(new PositionsPage()) { Title = LocaleStrings.GEN_Positions });
            this.Children.Add(new NavigationPage(new HistoryPage()) { Title = LocaleStrings.GEN_History });

            // Runs after the tabs are added, so that the loop in ApplyThemeColors reaches every
            // navigation page.
            this.ApplyThemeColors();
        }

        /// <summary>
        /// Reads the current App.Theme each time it runs, so calling it again re-colors the tab bar
        /// and every tab.
        /// </summary>
        public void ApplyThemeColors()
        {
            this.BarBackgroundColor = App.Theme.TabBarBackgroundColor;
            this.BarTextColor = App.Theme.TabBarTextColor;
            this.UnselectedTabColor = App.Theme.TabUnselectedColor;
            this.SelectedTabColor = App.Theme.TabSelectedColor;

            foreach(Page page in this.Children)
            {
                // The colors are set on each NavigationPage, so each tab's navigation bar uses the
                // theme colors.
                page.SetValue(NavigationPage.BarBackgroundColorProperty, App.Theme.NavigationBarBackgroundColor);
                page.SetValue(NavigationPage.BarTextColorProperty, App.Theme.NavigationBarTextColor);
            }
        }

        public void NavigateTo(AppPage apppage)
        {
            // Any value not listed leaves the current tab unchanged.
            switch(apppage)
            {
                case AppPage.Rates:
                    this.CurrentPage = this.Children[0];
                    break;
                case AppPage.Chart:
                    this.CurrentPage = this.Children[1];
                    break;
                case AppPage.Positions:
                    this.CurrentPage = this.Children[2];
                    break;
                case AppPage.History:
                    this.CurrentPage = this.Children[3];
                    break;
            }
        }

        public async Task PopAllTabsToRoot()
        {
            foreach (Page page in this.Children)
            {
                if (page.Navigation.NavigationStack.Count > 1)
                {
                    // Each pop is awaited in turn, so the returned task completes only after every
                    // tab is at its root; tabs that show only their root page are skipped.
                    await page.Navigation.PopToRootAsync();
                }
            }
        }
    }
}
