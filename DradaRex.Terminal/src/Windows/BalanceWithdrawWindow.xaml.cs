/*
 * Dialog that takes an amount and a payment address and sends them as one balance operation to the
 * shared trade manager. The amount is capped at, and starts at, the account equity. The dialog
 * closes with true once the callback reports no error; otherwise it shows the error message.
 */
using DradaRex.TradeRobots.Api;
using System;
using System.Windows;
using System.Windows.Controls;

namespace DradaRex.Terminal.Windows {
	/// <summary>
	/// Interaction logic for BalanceWithdrawWindow.xaml
	/// </summary>
	public partial class BalanceWithdrawWindow : Window {
		public BalanceWithdrawWindow() {
			InitializeComponent();

			try {
				// If reading the equity throws, the control keeps its XAML defaults.
				updownAmount.Maximum = TradeManager.Instance.Account.Equity;
				updownAmount.Value = updownAmount.Maximum;
			} catch {
			}
		}

		private void buttonCancel_Click(object sender, RoutedEventArgs e) {
			this.DialogResult = false;
		}

		private void buttonWithdraw_Click(object sender, RoutedEventArgs e) {
			decimal amount;
			String paymentAddress;

			// The entered value is sent negated, so 5 becomes -5; an empty box gives null, which
			// turns into 0.
			amount = -updownAmount.Value ?? 0;

			paymentAddress = this.textboxPaymentAddress.Text;

			TradeManager.Instance.RequestBalanceOperation(amount, paymentAddress, delegate(DradaRex.Core.ErrorEventArgs error) {
				// The callback can run after the window has closed, so the result is ignored then.
				if (this.IsLoaded == false) {
					return;
				}

				if (error == null) {
					this.DialogResult = true;

				} else {
					App.ShowMessageBoxError(this, error.Message);
				}
			});
		}
	}
}
