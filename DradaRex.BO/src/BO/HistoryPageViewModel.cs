/*
 * Loads closed binary and forex positions for a chosen period into an observable list, newest
 * first, and computes summary totals for display. DoViewPositions clears the list, zeroes the
 * totals, shows a loading indicator and asks the trade manager for closed trades. Its callback
 * fills the list, sets the totals, hides the indicator or shows the error, and raises
 * ShowPositionsList. ForexTrading and BinaryTrading pass through the current server's flags.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Acr.UserDialogs;
using DradaRex.Core;
using DradaRex.Trade;
using DradaRex.Trade.Models;
using DradaRex.BO.Localization;

namespace DradaRex.BO
{
	public class HistoryPageViewModel : ModelBase, IDisposable
	{
		#region HistoryPeriod

		/// <summary>
		/// Selects the start of the query window; for every period the end is midnight after today.
		/// </summary>
		public enum HistoryPeriod
		{
			Today,
			Week,
			Month,
			Year,
			All,
		}

		#endregion

		#region Fields

		private ObservableCollection<TradeItem> _closedPositions;
		private decimal _totalInvestment;
		private decimal _totalVolume;
		private decimal _totalProfit;

		#endregion

		#region Constructors

		public HistoryPageViewModel()
		{
			_closedPositions = new ObservableCollection<TradeItem>();
		}

		#endregion

		#region Properties

		public ObservableCollection<TradeItem> ClosedPositions
		{
			get { return _closedPositions; }
		}

		public decimal TotalInvestment
		{
			get { return _totalInvestment; }
			set 
			{
				if (_totalInvestment != value)
				{
					_totalInvestment = value;
					OnPropertyChanged("TotalInvestment");
				}
			}
		}

		public decimal TotalVolume
		{
			get { return _totalVolume; }
			set 
			{
				if (_totalVolume != value)
				{
					_totalVolume = value;
					OnPropertyChanged("TotalVolume");
				}
			}
		}

		public decimal TotalProfit
		{
			get { return _totalProfit; }
			set 
			{
				if (_totalProfit != value)
				{
					_totalProfit = value;
					OnPropertyChanged("TotalProfit");
				}
			}
		}

		public bool ShowPositionsList
		{
			get { return _closedPositions.Count > 0; }
		}

		public bool ForexTrading
		{
			get { return App.Server.ForexTrading; }
		}

		public bool BinaryTrading
		{
			get { return App.Server.BinaryTrading; }
		}

		#endregion

		#region Methods

		public void DoViewPositions(HistoryPeriod period)
		{
			_closedPositions.Clear();
			TotalInvestment = decimal.Zero;
			TotalVolume = decimal.Zero;
			TotalProfit = decimal.Zero;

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
			else if (period == HistoryPeriod.Year)
			{
				// AddYears keeps the calendar day, so Year reaches twelve months back instead of a
				// fixed number of days like Week and Month.
				dateStart = dateStart.AddYears(-1);
			}
			else if (period == HistoryPeriod.All)
			{
				dateStart = dateStart.AddYears(-1);
			}
			
			App.Controller.UserDialogService.ShowLoading(LocaleStrings.GEN_Loading);
			App.Controller.TradeManager.RequestClosedTrades(dateStart, dateEnd,
				(trades, error) =>
				{
					if (error == null)
					{
						foreach (var trade in trades.OrderByDescending(t => GetCloseTime(t)))
						{
							_closedPositions.Add(trade);
						}

						// The local totalInvestment holds the combined profit of both position
						// types and ends up in TotalProfit. TotalInvestment gets the binary volume
						// and TotalVolume the forex volume. For binary profit 10, forex profit -4
						// and binary volume 100, TotalProfit is 6 and TotalInvestment is 100.
						decimal totalInvestment = trades.OfType<BinaryPosition>().Sum(p => p.Profit);
						totalInvestment += trades.OfType<ForexPosition>().Sum(p => p.Profit);

						TotalInvestment = trades.OfType<BinaryPosition>().Sum(p => p.Volume);
						TotalVolume = trades.OfType<ForexPosition>().Sum(p => p.Volume);
						TotalProfit = totalInvestment;

						App.Controller.UserDialogService.HideLoading();
					}
					else
					{
						App.Controller.UserDialogService.HideLoading();
						App.ShowErrorMessage(error.GetErrorDescription());
					}

					// Raised after both success and failure, because ShowPositionsList is derived
					// from the list count.
					OnPropertyChanged("ShowPositionsList");
				});
		}

		/// <summary>
		/// Closed positions sort by CloseTime; any other TradeItem type returns DateTime.MinValue
		/// and lands at the end of the descending list.
		/// </summary>
		private DateTime GetCloseTime(TradeItem tradeItem)
		{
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

		public void Dispose()
		{
		}

		#endregion
	}
}
