/*
 * Picks a list cell template from the runtime type of the bound item. Binary positions and binary
 * pending orders get the binary template, and forex positions and pending orders get the forex
 * template. Both templates are set from outside through the two properties.
 */
using DradaRex.Trade.Models;
using Xamarin.Forms;

namespace DradaRex.BO.Controls
{
	public class TradeItemCellTemplateSelector : DataTemplateSelector
	{
		public DataTemplate BinaryTradeItemTemplate { get; set; }
		public DataTemplate ForexTradeItemTemplate { get; set; }

		protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
		{
			if (item is BinaryPosition binaryPosition)
			{
				return BinaryTradeItemTemplate;
			}

			if (item is BinaryPendingOrder binaryPendingOrder)
			{
				return BinaryTradeItemTemplate;
			}

			if (item is ForexPosition forexPosition)
			{
				return ForexTradeItemTemplate;
			}

			if (item is ForexPendingOrder forexPendingOrder)
			{
				return ForexTradeItemTemplate;
			}

			// Any other item type, and a null item, yields no template.
			return null;
		}
	}
}
