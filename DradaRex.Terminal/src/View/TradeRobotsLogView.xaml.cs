/*
 * Shows the shared log's trade-robot entries newest first, and lets the user narrow them to one
 * robot through a combo box whose first entry, "All", means no filter. The combo box gains names
 * as new robot entries arrive. A selection change refreshes the view so the filter is applied
 * again. The clear button resets the list to "All" and removes every trade-robot entry from the
 * log.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

using DradaRex.Core;
using DradaRex.Terminal.Localization;
using DradaRex.Terminal.Model;

namespace DradaRex.Terminal.View
{
    /// <summary>
    /// Компонент, отображающий лог всех торговых роботов
    /// </summary>
    public partial class TradeRobotsLogView : UserControl
    {
        private ListCollectionView _logItemsCollectionView;
        /// <summary>
        /// Index 0 always holds "All" and robot names start at index 1; the duplicate check and the
        /// clearing loop below rely on this.
        /// </summary>
        private ObservableCollection<string> _robotsNamesCollection;

        public TradeRobotsLogView()
        {
            InitializeComponent();

            // Создание представления записей лога
            _logItemsCollectionView = new ListCollectionView(Logger.LogItems);
            _logItemsCollectionView.SortDescriptions.Add(new SortDescription("Time", ListSortDirection.Descending));
            _logItemsCollectionView.Filter = FilterLogItems;
            datagridTradeRobotsLog.ItemsSource = _logItemsCollectionView;

            // Заполнение отфильтровывающего комбо-бокса
            _robotsNamesCollection = new ObservableCollection<string>();
            _robotsNamesCollection.Add("All");
            comboboxTradeRobots.ItemsSource = _robotsNamesCollection;
            comboboxTradeRobots.SelectedIndex = 0;
            // Only entries added after this subscription add names, so robots that already have
            // entries in the log are not offered in the combo box.
            Logger.LogItems.CollectionChanged += LogItems_CollectionChanged;
        }

        private bool FilterLogItems(object item)
        {
            var logItem = item as LogItem;
            // SelectedIndex 0 ("All") and -1 (nothing selected) both let every trade-robot entry
            // through. Otherwise the entry's Method must equal the chosen name.
            return (logItem.Type == LogItemType.TradeRobot)
                       && (comboboxTradeRobots.SelectedIndex <= 0
                           || logItem.Method == (string)comboboxTradeRobots.SelectedItem);
        }

        private void LogItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (LogItem item in e.NewItems)
                {
                        // Skip(1) leaves "All" out of the duplicate check.
                        if (item.Type == LogItemType.TradeRobot && !_robotsNamesCollection.Skip(1).Contains(item.Method))
                        {
                            _robotsNamesCollection.Add(item.Method);
                        }
                }
            }
        }

        private void comboboxTradeRobots_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            _logItemsCollectionView.Refresh();
        }

        private void buttonClearAll_Click(object sender, RoutedEventArgs e)
        {
            // Selecting "All" first moves the filter off any name that is about to be removed.
            comboboxTradeRobots.SelectedIndex = 0;
            while (_robotsNamesCollection.Count > 1)
                _robotsNamesCollection.RemoveAt(1);

            // The matches are copied to a list first, because removing items from Logger.LogItems
            // while the Where query enumerates it would change the collection under the query.
            var logItems = Logger.LogItems.Where(item => (item.Type == LogItemType.TradeRobot)).ToList();
            logItems.ForEach(item => Logger.LogItems.Remove(item));
        }

        private void datagridTradeRobotsLog_CopyingRowClipboardContent(object sender, DataGridRowClipboardEventArgs e)
        {
        }
    }
}
