/*
 * Holds a theme's colours as settable auto-properties, grouped by the part of the screen they
 * paint: navigation bar, tab bar, segmented control, text, entries, trade states, chart price
 * lines and the trade chart grid and bars. The converters shown elsewhere read UpColor, DownColor,
 * DrawColor and MainTextColor from App.Theme to colour profits, position results and price moves.
 */
using Xamarin.Forms;

namespace DradaRex.BO
{
    /// <summary>
    /// UI Theme colours, set by each theme's constructor and read through Theme
    /// </summary>
    public partial class ThemeBase
    {
        public Color PageBackgroundColor { get; set; }

        public Color NavigationBarBackgroundColor { get; set; }
        public Color NavigationBarTextColor { get; set; }

        public Color TabBarBackgroundColor { get; set; }
        public Color TabBarTextColor { get; set; }
        public Color TabUnselectedColor { get; set; }
        public Color TabSelectedColor { get; set; }

        public Color SegmentedControlTintColor { get; set; }
        public Color SegmentedControlBackgroundColor { get; set; }
        public Color SegmentedControlSelectedTextColor { get; set; }

        /// <summary>
        /// MainTextColor is also the fallback for a live position and for a price that has not
        /// moved.
        /// </summary>
        public Color MainTextColor { get; set; }
        public Color DetailsTextColor { get; set; }
        public Color ValueTextColor { get; set; }
        public Color UpButtonTextColor { get; set; }
        public Color DownButtonTextColor { get; set; }
        public Color MenuButtonTextColor { get; set; }

        public Color EntryBorderColor { get; set; }

        /// <summary>
        /// A gain, a won position and a rising price use UpColor; a loss, a lost position and a
        /// falling price use DownColor; DrawColor marks zero profit and a drawn position.
        /// </summary>
        public Color UpColor { get; set; }
        public Color DownColor { get; set; }
        public Color DrawColor { get; set; }
        public Color SelectedItemBackgroundColor { get; set; }

        public Color OpenPriceLineColor { get; set; }
        public Color StopLossLineColor { get; set; }
        public Color TakeProfitLineColor { get; set; }

        public Color TradeChartGridColor { get; set; }
        public Color TradeChartGridValuesColor { get; set; }
        public Color TradeChartBarColorUp { get; set; }
        public Color TradeChartBarColorDown { get; set; }
    }
}
