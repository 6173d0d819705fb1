/*
 * A view that carries only two bindable values, a foreground colour and a source string, with no
 * drawing or layout code of its own.
 */
using Xamarin.Forms;

namespace DradaRex.BO.Controls
{
    public class IconView : View
    {
        /// <summary>
        /// No default value is given, so both properties start at their type's default.
        /// </summary>
        public static readonly BindableProperty ForegroundProperty = BindableProperty.Create(nameof(Foreground),
          typeof(Color),
          typeof(IconView));

        public static readonly BindableProperty SourceProperty = BindableProperty.Create(nameof(Source),
            typeof(string),
            typeof(IconView));

        public Color Foreground
        {
            get { return (Color)GetValue(ForegroundProperty); }
            set { SetValue(ForegroundProperty, value); }
        }

        public string Source
        {
            get { return (string)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }
    }
}
