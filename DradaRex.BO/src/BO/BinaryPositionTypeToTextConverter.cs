/*
 * Turns a TradeCommand into a localized label for UP, DOWN, BIG, SMALL, EVEN and ODD. A value that
 * is not a TradeCommand, including null, yields null. ConvertBack throws, so the binding can only
 * be one-way.
 */
namespace DradaRex.BO
{
	using System;
	using System.Globalization;
	using DradaRex.BO.Localization;
	using DradaRex.Core;
	using Xamarin.Forms;

	public class BinaryPositionTypeToTextConverter : IValueConverter
	{
		public object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
		{
			if (value is TradeCommand)
			{
				TradeCommand posType = (TradeCommand)value;
				switch (posType)
				{
					case TradeCommand.UP:
						return LocaleStrings.GEN_UP;

					case TradeCommand.DOWN:
						return LocaleStrings.GEN_DOWN;

					case TradeCommand.BIG:
						return LocaleStrings.GEN_BIG;

					case TradeCommand.SMALL:
						return LocaleStrings.GEN_SMALL;

					case TradeCommand.EVEN:
						return LocaleStrings.GEN_EVEN;

					case TradeCommand.ODD:
						return LocaleStrings.GEN_ODD;

					// Any other TradeCommand member falls back to its enum identifier, which is
					// not localized.
					default:
						return posType.ToString();
				}
			}

			// else
			return null;
		}

		public object ConvertBack(Object value, Type targetType, Object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
