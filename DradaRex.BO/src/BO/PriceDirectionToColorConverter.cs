namespace DradaRex.BO
{
	using System;
	using System.Globalization;
	using Xamarin.Forms;

	/// <summary>
	/// The symbol's last move (1 up, -1 down, 0 none) as the theme's up, down or main text colour.
	/// </summary>
	public class PriceDirectionToColorConverter : IValueConverter
	{
		public object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
		{
			if (value is int direction)
			{
				if (direction > 0)
				{
					return App.Theme.UpColor;
				}
				if (direction < 0)
				{
					return App.Theme.DownColor;
				}
			}

			// else
			return App.Theme.MainTextColor;
		}

		public object ConvertBack(Object value, Type targetType, Object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
