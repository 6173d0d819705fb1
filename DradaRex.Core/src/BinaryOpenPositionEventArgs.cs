/*
 * Carries a single BinaryPositionInfo answering one request; unlike the list types beside it, this
 * response holds one position rather than an array.
 */
namespace DradaRex.Core {
    public class BinaryOpenPositionEventArgs : ResponseEventArgs {
        private BinaryPositionInfo _position;

        public BinaryOpenPositionEventArgs(long requestId, BinaryPositionInfo position)
            : base(requestId) {
            _position = position;
        }

        public BinaryPositionInfo Position { get { return _position; } }
    }
}
