/*
 * Holds one chart's data: an OHLC series, the attached indicators with the drawable series built
 * from their buffers, and the drawing tools. New history goes in through SetQuotations and live
 * prices through ProcessTick. Each updates the OHLC series first and then recomputes every
 * indicator, which reads bars through Quotations, a list kept in step with the OHLC series by
 * OhlcSeries_ItemChanged. Indicator series are linked to their indicator by its GetHashCode value
 * and grouped into panes by pane order, where 0 is the price pane. Changes are reported to the
 * view through the DataChanged, SeriesChanged and ToolsChanged events.
 */
using DradaRex.BO;
using DradaRex.BO.Controls;
using DradaRex.BO.Controls.Extensions;
using DradaRex.Core;
using DradaRex.GO.Models.ChartTools;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DradaRex.GO.Models.TradeIndicators
{
    public class TradeChartContext : ITradeChartContext
    {
        public event EventHandler<EventArgs> DataChanged;
        public event EventHandler<ToolsChangedEventArgs> ToolsChanged;
        public event EventHandler<SeriesChangedEventArgs> SeriesChanged;

        private OhlcSeries _ohlcSeries;
        private List<TradeChartTool> _tools;
        private List<TradeIndicator> _indicators;
        private List<IndicatorSeries> _indicatorsSeries;
        /// <summary>
        /// This list is what indicators see as Quotations. Only OhlcSeries_ItemChanged fills it or
        /// replaces its entries.
        /// </summary>
        private List<QuotationInfo> _quotationsReversed;

        private int _quotationsPrecision;


        public TradeChartContext()
        {
            _ohlcSeries = new OhlcSeries();
            _tools = new List<TradeChartTool>();
            _indicators = new List<TradeIndicator>();
            _indicatorsSeries = new List<IndicatorSeries>();
            _quotationsReversed = new List<QuotationInfo>();

            // The handler is attached at construction so the quotation list follows every change
            // of the OHLC series.
            _ohlcSeries.ItemChanged += OhlcSeries_ItemChanged;
        }


        public HistoryPeriod Period => _ohlcSeries.Period;
        public IEnumerable<QuotationInfo> Quotations => _quotationsReversed;
        public IEnumerable<TradeIndicator> Indicators => _indicators;
        public int QuotationsPrecision => _quotationsPrecision;

        public decimal Bid { get; private set; }
        public decimal Ask { get; private set; }


        public void SetQuotations(HistoryPeriod period, IEnumerable<QuotationInfo> quotations, int precision)
        {
            _quotationsReversed.Clear();
            _quotationsPrecision = precision;

            // The series data is set before indicators restart, so their Start calls read the new
            // bars.
            _ohlcSeries.SetSeriesData(period, quotations);

            foreach (var indicator in _indicators)
            {
                try
                {
                    indicator.Restart();
                    // After a full recompute, BarsCounted is set to the bar count so the next tick
                    // resumes from the last bar. An indicator that throws is traced and skipped,
                    // and the loop continues with the others.
                    indicator.BarsCounted = _ohlcSeries.ItemsCount;
                }
                catch (Exception e) { e.TraceException(); }
            }

            foreach (var tool in _tools)
            {
                foreach (var anc in tool.Anchors)
                {
                    // Anchors holding DateTime.MinValue are left as they are; all others are
                    // rounded to the new period.
                    if (anc.Time != DateTime.MinValue)
                        anc.Time = Utils.RoundTime(anc.Time, period);
                }
            }

            DataChanged?.Invoke(this, EventArgs.Empty);
        }

        public int GetQuotationIndex(DateTime time)
            => _quotationsReversed.FindIndex(q => q.Time >= time);


        public void ProcessTick(decimal bid, decimal ask, DateTime time)
        {
            Bid = bid;
            Ask = ask;

            // The OHLC series is updated before the indicators run so that Start sees the bar
            // changed by this tick.
            _ohlcSeries.ProcessTick(bid, ask, time);

            foreach (var indicator in _indicators)
            {
                try
                {
                    indicator.Start((double)bid, (double)ask);
                    indicator.BarsCounted = _ohlcSeries.ItemsCount;
                    // Only a LastUpdate is raised here, so the view redraws just the latest values
                    // instead of the whole series.
                    NotifyLastItemsInSeriesUpdated(indicator);
                }
                catch (Exception e) { e.TraceException(); }
            }
        }


        public void AddIndicator(TradeIndicator indicator)
        {
            try
            {
                // The context is set first because Restart calls Start, which reads Quotations and
                // Bars through it. Init must also precede Restart so the buffers exist.
                indicator.SetContext(this);
                indicator.Init();
                indicator.Restart();
                indicator.BarsCounted = _ohlcSeries.ItemsCount;

                List<ChartSeries> changedSeries = new List<ChartSeries>(4);

                int paneOrder = 0;

                if (indicator.SeparatePane)
                    paneOrder = _indicatorsSeries.Count == 0 ? 1 : _indicatorsSeries.Max(s => s.PaneOrder) + 1;

                foreach (IndicatorBuffer buffer in indicator.Buffers)
                {
                    if (buffer.Style == BufferStyle.None)
                        continue;

                    // The hash code stored in the series is the only link back to the indicator;
                    // RemoveIndicator, SetIndicatorParameters and GetPrecision all match on it.
                    IndicatorSeries series = new IndicatorSeries(buffer, paneOrder, indicator.GetHashCode());
                    series.SetItemsCount(_ohlcSeries.ItemsCount);
                    _indicatorsSeries.Add(series);
                    changedSeries.Add(series);
                }

                _indicators.Add(indicator);

                SeriesChanged?.Invoke(this, new SeriesChangedEventArgs(SeriesChangeType.Add, changedSeries.ToArray(), paneOrder));
            }
            catch (Exception e) { e.TraceException(); }
        }
        public void RemoveIndicator(TradeIndicator indicator)
        {
            // Series are removed and the event is raised only if the indicator was actually
            // attached.
            if (_indicators.Remove(indicator))
            {
                int indicatorCode = indicator.GetHashCode();
                var removedSeries = _indicatorsSeries.Where(s => s.IndicatorCode == indicatorCode).ToArray();
                _indicatorsSeries.RemoveAll(s => removedSeries.Contains(s));

                SeriesChanged?.Invoke(this, new SeriesChangedEventArgs(SeriesChangeType.Remove, removedSeries));
            }
        }
        public void SetIndicatorParameters(TradeIndicator indicator, IndicatorParameter[] parameters)
        {
            try
            {
                indicator.SetParameters(parameters);
                // Restart recomputes with the new values, and BarsCounted is then reset to the bar
                // count as in AddIndicator.
                indicator.Restart();
                indicator.BarsCounted = _ohlcSeries.ItemsCount;

                int indicatorCode = indicator.GetHashCode();
                var changedSeries = _indicatorsSeries.Where(s => s.IndicatorCode == indicatorCode).ToArray();

                if (changedSeries.Length > 0)
                {
                    // All series of one indicator were created with the same pane order, so the
                    // first series gives it.
                    int paneOrder = changedSeries[0].PaneOrder;

                    foreach (var series in changedSeries)
                        series.RefreshLineStyle();

                    SeriesChanged?.Invoke(this, new SeriesChangedEventArgs(SeriesChangeType.FullUpdate, changedSeries, paneOrder));
                }
            }
            catch (Exception e) { e.TraceException(); }
        }

        public void AddTool(TradeChartTool tool)
        {
            try
            {
                tool.SetContext(this);
                _tools.Add(tool);
                ToolsChanged?.Invoke(this, new ToolsChangedEventArgs(ToolChangeType.Add, new ChartTool[] { tool }));
            }
            catch (Exception e) { e.TraceException(); }
        }
        public void RemoveTool(TradeChartTool tool)
        {
            if (_tools.Remove(tool))
                ToolsChanged?.Invoke(this, new ToolsChangedEventArgs(ToolChangeType.Remove, new ChartTool[] { tool }));
        }
        public void SetToolParameters(TradeChartTool tool, ChartToolParameter[] parameters)
        {
            try
            {
                tool.SetParameters(parameters);
            }
            catch (Exception e) { e.TraceException(); }
        }
        public void ProcessToolChanged(TradeChartTool tool)
        {
            // Only raises the event; the tool itself has already changed.
            ToolsChanged?.Invoke(this, new ToolsChangedEventArgs((ToolChangeType.Update), new ChartTool[] { tool }));
        }


        public int[] GetPaneOrders()
        {
            // Pane order 0 is always first, even with no indicator series. The other orders follow
            // in the order their series were added, without sorting: series on 0, 2, 2, 1 give {0,
            // 2, 1}.
            int[] paneOrders = new int[] { 0 };

            if (_indicatorsSeries.Count == 0)
                return paneOrders;

            paneOrders = paneOrders.Concat(_indicatorsSeries.Select(s => s.PaneOrder)).Distinct().ToArray();

            return paneOrders;
        }
        /// <summary>
        /// An index is a position among the distinct pane orders in use. For example, series on
        /// panes 1 and 3 give the list [0, 1, 3], so pane order 3 maps to index 2.
        /// </summary>
        public int GetPaneIndex(int paneOrder)
        {
            if (paneOrder == 0)
                return 0;

            if (_indicatorsSeries.Count > 0)
            {
                var paneOrders = new List<int>(8);
                paneOrders.AddRange(_indicatorsSeries.Select(s => s.PaneOrder).Distinct());

                // Any 0 from indicator series on the price pane is moved to the front so index 0
                // is always the price pane. Returns -1 for an unknown pane order.
                paneOrders.Remove(0);
                paneOrders.Insert(0, 0);

                return paneOrders.IndexOf(paneOrder);
            }

            return -1;
        }

        public int GetPrecision(int paneOrder)
        {
            if (paneOrder == 0)
                return _quotationsPrecision;

            // A pane takes the precision of the indicator owning its first series, and falls back
            // to the quotation precision if none is found.
            var series = _indicatorsSeries.FirstOrDefault(s => s.PaneOrder == paneOrder);

            if (series != null)
            {
                var indicator = _indicators.FirstOrDefault(i => i.GetHashCode() == series.IndicatorCode);

                if (indicator != null)
                    return indicator.Precision;
            }

            return _quotationsPrecision;
        }

        public ChartTool[] GetChartTools(int paneOrder)
        {
            // Tools are shown only on the price pane.
            if (paneOrder == 0)
                return _tools.ToArray();

            return new ChartTool[0];
        }
        public ChartSeries[] GetChartSeries(int paneOrder)
        {
            var series = new List<ChartSeries>(4);

            // On the price pane the OHLC series comes first, ahead of any indicator series drawn
            // over it.
            if (paneOrder == 0)
                series.Add(_ohlcSeries);

            foreach (var s in _indicatorsSeries)
            {
                if (s.PaneOrder == paneOrder)
                    series.Add(s);
            }

            return series.ToArray();
        }


        private void OhlcSeries_ItemChanged(object sender, ItemChangedEventArgs e)
        {
            // An item value of decimal.MinValue marks a full change. The quotation list is
            // reloaded, and every indicator series is resized to the new bar count.
            if (e.ItemValue == decimal.MinValue)
            {
                _quotationsReversed.Clear();
                _quotationsReversed.AddRange(_ohlcSeries.Quotations);

                foreach (var series in _indicatorsSeries)
                    series.SetItemsCount(_ohlcSeries.ItemsCount);
            }
            else
            {
                // Any other value means only the last bar changed, so only the last entry of the
                // list is replaced with the newest quotation.
                var quotation = _ohlcSeries.Quotations.LastOrDefault();

                if (quotation != null)
                    _quotationsReversed[_quotationsReversed.Count - 1] = quotation;
            }
        }
        /// <summary>
        /// Raises a LastUpdate for all series of the indicator so the chart redraws only their latest
        /// values.
        /// </summary>
        private void NotifyLastItemsInSeriesUpdated(TradeIndicator indicator)
        {
            int indicatorCode = indicator.GetHashCode();
            var changedSeries = _indicatorsSeries.Where(s => s.IndicatorCode == indicatorCode).ToArray();

            if (changedSeries.Length > 0)
            {
                int paneOrder = changedSeries[0].PaneOrder;

                SeriesChanged?.Invoke(this, new SeriesChangedEventArgs(SeriesChangeType.LastUpdate, changedSeries, paneOrder));
            }
        }
    }
}
