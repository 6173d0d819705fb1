/*
 * Serves candlestick data to the chart from a list of quotations. SetSeriesData loads a history
 * for one period, and ProcessTick folds each live bid into the newest candle, or appends a new
 * candle once the tick's time, floored to the period by RoundTime, passes the newest candle's
 * start. The field _timeLastQuotationExpired links the two: it holds that start time, and
 * SetSeriesData resets it. The chart then reads open, high, low, close, time and range extremes by
 * index or by exact candle time.
 */
using DradaRex.BO.Controls;
using DradaRex.Core;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DradaRex.BO
{
    public class OhlcSeries : ChartSeries
    {
        HistoryPeriod _period;
        List<QuotationInfo> _quotations;
        /// <summary>
        /// Start time of the newest candle. DateTime.MinValue means it has not yet been taken from
        /// the loaded list.
        /// </summary>
        DateTime _timeLastQuotationExpired;

        public OhlcSeries()
        {
            _quotations = new List<QuotationInfo>();
            _timeLastQuotationExpired = DateTime.MinValue;
        }

        public void SetSeriesData(HistoryPeriod period, IEnumerable<QuotationInfo> quotations)
        {
            _period = period;
            _quotations.Clear();
            _quotations.AddRange(quotations);
            _timeLastQuotationExpired = DateTime.MinValue;
            // Passes -1 and decimal.MinValue instead of an item index and old value, the same pair
            // ProcessTick sends when it appends a candle.
            OnItemChanged(-1, decimal.MinValue);
        }

        public void ProcessTick(decimal bid, decimal ask, DateTime time)
        {
            var quotation = _quotations.LastOrDefault();

            // With no loaded history there is no candle to update or continue from, so the tick is
            // ignored.
            if (quotation == null)
            {
                return;
            }

            if (_timeLastQuotationExpired == DateTime.MinValue)
            {
                _timeLastQuotationExpired = quotation.Time;
            }

            // Only the bid is used, and value and oldValue both hold it; the ask does not affect
            // the candles.
            decimal value = bid;
            decimal oldValue = bid;
            DateTime timeRounded = RoundTime(time);
            // Example with period M5 and the newest candle at 10:05: a tick at 10:12:30 rounds to
            // 10:10, which is later, so a new candle opens with all four prices equal to the bid
            // and a fifth argument of 0. A tick at 10:07 rounds to 10:05 and updates the existing
            // candle.
            if (timeRounded > _timeLastQuotationExpired)
            {
                _timeLastQuotationExpired = timeRounded;
                quotation = new QuotationInfo(value, value, value, value, 0, _timeLastQuotationExpired);
                _quotations.Add(quotation);
                OnItemChanged(-1, decimal.MinValue);
            }
            else
            {
                // A tick whose rounded time is not later, including one earlier than the newest
                // candle, widens that candle's low and high and sets its close.
                if (quotation.Low > value)
                {
                    quotation.Low = value;
                }
                if (quotation.High < value)
                {
                    quotation.High = value;
                }
                quotation.Close = value;
                OnItemChanged(_quotations.Count - 1, oldValue);
            }
        }

        bool CheckIndex(int index)
        {
            return index >= 0 && index < _quotations.Count;
        }

        int GetIndex(DateTime time)
        {
            return _quotations.FindIndex(q => q.Time == time);
        }

        public HistoryPeriod Period => _period;

        public IEnumerable<QuotationInfo> Quotations => _quotations;

        public override ChartSeriesType SeriesType => ChartSeriesType.FilledCandlestick;

        public override int ItemsCount => _quotations.Count;

        public override string Header => string.Empty;

        /// <summary>
        /// Out-of-range indexes return DateTime.MinValue instead of throwing.
        /// </summary>
        public override DateTime GetTime(int index)
        {
            return CheckIndex(index) ? _quotations[index].Time : DateTime.MinValue;
        }

        /// <summary>
        /// Candles have no single value, so both GetValue overloads return zero.
        /// </summary>
        public override decimal GetValue(int index)
        {
            return decimal.Zero;
        }

        public override decimal GetValue(DateTime time)
        {
            return decimal.Zero;
        }

        public override decimal GetValueReversed(int index)
        {
            // Index 0 maps to the newest item, 1 to the one before it, and so on.
            return GetValue(_quotations.Count - 1 - index);
        }

        /// <summary>
        /// The index-based getters index the list directly. The time-based ones look up the candle
        /// whose time equals the argument exactly; GetIndex gives -1 when none does, and the list
        /// indexer rejects that index.
        /// </summary>
        public override decimal GetOpen(int index)
        {
            return _quotations[index].Open;
        }

        public override decimal GetOpen(DateTime time)
        {
            return GetOpen(GetIndex(time));
        }

        public override decimal GetHigh(int index)
        {
            return _quotations[index].High;
        }

        public override decimal GetHigh(DateTime time)
        {
            return GetHigh(GetIndex(time));
        }

        public override decimal GetLow(int index)
        {
            return _quotations[index].Low;
        }

        public override decimal GetLow(DateTime time)
        {
            return GetLow(GetIndex(time));
        }

        public override decimal GetClose(int index)
        {
            return _quotations[index].Close;
        }

        public override decimal GetClose(DateTime time)
        {
            return GetClose(GetIndex(time));
        }

        public override decimal GetMinValue(int startIndex, int endIndex)
        {
            // The range covers endIndex - startIndex items from startIndex, so endIndex is
            // exclusive: start 2 and end 5 take items 2, 3 and 4. An invalid startIndex returns
            // decimal.MaxValue, which loses any minimum comparison.
            return CheckIndex(startIndex) ? _quotations.Skip(startIndex).Take(endIndex - startIndex).Min(q => q.Low) : decimal.MaxValue;
        }

        public override decimal GetMaxValue(int startIndex, int endIndex)
        {
            // Mirrors GetMinValue, using highs and decimal.MinValue.
            return CheckIndex(startIndex) ? _quotations.Skip(startIndex).Take(endIndex - startIndex).Max(q => q.High) : decimal.MinValue;
        }

        public override ChartLineStyle GetLineStyle()
        {
            return null;
        }

        /// <summary>
        /// Floors a time to the start of its period and drops seconds and smaller units; for
        /// example, with M15, 10:37:42 becomes 10:30.
        /// </summary>
        DateTime RoundTime(DateTime time)
        {
            switch (_period)
            {
                case HistoryPeriod.M1:
                    {
                        int minute = time.Minute;
                        return time.Date.AddHours(time.Hour).AddMinutes(minute);
                    }

                case HistoryPeriod.M5:
                    {
                        int remainder = time.Minute % 5;
                        int minute = time.Minute - remainder;
                        return time.Date.AddHours(time.Hour).AddMinutes(minute);
                    }

                case HistoryPeriod.M10:
                    {
                        int remainder = time.Minute % 10;
                        int minute = time.Minute - remainder;
                        return time.Date.AddHours(time.Hour).AddMinutes(minute);
                    }

                case HistoryPeriod.M15:
                    {
                        int remainder = time.Minute % 15;
                        int minute = time.Minute - remainder;
                        return time.Date.AddHours(time.Hour).AddMinutes(minute);
                    }

                case HistoryPeriod.M30:
                    {
                        int remainder = time.Minute % 30;
                        int minute = time.Minute - remainder;
                        return time.Date.AddHours(time.Hour).AddMinutes(minute);
                    }

                case HistoryPeriod.H1:
                    {
                        return time.Date.AddHours(time.Hour);
                    }

                case HistoryPeriod.H2:
                    {
                        int remainder = time.Hour % 2;
                        int hour = time.Hour - remainder;
                        return time.Date.AddHours(hour);
                    }

                case HistoryPeriod.H4:
                    {
                        int remainder = time.Hour % 4;
                        int hour = time.Hour - remainder;
                        return time.Date.AddHours(hour);
                    }

                case HistoryPeriod.D1:
                    {
                        return time.Date;
                    }

                case HistoryPeriod.W1:
                    {
                        // DayOfWeek counts from Sunday as 0, so weeks start on Sunday: a Wednesday
                        // moves back three days.
                        time = time.AddDays(0 - (int)time.DayOfWeek);
                        return time.Date;
                    }

                case HistoryPeriod.MN:
                    {
                        return new DateTime(time.Year, time.Month, 1);
                    }
            }

            // For any period without a case the time is returned unrounded, so each tick later
            // than the newest candle's time starts a new candle.
            return time;
        }
    }
}
