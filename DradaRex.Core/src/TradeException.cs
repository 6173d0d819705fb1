using System;

namespace DradaRex.Core
{
    /// <summary>
    /// Carries the server-side TradeError as well as the message, so callers can branch on the code
    /// and not on the text.
    /// </summary>
    public class TradeException : Exception
    {
        TradeError _errorCode;

        public TradeException(string message, TradeError errorCode) : base(message)
        {
            _errorCode = errorCode;
        }

        /// <summary>
        /// Returns the error code of the failed request.
        /// </summary>
        public TradeError ErrorCode
        {
            get { return _errorCode; }
        }
    }
}
