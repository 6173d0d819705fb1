/*
 * Builds the headline of a trade item. Positions and forex pending orders show "#" followed by
 * their Id, and binary pending orders add the localized pending-order label after the Id. A value
 * that is not a TradeItem gives null.
 */
using DradaRex.BO.Localization;
using DradaRex.Trade.Models;
using System;
using System.Globalization;
using Xamarin.Forms;

namespace DradaRex.BO
{
    public class TradeItemToMainTextConverter : IValueConverter
    {
        public object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            TradeItem tradeItem = value as TradeItem;
            if (tradeItem is BinaryPendingOrder pendingOrder)
            {
                return $"#{tradeItem.Id} {LocaleStrings.GEN_PendingOrder}";
            }
            if (tradeItem is BinaryPosition position)
            {
                return $"#{tradeItem.Id}";
            }
            if (tradeItem is BinaryPositionRoller binaryPositionRoller)
            {
                // A roller shows a description of its ExpirySeconds period instead of an Id.
                return $"{Utils.GetPeriodDescription((tradeItem as BinaryPositionRoller).ExpirySeconds)}";
            }
            if (tradeItem is ForexPosition forexPosition)
            {
                return $"#{tradeItem.Id}";
            }
            if (tradeItem is ForexPendingOrder forexPendingOrder)
            {
                return $"#{tradeItem.Id}";
            }

            return null;
        }

        public object ConvertBack(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
