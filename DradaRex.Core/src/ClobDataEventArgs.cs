/*
 * Carries one key and its text data for a single request; both strings are stored as passed, with
 * no check for null or empty.
 */
namespace DradaRex.Core {
    public class ClobDataEventArgs : ResponseEventArgs {
        private string _key;
        private string _data;

        public ClobDataEventArgs(long requestId, string key, string data) : base(requestId) {
            _key = key;
            _data = data;
        }

        public string Key { get { return _key; } }
        public string Data { get { return _data; } }
    }
}
