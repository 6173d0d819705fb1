/*
 * Signals a request that succeeded with nothing to report beyond its request id.
 */
namespace DradaRex.Core {
    public class SuccessEventArgs : ResponseEventArgs {
        public SuccessEventArgs(long requestId) : base(requestId) {
        }
    }
}
