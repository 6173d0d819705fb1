/*
 * Shows log entries requested from TradeManager for a chosen date range, newest first. The toolbar
 * can be used only while the current account is a MasterAccount, and the list is emptied when the
 * connection drops. A load replaces the whole list with the callback's items, and the Load button
 * stays disabled until that callback arrives.
 */
using DradaRex.Core;
using DradaRex.Terminal.Model;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace DradaRex.Terminal.View
{
    /// <summary>
    /// Interaction logic for MatLogView.xaml
    /// </summary>
    public partial class MatLogView : UserControl
    {
        /// <summary>
        /// Sorted view over _logItems that is bound to the grid, so changes to _logItems show up
        /// through it.
        /// </summary>
        ListCollectionView _collectionView;
        ObservableCollection<MatLogItem> _logItems;

        public MatLogView()
        {
            this.InitializeComponent();

            this.panelToolbar.IsEnabled = false;
            _logItems = new ObservableCollection<MatLogItem>();
            _collectionView = new ListCollectionView(_logItems);
            // Newest entries come first, by their Time property.
            _collectionView.SortDescriptions.Add(new System.ComponentModel.SortDescription("Time", System.ComponentModel.ListSortDirection.Descending));
            datagridMatLog.ItemsSource = _collectionView;

            TradeManager.Instance.AccountChanged += TradeManager_AccountChanged;
            TradeManager.Instance.ConnectionStateChanged += TradeManager_ConnectionStateChanged;
        }

        void MatLogView_Loaded(object sender, RoutedEventArgs e)
        {
            this.dateTimePickerFrom.Value = DateTime.Today;
            this.dateTimePickerTo.Value = DateTime.Today;
        }

        void TradeManager_AccountChanged(object sender, EventArgs e)
        {
            // Any other account type, including none, disables the toolbar.
            if (TradeManager.Instance.Account is MasterAccount)
            {
                this.panelToolbar.IsEnabled = true;
            }
            else
            {
                this.panelToolbar.IsEnabled = false;
            }
        }

        void TradeManager_ConnectionStateChanged(object sender, ConnectionStateEventArgs e)
        {
            if (TradeManager.Instance.ConnectionState == ConnectionState.Disconnected)
            {
                // Only a disconnect clears the list; other state changes leave the loaded entries
                // in place.
                _logItems.Clear();
            }
        }

        void buttonLoad_Click(object sender, RoutedEventArgs e)
        {
            // Both dates are required; if either is missing, nothing is requested and the button
            // stays enabled.
            if (!this.dateTimePickerFrom.Value.HasValue || !this.dateTimePickerTo.Value.HasValue)
                return;
            this.buttonLoad.IsEnabled = false;

            // SpecifyKind only labels the picked date as UTC, without shifting its clock value.
            var from = DateTime.SpecifyKind(this.dateTimePickerFrom.Value.Value, DateTimeKind.Utc);
            // Adding a day makes the range cover the whole To day: picking today for both gives
            // today 00:00 to tomorrow 00:00.
            var to = DateTime.SpecifyKind(this.dateTimePickerTo.Value.Value, DateTimeKind.Utc).AddDays(1);

            TradeManager.Instance.RequestMatLog(from, to, 100, (logItems, error) =>
                {
                    // Re-enabled on both success and error.
                    this.buttonLoad.IsEnabled = true;

                    // On error, the previously loaded entries are kept.
                    if (error == null)
                    {
                        _logItems.Clear();
                        foreach (var item in logItems)
                        {
                            _logItems.Add(item);
                        }
                    }
                });
        }
    }
}
