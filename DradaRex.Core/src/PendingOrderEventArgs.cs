/*
 * Reports a pending-order response in one of two shapes: the PendingOrderInfo itself, or only a
 * dealer request id.
 */
namespace DradaRex.Core {
    public class PendingOrderEventArgs : ResponseEventArgs {
        private PendingOrderInfo _pendingOrder;
        private long _dealerRequestId;

        /// <summary>
        /// _dealerRequestId is never set here, so it keeps its default of 0.
        /// </summary>
        public PendingOrderEventArgs(long requestId, PendingOrderInfo pendingOrder) : base(requestId) {
            _pendingOrder = pendingOrder;
        }

        /// <summary>
        /// PendingOrder stays null; only the dealer request id is meaningful.
        /// </summary>
        public PendingOrderEventArgs(long requestId, long dealerRequestId) : base(requestId) {
            _pendingOrder = null;
            _dealerRequestId = dealerRequestId;
        }

        public PendingOrderInfo PendingOrder { get { return _pendingOrder; } }
        public long DealerRequestId { get { return _dealerRequestId; } }
    }
}
