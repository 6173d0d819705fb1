/*
 * Produces display text for a PositionOpenParam or a raw value. The parameter is first unwrapped
 * into its Value and ValueFormat. The value is then checked in this order: a game type becomes a
 * localized pair, expiration info becomes a period description, a string is returned as is, and a
 * decimal, double or int is formatted.
 */
namespace DradaRex.BO
{
	using System;
	using System.Globalization;
	using DradaRex.BO.Localization;
	using DradaRex.Core;
	using DradaRex.Trade.Models;
	using Xamarin.Forms;

	public class PositionOpenParamValueToTextConverter : IValueConverter
	{
		public object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
		{
		    string format = null;
		    if (value is PositionOpenParam positionOpenParam)
		    {
		        value = positionOpenParam.Value;
		        format = positionOpenParam.ValueFormat;
            }

		    // A BinaryGameType outside the three listed cases matches none of the later checks and
		    // ends as null.
		    if (value is BinaryGameType gameType)
		    {
				switch (gameType)
				{
					case BinaryGameType.UpDown:
						return LocaleStrings.GEN_UP + "/" + LocaleStrings.GEN_DOWN;

					case BinaryGameType.EvenOdd:
						return LocaleStrings.GEN_EVEN + "/" + LocaleStrings.GEN_ODD;

					case BinaryGameType.BigSmall:
						return LocaleStrings.GEN_BIG + "/" + LocaleStrings.GEN_SMALL;
				}
			}

			if (value is BinaryExpirationInfo expirationInfo)
			{
				return Utils.GetPeriodDescription(expirationInfo.PeriodSeconds);
            }

		    if (value is string s)
		    {
		        return s;
		    }

		    if (value is decimal d)
		    {
		        // A null format becomes "", which gives general formatting. With "N2", 3.5m
		        // becomes "3.50". The current thread culture is used, not the culture argument.
		        return d.ToString(format ?? "");
		    }

		    if (value is double dbl)
		    {
		        return dbl.ToString(format ?? "");
		    }

		    if (value is int i)
		    {
		        return i.ToString(format ?? "");
		    }

		    // Else
		    return null;

        }

		public object ConvertBack(Object value, Type targetType, Object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
