/*
 * A card for one favorite binary-option symbol, bound to a FavoriteItem through DataContext. When
 * the DataContext changes, it relabels the two buttons to match the item's BOGameType. Each button
 * maps its click to the matching TradeCommand and passes it to OpenOrder. OpenOrder disables the
 * item, sends a binary open request through TradeManager and, in the callback, shows the new
 * position or the error. The close button removes the item from the shared FavoritesController
 * list.
 */
using DradaRex.Core;
using DradaRex.Terminal.Controllers;
using DradaRex.Terminal.Localization;
using DradaRex.Terminal.Model;
using DradaRex.Terminal.Windows;
using System.Collections.Generic;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using Xceed.Wpf.Toolkit;


namespace DradaRex.Terminal.Controls
{
    public partial class FavoriteBinarySymbolControl : UserControl
    {
        #region Constructor

        public FavoriteBinarySymbolControl()
		{
            InitializeComponent();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Only the label text is switched here, so any binding or trigger on the buttons stays
        /// untouched. None gets the same Up/Down labels as UpDown, but the click handlers have no
        /// case for None, so on such an item neither button sends an order.
        /// </summary>
        private void Control_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            FavoriteItem item = this.DataContext as FavoriteItem;
            if (item != null)
            {
                switch (item.BOGameType)
                {
                    case BinaryGameType.None:
                    case BinaryGameType.UpDown:
                        textblockUp.Text = Strings.GEN_Up;
                        textblockDown.Text = Strings.GEN_Down;
                        break;
                    case BinaryGameType.EvenOdd:
                        textblockUp.Text = Strings.GEN_Even;
                        textblockDown.Text = Strings.GEN_Odd;
                        break;
                    case BinaryGameType.BigSmall:
                        textblockUp.Text = Strings.GEN_Big;
                        textblockDown.Text = Strings.GEN_Small;
                        break;
                }
            }
        }

        /// <summary>
        /// Looks up the part named "OverflowGrid" in the toolbar's template and collapses it, which
        /// hides the overflow toggle. If the template has no such part, the toolbar is left as it
        /// is.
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

        /// <summary>
        /// The item is removed from the controller's shared collection, and no trade is cancelled.
        /// </summary>
        private void buttonClose_Click(object sender, RoutedEventArgs e)
        {
            FavoriteItem item = DataContext as FavoriteItem;
            if (item != null)
            {
                FavoritesController.Instance.Favorites.Remove(item);
            }
        }

        /// <summary>
        /// The Up button stands for the first outcome of each game type: UP, EVEN or BIG. Each
        /// choice must line up with the labels set in Control_DataContextChanged.
        /// </summary>
        private void buttonUp_Click(object sender, RoutedEventArgs e)
        {
            FavoriteItem item = DataContext as FavoriteItem;            
            if (item != null)
            {
                switch (item.BOGameType)
                {
                    case BinaryGameType.UpDown:
                        this.OpenOrder(TradeCommand.UP);
                        break;
                    case BinaryGameType.EvenOdd:
                        this.OpenOrder(TradeCommand.EVEN);
                        break;
                    case BinaryGameType.BigSmall:
                        this.OpenOrder(TradeCommand.BIG);
                        break;
                    default:
                        break;
                }
            }                     
        }

        /// <summary>
        /// Mirrors buttonUp_Click with the second outcome of each game type: DOWN, ODD or SMALL.
        /// </summary>
        private void buttonDown_Click(object sender, RoutedEventArgs e)
        {
            FavoriteItem item = DataContext as FavoriteItem;
            if (item != null)
            {
                switch (item.BOGameType)
                {
                    case BinaryGameType.UpDown:
                        this.OpenOrder(TradeCommand.DOWN);
                        break;
                    case BinaryGameType.EvenOdd:
                        this.OpenOrder(TradeCommand.ODD);
                        break;
                    case BinaryGameType.BigSmall:
                        this.OpenOrder(TradeCommand.SMALL);
                        break;
                    default:
                        break;
                }
            }                    
        }

        /// <summary>
        /// A cleared spinner reports a null NewValue; it is reset to the item's MinVolume instead.
        /// That assignment raises this event again with a non-null value, which passes through
        /// without change.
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

        /// <summary>
        /// A missing Bid or Ask counts as no live quote, so nothing is sent, even though neither
        /// price is passed to the request. IsEnabled is cleared first so the user can't send a
        /// second order before the callback arrives.
        /// </summary>
        private void OpenOrder(TradeCommand command)
        {
            FavoriteItem item = this.DataContext as FavoriteItem;
            if (item == null) return;
            if (!item.Bid.HasValue || !item.Ask.HasValue) return;
            item.IsEnabled = false;

            TradeManager.Instance.RequestBinaryOpenPosition(command, item.Symbol, item.Volume, item.PeriodSeconds, default(decimal), default(decimal), (BinaryPosition position, ErrorEventArgs error) =>
            {
                // The callback can arrive after the card has been unloaded, for example after its
                // favorite was removed. The check then skips both the dialog and the re-enabling.
                if (!this.IsLoaded) return;
                if (error == null)
                {
                    // Open Dialog
                    BinaryPositionWindow2 window = new BinaryPositionWindow2();
                    // Making the main window the owner keeps the position window tied to it.
                    window.Owner = Application.Current.MainWindow;
                    window.Show(position);
                }
                else
                {
                    App.ShowMessageBox(error.Message);
                }
                // The item is re-enabled only while the connection is still Connected, whether the
                // request succeeded or failed.
                item.IsEnabled = TradeManager.Instance.ConnectionState == ConnectionState.Connected;
            });
        }

        #endregion
    }
}
