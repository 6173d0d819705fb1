// Stand-in for WPFLocalizeExtension's LocalizeDictionary: the application's one UI culture; setting it sets
// the current thread's culture and UI culture, as the library does by default.
using System.Globalization;
using System.Threading;

namespace WPFLocalizeExtension.Engine
{
    public class LocalizeDictionary
    {
        private CultureInfo _culture = CultureInfo.CurrentUICulture;

        public static LocalizeDictionary Instance { get; } = new LocalizeDictionary();

        public CultureInfo Culture
        {
            get { return _culture; }
            set
            {
                _culture = value;
                Thread.CurrentThread.CurrentCulture = value;
                Thread.CurrentThread.CurrentUICulture = value;
            }
        }
    }
}
