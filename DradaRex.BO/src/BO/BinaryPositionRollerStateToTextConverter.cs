namespace DradaRex.BO
{
	using System;
	using System.Globalization;
	using DradaRex.BO.Localization;
	using DradaRex.Core;
	using Xamarin.Forms;

	/// <summary>
	/// A roller's last process error: none shows it running, an error shows its description.
	/// </summary>
	public class BinaryPositionRollerStateToTextConverter : IValueConverter
	{
		public object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
		{
			if (value is ErrorEventArgs error)
			{
				return error.GetErrorDescription();
			}

			// else
			return LocaleStrings.GEN_Running;
		}

		public object ConvertBack(Object value, Type targetType, Object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
