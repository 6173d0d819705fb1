/*
 * Carries the BinaryPositionInfo array answering one request; the array reference is stored as
 * passed and exposed unchanged through Positions.
 */
namespace DradaRex.Core {
    public class BinaryPositionInfoEventArgs : ResponseEventArgs {
        private BinaryPositionInfo[] _positions;

        public BinaryPositionInfoEventArgs(long requestId, BinaryPositionInfo[] positions) : base(requestId) {
            _positions = positions;
        }
        public BinaryPositionInfo[] Positions { get { return _positions; } }
    }
}
