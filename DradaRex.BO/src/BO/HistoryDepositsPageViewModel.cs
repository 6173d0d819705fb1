/*
 * Loads the account's balance history for a chosen period into an observable list, newest first,
 * totals the positive and negative balance amounts, and opens a deposit web page for the current
 * account. DoRefreshTrades clears the list and totals and shows a loading indicator. It then hands
 * a callback to the trade manager, which fills the results and raises ShowTradesList. The
 * constructor subscribes to the trade manager's AccountChanged event so that CanDeposit is
 * re-evaluated, and Dispose removes that subscription.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Acr.UserDialogs;
using DradaRex.Core;
using DradaRex.Trade;
using DradaRex.Trade.Models;
using Xamarin.Essentials;
using Xamarin.Forms;
using Plugin.SimpleAudioPlayer;
using DradaRex.BO.Localization;

namespace DradaRex.BO
{
	public class HistoryDepositsPageViewModel : ModelBase, IDisposable
	{
		#region HistoryPeriod

		/// <summary>
		/// Picks how far back DoRefreshTrades starts; every period ends at midnight after today.
		/// </summary>
		public enum HistoryPeriod
		{
			Today,
			Week,
			Month,
			All,
		}

		#endregion

		#region Fields

		private ObservableCollection<TradeItem> _closedTrades;
		private decimal _totalDeposits;
		private decimal _totalWithdrawals;

		#endregion

		#region Constructors

		public HistoryDepositsPageViewModel()
		{
			_closedTrades = new ObservableCollection<TradeItem>();
			DepositCommand = new Command(() => DoDeposit());

			// Dispose must be called to detach this handler, or the trade manager keeps a
			// reference to this view model.
			App.Controller.TradeManager.AccountChanged += TradeManager_AccountChanged;
		}

		private void TradeManager_AccountChanged(object sender, EventArgs e)
		{
			// CanDeposit is computed from the server's deposit URL, so only a change notification
			// is needed here.
			OnPropertyChanged("CanDeposit");
		}

		#endregion

		#region Properties

		public ObservableCollection<TradeItem> ClosedTrades
		{
			get { return _closedTrades; }
		}

		public decimal TotalDeposits
		{
			get { return _totalDeposits; }
			set 
			{
				if (_totalDeposits != value)
				{
					_totalDeposits = value;
					OnPropertyChanged("TotalDeposits");
				}
			}
		}

		public decimal TotalWithdrawals
		{
			get { return _totalWithdrawals; }
			set
			{
				if (_totalWithdrawals != value)
				{
					_totalWithdrawals = value;
					OnPropertyChanged("TotalWithdrawals");
				}
			}
		}

		public bool ShowTradesList
		{
			get { return _closedTrades.Count > 0; }
		}

		public Command DepositCommand
		{
			get;
			private set;
		}

		public bool CanDeposit
		{
			get
			{
				return !String.IsNullOrEmpty(App.Server.UrlDeposit);
			}
		}

		#endregion

		#region Methods

		public void DoRefreshTrades(HistoryPeriod period)
		{
			_closedTrades.Clear();
			TotalDeposits = decimal.Zero;
			TotalWithdrawals = decimal.Zero;

			// The window runs from the start of today to the start of tomorrow. Today therefore
			// covers one day, and Week covers the seven days before plus today.
			DateTime dateStart = DateTime.Today;
			DateTime dateEnd = dateStart.AddDays(1.0);

			if (period == HistoryPeriod.Week)
			{
				dateStart = dateStart.AddDays(-7.0);
			}
			else if (period == HistoryPeriod.Month)
			{
				dateStart = dateStart.AddDays(-30.0);
			}
			else if (period == HistoryPeriod.All)
			{
				dateStart = new DateTime(2015, 1, 1);
			}

			App.Controller.UserDialogService.ShowLoading(LocaleStrings.GEN_Loading);
			App.Controller.TradeManager.RequestBalanceTrades(dateStart, dateEnd,
				(trades, error) =>
			{
				if (error == null)
				{
					foreach (var trade in trades.OrderByDescending(t => GetCloseTime(t)))
					{
						_closedTrades.Add(trade);
					}

					// Balance order amounts are split by sign. Amounts +500, +200 and -300 give
					// TotalDeposits 700 and TotalWithdrawals -300, so withdrawals stay negative.
					TotalDeposits = trades
						.OfType<BalanceOrder>()
						.Where(b => b.Profit > decimal.Zero)
						.Sum(b => b.Profit);
					TotalWithdrawals = trades
						.OfType<BalanceOrder>()
						.Where(b => b.Profit < decimal.Zero)
						.Sum(b => b.Profit);

					App.Controller.UserDialogService.HideLoading();
				}
				else
				{
					App.Controller.UserDialogService.HideLoading();
					App.ShowErrorMessage(error.GetErrorDescription());
				}

				// Raised after both success and failure, because ShowTradesList is computed from
				// the list count and has no setter of its own.
				OnPropertyChanged("ShowTradesList");
			});
		}

		/// <summary>
		/// Sort key for the list. Balance orders use their Time and closed positions their
		/// CloseTime; any other item type gets DateTime.MinValue and sorts last in the descending
		/// order.
		/// </summary>
		private DateTime GetCloseTime(TradeItem tradeItem)
		{
			var order = tradeItem as BalanceOrder;
			if (order != null)
			{
				return order.Time;
			}

			var binaryPosition = tradeItem as BinaryPosition;
			if (binaryPosition != null)
			{
				return binaryPosition.CloseTime;
			}

			var forexPosition = tradeItem as ForexPosition;
			if (forexPosition != null)
			{
				return forexPosition.CloseTime;
			}

			return DateTime.MinValue;
		}

		/// <summary>
		/// Fills the placeholders of the deposit URL template with the account id, the account name
		/// and a fixed amount of 1000, then opens the result with the system launcher without
		/// awaiting it. Nothing happens when there is no account or no URL.
		/// </summary>
		private void DoDeposit()
		{
			var account = App.Controller.TradeManager.Account;
			var url = App.Server.UrlDeposit;

			if (account != null && url != null)
			{
				url = url.Replace("@accountId", account.Id.ToString())
						.Replace("@accountName", account.Description)
						.Replace("@amount", "1000");

				Launcher.OpenAsync(new Uri(url));
			}
		}

		public void Dispose()
		{
			App.Controller.TradeManager.AccountChanged -= TradeManager_AccountChanged;
		}

		#endregion
	}
}
