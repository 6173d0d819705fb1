/*
 * Carries the BinaryExpirationInfo entries answering one request, next to the request id kept by
 * ResponseEventArgs; the array is stored by reference, not copied.
 */
namespace DradaRex.Core {
    public class BinaryExpirationInfoEventArgs : ResponseEventArgs {
        private BinaryExpirationInfo[] _expirations;

        public BinaryExpirationInfoEventArgs(long requestId, BinaryExpirationInfo[] expirations)
            : base(requestId) {
            _expirations = expirations;
        }

        public BinaryExpirationInfo[] Expirations { get { return _expirations; } }
    }
}
