/*
 * Builds a one-line summary of symbol, command and volume, separated by two spaces. For binary
 * pending orders, positions and rollers, the command text is used as returned and the volume uses
 * TradeManager.MoneyFormat. Forex positions and orders upper-case the command and show the volume
 * with "N2". A value that is not a TradeItem becomes null through the as cast and matches no
 * branch.
 */
using DradaRex.Trade.Models;
using System;
using System.Globalization;
using Xamarin.Forms;

namespace DradaRex.BO
{
    public class TradeItemToDetailsTextConverter : IValueConverter
    {
        public object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            TradeItem tradeItem = value as TradeItem;
            if (tradeItem is BinaryPendingOrder pendingOrder)
            {
                // The binary branches read App.Controller.TradeManager, so Controller must be set
                // before these items are displayed.
                return $"{tradeItem.Symbol}  {Utils.GetCommandText(tradeItem.Command)}  {tradeItem.Volume.ToString(App.Controller.TradeManager.MoneyFormat)}"; 
            }
            if (tradeItem is BinaryPosition position)
            {
                return $"{tradeItem.Symbol}  {Utils.GetCommandText(tradeItem.Command)}  {tradeItem.Volume.ToString(App.Controller.TradeManager.MoneyFormat)}";
            }
            if (tradeItem is BinaryPositionRoller binaryPositionRoller)
            {
                return $"{tradeItem.Symbol}  {Utils.GetCommandText(tradeItem.Command)}  {tradeItem.Volume.ToString(App.Controller.TradeManager.MoneyFormat)}";
            }
            if (tradeItem is ForexPosition forexPosition)
            {
                // The fixed "N2" format shows a volume of 0.1 as "0.10".
                return $"{tradeItem.Symbol}  {Utils.GetCommandText(tradeItem.Command).ToUpper()}  {tradeItem.Volume.ToString("N2")}";
            }
            if (tradeItem is ForexPendingOrder forexPendingOrder)
            {
                return $"{tradeItem.Symbol}  {Utils.GetCommandText(tradeItem.Command).ToUpper()}  {tradeItem.Volume.ToString("N2")}";
            }
            return null;
        }

        public object ConvertBack(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
