/*
 * Draws a live bid/ask tick chart for whichever symbol was last selected in either the symbols
 * view or the binary symbols view. Selecting a symbol resets the chart, sets its header and
 * precision, and replays ticks from TicksCache. After that, each Tick event for the same symbol
 * appends one point.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace DradaRex.Terminal.View
{
    /// <summary>
    /// Interaction logic for TickChartView.xaml
    /// </summary>
    public partial class TickChartView : UserControl
    {
        Model.SymbolBase _symbol;

        public TickChartView()
        {
            InitializeComponent();
        }

        void TickChartView_Loaded(object sender, RoutedEventArgs e)
        {
            TradeManager.Instance.Tick += TradeManager_Tick;
            Model.MainViewModel.Instance.SymbolsView.SelectedSymbolChanged += SymbolsView_SelectedSymbolChanged;
            Model.MainViewModel.Instance.BinarySymbolsView.SelectedSymbolChanged += BinarySymbolsView_SelectedSymbolChanged;
        }

        void TradeManager_Tick(object sender, Core.TickEventArgs e)
        {
            // Ticks that arrive before any symbol is selected are dropped.
            if (_symbol == null)
            {
                return;
            }

            // Ticks are matched by their symbol string; ticks for other symbols are ignored.
            if (e.Symbol == _symbol.Symbol)
            {
                this.tickChart.AddValue((double)e.Bid, (double)e.Ask);
            }
        }

        void SymbolsView_SelectedSymbolChanged(object sender, EventArgs e)
        {
            InitializeTickChart(Model.MainViewModel.Instance.SymbolsView.SelectedSymbol);
        }

        void BinarySymbolsView_SelectedSymbolChanged(object sender, EventArgs e)
        {
            InitializeTickChart(Model.MainViewModel.Instance.BinarySymbolsView.SelectedSymbol);
        }

        void InitializeTickChart(Model.SymbolBase symbol)
        {
            // Stored before the null check, so selecting nothing stops live updates but leaves the
            // last chart on screen.
            _symbol = symbol;

            if (_symbol == null)
            {
                return;
            }

            this.tickChart.Header = _symbol.Symbol;
            this.tickChart.ClearValues();
            this.tickChart.ValuesPrecision = (int)_symbol.Precision;

            // Fill from cache
            var cash = TradeManager.Instance.TicksCache.GetTicks(_symbol.Symbol);

            // With no cached ticks for the symbol, the chart starts empty and fills from live
            // ticks only.
            if (cash != null)
            {
                foreach (var t in cash)
                {
                    this.tickChart.AddValue((double)t.Bid, (double)t.Ask);
                }

                // The axis is adjusted only when the cache holds more points than the chart's
                // MaxValuesCount.
                if (cash.Count > this.tickChart.MaxValuesCount)
                {
                    this.tickChart.AdjustAxis();
                }
            }
        }
    }
}
