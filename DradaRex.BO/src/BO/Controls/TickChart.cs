/*
 * Defines the settings of a tick line chart as bindable properties, plus HorizontalLine, the
 * description of one horizontal marker line. TickChart takes the values to plot as an
 * IEnumerable<double>, the marker lines as an IEnumerable<HorizontalLine>, a header, count and
 * precision settings, and grid and stroke styling, each with a default where one is given. It has
 * no drawing code itself. HorizontalLine raises notifications only when Value changes, so
 * observers hear about Value and not about its other properties.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace DradaRex.BO.Controls
{
    /// <summary>
    /// All members except Value are plain auto-properties, so changing them later raises no
    /// notification.
    /// </summary>
    public sealed class HorizontalLine : INotifyPropertyChanged
    {
        private double _value;

        public bool ShowAlways { get; set; }
        public double StrokeThickness { get; set; }
        public HorizontalLineValueDrawStyle ValueDrawStyle { get; set; }

        public double Value
        {
            get { return _value; }
            // Raises PropertyChanged on every set, even when the new value equals the old one.
            set
            {
                _value = value;
                this.OnPropertyChanged();
            }
        }

        public double ValueFontSize { get; set; }
        public string Header { get; set; }
        public double HeaderFontSize { get; set; }
        public HorizontalLineHeaderDrawStyle HeaderDrawStyle { get; set; }

        /// <summary>
        /// CallerMemberName fills in the calling property's name, so the Value setter reports
        /// "Value" without passing it.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }

    public class TickChart : View
    {
        /// <summary>
        /// This class adds no property-changed callbacks; a new value is only stored and announced
        /// through the standard BindableObject change notification.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable<double>), typeof(TickChart));
        public static readonly BindableProperty HorizontalLinesSourceProperty = BindableProperty.Create(nameof(HorizontalLinesSource), typeof(IEnumerable<HorizontalLine>), typeof(TickChart));
        public static readonly BindableProperty HeaderProperty = BindableProperty.Create(nameof(Header), typeof(string), typeof(TickChart));
        /// <summary>
        /// MaxValuesCount defaults to int.MaxValue and ValuesPrecision to 5; neither is checked for
        /// range here, so negative values are stored as given.
        /// </summary>
        public static readonly BindableProperty MaxValuesCountProperty = BindableProperty.Create(nameof(MaxValuesCount), typeof(int), typeof(TickChart), int.MaxValue);
        public static readonly BindableProperty ValuesPrecisionProperty = BindableProperty.Create(nameof(ValuesPrecision), typeof(int), typeof(TickChart), 5);

        /// <summary>
        /// Thickness arguments are left, top, right, bottom, so the default grid margin is 1 on
        /// three sides and 45 on the right.
        /// </summary>
        public static readonly BindableProperty GridMarginProperty = BindableProperty.Create(nameof(GridMargin), typeof(Thickness), typeof(TickChart), new Thickness(1, 1, 45, 1));
        /// <summary>
        /// Defaults for double properties are written as 30.0, 11.0 and 1.0 because
        /// BindableProperty.Create rejects a default whose type differs from the return type, and
        /// an int literal would box as int.
        /// </summary>
        public static readonly BindableProperty GridStepProperty = BindableProperty.Create(nameof(GridStep), typeof(double), typeof(TickChart), 30.0);
        public static readonly BindableProperty GridStrokeProperty = BindableProperty.Create(nameof(GridStroke), typeof(Color), typeof(TickChart), Color.Gray);
        public static readonly BindableProperty GridValuesForegroundProperty = BindableProperty.Create(nameof(GridValuesForeground), typeof(Color), typeof(TickChart), Color.Gray);
        public static readonly BindableProperty GridValuesFontSizeProperty = BindableProperty.Create(nameof(GridValuesFontSize), typeof(double), typeof(TickChart), 11.0);

        /// <summary>
        /// Grid lines and grid value text both default to gray, while the data stroke defaults to
        /// red with a width of 1.
        /// </summary>
        public static readonly BindableProperty StrokeProperty = BindableProperty.Create(nameof(Stroke), typeof(Color), typeof(TickChart), Color.Red);
        public static readonly BindableProperty StrokeWidthProperty = BindableProperty.Create(nameof(StrokeWidth), typeof(double), typeof(TickChart), 1.0);

        public TickChart()
        {
        }

        public IEnumerable<double> ItemsSource
        {
            get { return (IEnumerable<double>)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public IEnumerable<HorizontalLine> HorizontalLinesSource
        {
            get { return (IEnumerable<HorizontalLine>)GetValue(HorizontalLinesSourceProperty); }
            set { SetValue(HorizontalLinesSourceProperty, value); }
        }

        public string Header
        {
            get { return (string)GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        public int MaxValuesCount
        {
            get { return (int)GetValue(MaxValuesCountProperty); }
            set { SetValue(MaxValuesCountProperty, value); }
        }

        public int ValuesPrecision
        {
            get { return (int)GetValue(ValuesPrecisionProperty); }
            set { SetValue(ValuesPrecisionProperty, value); }
        }

        public Thickness GridMargin
        {
            get { return (Thickness)GetValue(GridMarginProperty); }
            set { SetValue(GridMarginProperty, value); }
        }

        public double GridStep
        {
            get { return (double)GetValue(GridStepProperty); }
            set { SetValue(GridStepProperty, value); }
        }

        public Color GridStroke
        {
            get { return (Color)GetValue(GridStrokeProperty); }
            set { SetValue(GridStrokeProperty, value); }
        }

        public Color GridValuesForeground
        {
            get { return (Color)GetValue(GridValuesForegroundProperty); }
            set { SetValue(GridValuesForegroundProperty, value); }
        }

        public double GridValuesFontSize
        {
            get { return (double)GetValue(GridValuesFontSizeProperty); }
            set { SetValue(GridValuesFontSizeProperty, value); }
        }

        public Color Stroke
        {
            get { return (Color)GetValue(StrokeProperty); }
            set { SetValue(StrokeProperty, value); }
        }

        public double StrokeWidth
        {
            get { return (double)GetValue(StrokeWidthProperty); }
            set { SetValue(StrokeWidthProperty, value); }
        }
    }
}
