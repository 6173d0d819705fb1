/*
 * Lets a master account edit its sub-accounts and allocation settings, then sends all changes in
 * one update request. The grid shows copies of the trade manager's sub-accounts, sorted by Id. The
 * allocation combo decides which option checkboxes are enabled and forces some of their values.
 * Saving disables the button until the callback reports success, which closes the dialog, or an
 * error, which re-enables it.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using DradaRex.Core;
using DradaRex.Terminal.Model;

namespace DradaRex.Terminal.Windows
{
    /// <summary>
    /// Interaction logic for SubAccountsManagementWindow.xaml
    /// </summary>
    public partial class SubAccountsManagementWindow : Window
    {
        /// <summary>
        /// Stays null when the current account is not a master account; the allocation controls
        /// then keep their defaults.
        /// </summary>
        private MasterAccount _masterAccount = null;
        private ListCollectionView _collectionView;

        public SubAccountsManagementWindow()
        {
            InitializeComponent();

            List<SubAccount> subAccountCopies = new List<SubAccount>();
            subAccountCopies.AddRange(TradeManager.Instance.SubAccounts.Select(sa => sa.Copy())); // make a copy of subaccount list
            _collectionView = new ListCollectionView(subAccountCopies);
            // The sort applies only to the view; SourceCollection keeps the original order, and
            // that is the order sent on save.
            _collectionView.SortDescriptions.Add(new SortDescription("Id", ListSortDirection.Ascending));
            datagridSubAccounts.ItemsSource = _collectionView;

            if (TradeManager.Instance.Account is MasterAccount)
            {
                _masterAccount = TradeManager.Instance.Account as MasterAccount;

                comboboxAllocation.ItemsSource = _masterAccount.AvailableAllocations;
                // If the selection-change handler runs here, the checkbox assignments below come
                // after it, so the saved settings take precedence over the values it forces.
                comboboxAllocation.SelectedItem = _masterAccount.CurrentAllocation;
                checkboxPreciseMode.IsChecked = _masterAccount.PreciseMode;
                checkboxEnforceFullAllocation.IsChecked = _masterAccount.EnforceFullAllocation;
                checkboxProhibitSubAccountClosePositions.IsChecked = _masterAccount.ProhibitSubAccountClosePositions;
            }
        }

        private void comboboxAllocation_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var allocationType = (MatAllocationType)comboboxAllocation.SelectedItem;
            // The column is shown for Leverage, Percent and Lots. Otherwise it is Hidden, which
            // keeps its width in the layout.
            columnPercentOrLots.Visibility = (allocationType == MatAllocationType.Leverage || allocationType == MatAllocationType.Percent || allocationType == MatAllocationType.Lots) ? Visibility.Visible : Visibility.Hidden;
            // The enable rules match the forced values below type for type, so a disabled checkbox
            // is left with a fixed value: precise mode and full allocation are unchecked, and
            // prohibiting closes is checked under MirrorTrading.
            checkboxPreciseMode.IsEnabled = allocationType != MatAllocationType.Rebalance && allocationType != MatAllocationType.Percent && allocationType != MatAllocationType.MirrorTrading;
            checkboxEnforceFullAllocation.IsEnabled = allocationType != MatAllocationType.Rebalance && allocationType != MatAllocationType.Percent && allocationType != MatAllocationType.Leverage && allocationType != MatAllocationType.Distribution && allocationType != MatAllocationType.Lots && allocationType != MatAllocationType.IndividualLots && allocationType != MatAllocationType.MirrorTrading;
            checkboxProhibitSubAccountClosePositions.IsEnabled = allocationType != MatAllocationType.MirrorTrading;

            if (allocationType == MatAllocationType.Rebalance || allocationType == MatAllocationType.Percent || allocationType == MatAllocationType.MirrorTrading)
                checkboxPreciseMode.IsChecked = false;
            if (allocationType == MatAllocationType.Rebalance || allocationType == MatAllocationType.Percent || allocationType == MatAllocationType.Leverage ||
                allocationType == MatAllocationType.Distribution || allocationType == MatAllocationType.Lots || allocationType == MatAllocationType.IndividualLots ||
                allocationType == MatAllocationType.MirrorTrading)
                checkboxEnforceFullAllocation.IsChecked = false;
            // Example: switching to MirrorTrading disables all three checkboxes, unchecks precise
            // mode and full allocation, and checks the prohibit option. Switching away re-enables
            // them but leaves those values as they were.
            if (allocationType == MatAllocationType.MirrorTrading)
                checkboxProhibitSubAccountClosePositions.IsChecked = true;
        }

        private void buttonSaveChanges_Click(object sender, RoutedEventArgs e)
        {
            // Without a selected allocation nothing is sent and the button stays enabled.
            if (comboboxAllocation.SelectedItem == null)
                return;
            var newAllocation = (MatAllocationType)comboboxAllocation.SelectedItem;
            // Reads every copied sub-account in source order, not only visible or changed ones, so
            // each update carries the full list.
            var updatedSubAccounts = _collectionView.SourceCollection.Cast<SubAccount>().Select(sa => new MatSubAccountUpdateInfo(sa.Id, sa.Enabled, sa.PercentOrLots)).ToArray();
            var preciseMode = (checkboxPreciseMode.IsChecked == true);
            var enforceFullAllocation = (checkboxEnforceFullAllocation.IsChecked == true);
            var prohibitSubAccountClosePositions = (checkboxProhibitSubAccountClosePositions.IsChecked == true);

            // Disabled before the request so repeated clicks cannot send duplicate updates while
            // one is pending. Only the error branch turns it back on.
            buttonSaveChanges.IsEnabled = false;
            TradeManager.Instance.RequestUpdateMatMasterAccount(updatedSubAccounts, newAllocation, preciseMode, enforceFullAllocation, prohibitSubAccountClosePositions, delegate(ErrorEventArgs error)
            {
                // A null error means success; setting DialogResult to true then closes the window.
                if (error == null)
                {
                    App.ShowMessageBox(Localization.Strings.MSG_MasterAccountUpdated);
                    DialogResult = true;
                }
                else
                {
                    App.ShowMessageBoxError(string.Format(Localization.Strings.MSG_MasterAccountUpdateFailed, error.Message));
                    buttonSaveChanges.IsEnabled = true;
                }
            });
        }
    }
}
