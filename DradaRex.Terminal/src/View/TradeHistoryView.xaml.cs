/*
 * Shows the manager's HistoryOperations in a grid, newest first by Time. Because the view wraps
 * that collection, entries added there appear here in sorted order.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace DradaRex.Terminal.View
{
    /// <summary>
    /// Interaction logic for TradeHistoryView.xaml
    /// </summary>
    public partial class TradeHistoryView : UserControl
    {
        ListCollectionView _collectionView;

        public TradeHistoryView()
        {
            this.InitializeComponent();

            _collectionView = new ListCollectionView(TradeManager.Instance.HistoryOperations);
            _collectionView.SortDescriptions.Add(new System.ComponentModel.SortDescription("Time", System.ComponentModel.ListSortDirection.Descending));
            this.datagridHistory.ItemsSource = _collectionView;
        }
    }
}
