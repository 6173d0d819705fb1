namespace DradaRex.Core
{
    /// <summary>
    /// The period of the snapshot.
    /// 
    /// M - minute; D - day; W - week; MN - month.
    /// </summary>
    public enum HistoryPeriod
    {
        /// <summary>
        /// One minute
        /// </summary>
        M1 = 0,

        /// <summary>
        /// Five minutes
        /// </summary>
        M5 = 1,

        /// <summary>
        /// Ten minutes
        /// </summary>
        M10 = 2,

        /// <summary>
        /// Fifteen minutes
        /// </summary>
        M15 = 3,

        /// <summary>
        /// 30 minutes
        /// </summary>
        M30 = 4,

        /// <summary>
        /// One hour
        /// </summary>
        H1 = 5,

        /// <summary>
        /// Two hours
        /// </summary>
        H2 = 6,

        /// <summary>
        /// Four hours
        /// </summary>
        H4 = 7,

        /// <summary>
        /// Day
        /// </summary>
        D1 = 8,

        /// <summary>
        /// Week
        /// </summary>
        W1 = 9,

        /// <summary>
        /// Month
        /// </summary>
        MN = 10
    }
}
