/*
 * Base for every per-request response argument: it fixes a request id at construction and exposes
 * it read-only to GotResponse listeners.
 */
using System;

namespace DradaRex.Core {
    /// <summary>
    /// TradeBase's Request methods return long, matching the type of RequestId carried by every
    /// GotResponse argument.
    /// </summary>
    public abstract class ResponseEventArgs : EventArgs {
        private long _requestId;
        public ResponseEventArgs(long requestId) {
            _requestId = requestId;
        }
        public long RequestId { get { return _requestId; } }
    }
}
