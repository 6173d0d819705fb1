namespace DradaRex.Core
{
    /// <summary>
    /// Connection state
    /// </summary>
    public enum ConnectionState
    {
        /// <summary>
        /// Connection failed
        /// </summary>
        Failed = 0,

        /// <summary>
        /// Connected
        /// </summary>
        Connected,

        /// <summary>
        /// Disconnected
        /// </summary>
        Disconnected,

        /// <summary>
        /// Client is trying to reconnect
        /// </summary>
        Reconnecting,

        /// <summary>
        /// State not known
        /// </summary>
        Unknown
    }
}
