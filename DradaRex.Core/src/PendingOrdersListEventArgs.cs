/*
 * Carries the pending orders answering one request; the PendingOrderInfo array is stored by
 * reference and returned unchanged.
 */
namespace DradaRex.Core {
    public class PendingOrdersListEventArgs : ResponseEventArgs {
        private PendingOrderInfo[] _pendingOrders;

        public PendingOrdersListEventArgs(long requestId, PendingOrderInfo[] pendingOrders) : base(requestId) {
            _pendingOrders = pendingOrders;
        }

        public PendingOrderInfo[] PendingOrders { get { return _pendingOrders; } }
    }
}
