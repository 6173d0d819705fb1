/*
 * Builds a test application around TestPage. It stores fresh UI settings and a theme in the static
 * App slots, and settings load before the theme is created. It then shows TestPage inside a
 * navigation page whose bar colours come from the theme, and keeps those colours in step by
 * listening to theme property changes.
 */
using System.ComponentModel;
using Xamarin.Forms;

using DradaRex.Trade;
using DradaRex.BO;

namespace DradaRex.GO
{
    public partial class AppTest : Xamarin.Forms.Application
    {
        public AppTest()
        {
            InitializeComponent();

            App.Settings = new Settings();
            App.Settings.LoadUISettings();

            App.Theme = new Theme();
            App.Theme.PropertyChanged += Theme_PropertyChanged;

            var navPage = new NavigationPage(new TestPage());
            navPage.BarBackgroundColor = App.Theme.NavigationBarBackgroundColor;
            navPage.BarTextColor = App.Theme.NavigationBarTextColor;

            MainPage = navPage;
        }

        /// <summary>
        /// Only the two navigation-bar colour properties are handled, and any other theme change is
        /// ignored. MainPage here is the NavigationPage set in the constructor, so the bindable bar
        /// properties apply to its bar.
        /// </summary>
        private void Theme_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Theme.NavigationBarBackgroundColor))
            {
                MainPage.SetValue(NavigationPage.BarBackgroundColorProperty, App.Theme.NavigationBarBackgroundColor);
            }
            else if (e.PropertyName == nameof(Theme.NavigationBarTextColor))
            {
                MainPage.SetValue(NavigationPage.BarTextColorProperty, App.Theme.NavigationBarTextColor);
            }
        }

        protected override void OnStart()
        {
        }

        protected override void OnSleep()
        {
        }

        protected override void OnResume()
        {
        }
    }
}
