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
    }
}
