/*
 * Carries an error message for one request plus a TradeError code that classifies it.
 */
using System;

namespace DradaRex.Core {
    public class ErrorEventArgs : ResponseEventArgs {
        private string _message;
        private TradeError _errorCode;

        /// <summary>
        /// Without an explicit code, ErrorCode falls back to TradeError.Unknown, so listeners
        /// always get a code to switch on.
        /// </summary>
        public ErrorEventArgs(long requestId, String message) : base(requestId) {
            _message = message;
            _errorCode = TradeError.Unknown;
        }

        public ErrorEventArgs(long requestId, String message, TradeError errorCode) : base(requestId) {
            _message = message;
            _errorCode = errorCode;
        }

        public String Message { get { return _message; } }
        public TradeError ErrorCode { get { return _errorCode; } }
    }
}
