/*
 * A view that exposes five bindable properties for a round progress display: total, current and
 * left seconds, a text and the text colour. The three second counts are stored independently;
 * nothing here derives LeftSeconds from the other two or keeps any of them in range.
 */
using Xamarin.Forms;

namespace DradaRex.BO.Controls
{
    public class RoundProgress : View
    {
        /// <summary>
        /// These names are string literals rather than nameof, so renaming a CLR property also
        /// requires changing the matching literal, or bindings to it will not reach this property.
        /// </summary>
        public static readonly BindableProperty TotalSecondsProperty = BindableProperty.Create("TotalSeconds", typeof(int), typeof(RoundProgress));
        public static readonly BindableProperty CurrentSecondsProperty = BindableProperty.Create("CurrentSeconds", typeof(int), typeof(RoundProgress));
        public static readonly BindableProperty LeftSecondsProperty = BindableProperty.Create("LeftSeconds", typeof(int), typeof(RoundProgress));
        public static readonly BindableProperty TextProperty = BindableProperty.Create("Text", typeof(string), typeof(RoundProgress));
        /// <summary>
        /// Only the text colour has a default, white; the int properties start at 0 and Text at
        /// null.
        /// </summary>
        public static readonly BindableProperty TextForegroundProperty = BindableProperty.Create("TextForeground", typeof(Color), typeof(RoundProgress), Color.White);

        public RoundProgress()
        {
        }

        public int TotalSeconds
        {
            get { return (int)GetValue(TotalSecondsProperty); }
            set { SetValue(TotalSecondsProperty, value); }
        }

        public int CurrentSeconds
        {
            get { return (int)GetValue(CurrentSecondsProperty); }
            set { SetValue(CurrentSecondsProperty, value); }
        }

        public int LeftSeconds
        {
            get { return (int)GetValue(LeftSecondsProperty); }
            set { SetValue(LeftSecondsProperty, value); }
        }

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public Color TextForeground
        {
            get { return (Color)GetValue(TextForegroundProperty); }
            set { SetValue(TextForegroundProperty, value); }
        }
    }
}
