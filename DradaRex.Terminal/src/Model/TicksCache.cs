/*
 * Keeps a bounded list of recent ticks for each symbol, taken from the TradeManager singleton's
 * Tick event between Start and Stop. A tick whose bid and ask both match the previous stored tick
 * is dropped. Each list is trimmed from the front to MaxCount, which is 200 by default.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DradaRex.Core;

namespace DradaRex.Terminal.Model
{
    internal class TicksCache
    {
        #region Fields
        int _maxCount;
        DateTime _marketTime;
        Dictionary<string, List<TickEventArgs>> _cache;
        #endregion

        #region Constructor
        public TicksCache()
        {
            _maxCount = 200;
            _cache = new Dictionary<string, List<TickEventArgs>>();
        }
        #endregion

        #region Properties
        public DateTime MarketTime
        {
            get { return _marketTime; }
        }

        public int MaxCount
        {
            get { return _maxCount; }
            set
            {
                if (value <= 0)
                    throw new ArgumentException();

                _maxCount = value;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns the stored list itself, so later ticks appear in it; an unknown symbol gets a
        /// new empty list that is not kept.
        /// </summary>
        public List<TickEventArgs> GetTicks(string symbol)
        {
            if (_cache.ContainsKey(symbol))
                return _cache[symbol];

            return new List<TickEventArgs>();
        }

        public void Start()
        {
            TradeManager.Instance.Tick += TradeManager_Tick;
        }

        public void Stop()
        {
            TradeManager.Instance.Tick -= TradeManager_Tick;
        }
        #endregion

        private void TradeManager_Tick(object sender, TickEventArgs e)
        {
            // This is set before the duplicate check, so market time advances even when the tick
            // is dropped.
            _marketTime = e.Time;

            if (!_cache.ContainsKey(e.Symbol))
                _cache.Add(e.Symbol, new List<TickEventArgs>());

            var ticks = _cache[e.Symbol];

            TickEventArgs last = ticks.LastOrDefault();
            if (last != null)
            {
                // A tick is skipped only when both bid and ask match the previous one.
                if (last.Bid == e.Bid && last.Ask == e.Ask)
                    return;
            }

            ticks.Add(e);
            // Trimming happens only here, so lowering MaxCount shortens a list only when that
            // symbol next stores a tick; with 201 ticks and MaxCount 200, the tick at index 0 is
            // removed.
            if (ticks.Count > this.MaxCount)
                ticks.RemoveRange(0, ticks.Count - this.MaxCount);
        }
    }
}
