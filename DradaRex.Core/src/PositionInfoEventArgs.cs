namespace DradaRex.Core {
    /// <summary>
    /// Carries the open positions returned for a positions request.
    /// </summary>
    public class PositionInfoEventArgs : ResponseEventArgs {
        private PositionInfo[] _positions;

        public PositionInfoEventArgs(long requestId, PositionInfo[] positions) : base(requestId) {
            _positions = positions;
        }

        public PositionInfo[] Positions { get { return _positions; } }
    }
}
