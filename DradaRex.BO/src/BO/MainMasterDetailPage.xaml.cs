/*
 * Hosts the app's side menu and swaps the detail area between section pages, starting on a login
 * screen. Most sections are navigation pages that are built on first visit, kept in fields and
 * reused, with the theme's bar colors set again each time one is shown. Chart, Positions and
 * History, and Rates outside demo mode, share one tabbed page. NavigateTo is the single entry
 * point: it picks the section, waits for any async page work, then closes the menu.
 */
using System;
using System.Threading.Tasks;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DradaRex.BO
{
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class MainMasterDetailPage : MasterDetailPage
  {
    /// <summary>
    /// Built on the first tab navigation and reused for every tabbed section; until then
    /// ApplyThemeColors does nothing.
    /// </summary>
    private MainTabbedPage _mainTabbedPage;
    /// <summary>
    /// Each cached page is null until its section is first visited. Reusing it keeps its navigation
    /// stack between visits.
    /// </summary>
    private Page _settingsPage;
    private Page _depositsPage;
    private Page _accountPage;
    private Page _loginPage;
    private Page _ratesPage;

    public MainMasterDetailPage()
    {
      this.InitializeComponent();

      MasterBehavior = MasterBehavior.SplitOnPortrait;
      Master = new MainMenuPage();
      this.NavigateToLoginPage();

      if (Device.RuntimePlatform == Device.iOS)
      {
        // On iOS a swipe cannot reveal the menu; it still opens when IsPresented is set.
        this.IsGestureEnabled = false;
      }
    }

    public void ApplyThemeColors()
    {
      if (this._mainTabbedPage != null)
      {
        this._mainTabbedPage.ApplyThemeColors();
      }
    }

    /// <summary>
    /// Going to Login first resets every tab to its root, so the tabs do not reopen on deep pages
    /// after signing in again.
    /// </summary>
    public async Task NavigateTo(AppPage apppage)
    {
      switch (apppage)
      {
        case AppPage.Login:
          {
            if (_mainTabbedPage != null)
            {
              await _mainTabbedPage.PopAllTabsToRoot();
            }
            await this.NavigateToLoginPage();
          }
          break;
        case AppPage.Rates: await this.NavigateToRatesPage(); break;
        case AppPage.Chart:
        case AppPage.Positions:
        case AppPage.History: this.NavigateToTab(apppage); break;
        case AppPage.Deposits: this.NavigateToDepositsPage(); break;
        case AppPage.Account: this.NavigateToAccountPage(); break;
        case AppPage.Settings: this.NavigateToSettingsPage(); break;
      }

      // https://forums.xamarin.com/discussion/100528/android-hamburger-menu-is-repeatedly-shown
      if (Device.RuntimePlatform == Device.Android) { await Task.Delay(100); }
      // Runs after every case, including values the switch does not match, so the menu always
      // closes.
      this.IsPresented = false;
    }

    /// <summary>
    /// Selects the requested tab on the shared tabbed page before making it the detail.
    /// </summary>
    private void NavigateToTab(AppPage apppage)
    {
      if (this._mainTabbedPage == null) { this._mainTabbedPage = new MainTabbedPage(); }
      _mainTabbedPage.NavigateTo(apppage);
      this.Detail = this._mainTabbedPage;
    }

    /// <summary>
    /// Outside demo mode, Rates is a tab. Any cached standalone rates page is popped to root, and
    /// its root page's binding context is disposed if disposable. The page is then dropped, so a
    /// later demo-mode visit builds a new one.
    /// </summary>
    private async Task NavigateToRatesPage()
    {
      if (!App.Server.DemoMode)
      {
        if (_ratesPage != null)
        {
          var _navPage = (NavigationPage)_ratesPage;
          // The rest of this method runs once the pop completes.
          await _navPage.PopToRootAsync();
          if (_navPage.CurrentPage.BindingContext is IDisposable _disposable) { _disposable.Dispose(); }
          _ratesPage = null;
        }
        this.NavigateToTab(AppPage.Rates);
        return;
      }

      if (this._ratesPage == null) { this._ratesPage = new NavigationPage(new RatesPage()); }
      // Colors are set on every visit so a theme change made after the page was cached still
      // shows.
      _ratesPage.SetValue(NavigationPage.BarBackgroundColorProperty, App.Theme.NavigationBarBackgroundColor);
      _ratesPage.SetValue(NavigationPage.BarTextColorProperty, App.Theme.NavigationBarTextColor);
      this.Detail = _ratesPage;
    }

    private void NavigateToDepositsPage()
    {
      if (this._depositsPage == null) { this._depositsPage = new NavigationPage(new HistoryDepositsPage()); }
      _depositsPage.SetValue(NavigationPage.BarBackgroundColorProperty, App.Theme.NavigationBarBackgroundColor);
      _depositsPage.SetValue(NavigationPage.BarTextColorProperty, App.Theme.NavigationBarTextColor);
      this.Detail = _depositsPage;
    }

    private void NavigateToAccountPage()
    {
      if (this._accountPage == null) { this._accountPage = new NavigationPage(new AccountPage()); }
      _accountPage.SetValue(NavigationPage.BarBackgroundColorProperty, App.Theme.NavigationBarBackgroundColor);
      _accountPage.SetValue(NavigationPage.BarTextColorProperty, App.Theme.NavigationBarTextColor);
      this.Detail = _accountPage;
    }

    private void NavigateToSettingsPage()
    {
      if (this._settingsPage == null) { this._settingsPage = new NavigationPage(new SettingsPage()); }
      _settingsPage.SetValue(NavigationPage.BarBackgroundColorProperty, App.Theme.NavigationBarBackgroundColor);
      _settingsPage.SetValue(NavigationPage.BarTextColorProperty, App.Theme.NavigationBarTextColor);
      this.Detail = _settingsPage;
    }

    private async Task NavigateToLoginPage()
    {
      // With a null logins list, a new single-login page is built each time and never cached.
      if (App.Settings.LoginsSettings.Logins == null)
      {
        var _loginNewPage = new NavigationPage(new LoginPage());
        _loginNewPage.SetValue(NavigationPage.BarBackgroundColorProperty, App.Theme.NavigationBarBackgroundColor);
        _loginNewPage.SetValue(NavigationPage.BarTextColorProperty, App.Theme.NavigationBarTextColor);
        this.Detail = _loginNewPage;
        return;
      }

      if (this._loginPage == null)
      {
        this._loginPage = new NavigationPage(new LoginsPage());
      }
      else
      {
        // Returns the reused logins page to its list, rather than a deeper page left from an
        // earlier visit.
        await ((NavigationPage)_loginPage).PopToRootAsync();
      }
      _loginPage.SetValue(NavigationPage.BarBackgroundColorProperty, App.Theme.NavigationBarBackgroundColor);
      _loginPage.SetValue(NavigationPage.BarTextColorProperty, App.Theme.NavigationBarTextColor);
      this.Detail = _loginPage;
    }
  }
}
