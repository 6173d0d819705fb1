/*
 * Keeps a rolling history of ticks per symbol, capped at MaxCount (200 by default). A tick whose
 * bid and ask both equal the previous tick is not stored. MarketTime holds the time of the last
 * tick passed to Add. Every read takes the same lock and returns a new list or a single tick, so
 * callers can keep using the result while Add runs.
 */
using DradaRex.Core;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DradaRex.Trade
{
    public class TicksCache
    {
        int _maxCount;

        DateTime _marketTime;
        Dictionary<string, List<TickEventArgs>> _cache;

        public TicksCache()
        {
            _maxCount = 200;
            _cache = new Dictionary<string, List<TickEventArgs>>();
        }

        public DateTime MarketTime { get { return _marketTime; } }

        public int MaxCount
        {
            get { return _maxCount; }

            set
            {
                // Zero or negative values are rejected; a lower value trims a symbol's list only
                // on its next stored tick.
                if (value <= 0)
                {
                    throw new ArgumentException();
                }

                _maxCount = value;
            }
        }

        public List<TickEventArgs> GetTicks(string symbol)
        {
            lock (_cache)
            {
                if (_cache.ContainsKey(symbol))
                {
                    return _cache[symbol].ToList();
                }
            }

            return new List<TickEventArgs>();
        }

        public TickEventArgs GetLastTick(string symbol)
        {
            lock (_cache)
            {
                if (_cache.ContainsKey(symbol) && _cache[symbol].Count > 0)
                {
                    return _cache[symbol].Last();
                }
            }

            // An unknown or empty symbol yields a placeholder with zero prices and
            // DateTime.MinValue instead of null.
            return new TickEventArgs(symbol, 0, 0, DateTime.MinValue);
        }

        /// <summary>
        /// Returns one tick for each symbol that has at least one tick.
        /// </summary>
        public List<TickEventArgs> GetLastTicks()
        {
            List<TickEventArgs> lastTicks = new List<TickEventArgs>();

            lock (_cache)
            {
                foreach (var pair in _cache)
                {
                    var last = pair.Value.LastOrDefault();

                    if(last != null)
                    {
                        lastTicks.Add(last);
                    }
                }
            }

            return lastTicks;
        }

        public void Add(TickEventArgs tick)
        {
            // Set before the lock and before the duplicate check, so a skipped tick still moves
            // MarketTime.
            _marketTime = tick.Time;

            lock (_cache)
            {
                if (!_cache.ContainsKey(tick.Symbol))
                {
                    _cache.Add(tick.Symbol, new List<TickEventArgs>());
                }

                var list = _cache[tick.Symbol];

                var lastTick = list.LastOrDefault();

                if (lastTick != null)
                {
                    if (lastTick.Bid == tick.Bid && lastTick.Ask == tick.Ask)
                    {
                        return;
                    }
                }

                list.Add(tick);

                if (list.Count > MaxCount)
                {
                    // Drops the oldest ticks from the front; with MaxCount lowered from 200 to
                    // 150, a list of 201 loses 51.
                    list.RemoveRange(0, list.Count - MaxCount);
                }
            }
        }

        public void Clear()
        {
            lock (_cache)
            {
                _cache.Clear();
            }
        }
    }
}
