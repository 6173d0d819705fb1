/*
 * Lists the shared sub-account collection sorted by Id, and binds the master-account panel to the
 * current account when that account is a MasterAccount. The percent-or-lots column is shown only
 * while that account's CurrentAllocation is Lots or Percent. The column is kept in step by
 * watching the account's PropertyChanged. On each account change the handler moves from the
 * previous master account to the new one, so only the current account drives the column.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace DradaRex.Terminal.View
{
    /// <summary>
    /// Interaction logic for SubAccountsView.xaml
    /// </summary>
    public partial class SubAccountsView : UserControl
    {
        Model.MasterAccount _masterAccount;
        ListCollectionView _collectionView;
        
        public SubAccountsView()
        {
            this.InitializeComponent();

            // The view wraps the manager's collection, so sub-accounts added or removed there
            // appear here.
            _collectionView = new ListCollectionView(TradeManager.Instance.SubAccounts);
            _collectionView.SortDescriptions.Add(new System.ComponentModel.SortDescription("Id", System.ComponentModel.ListSortDirection.Ascending));

            this.panelMasterAccount.IsEnabled = false;
            this.datagridSubAccounts.ItemsSource = _collectionView;
            // Stays hidden until an account with a Lots or Percent allocation is set.
            this.columnPercentOrLots.Visibility = Visibility.Hidden;

            TradeManager.Instance.AccountChanged += TradeManager_AccountChanged;
        }

        void TradeManager_AccountChanged(object sender, EventArgs e)
        {
            // Unhooked first, so a replaced master account no longer updates the column.
            if (_masterAccount != null)
            {
                _masterAccount.PropertyChanged -= MasterAccount_PropertyChanged;
            }

            if (TradeManager.Instance.Account is Model.MasterAccount)
            {
                _masterAccount = TradeManager.Instance.Account as Model.MasterAccount;
                _masterAccount.PropertyChanged += MasterAccount_PropertyChanged;

                this.panelMasterAccount.IsEnabled = true;
                this.panelMasterAccount.DataContext = _masterAccount;

                // Lots or Percent shows the column; any other allocation value hides it.
                this.columnPercentOrLots.Visibility = _masterAccount.CurrentAllocation == Core.MatAllocationType.Lots
                    || _masterAccount.CurrentAllocation == Core.MatAllocationType.Percent ? Visibility.Visible : Visibility.Hidden;
            }
            else
            {
                this.panelMasterAccount.IsEnabled = false;
                // Clearing DataContext drops the panel's bindings to the previous master account.
                this.panelMasterAccount.DataContext = null;
                this.columnPercentOrLots.Visibility = Visibility.Hidden;
            }
        }

        void MasterAccount_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Other property changes are ignored; only the allocation affects the column.
            if (e.PropertyName == "CurrentAllocation")
            {
                this.columnPercentOrLots.Visibility = _masterAccount.CurrentAllocation == Core.MatAllocationType.Lots
                    || _masterAccount.CurrentAllocation == Core.MatAllocationType.Percent ? Visibility.Visible : Visibility.Hidden;
            }
        }

        void comboboxAllocation_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        void SubAccountEnable_Checked(object sender, RoutedEventArgs e)
        {
        }

        void buttonSaveChanges_Click(object sender, RoutedEventArgs e)
        {
        }

        void buttonManage_Click(object sender, RoutedEventArgs e)
        {
            Windows.SubAccountsManagementWindow window = new Windows.SubAccountsManagementWindow();
            // The window is owned by the main window and shown modally, so this handler returns
            // only after it closes.
            window.Owner = App.Current.MainWindow;
            window.ShowDialog();
        }
    }
}
