/*
 * Mirrors a chart's quotations as BarInfo snapshots kept newest first, so index 0 is the forming
 * bar. When the chart's quotations change, the list is cleared if the chart's period changed, with
 * BarsCleared raised; otherwise only quotations newer than the current newest bar are added, with
 * BarsAdded raised. Between those changes, edits to the chart's last quotation overwrite _bars[0].
 * When the chart is disposed, the class unsubscribes from it and drops its own event handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DradaRex.Terminal.Model;

namespace DradaRex.Terminal.TradeRobots
{
    /// <summary>
    /// Provides access to the chart bars data
    /// </summary>
    internal class ChartBars
    {
        #region Fields

        private ChartViewModel _chartViewModel;
        private QuotationModel _lastQuotation;
        private Core.HistoryPeriod _barsPeriod;
        /// <summary>
        /// Newest first: quotations arrive oldest first and each one is inserted at index 0.
        /// </summary>
        private List<BarInfo> _bars;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates an instance of the ChartBars class with specified values
        /// </summary>
        /// <param name="chartViewModel">Chart view model</param>
        internal ChartBars(ChartViewModel chartViewModel)
        {
            _chartViewModel = chartViewModel;
            _chartViewModel.QuotationsChanged += new EventHandler(ChartViewModel_QuotationsChanged);
            _chartViewModel.Disposed += new EventHandler(ChartViewModel_Disposed);
            _bars = new List<BarInfo>();

            foreach (QuotationModel quotation in chartViewModel.Quotations)
                _bars.Insert(0, new BarInfo(quotation.Open, quotation.High, quotation.Low, quotation.Close, quotation.Volume, quotation.Time));

            // As ChartViewModel_QuotationsChanged does: the bars are of the chart's period, and the
            // forming bar's changes are copied into _bars[0].
            _barsPeriod = chartViewModel.Period;
            _lastQuotation = chartViewModel.Quotations.LastOrDefault();

            if (_lastQuotation != null)
                _lastQuotation.PropertyChanged += new PropertyChangedEventHandler(LastQuotation_PropertyChanged);
        }

        #endregion

        #region Event handlers

        private void ChartViewModel_QuotationsChanged(object sender, EventArgs e)
        {
            // Detach from the previous last quotation before picking a new one, so a stale
            // quotation cannot overwrite _bars[0].
            if (_lastQuotation != null)
            {
                _lastQuotation.PropertyChanged -= new PropertyChangedEventHandler(LastQuotation_PropertyChanged);
                _lastQuotation = null;
            }

            // A new period invalidates every stored bar. After the clear _bars is empty, so the
            // reload below goes through the else branch.
            if (_chartViewModel.Period != _barsPeriod)
            {
                _bars.Clear();
                _barsPeriod = _chartViewModel.Period;

                if (BarsCleared != null)
                    BarsCleared(this, EventArgs.Empty);
            }

            int beginIndex = 0;
            IEnumerable<QuotationModel> newQuotations;

            if (_bars.Count > 0)
            {
                // This relies on quotations being in ascending time order. Example: newest bar
                // 10:00 and quotations 09:00, 10:00, 11:00, 12:00 give beginIndex 2. The list then
                // starts 12:00, 11:00, 10:00, and BarsAdded receives 12:00 and 11:00.
                newQuotations = _chartViewModel.Quotations.SkipWhile(q => q.Time <= _bars[0].Time);
                beginIndex = newQuotations.Count();
            }
            else 
            {
                // Every quotation is loaded here, but beginIndex stays 0, so BarsAdded is not
                // raised.
                newQuotations = _chartViewModel.Quotations;
            }

            _lastQuotation = _chartViewModel.Quotations.LastOrDefault();

            if (_lastQuotation != null)
                _lastQuotation.PropertyChanged += new PropertyChangedEventHandler(LastQuotation_PropertyChanged);

            foreach (QuotationModel quotation in newQuotations)
                _bars.Insert(0, new BarInfo(quotation.Open, quotation.High, quotation.Low, quotation.Close, quotation.Volume, quotation.Time));

            if (beginIndex > 0 && BarsAdded != null)
                BarsAdded(this, new BarInfoEventArgs(_bars.Take(beginIndex).ToArray())); 
        }

        private void ChartViewModel_Disposed(object sender, EventArgs e)
        {
            _chartViewModel.Disposed -= new EventHandler(ChartViewModel_Disposed);
            _chartViewModel.QuotationsChanged -= new EventHandler(ChartViewModel_QuotationsChanged);

            BarsAdded = null;
            BarsCleared = null;
        }

        private void LastQuotation_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A new BarInfo is built because its setters are private. This assumes _bars[0] is the
            // bar for _lastQuotation.
            _bars[0] = new BarInfo(_lastQuotation.Open, _lastQuotation.High, _lastQuotation.Low, 
                _lastQuotation.Close, _lastQuotation.Volume, _lastQuotation.Time);
        }

        #endregion

        #region Events

        internal event EventHandler<EventArgs> BarsCleared;
        internal event EventHandler<BarInfoEventArgs> BarsAdded;

        #endregion

        #region Properties

        /// <summary>
        /// Returns a copy, so later updates do not change an array the caller already holds.
        /// </summary>
        internal DradaRex.TradeRobots.Api.IBarInfo[] Bars
        {
            get
            {
                return _bars.ToArray();
            }
        }

        #endregion
    }
}
