/*
 * Records a pending-order event as an OperationInfo entry: a PendingOrderResult paired with the
 * PendingOrderInfo it concerns, plus the inherited id and time.
 */
using System;

namespace DradaRex.Core {
    public class OperationPendingOrderInfo : OperationInfo {
        private PendingOrderResult _pendingOrderResult;
        private PendingOrderInfo _pendingOrderInfo;

        /// <summary>
        /// Fills the inherited _id and _time fields directly.
        /// </summary>
        public OperationPendingOrderInfo(long id, DateTime time, PendingOrderResult pendingOrderResult, PendingOrderInfo pendingOrderInfo) {
            _id = id;
            _time = time;
            _pendingOrderResult = pendingOrderResult;
            _pendingOrderInfo = pendingOrderInfo;
        }

        public PendingOrderResult PendingOrderResult { get { return _pendingOrderResult; } }
        public PendingOrderInfo PendingOrderInfo { get { return _pendingOrderInfo; } }
    }
}
