/*
 * Carries the operation history answering one request as an array of OperationInfo, whose entries
 * may be any of its subclasses.
 */
namespace DradaRex.Core {
    public class OperationHistoryEventArgs : ResponseEventArgs {
        private OperationInfo[] _operations;

        public OperationHistoryEventArgs(long requestId, OperationInfo[] operations) : base(requestId) {
            _operations = operations;
        }
        public OperationInfo[] Operations { get { return _operations; } }
    }
}
