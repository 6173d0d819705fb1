/*
 * Maps each display name to the full type name of its indicator class and builds instances by
 * reflection from that name. GetAllNames exposes the names, for example for a picker.
 * CreateIndicator turns one of those names back into a new indicator object, or returns null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using DradaRex.Core;
using DradaRex.GO.Models.TradeIndicators;

namespace DradaRex.GO.Models.Indicators
{
    /// <summary>
    /// Provides a collection of trade indicator types
    /// </summary>
    internal static class IndicatorsGallery
    {
        // Dictionary of indicator names vs it types
        static Dictionary<string, string> _indicatorNameToType;

        static IndicatorsGallery()
        {
            // Keys come from each class's static Name field; two equal names would make this
            // initializer throw, so the type would fail to initialize and every later call to it
            // would fail.
            _indicatorNameToType = new Dictionary<string, string>()
            {
                { CurrentPrice.Name, typeof(CurrentPrice).FullName },
                { SMA.Name, typeof(SMA).FullName },
                { EMA.Name, typeof(EMA).FullName },
                { AD.Name, typeof(AD).FullName },
                { Alligator.Name, typeof(Alligator).FullName },
                { ATR.Name, typeof(ATR).FullName },
                { BollingerBands.Name, typeof(BollingerBands).FullName },
                { CCI.Name, typeof(CCI).FullName },
                { DonchianChannel.Name, typeof(DonchianChannel).FullName },
                { MACD.Name, typeof(MACD).FullName },
                { Parabolic.Name, typeof(Parabolic).FullName },
                { PivotPoints.Name, typeof(PivotPoints).FullName },
                { RSI.Name, typeof(RSI).FullName },
                { StdDev.Name, typeof(StdDev).FullName },
                { Stochastic.Name, typeof(Stochastic).FullName },
                { ZigZag.Name, typeof(ZigZag).FullName }
            };
        }

        /// <summary>
        /// Gets all indicators names
        /// </summary>
        public static string[] GetAllNames()
        {
            // Returns a new array copied from the keys, so callers can change it without affecting
            // the map.
            return _indicatorNameToType.Keys.ToArray();
        }

        /// <summary>
        /// Create indicator
        /// </summary>
        /// <param name="name"> Indicator name </param>
        public static TradeIndicator CreateIndicator(string name)
        {
            // An unknown name falls through to null; a null name makes TryGetValue throw
            // ArgumentNullException.
            if(_indicatorNameToType.TryGetValue(name, out string typeName))
            {
                // Resolution uses the full name without an assembly, so the indicator type must be
                // found in the assemblies Type.GetType searches for such names.
                Type indicatorType = Type.GetType(typeName);

                // Types that are not TradeIndicator subclasses are not created, and null is
                // returned.
                if (indicatorType.IsSubclassOf(typeof(TradeIndicator)))
                {
                    // The public parameterless constructor registers the parameters and defaults;
                    // buffers exist only after Init runs.
                    TradeIndicator indicator = (TradeIndicator)Activator.CreateInstance(indicatorType);

                    return indicator;
                }
            }

            return null;
        }
    }
}
