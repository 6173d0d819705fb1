/*
 * Collects the old password, the new password and its repetition from bound fields, then asks the
 * trade manager to change the password. If the two new entries differ, the error is shown without
 * contacting the server. When the server accepts the change, the saved login data gets the new
 * password so that later logins use it.
 */
using DradaRex.Core;
using DradaRex.Trade.Models;
using System;
using Xamarin.Forms;

namespace DradaRex.BO
{
	public class ChangePasswordPageViewModel : DradaRex.Trade.Models.ModelBase, IDisposable
	{
		#region Ctor
		public ChangePasswordPageViewModel()
		{
			ChangePasswordCommand = new Command(() => DoChangePassword());
		}
		#endregion

		// Public members
		#region Properties

		public string OldPassword { get; set; }
		public string NewPassword { get; set; }
		public string NewPasswordConfirm { get; set; }

		public Command ChangePasswordCommand { get; private set; }
		#endregion

		#region Private methods
		/// <summary>
		/// Runs only after the server accepted the change. Without saved login data nothing is
		/// stored.
		/// </summary>
		private void UpdateLoginSettings()
		{
			LoginData ld = App.Settings.CurrentLoginData;

			if (ld != null)
			{
				ld.Password = NewPassword;
				App.Settings.UpdateLoginData(ld);
			}
		}

		private void DoChangePassword()
		{
			if (NewPassword != NewPasswordConfirm)
			{
				App.ShowErrorMessage(Utils.GetErrorDescription(TradeError.InvalidNewPassword));
				return;
			}

			App.Controller.UserDialogService.ShowLoading(string.Empty);
			// Null fields are sent as empty strings. The loading indicator stays up until the
			// callback hides it, whether the reply is a success or an error.
			App.Controller.TradeManager.RequestChangePassword(OldPassword ?? "", NewPassword ?? "",
				(error) =>
				{
					App.Controller.UserDialogService.HideLoading();

					if (error == null)
					{
						UpdateLoginSettings();
						App.ShowInfoMessage(DradaRex.BO.Localization.LocaleStrings.MSG_PasswordChangedSuccessfully);
					}
					else
					{
						App.ShowErrorMessage(Utils.GetErrorDescription(error));
					}
				});
		}
		#endregion

		#region IDisposable members
		public void Dispose()
		{
		}
		#endregion
	}
}
