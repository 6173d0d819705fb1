using System;

namespace DradaRex.Trade
{
    /// <summary>
    /// Flags, so Forex | Binary gives 3 to enable both.
    /// </summary>
    [Flags]
    public enum TradeOptions
    {
        None = 0,
        Forex = 1,
        Binary = 2,
    }
}
