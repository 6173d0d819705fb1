/*
 * Shows the trade manager's current account on an account page and offers three commands. Two open
 * deposit and statement web pages in the system browser, and the third pushes a password-change
 * page. The constructor subscribes to the trade manager's AccountChanged event, whose handler
 * raises change notifications for the account and both availability flags. Dispose must be called
 * to remove that handler.
 */
using DradaRex.Trade.Models;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace DradaRex.BO
{
	public class AccountPageViewModel : DradaRex.Trade.Models.ModelBase, IDisposable
	{
		#region Ctor

		public AccountPageViewModel()
		{
			DepositCommand = new Command(() => DoDeposit());
			ShowStatementsCommand = new Command(() => DoShowStatements());
			ChangePasswordCommand = new Command((page) => DoChangePassword(page));

			// The shared trade manager holds this handler until Dispose removes it, so an
			// undisposed view model stays reachable and keeps receiving notifications.
			App.Controller.TradeManager.AccountChanged += TradeManager_AccountChanged;
		}

		private void TradeManager_AccountChanged(object sender, EventArgs e)
		{
			OnPropertyChanged("Account");
			OnPropertyChanged("CanDeposit");
			OnPropertyChanged("CanShowStatements");
		}
		#endregion

		// Public members
		#region Properties

		public DradaRex.Trade.Models.Account Account
		{
			get { return App.Controller.TradeManager.Account; }
		}

		public Command DepositCommand { get; private set; }
		public Command ShowStatementsCommand { get; private set; }
		public Command ChangePasswordCommand { get; private set; }

		/// <summary>
		/// The flag follows whether the server has a deposit URL, but bindings only re-read it when
		/// AccountChanged fires.
		/// </summary>
		public bool CanDeposit
		{
			get { return !string.IsNullOrEmpty(App.Server.UrlDeposit); }
		}

		public bool CanShowStatements
		{
			get { return !string.IsNullOrEmpty(App.Server.UrlStatements); }
		}
		#endregion

		#region Private methods

		/// <summary>
		/// The command parameter must be the Page hosting this view, because the new page is pushed
		/// onto that page's navigation stack.
		/// </summary>
		private void DoChangePassword(object page)
		{
			(page as Page).Navigation.PushAsync(new ChangePasswordPage());
		}

		private void DoDeposit()
		{
			Account account = App.Controller.TradeManager.Account;
			string url = App.Server.UrlDeposit;

			// With no account or no URL the command does nothing. Otherwise placeholders are
			// replaced as plain text, so a template "@accountId/@amount" for account 42 becomes
			// "42/1000".
			if ((account != null) && (url != null))
			{
				url = url.Replace("@accountId", account.Id.ToString())
							.Replace("@accountName", account.Description)
							.Replace("@amount", 1000.ToString());

				Launcher.OpenAsync(new Uri(url));
			}
		}

		private void DoShowStatements()
		{
			Account account = App.Controller.TradeManager.Account;
			string url = App.Server.UrlStatements;

			// Same substitution as deposit, but without an amount placeholder.
			if ((account != null) && (url != null))
			{
				url = url.Replace("@accountId", account.Id.ToString())
							.Replace("@accountName", account.Description);

				Launcher.OpenAsync(new Uri(url));
			}
		}
		#endregion

		#region IDisposable members

		public void Dispose()
		{
			App.Controller.TradeManager.AccountChanged -= TradeManager_AccountChanged;
		}
		#endregion
	}
}
