/*
 * Callback signatures for forex results: order, pending-order and history requests report the
 * affected item or quotations with an ErrorEventArgs. Order callbacks also pass the dealer request
 * id that produced the result.
 */
using DradaRex.Core;
using DradaRex.Trade.Models;

namespace DradaRex.Trade
{
    public delegate void ResponseOpenOrderHandler(ForexPosition position, long dealerRequestId, ErrorEventArgs e);
    public delegate void ResponseCloseOrderHandler(ForexPosition position, long dealerRequestId, ErrorEventArgs e);
    public delegate void ResponseUpdateOrderHandler(ForexPosition position, long dealerRequestId, ErrorEventArgs e);

    public delegate void ResponsePendingOrderHandler(ForexPendingOrder pendingOrder, long dealerRequestId, ErrorEventArgs e);
    public delegate void ResponseUpdatePendingOrderHandler(ForexPendingOrder pendingOrder, long dealerRequestId, ErrorEventArgs e);
    public delegate void ResponseRemovePendingOrderHandler(ForexPendingOrder pendingOrder, long dealerRequestId, ErrorEventArgs e);

    public delegate void ResponseQuotationHistoryHandler(QuotationInfo[] quotations, ErrorEventArgs e);
}
