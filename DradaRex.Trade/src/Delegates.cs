/*
 * Declares the callback signatures that the trade layer uses to deliver asynchronous results: most
 * pass the result items and an ErrorEventArgs together, and the first two carry only response or
 * error arguments. Binary handlers receive positions, pending orders, closed trades, instrument
 * info or expiration arrays.
 */
using DradaRex.Core;
using DradaRex.Trade.Models;

namespace DradaRex.Trade
{
    public delegate void ResponseHandler(ResponseEventArgs e);
    /// <summary>
    /// Signals only completion or failure, with no result object.
    /// </summary>
    public delegate void SuccessOrFailHandler(ErrorEventArgs e);

    public delegate void ResponseBinaryOpenPositionHandler(BinaryPosition position, ErrorEventArgs e);
    public delegate void ResponseBinaryOpenPendingOrderHandler(BinaryPendingOrder pendingOrder, ErrorEventArgs e);
    public delegate void ResponseClosedTradesHandler(TradeItem[] trades, ErrorEventArgs e);
    public delegate void ResponseBinaryClosedPositionsHandler(BinaryPosition[] positions, ErrorEventArgs e);
    public delegate void ResponseBinaryInstrumentAndBinaryExpirationInfoHandler(BinaryInstrumentInfo instrument, BinaryExpirationInfo[] expirations, ErrorEventArgs e);
    public delegate void ResponseBinaryInstrumentHandler(BinaryInstrumentInfo instrument, ErrorEventArgs e);
    public delegate void ResponseBinaryExpirationInfoHandler(BinaryExpirationInfo[] expirations, ErrorEventArgs e);
}
