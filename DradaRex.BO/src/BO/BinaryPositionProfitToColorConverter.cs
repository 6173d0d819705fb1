namespace DradaRex.BO
{
	using System;
	using System.Globalization;
	using Xamarin.Forms;

	/// <summary>
	/// A gain takes the theme's up colour, a loss its down colour, zero or a non-decimal value its
	/// draw colour.
	/// </summary>
	public class BinaryPositionProfitToColorConverter : IValueConverter
	{
		public object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
		{
			if (value is decimal profit)
			{
				if (profit > decimal.Zero)
				{
					return App.Theme.UpColor;
				}
				if (profit < decimal.Zero)
				{
					return App.Theme.DownColor;
				}
			}

			// else
			return App.Theme.DrawColor;
		}

		public object ConvertBack(Object value, Type targetType, Object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
