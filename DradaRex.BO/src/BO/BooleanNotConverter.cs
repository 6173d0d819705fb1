namespace DradaRex.BO
{
	using System;
	using System.Globalization;
	using Xamarin.Forms;

	/// <summary>
	/// Inverts a boolean, e.g. to show the "list is empty" text while the list is hidden.
	/// </summary>
	public class BooleanNotConverter : IValueConverter
	{
		public object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
		{
			return !(value is bool b && b);
		}

		public object ConvertBack(Object value, Type targetType, Object parameter, CultureInfo culture)
		{
			return !(value is bool b && b);
		}
	}
}
