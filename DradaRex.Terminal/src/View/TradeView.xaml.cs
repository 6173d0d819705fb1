/*
 * Shows open positions and pending orders from the shared trade items, newest Id first, and runs
 * the edit-order command on a row double click. For master accounts the grid shows sub-position
 * columns. A double click inside a position's sub-position list makes that sub-position, rather
 * than the row, the item returned by SelectedTradeItem.
 */
using DradaRex.Terminal.Model;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace DradaRex.Terminal.View
{
    /// <summary>
    /// Interaction logic for TradeView.xaml
    /// </summary>
    public partial class TradeView : UserControl
    {
        /// <summary>
        /// Set by the sub-position list's double click, so the row handler keeps
        /// _selectedSubPosition instead of clearing it.
        /// </summary>
        bool _isListViewSubPositionsClick;
        ListCollectionView _collectionView;
        /// <summary>
        /// Remains set until a row double click that is not preceded by a sub-position double click
        /// clears it.
        /// </summary>
        TradeItem _selectedSubPosition;

        public TradeView()
        {
            this.InitializeComponent();
            _collectionView = new ListCollectionView(TradeManager.Instance.TradeItems);
            _collectionView.SortDescriptions.Add(new System.ComponentModel.SortDescription("Id", System.ComponentModel.ListSortDirection.Descending));
            _collectionView.Filter = this.FilterPositions;

            this.datagridTrades.ItemsSource = _collectionView;
            TradeManager.Instance.AccountChanged += TradeManager_AccountChanged;
        }

        void TradeManager_AccountChanged(object sender, EventArgs e)
        {
            // The sub-position columns appear only for a MasterAccount; the second column copies
            // the first one's visibility.
            this.columnExpandSubPosition.Visibility = TradeManager.Instance.Account is Model.MasterAccount ? Visibility.Visible : Visibility.Hidden;
            this.columnSubPosition.Visibility = this.columnExpandSubPosition.Visibility;
        }

        /// <summary>
        /// Only Position and PendingOrder items pass; any other TradeItem kind is hidden.
        /// </summary>
        bool FilterPositions(object tradeItem)
        {
            if (tradeItem is Position)
            {
                return true;
            }

            if (tradeItem is PendingOrder)
            {
                return true;
            }
            return false;
        }

        public TradeItem SelectedTradeItem 
        {
            get
            {
                // A chosen sub-position takes precedence over the grid's selected row.
                return _selectedSubPosition ?? this.datagridTrades.SelectedItem as TradeItem;
            }
        }

        void datagridTradesRow_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Only the left button acts; other buttons fall through untouched.
            if (e.ChangedButton == MouseButton.Left)
            {
                // The flag is consumed here, so the next plain row double click resets the
                // sub-position.
                if (_isListViewSubPositionsClick)
                {
                    _isListViewSubPositionsClick = false;
                }
                else
                {
                    _selectedSubPosition = null;
                }

                TradeCommands.EditOrder.Execute(null, null);
                e.Handled = true;
            }
        }

        void listviewSubPositions_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                var listView = sender as ListView;
                // Null if the list has no selected TradeItem, in which case SelectedTradeItem
                // falls back to the grid row.
                _selectedSubPosition = listView.SelectedItem as TradeItem;
                _isListViewSubPositionsClick = true;
                e.Handled = true;
            }
        }

        void buttonExpandSubPosition_Click(object sender, RoutedEventArgs e)
        {
            var position = (sender as System.Windows.Controls.Primitives.ToggleButton).Tag as Position;
            // The toggle's Tag carries the row's Position; toggles whose Tag is not a Position
            // change nothing.
            if (position != null)
            {
                position.IsExpanded = (sender as System.Windows.Controls.Primitives.ToggleButton).IsChecked.Value;
            }
        }
    }
}
