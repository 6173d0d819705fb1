/*
 * Supplies the app's colors and fonts from one of four fixed palettes. Each palette subclass fills
 * the ThemeBase properties in its constructor, Theme wraps whichever palette is current and
 * forwards every getter to it, and SetCurrent swaps the palette and raises change notifications so
 * bound views repaint. ThemeExtension lets XAML pull a single value from App.Theme when the markup
 * is loaded. Because Theme reads through to the palette on every get, nothing is copied when
 * switching, and the wrapped palette object is the only state the getters share.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using DradaRex.Trade;
using DradaRex.Trade.Models;
using Plugin.SimpleAudioPlayer;

namespace DradaRex.BO
{
    #region UI Theme
    /// <summary>
    /// Stable binding source: views bind to this object once, and switching palettes only replaces
    /// the wrapped ThemeBase, so existing bindings stay attached to the same instance.
    /// </summary>
    public class Theme : ModelBase
    {
        /// <summary>
        /// Starts as the Android dark palette, so every getter returns those values until
        /// SetCurrent is first called.
        /// </summary>
        ThemeBase _theme = new AndroidDarkTheme();
        /// <summary>
        /// Replaces the palette and then notifies each color property by name. The strings must
        /// match the property names exactly, and a color property added below needs a matching line
        /// here or its bindings keep the old value. IsDarkTheme and the four Font properties are
        /// not in this list, so bindings on them are not refreshed by a switch.
        /// </summary>
        public void SetCurrent(ThemeBase theme)
        {
            // Assigned before the notifications so that handlers reading the getters during
            // notification already see the new palette.
            _theme = theme;

            OnPropertyChanged("PageBackgroundColor");
            OnPropertyChanged("NavigationBarBackgroundColor");
            OnPropertyChanged("NavigationBarTextColor");
            OnPropertyChanged("TabBarBackgroundColor");
            OnPropertyChanged("TabBarTextColor");
            OnPropertyChanged("TabUnselectedColor");
            OnPropertyChanged("TabSelectedColor");
            OnPropertyChanged("SegmentedControlTintColor");
            OnPropertyChanged("SegmentedControlBackgroundColor");
            OnPropertyChanged("SegmentedControlSelectedTextColor");
            OnPropertyChanged("MainTextColor");
            OnPropertyChanged("DetailsTextColor");
            OnPropertyChanged("ValueTextColor");
            OnPropertyChanged("UpButtonTextColor");
            OnPropertyChanged("DownButtonTextColor");
            OnPropertyChanged("MenuButtonTextColor");
            OnPropertyChanged("EntryBorderColor");
            OnPropertyChanged("UpColor");
            OnPropertyChanged("DownColor");
            OnPropertyChanged("DrawColor");
            OnPropertyChanged("SelectedItemBackgroundColor");
            OnPropertyChanged("OpenPriceLineColor");
            OnPropertyChanged("StopLossLineColor");
            OnPropertyChanged("TakeProfitLineColor");
            OnPropertyChanged("TradeChartGridColor");
            OnPropertyChanged("TradeChartGridValuesColor");
            OnPropertyChanged("TradeChartBarColorUp");
            OnPropertyChanged("TradeChartBarColorDown");
        }

        /// <summary>
        /// Reads through to the palette like every getter, so it reflects a new palette at once but
        /// raises no change notification of its own.
        /// </summary>
        public bool IsDarkTheme { get { return _theme.IsDarkTheme; } }

        public Color PageBackgroundColor { get { return _theme.PageBackgroundColor; } }

        public Color NavigationBarBackgroundColor { get { return _theme.NavigationBarBackgroundColor; } }
        public Color NavigationBarTextColor { get { return _theme.NavigationBarTextColor; } }

        public Color TabBarBackgroundColor { get { return _theme.TabBarBackgroundColor; } }
        public Color TabBarTextColor { get { return _theme.TabBarTextColor; } }
        public Color TabUnselectedColor { get { return _theme.TabUnselectedColor; } }
        public Color TabSelectedColor { get { return _theme.TabSelectedColor; } }

        public Color SegmentedControlTintColor { get { return _theme.SegmentedControlTintColor; } }
        public Color SegmentedControlBackgroundColor { get { return _theme.SegmentedControlBackgroundColor; } }
        public Color SegmentedControlSelectedTextColor { get { return _theme.SegmentedControlSelectedTextColor; } }

        public Color MainTextColor { get { return _theme.MainTextColor; } }
        public Color DetailsTextColor { get { return _theme.DetailsTextColor; } }
        public Color ValueTextColor { get { return _theme.ValueTextColor; } }
        public Color UpButtonTextColor { get { return _theme.UpButtonTextColor; } }
        public Color DownButtonTextColor { get { return _theme.DownButtonTextColor; } }
        public Color MenuButtonTextColor { get { return _theme.MenuButtonTextColor; } }

        public Color EntryBorderColor { get { return _theme.EntryBorderColor; } }

        public Color UpColor { get { return _theme.UpColor; } }
        public Color DownColor { get { return _theme.DownColor; } }
        public Color DrawColor { get { return _theme.DrawColor; } }
        public Color SelectedItemBackgroundColor { get { return _theme.SelectedItemBackgroundColor; } }

        public Font MainTextFont { get { return _theme.MainTextFont; } }
        public Font DetailsTextFont { get { return _theme.DetailsTextFont; } }
        public Font HeaderTextFont { get { return _theme.HeaderTextFont; } }

        public Color OpenPriceLineColor { get { return _theme.OpenPriceLineColor; } }
        public Color StopLossLineColor { get { return _theme.StopLossLineColor; } }
        public Color TakeProfitLineColor { get { return _theme.TakeProfitLineColor; } }
        
        public Font TradeChartFont { get { return _theme.TradeChartFont; } }

        public Color TradeChartGridColor { get { return _theme.TradeChartGridColor; } }
        public Color TradeChartGridValuesColor { get { return _theme.TradeChartGridValuesColor; } }
        public Color TradeChartBarColorUp { get { return _theme.TradeChartBarColorUp; } }
        public Color TradeChartBarColorDown { get { return _theme.TradeChartBarColorDown; } }
    }

    /// <summary>
    /// UI Theme definitions
    /// </summary>
    public partial class ThemeBase
    {
        /// <summary>
        /// Set by each palette constructor; Theme exposes it through IsDarkTheme.
        /// </summary>
        public bool IsDarkTheme { get; set; }
        public Font MainTextFont { get; set; }
        public Font DetailsTextFont { get; set; }
        public Font HeaderTextFont { get; set; }
        /// <summary>
        /// Sized separately from the named-size system fonts: 14 on both iOS palettes and 18 on
        /// both Android ones.
        /// </summary>
        public Font TradeChartFont { get; set; }
    }

    /// <summary>
    /// Dark palette for iOS; its constructor is the only place values are set, so each new instance
    /// carries the same values apart from the OS-version check.
    /// </summary>
    public class iOSDarkTheme : ThemeBase
    {
        public iOSDarkTheme()
        {
            IsDarkTheme = true;

            PageBackgroundColor = Color.FromHex("#303030");

            NavigationBarBackgroundColor = Color.FromHex("#212121");
            NavigationBarTextColor = Color.White;

            TabBarBackgroundColor = Color.FromHex("#212121");
            TabBarTextColor = Color.White;
            TabUnselectedColor = Color.FromHex("#6D6D6D");
            TabSelectedColor = Color.White;

            SegmentedControlTintColor = Color.White;
            // On OS major version 13 or later the segmented control gets a gray background,
            // otherwise it stays transparent. The check runs once, when the palette is
            // constructed; for example version 12.4 has Major 12 and gets Transparent.
            SegmentedControlBackgroundColor = Xamarin.Essentials.DeviceInfo.Version.Major >= 13 ? Color.Gray : Color.Transparent;
            SegmentedControlSelectedTextColor = Color.Black;

            MainTextColor = Color.White;
            DetailsTextColor = Color.Gray;
            ValueTextColor = Color.FromHex("#1182FF");
            UpButtonTextColor = Color.White;
            DownButtonTextColor = Color.White;
            MenuButtonTextColor = Color.White;

            EntryBorderColor = Color.Transparent;

            UpColor = Color.Green;
            DownColor = Color.Red;
            DrawColor = Color.White;
            SelectedItemBackgroundColor = Color.FromHex("#1C1C1C");

            // The iOS palettes use one named size smaller than the Android palettes for each text
            // role: Small, Micro and Medium against Medium, Small and Large.
            MainTextFont = Font.SystemFontOfSize(NamedSize.Small);
            DetailsTextFont = Font.SystemFontOfSize(NamedSize.Micro);
            HeaderTextFont = Font.SystemFontOfSize(NamedSize.Medium);
            
            OpenPriceLineColor = Color.FromHex("#1182FF");
            StopLossLineColor = Color.Tomato;
            TakeProfitLineColor = Color.Navy;

            TradeChartFont = Font.OfSize("ArialMT", 14); // "ArialMT" for iOS, "Arial" for Android

            TradeChartGridColor = Color.FromHex("#505050");
            TradeChartGridValuesColor = Color.LightGray;
            TradeChartBarColorUp = Color.Green;
            TradeChartBarColorDown = Color.Red;
        }
    }

    /// <summary>
    /// Light iOS palette; backgrounds, text and chart grid colors change from the dark one, while
    /// the up and down colors stay green and red.
    /// </summary>
    public class iOSLightTheme : ThemeBase
    {
        public iOSLightTheme()
        {
            IsDarkTheme = false;

            PageBackgroundColor = Color.White;

            NavigationBarBackgroundColor = Color.FromHex("#F7F7F7");
            NavigationBarTextColor = Color.Black;

            TabBarBackgroundColor = Color.FromHex("#F7F7F7");
            TabBarTextColor = Color.FromHex("#007AFF");
            TabUnselectedColor = Color.LightGray;
            TabSelectedColor = Color.FromHex("#007AFF");

            SegmentedControlTintColor = Color.FromHex("#007AFF");
            SegmentedControlBackgroundColor = Color.Transparent;
            // Here the version check affects the selected segment text rather than the background:
            // the tint color on 13 and later, white below.
            SegmentedControlSelectedTextColor = Xamarin.Essentials.DeviceInfo.Version.Major >= 13 ? Color.FromHex("#007AFF") : Color.White;

            MainTextColor = Color.Black;
            DetailsTextColor = Color.Gray;
            ValueTextColor = Color.FromHex("#1182FF");
            UpButtonTextColor = Color.White;
            DownButtonTextColor = Color.White;
            MenuButtonTextColor = Color.FromHex("#007AFF");

            EntryBorderColor = Color.Transparent;

            UpColor = Color.Green;
            DownColor = Color.Red;
            DrawColor = Color.Black;
            SelectedItemBackgroundColor = Color.FromHex("#E5E5E5");

            MainTextFont = Font.SystemFontOfSize(NamedSize.Small);
            DetailsTextFont = Font.SystemFontOfSize(NamedSize.Micro);
            HeaderTextFont = Font.SystemFontOfSize(NamedSize.Medium);

            OpenPriceLineColor = Color.FromHex("#1182FF");
            StopLossLineColor = Color.Tomato;
            TakeProfitLineColor = Color.Navy;

            TradeChartFont = Font.OfSize("ArialMT", 14);

            TradeChartGridColor = Color.Gray;
            TradeChartGridValuesColor = Color.FromHex("#505050");
            TradeChartBarColorUp = Color.Green;
            TradeChartBarColorDown = Color.Red;
        }
    }

    /// <summary>
    /// Android dark palette, the one Theme starts with before any SetCurrent call.
    /// </summary>
    public class AndroidDarkTheme : ThemeBase
    {
        public AndroidDarkTheme()
        {
            IsDarkTheme = true;

            PageBackgroundColor = Color.FromHex("#303030");

            NavigationBarBackgroundColor = Color.FromHex("#212121");
            NavigationBarTextColor = Color.White;

            TabBarBackgroundColor = Color.FromHex("#212121");
            // Unlike the iOS dark palette, tab bar text is gray rather than white.
            TabBarTextColor = Color.Gray;
            TabUnselectedColor = Color.FromHex("#6D6D6D");
            TabSelectedColor = Color.White;

            SegmentedControlTintColor = Color.White;
            SegmentedControlBackgroundColor = Color.Transparent;
            SegmentedControlSelectedTextColor = Color.Black;

            MainTextColor = Color.White;
            DetailsTextColor = Color.Gray;
            // Values are white here instead of the blue used by both iOS palettes.
            ValueTextColor = Color.White;
            UpButtonTextColor = Color.White;
            DownButtonTextColor = Color.White;
            MenuButtonTextColor = Color.White;

            EntryBorderColor = Color.Transparent;

            UpColor = Color.Green;
            DownColor = Color.Red;
            DrawColor = Color.White;
            SelectedItemBackgroundColor = Color.FromHex("#1C1C1C");

            MainTextFont = Font.SystemFontOfSize(NamedSize.Medium);
            DetailsTextFont = Font.SystemFontOfSize(NamedSize.Small);
            HeaderTextFont = Font.SystemFontOfSize(NamedSize.Large);

            // Only this palette draws the open-price and take-profit lines in PaleGreen and
            // SkyBlue; the other three use the blue value and Navy.
            OpenPriceLineColor = Color.PaleGreen;
            StopLossLineColor = Color.Tomato;
            TakeProfitLineColor = Color.SkyBlue;

            // Larger chart font than iOS, 18 against 14.
            TradeChartFont = Font.OfSize("Arial", 18);

            TradeChartGridColor = Color.FromHex("#505050");
            TradeChartGridValuesColor = Color.LightGray;
            TradeChartBarColorUp = Color.Green;
            TradeChartBarColorDown = Color.Red;
        }
    }

    /// <summary>
    /// Android light palette; the only one whose EntryBorderColor is not Transparent.
    /// </summary>
    public class AndroidLightTheme : ThemeBase
    {
        public AndroidLightTheme()
        {
            IsDarkTheme = false;

            PageBackgroundColor = Color.White;
            NavigationBarBackgroundColor = Color.FromHex("#007AFF");
            NavigationBarTextColor = Color.FromHex("#F7F7F7");

            TabBarBackgroundColor = Color.FromHex("#F7F7F7");
            TabBarTextColor = Color.FromHex("#1D1D1D");
            TabUnselectedColor = Color.LightGray;
            TabSelectedColor = Color.FromHex("#007AFF");

            SegmentedControlTintColor = Color.Black;
            SegmentedControlBackgroundColor = Color.Transparent;
            SegmentedControlSelectedTextColor = Color.White;

            MainTextColor = Color.FromHex("#1D1D1D");
            DetailsTextColor = Color.FromHex("#6E6E6E");
            ValueTextColor = Color.FromHex("#1D1D1D");
            UpButtonTextColor = Color.White;
            DownButtonTextColor = Color.White;
            MenuButtonTextColor = Color.FromHex("#1D1D1D");

            EntryBorderColor = Color.Silver;

            UpColor = Color.Green;
            DownColor = Color.Red;
            DrawColor = Color.FromHex("#1D1D1D");
            SelectedItemBackgroundColor = Color.FromHex("#E5E5E5");

            MainTextFont = Font.SystemFontOfSize(NamedSize.Medium);
            DetailsTextFont = Font.SystemFontOfSize(NamedSize.Small);
            HeaderTextFont = Font.SystemFontOfSize(NamedSize.Large);

            OpenPriceLineColor = Color.FromHex("#1182FF");
            StopLossLineColor = Color.Tomato;
            TakeProfitLineColor = Color.Navy;

            TradeChartFont = Font.OfSize("Arial", 18);

            TradeChartGridColor = Color.Gray;
            TradeChartGridValuesColor = Color.FromHex("#505050");
            TradeChartBarColorUp = Color.Green;
            TradeChartBarColorDown = Color.Red;
        }
    }

    /// <summary>
    /// ContentProperty makes the unnamed argument in markup set ElementName, so XAML can write the
    /// property name directly inside the extension's braces.
    /// </summary>
    [ContentProperty("ElementName")]
    public class ThemeExtension : IMarkupExtension
    {
        public string ElementName { get; set; }

        /// <summary>
        /// Returns the value App.Theme holds when the XAML is loaded; it is a plain value, not a
        /// binding, so a later SetCurrent does not change elements set this way. Only the 13 names
        /// listed are recognised, matched case-sensitively, and any other name yields null.
        /// </summary>
        public object ProvideValue(IServiceProvider serviceProvider)
        {
            // A null name would also fall through the switch to the final null; the guard just
            // returns early.
            if (ElementName == null)
                return null;
            switch (ElementName)
            {
                case "MainTextColor": return App.Theme.MainTextColor;
                case "DetailsTextColor": return App.Theme.DetailsTextColor;
                case "ValueTextColor": return App.Theme.ValueTextColor;
                case "UpButtonTextColor": return App.Theme.UpButtonTextColor;
                case "DownButtonTextColor": return App.Theme.DownButtonTextColor;

                case "MainTextFont": return App.Theme.MainTextFont;
                case "DetailsTextFont": return App.Theme.DetailsTextFont;
                case "HeaderTextFont": return App.Theme.HeaderTextFont;

                case "TradeChartFont": return App.Theme.TradeChartFont;
                case "TradeChartGridColor": return App.Theme.TradeChartGridColor;
                case "TradeChartGridValuesColor": return App.Theme.TradeChartGridValuesColor;
                case "TradeChartBarColorUp": return App.Theme.TradeChartBarColorUp;
                case "TradeChartBarColorDown": return App.Theme.TradeChartBarColorDown;
            }
            return null;
        }
    }
    #endregion
}
