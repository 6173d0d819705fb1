/*
 * Error message texts; RequestController reports the timeout one to handlers.
 */
namespace DradaRex.Trade
{
    public class Strings
    {
        public const string ERR_OperationTimedOut = "Operation timed out";
        public const string ERR_InstrumentNotFound = "Instrument not found";
    }
}
