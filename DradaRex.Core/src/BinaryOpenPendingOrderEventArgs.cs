/*
 * Carries the binary pending order that the server returned for one request, plus the request id
 * handed to the ResponseEventArgs base.
 */
namespace DradaRex.Core
{
    public class BinaryOpenPendingOrderEventArgs : ResponseEventArgs
    {
        private BinaryPendingOrderInfo _pendingOrder;

        public BinaryOpenPendingOrderEventArgs(long requestId, BinaryPendingOrderInfo pendingOrder) : base(requestId)
        {
            _pendingOrder = pendingOrder;
        }

        public BinaryPendingOrderInfo PendingOrder
        {
            get { return _pendingOrder; }
        }
    }
}
