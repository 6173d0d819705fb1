using System;
using DradaRex.Core;

namespace DradaRex.BO.Controls.Extensions
{
    /// <summary>
    /// Logs a caught exception to the shared Core log, for code that swallows it.
    /// </summary>
    public static class ExceptionExtensions
    {
        public static void TraceException(this Exception e)
        {
            Logger.Write(LogItemType.Error, e.TargetSite?.Name ?? string.Empty, e.ToString());
        }
    }
}
