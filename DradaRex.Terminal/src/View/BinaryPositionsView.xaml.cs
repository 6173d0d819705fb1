/*
 * Shows only the binary positions from the shared trade list in a data grid, with the highest Id
 * first. A double-click on a row runs the edit order command.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using DradaRex.Terminal.Model;

namespace DradaRex.Terminal.View
{
  /// <summary>
  /// Interaction logic for BinaryPositionsView.xaml
  /// </summary>
  public partial class BinaryPositionsView : UserControl
  {
    #region Fields

    private ListCollectionView _collectionView;

    #endregion

    #region Constructors

    public BinaryPositionsView()
    {
      InitializeComponent();

      // The view wraps the shared TradeItems collection, so the grid sees changes to it.
      _collectionView = new ListCollectionView(TradeManager.Instance.TradeItems);
      _collectionView.SortDescriptions.Add(new SortDescription("Id", ListSortDirection.Descending));
      _collectionView.Filter = FilterPositions;

      datagridTrades.ItemsSource = _collectionView;
    }

    #endregion

    #region Methods

    bool FilterPositions(object tradeItem)
    {
      if (tradeItem is BinaryPosition)
        return true;
      return false;
    }

    #endregion

    #region Properties
    
    public BinaryPosition SelectedBinaryPosition
    {
      // Null when nothing is selected.
      get { return datagridTrades.SelectedItem as BinaryPosition; }
    }

    #endregion

    private void datagridTradesRow_MouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
      // Both arguments are null, so the clicked row is not handed to the command.
      TradeCommands.EditOrder.Execute(null, null);
    }

  }
}
