/*
 * Builds open-detail text by filling MSG_PositionOpenDetails with the open time, formatted
 * yyyy.MM.dd HH:mm:ss, as argument 0 and the open price, in the position's PriceFormat, as
 * argument 1. This applies to binary and forex positions only. Everything else, including balance
 * orders, gives null.
 */
using DradaRex.BO.Localization;
using DradaRex.Trade.Models;
using System;
using System.Globalization;
using Xamarin.Forms;

namespace DradaRex.BO
{
    public class TradeItemOpenDetailsToTextConverter : IValueConverter
    {
        public object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            if (value is BinaryPosition position)
            {
                return string.Format(LocaleStrings.MSG_PositionOpenDetails, position.OpenTime.ToString("yyyy.MM.dd HH:mm:ss"),
                                    position.OpenPrice.ToString(position.PriceFormat));
            }

            if (value is ForexPosition forexPosition)
            {
                return string.Format(LocaleStrings.MSG_PositionOpenDetails, forexPosition.OpenTime.ToString("yyyy.MM.dd HH:mm:ss"),
                                    forexPosition.OpenPrice.ToString(forexPosition.PriceFormat));
            }

            return null;
        }

        public object ConvertBack(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
