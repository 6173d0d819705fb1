/*
 * Presents trade robot descriptions in a tree with a single group, "Indicators", whose children
 * are the descriptions marked as indicators. The user can drag the selected description out of the
 * tree as a copy. The group's name follows UI culture changes, and its children follow Add and
 * Reset notifications from the controller's description collection.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

using DradaRex.Terminal.Model;
using DradaRex.Terminal.Controllers;
using DradaRex.Terminal.Controls;
using DradaRex.Terminal.Localization;

namespace DradaRex.Terminal.View
{
	/// <summary>
	/// Компонент отображающий список торговых роботов подключённых к терминалу 
	/// </summary>
	public partial class TradeRobotsView
	{
		#region Class TradeRobotGroupTreeItem
		public class TradeRobotGroupTreeItem : ModelBase
		{
			private string _name;
			public string Name
			{
				get { return _name; }
				set
				{
					if( _name != value )
					{
						_name = value;
						OnPropertyChanged( "Name" );
					}
				}
			}

			public ObservableCollection<TradeRobotDescription> Children
			{
				get { return _tradeRobotsDescriptions; }
			}

			/// <summary>
			/// An ObservableCollection lets the bound tree show children that are added or cleared
			/// after binding.
			/// </summary>
			private ObservableCollection<TradeRobotDescription> _tradeRobotsDescriptions =
				new ObservableCollection<TradeRobotDescription>();

		}
		#endregion

		/// <summary>
		/// A plain list is enough because its only group is added in the constructor; the code
		/// below reaches that group as index 0.
		/// </summary>
		private List<TradeRobotGroupTreeItem> _tradeRobotsGroups;

		public TradeRobotsView()
		{
			InitializeComponent();

			_tradeRobotsGroups = new List<TradeRobotGroupTreeItem>();
			_tradeRobotsGroups.Add( new TradeRobotGroupTreeItem() { Name = Strings.GEN_Indicators } );

			treeviewTradeRobots.ItemsSource = _tradeRobotsGroups;

			TradeManager.Instance.UICultureChanged += TradeManager_UICultureChanged;
			// Descriptions that were already in the controller before this subscription are not
			// added to the group.
			TradeRobotsController.Instance.TradeRobotsDescriptions.CollectionChanged += TradeRobotsDescriptions_CollectionChanged;
		}

		#region Losalizations

		private void TradeManager_UICultureChanged( object sender, System.EventArgs e )
		{
			_tradeRobotsGroups[0].Name = Strings.GEN_Indicators;
		}

		#endregion

		#region Trade robots robots
		private void TradeRobotsDescriptions_CollectionChanged( object sender, NotifyCollectionChangedEventArgs e )
		{
			if( e.Action == NotifyCollectionChangedAction.Add )
			{
				foreach( TradeRobotDescription descr in e.NewItems )
				{
					// Descriptions that are not indicators are skipped. Remove and Replace
					// notifications are not handled, so a removed indicator stays in the tree
					// until a Reset clears the group.
					if( descr.IsIndicator )
						_tradeRobotsGroups[0].Children.Add( descr );
				}
			}

			if( e.Action == NotifyCollectionChangedAction.Reset )
			{
				_tradeRobotsGroups[0].Children.Clear();
			}
		}
		#endregion

		private Point _startPoint;
		private void datagridTradeRobots_PreviewMouseLeftButtonDown( object sender, MouseButtonEventArgs e )
		{
			// The press position is saved as the possible start of a drag.
			_startPoint = e.GetPosition( null );
		}

		private void datagridTradeRobots_MouseMove( object sender, MouseEventArgs e )
		{
			if( e.LeftButton == MouseButtonState.Pressed )
			{
				Vector v = _startPoint - e.GetPosition( null );
				// A drag starts only after the pointer moves beyond the system minimum drag
				// distance on either axis. For example, with a minimum of 4, a move of (5, 0)
				// starts one and a move of (3, 3) does not.
				if( ( Math.Abs( v.X ) > SystemParameters.MinimumHorizontalDragDistance ) ||
					( Math.Abs( v.Y ) > SystemParameters.MinimumVerticalDragDistance ) )
				{
					var selectedDescription = treeviewTradeRobots.SelectedItem as TradeRobotDescription;
					if( selectedDescription != null )
					{
						// Group nodes are not TradeRobotDescription, so they cannot be dragged.
						// The data object carries the description itself, and only the Copy effect
						// is allowed.
						DataObject data = new DataObject( selectedDescription );
						DragDrop.DoDragDrop( treeviewTradeRobots, data, DragDropEffects.Copy );
					}
				}
			}
		}
	}
}
