/*
 * Carries the MatLogItem entries answering one request; the array is stored by reference and
 * returned unchanged.
 */
namespace DradaRex.Core {
    public class MatLogEventArgs : ResponseEventArgs {
        private MatLogItem[] _logItems;

        public MatLogEventArgs(long requestId, MatLogItem[] logItems)
            : base(requestId) {
            _logItems = logItems;
        }

        public MatLogItem[] LogItems { get { return _logItems; } }
    }
}
