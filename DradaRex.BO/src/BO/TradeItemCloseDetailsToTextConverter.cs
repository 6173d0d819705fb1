/*
 * Builds close-detail text. For a binary or forex position, MSG_PositionCloseDetails is filled
 * with the close time, formatted yyyy.MM.dd HH:mm:ss, as argument 0 and the close price, in the
 * position's own PriceFormat, as argument 1. A balance order gives its time followed by an
 * optional comment. Any other value gives null.
 */
using DradaRex.BO.Localization;
using DradaRex.Trade.Models;
using System;
using System.Globalization;
using Xamarin.Forms;

namespace DradaRex.BO
{
    public class TradeItemCloseDetailsToTextConverter : IValueConverter
    {
        public object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            if (value is BinaryPosition position)
            {
                return string.Format(LocaleStrings.MSG_PositionCloseDetails, position.CloseTime.ToString("yyyy.MM.dd HH:mm:ss"),
                                    position.ClosePrice.ToString(position.PriceFormat));
            }

            if (value is ForexPosition forexPosition)
            {
                return string.Format(LocaleStrings.MSG_PositionCloseDetails, forexPosition.CloseTime.ToString("yyyy.MM.dd HH:mm:ss"),
                                    forexPosition.ClosePrice.ToString(forexPosition.PriceFormat));
            }

            if (value is BalanceOrder balanceOrder)
            {
                string comment = balanceOrder.Comment;
                if (!string.IsNullOrEmpty(comment))
                {
                    comment = "  -  " + comment;
                }

                // A comment of "Deposit" appends "  -  Deposit" to the time. A null or empty
                // comment appends nothing.
                return $"{balanceOrder.Time.ToString("yyyy.MM.dd HH:mm:ss")}{comment ?? string.Empty}";
            }

            return null;
        }

        public object ConvertBack(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
