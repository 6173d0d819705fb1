/*
 * Carries the list of keys answering one request; the string array is stored by reference and
 * returned unchanged.
 */
namespace DradaRex.Core {
    public class ClobsListEventArgs : ResponseEventArgs {
        private string[] _keys;

        public ClobsListEventArgs(long requestId, string[] keys)
            : base(requestId) {
            _keys = keys;
        }

        public string[] Keys { get { return _keys; } }
    }
}
