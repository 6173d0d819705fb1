/*
 * Formats a decimal, double or int price with the format string passed as the binding parameter,
 * or "N5" if none is given. For example, 1.2m becomes "1.20000". Strings pass through unchanged,
 * and anything else gives null. The current thread culture is used.
 */
namespace DradaRex.BO
{
	using System;
	using System.Globalization;
	using Xamarin.Forms;

	public class PriceToTextConverter : IValueConverter
	{
		public object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
		{
			string format = "N5";
			if(parameter is string)
			{
				format = (string)parameter;
			}

			if(value is decimal)
			{
				return ((decimal)value).ToString(format);
			}

			if(value is double)
			{
				return ((double)value).ToString(format);
			}

			if(value is int)
			{
				return ((int)value).ToString(format);
			}

			if(value is string)
			{
				return value;
			}

			return null;
		}

		public object ConvertBack(Object value, Type targetType, Object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
