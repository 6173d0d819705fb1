namespace DradaRex.BO
{
	using System;
	using System.Globalization;
	using Xamarin.Forms;

	/// <summary>
	/// Shows a money amount in the trade manager's money format; anything else is shown as is.
	/// </summary>
	public class MoneyToTextConverter : IValueConverter
	{
		public object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
		{
			if (value is decimal money)
			{
				return money.ToString(App.Controller?.TradeManager?.MoneyFormat ?? "N2");
			}

			// else
			return value?.ToString();
		}

		public object ConvertBack(Object value, Type targetType, Object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
