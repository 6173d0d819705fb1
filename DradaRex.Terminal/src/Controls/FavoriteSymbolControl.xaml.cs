/*
 * A card for one favorite symbol, bound to a FavoriteItem through DataContext. It offers Buy and
 * Sell buttons, a volume spinner and a close button. Both trade buttons go through OpenOrder,
 * which sends a market order through TradeManager and reports the outcome in a message box.
 */
using DradaRex.Core;
using DradaRex.Terminal.Controllers;
using DradaRex.Terminal.Localization;
using DradaRex.Terminal.Model;
using System.Collections.Generic;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using Xceed.Wpf.Toolkit;

namespace DradaRex.Terminal.Controls
{
    public partial class FavoriteSymbolControl : UserControl
    {
        #region Constructor

        public FavoriteSymbolControl()
		{
            InitializeComponent();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Hides the toolbar's overflow toggle by collapsing the template part named
        /// "OverflowGrid", if the template has one.
        /// </summary>
        private void ToolBar_Loaded(object sender, RoutedEventArgs e)
        {
            ToolBar toolBar = sender as ToolBar;
            var overflowGrid = toolBar.Template.FindName("OverflowGrid", toolBar) as FrameworkElement;
            if (overflowGrid != null)
            {
                overflowGrid.Visibility = Visibility.Collapsed;
            }
        }

        private void buttonClose_Click(object sender, RoutedEventArgs e)
        {
            FavoriteItem item = DataContext as FavoriteItem;
            if (item != null)
            {
                FavoritesController.Instance.Favorites.Remove(item);
            }
        }

        private void buttonSell_Click(object sender, RoutedEventArgs e)
        {
            this.OpenOrder(TradeCommand.Sell);
        }

        private void buttonBuy_Click(object sender, RoutedEventArgs e)
        {
            this.OpenOrder(TradeCommand.Buy);
        }

        /// <summary>
        /// A cleared spinner snaps back to the item's MinVolume, so no order is sent with an empty
        /// volume.
        /// </summary>
        private void updownVolume_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (e.NewValue == null)
            {
                FavoriteItem item = DataContext as FavoriteItem;
                if (item != null)
                {
                    updownVolume.Value = item.MinVolume;
                }
                e.Handled = true;
            }
        }

        private void OpenOrder(TradeCommand command)
        {
            FavoriteItem item = this.DataContext as FavoriteItem;
            if (item == null) return;
            // Both sides of the quote are required before any order is sent. Disabling the item
            // blocks repeat clicks until the callback runs.
            if (!item.Bid.HasValue || !item.Ask.HasValue) return;
            item.IsEnabled = false;
            // Sell fills at the Bid and Buy at the Ask. For example, with Bid 1.1000 and Ask
            // 1.1002, a Buy is sent at 1.1002.
            decimal price = (command == TradeCommand.Sell ? item.Bid.Value : item.Ask.Value);
            TradeManager.Instance.RequestOpenOrder(command, item.Symbol, item.Volume, price, default(decimal), default(decimal), default(decimal), null, null, (PositionInfo positionInfo, long dealerRequestId, string failReason) =>
            {
                if (!this.IsLoaded) return;
                // A non-null failReason means the order failed; otherwise positionInfo is read for
                // the confirmation.
                if (failReason != null)
                {
                    App.ShowMessageBox(string.Format(Strings.MSG_OrderFailed, failReason));
                }
                else
                {
                    string message = string.Format(Strings.MSG_PositionOpened, positionInfo.Id, CustomEnumTypeConverter<TradeCommand>.GetDescription(positionInfo.Command), positionInfo.Volume, positionInfo.Symbol, positionInfo.OpenPrice.ToString(item.PriceFormat));
                    App.ShowMessageBox(message);
                }
                // Re-enables trading only if the connection is still up.
                item.IsEnabled = TradeManager.Instance.ConnectionState == ConnectionState.Connected;
            });
        }

        #endregion
    }
}
