/*
 * Shows the account's payment address for depositing funds, along with a QR code of that address
 * fetched from a remote chart service. The constructor fills the address box, flags demo accounts,
 * then starts the image download without waiting for it. Any exception in the constructor is
 * swallowed, so the window still opens. Cancel closes the dialog with a false result.
 */
namespace DradaRex.Terminal.Windows
{
	using System;
	using System.IO;
	using System.Windows;
	using System.Windows.Media.Imaging;
    using System.Net;
    using Controllers;

	/// <summary>
	/// Logique d'interaction pour BalanceDepositWindow.xaml
	/// </summary>
	public partial class BalanceDepositWindow : Window
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="BalanceDepositWindow"/> class.
		/// </summary>
        public BalanceDepositWindow()
		{
            this.InitializeComponent();

            // The upgrade hint starts collapsed and is shown only for a demo account, so a failure
            // reading the account leaves it hidden.
            this.textblockUpgradeToLive.Visibility = Visibility.Collapsed;

            try
            {
				if (TradeManager.Instance.Account.IsDemo)
                {
                    this.textblockUpgradeToLive.Visibility = Visibility.Visible;
                }

                this.textboxPaymentAddress.Text = TradeManager.Instance.Account.PaymentAddress;

                // Not awaited: the constructor returns while the download runs, and the image
                // appears later when the await resumes.
                this.GetQRImage();
            }
            catch { }

            return;
		}

		private async void GetQRImage()
		{
			// The QR payload is the bitcoin: URI of the payment address, drawn at 150x150 pixels.
			var url = new Uri("https://chart.googleapis.com/chart?chs=150x150&cht=qr&chl=bitcoin:" + TradeManager.Instance.Account.PaymentAddress, UriKind.Absolute);

			// An async void escapes the caller's try/catch: a failed download leaves the window
			// showing the address without the image.
			try
			{
				using (var wc = new WebClient())
				{
					var imageBytes = await wc.DownloadDataTaskAsync(url);
					var bitmapImage = new BitmapImage();

					bitmapImage.BeginInit();
					// OnLoad decodes the whole stream during EndInit, so the bitmap no longer
					// needs the memory stream afterwards.
					bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
					bitmapImage.StreamSource = new MemoryStream(imageBytes);
					bitmapImage.EndInit();

					this.imageQR.Source = bitmapImage;
				}
			}
			catch { }
		}

		private void buttonCancel_Click(object sender, RoutedEventArgs e)
		{
			this.DialogResult = false;
		}

		private void buttonBuyBitcoins_Click(object sender, RoutedEventArgs e)
		{
            // Opens the page with the shell's default handler rather than inside the application.
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("https://cex.io/r/0/REFERRAL_ID/0/"));
		}
	}
}
