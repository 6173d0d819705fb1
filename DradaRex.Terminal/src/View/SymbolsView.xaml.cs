/*
 * Shows the shared symbol collection in the order and subset stored in the settings' SymbolsOrder
 * list; when that list is empty, every symbol appears in the collection's own order. The custom
 * comparer ranks symbols by their index in the list, and the filter drops any symbol not in it. As
 * a result, every symbol that gets compared has a real index. A settings change to SymbolsOrder
 * refreshes the view to reapply both. Selection and focus changes are reported through
 * SelectedSymbolChanged, and a row double click runs the new-order command.
 */
using DradaRex.Terminal.Controllers;
using DradaRex.Terminal.Model;
using DradaRex.Terminal.Model.Settings;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace DradaRex.Terminal.View
{
    /// <summary>
    /// Interaction logic for SymbolsView.xaml
    /// </summary>
    public partial class SymbolsView : UserControl
    {
        #region SymbolsOrder Class
        
        /// <summary>
        /// Comparer used as the view's CustomSort; items are cast to SymbolBase, so the view must
        /// hold only that type.
        /// </summary>
        class SymbolsOrder : System.Collections.IComparer
        {
            /// <summary>
            /// Holds the settings collection that was read when the comparer was built.
            /// </summary>
            ObservableCollection<string> _symbolsOrder = SettingsController.Instance.SymbolsViewSettings.SymbolsOrder;

            public int Compare(object x, object y)
            {
                if (_symbolsOrder.Count > 0)
                {
                    var sx = (x as SymbolBase).Symbol;
                    var sy = (y as SymbolBase).Symbol;

                    // Position in the saved list decides the order: with the list [B, A], B has
                    // index 0 and A has index 1, so B sorts first.
                    return _symbolsOrder.IndexOf(sx).CompareTo(_symbolsOrder.IndexOf(sy));
                }
                else
                {
                    // With no saved order every pair compares equal, so no order is imposed.
                    return 0;
                }
            }
        }
        #endregion

        ListCollectionView _collectionView;
        SymbolsViewSettings _settings;

        public SymbolsView()
        {
            InitializeComponent();

            _collectionView = new ListCollectionView(TradeManager.Instance.Symbols);
            _collectionView.CustomSort = new SymbolsOrder();
            _collectionView.Filter = this.FilterSymbols;

            _settings = SettingsController.Instance.SymbolsViewSettings;
            _settings.PropertyChanged += Settings_PropertyChanged;


            this.datagridSymbols.ItemsSource = _collectionView;
        }

        public Model.Symbol SelectedSymbol
        {
            get 
            { 
                return this.datagridSymbols.SelectedItem as Model.Symbol; 
            }
            set 
            { 
                this.datagridSymbols.SelectedItem = value; 
            }
        }

        public event EventHandler<EventArgs> SelectedSymbolChanged;

        /// <summary>
        /// An empty list lets everything through; otherwise only listed symbols pass, so the
        /// comparer's IndexOf never meets a missing symbol.
        /// </summary>
        bool FilterSymbols(object obj)
        {
            if (_settings.SymbolsOrder.Count > 0)
            {
                SymbolBase symbol = (SymbolBase)obj;
                return _settings.SymbolsOrder.Contains(symbol.Symbol);
            }
            return true;
        }

        void Settings_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SymbolsOrder")
            {
                // Refresh reapplies both the filter and the custom sort.
                _collectionView.Refresh();
            }
        }

        void datagridSymbolsRow_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // The command runs with no parameter and no target; the selected symbol is not passed
            // in.
            TradeCommands.NewOrder.Execute(null, null);
        }

        void datagridSymbols_GotFocus(object sender, RoutedEventArgs e)
        {
            // Raised on focus as well as on selection, so listeners can react to a symbol that was
            // already selected when the grid regains focus.
            if (SelectedSymbolChanged != null)
            {
                SelectedSymbolChanged(this, EventArgs.Empty);
            }
        }

        void datagridSymbols_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (SelectedSymbolChanged != null)
            {
                SelectedSymbolChanged(this, EventArgs.Empty);
            }
        }

        void datagridSymbols_MouseButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Focusing the grid can in turn raise SelectedSymbolChanged through the GotFocus
            // handler.
            this.datagridSymbols.Focus();
        }
    }
}
