/*
 * Keeps the last game type, investment and period set for each symbol in a list searched by symbol
 * name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace DradaRex.Terminal.Model.Settings
{
    public class BinaryPositionWindowSettings : ModelBase, IXmlSerializable
    {
        private List<BinaryPositionSettings> _params;

        public BinaryPositionWindowSettings()
        {
            _params = new System.Collections.Generic.List<BinaryPositionSettings>();
        }

        /// <summary>
        /// Returns null when the symbol has no entry yet. The match is an exact, case-sensitive
        /// string comparison.
        /// </summary>
        public BinaryPositionSettings GetLastPositionSettings(String symbol)
        {
            return _params.FirstOrDefault(p => p.Symbol == symbol);
        }

        public void SetLastPositionSettings(String symbol,
            BinaryGameType gameType, decimal investment, long periodSeconds)
        {
            // Updates the existing entry or adds a new one, so each symbol has at most one entry
            // as long as only this method adds them.
            BinaryPositionSettings param = _params.FirstOrDefault(p => p.Symbol == symbol);

            if (param == null)
            {
                // The new entry gets its symbol before being added, so later lookups for that
                // symbol find it.
                param = new BinaryPositionSettings();
                param.Symbol = symbol;
                _params.Add(param);
            }

            param.GameType = gameType;
            param.Investment = investment;
            param.PeriodSeconds = periodSeconds;
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
        }

        public void WriteXml(XmlWriter writer)
        {
        }
    }

    public class BinaryPositionSettings : ModelBase
    {
        public String Symbol { get; set; }

        public BinaryGameType GameType { get; set; }

        public decimal Investment { get; set; }

        public long PeriodSeconds { get; set; }
    }
}
