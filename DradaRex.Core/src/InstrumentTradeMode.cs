namespace DradaRex.Core
{
    /// <summary>
    /// Instrument trade mode
    /// </summary>
    public enum InstrumentTradeMode
    {
        /// <summary>
        /// Non trade instrument
        /// </summary>
        No = 0,
        
        /// <summary>
        /// Close only trade mode
        /// </summary>
        CloseOnly,

        /// <summary>
        /// Full access mode
        /// </summary>
        FullAccess,
    }
}
