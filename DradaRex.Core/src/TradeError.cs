using System.Net.Sockets;

namespace DradaRex.Core
{
    /// <summary>
    /// Network trade error
    /// </summary>
    public enum TradeError
    {
        /// <summary>
        /// Unknown error
        /// </summary>
        Unknown = -1,

        /// <summary>
        /// No error
        /// </summary>
        OK = 0,

        /// <summary>
        /// Connection timeout
        /// </summary>
        TimeOut = 1,

        /// <summary>
        /// Connection to the server failed or was lost
        /// </summary>
        LostAccess,

        /// <summary>
        /// Trading service unreachable
        /// </summary>
        ServerNotFound,

        /// <summary>
        /// Invalid input, e.g. a wrong port number
        /// </summary>
        InvalidData,

        /// <summary>
        /// Error reported by the server, its text in the message
        /// </summary>
        BusyTrade,

        /// <summary>
        /// Invalid login or password
        /// </summary>
        Unauthorized,

        /// <summary>
        /// Operation forbidden
        /// </summary>
        Forbidden,

        /// <summary>
        /// Current password incorrect
        /// </summary>
        WrongOldPassword,

        /// <summary>
        /// New password invalid
        /// </summary>
        InvalidNewPassword,

        /// <summary>
        /// Operation rejected
        /// </summary>
        InvalidTrade,

        /// <summary>
        /// Margin call
        /// </summary>
        MarginCall,

        /// <summary>
        /// Stop out
        /// </summary>
        StopOut,

        /// <summary>
        /// Not enough free margin
        /// </summary>
        OutOfMoney,

        /// <summary>
        /// Key not found
        /// </summary>
        NotExists,

        /// <summary>
        /// Position already expired
        /// </summary>
        AlreadyExpired,

        /// <summary>
        /// Error inside the client, e.g. a request without reply
        /// </summary>
        Internal,

        /// <summary>
        /// Instrument not found
        /// </summary>
        SymbolNotFound,

        /// <summary>
        /// Account already exists
        /// </summary>
        AccountAlreadyExists,
    }
}
