/*
 * Carries the array of binary pending orders returned for one request. The array reference is
 * stored and returned as passed, so callers share it.
 */
namespace DradaRex.Core
{
    public class BinaryPendingOrdersEventArgs : ResponseEventArgs
    {
        private BinaryPendingOrderInfo[] _pendingOrders;

        public BinaryPendingOrdersEventArgs(long requestId, BinaryPendingOrderInfo[] pendingOrders) : base(requestId)
        {
            _pendingOrders = pendingOrders;
        }

        public BinaryPendingOrderInfo[] PendingOrders
        {
            get { return _pendingOrders; }
        }
    }
}
