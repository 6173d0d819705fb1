namespace DradaRex.BO
{
	using System;
	using System.Globalization;
	using DradaRex.BO.Localization;
	using DradaRex.Core;
	using Xamarin.Forms;

	/// <summary>
	/// A closed position shows its result; a live one shows no text, so the countdown shows
	/// instead.
	/// </summary>
	public class BinaryPositionStatusToTextConverter : IValueConverter
	{
		public object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
		{
			if (value is BinaryPositionStatus status)
			{
				switch (status)
				{
					case BinaryPositionStatus.WIN:
						return LocaleStrings.GEN_WIN;

					case BinaryPositionStatus.LOSS:
						return LocaleStrings.GEN_LOSS;

					case BinaryPositionStatus.DRAW:
						return LocaleStrings.GEN_DRAW;
				}
			}

			// else
			return string.Empty;
		}

		public object ConvertBack(Object value, Type targetType, Object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
