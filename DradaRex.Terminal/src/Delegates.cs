using DradaRex.Core;
using DradaRex.Terminal.Model;

namespace DradaRex.Terminal
{
    /// <summary>
    /// Forex replies: the server's order info, the dealer request id of the last interim reply
    /// (0 when the dealer took no part), and the failure text, null on success.
    /// </summary>
    public delegate void OpenOrderHandler(PositionInfo positionInfo, long dealerRequestId, string failReason);
    public delegate void CloseOrderHandler(PositionInfo positionInfo, long dealerRequestId, string failReason);
    public delegate void UpdatePositionHandler(PositionInfo positionInfo, long dealerRequestId, string failReason);
    public delegate void PendingOrderHandler(PendingOrderInfo pendingOrderInfo, long dealerRequestId, string failReason);

    /// <summary>
    /// Called when the dealer proposes other prices for a pending forex request.
    /// </summary>
    public delegate void DealerProposalHandler(DealerProposalEventArgs proposal);

    /// <summary>
    /// Other replies carry their result and the error, null on success.
    /// </summary>
    public delegate void SuccessOrFailHandler(ErrorEventArgs error);
    public delegate void BinaryOpenPositionHandler(BinaryPosition position, ErrorEventArgs error);
    public delegate void BinaryExpirationInfoHandler(BinaryExpirationInfo[] expirations, ErrorEventArgs error);
    public delegate void BinaryInstrumentInfoHandler(BinaryInstrumentInfo instrument, ErrorEventArgs error);
    public delegate void MatLogHandler(MatLogItem[] logItems, ErrorEventArgs error);

    /// <summary>
    /// Gets the bars, or null when the request failed.
    /// </summary>
    public delegate void QuotationHistoryHandler(QuotationInfo[] quotations);
}
