/*
 * Modal editor for a ChartSettings object: ShowDialog(settings) copies each brush color and flag
 * into a picker or checkbox, and only the OK handler writes the edited values back, so cancelling
 * leaves the settings unchanged. The object passed in is changed in place; no copy is returned.
 */
using System.Windows;

using DradaRex.Terminal.Model.Settings;

namespace DradaRex.Terminal.Windows {

    public partial class ChartPropertiesWindow : System.Windows.Window {

        /// <summary>
        /// Set only by ShowDialog(ChartSettings); opening the window through the parameterless
        /// ShowDialog leaves it null, and the OK handler would then throw.
        /// </summary>
        private ChartSettings _settings;

        public ChartPropertiesWindow() {
            InitializeComponent();
        }
        

        public bool? ShowDialog(ChartSettings settings) {
            _settings = settings;

            pickerBackground.SelectedColor = _settings.Background.Color;
            pickerForeground.SelectedColor = _settings.Foreground.Color;
            pickerPositiveBar.SelectedColor = _settings.PositiveBarBrush.Color;
            pickerPositiveBarBorder.SelectedColor = _settings.PositiveBarBorderBrush.Color;
            pickerNegativeBar.SelectedColor = _settings.NegativeBarBrush.Color;
            pickerNegativeBarBorder.SelectedColor = _settings.NegativeBarBorderBrush.Color;
            pickerGrid.SelectedColor = _settings.GridBrush.Color;
            pickerPriceLine.SelectedColor = _settings.PriceLineBrush.Color;
            pickerPriceLineText.SelectedColor = _settings.PriceLineTextBrush.Color;
            pickerTradeLine.SelectedColor = _settings.TradeLineBrush.Color;
            pickerTradeLineText.SelectedColor = _settings.TradeLineTextBrush.Color;
            checkboxShowPriceLine.IsChecked = _settings.ShowPriceLine;
            checkboxShowScroller.IsChecked = _settings.ShowScroller;
            checkboxAutoScroll.IsChecked = _settings.AutoScroll;

            // Blocks until a button handler sets DialogResult, which closes the window and becomes
            // this return value: true after OK, false after Cancel.
            return base.ShowDialog();
        }



        private void buttonOk_Click(object sender, RoutedEventArgs e) {
            // Assigns Color on the brush objects the settings already hold rather than replacing
            // them with new brushes.
            _settings.Background.Color = pickerBackground.SelectedColor;
            _settings.Foreground.Color = pickerForeground.SelectedColor;
            _settings.PositiveBarBrush.Color = pickerPositiveBar.SelectedColor;
            _settings.PositiveBarBorderBrush.Color = pickerPositiveBarBorder.SelectedColor;
            _settings.NegativeBarBrush.Color = pickerNegativeBar.SelectedColor;
            _settings.NegativeBarBorderBrush.Color = pickerNegativeBarBorder.SelectedColor;
            _settings.GridBrush.Color = pickerGrid.SelectedColor;
            _settings.PriceLineBrush.Color = pickerPriceLine.SelectedColor;
            _settings.PriceLineTextBrush.Color = pickerPriceLineText.SelectedColor;
            _settings.TradeLineBrush.Color = pickerTradeLine.SelectedColor;
            _settings.TradeLineTextBrush.Color = pickerTradeLineText.SelectedColor;
            // .Value requires each checkbox to be checked or unchecked; an indeterminate (null)
            // state would throw InvalidOperationException.
            _settings.ShowPriceLine = checkboxShowPriceLine.IsChecked.Value;
            _settings.ShowScroller = checkboxShowScroller.IsChecked.Value;
            _settings.AutoScroll = checkboxAutoScroll.IsChecked.Value;

            DialogResult = true;
        }

        private void buttonCancel_Click(object sender, RoutedEventArgs e) {
            DialogResult = false;
        }
    }
}
