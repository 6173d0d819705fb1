using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.ComponentModel;
using System.Collections.ObjectModel;

using DradaRex.Terminal.Model;
using DradaRex.Terminal.Controllers;
using DradaRex.Terminal.Model.Settings;

namespace DradaRex.Terminal.View
{
	/// <summary>
	/// Компонент отображающий список символов двоичных опционов
	/// </summary>
	public partial class BinarySymbolsView : UserControl
	{
		#region Class SymbolsOrder

		/// <summary>
		/// Sort order comes from the user's saved SymbolsOrder list: a symbol sorts by its index
		/// there, and a symbol missing from the list gets -1 and so sorts first.
		/// </summary>
		private class SymbolsOrder : IComparer
		{
			/// <summary>
			/// The reference is taken once when the comparer is created, so replacing the
			/// SymbolsOrder collection in settings is not seen here.
			/// </summary>
			private ObservableCollection<string> _symbolsOrder = SettingsController.Instance.BinarySymbolsViewSettings.SymbolsOrder;


			#region IComparer Members

			public int Compare( object x, object y )
			{
				// With an empty order list every pair compares as equal, so the resulting order is
				// whatever the sort algorithm produces.
				if( _symbolsOrder.Count > 0 )
				{
					string symbol1 = ( x as SymbolBase ).Symbol;
					string symbol2 = ( y as SymbolBase ).Symbol;
					return _symbolsOrder.IndexOf( symbol1 ).CompareTo( _symbolsOrder.IndexOf( symbol2 ) );
				}
				else
					return 0;
			}

			#endregion
		}

		#endregion
		/// <summary>
		/// Событие, когда выбирают другую символ
		/// </summary>
		public event EventHandler<EventArgs> SelectedSymbolChanged;

		private ListCollectionView _collectionView;
		private BinarySymbolsViewSettings _settings;

		/// <summary>
		/// The filter and sort read the same SymbolsOrder list: a non-empty list both limits and
		/// orders the visible symbols.
		/// </summary>
		public BinarySymbolsView()
		{
			InitializeComponent();

			_collectionView = new ListCollectionView( TradeManager.Instance.BinarySymbols );
			_collectionView.CustomSort = new SymbolsOrder();
			_collectionView.Filter = FilterSymbols;

			_settings = SettingsController.Instance.BinarySymbolsViewSettings;
			_settings.PropertyChanged += Settings_PropertyChanged;

			datagridSymbols.ItemsSource = _collectionView;
		}

		/// <summary>
		/// Выбранный символ
		/// </summary>
		public BinarySymbol SelectedSymbol
		{
			get
			{
				return datagridSymbols.SelectedItem as BinarySymbol;
			}
			set
			{
				datagridSymbols.SelectedItem = value;
			}
		}

		private bool FilterSymbols( object obj )
		{
			// An empty order list means no selection was made, so every symbol is shown.
			if( _settings.SymbolsOrder.Count > 0 )
			{
				SymbolBase symbol = (SymbolBase)obj;
				return _settings.SymbolsOrder.Contains( symbol.Symbol );
			}
			else
				return true;
		}

		private void Settings_PropertyChanged( object sender, PropertyChangedEventArgs e )
		{
			// Only a change notification for SymbolsOrder re-runs the filter and sort; edits
			// inside the collection that raise no such notification leave the view stale.
			if( e.PropertyName == "SymbolsOrder" )
				_collectionView.Refresh();
		}

		// Открытие графика двоичного опциона по двойному нажатию в списке
		private void datagridSymbolsRow_MouseDoubleClick( object sender, MouseButtonEventArgs e )
		{
			// The command gets no parameter; the selected symbol is expected to be read from
			// SelectedSymbol.
			TradeCommands.NewOrder.Execute( null, null );
		}

		// Вызов события, когда получен фокус
		private void datagridSymbols_GotFocus( object sender, RoutedEventArgs e )
		{
			// Focus also raises SelectedSymbolChanged, so a listener learns this grid is the
			// active source even when the selection stays the same.
			if( SelectedSymbolChanged != null )
				SelectedSymbolChanged( this, EventArgs.Empty );
		}

		// Вызов события, когда выбрана другая котировка
		private void datagridSymbols_SelectionChanged( object sender, SelectionChangedEventArgs e )
		{
			if( SelectedSymbolChanged != null )
				SelectedSymbolChanged( this, EventArgs.Empty );
		}

		// Получение фокуса по нажатию мыши
		private void datagridSymbols_MouseButtonDown( object sender, MouseButtonEventArgs e )
		{
			// Clicking gives the grid focus so GotFocus fires and the event above is raised.
			datagridSymbols.Focus();
		}
	}
}
