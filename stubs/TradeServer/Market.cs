// Stand-in for the platform's price feed: instruments whose bid/ask move by a random walk, and the
// bar history behind QUOTATION_HISTORY, built from the same prices for every period.
using System;
using System.Collections.Generic;
using com.solralio.tradeplatform.commons.protobufs;

namespace DradaRex.TradeServer
{
    class Bar
    {
        public long Time, Duration, Volume;
        public decimal Open, High, Low, Close;
    }

    class Instrument
    {
        public string Code, Description, Base, Quote;
        public int Precision;
        public decimal Spread, Bid, Ask, ContractSize = 100000m;
        public double Sigma;
        public bool Binary; // a binary-option instrument; the others trade as forex
        public readonly List<Bar> Bars = new List<Bar>();

        public decimal Round(decimal price) { return Math.Round(price, Precision); }
        public decimal Point { get { return 1m / (decimal)Math.Pow(10, Precision); } }

        // Money in the account currency (USD) for a price difference on a volume in lots.
        public decimal ToUsd(decimal quoteAmount, decimal price) { return Quote == "USD" ? quoteAmount : quoteAmount / price; }
        public decimal Margin(decimal volume, decimal price, decimal leverage) { return volume * ContractSize * (Base == "USD" ? 1 : price) / leverage; }
    }

    class Market
    {
        public const long Minute = 60000, Hour = 3600000, Day = 86400000;
        public readonly List<Instrument> Instruments = new List<Instrument>();
        readonly Random _random = new Random();

        public Market(long now)
        {
            Add("EURUSD", "Euro vs US Dollar", "EUR", "USD", 5, 1.08500m, 0.00002m, 0.00002);
            Add("GBPUSD", "Great Britain Pound vs US Dollar", "GBP", "USD", 5, 1.26800m, 0.00003m, 0.00002);
            Add("USDJPY", "US Dollar vs Japanese Yen", "USD", "JPY", 3, 151.200m, 0.020m, 0.00002);
            Add("USDCAD", "US Dollar vs Canadian Dollar", "USD", "CAD", 5, 1.36500m, 0.00003m, 0.00002);
            // Binary options trade on instruments of their own: each symbol name is either forex or binary.
            Add("AUDUSD", "Australian Dollar vs US Dollar", "AUD", "USD", 5, 0.65800m, 0.00002m, 0.00002).Binary = true;
            Add("EURJPY", "Euro vs Japanese Yen", "EUR", "JPY", 3, 164.100m, 0.020m, 0.00002).Binary = true;
            Add("USDCHF", "US Dollar vs Swiss Franc", "USD", "CHF", 5, 0.88200m, 0.00002m, 0.00002).Binary = true;
            foreach (Instrument i in Instruments) BuildHistory(i, now);
        }

        Instrument Add(string code, string description, string b, string q, int precision, decimal mid, decimal spread, double sigma)
        {
            var i = new Instrument { Code = code, Description = description, Base = b, Quote = q, Precision = precision, Spread = spread, Sigma = sigma };
            i.Bid = i.Round(mid - spread / 2);
            i.Ask = i.Bid + spread;
            Instruments.Add(i);
            return i;
        }

        public Instrument Find(string code) { return Instruments.Find(i => i.Code == code); }

        double Gauss() { return Math.Sqrt(-2 * Math.Log(1 - _random.NextDouble())) * Math.Cos(2 * Math.PI * _random.NextDouble()); }

        // History up to now: hourly bars for two years, then minute bars for the last week (back to a whole
        // hour, so the hourly bars start on the hour). The walk runs backwards from the current bid, so the
        // live prices continue the stored ones.
        void BuildHistory(Instrument i, long now)
        {
            var bars = new List<Bar>();
            long t = now / Minute * Minute;
            double p = (double)i.Bid;
            for (int n = 0; n < 7 * 24 * 60 || t % Hour != 0; n++) { p = BackBar(bars, i, t -= Minute, Minute, p, i.Sigma * 4); }
            for (int n = 0; n < 2 * 365 * 24; n++) { p = BackBar(bars, i, t -= Hour, Hour, p, i.Sigma * 31); }
            bars.Reverse();
            i.Bars.AddRange(bars);
            i.Bars.Add(new Bar { Time = now / Minute * Minute, Duration = Minute, Open = i.Bid, High = i.Bid, Low = i.Bid, Close = i.Bid, Volume = 1 });
        }

        double BackBar(List<Bar> bars, Instrument i, long time, long duration, double close, double sigma)
        {
            double p = close, high = close, low = close;
            for (int s = 0; s < 4; s++) { p *= Math.Exp(sigma * Gauss()); high = Math.Max(high, p); low = Math.Min(low, p); }
            bars.Add(new Bar { Time = time, Duration = duration, Open = i.Round((decimal)p), Close = i.Round((decimal)close),
                High = i.Round((decimal)high), Low = i.Round((decimal)low), Volume = _random.Next(10, 200) * duration / Minute });
            return p;
        }

        // One step of the walk for every instrument; the last minute bar takes the new bid.
        public void Step(long now)
        {
            foreach (Instrument i in Instruments)
            {
                decimal mid = (i.Bid + i.Ask) / 2 * (decimal)Math.Exp(i.Sigma * Gauss());
                i.Bid = i.Round(mid - i.Spread / 2);
                i.Ask = i.Bid + i.Spread;
                Bar last = i.Bars[i.Bars.Count - 1];
                if (now / Minute * Minute > last.Time)
                    i.Bars.Add(new Bar { Time = now / Minute * Minute, Duration = Minute, Open = i.Bid, High = i.Bid, Low = i.Bid, Close = i.Bid, Volume = 1 });
                else
                {
                    last.High = Math.Max(last.High, i.Bid); last.Low = Math.Min(last.Low, i.Bid); last.Close = i.Bid; last.Volume++;
                }
            }
        }

        static long PeriodKey(long time, RequestQuotationHistory.OHLCRange range)
        {
            switch (range)
            {
                case RequestQuotationHistory.OHLCRange.MINUTE1: return time / Minute;
                case RequestQuotationHistory.OHLCRange.MINUTE5: return time / (5 * Minute);
                case RequestQuotationHistory.OHLCRange.MINUTE10: return time / (10 * Minute);
                case RequestQuotationHistory.OHLCRange.MINUTE15: return time / (15 * Minute);
                case RequestQuotationHistory.OHLCRange.MINUTE30: return time / (30 * Minute);
                case RequestQuotationHistory.OHLCRange.HOUR1: return time / Hour;
                case RequestQuotationHistory.OHLCRange.HOUR2: return time / (2 * Hour);
                case RequestQuotationHistory.OHLCRange.HOUR4: return time / (4 * Hour);
                case RequestQuotationHistory.OHLCRange.DAY1: return time / Day;
                case RequestQuotationHistory.OHLCRange.WEEK1: return (time + 4 * Day) / (7 * Day); // weeks start on Sunday, as the clients round them
            }
            DateTime d = new DateTime(1970, 1, 1).AddMilliseconds(time);
            return d.Year * 12 + d.Month;
        }

        static long PeriodLength(RequestQuotationHistory.OHLCRange range)
        {
            long[] lengths = { Minute, 5 * Minute, 10 * Minute, 15 * Minute, 30 * Minute, Hour, 2 * Hour, 4 * Hour, Day, 7 * Day };
            int n = (int)range - 100;
            return n >= 0 && n < lengths.Length ? lengths[n] : 28 * Day;
        }

        // The last count bars of the period, merged from the stored bars that fit in it.
        public List<QuotationOHLC> History(Instrument i, RequestQuotationHistory.OHLCRange range, long count)
        {
            var result = new List<QuotationOHLC>();
            long length = PeriodLength(range), key = long.MinValue;
            if (count <= 0 || count > 10000) count = 10000;
            foreach (Bar b in i.Bars)
            {
                if (b.Duration > length) continue;
                QuotationOHLC q = result.Count > 0 ? result[result.Count - 1] : null;
                long k = PeriodKey(b.Time, range);
                if (q == null || k != key)
                {
                    result.Add(new QuotationOHLC { timestamp = b.Time, open = L(b.Open), high = L(b.High), low = L(b.Low), close = L(b.Close), volume = b.Volume });
                    key = k;
                }
                else
                {
                    q.high = Math.Max(q.high, L(b.High)); q.low = Math.Min(q.low, L(b.Low)); q.close = L(b.Close); q.volume += b.Volume;
                }
            }
            if (result.Count > count) result.RemoveRange(0, result.Count - (int)count);
            return result;
        }

        public static long L(decimal value) { return (long)Math.Round(value * 1000000m); }
        public static decimal D(long value) { return value / 1000000m; }
    }
}
