namespace DradaRex.Core
{
    /// <summary>
    /// Type of instrument's execution 
    /// </summary>
    public enum ExecutionType
    {
        /// <summary>
        /// Request execution
        /// </summary>
        Request = 0,

        /// <summary>
        /// Instant execution
        /// </summary>
        Instant = 1,

        /// <summary>
        /// Market execution
        /// </summary>
        Market = 2
    }
}
