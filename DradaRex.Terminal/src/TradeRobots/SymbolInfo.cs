using DradaRex.Terminal.Model;
using System;
using DradaRex.TradeRobots.Api;

namespace DradaRex.Terminal.TradeRobots
{
    /// <summary>
    /// Provides the symbol information
    /// </summary>
    internal class SymbolInfo : MarshalByRefObject, ISymbolInfo
    {
        #region Fields

        /// <summary>
        /// May be null; the getters then return null for the name and 0 for the precision.
        /// </summary>
        private SymbolBase _symbol;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates an instance of the SymbolInfo class with specified symbol
        /// </summary>
        /// <param name="symbol">Symbol</param>
        internal SymbolInfo(SymbolBase symbol)
        {
            _symbol = symbol;
        }

        #endregion

        #region MarshalByRefObject members

        /// <summary>
        /// Obtains a lifetime service object to control the lifetime policy for this instance.
        /// </summary>
        /// <returns></returns>
        public override object InitializeLifetimeService()
        {
            // Returning null gives this remoting object an unlimited lease.
            return null;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the symbol name
        /// </summary>
        public String Symbol 
        {
            get
            {
                return _symbol == null ? null : _symbol.Symbol;
            }
        }

        /// <summary>
        /// Gets the number of decimal places. For five and three digit quotes, Precision is equal to 5 and 3 accordingly
        /// </summary>
        public Int32 Precision 
        {
            get
            {
                // Example: a quote such as 1.23456 has Precision 5.
                return _symbol == null ? default(Int32) : (Int32)_symbol.Precision;
            }
        }

        #endregion
    }
}
