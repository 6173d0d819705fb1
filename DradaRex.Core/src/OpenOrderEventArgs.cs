/*
 * Reports an open-order response in one of two shapes: an opened PositionInfo, or only a dealer
 * request id.
 */
namespace DradaRex.Core {
    public class OpenOrderEventArgs : ResponseEventArgs {
        private PositionInfo _position;
        private long _dealerRequestId;

        /// <summary>
        /// Sets DealerRequestId to 0 explicitly, so a nonzero value marks the second form.
        /// </summary>
        public OpenOrderEventArgs(long requestId, PositionInfo position) : base(requestId) {
            _position = position;
            _dealerRequestId = 0;
        }

        /// <summary>
        /// Position stays null here; only the dealer request id is carried.
        /// </summary>
        public OpenOrderEventArgs(long requestId, long dealerRequestId) : base(requestId) {
            _position = null;
            _dealerRequestId = dealerRequestId;
        }

        public PositionInfo Position { get { return _position; } }
        public long DealerRequestId { get { return _dealerRequestId; } }
    }
}
