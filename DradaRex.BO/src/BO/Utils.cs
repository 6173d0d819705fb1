/*
 * Static helpers for the app: platform encryption through DependencyService, localized text for
 * trade errors, commands and time spans, bar-start arithmetic for chart periods, and a public IP
 * lookup. Error text flows from the Exception overload to the TradeException overload and then to
 * the TradeError switch. BusyTrade is the only code that bypasses the switch. For a TradeException
 * it returns the server message, and for ErrorEventArgs it matches that message against known
 * phrases.
 */
using Acr.UserDialogs;
using DradaRex.Core;
using DradaRex.Trade;
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace DradaRex.BO
{
	public static class Utils
	{
		/// <summary>
		/// Returns null when no ICryptography implementation is registered for the running
		/// platform, so callers must handle a null result.
		/// </summary>
		public static string EncryptToBase64(string value)
		{
			var cryptography = DependencyService.Get<ICryptography>();
			if (cryptography != null)
				return cryptography.EncryptToBase64(value);

			return null;
		}

		/// <summary>
		/// Gives the same null result as encryption when no implementation is registered.
		/// </summary>
		public static string DecryptFromBase64(string value)
		{
			var cryptography = DependencyService.Get<ICryptography>();
			if (cryptography != null)
				return cryptography.DecryptFromBase64(value);

			return null;
		}

		/// <summary>
		/// A BusyTrade code carries a server-written reason, which is shown unchanged. Every other
		/// code gets its localized text from the TradeError switch.
		/// </summary>
		public static string GetErrorDescription(this TradeException ex)
		{
			if (ex.ErrorCode == TradeError.BusyTrade)
				return ex.Message;

			return GetErrorDescription(ex.ErrorCode);
		}

		/// <summary>
		/// An exception without a trade error code gets the generic unknown-error text.
		/// </summary>
		public static string GetErrorDescription(this Exception ex)
		{
			if (ex is TradeException tradeException)
				return GetErrorDescription(tradeException);

			return DradaRex.BO.Localization.LocaleStrings.ERR_Unknown;
		}

		/// <summary>
		/// For BusyTrade, the message is checked against the phrases below in order, and the first
		/// hit picks the localized text. Contains compares ordinally and is case-sensitive, so
		/// "market closed" in lower case would not match. An unmatched message is returned raw, and
		/// Message must not be null here. Example: "Not enough money on account" gives
		/// ERR_NotEnoughMoney.
		/// </summary>
		public static string GetErrorDescription(this ErrorEventArgs e)
		{
			if (e.ErrorCode == TradeError.BusyTrade)
			{
				if (e.Message.Contains("Off quotes"))
					return DradaRex.BO.Localization.LocaleStrings.ERR_OffQuotes;

				if (e.Message.Contains("Unknown error"))
					return DradaRex.BO.Localization.LocaleStrings.ERR_OffQuotes;

				if (e.Message.Contains("Invalid volume"))
					return DradaRex.BO.Localization.LocaleStrings.MSG_WrongInvestment;

				if (e.Message.Contains("Invalid SL/TP"))
					return DradaRex.BO.Localization.LocaleStrings.ERR_InvalidPrice;

				if (e.Message.Contains("Trade disabled"))
					return DradaRex.BO.Localization.LocaleStrings.ERR_TradeDisabled;

				if (e.Message.Contains("Trade temporarily disabled"))
					return DradaRex.BO.Localization.LocaleStrings.ERR_TradeTemporarilyDisabled;

				if (e.Message.Contains("Account disabled"))
					return DradaRex.BO.Localization.LocaleStrings.ERR_AccountDisabled;

				if (e.Message.Contains("Market closed"))
					return DradaRex.BO.Localization.LocaleStrings.ERR_MarketClosed;

				// Both wordings of the closed-market reason map to the same text.
				if (e.Message.Contains("Market is closed"))
					return DradaRex.BO.Localization.LocaleStrings.ERR_MarketClosed;

				if (e.Message.Contains("Hedge is prohibited"))
					return DradaRex.BO.Localization.LocaleStrings.ERR_HedgeProhibited;

				if (e.Message.Contains("Wrong expiration period"))
					return DradaRex.BO.Localization.LocaleStrings.ERR_WrongExpirationPeriod;

				if (e.Message.Contains("Investment limit is exceeded"))
					return DradaRex.BO.Localization.LocaleStrings.ERR_InvestmentLimitExceeded;

				if (e.Message.Contains("Position investment greater than the maximum for this expiration period"))
					return DradaRex.BO.Localization.LocaleStrings.ERR_InvestmentTooBigForPeriod;

				if (e.Message.Contains("Not enough money"))
					return DradaRex.BO.Localization.LocaleStrings.ERR_NotEnoughMoney;

				if (e.Message.Contains("Not enough margin"))
					return DradaRex.BO.Localization.LocaleStrings.ERR_NotEnoughFreeMargin;

				if (e.Message.Contains("Too many orders"))
					return DradaRex.BO.Localization.LocaleStrings.ERR_TooManyOrders;

				return e.Message;
			}

			return GetErrorDescription(e.ErrorCode);
		}

		/// <summary>
		/// This is a pure lookup from code to localized text. TimeOut falls through to the Internal
		/// case and shares its message, and OutOfMoney shares the free-margin text used above for
		/// "Not enough margin".
		/// </summary>
		public static string GetErrorDescription(TradeError errorCode)
		{
			switch (errorCode)
			{
				case TradeError.TimeOut:
				// A request that got no reply in time.
				case TradeError.Internal:
					return DradaRex.BO.Localization.LocaleStrings.ERR_TimeOut;
				case TradeError.ServerNotFound:
					return DradaRex.BO.Localization.LocaleStrings.ERR_ServiceUnreachable;
				case TradeError.LostAccess:
					return DradaRex.BO.Localization.LocaleStrings.MSG_ConnectionProblem;
				case TradeError.InvalidData:
					return DradaRex.BO.Localization.LocaleStrings.ERR_WrongPortNumber;
				case TradeError.Unauthorized:
					return DradaRex.BO.Localization.LocaleStrings.ERR_InvalidLoginOrPassword;
				case TradeError.AccountAlreadyExists:
					return DradaRex.BO.Localization.LocaleStrings.ERR_AccountAlreadyExists;
				case TradeError.SymbolNotFound:
					return DradaRex.BO.Localization.LocaleStrings.ERR_InstrumentNotFound;
				case TradeError.NotExists:
					return DradaRex.BO.Localization.LocaleStrings.ERR_KeyNotFound;
				case TradeError.InvalidTrade:
					return DradaRex.BO.Localization.LocaleStrings.ERR_Rejected;
				case TradeError.Forbidden:
					return DradaRex.BO.Localization.LocaleStrings.ERR_Forbidden;
				case TradeError.MarginCall:
					return DradaRex.BO.Localization.LocaleStrings.ERR_MarginCall;
				case TradeError.StopOut:
					return DradaRex.BO.Localization.LocaleStrings.ERR_StopOut;
				case TradeError.OutOfMoney:
					return DradaRex.BO.Localization.LocaleStrings.ERR_NotEnoughFreeMargin;
				case TradeError.AlreadyExpired:
					return DradaRex.BO.Localization.LocaleStrings.ERR_PositionAlreadyExpired;
				case TradeError.WrongOldPassword:
					return DradaRex.BO.Localization.LocaleStrings.ERR_InvalidCurrentPassword;
				case TradeError.InvalidNewPassword:
					return DradaRex.BO.Localization.LocaleStrings.ERR_InvalidNewPassword;
			}

			// Any code not listed above, including BusyTrade, gets the generic
			// unknown-error text.
			return DradaRex.BO.Localization.LocaleStrings.ERR_Unknown;
		}

		/// <summary>
		/// Only the largest nonzero unit picks the format, and smaller units are shown only where
		/// that format takes them. Examples: 90061 seconds is 1 day, 1 hour and 1 minute in the day
		/// format; 3700 seconds gives 1 hour and 1 minute; 150 seconds gives 2 minutes with the 30
		/// seconds dropped. A negative input falls through to the seconds format with a negative
		/// count.
		/// </summary>
		public static string GetPeriodDescription(long seconds)
		{
			TimeSpan ts = TimeSpan.FromSeconds(seconds);

			if (ts.Days > 0)
				return string.Format(DradaRex.BO.Localization.LocaleStrings.GEN_PeriodFormatDay, ts.Days, ts.Hours, ts.Minutes);

			if (ts.Hours > 0)
				return string.Format(DradaRex.BO.Localization.LocaleStrings.GEN_PeriodFormatHour, ts.Hours, ts.Minutes);

			if (ts.Minutes > 1)
				return string.Format(DradaRex.BO.Localization.LocaleStrings.GEN_PeriodFormatMinute, ts.Minutes);

			// Example: 90 seconds has Minutes 1 and Seconds 30, so it is shown as 1 minute.
			if ((ts.Minutes == 1) && (ts.Seconds != 0))
				return string.Format(DradaRex.BO.Localization.LocaleStrings.GEN_PeriodFormatMinute, ts.Minutes);

			// An exact 60 seconds is shown as 60 seconds rather than 1 minute.
			if ((ts.Minutes == 1) && (ts.Seconds == 0))
				return string.Format(DradaRex.BO.Localization.LocaleStrings.GEN_PeriodFormatSecond, 60);

			return string.Format(DradaRex.BO.Localization.LocaleStrings.GEN_PeriodFormatSecond, ts.Seconds);
		}

		/// <summary>
		/// Returns 0 for any period not listed; MN is counted as 30 days (43200 min).
		/// </summary>
		public static int GetPeriodMinutes(HistoryPeriod period)
		{
			switch (period)
			{
				case HistoryPeriod.M1:
					return 1;
				case HistoryPeriod.M5:
					return 5;
				case HistoryPeriod.M10:
					return 10;
				case HistoryPeriod.M15:
					return 15;
				case HistoryPeriod.M30:
					return 30;
				case HistoryPeriod.H1:
					return 60;
				case HistoryPeriod.H2:
					return 120;
				case HistoryPeriod.H4:
					return 240;
				case HistoryPeriod.D1:
					return 1440;
				case HistoryPeriod.W1:
					return 10080;
				case HistoryPeriod.MN:
					return 43200;
			}

			return 0;
		}

		/// <summary>
		/// Rounds down to the start of the bar containing the time. Example: 10:37 with M15 gives
		/// 10:30; 10:37 with H4 gives 08:00. Kind is kept for all cases but MN, where the new
		/// DateTime has an unspecified Kind.
		/// </summary>
		public static DateTime RoundTime(DateTime time, HistoryPeriod period)
		{
			int dMin;
			int dH;
			int totalMin;

			switch (period)
			{
				case HistoryPeriod.M1:
					totalMin = time.Minute;
					// Rebuilding the value from Date plus whole hours and minutes drops the
					// seconds and sub-second ticks, and for M1 that is the only change made.
					return time.Date.AddHours(time.Hour).AddMinutes(totalMin);
				case HistoryPeriod.M5:
					// Example: at 10:37, 37 % 5 = 2, so totalMin is 35 and the result is 10:35.
					dMin = time.Minute % 5;
					totalMin = time.Minute - dMin;
					return time.Date.AddHours(time.Hour).AddMinutes(totalMin);
				case HistoryPeriod.M10:
					dMin = time.Minute % 10;
					totalMin = time.Minute - dMin;
					return time.Date.AddHours(time.Hour).AddMinutes(totalMin);
				case HistoryPeriod.M15:
					dMin = time.Minute % 15;
					totalMin = time.Minute - dMin;
					return time.Date.AddHours(time.Hour).AddMinutes(totalMin);
				case HistoryPeriod.M30:
					dMin = time.Minute % 30;
					totalMin = time.Minute - dMin;
					return time.Date.AddHours(time.Hour).AddMinutes(totalMin);
				case HistoryPeriod.H1:
					dH = time.Hour;
					return time.Date.AddHours(dH);
				case HistoryPeriod.H2:
					dH = time.Hour % 2;
					int totalH = time.Hour - dH;
					return time.Date.AddHours(totalH);
				case HistoryPeriod.H4:
					dH = time.Hour % 4;
					totalH = time.Hour - dH;
					return time.Date.AddHours(totalH);
				case HistoryPeriod.D1:
					return time.Date;
				case HistoryPeriod.W1:
					// DayOfWeek counts Sunday as 0, so weeks start on Sunday. A Wednesday moves
					// back 3 days, and a Sunday stays put.
					time = time.AddDays(0 - (int)time.DayOfWeek);
					return time.Date;
				case HistoryPeriod.MN:
					return new DateTime(time.Year, time.Month, 1);
			}

			// A period without a case returns the input unchanged, seconds included.
			return time;
		}

		/// <summary>
		/// Any command without a case shows its enum name, which is not localized.
		/// </summary>
		public static string GetCommandText(this TradeCommand command)
		{
			switch (command)
			{
				case TradeCommand.UP:
					return DradaRex.BO.Localization.LocaleStrings.GEN_UP;
				case TradeCommand.DOWN:
					return DradaRex.BO.Localization.LocaleStrings.GEN_DOWN;
				case TradeCommand.BIG:
					return DradaRex.BO.Localization.LocaleStrings.GEN_BIG;
				case TradeCommand.SMALL:
					return DradaRex.BO.Localization.LocaleStrings.GEN_SMALL;
				case TradeCommand.EVEN:
					return DradaRex.BO.Localization.LocaleStrings.GEN_EVEN;
				case TradeCommand.ODD:
					return DradaRex.BO.Localization.LocaleStrings.GEN_ODD;
				case TradeCommand.Buy:
					return DradaRex.BO.Localization.LocaleStrings.GEN_BUY;
				case TradeCommand.Sell:
					return DradaRex.BO.Localization.LocaleStrings.GEN_SELL;
				case TradeCommand.BuyLimit:
					return DradaRex.BO.Localization.LocaleStrings.GEN_BuyLimit;
				case TradeCommand.BuyStop:
					return DradaRex.BO.Localization.LocaleStrings.GEN_BuyStop;
				case TradeCommand.SellLimit:
					return DradaRex.BO.Localization.LocaleStrings.GEN_SellLimit;
				case TradeCommand.SellStop:
					return DradaRex.BO.Localization.LocaleStrings.GEN_SellStop;
				default:
					return command.ToString();
			}
		}

		/// <summary>
		/// Asks a public web service for the caller's public address and returns the response body
		/// as is. The request uses a 5-second timeout. Any failure, including a timeout or a
		/// non-success status, returns null, so null means the address is unknown.
		/// </summary>
		public static async Task<string> GetMyIPAsync()
		{
			try
			{
				// A new client is created for each call and disposed when the request ends.
				using (var httpClient = new HttpClient())
				{
					httpClient.Timeout = TimeSpan.FromSeconds(5);
					return await httpClient.GetStringAsync("http://api.ipify.org");
				}
			}
			catch
			{
				return null;
			}
		}
	}
}
