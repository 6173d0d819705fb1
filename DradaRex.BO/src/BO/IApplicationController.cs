/*
 * Exposes the trade manager, dialog service, and display density and DPI.
 */
using Acr.UserDialogs;
using DradaRex.Trade;

namespace DradaRex.BO
{
	public interface IApplicationController
	{
		TradeManager TradeManager { get; }
		IUserDialogs UserDialogService { get; }
		float DisplayDensity { get; }
		float DisplayDpi { get; }
	}
}
