// Stand-in for Xceed.Wpf.Toolkit's DecimalUpDown: a decimal? Value kept between Minimum and Maximum, with the
// Increment and FormatString it would step and show by; shown as the text box of its base.
using System;
using System.Windows;

namespace Xceed.Wpf.Toolkit
{
    public class DecimalUpDown : UpDownBase<decimal?>
    {
        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register(
            "Minimum", typeof(decimal?), typeof(DecimalUpDown), new PropertyMetadata(decimal.MinValue, OnLimitChanged));

        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register(
            "Maximum", typeof(decimal?), typeof(DecimalUpDown), new PropertyMetadata(decimal.MaxValue, OnLimitChanged));

        public static readonly DependencyProperty IncrementProperty = DependencyProperty.Register(
            "Increment", typeof(decimal?), typeof(DecimalUpDown), new PropertyMetadata(1m));

        /// <summary>
        /// Stored only: the text box shows Value through a plain binding, so this format is never
        /// applied, unlike Xceed's control, which displays the value with it.
        /// </summary>
        public static readonly DependencyProperty FormatStringProperty = DependencyProperty.Register(
            "FormatString", typeof(string), typeof(DecimalUpDown), new PropertyMetadata(string.Empty));

        public decimal? Minimum
        {
            get { return (decimal?)GetValue(MinimumProperty); }
            set { SetValue(MinimumProperty, value); }
        }

        public decimal? Maximum
        {
            get { return (decimal?)GetValue(MaximumProperty); }
            set { SetValue(MaximumProperty, value); }
        }

        public decimal? Increment
        {
            get { return (decimal?)GetValue(IncrementProperty); }
            set { SetValue(IncrementProperty, value); }
        }

        public string FormatString
        {
            get { return (string)GetValue(FormatStringProperty); }
            set { SetValue(FormatStringProperty, value); }
        }

        protected override decimal? OnCoerceValue(decimal? value)
        {
            if (value == null)
                return null;
            if (Maximum.HasValue)
                value = Math.Min(value.Value, Maximum.Value);
            if (Minimum.HasValue)
                value = Math.Max(value.Value, Minimum.Value);
            return value;
        }

        private static void OnLimitChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            d.CoerceValue(ValueProperty);
        }
    }
}
