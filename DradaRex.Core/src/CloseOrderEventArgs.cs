/*
 * Reports a close-order response in one of two shapes: a closed PositionInfo with its
 * CloseOrderResult, or only a dealer request id.
 */
namespace DradaRex.Core {
    public class CloseOrderEventArgs : ResponseEventArgs {
        private PositionInfo _position;
        private CloseOrderResult _closeOrderResult;
        private long _dealerRequestId;

        /// <summary>
        /// This form sets no dealer id, so DealerRequestId reads 0.
        /// </summary>
        public CloseOrderEventArgs(long requestId, PositionInfo position, CloseOrderResult closeOrderResult) : base(requestId) {
            _position = position;
            _closeOrderResult = closeOrderResult;
        }

        /// <summary>
        /// This form leaves Position null and CloseOrderResult at its default value; only
        /// DealerRequestId carries information.
        /// </summary>
        public CloseOrderEventArgs(long requestId, long dealerRequestId) : base(requestId) {
            _position = null;
            _dealerRequestId = dealerRequestId;
        }

        public PositionInfo Position { get { return _position; } }
        public CloseOrderResult CloseOrderResult { get { return _closeOrderResult; } }
        public long DealerRequestId { get { return _dealerRequestId; } }
    }
}
