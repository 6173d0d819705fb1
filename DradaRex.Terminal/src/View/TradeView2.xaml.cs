/*
 * Lists positions and pending orders from the trade manager in a tree. A row double click runs the
 * edit-order command, and a toggle button expands or collapses a position. The control serves as
 * its own comparer for the view's custom sort.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.ComponentModel;

using DradaRex.Terminal.Model;
using DradaRex.Terminal.Controllers;

namespace DradaRex.Terminal.View
{
	/// <summary>
	/// Компонент, отображающий все позиции и отложенные ордера
	/// </summary>
	public partial class TradeView2 : UserControl, IComparer
	{
		private ListCollectionView _collectionView;

		public TradeView2()
		{
			InitializeComponent();

			_collectionView = new ListCollectionView( TradeManager.Instance.TradeItems );
			_collectionView.SortDescriptions.Add( new SortDescription( "Id", ListSortDirection.Descending ) );
			_collectionView.Filter = FilterPositions;
			_collectionView.CustomSort = this;
			
			treeViewTrades.ItemsSource = _collectionView;

			TradeManager.Instance.AccountChanged += TradeManager_AccountChanged;
		}

		private void TradeManager_AccountChanged( object sender, EventArgs e )
		{
		}

		// Фильтр моделей отображения, нужен, чтобы отображать только позиции и отложенные ордера.
		private bool FilterPositions( object tradeItem )
		{
			if( tradeItem is Position )
				return true;

			if( tradeItem is PendingOrder )
				return true;

			return false;
		}

		/// <summary>
		/// Выбранная модель отображения в списке
		/// </summary>
		public TradeItem SelectedTradeItem
		{
			get { return treeViewTrades.SelectedItem as TradeItem; }
		}

		private void datagridTradesRow_MouseDoubleClick( object sender, MouseButtonEventArgs e )
		{
			// A double click whose original source is the ScrollViewer itself, rather than row
			// content, runs no command.
			if (e.OriginalSource is ScrollViewer)
				return;

			TradeCommands.EditOrder.Execute( null, null );
			// Marking the event handled keeps it from bubbling further up the tree.
			e.Handled = true;
		}

		private void buttonExpandSubPosition_Click( object sender, RoutedEventArgs e )
		{
			// The toggle's Tag carries the Position it belongs to, and the position's IsExpanded
			// takes the toggle's checked state.
			var position = (sender as ToggleButton).Tag as Position;
			position.IsExpanded = (sender as ToggleButton).IsChecked.Value;
		}

		#region IComparer Members

		/// <summary>
		/// Places every item that is not a SubPosition before every SubPosition, and treats two
		/// items of the same kind as equal. For example, (Position, SubPosition) gives -1,
		/// (SubPosition, PendingOrder) gives 1, and (Position, PendingOrder) gives 0.
		/// </summary>
		public int Compare( object x, object y )
		{
			if( y is SubPosition )
			{
				if( x is SubPosition )
					return 0;
				else
					return -1;
			}
			else if( x is SubPosition )
			{
				if( y is SubPosition )
					return 0;
				else
					return 1;
			}

			return 0;
		}

		#endregion
	}
}
